/*
 * Holds one scan-message row: the fields serve both as query input and as loaded result. A caller
 * sets the key fields first: ScanMessageCodeId or ScanMessageCode, plus LanguageId. It then calls
 * LoadById or GetScanMessageByCode, which binds those fields as SQL parameters to a statement
 * fetched from QueryManager by number and opens a reader. VulVariabelen then copies the first row
 * into the fields, or resets them all when no row comes back. It also closes the reader and
 * disposes QueryManager, so the loaders rely on it for cleanup.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using LORROLIO.Support.DataLayer;
using LORROLIO.Support.DataLayer.QueryManager;
using LORROLIO.Support;

namespace Scan2Bo
{
    /// <summary>
    /// Data class for Management
    /// </summary>
    public class DlScanMessage : DataObjectBaseForms
    {

        /// <summary>
        /// Ints use -1 and strings use null to mean "no value", both after construction and when a
        /// column is DB null or no row is found.
        /// </summary>
        private int nScanMessageCodeId;
        private string sScanMessageCode;
        private string sScanMessageSystemCode;
        private int nScanMessageCodeDescId;
        private int nLanguageId;
        private string sScanMessageCodeDesc;
        private string sIsDeleted;


        /// <summary>
        /// Starting at the sentinels means a loader called before setting its keys sends -1 as the
        /// id, or -1 as the language.
        /// </summary>
        public DlScanMessage()
        {
            nScanMessageCodeId = -1;
            sScanMessageCode = null;
            sScanMessageSystemCode = null;
            nScanMessageCodeDescId = -1;
            nLanguageId = -1;
            sScanMessageCodeDesc = null;
            sIsDeleted = null;

        }

        /// <summary>
        /// Scan_Message,set get nScanMessageCodeId properties
        /// </summary>
        public int ScanMessageCodeId
        {
            set { this.nScanMessageCodeId = value; }
            get { return this.nScanMessageCodeId; }
        }

        /// <summary>
        /// Scan_Message,set get sScanMessageCode properties
        /// </summary>
        public string ScanMessageCode
        {
            set { this.sScanMessageCode = value; }
            get { return this.sScanMessageCode; }
        }

        /// <summary>
        /// Scan_Message,set get sScanMessageSystemCode properties
        /// </summary>
        public string ScanMessageSystemCode
        {
            set { this.sScanMessageSystemCode = value; }
            get { return this.sScanMessageSystemCode; }
        }

        /// <summary>
        /// Scan_Message,set get nScanMessageCodeDescId properties
        /// </summary>
        public int ScanMessageCodeDescId
        {
            set { this.nScanMessageCodeDescId = value; }
            get { return this.nScanMessageCodeDescId; }
        }

        /// <summary>
        /// Scan_Message,set get nLanguageId properties
        /// </summary>
        public int LanguageId
        {
            set { this.nLanguageId = value; }
            get { return this.nLanguageId; }
        }

        /// <summary>
        /// Scan_Message,set get sScanMessageCodeDesc properties
        /// </summary>
        public string ScanMessageCodeDesc
        {
            set { this.sScanMessageCodeDesc = value; }
            get { return this.sScanMessageCodeDesc; }
        }

        /// <summary>
        /// Scan_Message,set get sIsDeleted properties
        /// </summary>
        public string IsDeleted
        {
            set { this.sIsDeleted = value; }
            get { return this.sIsDeleted; }
        }

        /// <summary>
        /// Load DlScanMessage on KeyField(s).
        /// </summary>
        /// <returns>true is succesfull else false</returns>
        public bool LoadById()
        {
            bool boolSelect = true;
            // Both parameters are read from the current fields, so ScanMessageCodeId and
            // LanguageId must be set before this call.
            XQueryManager.XQueryStatement myQueryStatement = QueryManager.GetStatement(1264);

            // add parameters to param table
            SqlParameter parm = myQueryStatement.m_XQueryCommand.CreateParameter();
            // Parameter names must match the placeholders in the fetched statement's text.
            parm.ParameterName = "@ScanMessageCodeId";
            parm.SqlDbType = SqlDbType.Int;
            parm.Value = nScanMessageCodeId;
            myQueryStatement.m_XQueryCommand.Parameters.Add(parm);

            // add parameters to param table
            parm = myQueryStatement.m_XQueryCommand.CreateParameter();
            parm.ParameterName = "@LanguageId";
            parm.SqlDbType = SqlDbType.Int;
            parm.Value = nLanguageId;
            myQueryStatement.m_XQueryCommand.Parameters.Add(parm);


            // The open reader is handed to VulVariabelen, which reads it, closes it and sets the
            // return value.
            SqlDataReader myReader = myQueryStatement.m_XQueryCommand.ExecuteReader();

            // fill values to attributes
            boolSelect = VulVariabelen(myReader);
            return boolSelect;
        }

        /// <summary>
        /// Follows the same steps as LoadById, but filters on the message code string, bound as
        /// VarChar, instead of the numeric id.
        /// </summary>
        public bool GetScanMessageByCode()
        {
            bool boolSelect = true;
            XQueryManager.XQueryStatement myQueryStatement = QueryManager.GetStatement(1265);

            // add parameters to param table
            SqlParameter parm = myQueryStatement.m_XQueryCommand.CreateParameter();
            parm.ParameterName = "@ScanMessageCode";
            parm.SqlDbType = SqlDbType.VarChar;
            parm.Value = sScanMessageCode;
            myQueryStatement.m_XQueryCommand.Parameters.Add(parm);

            // add parameters to param table
            parm = myQueryStatement.m_XQueryCommand.CreateParameter();
            parm.ParameterName = "@LanguageId";
            parm.SqlDbType = SqlDbType.Int;
            parm.Value = nLanguageId;
            myQueryStatement.m_XQueryCommand.Parameters.Add(parm);

            // As in LoadById, reading, closing and cleanup happen inside VulVariabelen.
            SqlDataReader myReader = myQueryStatement.m_XQueryCommand.ExecuteReader();

            // fill values to attributes
            boolSelect = VulVariabelen(myReader);
            return boolSelect;
        }

        /// <summary>
        /// Fill attributes with datareader
        /// </summary>
        /// <param name="myReader">Instance of datareader</param>
        /// <returns>true is succesfull else false</returns>
        private bool VulVariabelen(SqlDataReader myReader)
        {
            bool boolSelect = true;
            // Only the first row is read, and any further rows are ignored; false is returned only
            // when there is none.
            if (myReader.Read())
            {
                // Each column is looked up by name. GetOrdinal throws if the result set lacks that
                // column, and the casts throw if the column type differs from int or string.
                if (myReader.IsDBNull(myReader.GetOrdinal("ScanMessageCodeId")))
                    nScanMessageCodeId = -1;
                else
                    nScanMessageCodeId = (Int32)myReader["ScanMessageCodeId"];

                if (myReader.IsDBNull(myReader.GetOrdinal("ScanMessageCode")))
                    sScanMessageCode = null;
                else
                    sScanMessageCode = (String)myReader["ScanMessageCode"];

                if (myReader.IsDBNull(myReader.GetOrdinal("ScanMessageSystemCode")))
                    sScanMessageSystemCode = null;
                else
                    sScanMessageSystemCode = (String)myReader["ScanMessageSystemCode"];

                if (myReader.IsDBNull(myReader.GetOrdinal("ScanMessageCodeDescId")))
                    nScanMessageCodeDescId = -1;
                else
                    nScanMessageCodeDescId = (Int32)myReader["ScanMessageCodeDescId"];

                // LanguageId is overwritten with the row's value, so after a load it reflects the
                // returned row rather than the requested language.
                if (myReader.IsDBNull(myReader.GetOrdinal("LanguageId")))
                    nLanguageId = -1;
                else
                    nLanguageId = (Int32)myReader["LanguageId"];

                if (myReader.IsDBNull(myReader.GetOrdinal("ScanMessageCodeDesc")))
                    sScanMessageCodeDesc = null;
                else
                    sScanMessageCodeDesc = (String)myReader["ScanMessageCodeDesc"];

                // IsDeleted stays a raw string, and no boolean conversion is applied.
                if (myReader.IsDBNull(myReader.GetOrdinal("IsDeleted")))
                    sIsDeleted = null;
                else
                    sIsDeleted = (string)myReader["IsDeleted"];

                boolSelect = true;
            }
            else
            {
                // On a miss even the key fields are reset. For example, ScanMessageCodeId 5
                // becomes -1, so a retry must set the keys again.
                nScanMessageCodeId = -1;
                sScanMessageCode = null;
                sScanMessageSystemCode = null;
                nScanMessageCodeDescId = -1;
                nLanguageId = -1;
                sScanMessageCodeDesc = null;
                sIsDeleted = null;

                boolSelect = false;
            }
            // Cleanup runs on both branches before returning, which is why neither loader closes
            // anything itself.
            myReader.Close();
            QueryManager.Dispose();

            return boolSelect;
        }
    }
}
