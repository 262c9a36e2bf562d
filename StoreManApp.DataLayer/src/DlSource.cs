/*
 * Reads source records, either by SourceId into all three fields or by system code to find the
 * matching id. Both methods take a numbered statement from the inherited QueryManager, add one
 * parameter, read the first row, then close the reader and call QueryManager.Dispose.
 * GetSourceIdBySystemCode also leaves its result in the object's SourceId and SourceSystemCode
 * fields.
 */
using LORROLIO.Support.DataLayer;
using LORROLIO.Support.DataLayer.QueryManager;

namespace StoreManApp.DataLayer
{
    /// <summary>
    /// Source Data Layer
    /// </summary>
    public class DlSource : DataObjectBaseForms
    {
        private int nSourceId;
        private string sSourceSystemCode;
        private string sIsDeleted;

        public DlSource()
        {
            nSourceId = -1;
            sSourceSystemCode = null;
            sIsDeleted = null;
        }

        public int SourceId
        {
            set { nSourceId = value; }
            get { return nSourceId; }
        }
        public string SourceSystemCode
        {
            set { sSourceSystemCode = value; }
            get { return sSourceSystemCode; }
        }
        public string IsDeleted
        {
            set { sIsDeleted = value; }
            get { return sIsDeleted; }
        }


        /// <summary>
        /// Keyed by the current SourceId. A hit overwrites all three fields and returns true; a
        /// miss resets them to -1, null and null and returns false.
        /// </summary>
        public bool LoadById()
        {
            bool bResult = true;
            //load configuration for this command
            XQueryManager.XQueryStatement oSqlCommand = QueryManager.GetStatement(6702);
            //add parameter
            System.Data.SqlClient.SqlParameter oParamSourceId
                = oSqlCommand.m_XQueryCommand.CreateParameter();
            oParamSourceId.ParameterName = "@SourceId";
            oParamSourceId.SqlDbType = System.Data.SqlDbType.Int;
            oParamSourceId.Value = nSourceId;
            oSqlCommand.m_XQueryCommand.Parameters.Add(oParamSourceId);
            //execute
            System.Data.SqlClient.SqlDataReader oDataReader = oSqlCommand.m_XQueryCommand.ExecuteReader();
            if (oDataReader.Read())
            {
                //copy from data reader to class variables
                if (oDataReader.IsDBNull(oDataReader.GetOrdinal("SourceId")))
                {
                    nSourceId = -1;
                }
                else
                {
                    nSourceId = (int)(oDataReader["SourceId"]);
                }
                if (oDataReader.IsDBNull(oDataReader.GetOrdinal("SourceSystemCode")))
                {
                    sSourceSystemCode = null;
                }
                else
                {
                    sSourceSystemCode = (string)(oDataReader["SourceSystemCode"]);
                }
                if (oDataReader.IsDBNull(oDataReader.GetOrdinal("IsDeleted")))
                {
                    sIsDeleted = null;
                }
                else
                {
                    sIsDeleted = (string)(oDataReader["IsDeleted"]);
                }
                bResult = true;
            }
            else
            {
                nSourceId = -1;
                sSourceSystemCode = null;
                sIsDeleted = null;
                bResult = false;
            }

            oDataReader.Close();
            QueryManager.Dispose();

            return bResult;
        }

        /// <summary>
        /// Stores the code in the object, looks up the first matching row and returns its SourceId,
        /// or -1 when no row matches or the column is NULL. On a hit only the id changes and
        /// IsDeleted keeps its old value. On a miss, the code just stored and IsDeleted are both
        /// cleared to null; for example, a code with no row returns -1 and leaves SourceSystemCode
        /// null.
        /// </summary>
        public int GetSourceIdBySystemCode(string SourceSystemCode)
        {
            sSourceSystemCode = SourceSystemCode;
            //load configuration for this command
            XQueryManager.XQueryStatement oSqlCommand
                = QueryManager.GetStatement(1261);

            //add parameter
            System.Data.SqlClient.SqlParameter oParamSourceId
                = oSqlCommand.m_XQueryCommand.CreateParameter();
            oParamSourceId.ParameterName = "@SourceSystemCode";
            oParamSourceId.SqlDbType = System.Data.SqlDbType.VarChar;
            oParamSourceId.Value = SourceSystemCode;
            oSqlCommand.m_XQueryCommand.Parameters.Add(oParamSourceId);
            //execute
            System.Data.SqlClient.SqlDataReader oDataReader = oSqlCommand.m_XQueryCommand.ExecuteReader();
            try
            {
            if (oDataReader.Read())
            {
                //copy from data reader to class variables
                if (oDataReader.IsDBNull(oDataReader.GetOrdinal("SourceId")))
                {
                    nSourceId = -1;
                }
                else
                {
                    nSourceId = (int)(oDataReader["SourceId"]);
                }
            }
            else
            {
                nSourceId = -1;
                sSourceSystemCode = null;
                sIsDeleted = null;
            }

            }
            finally
            {
            // The finally block releases the reader and the query manager even if the int cast
            // throws.
            oDataReader.Close();
            QueryManager.Dispose();
            }

            return nSourceId;
        }
    }
}
