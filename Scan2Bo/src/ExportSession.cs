/*
 * Holds the fields of one export record as a mutable object; the constructor gives every field a
 * fixed default, and Kopie builds a new instance that carries over most of those values.
 */
using System;

namespace Scan2Bo
{
    internal class ExportSession
    {
        public int ExportSessionId;
        public string SesSerNr;
        public string TerSerNr;
        public DateTime Datum;
        public bool Uklaar;
        public char CurCode;
        public string CurTargetStore;
        public string CurSourceStore;
        public string CurReceivingStore;
        public string BarCode;
        public int Amount;
        public string S2BMsgCode;
        public string BlokNr;
        public string EmployeeNr;

        /// <summary>
        /// Every string field starts non-null, ExportSessionId starts at -1 and Datum at
        /// DateTime.MinValue.
        /// </summary>
        public ExportSession()
        {
            ExportSessionId = -1;
            SesSerNr = "";
            TerSerNr = "";
            Datum = DateTime.MinValue;
            Uklaar = false;
            CurCode = '~';
            CurTargetStore = "";
            CurSourceStore = "";
            CurReceivingStore = "";
            BarCode = "";
            Amount = 0;
            S2BMsgCode = " ";
            BlokNr = "";
            EmployeeNr = "";
        }

        /// <summary>
        /// Starts from a fresh default instance and copies field by field, so BarCode and Amount
        /// stay at their defaults of "" and 0 instead of taking this instance's values.
        /// </summary>
        public ExportSession Kopie()
        {
            ExportSession exp = new ExportSession();
            exp.ExportSessionId = ExportSessionId;
            exp.SesSerNr = SesSerNr;
            exp.TerSerNr = TerSerNr;
            exp.Datum = Datum;
            exp.Uklaar = Uklaar;
            exp.CurCode = CurCode;
            exp.CurTargetStore = CurTargetStore;
            exp.CurSourceStore = CurSourceStore;
            exp.CurReceivingStore = CurReceivingStore;
            exp.S2BMsgCode = S2BMsgCode;
            exp.BlokNr = BlokNr;
            exp.EmployeeNr = EmployeeNr;
            return exp;
        }
    }
}
