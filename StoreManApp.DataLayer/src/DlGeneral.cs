using System;
using LORROLIO.Support.DataLayer;
using LORROLIO.Support.DataLayer.QueryManager;


namespace StoreManApp.DataLayer
{
    /// <summary>
    /// Contains methods for all kind of Update actions
    /// </summary>
    public class DlGeneral : DataObjectBaseForms
    {
        public DlGeneral()
        {
        }

        /// <summary>
        /// Not applicable here
        /// </summary>
        /// <returns>Always false</returns>
        public bool LoadById()
        {
            return false;
        }

        /// <summary>
        /// Checks if OST database is available
        /// </summary>
        /// <returns>True if database is available</returns>
        public bool IsOstDatabaseAvailable()
        {
            // Load configuration for this command and execute
            System.Data.SqlClient.SqlDataReader oDataReader = QueryManager.ExecuteReader(1517);
            try
            {
                if (oDataReader != null)
                {
                    if (oDataReader.Read())
                    {
                        // Returns True if Return Code = 0
                        int nResult = (int)(oDataReader["DbCode"]);
                        if (nResult == 0)
                            return true;
                        else
                            return false;
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
            finally
            {
                if (oDataReader != null)
                    oDataReader.Close();
                QueryManager.Dispose();
            }
        }

        /// <summary>
        /// retrieves the OESI Version into the oesini db
        /// </summary>
        /// <returns>the found oesi version ; empty string if not found</returns>
        public string GetOesiVersion()
        {
            string sResult = String.Empty;

            XQueryManager.XQueryStatement oSqlCommand;
            // Load configuration for this command
            oSqlCommand = QueryManager.GetStatement(1440);
            System.Data.SqlClient.SqlDataReader oDataReader;
            oDataReader = oSqlCommand.m_XQueryCommand.ExecuteReader();

            if (oDataReader.Read())
            {
                sResult = oDataReader["ParamValue"].ToString();
            }

            oDataReader.Close();
            QueryManager.Dispose();

            return sResult;
        }

        /// <summary>
        /// retrieves the Slix DB Version into the oesini db
        /// </summary>
        /// <returns>the found Slix DB version ; empty string if not found</returns>
        public string GetSlixDbVersion()
        {
            string sResult = String.Empty;

            System.Data.SqlClient.SqlDataReader oDataReader;
            // Load configuration for this command and execute
            oDataReader = QueryManager.ExecuteReader(1441);

            if (oDataReader.Read())
            {
                sResult = oDataReader["ParamValue"].ToString();
            }

            oDataReader.Close();
            QueryManager.Dispose();

            return sResult;
        }

        /// <summary>
        /// retrieves the DB Interface Version into the oesini db
        /// </summary>
        /// <returns>the found interface version ; empty string if not found ; "0.0" on a database error</returns>
        public string GetPosInterfaceVersion()
        {
            string sResult = String.Empty;

            System.Data.SqlClient.SqlDataReader oDataReader;
            // Load configuration for this command and execute
            try
            {
                oDataReader = QueryManager.ExecuteReader(1442);
            }
            catch (System.Data.SqlClient.SqlException)
            {
                sResult = "0.0";
                QueryManager.Dispose();
                return sResult;
            }

            if (oDataReader.Read())
            {
                sResult = oDataReader["ParamValue"].ToString();
            }

            oDataReader.Close();
            QueryManager.Dispose();

            return sResult;
        }
    }
}
