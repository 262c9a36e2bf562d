/*
 * Reads SKU image data. LoadById fills the item id, SKU id, image and deleted flag for the SKU in
 * SkuId. Three lookup methods return only the Image column, keyed by SKU id, by SKU serial id, or
 * by item id together with a char type and a char reference value. Every method takes a numbered
 * statement from the inherited QueryManager, binds Int parameters, reads the first row, then
 * closes the reader and calls QueryManager.Dispose. The image is handled as a string throughout.
 */
using LORROLIO.Support.DataLayer;
using LORROLIO.Support.DataLayer.QueryManager;

namespace StoreManApp.DataLayer
{
    /// <summary>
    /// SkuImage Data Layer
    /// </summary>
    public class DlSkuImage : DataObjectBaseForms
    {
        /// <summary>
        /// -1 means no item. It is set by the constructor, on a miss, or from a NULL ItemId column.
        /// </summary>
        private int nItemId;
        private int nSkuId;
        private string sImage;
        private string sIsDeleted;

        public DlSkuImage()
        {
            nItemId = -1;
            nSkuId = -1;
            sImage = null;
            sIsDeleted = null;
        }

        public int ItemId
        {
            set { nItemId = value; }
            get { return nItemId; }
        }
        public int SkuId
        {
            set { nSkuId = value; }
            get { return nSkuId; }
        }
        public string Image
        {
            set { sImage = value; }
            get { return sImage; }
        }
        public string IsDeleted
        {
            set { sIsDeleted = value; }
            get { return sIsDeleted; }
        }


        /// <summary>
        /// Uses the current SkuId as its key and overwrites all four fields from the first row.
        /// When no row matches it resets them to -1, -1, null and null and returns false. A row
        /// with a NULL SkuId still returns true but leaves SkuId at -1.
        /// </summary>
        public bool LoadById()
        {
            bool bResult = true;
            //load configuration for this command
            XQueryManager.XQueryStatement oSqlCommand = QueryManager.GetStatement(6707);
            //add parameter
            System.Data.SqlClient.SqlParameter oParamSkuId
                = oSqlCommand.m_XQueryCommand.CreateParameter();
            oParamSkuId.ParameterName = "@SkuId";
            oParamSkuId.SqlDbType = System.Data.SqlDbType.Int;
            oParamSkuId.Value = nSkuId;
            oSqlCommand.m_XQueryCommand.Parameters.Add(oParamSkuId);
            //execute
            System.Data.SqlClient.SqlDataReader oDataReader = oSqlCommand.m_XQueryCommand.ExecuteReader();
            if (oDataReader.Read())
            {
                //copy from data reader to class variables
                if (oDataReader.IsDBNull(oDataReader.GetOrdinal("ItemId")))
                {
                    nItemId = -1;
                }
                else
                {
                    nItemId = (int)(oDataReader["ItemId"]);
                }
                if (oDataReader.IsDBNull(oDataReader.GetOrdinal("SkuId")))
                {
                    nSkuId = -1;
                }
                else
                {
                    nSkuId = (int)(oDataReader["SkuId"]);
                }
                if (oDataReader.IsDBNull(oDataReader.GetOrdinal("Image")))
                {
                    sImage = null;
                }
                else
                {
                    sImage = (string)(oDataReader["Image"]);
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
                nItemId = -1;
                nSkuId = -1;
                sImage = null;
                sIsDeleted = null;
                bResult = false;
            }

            oDataReader.Close();
            QueryManager.Dispose();

            return bResult;
        }

        /// <summary>
        /// Returns the Image of the first row for the given SKU without touching this object's
        /// fields. The result tells three cases apart: an empty string when no row comes back, null
        /// when a row exists but its Image is NULL, and otherwise the stored value.
        /// </summary>
        public string LoadImageBySkuId(int SkuId)
        {
            string sResult="";
            //load configuration for this command
            XQueryManager.XQueryStatement oSqlCommand
                = QueryManager.GetStatement(1602);

            //add parameter
            System.Data.SqlClient.SqlParameter oParamSkuId
                = oSqlCommand.m_XQueryCommand.CreateParameter();
            oParamSkuId.ParameterName = "@SkuId";
            oParamSkuId.SqlDbType = System.Data.SqlDbType.Int;
            oParamSkuId.Value = SkuId;
            oSqlCommand.m_XQueryCommand.Parameters.Add(oParamSkuId);
            //execute
            System.Data.SqlClient.SqlDataReader oDataReader = oSqlCommand.m_XQueryCommand.ExecuteReader();
            if (oDataReader.Read())
            {
                //copy from data reader to result
                if (oDataReader.IsDBNull(oDataReader.GetOrdinal("Image")))
                {
                    sResult = null;
                }
                else
                {
                    sResult = (string)(oDataReader["Image"]);
                }
            }

            oDataReader.Close();
            QueryManager.Dispose();

            return sResult;
        }

        /// <summary>
        /// Follows the same pattern as LoadImageBySkuId, with a SKU serial id as the key: an empty
        /// string for no row and null for a NULL Image.
        /// </summary>
        public string LoadImageBySkuSerialId(int SkuSerialId)
        {
            string sResult="";
            //load configuration for this command
            XQueryManager.XQueryStatement oSqlCommand
                = QueryManager.GetStatement(1603);

            //add parameter
            System.Data.SqlClient.SqlParameter oParamSkuSerialId
                = oSqlCommand.m_XQueryCommand.CreateParameter();
            oParamSkuSerialId.ParameterName = "@SkuSerialId";
            oParamSkuSerialId.SqlDbType = System.Data.SqlDbType.Int;
            oParamSkuSerialId.Value = SkuSerialId;
            oSqlCommand.m_XQueryCommand.Parameters.Add(oParamSkuSerialId);
            //execute
            System.Data.SqlClient.SqlDataReader oDataReader = oSqlCommand.m_XQueryCommand.ExecuteReader();
            if (oDataReader.Read())
            {
                //copy from data reader to result
                if (oDataReader.IsDBNull(oDataReader.GetOrdinal("Image")))
                {
                    sResult = null;
                }
                else
                {
                    sResult = (string)(oDataReader["Image"]);
                }
            }

            oDataReader.Close();
            QueryManager.Dispose();

            return sResult;
        }

        /// <summary>
        /// The nItemId parameter hides the nItemId field, so the field is neither read nor changed
        /// here.
        /// </summary>
        public string LoadImageByItemId(int nItemId, int nCharTypeId, int nCharRefValueId)
        {
            string sResult="";
            //load configuration for this command
            XQueryManager.XQueryStatement oSqlCommand
                = QueryManager.GetStatement(1604);

            //add parameter
            System.Data.SqlClient.SqlParameter oParamItemId
                = oSqlCommand.m_XQueryCommand.CreateParameter();
            oParamItemId.ParameterName = "@ItemId";
            oParamItemId.SqlDbType = System.Data.SqlDbType.Int;
            oParamItemId.Value = nItemId;
            oSqlCommand.m_XQueryCommand.Parameters.Add(oParamItemId);
            // The oParamItemId variable is reused for three parameters. Each CreateParameter call
            // returns a new SqlParameter, so the command receives three distinct ones: @ItemId,
            // @CharTypeId and @CharRefValueId.
            oParamItemId
                = oSqlCommand.m_XQueryCommand.CreateParameter();
            oParamItemId.ParameterName = "@CharTypeId";
            oParamItemId.SqlDbType = System.Data.SqlDbType.Int;
            oParamItemId.Value = nCharTypeId;
            oSqlCommand.m_XQueryCommand.Parameters.Add(oParamItemId);
            oParamItemId
                = oSqlCommand.m_XQueryCommand.CreateParameter();
            oParamItemId.ParameterName = "@CharRefValueId";
            oParamItemId.SqlDbType = System.Data.SqlDbType.Int;
            oParamItemId.Value = nCharRefValueId;
            oSqlCommand.m_XQueryCommand.Parameters.Add(oParamItemId);
            //execute
            System.Data.SqlClient.SqlDataReader oDataReader = oSqlCommand.m_XQueryCommand.ExecuteReader();
            // The result follows the same rules as the other lookups: an empty string when no row
            // comes back, null when the Image column is NULL.
            if (oDataReader.Read())
            {
                //copy from data reader to result
                if (oDataReader.IsDBNull(oDataReader.GetOrdinal("Image")))
                {
                    sResult = null;
                }
                else
                {
                    sResult = (string)(oDataReader["Image"]);
                }
            }

            oDataReader.Close();
            QueryManager.Dispose();

            return sResult;
        }
    }
}
