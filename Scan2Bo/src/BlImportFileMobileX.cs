/*
 * Imports a scanner file into Scan2Bo records and export sessions, all inside one export
 * transaction. ProcessFile reads the store and auto-transmit options, opens the transaction and
 * calls VerwerkExportTxt, which walks the file through LeesVolgende. Each U line opens a block
 * with its own export session, and the block's first Q line opens a Scan2Bo session. F, I, J and O
 * header lines and their A lines become Scan2Bo records, while lines that are not stored are
 * copied as text into the export session. Once BestandFout is set, reading stops, the file is
 * copied aside, the sessions are deleted and the transaction is rolled back; on success it is
 * committed, and the user may be asked about retry lines that are not sent automatically.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Data;

using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.Tools;
using StoreManApp.BusinessLayer;

namespace Scan2Bo
{
	public class BlImportFileMobileX : BlImportFile
	{
		#region define Pos, Len

        // posties in inleeslijn
		private class pos 
		{
			/// <summary>
			/// The first 14 characters hold the scan date and time as yyyyMMddHHmmss; ToDatumTijd
			/// parses them and MakeSSNR puts them in the session serial number.
			/// </summary>
			public const int ScanDateTime = 0;
			public const int RecordSeqNr = 14;
			/// <summary>
			/// The message code is the single character at index 22; LeesVolgende and IsInputFile
			/// both read it here, so a line needs more than 22 characters.
			/// </summary>
			public const int MsgCode = 22;
			public const int TransactionDate = 23;

			public const int SourceStoreNrFI = 31;
			public const int TargetStoreNrFO = 35;
			public const int EmployeeFJO = 39;
			/// <summary>
			/// The order number starts right after the 5-character employee field at 39; F, J and O
			/// lines take it only when the line is longer than 44.
			/// </summary>
			public const int OpdrachtNrFJO = 44;

			public const int TargetStoreNrJ = 31;
			public const int SourceStoreNrJ = 35;

			public const int ReceivingStoreNrO = 31;

			public const int BlockNrI = 35;
			public const int EmployeeI = 45;

			/// <summary>
			/// The Q line's terminal serial is taken from 32 to the end of the line, not cut to a
			/// fixed length.
			/// </summary>
			public const int CurStoreNrQ = 28;
			public const int TerminalSerNrQ = 32;

			/// <summary>
			/// A lines hold a 22-character bar code at 23 and a 4-character amount at 45, so a
			/// valid A line is exactly 23 + 22 + 4 = 49 characters.
			/// </summary>
			public const int BarCodeA = 23;
			public const int AmountA = 45;
		}

        // lengtes in inleeslijn
		private class len
		{
			public const int ScanDateTime = 14;
			public const int RecordSeqNr = 8;
			public const int MsgCode = 1;
			public const int TransactionDate = 8;
			public const int Employee = 5;
			public const int OpdrachtNr = 10;
			public const int StoreNr = 4;
			public const int BlockNr = 10;
			public const int TerminalSerNr = 15;
			public const int BarCode = 22;
			public const int Amount = 4;
		}
		#endregion

		// alle fouten worden in deze variabelen gemeld; de eerste die wordt gevonden wordt getoond
		// BestandFout en FoutStr gaan naar de importfile BO ; FoutMelding naar het form + wordt in export file gezet

		private object ExportTransactionObject;         // voor BO Inkoop: de betreffende export transactie

		/// <summary>
		/// A positive value makes LeesVolgende stop reading and return '-', which ends every loop
		/// in VerwerkExportTxt and makes it return false.
		/// </summary>
		private int BestandFout;						// voor BO Inkoop: nummer van fout. 
		private string FoutStr;							// voor BO Inkoop: formele parameter indien nodig
		private string FoutMelding;						// ten behoeve van melding aan gebruiker

		/// <summary>
		/// Filled in ProcessFile after the commit from CountRetryLines, not counted while the file
		/// is read.
		/// </summary>
		private int IR_regels;							// aantal IR regels in het bestand
		private int ER_regels;							// aantal ER regels in het bestand
		private int IS_regels;							// aantal IS regels in het bestand

		/// <summary>
		/// Set in ProcessFile from the business option of the same name; when false and lines of
		/// that kind exist, the user is asked what to do with them.
		/// </summary>
		private bool AutoTransmitIR;					// geeft aan of een IR bestand altijd naar BackOffice gegaan moet
		private bool AutoTransmitER;					// geeft aan of een ER bestand altijd naar BackOffice gegaan moet
		private bool AutoTransmitIS;					// geeft aan of een IS bestand altijd naar BackOffice gegaan moet


		/// <summary>
		/// Status codes chosen in FormQuestions and passed to ChgLineStatus for the matching
		/// message code.
		/// </summary>
		private string IR_Status;						// de selectie van de status voor de te versturen IR regels
		private string ER_Status;						// voor ER regels
		private string IS_Status;						// voor IS regels

		/// <summary>
		/// Set from each block's first Q line just before VwSSRegel stores it, so each SS record
		/// gets the terminal of its own block.
		/// </summary>
		private string TerSerNr = "";

		// class ImportFile constructor

		public BlImportFileMobileX()
		{
		}
		
		/// <summary>
		/// Reads the current store number and the three AutoTransmit options before any line of the
		/// file is read.
		/// </summary>
		public override bool ProcessFile()
		{
			SecurityCache sc = SecurityCache.GetInstance();
			nLanguageId = sc.LanguageId;

			BlStore sto = new BlStore();
			sto.LoadById(BlStore.GetCurrentStoreId());
			sCurStoreNumber = sto.StoreNumber;      // used for izt transactions

			BlBusOption bo = new BlBusOption();
			bo.BusOptionSystemCode = NC("AutoTransmitIR");
			bo.LoadBySystemCode();
			AutoTransmitIR = bo.BusOptionValue.Trim().ToUpper() == NC("T");

			bo.BusOptionSystemCode = NC("AutoTransmitER");
			bo.LoadBySystemCode();
			AutoTransmitER = bo.BusOptionValue.Trim().ToUpper() == NC("T");

			bo.BusOptionSystemCode = NC("AutoTransmitIS");
			bo.LoadBySystemCode();
			AutoTransmitIS = bo.BusOptionValue.Trim().ToUpper() == NC("T");

			// Every export helper below that attaches ExportTransactionObject reuses the object
			// stored here, so the whole file is written in one export transaction.
			ExportSessionBeginTransaction();
			bool retval = VerwerkExportTxt();
			if (retval)
			{
				ExportSessionCommit();

				GlobalSettings gs = GlobalSettings.GetInstance();
				BlSI_Param_OESI_XSystem oesixsys = new BlSI_Param_OESI_XSystem();
				if (oesixsys.LoadById())
				{
					gs.ExternalSystem = oesixsys.ExternalSystem;
				}
				    
				// With no known external system the import ends here, without counting retry lines
				// or asking anything.
				if (gs.ExternalSystem == GlobalSettings.ExternalSystems.Unknown)
					return true;

				BlScan2Bo CounterObject = new BlScan2Bo();

				DataRow row = CounterObject.CountRetryLines();
				IS_regels = (int)row["IS_Regels"];
				IR_regels = (int)row["IR_Regels"];
				ER_regels = (int)row["ER_Regels"];

				// The dialog appears only when some kind has lines and is not auto-transmitted;
				// e.g. AutoTransmitIS false with 3 IS lines asks about IS only, even if IR and ER
				// have lines but transmit automatically.
				if ((!AutoTransmitIS && IS_regels > 0) ||
					(!AutoTransmitIR && IR_regels > 0) ||
					(!AutoTransmitER && ER_regels > 0))
				{
					FormQuestions Vragen;
					Vragen = new FormQuestions();
					Vragen.VraagIS = (!AutoTransmitIS && IS_regels > 0);
					Vragen.VraagIR = (!AutoTransmitIR && IR_regels > 0);
					Vragen.VraagER = (!AutoTransmitER && ER_regels > 0);
					Vragen.TopMost = true;
					Vragen.ShowDialog();

					IS_Status = Vragen.IS_Status;
					IR_Status = Vragen.IR_Status;
					ER_Status = Vragen.ER_Status;
                  

					BlScan2Bo sb = new BlScan2Bo();

					// The IS choice is applied to code F, IR to J and ER to O; kinds that were not
					// asked keep their status.
					if (Vragen.VraagIS)

						sb.ChgLineStatus(NC("F"), IS_Status);

					if (Vragen.VraagIR)

						sb.ChgLineStatus(NC("J"), IR_Status);

					if (Vragen.VraagER)

						sb.ChgLineStatus(NC("O"), ER_Status);
				}
			}
			else
			{
				// The failure is logged in a fresh export session with status "Has Errors";
				// AddErrorExportSession and AddExportSessionLog do not attach
				// ExportTransactionObject, and the log gets Scan2Bo session -1 because it concerns
				// the whole file.
				RollBackExportSessions();

				int exportsessie = AddErrorExportSession();
				AddExportSessionLog(exportsessie, BestandFout, FoutMelding,-1);
			}
			return retval;
		}

		/// <summary>
		/// Returns true when BestandFout is still zero after the whole file has been read.
		/// </summary>
		private bool VerwerkExportTxt()
		{	
			string Serienr = "";
			bool EersteSerienr = true;

			string line;
			int OntvangstNr = -1;
			char LineType;
			bool SessionOpen;
			int volgnr;
			int ser;
			int sern;
			int se;
			int sn;
			bool SessionExisted;
			bool VoorAnderFiliaal;
			
			currentLine = 0;
			currentBytes = 0;

			if (linesInFile == 0)
				linesInFile = 1;

			if (theBar != null)
			{
				theBar.Maximum = 100;
				theBar.Minimum = 0;
				theBar.Value = 0;
			}

			// The first line must be a U line: an empty file yields '-' and passes with nothing
			// processed, while any other code sets GeenU_regel and skips both loops.
			LineType  = LeesVolgende( out line);

			if (LineType != 'U' && LineType != '-')
			{
				BestandFout = BlScan2BoMessage.MessageNo(NC("GeenU_regel"));
				LineType = '-';
			}

			SessionOpen = false;
			while (LineType == 'U')
			{
				// Each later U line first closes the previous block's session, provided that block
				// opened one with a serial number; the first U line has nothing to close.
				if (EersteSerienr)
					EersteSerienr = false;
				else 
				{
					if (SessionOpen)	// hardware clemt niet netjes. gaat fout bij retouren. 
					{
						if (Serienr != "")
						{
							SessieAfsluiten(Serienr);
							se = (int)SesErr[SesErr.Count-1];
							sern = (int)SesIds[SesIds.Count-1];
							ExportSessieAfsluiten(se, OntvangstNr, Serienr,sern);
							SessionOpen = false;
						}
					}
				}
				// Each block gets a new export session with the placeholder serial "??" and the U
				// line as its first text line; ExportSessieAfsluiten later fills in the real
				// serial or deletes the session.
				OntvangstNr = InitExportSessie("??");
				Serienr = "";

				NaarExportSessionTxt(OntvangstNr,line);
				LineType  = LeesVolgende( out line);


				while (LineType != '-' && LineType != 'U')
				{
					switch (LineType)
					{	
						case 'Q':
							SessionExisted = false;
							// Only the block's first Q line opens a session; a later Q line in the
							// same block is only copied to the export text.
							if (Serienr == "")
							{	
								TerSerNr = line.Substring(pos.TerminalSerNrQ);
								Serienr = MakeSSNR(line);
								SessionExisted = SessionExists(Serienr);
								// The SS record id, the export session id and error 0 are appended
								// together, so index i points to the same session in SesIds,
								// ExpSesIds and SesErr.
								if (!SessionExisted)
								{ 
									ser = VwSSRegel(line, Serienr);
									SesIds.Add(ser);
									ExpSesIds.Add(OntvangstNr);
									SesErr.Add(0);
								}
								else 
								{
									// For an already imported session, the block's export session
									// is dropped and every line up to the next U line or the end
									// is skipped; Serienr stays empty, so the next U line closes
									// nothing.
									Serienr = "";
									DeleteExportSession(OntvangstNr);
									LineType  = LeesVolgende( out line);
									while (LineType != '-' && LineType != 'U')
										LineType  = LeesVolgende( out line);
								}
							}
							if (!SessionExisted)
							{
								NaarExportSessionTxt(OntvangstNr,line);
								LineType = LeesVolgende( out line);
							}
							SessionOpen = true;
							break;

						case 'F':
						case 'I':
						case 'J':
						case 'O':
							VoorAnderFiliaal = false;
							// A header before any Q line is a file error; because BestandFout is
							// now set, the next LeesVolgende returns '-'.
							if (Serienr == "")
							{
								BestandFout = BlScan2BoMessage.MessageNo(NC("GeenQ_regel"));
								FoutStr = LineType.ToString();
							}
							else 
							{ 
								VoorAnderFiliaal = VwHdrRegel(line, LineType.ToString(), Serienr);
								// For another store, the header and its A lines are only copied to
								// the export text and the session is flagged, so
								// ExportSessieAfsluiten keeps and logs its export session.
								if (VoorAnderFiliaal) 
								{
                                    // Opdracht behoort tot ander filiaal
									volgnr = BlScan2BoMessage.MessageNo(NC("VoorAnderFiliaal"));	

									SesErr[SesErr.Count-1] = volgnr;
									NaarExportSessionTxt(OntvangstNr, line);
								}
							}

							LineType  = LeesVolgende( out line);
							// The A-line loop also stops at the first error, since VwARegel can
							// set BestandFout.
							while (BestandFout == 0 && LineType == 'A')
							{	
								if (VoorAnderFiliaal)
									NaarExportSessionTxt(OntvangstNr, line);
								else VwARegel(line, Serienr);
								LineType  = LeesVolgende( out line);
							}
							break;
						// Inside a session, R and V lines flag it with OngeldigeMsgCode and are
						// copied with their A lines into the export text instead of being stored.
						case 'R':
						case 'V':

							volgnr = BlScan2BoMessage.MessageNo(NC("OngeldigeMsgCode"));
							if (Serienr == "")
							{
								// before the block's Q line there is no session to flag the line on: the file is refused
								BestandFout = volgnr;
								FoutStr = LineType.ToString();
								LineType = '-';
								break;
							}
							SesErr[SesErr.Count-1] = volgnr;
							
							NaarExportSessionTxt(OntvangstNr, line);

							LineType  = LeesVolgende( out line);

							while (LineType == 'A')
							{	
								NaarExportSessionTxt(OntvangstNr,line);
								LineType  = LeesVolgende( out line);
							}
							break;
						// M and S lines go only to the export text and do not flag the session.
						case 'M':
						case 'S':
							NaarExportSessionTxt(OntvangstNr,line);
							LineType  = LeesVolgende( out line);
							break;
						// Any other code is a file error and ends processing.
						default:
							BestandFout = BlScan2BoMessage.MessageNo(NC("OnbekendeMsgCode"));
							FoutStr = LineType.ToString();
							LineType = '-';
							break;
					} //switch
				} // inner while
			}	// outer while

			// The last block's session is closed here, since no further U line will close it.
			if (BestandFout == 0)
			{
				if (Serienr != "")
				{
					SessieAfsluiten(Serienr);
					se = (int)SesErr[SesErr.Count-1];
					sn = (int)SesIds[SesIds.Count-1];
					ExportSessieAfsluiten(se, OntvangstNr, Serienr,sn);
				}
				BlScan2Bo Queue = new BlScan2Bo();
                // Every registered session becomes "new"; flagged sessions also get their export
                // session set to "completed", while ExportSessieAfsluiten has already deleted the
                // export sessions of sessions without an error.
                for (int i = 0; i < SesIds.Count; i++)
                {
                    sn = (int)SesIds[i];
                    Queue.ChgSessionStatus(sn, NC("new"));
                    // find related exportsession and close it
                    if ((int)SesErr[i] > 0)
                    {
                        ChgExportSessionStatus((int)ExpSesIds[i], NC("completed"));
                    }
                }
            }
			else		
			{
				// On error the file is copied aside as .BAD and the user message is built, then
				// every Scan2Bo session registered during this run is deleted.
				string badFile = CopyExportFile();
				FoutMelding = ToonFoutMelding(badFile);
				BlScan2Bo sc = new BlScan2Bo();
				for (int i = 0; i < SesIds.Count; i++)
				{				

					sn = (int)SesIds[i];
					sc.DeleteSession(sn);
				}
			}

			if (theBar != null)
			{
				theBar.Value = 0;
			}

			return (BestandFout == 0);

		}
		/// <summary>
		/// The message holds the error text, FoutStr in parentheses and currentLine, plus the .BAD
		/// name when CopyExportFile returned one; the dialog shows it with newlines, and the
		/// returned copy for the log has them removed.
		/// </summary>
		private string ToonFoutMelding( string BadFileName)
		{
			string foutmld = GetString("FOUTENINHETINVOERBESTAND");
			foutmld = foutmld + NC("\n<") + BlScan2BoMessage.Scan2BoMessageText(BestandFout, nLanguageId)
					+ "> (" + FoutStr + ")" + GetString("OPREGEL") + currentLine + ".";
			if (BadFileName != "")
				foutmld = foutmld + "\n" + GetString("HETBESTANDISAPARTGEZETONDERDENAAM")
					+ BadFileName + ".";

			MessageBox.Show(foutmld, GetString("VERWERKINGWORDTGESTOPT"), MessageBoxButtons.OK, MessageBoxIcon.Error);

			return ZonderNewLines(foutmld);
		}

		/// <summary>
		/// Only "\n" is replaced by a space; any "\r" stays in the text.
		/// </summary>
		private string ZonderNewLines(string inp)
		{
			string result = inp;
			string nwln = "\n";
			result = result.Replace(nwln, " ");
			return result;
		}

		public override bool PostProcessFile()
		{
			return base.PostProcessFile ();
		}
		/// <summary>
		/// Returns the message code of the next line, or '-' at the end of input or once
		/// BestandFout is positive. A line of 22 characters or fewer sets RegellengteFout with its
		/// length as FoutStr. Example: a 49-character A line returns line[22] and reports 49 to
		/// ProgressBar.
		/// </summary>
		private char LeesVolgende(out string line)
		{
			char rslt;
			// BestandFout is checked first, so nothing more is read after an error; line is still
			// assigned because it is an out parameter.
			if (BestandFout > 0 || (line = sr.ReadLine()) == null)
			{
				line = "";
				rslt = '-';
			}
			else 
				if (line.Length > 22)
			{
				rslt = line[pos.MsgCode];
				ProgressBar(line.Length);
			}
			else
			{
				BestandFout = BlScan2BoMessage.MessageNo(NC("RegellengteFout"));
				FoutStr = line.Length.ToString();
				line = "";
				rslt = '-';
			}
			return rslt;
		}

		private void SessieAfsluiten(string SerNr)
		{
			VwSERegel(SerNr);			
		}
		/// <summary>
		/// A session without error needs no export session, so it is deleted; otherwise the session
		/// gets the serial number and a log line with the message text and the Scan2Bo session id.
		/// </summary>
		private void ExportSessieAfsluiten(int SesErr, int ExportSessionId, string SerNr, int S2BSesId)
		{
			if (SesErr == 0)
			{
				DeleteExportSession(ExportSessionId);
				return;
			}
			ExportSessionFillSerialNr(ExportSessionId, SerNr);
			string fmld = BlScan2BoMessage.Scan2BoMessageText(SesErr, nLanguageId);
			AddExportSessionLog(ExportSessionId, SesErr, fmld, S2BSesId);
		}
		/// <summary>
		/// Closes the input first, so the file can be copied and deleted. The copy is named with
		/// the path up to the last dot, a yyyyMMddHHmmss stamp and ".BAD". A failing delete is only
		/// reported, and the copy's path is still returned.
		/// </summary>
		private string  CopyExportFile()
		{
            sr.Close(); 

            string str = fileName;
			string extn = str.Substring(str.IndexOf('.')+1);
			if (extn.ToUpper() == NC(".BAD")) return "";
			FileInfo fi = new FileInfo(fileName);
			System.DateTime dt = System.DateTime.Now;
			string tf = NC("{0:D4}{1:D2}{2:D2}{3:D2}{4:D2}{5:D2}");
			string tijdstip = string.Format(tf,dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
			int DotPos = str .LastIndexOf('.');
			string path = str.Substring(0,DotPos) + tijdstip + NC(".BAD");
			fi.CopyTo(path);
			try 
			{ 
				fi.Delete();
			}
			catch (Exception ex) { MessageBox.Show(ex.Message + "\nDelete failed."); }
			return path;
		}

		/// <summary>
		/// SS and SE records mark the start and end of a session with sequence number -1; the SS
		/// record carries TerSerNr, and its id is what SesIds keeps.
		/// </summary>
		private int VwSSRegel (string line, string SerNr)
		{
			BlScan2Bo q = new BlScan2Bo();
			q.SessionSerialNumber = SerNr;
			q.RecordSequenceNumber = -1;
			q.M_MessageCode = NC("SS"); 
			q.M_Other = M_OtherString(TerSerNr);
			return q.AddScan2Bo(NC("Waiting"));
		}

		private void VwSERegel(string SerNr)
		{
			BlScan2Bo q = new BlScan2Bo();
			q.SessionSerialNumber = SerNr;
			q.RecordSequenceNumber = -1;
			q.M_MessageCode = NC("SE"); 
			q.AddScan2Bo(NC("Waiting"));

		}
		private bool VwHdrRegel (string line, string MsgCodeUit, string SerNr)
		{
			string ss;
			bool FilOngeldig = false;		
			BlScan2Bo q = new BlScan2Bo();
			q.SessionSerialNumber = SerNr;
			ss = line.Substring(pos.RecordSeqNr,len.RecordSeqNr);
			q.RecordSequenceNumber = ToInt(ss,ref BestandFout, out FoutStr);
			ss = line.Substring(pos.ScanDateTime,len.ScanDateTime);
			q.M_ScanDateTime = ToDatumTijd(ss);
			q.M_MessageCode = MsgCodeUit;

			switch(MsgCodeUit)
			{
				case "F":
					if (line.Length > 44 + 10)
					{
						BestandFout = BlScan2BoMessage.MessageNo(NC("RegellengteFout"));
						FoutStr = line.Length.ToString();
					} 
					else 
					{
						q.M_SourceStoreNr = line.Substring(pos.SourceStoreNrFI, len.StoreNr);
						if (!ChkCurStore( q.M_SourceStoreNr))
							FilOngeldig = true;
						else
						{
							ss = line.Substring(pos.TransactionDate,len.TransactionDate);
							q.M_TransactionDate = ToDatumTijd(ss);
							q.M_TargetStoreNr = line.Substring(pos.TargetStoreNrFO, len.StoreNr);
							q.M_Employee = line.Substring(pos.EmployeeFJO, len.Employee);
							// The order number is optional; F lines take everything from 44 to the
							// end, trimmed, and cut it to 10 characters.
							if (line.Length > 44)
							{
								q.M_ScanCode = line.Substring(pos.OpdrachtNrFJO).Trim();
								if (q.M_ScanCode.Length > 10)
									q.M_ScanCode = q.M_ScanCode.Substring(0,10).Trim();
							}
						}
					}
					break;

				case "J":
					if (line.Length > 44 + 10)
					{
						BestandFout = BlScan2BoMessage.MessageNo(NC("RegellengteFout"));
						FoutStr = line.Length.ToString();
					} 
					else 
					{
						q.M_TargetStoreNr = line.Substring(pos.TargetStoreNrJ, len.StoreNr);
						if (!ChkCurStore( q.M_TargetStoreNr))
							FilOngeldig = true;
						else
						{
							ss = line.Substring(pos.TransactionDate,len.TransactionDate);
							q.M_TransactionDate = ToDatumTijd(ss);
							q.M_SourceStoreNr = line.Substring(pos.SourceStoreNrJ, len.StoreNr);
							q.M_Employee = line.Substring(pos.EmployeeFJO, len.Employee);
							if (line.Length > 44)
								q.M_ScanCode = line.Substring(pos.OpdrachtNrFJO).Trim();
						}
					}
					break;

				case "O":
					if (line.Length != 44 && line.Length != 44 + 10)
					{
						BestandFout = BlScan2BoMessage.MessageNo(NC("RegellengteFout"));
						FoutStr = line.Length.ToString();
					} 
					else 
					{
						q.M_ReceivingStoreNr = line.Substring(pos.ReceivingStoreNrO, len.StoreNr);
						q.M_TargetStoreNr = line.Substring(pos.TargetStoreNrFO, len.StoreNr);
						// O lines need both the receiving store accepted by ChkCurStore and the
						// target store accepted by ChkTargetStore.
						if (!ChkCurStore( q.M_ReceivingStoreNr) ||
							!ChkTargetStore (q.M_TargetStoreNr))
							FilOngeldig = true;
						else
						{
							ss = line.Substring(pos.TransactionDate,len.TransactionDate);
							q.M_TransactionDate = ToDatumTijd(ss);
							q.M_TargetStoreNr = line.Substring(pos.TargetStoreNrFO, len.StoreNr);
							q.M_Employee = line.Substring(pos.EmployeeFJO, len.Employee);
							if (line.Length > 44)
								q.M_ScanCode = line.Substring(pos.OpdrachtNrFJO).Trim();
						}
					}
					break;

				case "I":
					if (line.Length != 44 + 6)
					{
						BestandFout = BlScan2BoMessage.MessageNo(NC("RegellengteFout"));
						FoutStr = line.Length.ToString();
					} 
					else 
					{
						q.M_SourceStoreNr = line.Substring(pos.SourceStoreNrFI, len.StoreNr);
						if (!ChkCurStore( q.M_SourceStoreNr))
							FilOngeldig = true;
						else
						{
							ss = line.Substring(pos.TransactionDate,len.TransactionDate);
							q.M_TransactionDate = ToDatumTijd(ss);
							q.M_ScanCode = line.Substring(pos.BlockNrI, len.BlockNr).Trim();
							q.M_Employee = line.Substring(pos.EmployeeI, len.Employee);
						}
					}
					break;
			}

			if (!FilOngeldig)
				q.AddScan2Bo(NC("Waiting"));
			return FilOngeldig;
		}
		/// <summary>
		/// Sequence number and scan time are taken from every A line, but bar code and amount only
		/// when the line is exactly 49 characters; otherwise RegellengteFout is set and the record
		/// is added all the same.
		/// </summary>
		private void VwARegel (string line, string SerNr)
		{
			string ss;
			BlScan2Bo q = new BlScan2Bo();
			q.SessionSerialNumber = SerNr;
			ss = line.Substring(pos.RecordSeqNr,len.RecordSeqNr);
			q.RecordSequenceNumber = ToInt(ss,ref BestandFout, out FoutStr);
			ss = line.Substring(pos.ScanDateTime,len.ScanDateTime);
			q.M_ScanDateTime = ToDatumTijd(ss);
			q.M_MessageCode = NC("A"); 
			if (line.Length == 49)
			{
				q.M_ScanCode = line.Substring(pos.BarCodeA, len.BarCode).Trim();
				// A blank bar code is stored as null, not as an empty string.
				if (q.M_ScanCode.Length == 0)
					q.M_ScanCode = null;
				ss = line.Substring(pos.AmountA,len.Amount);
				q.M_Amount = ToInt(ss, ref BestandFout, out FoutStr);
			} 
			else
			{
				BestandFout = BlScan2BoMessage.MessageNo(NC("RegellengteFout"));
				FoutStr = line.Length.ToString();
			}
			q.AddScan2Bo(NC("Waiting"));
		}
		/// <summary>
		/// The serial number is the 14-character scan time followed by everything from index 32,
		/// trimmed at both ends; with a 15-character terminal serial the line has 47 characters and
		/// the serial 29.
		/// </summary>
		private string MakeSSNR(string line)
		{		// maakt MessageSerialNumber op basis van 2 parameters uit q-regel
			//eenmaal getest met 15 chars in import file
			string extField = line.Substring(pos.TerminalSerNrQ);
			string retves = line.Substring(pos.ScanDateTime, len.ScanDateTime) + extField;
			retves = retves.Trim();		//remove whitespace at the ends.
			return retves;
		}

		/// <summary>
		/// Turns yyyyMMdd or yyyyMMddHHmmss into "yyyy-MM-dd" or "yyyy-MM-dd HH:mm:ss" before
		/// Convert.ToDateTime; a value that does not convert gives DateTime.MinValue and
		/// OngeldigeDatum, with the trimmed text in FoutStr.
		/// </summary>
		private System.DateTime ToDatumTijd(string str)
		{
			System.DateTime rslt = System.DateTime.MinValue;
			str = str.Trim();
			string datumString;

			datumString = str.Substring(0,4) + "-"
				+ str.Substring(4,2) + "-"
				+ str.Substring(6,2);
			if (str.Length > 8)
			{
				datumString = datumString + " " 
					+ str.Substring(8,2) + ":"
					+ str.Substring(10,2) + ":"
					+ str.Substring(12,2);
			}
			try {
				rslt = System.Convert.ToDateTime(datumString);
			}
			catch {
				rslt = System.DateTime.MinValue;
				BestandFout = BlScan2BoMessage.MessageNo(NC("OngeldigeDatum"));
				FoutStr = str;
			}
			return rslt;
		}

		/// <summary>
		/// A file is taken as this format when its first line has more than 22 characters and a U
		/// at index 22.
		/// </summary>
		public override bool IsInputFile (string EersteRegel)
		{
			string line = EersteRegel;
			bool rslt = false;
			if (line.Length > 22 )
			{
				char kar = line[pos.MsgCode];
				if (kar == 'U')
					rslt = true;
			}
			return rslt;
		}
		/// <summary>
		/// Must run before the other export helpers, because each of them builds a new BlExport and
		/// attaches the object stored here to share the transaction.
		/// </summary>
		private void ExportSessionBeginTransaction()
		{
			BlExport export = new BlExport();
			ExportTransactionObject = export.ExportSessionBeginTransaction();
		}
		private void ExportSessionCommit()
		{
			BlExport export = new BlExport();
			export.ExportTransactionObject = ExportTransactionObject;
			export.ExportSessionCommit();
		}
		private void RollBackExportSessions()
		{
			BlExport export = new BlExport();
			export.ExportTransactionObject = ExportTransactionObject;
			export.ExportSessionsRollBack();
		}
		private int InitExportSessie(string SesSerNr)
		{
			BlExport export = new BlExport();
			export.ExportTransactionObject = ExportTransactionObject;
			return export.AddExportSession(SesSerNr, NC("Waiting"));
		}
		private void DeleteExportSession(int ExpSesId)
		{
			BlExport export = new BlExport();
			export.ExportTransactionObject = ExportTransactionObject;
			export.DeleteExportSession(ExpSesId);
		}
		private void ChgExportSessionStatus(int ExpSesId, string status)
		{
			BlExport export = new BlExport();
			export.ExportTransactionObject = ExportTransactionObject;
			export.ChgExportSessionStatus(ExpSesId, status);
		}
		private void ExportSessionFillSerialNr(int ExpSesId, string SesSerialNr)
		{
			BlExport export = new BlExport();
			export.ExportTransactionObject = ExportTransactionObject;
			export.ExportSessionFillSerialNr(ExpSesId, SesSerialNr);
		}
		private void NaarExportSessionTxt(int SesSeqNr, string line)
		{
			BlExport export = new BlExport();
			export.ExportTransactionObject = ExportTransactionObject;
			export.AddExportTxtLine(SesSeqNr, line);
		}
		private int AddErrorExportSession()
		{
			BlExport export = new BlExport();
			return export.AddExportSession("", NC("Has Errors"));
		}
		private void AddExportSessionLog(int SessionId, int MsgNo, string FoutMelding, int S2bSesId)
		{
			BlExport export = new BlExport();
			export.AddExportSessionLog(SessionId, MsgNo, FoutMelding, S2bSesId);
		}
	}
}
