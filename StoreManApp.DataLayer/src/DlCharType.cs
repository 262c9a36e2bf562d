/*
 * Loads one char type row by its id into three fields, and looks up a language-specific label
 * through an output parameter. Both methods fetch a numbered statement from the inherited
 * QueryManager, add SqlParameters to its command, execute it and then call QueryManager.Dispose.
 * LoadById reads its key from the object itself, so callers set CharTypeId before calling it.
 */
using System;
using LORROLIO.Support.DataLayer;
using LORROLIO.Support.DataLayer.QueryManager;

namespace StoreManApp.DataLayer
{
    /// <summary>
    /// CharType Data Layer
    /// </summary>
    public class DlCharType : DataObjectBaseForms
    {
        /// <summary>
        /// -1 means no id is loaded. LoadById writes -1 both when no row matches and when the
        /// CharTypeId column is NULL.
        /// </summary>
        private int nCharTypeId;
        private string sIsDeleted;
        private string sForItemLookup;

        public DlCharType()
        {
            nCharTypeId = -1;
            sIsDeleted = null;
            sForItemLookup = null;
        }

        public int CharTypeId
        {
            set { nCharTypeId = value; }
            get { return nCharTypeId; }
        }
        public string IsDeleted
        {
            set { sIsDeleted = value; }
            get { return sIsDeleted; }
        }
        public string ForItemLookup
        {
            set { sForItemLookup = value; }
            get { return sForItemLookup; }
        }


        /// <summary>
        /// Queries by the current CharTypeId and overwrites all three fields from the first row.
        /// When no row comes back it resets the fields to their constructor defaults and returns
        /// false. A row that is found returns true even if its CharTypeId column is NULL, which
        /// leaves the id at -1.
        /// </summary>
        public bool LoadById()
        {
            bool bResult = true;
            //load configuration for this command
            XQueryManager.XQueryStatement oSqlCommand = QueryManager.GetStatement(6725);
            //add parameter
            System.Data.SqlClient.SqlParameter oParamCharTypeId
                = oSqlCommand.m_XQueryCommand.CreateParameter();
            oParamCharTypeId.ParameterName = "@CharTypeId";
            oParamCharTypeId.SqlDbType = System.Data.SqlDbType.Int;
            oParamCharTypeId.Value = nCharTypeId;
            oSqlCommand.m_XQueryCommand.Parameters.Add(oParamCharTypeId);
            //execute
            System.Data.SqlClient.SqlDataReader oDataReader = oSqlCommand.m_XQueryCommand.ExecuteReader();
            if (oDataReader.Read())
            {
                //copy from data reader to class variables
                if (oDataReader.IsDBNull(oDataReader.GetOrdinal("CharTypeId")))
                {
                    nCharTypeId = -1;
                }
                else
                {
                    nCharTypeId = (int)(oDataReader["CharTypeId"]);
                }
                if (oDataReader.IsDBNull(oDataReader.GetOrdinal("IsDeleted")))
                {
                    sIsDeleted = null;
                }
                else
                {
                    sIsDeleted = (string)(oDataReader["IsDeleted"]);
                }
                if (oDataReader.IsDBNull(oDataReader.GetOrdinal("ForItemLookup")))
                {
                    sForItemLookup = null;
                }
                else
                {
                    sForItemLookup = (string)(oDataReader["ForItemLookup"]);
                }
                bResult = true;
            }
            else
            {
                nCharTypeId = -1;
                sIsDeleted = null;
                sForItemLookup = null;
                bResult = false;
            }

            oDataReader.Close();
            QueryManager.Dispose();

            return bResult;
        }

        public string GetForItemLookUpLabel(int pLanguageId)
        {
            string sResult="";
            //load configuration for this command
            XQueryManager.XQueryStatement oSqlCommand
                = QueryManager.GetStatement(1228);

            //add parameter
            System.Data.SqlClient.SqlParameter oParamLanguageId
                = oSqlCommand.m_XQueryCommand.CreateParameter();
            oParamLanguageId.ParameterName = "@LanguageId";
            oParamLanguageId.SqlDbType = System.Data.SqlDbType.Int;
            oParamLanguageId.Value = pLanguageId;
            oSqlCommand.m_XQueryCommand.Parameters.Add(oParamLanguageId);

            //add parameter
            System.Data.SqlClient.SqlParameter oParamCharTypeDesc
                = oSqlCommand.m_XQueryCommand.CreateParameter();
            oParamCharTypeDesc.ParameterName = "@CharTypeDesc";
            oParamCharTypeDesc.SqlDbType = System.Data.SqlDbType.VarChar;
            // This Size limits the output value to 40 characters.
            oParamCharTypeDesc.Size = 40;
            oParamCharTypeDesc.Direction= System.Data.ParameterDirection.Output ;
            oSqlCommand.m_XQueryCommand.Parameters.Add(oParamCharTypeDesc);


            //execute
            oSqlCommand.m_XQueryCommand.ExecuteNonQuery();

            if (oParamCharTypeDesc.Value is DBNull)
                sResult = "";
            else
                sResult = (string)oParamCharTypeDesc.Value;

            QueryManager.Dispose();

            return sResult;
        }


    }
}
