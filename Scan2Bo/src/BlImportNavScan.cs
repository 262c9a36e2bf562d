/*
 * Imports a fixed-width text scan file, read line by line through the inherited reader, into
 * staging records and export sessions. Each record line must be exactly 145 characters with a
 * two-character record type in front. A VS line carrying the expected interface version normally
 * comes first. Lines are grouped into sessions keyed by terminal, transaction date and location.
 * Each new session gets an SS record, then header and article records, then an SE record, all
 * written through BlScan2Bo with a sequence number shared across the file. ProcessFile wraps the
 * parse in an export transaction, commits or rolls it back, and afterwards may warn the user and
 * ask how pending lines are handled.
 */
using LORROLIO.Support;
using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.DataLayer;
using LORROLIO.Support.Tools;
using StoreManApp.BusinessLayer;
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace Scan2Bo
{
    /// <summary>
    /// BestandFout, FoutStr and the session lists tie the methods together. Once BestandFout turns
    /// positive, reading stops and VerwerkNavScanDat reports failure.
    /// </summary>
    public class BlImportNavScan : BlImportFile
    {
        /// <summary>
        /// Set the first time a line with leading filler characters is met, in IsInputFile or in
        /// LeesVolgende, so the warning box and log entry appear only once per instance.
        /// </summary>
        bool RareTekentjesGemeld;
        /// <summary>
        /// Set by IsInputFile when the cleaned first line is not a VS line but passes
        /// CheckRegelFormaat. Together with RareTekentjesGemeld it lets VerwerkNavScanDat start
        /// without requiring a VS line.
        /// </summary>
        bool RareTekentjesVersieOK;

        public BlImportNavScan()
        {
        }

        public override bool ProcessFile()
        {
            // The language id and current store number go into inherited fields used later when
            // message texts are built and stores are compared.
            SecurityCache objSecurityCache = SecurityCache.GetInstance();
            nLanguageId = objSecurityCache.LanguageId;
            BlStore objStore = new BlStore();
            objStore.LoadById(BlStore.GetCurrentStoreId());
            sCurStoreNumber = objStore.StoreNumber;

            // One option object is reused and reloaded by system code for each setting. Only a
            // trimmed, case-insensitive value of "T" switches automatic transmission on for that
            // line type.
            BlBusOption objOption = new BlBusOption();
            objOption.BusOptionSystemCode = "AutoTransmitIR";
            objOption.LoadBySystemCode();
            AutoTransmitIR = objOption.BusOptionValue.Trim().ToUpper() == "T";
            objOption.BusOptionSystemCode = "AutoTransmitER";
            objOption.LoadBySystemCode();
            AutoTransmitER = objOption.BusOptionValue.Trim().ToUpper() == "T";
            objOption.BusOptionSystemCode = "AutoTransmitIS";
            objOption.LoadBySystemCode();
            AutoTransmitIS = objOption.BusOptionValue.Trim().ToUpper() == "T";

            // The transaction starts before parsing, so the export-session work that the helpers
            // do with ExportTransactionObject is committed or rolled back as one unit.
            ExportSessionBeginTransaction();
            bool OK = VerwerkNavScanDat();
            if (OK)
            {
                ExportSessionCommit();
                GlobalSettings objGlobalSettings = GlobalSettings.GetInstance();
                BlSI_Param_OESI_XSystem objBlSI_Param_OESI_XSystem = new BlSI_Param_OESI_XSystem();
                // The external-system setting is refreshed from the parameter record when one
                // loads. While it stays Unknown, the warning and the retry questions below are
                // skipped.
                if (objBlSI_Param_OESI_XSystem.LoadById())
                {
                    objGlobalSettings.ExternalSystem = objBlSI_Param_OESI_XSystem.ExternalSystem;
                }
                if (objGlobalSettings.ExternalSystem != GlobalSettings.ExternalSystems.Unknown)
                {
                    // These counts come from VerwerkNavScanDat. For example, FiliaalFouten 3 and
                    // MsgCodeFouten 0 gives the plural text formatted with 3, no separating
                    // newline, then the closing sentence.
                    if (FiliaalFouten > 0 || MsgCodeFouten > 0)
                    {
                        string Extra = String.Empty;
                        if (FiliaalFouten > 0)
                        {
                            if (FiliaalFouten == 1)
                                Extra += String.Format(GetString("ERISEENREGELINGEGEVENOPDEHANDTERMINALMETEFDNOMHEFIS"));
                            else
                                Extra += String.Format(GetString("ERZIJN0REGELSINGEGEVENOPDEHANDTERMINALMEFDNOMHEFISTO"), FiliaalFouten);
                        }
                        if (FiliaalFouten > 0 && MsgCodeFouten > 0)
                            Extra += "\n";

                        if (MsgCodeFouten > 0)
                        {
                            if (MsgCodeFouten == 1)
                                Extra += String.Format(GetString("ERISEENREGELMETEENONGELDIGEFUNCTIEINGEGEVENODH"));
                            else
                                Extra += String.Format(GetString("ERZIJN0REGELSMETEENONGELDIGEFUNCTIEINGEGEVENODHAN"), MsgCodeFouten);
                        }
                        Extra += "\n\n" + GetString("DEZEGEGEVENSKUNNENNIETWORDENVERWERKT");
                        MessageBox.Show(Extra, GetString("WAARSCHUWING1"));
                    }

                    BlScan2Bo objBlScan2Bo = new BlScan2Bo();
                    // The returned row holds one pending-line count per type, and each column is
                    // cast straight to int.
                    DataRow dr = objBlScan2Bo.CountRetryLines();

                    IS_regels = (int)dr["IS_Regels"];
                    IR_regels = (int)dr["IR_Regels"];
                    ER_regels = (int)dr["ER_Regels"];
                    // The dialog appears only when some type has pending lines and is not
                    // auto-transmitted. For example, with AutoTransmitIS on and 5 IS lines, and
                    // AutoTransmitIR off and 2 IR lines, only VraagIR is true.
                    if ((!AutoTransmitIS && (IS_regels > 0)) || (!AutoTransmitIR && (IR_regels > 0)) || (!AutoTransmitER && (ER_regels > 0)))
                    {
                        FormQuestions objFormMessage = new FormQuestions();
                        objFormMessage.VraagIS = (!AutoTransmitIS && (IS_regels > 0));
                        objFormMessage.VraagIR = (!AutoTransmitIR && (IR_regels > 0));
                        objFormMessage.VraagER = (!AutoTransmitER && (ER_regels > 0));

                        objFormMessage.TopMost = true;
                        objFormMessage.ShowDialog();
                        IS_Status = objFormMessage.IS_Status;
                        IR_Status = objFormMessage.IR_Status;
                        ER_Status = objFormMessage.ER_Status;

                        // Each chosen status is applied by message code. F, J and O are the codes
                        // VwHdrRegel writes for FV, FO and EO headers.
                        BlScan2Bo objBlScan2Bo2 = new BlScan2Bo();
                        if (objFormMessage.VraagIS)
                            objBlScan2Bo2.ChgLineStatus("F", IS_Status);
                        if (objFormMessage.VraagIR)
                            objBlScan2Bo2.ChgLineStatus("J", IR_Status);
                        if (objFormMessage.VraagER)
                            objBlScan2Bo2.ChgLineStatus("O", ER_Status);
                    }
                }
            }
            else  // OK = false
            {
                // After the rollback, the error export session and its log are written through
                // BlExport objects that are not given the transaction object.
                RollBackExportSessions();
                int ExportSessionId = AddErrorExportSession();
                AddExportSessionLog(ExportSessionId, -1, FoutMelding);
            }
            return OK;
        }
        /// <summary>
        /// A difference in terminal id, transaction date or first location starts a new session and
        /// becomes the new current key. The values are compared untrimmed. An SC line clears
        /// CurTerminalId, so the next data line always opens a session.
        /// </summary>
        private bool IsNieuweSessie(string line)  // Binnen een bestand kunnen meerdere terminals zitten. Sessies van dezelfde terminal niet 
        {                                         // noodzakelijk in volgorde. Binnen de terminal kunnen meerdere klanten zitten, dus ook dubbel in orde.
            bool ret = false;
            if (CurTerminalId != line.Substring(pos.TerminalId, len.TerminalId) || CurTrDate != line.Substring(pos.TrDate, len.TrDate) || CurFiliaal != line.Substring(pos.Location1, len.Location1))
            {
                CurTerminalId = line.Substring(pos.TerminalId, len.TerminalId);
                CurTrDate = line.Substring(pos.TrDate, len.TrDate);
                CurFiliaal = line.Substring(pos.Location1, len.Location1);
                ret = true;
            }
            return ret;
        }
        /// <summary>
        /// Drives the read loop and returns true when no file-level error occurred. SesIds,
        /// ExpSesIds and SesErr are filled in step, one entry per new session, and SesErr holds
        /// that session's error code, where 0 means clean.
        /// </summary>
        private bool VerwerkNavScanDat()
        {
            #region Variabelen
            string SerNr = "";
            bool FirstLineOut = true;
            int ExportSessionId = -1;
            bool SessionExisting = false;
            
            // The saved header is reset so that the first header of the file is always written by
            // VwHdrRegel.
            blScan2BoSav = new StoreManApp.BusinessLayer.BlScan2Bo();

            currentLine = 0;
            currentBytes = 0;
            // Keeps the line count from being zero before progress reporting starts.
            if (linesInFile == 0)
                linesInFile = 1;
            if (theBar != null)
            {
                theBar.Maximum = 100;
                theBar.Minimum = 0;
                theBar.Value = 0;
            }
            #endregion
            string line;
            string StatusReceived = LeesVolgende(out line);
            // The first-line check is skipped only when the first record is not VS and an earlier
            // filler warning found the rest of the line well-formed. In that case the first line
            // is handled by the loop as data.
            if (StatusReceived == "VS" || !RareTekentjesGemeld || !RareTekentjesVersieOK)
            {
                if (StatusReceived != "VS")
                {
                    // A missing VS line is a file error. FoutStr receives the record type actually
                    // read, and "-" skips the loop.
                    BestandFout = BlScan2BoMessage.MessageNo("GeenVS_regel");
                    FoutStr = StatusReceived.ToString();
                    line = "";
                    StatusReceived = "-"; // end of file
                }
                else if (!CheckVersion(line))
                {
                    StatusReceived = "-";
                }
                else
                    StatusReceived = LeesVolgende(out line);
            }

            #region While Loop
            while (StatusReceived != "-")
            {
                if (StatusReceived == "SC")  // section code scanbestand
                {
                    CurTerminalId = "";
                }
                else //
                {
                    if (IsNieuweSessie(line))  // evt. sessie afsluiten, nieuwe beginnen
                    {
                        // The previous session is closed before the new one is registered. At this
                        // point the last SesErr entry still belongs to the previous session.
                        if (!FirstLineOut)
                        {
                            if (SerNr != "")
                            {
                                SessieAfsluiten(SerNr);
                                int result = (int)SesErr[SesErr.Count - 1];
                                ExportSessieAfsluiten(result, ExportSessionId, SerNr);
                            }
                        }
                        else
                            FirstLineOut = false;

                        // The export session starts with a "??" serial number. It is deleted later
                        // if the session stays clean, or it receives the real serial number if an
                        // error was recorded.
                        ExportSessionId = InitExportSessie("??");
                        TerSerNr = line.Substring(pos.TerminalId, len.TerminalId).Trim();
                        SessionExisting = false;
                        // The serial number is built from the line, and a session that already
                        // exists is skipped entirely. SerNr is cleared so no SE record or export
                        // handling follows, and the new export session is removed at once.
                        SerNr = MakeSSNR(line);
                        SessionExisting = SessionExists(SerNr);
                        if (!SessionExisting)
                        {
                            // All three lists get their entry together, so index i refers to the
                            // same session in each.
                            int SesId = VwSSRegel(line, SerNr);
                            SesIds.Add(SesId);
                            ExpSesIds.Add(ExportSessionId);
                            SesErr.Add(0);
                        }
                        else
                        {
                            SerNr = "";
                            DeleteExportSession(ExportSessionId);
                        }
                    }
                    if (!SessionExisting)
                    {
                        switch (StatusReceived)
                        {
                            // A later VS line is checked again. A mismatch sets BestandFout, and
                            // LeesVolgende then stops reading.
                            case "VS":
                                {
                                    CheckVersion(line);
                                    break;
                                }
                            // These record types are accepted and ignored.
                            case "ER":
                            case "PF":
                            case "PV":
                            case "PA":
                            case "MA":
                            case "MO":
                            case "MI":
                            case "MV":
                            case "MC":
                            case "RV":
                            case "OM":
                                {
                                    break;
                                }
                            case "EO":
                            case "FV":
                            case "FO":
                            case "IV":
                                {
                                    // The header is written first. The article line follows only
                                    // if the header's date parsing left no file error.
                                    bool VoorAnderFiliaal = VwHdrRegel(line, SerNr);
                                    if (BestandFout == 0)  // geen fout 
                                    {
                                        VwARegel(VoorAnderFiliaal, line, SerNr);
                                        if (VoorAnderFiliaal)
                                        {
                                            // A line for another store marks the whole session
                                            // with an error and keeps the raw line in the export
                                            // session text.
                                            SesErr[SesErr.Count - 1] = BlScan2BoMessage.MessageNo("VoorAnderFiliaal");
                                            NaarExportSessionTxt(ExportSessionId, line);
                                            FiliaalFouten++;
                                        }
                                    }
                                    break;
                                }
                            default:
                                {
                                    // An unknown record type always marks the session. The line is
                                    // kept and counted only while there is no file error.
                                    SesErr[SesErr.Count - 1] = BlScan2BoMessage.MessageNo("OngeldigeMsgCode");
                                    if (BestandFout == 0)  // geen fout 
                                    {
                                        NaarExportSessionTxt(ExportSessionId, line);
                                        MsgCodeFouten++;
                                    }
                                    break;
                                }
                        }
                    }
                }
                StatusReceived = LeesVolgende(out line);
            }
            #endregion
            // On success the last open session is closed. Every session collected is then set to
            // "new", and export sessions of sessions with errors are marked completed. Clean ones
            // were already deleted in ExportSessieAfsluiten.
            if (BestandFout == 0)  // geen fout op stond line, zou 'SC' zijn, of EOF  
            {
                if (SerNr != "")
                {
                    SessieAfsluiten(SerNr);
                    int result = (int)SesErr[SesErr.Count - 1];
                    ExportSessieAfsluiten(result, ExportSessionId, SerNr);
                }
                StoreManApp.BusinessLayer.BlScan2Bo blScan2Bo = new StoreManApp.BusinessLayer.BlScan2Bo();
                for (int i = 0; i < SesIds.Count; i++)
                {
                    int id = (int)SesIds[i];
                    blScan2Bo.ChgSessionStatus(id, "new");
                    if ((int)SesErr[i] > 0)
                        ChgExportSessionStatus((int)ExpSesIds[i], "completed");
                }
            }
            else  // foutafhandeling
            {
                // On failure the file is set aside and the message is shown and kept in
                // FoutMelding for ProcessFile's log. Every staging session added in this run is
                // then deleted.
                string BadFileName = CopyExportFile();
                FoutMelding = ToonFoutMelding(BadFileName);
                StoreManApp.BusinessLayer.BlScan2Bo blScan2Bo = new StoreManApp.BusinessLayer.BlScan2Bo();
                for (int i = 0; i < SesIds.Count; i++)
                {
                    int id = (int)SesIds[i];
                    blScan2Bo.DeleteSession(id);
                }
            }
            if (theBar != null)
                theBar.Value = 0;
            return BestandFout == 0;
        }

        /// <summary>
        /// Pending-line counts per type, read from CountRetryLines in ProcessFile.
        /// </summary>
        private int IR_regels;
        private int ER_regels;
        private int IS_regels;

        bool AutoTransmitIR;
        bool AutoTransmitER;
        bool AutoTransmitIS;
        /// <summary>
        /// Statuses chosen in the question dialog for each type.
        /// </summary>
        string IR_Status;
        string ER_Status;
        string IS_Status;

        /// <summary>
        /// Trimmed terminal id of the current session, written into the SS record.
        /// </summary>
        private string TerSerNr = "";
        /// <summary>
        /// The version is the 10 characters from column 34, trimmed, and must equal
        /// CompatibleInterfaceVersion exactly. A mismatch such as "V 01.01" sets FoutStr to "VS V
        /// 01.01 / V 01.02".
        /// </summary>
        private bool CheckVersion(string line)
        {
            string Version = line.Substring(34, 10).Trim();
            if (Version != CompatibleInterfaceVersion)
            {
                BestandFout = BlScan2BoMessage.MessageNo("VersieFout");
                FoutStr = "VS " + Version + " / " + CompatibleInterfaceVersion;
                line = "";
                return false;
            }
            else
                return true;
        }
        /// <summary>
        /// Builds the error text from the header, the message for BestandFout in the current
        /// language, FoutStr and the current line number, plus the set-aside file name if one was
        /// made. The text is shown, and a single-line copy is returned for logging.
        /// </summary>
        private string ToonFoutMelding(string BadFileName)
        {
            string FoutMld = GetString("FOUTENINHETINVOERBESTAND");
            FoutMld = FoutMld + "\n<" + BlScan2BoMessage.Scan2BoMessageText(BestandFout, nLanguageId) + "> (" + FoutStr + ")" + GetString("OPREGEL") + currentLine + ".";
            if (BadFileName != "")
                FoutMld = FoutMld + "\n" + GetString("HETBESTANDISAPARTGEZETONDERDENAAM") + BadFileName + ".";
            MessageBox.Show(FoutMld, GetString("VERWERKINGWORDTGESTOPT"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            return ZonderNewLines(FoutMld);
        }
        /// <summary>
        /// Newlines become spaces so the text fits one log entry.
        /// </summary>
        private string ZonderNewLines(string inp)
        {
            string str = inp;
            str = str.Replace("\n", " ");
            return str;
        }

        /// <summary>
        /// The reader is closed first so the file can be copied and deleted. A file already ending
        /// in .BAD is not copied again and "" is returned. Otherwise, for example, "SCAN.DAT"
        /// becomes "SCAN" followed by a 14-digit year-to-second timestamp and ".BAD".
        /// </summary>
        private string CopyExportFile()
        {
            sr.Close();
            string fName = fileName;
            string Extension = fName.Substring(fName.LastIndexOf('.') + 1);
            if (Extension.ToUpper() == "BAD")
                return ""; // niet dubbel copy-en
            FileInfo fileInfo = new FileInfo(fileName);
            DateTime dt = DateTime.Now;
            string format = "{0:D4}{1:D2}{2:D2}{3:D2}{4:D2}{5:D2}";
            string NewExtension = string.Format(format, dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
            int ix = fName.LastIndexOf('.');
            string newName = fName.Substring(0, ix) + NewExtension + ".BAD";
            fileInfo.CopyTo(newName);
            try
            {
                // A failed delete is only reported, and the copy's name is still returned.
                fileInfo.Delete();
            }
            catch (Exception efi)
            {
                MessageBox.Show(efi.Message + "\nDelete failed.");
            }
            return newName;
        }
        /// <summary>
        /// Every record line must be exactly this long. Longer lines are accepted only after
        /// leading filler characters are removed.
        /// </summary>
        private const int NavDataRegellengte = 145;

        /// <summary>
        /// Zero-based start columns of the record fields. Each field after the first is preceded by
        /// a '|' separator, for example RecType 0–1, '|' at 2, RecStatus at 3, and TerminalId
        /// 142–144 ending at the line length.
        /// </summary>
        private class pos
        {
            public const int RecType = 0;
            public const int RecStatus = 3;
            public const int Date = 5;
            public const int Time = 14;
            public const int Location1 = 23;
            public const int SubLoc1 = 34;
            public const int Location2 = 45;
            public const int SubLoc2 = 56;
            public const int TrDate = 67;
            public const int BarCode = 76;
            public const int Amount = 99;
            public const int DocumentNo = 104;
            public const int Employee = 125;
            public const int ReasonCode = 136;
            public const int TerminalId = 142;
        }
        /// <summary>
        /// Field widths matching pos. Each pos value plus its len value, plus one separator, gives
        /// the next pos value, for example 5 + 8 + 1 = 14.
        /// </summary>
        private class len
        {
            public const int RecType = 2;
            public const int RecStatus = 1;
            public const int Date = 8;
            public const int Time = 8;
            public const int Location1 = 10;
            public const int SubLoc1 = 10;
            public const int Location2 = 10;
            public const int SubLoc2 = 10;
            public const int TrDate = 8;
            public const int BarCode = 22;
            public const int Amount = 4;
            public const int DocumentNo = 20;
            public const int Employee = 10;
            public const int ReasonCode = 5;
            public const int TerminalId = 3;
        }
        /// <summary>
        /// Returns the two-character record type, or "-" at end of file or after any file error.
        /// Once BestandFout is positive, no further line is read.
        /// </summary>
        private string LeesVolgende(out string line)
        {
            string StatusReceived;
            line = BestandFout > 0 ? null : sr.ReadLine();
            if (BestandFout <= 0 && line != null)
            {
                if (line.Length > NavDataRegellengte)
                {
                    char c = line[0];
                    byte b = (byte)c;
                    // A line counts as having leading filler when it starts with ten of these
                    // repeated characters or when its first character's low byte is 253. That
                    // first character is then stripped for as long as it repeats.
                    if (line.Substring(0, 10) == "þþþþþþþþþþ" || line.Substring(0, 10) == "??????????" || b == 253)
                    {
                        if (!RareTekentjesGemeld)
                        {
                            RareTekentjesGemeld = true;
                            MessageBox.Show(GetString("ONGELDIGETEKENSGEVONDENINSCANBESTAND") + " (þþþþþþþþþþþþ)." + "\n" + GetString("GETRACHTWORDTOMHETBESTANDTOCHTEVERWERKEN"));
                            string strLog = "Invalid characters found in file (þþþþþþþþþþþþ).";
                            AddExportSessionLog(-1, -1, strLog);
                        }
                        while (line[0] == c)
                            line = line.Remove(0,1);
                    }
                }
                // After cleaning, any length other than 145 is a file error, and FoutStr records
                // the length found.
                if (line.Length == NavDataRegellengte)
                {
                    StatusReceived = line.Substring(pos.RecType, len.RecType);
                    ProgressBar(line.Length);
                }
                else
                {
                    BestandFout = BlScan2BoMessage.MessageNo("RegellengteFout");
                    FoutStr = line.Length.ToString();
                    line = "";
                    StatusReceived = "-";
                }
            }
            else
            {
                line = "";
                StatusReceived = "-";
            }
            return StatusReceived;
        }
        /// <summary>
        /// No SE record is written for a skipped session with an empty serial number.
        /// </summary>
        private void SessieAfsluiten(string SerNr)
        {
            if (SerNr != "")
                VwSERegel(SerNr);
        }
        /// <summary>
        /// A clean session's export session is removed. Otherwise it receives the serial number and
        /// a log entry with the message text for the error code.
        /// </summary>
        private void ExportSessieAfsluiten(int SesErr, int ExportSessionId, string SerNr)
        {
            if (SesErr == 0)
                DeleteExportSession(ExportSessionId);
            else
            {
                ExportSessionFillSerialNr(ExportSessionId, SerNr);
                string ErrMsg = BlScan2BoMessage.Scan2BoMessageText(SesErr, nLanguageId);
                AddExportSessionLog(ExportSessionId, SesErr, ErrMsg);
            }
        }
        /// <summary>
        /// RecSeqNr is shared by every record writer here, so records keep their file order across
        /// all sessions. The id returned by AddScan2Bo is kept in SesIds.
        /// </summary>
        private int VwSSRegel(string line, string SerNr)
        {
            StoreManApp.BusinessLayer.BlScan2Bo blScan2Bo = new StoreManApp.BusinessLayer.BlScan2Bo();
            blScan2Bo.SessionSerialNumber = SerNr;
            blScan2Bo.M_MessageCode = "SS";
            blScan2Bo.M_Other = M_OtherString(TerSerNr);
            blScan2Bo.RecordSequenceNumber = ++RecSeqNr;
            return blScan2Bo.AddScan2Bo("Waiting");
        }
        private void VwSERegel(string SerNr)
        {
            StoreManApp.BusinessLayer.BlScan2Bo blScan2Bo = new StoreManApp.BusinessLayer.BlScan2Bo();
            blScan2Bo.SessionSerialNumber = SerNr;
            blScan2Bo.M_MessageCode = "SE";
            blScan2Bo.RecordSequenceNumber = ++RecSeqNr;
            blScan2Bo.AddScan2Bo("Waiting");
        }
        private bool VwHdrRegel(string line, string SerNr)  // For out of bounds Location only process File
        {
            string date;
            bool VoorAnderFiliaal = false;
            string MsgCode = line.Substring(pos.RecType, len.RecType);
            StoreManApp.BusinessLayer.BlScan2Bo blScan2Bo = new StoreManApp.BusinessLayer.BlScan2Bo();
            blScan2Bo.SessionSerialNumber = SerNr;
            // ToDatumTijd needs a yyyyMMdd date, optionally followed by six time digits.
            date = line.Substring(pos.Date, len.Date).Trim() + line.Substring(pos.Time, len.Time).Trim();
            blScan2Bo.M_ScanDateTime = ToDatumTijd(date);
            blScan2Bo.M_Employee = line.Substring(pos.Employee, len.Employee).Trim();
            switch (MsgCode)
            {
                case "FV":
                    {
                        blScan2Bo.M_SourceStoreNr = line.Substring(pos.Location1, len.Location1).Trim();
                        if (!ChkCurStore(blScan2Bo.M_SourceStoreNr))
                            VoorAnderFiliaal = true;
                        date = line.Substring(pos.TrDate, len.TrDate).Trim();
                        blScan2Bo.M_TransactionDate = ToDatumTijd(date);
                        blScan2Bo.M_TargetStoreNr = line.Substring(pos.Location2, len.Location2).Trim();
                        blScan2Bo.M_ScanCode = line.Substring(pos.DocumentNo, len.DocumentNo).Trim();
                        // A document number of "?" is stored as null.
                        if (blScan2Bo.M_ScanCode == "?")
                            blScan2Bo.M_ScanCode = null;
                        blScan2Bo.M_MessageCode = "F";
                        break;
                    }
                case "FO":
                    {
                        blScan2Bo.M_TargetStoreNr = line.Substring(pos.Location1, len.Location1).Trim();
                        if (!ChkCurStore(blScan2Bo.M_TargetStoreNr))
                            VoorAnderFiliaal = true;
                        date = line.Substring(pos.TrDate, len.TrDate).Trim();
                        blScan2Bo.M_TransactionDate = ToDatumTijd(date);
                        blScan2Bo.M_SourceStoreNr = line.Substring(pos.Location2, len.Location2).Trim();
                        blScan2Bo.M_ScanCode = line.Substring(pos.DocumentNo, len.DocumentNo).Trim();
                        if (blScan2Bo.M_ScanCode == "?")
                            blScan2Bo.M_ScanCode = null;
                        blScan2Bo.M_MessageCode = "J";
                        break;
                    }
                case "EO":
                    {
                        blScan2Bo.M_ReceivingStoreNr = line.Substring(pos.Location1, len.Location1).Trim();
                        blScan2Bo.M_TargetStoreNr = line.Substring(pos.Location1, len.Location1).Trim();
                        if (!ChkCurStore(blScan2Bo.M_TargetStoreNr))
                            VoorAnderFiliaal = true;
                        date = line.Substring(pos.TrDate, len.TrDate).Trim();
                        blScan2Bo.M_TransactionDate = ToDatumTijd(date);
                        blScan2Bo.M_ScanCode = line.Substring(pos.DocumentNo, len.DocumentNo).Trim();
                        if (blScan2Bo.M_ScanCode == "?")
                            blScan2Bo.M_ScanCode = null;
                        blScan2Bo.M_MessageCode = "O";
                        break;
                    }
                case "IV":
                    {
                        blScan2Bo.M_SourceStoreNr = line.Substring(pos.Location1, len.Location1).Trim();
                        if (!ChkCurStore(blScan2Bo.M_SourceStoreNr))
                            VoorAnderFiliaal = true;
                        date = line.Substring(pos.TrDate, len.TrDate).Trim();
                        blScan2Bo.M_TransactionDate = ToDatumTijd(date);
                        blScan2Bo.M_ScanCode = line.Substring(pos.SubLoc1, len.SubLoc1).Trim();
                        if (blScan2Bo.M_ScanCode == "?")
                            blScan2Bo.M_ScanCode = null;
                        blScan2Bo.M_MessageCode = "I";
                        break;
                    }
                default:
                    {
                        MessageBox.Show(GetString("ONBEKENDECODE") + line);
                        break;
                    }
            }
            // A header for another store is not written, but it still becomes the saved header, so
            // the comparison keeps working for the following lines.
            if (MsgCode != MsgCodeInSav || !blScan2Bo.Equals(blScan2BoSav))
            {
                if (!VoorAnderFiliaal)
                {
                    blScan2Bo.RecordSequenceNumber = ++RecSeqNr;
                    blScan2Bo.AddScan2Bo("Waiting");
                }
                blScan2BoSav = blScan2Bo.Kopie();
                MsgCodeInSav = MsgCode;
            }
            return VoorAnderFiliaal;
        }
        StoreManApp.BusinessLayer.BlScan2Bo blScan2BoSav;
        /// <summary>
        /// Writes an A record with the barcode, where empty becomes null, and the amount. ToInt can
        /// set BestandFout and FoutStr by reference. Lines for another store are parsed but not
        /// written.
        /// </summary>
        private void VwARegel(bool VoorAnderFiliaal, string line, string SerNr)  // For out of bounds Location only process File
        {
            string MsgCode = line.Substring(pos.RecType, len.RecType);
            string date;
            StoreManApp.BusinessLayer.BlScan2Bo blScan2Bo = new StoreManApp.BusinessLayer.BlScan2Bo();
            blScan2Bo.SessionSerialNumber = SerNr;
            date = line.Substring(pos.Date, len.Date) + line.Substring(pos.Time, len.Time).Trim();
            blScan2Bo.M_ScanDateTime = ToDatumTijd(date);
            blScan2Bo.M_MessageCode = "A";
            blScan2Bo.M_ScanCode = line.Substring(pos.BarCode, len.BarCode).Trim();
            if (blScan2Bo.M_ScanCode.Length == 0)
                blScan2Bo.M_ScanCode = null;
            date = line.Substring(pos.Amount, len.Amount).Trim();
            blScan2Bo.M_Amount = ToInt(date, ref BestandFout, out FoutStr);
            if (!VoorAnderFiliaal)
            {
                blScan2Bo.RecordSequenceNumber = ++RecSeqNr;
                blScan2Bo.AddScan2Bo("Waiting");
            }
        }

        /// <summary>
        /// Joins the untrimmed 3-character terminal id with the trimmed transaction date, scan date
        /// and scan time, then trims the result. This string identifies the session and is what
        /// SessionExists checks.
        /// </summary>
        private string MakeSSNR(string line)
        {
            string TrDat = line.Substring(pos.TrDate, len.TrDate).Trim();
            string LocDat = line.Substring(pos.Date, len.Date).Trim();
            string LocTijd = line.Substring(pos.Time, len.Time).Trim();
            string Nr = line.Substring(pos.TerminalId, len.TerminalId) + TrDat + LocDat + LocTijd;
            Nr = Nr.Trim();
            return Nr;
        }
        /// <summary>
        /// Rebuilds the digits as "yyyy-MM-dd", adding " HH:mm:ss" when more than 8 characters
        /// remain, and converts that. A conversion failure gives DateTime.MinValue and sets the
        /// OngeldigeDatum file error with the input in FoutStr.
        /// </summary>
        private DateTime ToDatumTijd(string str)
        {
            
            DateTime dtm = DateTime.MinValue;
            
            str = str.Trim();
            string s;
            
            s = str.Substring(0, 4) + "-" + str.Substring(4, 2) + "-" + str.Substring(6, 2);
            if (str.Length > 8)
            {
                s = s + " ";
                s = s + str.Substring(8, 2) + ":" + str.Substring(10, 2) + ":" + str.Substring(12, 2);
            }

            try
            {
                dtm = Convert.ToDateTime(s);
            }
            catch
            {
                dtm = DateTime.MinValue;
                BestandFout = BlScan2BoMessage.MessageNo("OngeldigeDatum");
                FoutStr = str;
            }
            
            return dtm;
        
        }
        private DateTime xToDatumTijd(string str)
        {
            
            DateTime dtm = DateTime.MinValue;
            
            str = str.Trim();
            string s;
            
            s = int.Parse(str.Substring(0,4)) + "-" + str.Substring(4,2) + "-" + str.Substring(6,2);
            
            try
            {
                dtm = Convert.ToDateTime(s);
            }
            catch
            {
                dtm = DateTime.MinValue;
                BestandFout = BlScan2BoMessage.MessageNo("OngeldigeDatum");
                FoutStr = str;
            }
            
            return dtm;
        
        }

        /// <summary>
        /// Accepts a first line that, after optional filler removal, is exactly 145 characters with
        /// its first '|' at index 2. Here filler means ten repeated characters or a low byte of 253
        /// repeated in the first four positions.
        /// </summary>
        public override bool IsInputFile(string EersteRegel)
        {
            string r = EersteRegel;
            bool ret = false;
            if (r.Length > NavDataRegellengte)
            {
                char c = r[0];
                byte b = (byte)c;
                if (r.Substring(0, 10) == "þþþþþþþþþþ" || (b == 253 && r[1] == r[0] && r[2] == r[0] && r[3] == r[0]))
                {
                    while (r[0] == c)
                        r = r.Remove(0, 1);
                    if (!RareTekentjesGemeld)
                    {
                        RareTekentjesGemeld = true;
                        MessageBox.Show(GetString("ONGELDIGETEKENSGEVONDENINSCANBESTAND") + " (þþþþþþþþþþþþ)." + "\n" + GetString("GETRACHTWORDTOMHETBESTANDTOCHTEVERWERKEN"));
                        string msg;
                        // A cleaned first line that is not VS is checked for its separator layout.
                        // The result decides whether VerwerkNavScanDat may start without a VS
                        // line.
                        if (r.Length == NavDataRegellengte)
                        {
                            msg = r.Substring(pos.RecType, len.RecType);
                            if (msg != "VS")
                            {
                                RareTekentjesVersieOK = CheckRegelFormaat(r);
                            }
                        }
                        string strLog = "Invalid characters found in file (þþþþþþþþþþþþ).";
                        if (RareTekentjesVersieOK)
                            strLog = strLog + " Remaining file is OK.";
                        AddExportSessionLog(-1, -1, strLog);
                    }
                }
            }
            if (r.Length == NavDataRegellengte && r.IndexOf('|') == 2)
                ret = true;
            return ret;
        }
        /// <summary>
        /// Checks for '|' at every separator column, each one column before a field start in pos,
        /// from 2 up to 141.
        /// </summary>
        private bool CheckRegelFormaat(string line)
        {
            bool ret = (line.Substring(2, 1) == "|" && line.Substring(4, 1) == "|" && line.Substring(13, 1) == "|" &&
                        line.Substring(22, 1) == "|" && line.Substring(33, 1) == "|" && line.Substring(44, 1) == "|" &&
                        line.Substring(55, 1) == "|" && line.Substring(66, 1) == "|" && line.Substring(75, 1) == "|" &&
                        line.Substring(98, 1) == "|" && line.Substring(103, 1) == "|" && line.Substring(124, 1) == "|" &&
                        line.Substring(135, 1) == "|" && line.Substring(141, 1) == "|");
            return ret;
        }
        /// <summary>
        /// The transaction object is kept in a field so every helper below can attach it to its own
        /// BlExport.
        /// </summary>
        private void ExportSessionBeginTransaction()
        {
            BlExport blExport = new BlExport();
            ExportTransactionObject = blExport.ExportSessionBeginTransaction();
        }
        private void ExportSessionCommit()
        {
            BlExport blExport = new BlExport();
            blExport.ExportTransactionObject = ExportTransactionObject;
            blExport.ExportSessionCommit();
        }
        /// <summary>
        /// Undoes the export-session changes made through ExportTransactionObject since
        /// ExportSessionBeginTransaction.
        /// </summary>
        private void RollBackExportSessions()
        {
            BlExport blExport = new BlExport();
            blExport.ExportTransactionObject = ExportTransactionObject;
            blExport.ExportSessionsRollBack();
        }

        /// <summary>
        /// Lines for another store and lines with an unknown record type, reported to the user by
        /// ProcessFile.
        /// </summary>
        int FiliaalFouten = 0;
        int MsgCodeFouten = 0;

        /// <summary>
        /// Creates an export session in the shared transaction with status "Waiting" and returns
        /// its id for ExpSesIds.
        /// </summary>
        private int InitExportSessie(string SesSerNr)
        {
            BlExport blExport = new BlExport();
            blExport.ExportTransactionObject = ExportTransactionObject;
            return blExport.AddExportSession(SesSerNr, "Waiting");
        }
        private void DeleteExportSession(int ExpSesId)
        {
            BlExport blExport = new BlExport();
            blExport.ExportTransactionObject = ExportTransactionObject;
            blExport.DeleteExportSession(ExpSesId);
        }
        private void ChgExportSessionStatus(int ExpSesId, string status)
        {
            BlExport blExport = new BlExport();
            blExport.ExportTransactionObject = ExportTransactionObject;
            blExport.ChgExportSessionStatus(ExpSesId, status);
        }
        private void ExportSessionFillSerialNr(int ExpSesId, string SesSerialNr)
        {
            BlExport blExport = new BlExport();
            blExport.ExportTransactionObject = ExportTransactionObject;
            blExport.ExportSessionFillSerialNr(ExpSesId, SesSerialNr);
        }
        /// <summary>
        /// Copies the raw record line into the export session's text.
        /// </summary>
        private void NaarExportSessionTxt(int ExportSessionId, string line)
        {
            AddExportTxtLine(ExportSessionId, line);
        }
        private void AddExportTxtLine(int ExportSessionId, string line)
        {
            BlExport blExport = new BlExport();
            blExport.ExportTransactionObject = ExportTransactionObject;
            blExport.AddExportTxtLine(ExportSessionId, line);
        }
        /// <summary>
        /// Creates the "Has Errors" session without the transaction object, after the rollback in
        /// ProcessFile.
        /// </summary>
        private int AddErrorExportSession()
        {
            BlExport blExport = new BlExport();
            return blExport.AddExportSession("", "Has Errors");
        }
        /// <summary>
        /// Called with SessionId -1 for file-level entries such as the filler warning. No
        /// transaction object is attached.
        /// </summary>
        private void AddExportSessionLog(int SessionId, int SesErr, string FoutMelding)
        {
            BlExport blExport = new BlExport();
            blExport.AddExportSessionLog(SessionId, SesErr, FoutMelding, -1);
        }

        /// <summary>
        /// File-level error code, where 0 means none. FoutStr holds the offending detail and
        /// FoutMelding the final single-line message.
        /// </summary>
        private int BestandFout;
        private string FoutStr;
        private string FoutMelding;

        /// <summary>
        /// Not reset in VerwerkNavScanDat, so numbering continues from this instance's previous
        /// value.
        /// </summary>
        private int RecSeqNr;

        private object ExportTransactionObject;

        /// <summary>
        /// Key of the current session, compared by IsNieuweSessie.
        /// </summary>
        string CurTerminalId = "";
        string CurTrDate = "";
        string CurFiliaal = "";
        /// <summary>
        /// Record type of the last saved header, compared together with blScan2BoSav in VwHdrRegel.
        /// </summary>
        string MsgCodeInSav = "";

        /// <summary>
        /// Compared exactly, including the space, with the trimmed version field of VS lines.
        /// </summary>
        string CompatibleInterfaceVersion = "V 01.02";
    }
}
