/*
 * Imports a scanner text file made of blocks, each opened by a line starting with 'C', into scan
 * records and export sessions. ProcessFile reads store and option settings, opens one export
 * transaction, and lets VerwerkDcinputTxt walk the file through LeesVolgende, dispatching on each
 * line's first character. Each block's session serial joins the terminal serial from its S line
 * with an MD5 over the block's lines. Import lines become SS, header, A and SE records, while
 * lines for another store and export-only codes are also turned into export text lines. A file
 * error stops reading, deletes the sessions created, rolls back the export transaction and sets
 * the file aside as .BAD; on success the user may be asked what to do with lines waiting for
 * retry.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Text;
using System.Security.Cryptography;
using StoreManApp.BusinessLayer;
using LORROLIO.Support.Tools;
using LORROLIO.Support.BusinessLayer;

namespace Scan2Bo
{
	#region variabelen
	/// <summary>
	/// Reader for files whose first line starts with 'C'. All parse state lives in instance fields,
	/// and cTeller, RecSeqNr and ExpSesRegelnr are only ever incremented here, so they keep
	/// counting if ProcessFile runs again on the same instance.
	/// </summary>
	public class BlImportTelxon : BlImportFile
	{
		/// <summary>
		/// Character code bounds used by Byte2Letter to keep its result inside the digit and letter
		/// ranges.
		/// </summary>
		private const int nul	= 0x30;
		private const int negen	= 0x39;
		private const int A		= 0x41;
		private const int Z		= 0x5A;
		private const int a		= 0x61;
		private const int z		= 0x7a;
		
		/// <summary>
		/// Zero-based start offsets of fields in an input line, read with Substring together with
		/// the matching width in len. The suffix names the record codes or line variant an offset
		/// applies to, such as FiliaalNaarF6 for the shorter F line.
		/// </summary>
		private class pos
		{
			public const int CheckSum = 1;
			public const int TerminalSerNrS = 1;
			public const int MsgCode = 0;
			public const int FiliaalNr = 1;
			public const int TransactionDate = 3;
			public const int Plunr = 9;
			public const int AmountAQEOP = 22;
			public const int AmountKTU = 22;
			public const int FiliaalNaarQEOP = 26;
			public const int FiliaalNaarF6 = 15;
			public const int FiliaalNaarF8 = 17;
			public const int BlokNrA = 26;
			public const int SessieNrP = 28;
			public const int OpdrachtNrQE = 28;
			public const int VerkoperK = 33;
			public const int VerkoperV6 = 22;
			public const int VerkoperV8 = 24;
		}
		private class len
		{
			public const int CheckSum = 11;
			public const int TerminalSerNr = 16;
			public const int MsgCode = 1;
			public const int TransactionDate = 6;
			public const int Verkoper = 3;
			public const int OpdrachtNr = 8;
			public const int FiliaalNr = 2;
			public const int BlokNr = 8;
			public const int SessieNr = 3;
			public const int Plunr13 = 13;
			public const int Plunr6 = 6;
			public const int Plunr8 = 8;
			public const int Amount = 4;
			public const int F6 = 17;
			public const int F8 = 19;
			public const int I6 = 15;
			public const int I8 = 17;
		}

		/// <summary>
		/// Message number of the first file error, where zero means no error. ToDatumTijd, ToInt
		/// and the length checks also set it. Once it is set, LeesVolgende returns '-' without
		/// reading, so every loop in VerwerkDcinputTxt ends and the file is refused.
		/// </summary>
		int BestandFout;
		/// <summary>
		/// Detail shown in brackets in the error message, such as the offending line, code
		/// character or date text.
		/// </summary>
		string FoutStr;
		/// <summary>
		/// Single-line error text written to the error export session's log when ProcessFile fails.
		/// </summary>
		string FoutMelding;
		/// <summary>
		/// Sequence number for every scan record written (SS, header, A, SE). It is
		/// pre-incremented, so the first record gets 1.
		/// </summary>
		int RecSeqNr;
		/// <summary>
		/// Count of C lines seen so far. MakeHash uses it to pick which block of the file to hash.
		/// </summary>
		int cTeller;
		/// <summary>
		/// Handle returned by ExportSessionBeginTransaction and attached to each BlExport whose
		/// work must be committed or rolled back together.
		/// </summary>
		object ExportTransactionObject;
		/// <summary>
		/// Terminal serial from the current block's S line, cleared at each C line. If it is still
		/// empty when the first data line arrives, MakeSSNR refuses the file.
		/// </summary>
		string TerSerNr = "";
		int ExpSesRegelnr;
		/// <summary>
		/// Copy of the last header record written, together with MsgCodeInSav as its input code.
		/// VwHdrRegel writes a new header only when either differs, so consecutive lines under the
		/// same header share one header record.
		/// </summary>
		StoreManApp.BusinessLayer.BlScan2Bo blScan2BoSav;
		int IR_regels;
		int ER_regels;
		int IS_regels;
		char MsgCodeInSav = ' ';
		/// <summary>
		/// Import record codes. The same index into Len1 and Len2 gives the two line lengths
		/// accepted for that code; for example 'Q' is index 2, so a Q line must be exactly 36 long.
		/// </summary>
		string InCodes = "CSQEPFAIO";
		int[] Len1 = new Int32[9] {12,16,36,36,31,17,34,15,28};
		int[] Len2 = new Int32[9] {13,17,36,36,31,19,34,17,28};
		/// <summary>
		/// Export-only record codes, with their accepted lengths in Len1Exp and Len2Exp under the
		/// same indexing. For 'V' (index 2) the shorter length 30 means a 6-character barcode and
		/// the longer 32 an 8-character one.
		/// </summary>
		string InCodesExp = "KTVRU";
		int[] Len1Exp = new Int32[5] {42,42,30,15,38};
		int[] Len2Exp = new Int32[5] {42,42,32,17,38};
		/// <summary>
		/// Read from business options in ProcessFile. When a flag is false and retry lines of that
		/// kind exist, the user is asked what to do with them.
		/// </summary>
		bool AutoTransmitIR;
		bool AutoTransmitER;
		bool AutoTransmitIS;
		string IR_Status;
		string ER_Status;
		string IS_Status;
		/// <summary>
		/// ExpSes collects the field values for the current export line. savExpSes holds the values
		/// as last written, so NaarExportSessionTxt emits header lines only on change.
		/// </summary>
		ExportSession ExpSes;
		ExportSession savExpSes;
		#endregion

		/// <summary>
		/// Accepts the file only when its first line begins with 'C'; an empty first line is
		/// rejected.
		/// </summary>
		public override bool IsInputFile(string EersteRegel)
		{
			if (EersteRegel.Length > 0)
			{
				char ByteRegel = EersteRegel[0];

				if (ByteRegel == 'C') return true;
			}
			return false;
		}

		
		/// <summary>
		/// Loads the language, the current store number and the three auto-transmit options, then
		/// runs the whole import inside one export transaction. On success the transaction is
		/// committed before the retry-line counts are read and the question dialog is shown. On
		/// failure it is rolled back and a separate error export session carrying FoutMelding is
		/// added.
		/// </summary>
		public override bool ProcessFile()
		{
			bool success;
			
			SecurityCache sc = SecurityCache.GetInstance();
			nLanguageId = sc.LanguageId;

			BlStore currentStore = new BlStore ();
			currentStore.LoadById (BlStore.GetCurrentStoreId ());
			sCurStoreNumber = currentStore.StoreNumber;
			
			BlBusOption busOption = new BlBusOption();
			// Each option is true when its value, trimmed and upper-cased, equals NC ("T"). The
			// same BlBusOption object is reused by changing the system code before each load.
			busOption.BusOptionSystemCode = NC ("AutoTransmitIR");
			busOption.LoadBySystemCode();
			AutoTransmitIR = (busOption.BusOptionValue.Trim().ToUpper() == NC ("T"));
			busOption.BusOptionSystemCode = NC ("AutoTransmitER");
			busOption.LoadBySystemCode();
			AutoTransmitER = (busOption.BusOptionValue.Trim().ToUpper() == NC ("T"));
			busOption.BusOptionSystemCode = NC ("AutoTransmitIS");
			busOption.LoadBySystemCode();
			AutoTransmitIS = (busOption.BusOptionValue.Trim().ToUpper() == NC ("T"));

			// This must run before VerwerkDcinputTxt, because every export-session helper used
			// during the import attaches ExportTransactionObject.
			ExportSessionBeginTransaction ();

			success = VerwerkDcinputTxt();
			
			if (success)
			{
				ExportSessionCommit ();
				
				GlobalSettings currentGlobalSettings = GlobalSettings.GetInstance ();
				BlSI_Param_OESI_XSystem blSI_Param_OESI_XSystem = new BlSI_Param_OESI_XSystem();
				if (blSI_Param_OESI_XSystem.LoadById())
				{
					currentGlobalSettings.ExternalSystem = blSI_Param_OESI_XSystem.ExternalSystem;
				}
				// When the external system is Unknown, the import ends here as a success without
				// counting retry lines or asking questions.
				if (currentGlobalSettings.ExternalSystem == (GlobalSettings.ExternalSystems.Unknown))
				{
					return true;
				}
				
				BlScan2Bo sqlQv = new BlScan2Bo();
				DataRow dr = sqlQv.CountRetryLines ();
				IS_regels = (int) dr["IS_Regels"];
				IR_regels = (int) dr["IR_Regels"];
				ER_regels = (int) dr["ER_Regels"];
				// The dialog is shown only for kinds whose auto-transmit option is off and which
				// have at least one retry line. Each Vraag flag tells the form which question to
				// ask.
				if(!AutoTransmitIS && IS_regels > 0 || 
					!AutoTransmitIR && IR_regels > 0 ||
					!AutoTransmitER && ER_regels > 0)
				{
					FormQuestions XQuestions = new FormQuestions();
					XQuestions.VraagIS = !AutoTransmitIS && IS_regels > 0;
					XQuestions.VraagIR = !AutoTransmitIR && IR_regels > 0;
					XQuestions.VraagER = !AutoTransmitER && ER_regels > 0;
					XQuestions.TopMost = true;
					XQuestions.ShowDialog();
					IS_Status = XQuestions.IS_Status;
					IR_Status = XQuestions.IR_Status;
					ER_Status = XQuestions.ER_Status;
					
					// Each chosen status is applied to the lines of one message code: IS to F, IR
					// to J and ER to O.
					BlScan2Bo blupd = new BlScan2Bo();
					if (XQuestions.VraagIS) blupd.ChgLineStatus (NC ("F"), IS_Status);
					if (XQuestions.VraagIR) blupd.ChgLineStatus (NC ("J"), IR_Status);
					if (XQuestions.VraagER) blupd.ChgLineStatus (NC ("O"), ER_Status);
				}
			}
			else
			{
				// Undoes the export sessions and text lines written under the transaction. The
				// error session below is created on a BlExport without the transaction object, so
				// it is not tied to this rollback.
				RollBackExportSessions ();

				int ExportSessionId = AddErrorExportSession ();
				AddExportSessionLog (ExportSessionId, FoutMelding);
			}
			
			return success;
		}

		#region Inlezen dcinput.txt
		/// <summary>
		/// Reads the file as a sequence of C blocks. A block's first data line fixes its session
		/// serial; if that session already exists, the whole block is skipped. Otherwise an SS
		/// record opens the session, and the next C line or the end of file closes it with an SE
		/// record. SesIds, ExpSesIds and SesErr grow together, one entry per opened session, so
		/// index i refers to the same session in all three. Returns true when no file error was
		/// set.
		/// </summary>
		private bool VerwerkDcinputTxt()
		{
			string oudeSerNr = "";
			bool eersteKeer = true;
			int ExportSessionId = -1;

			blScan2BoSav = new BlScan2Bo();
			currentLine = 0;
			currentBytes = 0;
			if (linesInFile==0) linesInFile = 1;	// display full bar is cheating a little bit. as long as the import is working its only 'working'

			if (theBar !=null)
			{
				theBar.Maximum = 100;
				theBar.Minimum = 0;
				theBar.Value = 0;
			}

			string line;
			char CodeIn = LeesVolgende(out line);
			// The file must start with a C line. '-' here means the file has no lines, or an empty
			// first line has already set an error.
			if (CodeIn != 'C' && CodeIn != '-')
			{
				BestandFout = BlScan2BoMessage.MessageNo(NC ("GeenC_regel"));
				CodeIn = '-';
			}
				
			while (CodeIn == 'C')
			{
				cTeller++;
				// Hashes the body of this block (the non-C lines after the cTeller-th C line) into
				// md5hash, which MakeSSNR combines with the terminal serial.
				MakeHash(cTeller, FileName);

				// Nieuwe sessie
				if (eersteKeer)
				{
					eersteKeer = false;
				}
				else
				{
					// The previous block is closed only if it opened a session. A skipped, already
					// known block leaves oudeSerNr empty.
					if (oudeSerNr != "")
					{
						SessieAfsluiten(oudeSerNr);
						int errorMessageNo = (int) SesErr[SesErr.Count-1];
						ExportSessieAfsluiten (errorMessageNo, ExportSessionId, oudeSerNr);
					}
				}
				
				// Each block gets an export session with a placeholder serial.
				// ExportSessieAfsluiten later deletes it when the block had no error, or fills in
				// the real serial.
				ExportSessionId = InitExportSessie ("??");

				string SerNr = NC ("Dummy"); // (moet eerst berekend worden!)
				oudeSerNr = "";
				TerSerNr = "";
				NieuweExportSession (ExportSessionId);
				
				CodeIn = LeesVolgende(out line);
				while (CodeIn != '-' && CodeIn != 'C')
				{
					switch (CodeIn)
					{
						case 'S':
							if (line.Trim().Length > Len1[InCodes.IndexOf('S')] && line.Trim().Length > Len2[InCodes.IndexOf('S')])
							{
								BestandFout = BlScan2BoMessage.MessageNo(NC ("RegellengteFout"));
								FoutStr = NC ("S-regel");
								CodeIn = '-';
								break;
							}
							// Everything after the code character, trimmed, is taken as the
							// terminal serial.
							TerSerNr = line.Substring(pos.TerminalSerNrS).Trim();
							ExpSes.TerSerNr = TerSerNr;
							CodeIn = LeesVolgende (out line);
							break;
							
						case 'A':
						case 'E':
						case 'F':
						case 'I':
						case 'O':
						case 'P':
						case 'Q':

							bool SessionExisted = false;
							// Only the first data line of a block creates or looks up the session;
							// later lines reuse oudeSerNr.
							if (oudeSerNr == "")
							{
								oudeSerNr = MakeSSNR (line, SerNr);
								ExpSes.SesSerNr = oudeSerNr;
								SessionExisted = SessionExists(oudeSerNr);
								if (!SessionExisted)
								{
									int Ssrecord = VwSSRegel (line, oudeSerNr);
									SesIds.Add (Ssrecord);
									ExpSesIds.Add (ExportSessionId);
									SesErr.Add (0);
								}
								else
								{
									// A session with this serial was imported before. Its export
									// session is dropped, and all lines up to the next C line or
									// the end of file are read and ignored.
									oudeSerNr = "";
									DeleteExportSession (ExportSessionId);
									CodeIn = LeesVolgende (out line);	// skip header and first barcode
									while (CodeIn != '-' && CodeIn != 'C')
									{
										CodeIn = LeesVolgende (out line);
									}
								}
							}
							if (!SessionExisted)
							{
								// VwHdrRegel reports whether the line belongs to another store.
								// Such lines get no scan records, but they mark the session with
								// VoorAnderFiliaal and are copied to the export text instead.
								bool AnderFiliaal = VwHdrRegel (line, oudeSerNr);
								if (BestandFout == 0)
								{
									VwARegel (AnderFiliaal, line, oudeSerNr);
									if (AnderFiliaal)
									{
										SesErr[SesErr.Count-1] = BlScan2BoMessage.MessageNo(NC ("VoorAnderFiliaal"));
										NaarExportSessionTxt (CodeIn, ExportSessionId, line);
									}
								}
								CodeIn = LeesVolgende (out line);
							}
							break;
							
						case 'K':
						case 'R':
						case 'T':
						case 'U':
						case 'V':

							if (oudeSerNr == "")
							{
								// no session of this block to flag the line on: the file is refused
								BestandFout = BlScan2BoMessage.MessageNo(NC ("OngeldigeMsgCode"));
								FoutStr = CodeIn.ToString();
								CodeIn = '-';
								break;
							}
							if (ExpSes.SesSerNr == "")
							{
								ExpSes.SesSerNr = MakeSSNR (line, SerNr);
							}
							// Any export-only code marks the whole session with OngeldigeMsgCode.
							// That keeps its export session, which is later set to completed.
							SesErr[SesErr.Count-1] = BlScan2BoMessage.MessageNo(NC ("OngeldigeMsgCode"));
							ExpVwHdrEnARegel (line);
							if (BestandFout == 0)
							{
								NaarExportSessionTxt (CodeIn, ExportSessionId, line);
							}
							CodeIn = LeesVolgende (out line);
							break;

						default:
							BestandFout = BlScan2BoMessage.MessageNo(NC ("OnbekendeMsgCode"));
							FoutStr = CodeIn.ToString();
							CodeIn = '-';
							break;
					}
					// A file error ends the inner loop. LeesVolgende then keeps returning '-',
					// which also ends the outer loop.
					if (BestandFout > 0) break;
				}
			}
			
			if (BestandFout == 0)
			{
				// The last block has no following C line, so its session is closed here.
				if (oudeSerNr != "")
				{
					SessieAfsluiten(oudeSerNr);
					int errorMessageNo = (int) SesErr[SesErr.Count-1];
					ExportSessieAfsluiten (errorMessageNo, ExportSessionId, oudeSerNr);
				}
				BlScan2Bo sqlScan2Bo = new BlScan2Bo();
				// Sessions are set to new only after the whole file has been parsed without error.
				// Sessions carrying an error message keep their export session, and it is marked
				// completed.
				for (int i=0; i<SesIds.Count; i++)
				{
					int SesId = (int) SesIds[i];
					sqlScan2Bo.ChgSessionStatus(SesId, NC ("new"));
					
					if ((int) SesErr[i] > 0)
					{
						ChgExportSessionStatus ((int)ExpSesIds[i], NC ("completed"));
					}
				}
			}
			else
			{
				// bad file.
				string BadFileName = CopyExportFile();
				// The file is set aside before the message is built so the message can name the
				// .BAD copy. Every session this run created is then deleted.
				FoutMelding = ToonFoutMelding (BadFileName);

				BlScan2Bo sqlScan2Bo = new BlScan2Bo();
				for (int i=0; i<SesIds.Count; i++)
				{
					int SesId = (int) SesIds[i];
					sqlScan2Bo.DeleteSession(SesId);
				}
			}

			if (theBar != null)
			{
				theBar.Value = 0;
			}
			
			return (BestandFout == 0);
		}

		/// <summary>
		/// Meldingsvenster tonen
		/// </summary>
		string ToonFoutMelding (string BadFileName)
		{
			// Builds the text from the BestandFout message in the user's language, the FoutStr
			// detail and currentLine, adding the .BAD name only when a copy was made. The dialog
			// gets the multi-line text, and the caller gets a one-line version for the log.
			string FoutMelding = GetString("FOUTENINHETINVOERBESTAND") + NC ("\n<")
				+ BlScan2BoMessage.Scan2BoMessageText(BestandFout, nLanguageId)
				+ "> (" + FoutStr + ")" + GetString("OPREGEL") + currentLine + ".";
			if (BadFileName != "")
			{
				FoutMelding += "\n" + GetString("HETBESTANDISAPARTGEZETONDERDENAAM") + BadFileName + ".";
			}

			MessageBox.Show (FoutMelding, GetString("VERWERKINGWORDTGESTOPT"),
				MessageBoxButtons.OK, MessageBoxIcon.Error);

			return ZonderNewLines (FoutMelding);
		}
		
		/// <summary>
		/// lfcr's vervangen door spaties.
		/// </summary>
		string ZonderNewLines (string inp)
		{
			string work = inp;
			// Only \n is replaced, which is the only line break ToonFoutMelding puts into its
			// text.
			work = work.Replace ("\n", " ");
			return work;
		}
		
		/// <summary>
		/// Copy exportfile met extension .BAD.
		/// </summary>
		string CopyExportFile()
		{
			// The reader is closed first so the input file can be copied and then deleted.
			sr.Close();
			string sourceFileName = fileName;
			string exp = Path.GetExtension(sourceFileName);
			
			// A file that already has the .BAD extension is not copied again, and the empty result
			// keeps a file name out of the message.
			if (exp.ToUpper() == NC (".BAD"))
				return "";
			
			FileInfo sourceFileInfo = new FileInfo (fileName);
			DateTime d = DateTime.Now;
			// Fourteen digits (year, month, day, hour, minute, second) replace the extension, so
			// input.txt becomes input followed by those digits and .BAD.
			string timeStamp = string.Format (NC ("{0:D4}{1:D2}{2:D2}{3:D2}{4:D2}{5:D2}"),
				d.Year, d.Month, d.Day, d.Hour, d.Minute, d.Second);
			int chpos = sourceFileName.LastIndexOf ('.');
			string badFileName = sourceFileName.Substring (0, chpos) + timeStamp + NC (".BAD");
			sourceFileInfo.CopyTo (badFileName);
			// A failed delete is only reported, and the copy's name is still returned.
			try
			{
				sourceFileInfo.Delete();
			}
			catch (Exception e)
			{
				MessageBox.Show (e.Message + "\nDelete failed.");
			}
			return badFileName;
		}
		
		/// <summary>
		/// Returns the first character of the next line and the line itself. At end of file, or
		/// once BestandFout is set, it returns '-' with an empty line. An empty line is itself a
		/// file error (RegellengteFout with detail 0), because every line needs a code character.
		/// Each non-empty line advances the progress bar by its length.
		/// </summary>
		char LeesVolgende (out string line)
		{
			char eersteKarakter;
			
			if (BestandFout > 0 || (line = sr.ReadLine()) == null)
			{
				line = "";
				eersteKarakter = '-';
			}
			else
			{
				if (line.Length > 0)
				{
					eersteKarakter = line[0];
					ProgressBar (line.Length);
				}
				else
				{
					BestandFout = BlScan2BoMessage.MessageNo(NC ("RegellengteFout"));
					FoutStr = line.Length.ToString();
					line = "";
					eersteKarakter = '-';
				}
			}
			return eersteKarakter;
		}
		
		/// <summary>
		/// Writes the SE record that closes a session, and does nothing for an empty serial.
		/// </summary>
		void SessieAfsluiten (string SerNr)
		{
			if (SerNr != "")
				VwSERegel(SerNr);
		}
		
		/// <summary>
		/// A session without error (SesErr 0) needs no export session, so it is deleted. Otherwise
		/// the export session receives the real serial and a log entry with the error text.
		/// </summary>
		void ExportSessieAfsluiten (int SesErr, int ExportSessionId, string SerNr)
		{
			if (SesErr == 0)
			{
				DeleteExportSession (ExportSessionId);
			}
			else
			{
				ExportSessionFillSerialNr (ExportSessionId, SerNr);
				string FoutMelding = BlScan2BoMessage.Scan2BoMessageText(SesErr, nLanguageId);
				AddExportSessionLog (ExportSessionId, FoutMelding);
			}
		}
		
		/// <summary>
		/// Default waarde: NC ("Waiting")
		/// </summary>
		int VwSSRegel (string line, string SerNr)
		{
			// Writes the SS record that opens a session, carrying the terminal serial through
			// M_OtherString, and returns its id for SesIds.
			BlScan2Bo sqlSco2Bo = new BlScan2Bo();
			sqlSco2Bo.SessionSerialNumber = SerNr;
			sqlSco2Bo.M_MessageCode = NC ("SS");
			sqlSco2Bo.M_Other = M_OtherString (TerSerNr);
			sqlSco2Bo.RecordSequenceNumber = ++RecSeqNr;
			return sqlSco2Bo.AddScan2Bo(NC ("Waiting"));
		}
		
		/// <summary>
		/// SessieAfsluiten
		/// </summary>
		void VwSERegel (string SerNr)
		{
			BlScan2Bo sqlSco2Bo = new BlScan2Bo();
			sqlSco2Bo.SessionSerialNumber = SerNr;
			sqlSco2Bo.M_MessageCode = NC ("SE");
			sqlSco2Bo.RecordSequenceNumber = ++RecSeqNr;
			sqlSco2Bo.AddScan2Bo(NC ("Waiting"));
		}
		
		/// <summary>
		/// Fills ExpSes from an export-only line (K, T, V, R or U) after checking its length
		/// against Len1Exp and Len2Exp; no scan record is written. K, T, V and R are exported with
		/// message code V, and U with R. The date, and for K, T and U the amount, can set a file
		/// error.
		/// </summary>
		void ExpVwHdrEnARegel (string line)
		{
			string str;
			char CodeIn = line[0];
			if (line.Length != Len1Exp[InCodesExp.IndexOf(CodeIn)] &&
				line.Length != Len2Exp[InCodesExp.IndexOf(CodeIn)])
			{
				BestandFout = BlScan2BoMessage.MessageNo(NC ("RegellengteFout"));
				FoutStr = line;
				return;
			}
			str = line.Substring(pos.TransactionDate, len.TransactionDate);
			ExpSes.Datum = ToDatumTijd (str);
			
			switch (CodeIn)
			{
				case 'K':	// niet binnen gekomen in scanning
				case 'T':	// LORROLIO Control codes
					{
						ExpSes.CurSourceStore = line.Substring(pos.FiliaalNr, len.FiliaalNr).Trim();
						ExpSes.EmployeeNr = line.Substring(pos.VerkoperK, len.Verkoper).Trim();
						ExpSes.S2BMsgCode = "V";
						ExpSes.BarCode = line.Substring(pos.Plunr, len.Plunr13).Trim();
						// An 8-character barcode is widened by MaakLORROLIOCode to 13 characters;
						// other lengths stay as read.
						if (ExpSes.BarCode.Length == 8)
						{
							ExpSes.BarCode = MaakLORROLIOCode (ExpSes.BarCode);
						}
						str = line.Substring(pos.AmountKTU, len.Amount).Trim();
						ExpSes.Amount = ToInt (str, ref BestandFout, out FoutStr);
						break;
					}
				case 'V':
					{
						ExpSes.CurSourceStore = line.Substring(pos.FiliaalNr, len.FiliaalNr).Trim();
						// The shorter accepted V length carries a 6-character barcode with the
						// employee at offset 22. The longer one carries 8 characters with the
						// employee at 24.
						if (line.Length == Len1Exp[InCodesExp.IndexOf(CodeIn)])
						{
							ExpSes.BarCode = line.Substring(pos.Plunr, len.Plunr6).Trim();
							ExpSes.EmployeeNr = line.Substring(pos.VerkoperV6, len.Verkoper).Trim();
						}
						else
						{
							ExpSes.BarCode = line.Substring(pos.Plunr, len.Plunr8).Trim();
							ExpSes.EmployeeNr = line.Substring(pos.VerkoperV8, len.Verkoper).Trim();
						}
						ExpSes.Amount = 1;
						ExpSes.S2BMsgCode = "V";
						break;
					}
				case 'R':
					{
						ExpSes.CurSourceStore = line.Substring(pos.FiliaalNr, len.FiliaalNr).Trim();
						// R takes the rest of the line from offset 9 as its barcode.
						ExpSes.BarCode = line.Substring(pos.Plunr).Trim();
						ExpSes.Amount = 1;
						ExpSes.S2BMsgCode = "V";
						break;
					}
				case 'U':
					{
						ExpSes.CurSourceStore = line.Substring(pos.FiliaalNr, len.FiliaalNr).Trim();
						ExpSes.BarCode = line.Substring(pos.Plunr, len.Plunr13).Trim();
						if (ExpSes.BarCode.Length == 8)
						{
							ExpSes.BarCode = MaakLORROLIOCode (ExpSes.BarCode);
						}
						str = line.Substring(pos.AmountKTU, len.Amount).Trim();
						ExpSes.Amount = ToInt (str, ref BestandFout, out FoutStr);
						ExpSes.S2BMsgCode = "R";
						break;
					}
				default:
					{
						MessageBox.Show(GetString("ONBEKENDECODE") + line);
						break;
					}
			}
		}

		/// <summary>
		/// Builds the header record for an import line and returns whether the line is for another
		/// store. For each code it picks the source, target or receiving store, the scan code and
		/// the message code (F, J, O or I). P and F lines use F when the source is this store and J
		/// otherwise; they count as another store's only when the target is not this store either.
		/// The header is written, and ExpSes updated, only when the code or header differ from the
		/// last ones saved.
		/// </summary>
		bool VwHdrRegel (string line, string SerNr)
		{
			string str;
			bool VoorAnderFiliaal = false;
			char CodeIn = line[0];
			// A line whose length matches neither entry for its code refuses the file, and FoutStr
			// holds the whole line.
			if (line.Length != Len1[InCodes.IndexOf(CodeIn)] && line.Length != Len2[InCodes.IndexOf(CodeIn)])
			{
				BestandFout = BlScan2BoMessage.MessageNo(NC ("RegellengteFout"));
				FoutStr = line;
				return (false);
			}
			BlScan2Bo sqlScan2Bo = new BlScan2Bo();
			sqlScan2Bo.SessionSerialNumber = SerNr;
			str = line.Substring (pos.TransactionDate, len.TransactionDate);
			sqlScan2Bo.M_ScanDateTime = ToDatumTijd(str);
			sqlScan2Bo.M_Employee = "";
			switch (CodeIn)
			{
				case 'E':	// Transport
				{
					sqlScan2Bo.M_SourceStoreNr = line.Substring(pos.FiliaalNr, len.FiliaalNr);
					if (!ChkCurStore (sqlScan2Bo.M_SourceStoreNr))
						VoorAnderFiliaal = true;
					str = line.Substring(pos.TransactionDate, len.TransactionDate);
					sqlScan2Bo.M_TransactionDate = ToDatumTijd(str);
					sqlScan2Bo.M_TargetStoreNr = line.Substring(pos.FiliaalNaarQEOP, len.FiliaalNr);
					sqlScan2Bo.M_ScanCode = line.Substring(pos.OpdrachtNrQE, len.OpdrachtNr).Trim();
					sqlScan2Bo.M_MessageCode = "F";
					break;
				}
				case 'P':	// Installatie
				{
					sqlScan2Bo.M_SourceStoreNr = line.Substring(pos.FiliaalNr, len.FiliaalNr);
					sqlScan2Bo.M_TargetStoreNr = line.Substring(pos.FiliaalNaarQEOP, len.FiliaalNr);
					if (ChkCurStore (sqlScan2Bo.M_SourceStoreNr))
					{
						sqlScan2Bo.M_MessageCode = "F";
					}
					else
					{
						sqlScan2Bo.M_MessageCode = "J";
						if (!ChkCurStore (sqlScan2Bo.M_TargetStoreNr))
							VoorAnderFiliaal = true;
					}
					str = line.Substring(pos.TransactionDate, len.TransactionDate);
					sqlScan2Bo.M_TransactionDate = ToDatumTijd(str);
					sqlScan2Bo.M_ScanCode = line.Substring(pos.SessieNrP, len.SessieNr).Trim();
					break;
				}
				case 'F':
				{
					sqlScan2Bo.M_SourceStoreNr = line.Substring(pos.FiliaalNr, len.FiliaalNr);
					// A 17-character F line (6-character PLU at offsets 9 to 14) has its target
					// store at 15; any other length has it at 17.
					if (line.Length == len.F6)
						sqlScan2Bo.M_TargetStoreNr = line.Substring(pos.FiliaalNaarF6, len.FiliaalNr);
					else
						sqlScan2Bo.M_TargetStoreNr = line.Substring(pos.FiliaalNaarF8, len.FiliaalNr);
					if (ChkCurStore (sqlScan2Bo.M_SourceStoreNr))
					{
						sqlScan2Bo.M_MessageCode = "F";
					}
					else
					{
						sqlScan2Bo.M_MessageCode = "J";
						if (!ChkCurStore (sqlScan2Bo.M_TargetStoreNr))
							VoorAnderFiliaal = true;
					}
					str = line.Substring(pos.TransactionDate, len.TransactionDate);
					sqlScan2Bo.M_TransactionDate = ToDatumTijd(str);
					break;
				}
				case 'Q':	// Brok	
				{
					sqlScan2Bo.M_TargetStoreNr = line.Substring(pos.FiliaalNaarQEOP, len.FiliaalNr);
					if (!ChkCurStore (sqlScan2Bo.M_TargetStoreNr))
						VoorAnderFiliaal = true;
					str = line.Substring(pos.TransactionDate, len.TransactionDate);
					sqlScan2Bo.M_TransactionDate = ToDatumTijd(str);
					sqlScan2Bo.M_SourceStoreNr = line.Substring(pos.FiliaalNr, len.FiliaalNr);
					sqlScan2Bo.M_ScanCode = line.Substring(pos.OpdrachtNrQE, len.OpdrachtNr).Trim();
					sqlScan2Bo.M_MessageCode = "J";
					break;
				}
				case 'O':	// Teruglever
				{
					sqlScan2Bo.M_ReceivingStoreNr = line.Substring(pos.FiliaalNr, len.FiliaalNr);
					sqlScan2Bo.M_TargetStoreNr = line.Substring(pos.FiliaalNaarQEOP, len.FiliaalNr);
					// An O line stays in this store only when the receiving store is this store
					// and the target passes ChkTargetStore.
					if (!ChkCurStore (sqlScan2Bo.M_ReceivingStoreNr) || !ChkTargetStore (sqlScan2Bo.M_TargetStoreNr))
						VoorAnderFiliaal = true;
					str = line.Substring(pos.TransactionDate, len.TransactionDate);
					sqlScan2Bo.M_TransactionDate = ToDatumTijd(str);
					sqlScan2Bo.M_TargetStoreNr = line.Substring(pos.FiliaalNaarQEOP, len.FiliaalNr);
					sqlScan2Bo.M_ScanCode = line.Substring(28).Trim();
					sqlScan2Bo.M_MessageCode = "O";
					break;
				}
				case 'A':	// Archiveren
				{
					sqlScan2Bo.M_SourceStoreNr = line.Substring(pos.FiliaalNr, len.FiliaalNr);
					if (!ChkCurStore (sqlScan2Bo.M_SourceStoreNr))
						VoorAnderFiliaal = true;
					str = line.Substring(pos.TransactionDate, len.TransactionDate);
					sqlScan2Bo.M_TransactionDate = ToDatumTijd(str);
					sqlScan2Bo.M_ScanCode = line.Substring(pos.BlokNrA, len.BlokNr).Trim();
					sqlScan2Bo.M_MessageCode = "I";
					break;
				}
				case 'I':	// Introductiebon
				{
					sqlScan2Bo.M_SourceStoreNr = line.Substring(pos.FiliaalNr, len.FiliaalNr);
					if (!ChkCurStore (sqlScan2Bo.M_SourceStoreNr))
						VoorAnderFiliaal = true;
					str = line.Substring(pos.TransactionDate, len.TransactionDate);
					sqlScan2Bo.M_TransactionDate = ToDatumTijd(str);
					sqlScan2Bo.M_MessageCode = "I";

					break;
				}
				default:
				{
					MessageBox.Show(GetString("ONBEKENDECODE") + line);
					break;
				}
			}

			// The header is compared with the saved one through Equals. MsgCodeInSav starts as a
			// space, which no line code equals, so the first header of a run always passes this
			// test.
			if (CodeIn != MsgCodeInSav || !sqlScan2Bo.Equals(blScan2BoSav))
			{
				// Lines for another store are not stored, but they still update ExpSes, which
				// NaarExportSessionTxt uses.
				if (!VoorAnderFiliaal)
				{
					sqlScan2Bo.RecordSequenceNumber = ++RecSeqNr;
					sqlScan2Bo.AddScan2Bo(NC ("Waiting"));
				}
				ExpSes.CurReceivingStore = sqlScan2Bo.M_ReceivingStoreNr;
				ExpSes.CurTargetStore = sqlScan2Bo.M_TargetStoreNr;
				ExpSes.CurSourceStore = sqlScan2Bo.M_SourceStoreNr;
				ExpSes.S2BMsgCode = sqlScan2Bo.M_MessageCode;
				ExpSes.BlokNr = sqlScan2Bo.M_ScanCode;
				ExpSes.EmployeeNr = sqlScan2Bo.M_Employee;
				blScan2BoSav = sqlScan2Bo.Kopie ();
				MsgCodeInSav = CodeIn;
			}
			return (VoorAnderFiliaal);
		}

		void VwARegel (bool VoorAnderFiliaal, string line, string SerNr)
		{
			string str;
			BlScan2Bo sqlScan2Bo = new BlScan2Bo();
			sqlScan2Bo.SessionSerialNumber = SerNr;
			str = line.Substring(pos.TransactionDate, len.TransactionDate);
			sqlScan2Bo.M_ScanDateTime = ToDatumTijd (str);
			sqlScan2Bo.M_MessageCode = "A";
			char CodeIn = line[0];
			if (CodeIn == 'F' || CodeIn == 'I')	// 6 of 8 tekens
			{
				if (line.Length == Len1[InCodes.IndexOf(line[0])])
				{
					sqlScan2Bo.M_ScanCode = line.Substring(pos.Plunr, len.Plunr6).Trim();
				}
				else
				{
					sqlScan2Bo.M_ScanCode = line.Substring(pos.Plunr, len.Plunr8).Trim();
				}
				sqlScan2Bo.M_Amount = 1;
			}
			else
			{
				sqlScan2Bo.M_ScanCode = line.Substring(pos.Plunr, len.Plunr13).Trim();
				if (sqlScan2Bo.M_ScanCode.Length == 8)
				{
					sqlScan2Bo.M_ScanCode = MaakLORROLIOCode (sqlScan2Bo.M_ScanCode);
				}
				if (sqlScan2Bo.M_ScanCode.Length == 0)
				{
					sqlScan2Bo.M_ScanCode = null;
				}
				str = line.Substring(pos.AmountAQEOP, len.Amount);
				sqlScan2Bo.M_Amount = ToInt (str, ref BestandFout, out FoutStr);
			}
			if (!VoorAnderFiliaal)
			{
				sqlScan2Bo.RecordSequenceNumber = ++RecSeqNr;
				sqlScan2Bo.AddScan2Bo(NC ("Waiting"));
			}
			ExpSes.BarCode = sqlScan2Bo.M_ScanCode ?? "";
			ExpSes.Amount = sqlScan2Bo.M_Amount;
		}
		

		#region MD5
		/// <summary>
		/// The session serial is TerSerNr followed by md5hash, cut to its last 40 characters when
		/// longer. For example, a 16-character serial and a 32-character hash give 48 characters,
		/// so the first 8 serial characters are dropped. Without a preceding S line, GeenS_regel is
		/// set but a serial is still returned.
		/// </summary>
		string MakeSSNR (string line, string CheckSum)
		{
			if (TerSerNr == "")
			{
				BestandFout = BlScan2BoMessage.MessageNo(NC ("GeenS_regel"));
				FoutStr = line;
			}
			string SSNR = TerSerNr + md5hash;
			if (SSNR.Length>40)
				SSNR = SSNR.Substring(SSNR.Length - 40, 40);
			return SSNR.Trim();
		}
		
		/// <summary>
		/// Omzetten van een getal (van 0 t/m 0x7f) naar een letter/cijfer.
		/// </summary>
		char Byte2Letter (byte b)
		{
			int B2 = b;
			if (B2 >= 0x7F)
				B2 -= 0x7F;
			if (B2 > z)	// 0x7a
				B2 -= z;
			if (B2 < 0x18)	// 24
				B2 += A;
			if (B2 < nul)
				B2 += 0x49;
			if ((B2 > negen && B2 < A) || (B2 > Z && B2 < a))
				B2 += 0x0a;
			return (char) B2;
		}
		#endregion MD5
		
		/// <summary>
		/// Parses a ddmmyy field through a yyyy-MM-dd string passed to Convert.ToDateTime.
		/// Two-digit years below 80 map into the 2000s and the rest into the 1900s, so 79 becomes
		/// 2079 and 80 becomes 1980. If conversion fails, the result is DateTime.MinValue and
		/// OngeldigeDatum is set with the text as detail.
		/// </summary>
		System.DateTime ToDatumTijd (string str)
		{
			System.DateTime d = System.DateTime.MinValue;
			str = str.Trim();
			string S;
			int Y;
			int MIN_2_DIGITS_YEAR = 80;
			Y = int.Parse (str.Substring(4, 2));
			if (Y < MIN_2_DIGITS_YEAR)
			{
				Y = Y + 2000;
			}
			else
			{
				Y = Y + 1900;
			}
			S = Y.ToString() + NC ("-") + str.Substring(2, 2) + NC ("-") + str.Substring(0, 2);
			try
			{
				d = Convert.ToDateTime(S);
			}
			catch
			{
				d = System.DateTime.MinValue;
				BestandFout = BlScan2BoMessage.MessageNo(NC ("OngeldigeDatum"));
				FoutStr = str;
			}

			return d;
		}
		
		#region EAN-code
		/// <summary>
		/// Converts display character to integer value
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		private int VAL (char s)
		{
			// Non-digit characters count as 0 in the checksum.
			int value;
			if (!int.TryParse(s.ToString(), out value))
				value = 0;
			return value;
		}
		/// <summary>
		/// Returns the checksum calculated.
		/// </summary>
		/// <param name="eanstr">
		/// Eighth ean-string
		/// </param>
		/// <returns>
		/// The checksum of the string.
		/// </returns>
		private int ean_chksum (string eanstr)
		{
			// Weighs digits from the right with 1, 3, 1, 3 and so on, so in a 13-character code
			// the second character from the left gets weight 3. For example, 2000000000001 sums to
			// 2 + 1 = 3.
			int	pos1, weight;
			int sum = 0;
			weight = 1;		// weight is eerste 1, dan weight = 4 - weight dus 3
			for (pos1=eanstr.Length-1; pos1 >= 0; pos1--)
			{
				sum = sum + VAL(eanstr[pos1]) * weight;
				weight = 4 - weight;	// switch weight
			}
			return sum;
		}		
		/// <summary>
		/// Calculates an EAN-code out of a input string of up to 8 digits
		/// </summary>
		/// <param name="sInput">
		/// number of up to 8 digits
		/// </param>
		/// <returns>
		/// The complete 13-character ean13 code
		/// </returns>
		private string MaakLORROLIOCode(string sInput)
		{
			// voorloopnullen toevoegen
			while (sInput.Length < 8)
				sInput = "0" + sInput;	// voorloopnul toevoegen
			// The padded 8 digits behind 20000 make 13 characters. The second character, a 0 here,
			// is later replaced by chk.
			string code = "20000" + sInput;
			// uitrekenen controlegetal
			int chk = ean_chksum(code) % 10;
			// chk is chosen so that 3 × chk at the weight-3 second position brings the sum to a
			// multiple of 10. For example, input 1 gives 2000000000001 with sum 3; 10 − 3 = 7 is
			// raised to 27, so chk is 9 and the result is 2900000000001, whose sum is 30.
			if (chk > 0)
			{
				chk = 10 - chk;
				// foute verdeling onmogelijk maken
				while (chk % 3 != 0)
				{
					chk = chk + 10;
				}
				chk =  chk / 3;
			}
			// code opbouwen
			code = "2" + chk + code.Substring(2);
			return code;
		}
		#endregion EAN-code


		#region MD5
		/// <summary>
		/// Reopens the file by name and runs MD5 over the ASCII bytes of the non-C lines after the
		/// cTeller-th C line. It stops at the first non-C line of a later block, never includes
		/// lines before the first C line, and hashes no line endings, since ReadLine strips them.
		/// The digest goes to md5hash as hex, one X1-formatted group per byte. Returns false when
		/// the file holds fewer than cTeller C lines.
		/// </summary>
		bool MakeHash(int cTeller, string FileName)
		{
			StreamReader sr = new StreamReader (FileName, Encoding.UTF7);
			int gevonden = 0;	// aantal C scans
			md5hash = string.Empty;
			string bufstr;

			byte[] bufbyt;
			MD5CryptoServiceProvider hash = new MD5CryptoServiceProvider();
			byte[] ba = new byte[hash.OutputBlockSize];

			while ((bufstr = sr.ReadLine()) != null)
			{
				char CodeIn = bufstr.Length > 0 ? bufstr[0] : ' ';
				if (CodeIn == 'C')
					gevonden++;
				else
				{
					if (gevonden >= cTeller)	// cTeller'e C scan
					{
						if (gevonden != cTeller)
							break;
						// Nu nog de bestandsinhoud meenemen in constructie MD5 checksum
						
						bufbyt = Encoding.ASCII.GetBytes (bufstr);
						hash.TransformBlock (bufbyt, 0, bufbyt.Length, bufbyt, 0);
					}
				}
			}
			bufbyt = new byte[1];
			bufbyt[0] = 0;
			// Finishes the digest without adding bytes; the one-byte buffer only fills the
			// required argument.
			hash.TransformFinalBlock(bufbyt, 0, 0);
			ba = hash.Hash;
			StringBuilder sb = new StringBuilder();
			foreach (byte b in ba)
			{
				sb.Append (string.Format(NC ("{0:X1}"), b));
			}
			md5hash = sb.ToString();
			sr.Close();
			sr = null;
			if (gevonden < cTeller)
				return false;
			
			return true;
		}
		#endregion
		#endregion Inlezen

		#region ExportSession
		/// <summary>
		/// Starts the transaction whose handle the helpers below pass to a fresh BlExport each
		/// time. AddErrorExportSession and AddExportSessionLog are the only ones that do not attach
		/// it.
		/// </summary>
		void ExportSessionBeginTransaction ()
		{
			BlExport blExport = new BlExport ();
			ExportTransactionObject = blExport.ExportSessionBeginTransaction();
		}
		void ExportSessionCommit()
		{
			BlExport blExport = new BlExport();
			blExport.ExportTransactionObject = ExportTransactionObject;
			blExport.ExportSessionCommit();
		}
		void RollBackExportSessions()
		{
			BlExport blExport = new BlExport();
			blExport.ExportTransactionObject = ExportTransactionObject;
			blExport.ExportSessionsRollBack ();
		}
		/// <summary>
		/// Returns the id of a new export session created as Waiting with the given serial.
		/// </summary>
		int InitExportSessie (string SesSerNr)
		{
			BlExport blExport = new BlExport();
			blExport.ExportTransactionObject = ExportTransactionObject;
			return blExport.AddExportSession (SesSerNr, NC ("Waiting"));
		}
		void DeleteExportSession (int ExpSesId)
		{
			BlExport blExport = new BlExport();
			blExport.ExportTransactionObject = ExportTransactionObject;
			blExport.DeleteExportSession (ExpSesId);
		}
		void ChgExportSessionStatus (int ExpSesId, string status)
		{
			BlExport blExport = new BlExport();
			blExport.ExportTransactionObject = ExportTransactionObject;
			blExport.ChgExportSessionStatus (ExpSesId, status);
		}
		void ExportSessionFillSerialNr (int ExpSesId, string SesSerialNr)
		{
			BlExport blExport = new BlExport();
			blExport.ExportTransactionObject = ExportTransactionObject;
			blExport.ExportSessionFillSerialNr (ExpSesId, SesSerialNr);
		}
		#endregion ExportSession

		#region ExportNaarTxt
		/// <summary>
		/// Starts a fresh ExportSession for each block and resets savExpSes too, so the change
		/// checks in NaarExportSessionTxt start from a new state.
		/// </summary>
		void NieuweExportSession (int ExportSessionId)
		{
			ExpSes = new ExportSession();
			savExpSes = new ExportSession();
			ExpSes.ExportSessionId = ExportSessionId;
		}

		/// <summary>
		/// Appends the export text for one line. Every text line starts with the line's date as
		/// yyyyMMdd000000 followed by ExpSesRegelnr, which is never reset here. The first call per
		/// export session (Uklaar false) writes three opening lines. A change of terminal serial
		/// writes a QF0999 line with the store number and forces a header, and any change of code,
		/// date, block, employee or store writes a header line. Each call ends with an A line.
		/// </summary>
		void NaarExportSessionTxt (char CodeIn, int ExportSessionId, string line)
		{
			string str;
			
			str = line.Substring(pos.TransactionDate, len.TransactionDate);
			ExpSes.Datum = ToDatumTijd(str);
			string timestamp = string.Format(NC ("{0:yyyyMMdd}000000"), ExpSes.Datum);
			if (!ExpSes.Uklaar)
			{
				str = timestamp + string.Format(NC ("{0:D2}"), ExpSesRegelnr++);
				AddExportTxtLine(ExportSessionId, str);
				str = timestamp + string.Format(NC ("{0:D8}SN"), ExpSesRegelnr++);
				AddExportTxtLine(ExportSessionId, str);
				str = timestamp + string.Format(NC ("{0:D8}SD"), ExpSesRegelnr++); // datum nn-jj-yy
				AddExportTxtLine(ExportSessionId, str);
				ExpSes.Uklaar = true;
			}
			// Setting CurCode to '~', which no line code equals, makes the header check below
			// fire.
			if (ExpSes.TerSerNr != savExpSes.TerSerNr)
			{
				str = timestamp + string.Format(NC ("{0:D8}QF0999{1}{2}"), ExpSesRegelnr++, sCurStoreNumber.PadLeft(4, '0'), ExpSes.TerSerNr);
				AddExportTxtLine(ExportSessionId, str);
				savExpSes.TerSerNr = ExpSes.TerSerNr;
				ExpSes.CurCode = '~';
			}

			if (CodeIn != ExpSes.CurCode ||
				savExpSes.Datum != ExpSes.Datum ||
				savExpSes.BlokNr != ExpSes.BlokNr ||
				savExpSes.EmployeeNr != ExpSes.EmployeeNr ||
				savExpSes.CurReceivingStore != ExpSes.CurReceivingStore ||
				savExpSes.CurSourceStore != ExpSes.CurSourceStore ||
				savExpSes.CurTargetStore != ExpSes.CurTargetStore)
			{
				// The header holds the counter, the message code and the date again, then store,
				// employee and block fields in an order that depends on the code. For example, Q,
				// F and P put the target store before the source, while E puts the source first.
				str = timestamp + string.Format (NC ("{0:D8}{1}{2}"), ExpSesRegelnr++, ExpSes.S2BMsgCode, timestamp.Substring(0, 8));
				switch (CodeIn)
				{
					case 'E':
						str += string.Format (NC ("{0}{1}{2}  {3}"), ExpSes.CurSourceStore.PadLeft(4, '0'), ExpSes.CurTargetStore.PadLeft(4, '0'), ExpSes.EmployeeNr.PadLeft(5, '0'), ExpSes.BlokNr.PadLeft(8, '0'));
						break;
					case 'Q':
					case 'F':
					case 'P':
						str += string.Format (NC ("{0}{1}{2}  {3}"), ExpSes.CurTargetStore.PadLeft(4, '0'), ExpSes.CurSourceStore.PadLeft(4, '0'), ExpSes.EmployeeNr.PadLeft(5, '0'), ExpSes.BlokNr.PadLeft(8, '0'));
						break;
					case 'O':
						str += string.Format(NC ("{0}{1}{2}"), ExpSes.CurReceivingStore.PadLeft(4, '0'), ExpSes.CurTargetStore.PadLeft(4, '0'), ExpSes.EmployeeNr.PadLeft(5, '0'));
						break;
					case 'A':
					case 'I':
						str += string.Format(NC ("{0}  {1}{2}"), ExpSes.CurSourceStore.PadLeft(4, '0'), ExpSes.BlokNr.PadLeft(8, '0'), ExpSes.EmployeeNr.PadLeft(5, '0'));
						break;
					case 'K':
					case 'R':
					case 'T':
					case 'V':
						str += string.Format(NC ("{0}{1}"), ExpSes.CurSourceStore.PadLeft(4, '0'), ExpSes.EmployeeNr.PadLeft(5, '0'));
						break;
					case 'U':
						str += string.Format(NC ("{0}{1}"), ExpSes.CurSourceStore.PadLeft(4, '0'), ExpSes.EmployeeNr.PadLeft(5, '0'));
						break;
				}
				AddExportTxtLine(ExportSessionId, str);
			}
			ExpSes.CurCode = CodeIn;
			// The saved copy is taken after the header test, so the next call compares against
			// this line's values.
			savExpSes = ExpSes.Kopie();
			string BarCode = ExpSes.BarCode.PadRight(22, ' ');
			// For example, counter 7, barcode 123456 and amount 2 give the timestamp, then
			// 00000007A, then 123456 plus 16 spaces, then 0002.
			str = timestamp + string.Format(NC ("{0:D8}A{1}{2:D4}"), ExpSesRegelnr++, BarCode, ExpSes.Amount);
			AddExportTxtLine(ExportSessionId, str);
		}
		void AddExportTxtLine (int ExportSessionId, string line)
		{
			BlExport blExport = new BlExport();
			blExport.ExportTransactionObject = ExportTransactionObject;
			blExport.AddExportTxtLine(ExportSessionId, line);
		}
		/// <summary>
		/// Created on a BlExport without the transaction object. ProcessFile then logs FoutMelding
		/// under the returned id.
		/// </summary>
		int AddErrorExportSession()
		{
			BlExport blExport = new BlExport();
			return blExport.AddExportSession ("", NC ("Has Errors"));
		}
		/// <summary>
		/// Runs without the transaction object, both for per-session messages during the import and
		/// for the final error message.
		/// </summary>
		void AddExportSessionLog (int SessionId, string FoutMelding)
		{
				BlExport blExport = new BlExport();
				blExport.AddExportSessionLog (SessionId, -1, FoutMelding, -1);
		}
		#endregion ExportNaarTxt
	}
}
