/*
 * Reads status data. LoadById fills the id, system code and description for the current StatusId,
 * GetConditionStatusId finds the id for a system code, and GetStatusOfGroup returns the statuses
 * of a UI group in one language as a DataSet. Each method takes a numbered statement from the
 * inherited QueryManager, binds SqlParameters, runs it and calls QueryManager.Dispose. Only
 * GetStatusOfGroup does that disposal in a finally block. Both lookups write their result into
 * statusId, so one instance holds the outcome of whichever lookup ran last.
 */
using System;
using System.Data.SqlClient;
using LORROLIO.Support.DataLayer;
using LORROLIO.Support.DataLayer.QueryManager;

namespace StoreManApp.DataLayer
{
    /// <summary>
    /// Status Data Layer
    /// </summary>
    public class DlStatus : DataObjectBaseForms
    {
        /// <summary>
        /// -1 means no status. It is set by the constructor, by a miss, or by a NULL StatusId
        /// column in either lookup.
        /// </summary>
        private int statusId;
        private string statusSystemCode;
        private string statusDesc;

        public DlStatus()
        {
            statusId = -1;
            statusSystemCode = null;
            statusDesc = null;
        }

        /// <summary>
        /// Gets and sets StatusId
        /// </summary>
        public int StatusId
        {
            set { statusId = value; }
            get { return statusId; }
        }
        /// <summary>
        /// Gets and sets StatusSystemCode
        /// </summary>
		public string StatusSystemCode
        {
            set { statusSystemCode = value; }
            get { return statusSystemCode; }
        }
        /// <summary>
        /// Gets and sets StatusDesc
        /// </summary>
        public string StatusDesc
        {
            set { statusDesc = value; }
            get { return statusDesc; }
        }


        /// <summary>
        /// Load record by primary key and fill all members
        /// </summary>
        public bool LoadById()
        {
            bool lResult = true;
            // Load special SQL for selection
            XQueryManager.XQueryStatement oSqlCommand = QueryManager.GetStatement(6726);
            // Add parameter
            SqlParameter oParamStatusId = oSqlCommand.m_XQueryCommand.CreateParameter();
            oParamStatusId.ParameterName = "@StatusId";
            oParamStatusId.SqlDbType = System.Data.SqlDbType.Int;
            oParamStatusId.Value = statusId;
            oSqlCommand.m_XQueryCommand.Parameters.Add(oParamStatusId);
            // Execute
            SqlDataReader oDataReader = oSqlCommand.m_XQueryCommand.ExecuteReader();
            // Only the first row is read. A hit overwrites all three fields and returns true; a
            // miss resets them to -1, null and null and returns false.
            if (oDataReader.Read())
            {
                // Copy from data reader to properties
                if (oDataReader.IsDBNull(oDataReader.GetOrdinal("StatusId")))
                {
                    statusId = -1;
                }
                else
                {
                    statusId = (int)(oDataReader["StatusId"]);
                }
                if (oDataReader.IsDBNull(oDataReader.GetOrdinal("StatusSystemCode")))
                {
                    statusSystemCode = null;
                }
                else
                {
                    statusSystemCode = (String)(oDataReader["StatusSystemCode"]);
                }
                if (oDataReader.IsDBNull(oDataReader.GetOrdinal("StatusDesc")))
                {
                    statusDesc = null;
                }
                else
                {
                    statusDesc = (String)(oDataReader["StatusDesc"]);
                }

                lResult = true;
            }
            else
            {
                statusId = -1;
                statusSystemCode = null;
                statusDesc = null;
                lResult = false;
            }

            oDataReader.Close();
            QueryManager.Dispose();

            return lResult;
        }

        /// <summary>
        /// Load condition status id by StatuSystemCode
        /// </summary>
        /// <returns>Returns True if record is found</returns>
		public bool GetConditionStatusId(string StatusSystemCode)
        {
            // Default
            bool bResult = true;

            // Load special SQL for selection
            XQueryManager.XQueryStatement oSqlCommand = QueryManager.GetStatement(1220);
            // Add parameter
            SqlParameter oParamStatusSysCode = oSqlCommand.m_XQueryCommand.CreateParameter();
            oParamStatusSysCode.ParameterName = "@StatusSystemCode";
            oParamStatusSysCode.SqlDbType = System.Data.SqlDbType.VarChar;
            // The code is only passed to the query; the statusSystemCode field is not set from it.
            oParamStatusSysCode.Value = StatusSystemCode;
            oSqlCommand.m_XQueryCommand.Parameters.Add(oParamStatusSysCode);
            // Execute SQL to get only one record at most
            SqlDataReader oDataReader = oSqlCommand.m_XQueryCommand.ExecuteReader();
            // A hit changes only statusId and returns true, even when that column is NULL and the
            // id becomes -1. StatusSystemCode and StatusDesc keep their previous values in every
            // case.
            if (oDataReader.Read())
            {
                // Copy from data reader to properties
                if (oDataReader.IsDBNull(oDataReader.GetOrdinal("StatusId")))
                {
                    this.statusId = -1;
                }
                else
                {
                    this.statusId = (int)(oDataReader["StatusId"]);
                }
                bResult = true;
            }
            else
            {
                this.statusId = -1;
                bResult = false;
            }

            oDataReader.Close();
            QueryManager.Dispose();

            return bResult;
        }

        /// <summary>
        /// Get the statuses of a UI group
        /// </summary>
        /// <returns>DataSet containing all statuses of the specified group in the specified language</returns>
		public System.Data.DataSet GetStatusOfGroup(int LanguageId, string GroupCode, bool InclCorrected)
        {
            // Load configuration for this command
            XQueryManager.XQueryStatement oSqlCommand = QueryManager.GetStatement(1093);
            // Create data adapter
            System.Data.SqlClient.SqlDataAdapter oDataAdapter = new System.Data.SqlClient.SqlDataAdapter(oSqlCommand.m_XQueryCommand);
            // Add parameter
            SqlParameter oParamLanguageId = oSqlCommand.m_XQueryCommand.CreateParameter();
            oParamLanguageId.ParameterName = "@LanguageId";
            oParamLanguageId.SqlDbType = System.Data.SqlDbType.Int;
            oParamLanguageId.Value = LanguageId;
            oSqlCommand.m_XQueryCommand.Parameters.Add(oParamLanguageId);
            // Add parameter
            SqlParameter oParamGroupCode = oSqlCommand.m_XQueryCommand.CreateParameter();
            oParamGroupCode.ParameterName = "@UIGroupCode";
            oParamGroupCode.SqlDbType = System.Data.SqlDbType.VarChar;
            // GroupCode is sent unchanged; an empty string is not turned into DBNull the way the
            // DlModel search filters are.
            oParamGroupCode.Value = GroupCode;
            oSqlCommand.m_XQueryCommand.Parameters.Add(oParamGroupCode);
            // Add parameter
            SqlParameter oParamInclCorrected = oSqlCommand.m_XQueryCommand.CreateParameter();
            oParamInclCorrected.ParameterName = "@InclCorrected";
            oParamInclCorrected.SqlDbType = System.Data.SqlDbType.Char;
            // InclCorrected is sent to the statement as the char 'T' or 'F'.
            if (InclCorrected)
                    oParamInclCorrected.Value = 'T';
            else
                    oParamInclCorrected.Value = 'F';
            oSqlCommand.m_XQueryCommand.Parameters.Add(oParamInclCorrected);
            // Execute
            System.Data.SqlClient.SqlCommandBuilder oSqlBuilder = new System.Data.SqlClient.SqlCommandBuilder(oDataAdapter);

            System.Data.DataSet oDataSet = new System.Data.DataSet();
            oDataSet.DataSetName = "Status";
            try
            {
                // The rows go into a table named Status within a DataSet of the same name. The
                // finally block disposes the adapter and the query manager even if Fill throws.
                oDataAdapter.Fill(oDataSet, "Status");
            }
            finally
            {
                oDataAdapter.Dispose();
                QueryManager.Dispose();
            }
            // Return
            return oDataSet;
        }

    }
}
