/*
 * Holds one item (id, code, merchandise id, model id, trackable and deleted flags) and runs item
 * queries through prepared statements from QueryManager. LoadById fills the fields from the first
 * row found for ItemId and reports whether one exists. The search methods take all their criteria
 * as arguments, bind them as SQL parameters and return a new DataSet named ItemSel with a table
 * ItemSel. They leave the object's fields unchanged. ExistTrackables reads a count from an output
 * parameter instead of a result row. On the normal path every method calls QueryManager.Dispose
 * before returning.
 */
#region Using directives
using System;
using System.Data;
using System.Data.SqlClient;

using LORROLIO.Support.DataLayer;
using LORROLIO.Support.DataLayer.QueryManager;
#endregion

namespace StoreManApp.DataLayer
{
	#region DlItem

    /// <summary>
    /// Represents entity item.
    /// </summary>
	public class DlItem : DataObjectBaseForms
	{
		#region Fields
        /// <summary>
        /// Key for LoadById; -1 marks that no item is loaded.
        /// </summary>
        private int nItemId;
        private int nMdseId;
        private int nModelId;
        /// <summary>
        /// Raw string from the IsTrackable column. It is null when the column is NULL or no row was
        /// found.
        /// </summary>
        private string sIsTrackable;
        private string sIsDeleted;
        /// <summary>
        /// LoadById turns a NULL item code into an empty string, unlike the other text fields, but
        /// a miss sets it to null.
        /// </summary>
        private string sItemCode;
		#endregion

		#region Constructor

        /// <summary>
        /// Creates a new instance of the <see cref="DlItem"/> class.
        /// </summary>
		public DlItem()
		{
            nItemId = -1;
            nMdseId = -1;
            nModelId = -1;
            sIsTrackable = null;
            sIsDeleted = null;
            sItemCode = null;
		}
		#endregion
		#region Properties

        public string ItemCode { get { return sItemCode; } set { sItemCode = value; } }
        public int ItemId { get { return nItemId; } set { nItemId = value; } }
        public int MdseId { get { return nMdseId; } set { nMdseId = value; } }
        public int ModelId { get { return nModelId; } set { nModelId = value; } }
        public string IsTrackable { get { return sIsTrackable; } set { sIsTrackable = value; } }
        public string IsDeleted { get { return sIsDeleted; } set { sIsDeleted = value; } }

#endregion

        /// <summary>
        /// Looks up the item whose id is ItemId, which must be set first, and copies the first row
        /// into all six fields. If no row comes back it returns false and resets every field to -1
        /// or null.
        /// </summary>
        public bool LoadById()
        {
            bool result;

            result = true;
            XQueryManager.XQueryStatement oCmd = QueryManager.GetStatement(1137);
            SqlParameter oParam;

            oParam = oCmd.m_XQueryCommand.CreateParameter();
            oParam.ParameterName = "@ItemId";
            oParam.SqlDbType = SqlDbType.Int;
            oParam.Value = nItemId;
            oCmd.m_XQueryCommand.Parameters.Add(oParam);
            SqlDataReader oReader;

            oReader = oCmd.m_XQueryCommand.ExecuteReader();

            if (oReader.Read())
            {
                if (oReader.IsDBNull(oReader.GetOrdinal("ItemId")))
                {
                    nItemId = -1;
                }
                else
                {
                    nItemId = (int)oReader["ItemId"];
                }

                // ItemCode is read with ToString rather than a cast, so a column of any type
                // loads. A NULL gives string.Empty.
                if (oReader.IsDBNull(oReader.GetOrdinal("ItemCode")))
                {
                    sItemCode = string.Empty;
                }
                else
                {
                    sItemCode = oReader["ItemCode"].ToString();
                }

                if (oReader.IsDBNull(oReader.GetOrdinal("MdseId")))
                {
                    nMdseId = -1;
                }
                else
                {
                    nMdseId = (int)oReader["MdseId"];
                }

                if (oReader.IsDBNull(oReader.GetOrdinal("ModelId")))
                {
                    nModelId = -1;
                }
                else
                {
                    nModelId = (int)oReader["ModelId"];
                }

                // The flag columns are cast straight to string, so they must come back as
                // character data or the cast throws InvalidCastException.
                if (oReader.IsDBNull(oReader.GetOrdinal("IsTrackable")))
                {
                    sIsTrackable = null;
                }
                else
                {
                    sIsTrackable = (string)oReader["IsTrackable"];
                }

                if (oReader.IsDBNull(oReader.GetOrdinal("IsDeleted")))
                {
                    sIsDeleted = null;
                }
                else
                {
                    sIsDeleted = (string)oReader["IsDeleted"];
                }


                result = true;
            }
            else
            {
                nItemId = -1;
                nMdseId = -1;
                nModelId = -1;
                sIsTrackable = null;
                sIsDeleted = null;
                sItemCode = null;
                result = false;
            }

            oReader.Close();

            QueryManager.Dispose();

            return result;
        }

        /// <summary>
        /// Loads the items that match the given brand, model, merchandise and parameter criteria.
        /// </summary>
        /// <returns>a data set with the table "ItemSel"</returns>
        public DataSet LoadByCriteria(int BrandId, int ModelId, int MdseId, string ParamList, string ParamValue, int nLanguageId)
        {
            nItemId = this.ItemId;

            // Sends the brand, model and merchandise ids, the two parameter strings exactly as
            // given (no DBNull mapping) and the language id. The matches come back in a new
            // ItemSel DataSet, and none of the object's fields serve as input.
            XQueryManager.XQueryStatement oCmd =
                QueryManager.GetStatement(1136);

            SqlParameter oParam;

            oParam = oCmd.m_XQueryCommand.CreateParameter();
            oParam.ParameterName = "@BrandId";
            oParam.SqlDbType = SqlDbType.Int;
            oParam.Value = BrandId;
            oCmd.m_XQueryCommand.Parameters.Add(oParam);

            oParam = oCmd.m_XQueryCommand.CreateParameter();
            oParam.ParameterName = "@ModelId";
            oParam.SqlDbType = SqlDbType.Int;
            oParam.Value = ModelId;
            oCmd.m_XQueryCommand.Parameters.Add(oParam);

            oParam = oCmd.m_XQueryCommand.CreateParameter();
            oParam.ParameterName = "@MdseId";
            oParam.SqlDbType = SqlDbType.Int;
            oParam.Value = MdseId;
            oCmd.m_XQueryCommand.Parameters.Add(oParam);

            oParam = oCmd.m_XQueryCommand.CreateParameter();
            oParam.ParameterName = "@ParamList";
            oParam.SqlDbType = SqlDbType.VarChar;
            oParam.Value = ParamList;
            oCmd.m_XQueryCommand.Parameters.Add(oParam);

            oParam = oCmd.m_XQueryCommand.CreateParameter();
            oParam.ParameterName = "@ParamValue";
            oParam.SqlDbType = SqlDbType.VarChar;
            oParam.Value = ParamValue;
            oCmd.m_XQueryCommand.Parameters.Add(oParam);

            oParam = oCmd.m_XQueryCommand.CreateParameter();
            oParam.ParameterName = "@LanguageId";
            oParam.SqlDbType = SqlDbType.VarChar;
            oParam.Value = nLanguageId;
            oCmd.m_XQueryCommand.Parameters.Add(oParam);


            SqlDataAdapter    da;
            SqlCommandBuilder cb;
            DataSet           ds;

            // The adapter wraps the same prepared command; Fill runs it and adds the table ItemSel
            // to the new DataSet.
            da = new SqlDataAdapter(oCmd.m_XQueryCommand);
            cb = new SqlCommandBuilder(da);

            // Create a DataSet.
            ds = new DataSet();
            ds.DataSetName = "ItemSel";
            // Fill the DataSet.
            da.Fill(ds, "ItemSel");
            // The adapter is disposed once Fill has copied the rows, since the returned DataSet no
            // longer needs it.
            da.Dispose();

            QueryManager.Dispose();

            return ds;
        }


        public DataSet LoadBySkuDescriptionPart(string sDescrPart, int nLanguageId)
        {
            XQueryManager.XQueryStatement oCmd =
                QueryManager.GetStatement(1500);

            SqlParameter oParam;

            oParam = oCmd.m_XQueryCommand.CreateParameter();
            oParam.ParameterName = "@LanguageId";
            oParam.SqlDbType = SqlDbType.Int;
            oParam.Value = nLanguageId;
            oCmd.m_XQueryCommand.Parameters.Add(oParam);


            oParam = oCmd.m_XQueryCommand.CreateParameter();
            oParam.ParameterName = "@ZoekStr";
            oParam.SqlDbType = SqlDbType.VarChar;
            // Only an exactly empty fragment becomes DBNull. For example "" is sent as NULL, while
            // " " is sent unchanged as a one-space string.
            if (sDescrPart == string.Empty)
                oParam.Value = System.DBNull.Value;
            else
                oParam.Value = sDescrPart;

            oCmd.m_XQueryCommand.Parameters.Add(oParam);

            SqlDataAdapter    da;
            SqlCommandBuilder cb;
            DataSet           ds;


            da = new SqlDataAdapter(oCmd.m_XQueryCommand);
            cb = new SqlCommandBuilder(da);

            // Create a DataSet.
            ds = new DataSet();
            ds.DataSetName = "ItemSel";
            // Fill the DataSet.
            da.Fill(ds, "ItemSel");

            da.Dispose();

            QueryManager.Dispose();

            return ds;
        }

        public DataSet LoadBySkuNumberPart(string sSkuNumberPart, int nLanguageId)
        {

            XQueryManager.XQueryStatement oCmd =
                QueryManager.GetStatement(1199);

            SqlParameter oParam;

            oParam = oCmd.m_XQueryCommand.CreateParameter();
            oParam.ParameterName = "@LanguageId";
            oParam.SqlDbType = SqlDbType.Int;
            oParam.Value = nLanguageId;
            oCmd.m_XQueryCommand.Parameters.Add(oParam);

            oParam = oCmd.m_XQueryCommand.CreateParameter();
            oParam.ParameterName = "@ZoekStr";
            oParam.SqlDbType = SqlDbType.VarChar;
            if (sSkuNumberPart == string.Empty)
                oParam.Value = System.DBNull.Value;
            else
                oParam.Value = sSkuNumberPart;

            oCmd.m_XQueryCommand.Parameters.Add(oParam);

            SqlDataAdapter    da;
            SqlCommandBuilder cb;
            DataSet           ds;

            da = new SqlDataAdapter(oCmd.m_XQueryCommand);
            cb = new SqlCommandBuilder(da);
            
            // Create a DataSet.
            ds = new DataSet();
            ds.DataSetName = "ItemSel";
            // Fill the DataSet.
            da.Fill(ds, "ItemSel");

            da.Dispose();

            QueryManager.Dispose();

            return ds;
        }


        /// <summary>
        /// Loads the items that match the given brand, model, merchandise number and characteristic.
        /// Empty texts are passed to the query as null.
        /// </summary>
        /// <returns>a data set with the table "ItemSel"</returns>
        public DataSet LoadByCriteria(string sBrand, string sModel, 
                                      string sMDSENumber,
                                      string sCharValue, int nCharTypeId,
                                      int nLanguageId)
        {
            // Each text criterion is bound as VarChar and becomes DBNull when exactly empty. For
            // example, an empty brand with model "X" sends NULL for @brandname and "X" for
            // @modelname. The characteristic type id and language id are always sent as integers.
            XQueryManager.XQueryStatement oCmd =
                QueryManager.GetStatement(1149);

            SqlParameter oParam;
            oParam = oCmd.m_XQueryCommand.CreateParameter();
            oParam.ParameterName = "@brandname";
            oParam.SqlDbType = SqlDbType.VarChar;
            if (sBrand == string.Empty)
                oParam.Value = System.DBNull.Value;
            else
                oParam.Value = sBrand;
            oCmd.m_XQueryCommand.Parameters.Add(oParam);

            oParam = oCmd.m_XQueryCommand.CreateParameter();
            oParam.ParameterName = "@modelname";
            oParam.SqlDbType = SqlDbType.VarChar;
            if (sModel == string.Empty)
                oParam.Value = System.DBNull.Value;
            else
                oParam.Value = sModel;
            oCmd.m_XQueryCommand.Parameters.Add(oParam);
            
            oParam = oCmd.m_XQueryCommand.CreateParameter();
            oParam.ParameterName = "@mdsenumber";
            oParam.SqlDbType = SqlDbType.VarChar;
            if (sMDSENumber == string.Empty)
                oParam.Value = System.DBNull.Value;
            else
                oParam.Value = sMDSENumber;
            oCmd.m_XQueryCommand.Parameters.Add(oParam);
            
            oParam = oCmd.m_XQueryCommand.CreateParameter();
            oParam.ParameterName = "@charvalue";
            oParam.SqlDbType = SqlDbType.VarChar;
            if (sCharValue == string.Empty)
                oParam.Value = System.DBNull.Value;
            else
                oParam.Value = sCharValue;
            oCmd.m_XQueryCommand.Parameters.Add(oParam);

            oParam = oCmd.m_XQueryCommand.CreateParameter();
            oParam.ParameterName = "@chartypeid";
            oParam.SqlDbType     = SqlDbType.Int;
            oParam.Value = nCharTypeId;
            oCmd.m_XQueryCommand.Parameters.Add(oParam);

            oParam = oCmd.m_XQueryCommand.CreateParameter();
            oParam.ParameterName = "@LanguageId";
            oParam.SqlDbType = SqlDbType.Int;
            oParam.Value = nLanguageId;
            oCmd.m_XQueryCommand.Parameters.Add(oParam);

            SqlDataAdapter    da;
            SqlCommandBuilder cb;
            DataSet           ds;


            da = new SqlDataAdapter(oCmd.m_XQueryCommand);
            cb = new SqlCommandBuilder(da);

            // Create a DataSet.
            ds = new DataSet();
            ds.DataSetName = "ItemSel";
            // Fill the DataSet.
            da.Fill(ds, "ItemSel");

            da.Dispose();

            QueryManager.Dispose();

            return ds;
        }

    public bool ExistTrackables()
    {
        XQueryManager.XQueryStatement oCmd =
            QueryManager.GetStatement(1047);

        SqlParameter oParam;
        // El parametro de salida
        oParam = oCmd.m_XQueryCommand.CreateParameter();
        oParam.ParameterName = "@Count";
        oParam.SqlDbType = SqlDbType.Int;
        // Declared as Output, so the statement writes the count back into oParam.Value rather than
        // into a result column.
        oParam.Direction = ParameterDirection.Output;
        oCmd.m_XQueryCommand.Parameters.Add(oParam);


        SqlDataReader oReader;

        oReader = oCmd.m_XQueryCommand.ExecuteReader();

        // This single Read only advances the reader; the result comes from the output parameter,
        // not from a column.
        oReader.Read();

        // In ADO.NET the output parameters of a command run through a data reader are filled in
        // only after the reader is closed, so the value is read after Close.
        oReader.Close();

        QueryManager.Dispose();

        // The value is turned into text and parsed. If it were DBNull, the empty text would make
        // int.Parse throw a FormatException.
        int nItemId = int.Parse(oParam.Value.ToString());

        if (nItemId > 0)
        {
            return true;
        }
        else
        {
            return false;
        
        }

    }

    }

	#endregion

}
