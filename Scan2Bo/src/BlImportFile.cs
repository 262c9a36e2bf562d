/*
 * Abstract base for reading an import file line by line, with progress shown on an optional label
 * and progress bar. CheckInputFile checks the first line through the subclass's IsInputFile,
 * counts lines and characters, and builds an MD5 hex string. PreProcessFile opens the ASCII reader
 * sr for ProcessFile implementations. PostProcessFile starts the post-processing program and
 * closes sr. BackupInputFiles rotates up to nine numbered backups and then removes the input.
 * ProgressBar scales currentLine against linesInFile, so it relies on the count from
 * CheckInputFile, and text lookups go through the resource manager set in ACARM.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.Tools;
using StoreManApp.BusinessLayer;

namespace Scan2Bo
{
	public abstract class BlImportFile
	{
		/// <summary>
		/// These defaults are written into the M_OtherString header as S2BID, S2BVersion and
		/// DataVersion.
		/// </summary>
		protected string ProgId       = "ProgId";
		protected string S2BVersion   = "1.0";
		protected string DataVersion  = "1.0";
		//
		protected int  nLanguageId;
		/// <summary>
		/// ChkCurStore compares store numbers from the file against this value, first exactly as
		/// given and then with leading zeros stripped.
		/// </summary>
		protected string sCurStoreNumber;
		/// <summary>
		/// Session id lists shared with subclasses through the protected properties; SesIds is
		/// passed to Naverwerking during post-processing.
		/// </summary>
		private  ArrayList       sesIds;
		private  ArrayList       expsesIds;
		private  ArrayList       sesErr;
		//
		protected string         fileName;
		protected string         htType;
		/// <summary>
		/// Uppercase hex MD5 of the file's lines, reset to empty at the start of CheckInputFile and
		/// filled at its end.
		/// </summary>
		protected string         md5hash;
		protected int            linesInFile;
		protected int            bytesInFile;
		protected string         errorMessage;

		protected ProgressBar    theBar;
		protected Label          theLabel;

		/// <summary>
		/// Reader opened by PreProcessFile and closed by PostProcessFile.
		/// </summary>
		protected StreamReader sr;
		protected int    currentLine;
		protected int    currentBytes;
		protected LORROLIOResourceManager rcManager;

		public BlImportFile()
		{
			linesInFile        = 0;
			bytesInFile        = 0;
			currentLine        = 0;
			currentBytes       = 0;
			theBar             = null;
			theLabel           = null;
			sesIds             = new ArrayList();
			expsesIds          = new ArrayList();
			sesErr             = new ArrayList();
			sr                 = null;
		}

		protected ArrayList SesIds
		{
			get { return sesIds; }
			set { sesIds = value; }
		}
		protected ArrayList ExpSesIds
		{
			get { return expsesIds; }
			set { expsesIds = value; }
		}
		protected ArrayList SesErr
		{
			get { return sesErr; }
			set { sesErr = value; }
		}
		public string ErrorMessage
		{
			get { return errorMessage; }
			set { errorMessage = value; }
		}
		public int LinesInFile
		{
			get { return linesInFile; }
		}
		public int BytesInFile
		{
			get { return bytesInFile; }
		}
		public int CurrentLine
		{
			get { return currentLine; }
		}
		public int CurrentBytes
		{
			get { return currentBytes; }
		}
		public string FileName
		{
			get { return fileName; }
			set { fileName = value; }
		}
		public string HTType
		{
			get { return htType; }
			set { htType = value; }
		}
		public LORROLIOResourceManager ACARM
		{
			get { return rcManager; }
			set { rcManager = value; }
		}
		public ProgressBar ProcessingProgressBar
		{
			set { theBar = value; }
		}
		public Label ProcessingLabel
		{
			set { theLabel = value; }
		}
		public abstract bool ProcessFile();
		public virtual bool PrepareStart()
		{
			return true;
		}
		public virtual bool ProcessingStopped()
		{
			return true;
		}
        public virtual bool CheckInputFile()
        {
            StreamReader sr1 = null;

            bool retval = true;
            md5hash = string.Empty;
            errorMessage = string.Empty;
            // An empty file name fails at once, and the localized message goes to errorMessage and
            // the label.
            if (FileName == string.Empty)
            {
                errorMessage = GetString("NAAMVANHETBESTANDNIETOPGEGEVEN");
                if (theLabel != null)
                    theLabel.Text = errorMessage;
                retval = false;
            }
            else
            {
                //read file
                //determine hash
                string line;
                bool firstline = true;
                MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
                byte[] hash = new byte[md5.OutputBlockSize];
                linesInFile = 0;
                bytesInFile = 0;
                // For BlImportFileMobileX every line is hashed; for other file types the first
                // line is left out of the hash but is still counted and checked.
                if (this is BlImportFileMobileX)
                    firstline = false;
                try
                {
                    sr1 = new StreamReader(FileName);
                    byte[] line_hash;
                    while ((line = sr1.ReadLine()) != null)
                    {
                        if (firstline)
                        {
                            firstline = false;
                        }
                        else
                        {
                            line_hash = System.Text.Encoding.ASCII.GetBytes(line);
                            // Each line is hashed as ASCII bytes without its line ending, so files
                            // that differ only in CRLF versus LF give the same hash.
                            md5.TransformBlock(line_hash, 0, line_hash.Length, line_hash, 0);
                        }
                        // Only the first line is passed to IsInputFile; a rejected file ends the
                        // loop with retval false.
                        if (LinesInFile == 0)
                        {
                            if (!IsInputFile(line))
                            {
                                retval = false;
                                break;
                            }
                        }
                        linesInFile++;
                        // Counts the characters read, excluding line endings, rather than bytes on
                        // disk.
                        bytesInFile += line.Length;
                        // Refreshes the label every 1000 lines (at 1000, 2000, 3000 and so on)
                        // instead of on every line.
                        if (linesInFile % 1000 == 0)
                        {
                            if (theLabel != null)
                            {
                                theLabel.Text = string.Format("{0}: {1} {2}.",
                              HTType, linesInFile, GetString("INVOERREGELS"));
                                theLabel.Update();
                            }
                        }
                    }
                    if (retval == true)
                    {
                        if (theLabel != null)

                            theLabel.Text = string.Format("{0}: {1} {2}.",
                          HTType, linesInFile, GetString("INVOERREGELS"));
                    }
                    //calculate MD5
                    Byte[] finalByte = new Byte[1];
                    finalByte[0] = 0;
                    // The zero-length final block finishes the computation so that md5.Hash can be
                    // read.
                    md5.TransformFinalBlock(finalByte, 0, 0);
                    hash = md5.Hash;
                    StringBuilder sb = new StringBuilder();
                    foreach (byte b in hash)
                    {
                        // X1 means at least one hex digit, so byte 0x0A adds "A" while 0xFF adds
                        // "FF".
                        sb.Append(string.Format("{0:X1}", b));
                    }
                    md5hash = sb.ToString();
                   
                    sr1.Close();
                }
                catch (FileNotFoundException exc)
                {
                    // A missing file is reported through errorMessage and the label; any other
                    // read error shows a message box instead.
                    errorMessage = exc.Message;
                    if (theLabel != null)
                        theLabel.Text = errorMessage;
                    retval = false;
                }
                catch (Exception exc)
                {

                    MessageBox.Show(exc.Message, GetString("LEZENINVOERBESTANDMISLUKT"));
                    retval = false;
                }
                finally
                {
                    // Closes the reader on every path, including a failure partway through the
                    // read.
                    if (sr1 != null)
                        sr1.Close();
                }
            }
                      

            return retval;
        }
		public virtual bool PreProcessFile()
		{
			bool retval  = true;
			errorMessage = string.Empty;
			try
			{
				// Opens the file again as ASCII; on failure sr stays null and the method returns
				// false with the exception text.
				sr = new StreamReader(FileName, Encoding.ASCII);
			}
			catch (Exception e)
			{
				errorMessage = e.Message;
				retval       = false;
			}
			return retval;
		}
		public abstract bool IsInputFile(string EersteRegel);

		public virtual bool PostProcessFile()
		{
			// The post-processing program is started before sr is closed.
			Naverwerking(SesIds);
			if (sr != null)
				sr.Close();
			return true;
		}
		public virtual bool BackupInputFiles()
		{
			// Example: "scan2bo.txt" gives extension "txt" and base name "scan2bo"; only TXT and
			// DAT, in any letter case, are backed up.
			string extension = fileName.Substring(fileName.LastIndexOf('.') + 1);
            string nameWithoutExtension = fileName.LastIndexOf('.') >= 0 ? fileName.Substring(0, fileName.LastIndexOf('.')) : fileName;

            if(extension.ToUpper() != NC("TXT")
            && extension.ToUpper() != NC("DAT"))
				return false;

			string lowerBackupName = "", higherBackupName = "";

           
            FileInfo inputFileInfo = new FileInfo(fileName);     // scan2bo.txt

            FileInfo higherBackupInfo, lowerBackupInfo;

			bool mayDelete;
			// Rotates backups from the top down: BU9 is deleted and BU8 copied to BU9, then BU8 is
			// replaced by BU7, and so on until BU2 is filled from BU1, so no copy overwrites a
			// file that still has to be moved.
			for (int x=9; x>=2; x--)
			{
				lowerBackupName  = nameWithoutExtension + NC(".BU") + (x-1).ToString(); // scan2bo.bu8
				higherBackupName = nameWithoutExtension + NC(".BU") + x.ToString();    // scan2bo.bu9
				
                //scan2bo.bu9
                higherBackupInfo = new FileInfo(higherBackupName);            // scan2bo.bu9
				lowerBackupInfo = new FileInfo(lowerBackupName);            // scan2bo.bu8

				mayDelete    = true;
				if (higherBackupInfo.Exists)
				{
					try
					{
						higherBackupInfo.Delete();
					}
					catch (Exception exc)
					{
						MessageBox.Show(exc.Message);
						// If the higher file cannot be deleted, the copy is skipped, because
						// CopyTo without overwrite would fail on an existing target.
						mayDelete = false;
					}
				}
				if (lowerBackupInfo.Exists)
				{
					if (mayDelete)
						lowerBackupInfo.CopyTo(higherBackupName);
				}

			}
			
			// After any old BU1 is deleted, BU1 receives a copy of the current input file.
			lowerBackupName = nameWithoutExtension + NC(".BU1");            //scan2bo.bu1
			lowerBackupInfo = new FileInfo(lowerBackupName);
			mayDelete    = true;
			if (lowerBackupInfo.Exists)
			{
				try
				{
					lowerBackupInfo.Delete();
				}
				catch (Exception exc)
				{
					MessageBox.Show(exc.Message + "\nCouldn't make Backup-File " + lowerBackupName + "!\nWarn your system manager!");
					mayDelete = false;
				}
			}
			if (mayDelete)
			    inputFileInfo.CopyTo(lowerBackupName);     //scan2bo.txt wordt gekopieerd naar scan2bo.bu1
		    inputFileInfo.Delete();           //scan2bo.txt wordt verwijderd.
			return true;
		}

		/// <summary>
		/// Update the progressbar
		/// </summary>
		/// <param name="LineLength">length of input line</param>
		protected void ProgressBar(int LineLength)
		{
			currentLine++;
			currentBytes += LineLength;
			if (theBar != null)
			{
				int perc = System.Convert.ToInt32((100.0 / linesInFile) * currentLine);
				if (theBar.Value != perc)
				{
					theBar.Value = perc;
					theBar.Update();
				}
			}
		}
		/// <summary>
		/// Convert a string to an integer
		/// </summary>
		/// <param name="str">the input string</param>
		/// <param name="Fout">error-code</param>
		/// <param name="FoutStr">error-text</param>
		/// <returns>the converted int</returns>
		protected int ToInt(string str, ref int Fout, out string FoutStr)
		{
			// On failure it returns 0, sets Fout to the message number for a non-numeric field and
			// sets FoutStr to the trimmed text; on success Fout keeps its incoming value and
			// FoutStr is empty.
			str = str.Trim();
			FoutStr = "";
			int retval;
			try
			{
				retval = System.Convert.ToInt32(str);
			}
			catch
			{
				retval = 0;
				Fout    = BlScan2BoMessage.MessageNo(NC("VeldNietNumeriek"));
				FoutStr = str;
			}
			return retval;
		}


		/// <summary>
		/// Checks if the import-file belongs to the current store
		/// </summary>
		/// <param name="M_SourceStoreNr">
		///		the store-number from the import-file</param>
		/// <returns>
		///		true: it belongs to the current store<br></br>
		///		false: it belongs to another store</returns>
		protected bool ChkCurStore(string M_SourceStoreNr)
		{
			if (M_SourceStoreNr == sCurStoreNumber)
				return true;
			// Example: "0042" matches store "42", and an all-zero number such as "000" becomes
			// "0".
			M_SourceStoreNr = M_SourceStoreNr.TrimStart('0');
			if (M_SourceStoreNr.Length == 0)
				M_SourceStoreNr = "0";
			return M_SourceStoreNr == sCurStoreNumber;
		}
        protected bool SessionExists(string SesSerNr)
        {
            BlScan2Bo bl = new BlScan2Bo();

            // BlScan2Bo returns -1 for an unknown serial number; any other value is the earlier
            // session number, shown in the message caption before returning true.
            int exists = bl.SessionExists(SesSerNr);
            if (exists != -1)
            {
                MessageBox.Show(GetString("DEZESESSIEISALEERDERVERWERKT") + "\n" +
                    GetString("ENZALWORDENOVERGESLAGEN"), GetString("SESSIENUMMER") + exists.ToString());
                return true;
            }
            return false;
        }

        protected bool ChkTargetStore(string M_TargetStoreNr)
		{
			if (ChkCurStore(M_TargetStoreNr))
				return true;

			// Check for Setting in Business Options Show-to-Store-Value
			bool Found;
			// A target store other than the current one is still accepted when the ShowToStore
			// business option has the trimmed value "T".
			BlBusOption bob = new BlBusOption();
			bob.BusOptionSystemCode = NC("ShowToStore");
			bob.LoadBySystemCode();
			Found = bob.BusOptionValue.Trim() == NC("T");
			if (Found)
				return true;
			return false;
		}
		public string GetString(string sName)
		{
			// ACARM must be set first; rcManager is not created in this class.
			return rcManager.GetString(sName);
		}

        /// <summary>
        /// Returns its argument unchanged and wraps literal keys and codes that are not localized.
        /// </summary>
        public string NC(string sName)
        {
            return sName;
        }
        protected void Naverwerking(ArrayList SesIds)
		{
			// Argument Scan2BoPostProc
            string progpath = GlobalSettings.GetAppSetting(NC("Scan2BoPostProc"));
			string argum = "";
			// Starts the program named by the Scan2BoPostProc app setting with an empty argument
			// string.
			System.Diagnostics.Process.Start(progpath, argum);
		}
		protected string M_OtherString(string TerminalSerNr)
		{
			string retval = "";
			char   del    = '»';

			// Example: with terminal serial T1 and the field defaults, the result is
			// S2BID=ProgId»S2BVersion=1.0»DataVersion=1.0»Terminal=T1.
			retval += NC("S2BID=");
			retval += ProgId;
			retval += del;
			retval += NC("S2BVersion=");
			retval += S2BVersion;
			retval += del;
			retval += NC("DataVersion=");
			retval += DataVersion;
			retval += del;
			retval += NC("Terminal=");
			retval += TerminalSerNr;
			return retval;
		}
	}
}
