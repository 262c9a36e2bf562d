/*
 * Reads stock keeping unit data through prepared statements that are fetched by id from the query
 * manager. Results go into the object's own fields, a small result object, a string array, or a
 * DataSet with one named table. Each method gets the statement, adds typed parameters, and runs it
 * with a reader or a data adapter. It then closes the reader or disposes the adapter and calls
 * QueryManager.Dispose before each normal return. LoadById keys on the SkuId and LanguageId fields
 * and AliasesOfSku on SkuId. Four of the by-number DataSet lookups take the language from the
 * LanguageId property, so these must be set before the call.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using LORROLIO.Support.DataLayer;
using LORROLIO.Support.DataLayer.QueryManager;


namespace StoreManApp.DataLayer
{
    public class DlSku : DataObjectBaseForms
    {
        /// <summary>
        /// Ids start at -1 and texts at an empty string. LoadById writes these same values into the
        /// fields it reads when a column is NULL or no row matches.
        /// </summary>
        private int skuId;
        private int itemId;
        private string skuDesc;
        private int languageId;
        /// <summary>
        /// Only the constructor and their properties touch skuSerialId and unknownSkuId; no query
        /// in this class reads or fills them.
        /// </summary>
        private int skuSerialId;
        private int unknownSkuId;
        /// <summary>
        /// preferredSkuNumber has no setter and only LoadById fills it, so it stays empty until a
        /// row has been loaded.
        /// </summary>
        private string preferredSkuNumber;

        public DlSku()
        {
            skuId = -1;
            itemId = -1;
            skuDesc = "";
            languageId = -1;
            skuSerialId = -1;
            unknownSkuId = -1;
            preferredSkuNumber = "";
        }
        public int SkuId { get { return skuId; } set { skuId = value; } }
        public string SkuDesc { get { return skuDesc; } set { skuDesc = value; } }
        public int SkuSerialId { get { return skuSerialId; } set { skuSerialId = value; } }
        public int UnknownSkuId { get { return unknownSkuId; } set { unknownSkuId = value; } }
        public int ItemId { get { return itemId; } set { itemId = value; } }
        public int LanguageId { get { return languageId; } set { languageId = value; } }
        public string PreferredSkuNumber { get { return preferredSkuNumber; } }

        /// <summary>
        /// Uses its arguments, not the object's fields. Only the first row's NormalizedCharValue is
        /// taken, converted with ToString so that any column type yields text. No row or a NULL
        /// value gives an empty string.
        /// </summary>
        public string GetSkuCharValuesNormalized(int skuid, int languageid)
        {
            string retVal = string.Empty;
            XQueryManager.XQueryStatement dbStatement = QueryManager.GetStatement((int)enumQueries.SKU_CHAR_VALUES_FILL);

            SqlParameter param;

            param = dbStatement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@SkuId";
            param.SqlDbType = SqlDbType.Int;
            param.Value = skuid;
            dbStatement.m_XQueryCommand.Parameters.Add(param);

            param = dbStatement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@LanguageId";
            param.SqlDbType = SqlDbType.Int;
            param.Value = languageid;
            dbStatement.m_XQueryCommand.Parameters.Add(param);

            SqlDataReader rd = dbStatement.m_XQueryCommand.ExecuteReader();
            if (rd.Read())
            {
              if (rd.IsDBNull(rd.GetOrdinal("NormalizedCharValue")))
                  retVal = string.Empty;
              else
                  retVal = rd["NormalizedCharValue"].ToString();
            }
            // The reader is closed before QueryManager.Dispose, the same order every reader-based
            // method here follows on each return path.
            rd.Close();

            QueryManager.Dispose();

            return (retVal);
        }
        /// <summary>
        /// The SkuId and LanguageId fields must be set before the call, because they are the query
        /// parameters. A found row overwrites SkuId, ItemId, SkuDesc and PreferredSkuNumber, while
        /// LanguageId, SkuSerialId and UnknownSkuId keep their values. With no row those four
        /// fields are reset, SkuId to -1, and false is returned, so SkuId must be set again before
        /// a retry.
        /// </summary>
        public bool LoadById()
        {
            bool retVal = true;
            XQueryManager.XQueryStatement dbStatement = QueryManager.GetStatement((int)enumQueries.SKUBY_KEY_FILL);

            SqlParameter param;

            param = dbStatement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@SkuId";
            param.SqlDbType = SqlDbType.Int;
            param.Value = skuId;
            dbStatement.m_XQueryCommand.Parameters.Add(param);

            param = dbStatement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@LanguageId";
            param.SqlDbType = SqlDbType.Int;
            param.Value = languageId;
            dbStatement.m_XQueryCommand.Parameters.Add(param);

            SqlDataReader rd = dbStatement.m_XQueryCommand.ExecuteReader();
            if (rd.Read())
            {
                // A NULL column maps to -1 for ids and to an empty string for texts, never to
                // null, so callers test for those markers.
                if (rd.IsDBNull(rd.GetOrdinal("SkuId"))) skuId = -1; else skuId = (int)rd["SkuId"];
                if (rd.IsDBNull(rd.GetOrdinal("ItemId"))) itemId = -1; else itemId = (int)rd["ItemId"];
                if (rd.IsDBNull(rd.GetOrdinal("SkuDesc"))) skuDesc = ""; else skuDesc = (string)rd["SkuDesc"];
                if (rd.IsDBNull(rd.GetOrdinal("PreferredSkuNumber"))) preferredSkuNumber = ""; else preferredSkuNumber = (string)rd["PreferredSkuNumber"];
                retVal = true;
            }
            else
            {
                skuId = -1;
                itemId = -1;
                skuDesc = "";
                preferredSkuNumber = "";
                retVal = false;
            }
            rd.Close();
            QueryManager.Dispose();

            return (retVal);
        }
        public string GetDefaultSkuNumber(string SkuNumber)
        {
            //normally this is identical
            //but when a Part number for the same mdse number is activated
            //then the old part number should not be used anymore 
            //and that is the reason for this function
            string retVal = SkuNumber;
            XQueryManager.XQueryStatement dbStatement = QueryManager.GetStatement((int)enumQueries.SKU_DEFAULT_FILL);
            SqlDataAdapter _adapter = new SqlDataAdapter(dbStatement.m_XQueryCommand);

            SqlParameter param;

            param = dbStatement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@SkuNumber";
            param.SqlDbType = SqlDbType.VarChar;
            param.Value = SkuNumber;
            dbStatement.m_XQueryCommand.Parameters.Add(param);

            SqlDataReader rd = dbStatement.m_XQueryCommand.ExecuteReader();
            // If the first row has a non-NULL ReturnSkuNumber it replaces the input. With no row
            // or a NULL the caller gets back exactly the number it passed in.
            if (rd.Read())
            {
                if (!rd.IsDBNull(rd.GetOrdinal("ReturnSkuNumber")))
                    retVal = (string)rd["ReturnSkuNumber"];
            }

            rd.Close();

            QueryManager.Dispose();

            return (retVal);
        }
        /// <summary>
        /// The itemId and languageId arguments shadow the fields of the same names, so the object's
        /// state is neither read nor changed. The rows end up in a table named Sku inside a DataSet
        /// that is also named Sku.
        /// </summary>
        public DataSet DataSetGetSkuNumbersByItem(int itemId, int languageId)
        {
            XQueryManager.XQueryStatement dbStatement = QueryManager.GetStatement((int)enumQueries.SKU_BYITEMID_SEL_FILL);
            SqlDataAdapter _adapter = new SqlDataAdapter(dbStatement.m_XQueryCommand);

            SqlParameter param;

            param = dbStatement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@ItemId";
            param.SqlDbType = SqlDbType.Int;
            param.Value = itemId;
            dbStatement.m_XQueryCommand.Parameters.Add(param);

            param = dbStatement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@LanguageId";
            param.SqlDbType = SqlDbType.Int;
            param.Value = languageId;
            dbStatement.m_XQueryCommand.Parameters.Add(param);

            SqlCommandBuilder _builder = new SqlCommandBuilder(_adapter);

            DataSet _dataSet = new DataSet();
            _dataSet.DataSetName = "Sku";
            // Fill with a table name puts the first result set in a table of that name. Any
            // further result sets would be added as Sku1, Sku2 and so on.
            _adapter.Fill(_dataSet, "Sku");
            _adapter.Dispose();

            QueryManager.Dispose();

            return _dataSet;
        }

        /// <summary>
        /// Looks up by the SKU number text, sent as VarChar, rather than by id. No field of the
        /// object is read or written.
        /// </summary>
        public DataSet GetSkuInfo(string SkuNumber)
        {
            XQueryManager.XQueryStatement dbStatement = QueryManager.GetStatement((int)enumQueries.SKU_SKUNUMBER_INFO_SEL_FILL);
            SqlDataAdapter _adapter = new SqlDataAdapter(dbStatement.m_XQueryCommand);

            SqlParameter param;

            param = dbStatement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@SkuNumber";
            param.SqlDbType = SqlDbType.VarChar;
            param.Value = SkuNumber;
            dbStatement.m_XQueryCommand.Parameters.Add(param);

            SqlCommandBuilder _builder = new SqlCommandBuilder(_adapter);

            DataSet _dataSet = new DataSet();
            _dataSet.DataSetName = "Sku";
            _adapter.Fill(_dataSet, "Sku");
            _adapter.Dispose();

            QueryManager.Dispose();

            return _dataSet;
        }
    /// <summary>
    /// Returns -1, the class's marker for a missing id, when no row matches or the first row's
    /// SkuId is NULL. Rows after the first are ignored.
    /// </summary>
    public int GetSkuIdBySkuNumber(string SkuNumber)
        {
            int retVal = -1;
            XQueryManager.XQueryStatement dbStatement = QueryManager.GetStatement((int)enumQueries.SKU_SKUIDBYSKUNUMBER_SEL_FILL);
            SqlDataAdapter _adapter = new SqlDataAdapter(dbStatement.m_XQueryCommand);

            SqlParameter param;

            param = dbStatement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@SkuNumber";
            param.SqlDbType = SqlDbType.VarChar;
            param.Value = SkuNumber;
            dbStatement.m_XQueryCommand.Parameters.Add(param);

            SqlDataReader rd = dbStatement.m_XQueryCommand.ExecuteReader();
            if (rd.Read())
            {
                if (!rd.IsDBNull(rd.GetOrdinal("SkuId")))
                    retVal = (int)rd["SkuId"];
            }

            rd.Close();

            QueryManager.Dispose();

            return (retVal);
        }
        /// <summary>
        /// The language comes from the LanguageId property, not from an argument, so it must be set
        /// beforehand; left at its default the query receives -1.
        /// </summary>
        public DataSet GetShipmentDataBySkuNumber(string SkuNumber, int EntityId)
        {
            XQueryManager.XQueryStatement dbStatement = QueryManager.GetStatement((int)enumQueries.SKU_SKUNUMBER_SHIPMENT_FILL);
            SqlDataAdapter _adapter = new SqlDataAdapter(dbStatement.m_XQueryCommand);

            SqlParameter param;

            param = dbStatement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@SkuNumber";
            param.SqlDbType = SqlDbType.VarChar;
            param.Value = SkuNumber;
            dbStatement.m_XQueryCommand.Parameters.Add(param);

            param = dbStatement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@EntityId";
            param.SqlDbType = SqlDbType.Int;
            param.Value = EntityId;
            dbStatement.m_XQueryCommand.Parameters.Add(param);

            param = dbStatement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@LanguageId";
            param.SqlDbType = SqlDbType.Int;
            param.Value = this.LanguageId;
            dbStatement.m_XQueryCommand.Parameters.Add(param);

            SqlCommandBuilder _builder = new SqlCommandBuilder(_adapter);

            DataSet _dataSet = new DataSet();
            _dataSet.DataSetName = "Sku";
            _adapter.Fill(_dataSet, "Sku");
            _adapter.Dispose();

            QueryManager.Dispose();

            return _dataSet;
        }

        /// <summary>
        /// Takes the same three parameters as the shipment lookup, including the LanguageId
        /// property, which must be set first; only the statement differs.
        /// </summary>
        public DataSet GetTransferRequestDataBySkuNumber(string SkuNumber, int EntityId)
        {
            XQueryManager.XQueryStatement dbStatement = QueryManager.GetStatement((int)enumQueries.SKU_BYSKUNUMBER_USEDINTRANSFERREQUESTS_SEL_FILL);
            SqlDataAdapter _adapter = new SqlDataAdapter(dbStatement.m_XQueryCommand);

            SqlParameter param;

            param = dbStatement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@SkuNumber";
            param.SqlDbType = SqlDbType.VarChar;
            param.Value = SkuNumber;
            dbStatement.m_XQueryCommand.Parameters.Add(param);

            param = dbStatement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@EntityId";
            param.SqlDbType = SqlDbType.Int;
            param.Value = EntityId;
            dbStatement.m_XQueryCommand.Parameters.Add(param);

            param = dbStatement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@LanguageId";
            param.SqlDbType = SqlDbType.Int;
            param.Value = this.LanguageId;
            dbStatement.m_XQueryCommand.Parameters.Add(param);

            SqlCommandBuilder _builder = new SqlCommandBuilder(_adapter);

            DataSet _dataSet = new DataSet();
            _dataSet.DataSetName = "Sku";
            _adapter.Fill(_dataSet, "Sku");
            _adapter.Dispose();

            QueryManager.Dispose();

            return _dataSet;
        }

        /// <summary>
        /// Like the shipment and transfer request lookups, this sends the number, the entity id and
        /// the LanguageId property; only the statement it runs differs.
        /// </summary>
        public DataSet GetReceiptDataBySkuNumber(string SkuNumber, int EntityId)
        {
            XQueryManager.XQueryStatement dbStatement = QueryManager.GetStatement((int)enumQueries.SKU_SKUNUMBER_RECEIPT_FILL);
            SqlDataAdapter _adapter = new SqlDataAdapter(dbStatement.m_XQueryCommand);

            SqlParameter param;

            param = dbStatement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@SkuNumber";
            param.SqlDbType = SqlDbType.VarChar;
            param.Value = SkuNumber;
            dbStatement.m_XQueryCommand.Parameters.Add(param);

            param = dbStatement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@EntityId";
            param.SqlDbType = SqlDbType.Int;
            param.Value = EntityId;
            dbStatement.m_XQueryCommand.Parameters.Add(param);

            param = dbStatement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@LanguageId";
            param.SqlDbType = SqlDbType.Int;
            param.Value = this.LanguageId;
            dbStatement.m_XQueryCommand.Parameters.Add(param);

            SqlCommandBuilder _builder = new SqlCommandBuilder(_adapter);

            DataSet _dataSet = new DataSet();
            _dataSet.DataSetName = "Sku";
            _adapter.Fill(_dataSet, "Sku");
            _adapter.Dispose();

            QueryManager.Dispose();

            return _dataSet;
        }
        public DataSet ZoekSkusByDesc(string Zoekstr, int Topn, int pLanguageId)
        {
            XQueryManager.XQueryStatement dbStatement = QueryManager.GetStatement((int)enumQueries.SKU_BY_DESCRIPTION_SEL_FILL);
            SqlDataAdapter _adapter = new SqlDataAdapter(dbStatement.m_XQueryCommand);

            SqlParameter param;

            param = dbStatement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@Zoekstr";
            param.SqlDbType = SqlDbType.VarChar;
            param.Value = Zoekstr;
            dbStatement.m_XQueryCommand.Parameters.Add(param);

            param = dbStatement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@LanguageId";
            param.SqlDbType = SqlDbType.Int;
            param.Value = pLanguageId;
            dbStatement.m_XQueryCommand.Parameters.Add(param);

            param = dbStatement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@Max";
            param.SqlDbType = SqlDbType.Int;
            param.Value = Topn;
            dbStatement.m_XQueryCommand.Parameters.Add(param);

            SqlCommandBuilder _builder = new SqlCommandBuilder(_adapter);

            DataSet _dataSet = new DataSet();
            _dataSet.DataSetName = "Sku";
            _adapter.Fill(_dataSet, "Sku");
            _adapter.Dispose();

            QueryManager.Dispose();

            return _dataSet;
        }
        /// <summary>
        /// Takes the same parameters, and fills the same Sku table, as ZoekSkusByDesc; only the
        /// statement it runs differs.
        /// </summary>
        public DataSet ZoekSkusBySkuNumber(string Zoekstr, int Topn, int pLanguageId)
        {
            XQueryManager.XQueryStatement dbStatement = QueryManager.GetStatement((int)enumQueries.SKU_BY_SKUNUMBER_SEL_FILL);
            SqlDataAdapter _adapter = new SqlDataAdapter(dbStatement.m_XQueryCommand);

            SqlParameter param;

            param = dbStatement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@Zoekstr";
            param.SqlDbType = SqlDbType.VarChar;
            param.Value = Zoekstr;
            dbStatement.m_XQueryCommand.Parameters.Add(param);

            param = dbStatement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@LanguageId";
            param.SqlDbType = SqlDbType.Int;
            param.Value = pLanguageId;
            dbStatement.m_XQueryCommand.Parameters.Add(param);

            param = dbStatement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@Max";
            param.SqlDbType = SqlDbType.Int;
            param.Value = Topn;
            dbStatement.m_XQueryCommand.Parameters.Add(param);

            SqlCommandBuilder _builder = new SqlCommandBuilder(_adapter);

            DataSet _dataSet = new DataSet();
            _dataSet.DataSetName = "Sku";
            _adapter.Fill(_dataSet, "Sku");
            _adapter.Dispose();

            QueryManager.Dispose();

            return _dataSet;
        }
        /// <summary>
        /// Returns a six-element array from the first row. Indexes 0 to 2 hold BrandName, ModelName
        /// and MdseNumber, and indexes 3 to 5 hold BrandId, ModelId and MdseId as text. ToString
        /// turns a NULL column into an empty string rather than null. With no row the result is
        /// null, so callers must check for it before indexing.
        /// </summary>
        public string[] GetBrandModelMDSEofSkuById(int Id)
        {
            XQueryManager.XQueryStatement dbStatement = QueryManager.GetStatement((int)enumQueries.MDSE_BY_BASE_INFO_SEL_FILL);

            SqlParameter param;

            param = dbStatement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@SkuId";
            param.SqlDbType = SqlDbType.Int;
            param.Value = Id;
            dbStatement.m_XQueryCommand.Parameters.Add(param);

            SqlDataReader rd = dbStatement.m_XQueryCommand.ExecuteReader();
            if (rd.Read())
            {
                string[] retVal = new string[6];
                retVal[0] = rd["BrandName"].ToString();
                retVal[1] = rd["ModelName"].ToString();
                retVal[2] = rd["MdseNumber"].ToString();

                retVal[3] = rd["BrandId"].ToString();
                retVal[4] = rd["ModelId"].ToString();
                retVal[5] = rd["MdseId"].ToString();

                // Each branch returns directly, so each closes the reader and calls
                // QueryManager.Dispose itself.
                rd.Close();

                QueryManager.Dispose();

                return retVal;
            }
            else
            {
                rd.Close();

                QueryManager.Dispose();

                return null;
            }
        }

        /// <summary>
        /// All four search texts go in as VarChar together with pLanguageId. Unlike the other
        /// lookups, the table and DataSet are named Items, and callers must look the table up by
        /// that name.
        /// </summary>
        public DataSet ZoekItemsExt(string ZoekBrand, string ZoekModel, string ZoekMdseNumber, string ZoekMdseDesc, int pLanguageId)
        {
            XQueryManager.XQueryStatement dbStatement = QueryManager.GetStatement((int)enumQueries.SKU_BY_BRAND_MODEL_MDSENUMBER_MDSEDESC_SEL_FILL);
            SqlDataAdapter _adapter = new SqlDataAdapter(dbStatement.m_XQueryCommand);

            SqlParameter param;

            param = dbStatement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@ZoekBrand";
            param.SqlDbType = SqlDbType.VarChar;
            param.Value = ZoekBrand;
            dbStatement.m_XQueryCommand.Parameters.Add(param);

            param = dbStatement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@ZoekModel";
            param.SqlDbType = SqlDbType.VarChar;
            param.Value = ZoekModel;
            dbStatement.m_XQueryCommand.Parameters.Add(param);

            param = dbStatement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@ZoekMdseNumber";
            param.SqlDbType = SqlDbType.VarChar;
            param.Value = ZoekMdseNumber;
            dbStatement.m_XQueryCommand.Parameters.Add(param);

            param = dbStatement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@ZoekMdseDesc";
            param.SqlDbType = SqlDbType.VarChar;
            param.Value = ZoekMdseDesc;
            dbStatement.m_XQueryCommand.Parameters.Add(param);

            param = dbStatement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@LanguageId";
            param.SqlDbType = SqlDbType.Int;
            param.Value = pLanguageId;
            dbStatement.m_XQueryCommand.Parameters.Add(param);

            SqlCommandBuilder _builder = new SqlCommandBuilder(_adapter);

            DataSet _dataSet = new DataSet();
            _dataSet.DataSetName = "Items";
            _adapter.Fill(_dataSet, "Items");
            _adapter.Dispose();

            QueryManager.Dispose();

            return _dataSet;
        }
        /// <summary>
        /// Takes the id from the SkuId field, so it must be set first; the language is not sent.
        /// The table and DataSet are named SkuAlias.
        /// </summary>
        public DataSet AliasesOfSku()
        {
            XQueryManager.XQueryStatement dbStatement = QueryManager.GetStatement((int)enumQueries.SKU_AND_ALIASES_INFO_SEL_FILL);
            SqlDataAdapter _adapter = new SqlDataAdapter(dbStatement.m_XQueryCommand);

            SqlParameter param;

            param = dbStatement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@SkuId";
            param.SqlDbType = SqlDbType.Int;
            param.Value = skuId;
            dbStatement.m_XQueryCommand.Parameters.Add(param);

            SqlCommandBuilder _builder = new SqlCommandBuilder(_adapter);

            DataSet _dataSet = new DataSet();
            _dataSet.DataSetName = "SkuAlias";
            _adapter.Fill(_dataSet, "SkuAlias");
            _adapter.Dispose();

            QueryManager.Dispose();

            return _dataSet;
        }

        /// <summary>
        /// Uses its arguments, not the fields. It returns null when no row matches; otherwise it
        /// returns a new result object built from the first row, with fixed markers for NULL
        /// columns.
        /// </summary>
        public BoSkuDetailedInfo GetSkuDetailedInfo(int skuid, int storeid, int pLanguageId)
        {
            XQueryManager.XQueryStatement dbStatement = QueryManager.GetStatement((int)enumQueries.SKU_DETAILED_INFO_SEL_FILL);

            SqlParameter param;

            param = dbStatement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@SkuId";
            param.SqlDbType = SqlDbType.Int;
            param.Value = skuid;
            dbStatement.m_XQueryCommand.Parameters.Add(param);

            param = dbStatement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@StoreId";
            param.SqlDbType = SqlDbType.Int;
            param.Value = storeid;
            dbStatement.m_XQueryCommand.Parameters.Add(param);

            param = dbStatement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@LanguageId";
            param.SqlDbType = SqlDbType.Int;
            param.Value = pLanguageId;
            dbStatement.m_XQueryCommand.Parameters.Add(param);

            SqlDataReader rd = dbStatement.m_XQueryCommand.ExecuteReader();
            if (rd.Read())
            {
                BoSkuDetailedInfo res = new BoSkuDetailedInfo();
                // A NULL price becomes decimal.MaxValue, so a comparison treats a missing price as
                // higher than any real one. A NULL DiscountFrom becomes 1 January 1980 and NULL
                // amounts become 0.
                if (rd["SellingPrice"] is DBNull) res.SellingPrice = decimal.MaxValue; else res.SellingPrice = (Decimal)rd["SellingPrice"];
                if (rd["DiscountPrice"] is DBNull) res.DiscountPrice = decimal.MaxValue; else res.DiscountPrice = (Decimal)rd["DiscountPrice"];
                if (rd["DiscountFrom"] is DBNull) res.DiscountFrom = new DateTime(1980, 1, 1); else res.DiscountFrom = (DateTime)rd["DiscountFrom"];
                // The amounts are parsed from their text form, so the column value must print as a
                // plain integer such as 12.
                if (rd["InStockAmt"] is DBNull) res.InStockAmt = 0; else res.InStockAmt = int.Parse(rd["InStockAmt"].ToString());
                if (rd["OnOrderAmt"] is DBNull) res.OnOrderAmt = 0; else res.OnOrderAmt = int.Parse(rd["OnOrderAmt"].ToString());
                if (rd.IsDBNull(rd.GetOrdinal("SkuDesc"))) res.SkuDesc = ""; else res.SkuDesc = (string)rd["SkuDesc"];
                // IsTrackable is true only for the exact text T. Any other text, including a
                // lowercase t, and NULL all give false.
                if (rd.IsDBNull(rd.GetOrdinal("IsTrackable"))) res.IsTrackable = false; else res.IsTrackable = ((string)rd["IsTrackable"]) == "T";
                rd.Close();

                QueryManager.Dispose();

                return (res);
            }

            rd.Close();

            QueryManager.Dispose();

            return null;
        }

        /// <summary>
        /// Takes a store id and no language. The results go to a table and DataSet named SkuPrices.
        /// </summary>
        public DataSet GetPricesBySkuNumber(string SkuNumber, int StoreId)
        {
            XQueryManager.XQueryStatement dbStatement = QueryManager.GetStatement((int)enumQueries.SKU_BYSKUNUMBER_PRICES_SEL_FILL);
            SqlDataAdapter _adapter = new SqlDataAdapter(dbStatement.m_XQueryCommand);

            SqlParameter param;

            param = dbStatement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@SkuNumber";
            param.SqlDbType = SqlDbType.VarChar;
            param.Value = SkuNumber;
            dbStatement.m_XQueryCommand.Parameters.Add(param);

            param = dbStatement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@StoreId";
            param.SqlDbType = SqlDbType.Int;
            param.Value = StoreId;
            dbStatement.m_XQueryCommand.Parameters.Add(param);

            SqlCommandBuilder _builder = new SqlCommandBuilder(_adapter);

            DataSet _dataSet = new DataSet();
            _dataSet.DataSetName = "SkuPrices";
            _adapter.Fill(_dataSet, "SkuPrices");
            _adapter.Dispose();

            QueryManager.Dispose();

            return _dataSet;
        }
        /// <summary>
        /// Fills the same result type as GetSkuDetailedInfo, from a query keyed only by SKU id.
        /// NULL prices get the same decimal.MaxValue marker, HorzValue goes into HorzCharValue
        /// (empty when NULL), and with no row the method returns null.
        /// </summary>
        public BoSkuDetailedInfo GetSkuPriceWithHorzCharValue(int skuid)
        {
            XQueryManager.XQueryStatement dbStatement = QueryManager.GetStatement((int)enumQueries.SKU_PRICE_WITH_HORZ_CHARVALUE_SEL_FILL);

            SqlParameter param;

            param = dbStatement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@SkuId";
            param.SqlDbType = SqlDbType.Int;
            param.Value = skuid;
            dbStatement.m_XQueryCommand.Parameters.Add(param);

            SqlDataReader rd = dbStatement.m_XQueryCommand.ExecuteReader();
            if (rd.Read())
            {
                BoSkuDetailedInfo res = new BoSkuDetailedInfo();
                if (rd["SellingPrice"] is DBNull) res.SellingPrice = decimal.MaxValue; else res.SellingPrice = (Decimal)rd["SellingPrice"];
                if (rd["DiscountPrice"] is DBNull) res.DiscountPrice = decimal.MaxValue; else res.DiscountPrice = (Decimal)rd["DiscountPrice"];
                // These three are not read from the row. They get the values GetSkuDetailedInfo
                // uses for NULL columns, so a caller cannot tell them apart from data that is
                // really missing.
                res.DiscountFrom = new DateTime(1980, 1, 1);
                res.InStockAmt = 0;
                res.OnOrderAmt = 0;
                if (rd.IsDBNull(rd.GetOrdinal("SkuDesc"))) res.SkuDesc = ""; else res.SkuDesc = (string)rd["SkuDesc"];
                if (rd.IsDBNull(rd.GetOrdinal("HorzValue"))) res.HorzCharValue = ""; else res.HorzCharValue = (string)rd["HorzValue"];
                rd.Close();

                QueryManager.Dispose();

                return (res);
            }
            rd.Close();

            QueryManager.Dispose();

            return null;
        }
        /// <summary>
        /// As in the shipment, transfer request and receipt lookups, the language comes from the
        /// LanguageId property, which must be set before the call.
        /// </summary>
        public DataSet GetRentalDataBySkuNumber(string SkuNumber, int EntityId)
        {
            XQueryManager.XQueryStatement dbStatement = QueryManager.GetStatement((int)enumQueries.SKU_SKUNUMBER_RENTAL_FILL);
            SqlDataAdapter _adapter = new SqlDataAdapter(dbStatement.m_XQueryCommand);

            SqlParameter param;

            param = dbStatement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@SkuNumber";
            param.SqlDbType = SqlDbType.VarChar;
            param.Value = SkuNumber;
            dbStatement.m_XQueryCommand.Parameters.Add(param);

            param = dbStatement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@EntityId";
            param.SqlDbType = SqlDbType.Int;
            param.Value = EntityId;
            dbStatement.m_XQueryCommand.Parameters.Add(param);

            param = dbStatement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@LanguageId";
            param.SqlDbType = SqlDbType.Int;
            param.Value = this.LanguageId;
            dbStatement.m_XQueryCommand.Parameters.Add(param);

            SqlCommandBuilder _builder = new SqlCommandBuilder(_adapter);

            DataSet _dataSet = new DataSet();
            _dataSet.DataSetName = "Sku";
            _adapter.Fill(_dataSet, "Sku");
            _adapter.Dispose();

            QueryManager.Dispose();

            return _dataSet;
        }
    }
}
