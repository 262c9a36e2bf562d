/*
 * Loads one stock row (storage depot, SKU, in-stock amount and a deleted flag) into private fields
 * by its id, and runs item-keyed queries that return DataSets. Every method gets a prepared
 * statement from QueryManager by a numeric id and adds named SqlParameters to its command. It then
 * runs the command through a SqlDataReader or a SqlDataAdapter fill, and calls
 * QueryManager.Dispose before returning. The integer fields use -1 and the flag uses null to mean
 * no value, both on construction and after a lookup that finds nothing. The single-argument
 * getters differ only in the statement id they pass to GetQueryDataSetParmItem.
 */
using System.Data;
using System.Data.SqlClient;
using LORROLIO.Support.DataLayer;
using static LORROLIO.Support.DataLayer.QueryManager.XQueryManager;

namespace StoreManApp.DataLayer
{
	/// <summary>
	/// Summary description for DlSkuInStock.
	/// </summary>
	public class DlSkuInStock : LORROLIO.Support.DataLayer.DataObjectBaseForms
	{
		//*************************************************************************
		// Property variables
		//*************************************************************************
		private int     nSkuInStockId;
		private int     nStorageDepotId;
		private int     nSkuId;
		private int     nInStockAmt;
		/// <summary>
		/// The deleted flag is kept as the raw string from the IsDeleted column, and is null when
		/// the column is DB null or no row was found.
		/// </summary>
		private string	sIsDeleted;

		//*************************************************************************
		//	Construct a new empty DlSkuInStock object.
		//*************************************************************************
		public DlSkuInStock() : base()
		{
			// These are the no-value sentinels, and LoadById writes the same values when it finds
			// no row, so a fresh object and a failed load look alike.
			nSkuInStockId     = -1;
			nStorageDepotId   = -1;
			nSkuId            = -1;
			nInStockAmt       = -1;
			sIsDeleted        = null;
		}

		/// <summary>
		/// SkuInStockId is both the input key for LoadById and, after a successful load, the id
		/// read back from the row.
		/// </summary>
		public int SkuInStockId
		{
			get{return nSkuInStockId;}
			set{nSkuInStockId=value;}
		}
		public int StorageDepotId
		{
			get{return nStorageDepotId;}
			set{nStorageDepotId=value;}
		}

		public int SkuId
		{
			get{return nSkuId;}
			set{nSkuId=value;}
		}

		public int InStockAmt
		{
			get{return nInStockAmt;}
			set{nInStockAmt=value;}
		}
		public string IsDeleted
		{
			get{return sIsDeleted;}
			set{sIsDeleted=value;}
		}
		//*************************************************************************
		//	Method for loading an object with data using SqlDataReader and
		//	nSkuInStockId as search parameter.
		//*************************************************************************
		public bool LoadById()
		{
			// The initial true is overwritten on both branches, so the result depends only on
			// whether Read found a row.
			bool success = true;
			
			// Get the query def.
			XQueryStatement queryDef = QueryManager.GetStatement(6728);
			
			SqlParameter param;
			// Add all column for the table OST_SkuInStock to the statement where clause
			param = queryDef.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@SkuInStockId";
			param.SqlDbType = SqlDbType.Int;
		    // The key comes from the field, so SkuInStockId must be set before the call; a fresh
		    // object sends -1.
		    param.Value = nSkuInStockId;
			queryDef.m_XQueryCommand.Parameters.Add( param );
			
			SqlDataReader dataReader = queryDef.m_XQueryCommand.ExecuteReader();
			
			// Only the first row is read and any further rows are ignored. Each column is checked
			// with IsDBNull first because casting DBNull to int or string throws
			// InvalidCastException.
			if (dataReader.Read()) 
			{
				// Get the value from the datareader, set condition first
				if (dataReader.IsDBNull(dataReader.GetOrdinal("SkuInStockId"))) nSkuInStockId = -1;
				else nSkuInStockId = (int) dataReader["SkuInStockId"];
                
				// Get the value from the datareader, set condition first
				if (dataReader.IsDBNull(dataReader.GetOrdinal("StorageDepotId"))) nStorageDepotId = -1;
				else nStorageDepotId = (int) dataReader["StorageDepotId"];
                
				// Get the value from the datareader, set condition first
				if (dataReader.IsDBNull(dataReader.GetOrdinal("SkuId"))) nSkuId = -1;
				else nSkuId = (int) dataReader["SkuId"];
                
				// Get the value from the datareader, set condition first
				if (dataReader.IsDBNull(dataReader.GetOrdinal("InStockAmt"))) nInStockAmt = -1;
				else nInStockAmt = (int) dataReader["InStockAmt"];
                
				// Get the value from the datareader, set condition first
				if (dataReader.IsDBNull(dataReader.GetOrdinal("IsDeleted"))) sIsDeleted = null;
				else sIsDeleted = (string) dataReader["IsDeleted"];

				success = true;
			} 
			else 
			{
				// Data row not found, set all values to default value.
				nSkuInStockId     = -1;
				nStorageDepotId   = -1;
				nSkuId            = -1;
				nInStockAmt       = -1;
				sIsDeleted        = null;

				// For example, a lookup for id 42 with no match returns false and leaves
				// SkuInStockId at -1, not 42.
				success = false;
			}
			
			// The reader is closed before QueryManager.Dispose is called, the same order every
			// method here follows.
			dataReader.Close();
			QueryManager.Dispose();
			
			return success;
		}

        public DataSet GetQueryDataSetParmItem(int nItemId, int nQueryId)
        {
            // Get the query def.
            XQueryStatement queryDef = QueryManager.GetStatement(nQueryId);

            SqlParameter param;

            param = queryDef.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@ItemId";
            param.SqlDbType = SqlDbType.Int;
            param.Value = nItemId;
            queryDef.m_XQueryCommand.Parameters.Add(param);

            DataSet ds;

            SqlDataAdapter adapter = new SqlDataAdapter(queryDef.m_XQueryCommand);

            new SqlCommandBuilder(adapter);

            ds = new DataSet();
            ds.DataSetName = "StockData";

            // SqlDataAdapter.Fill opens the command's connection if it is closed and returns it to
            // its prior state afterwards.
            adapter.Fill(ds, "StockData");

            adapter.Dispose();

            // The adapter is disposed before the query manager, matching the release order used in
            // LoadById.
            QueryManager.Dispose();
            
			return ds;
		}	

		public DataSet GetCharValuesOfItemCount(int nItemId)
		{
			return(GetQueryDataSetParmItem(nItemId,1115));
		}

		public DataSet GetCharValuesOfItem(int nItemId)
		{
			return(GetQueryDataSetParmItem(nItemId,1116));
		}

		public DataSet GetCharValuesOfItemExcl(int nItemId)
		{
			return(GetQueryDataSetParmItem(nItemId,1117));
		}

		public DataSet GetVrdOfArticleComb(int nItemId)
		{
			return(GetQueryDataSetParmItem(nItemId,1118));
		}

		/// <summary>
		/// Uses the same fill pattern as GetQueryDataSetParmItem but binds two more parameters,
		/// with the character value sent as VarChar.
		/// </summary>
		public DataSet GetVrdOfArticleCombWithChar(int nItemId, int nCharTypeId, string sCharValue)
		{
            // Get the query def.
            XQueryStatement queryDef = QueryManager.GetStatement(1119);

            SqlParameter param;

            param = queryDef.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@ItemId";
            param.SqlDbType = SqlDbType.Int;
            param.Value = nItemId;
            queryDef.m_XQueryCommand.Parameters.Add(param);

            param = queryDef.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@CharTypeId";
            param.SqlDbType = SqlDbType.Int;
            param.Value = nCharTypeId;
            queryDef.m_XQueryCommand.Parameters.Add(param);

            param = queryDef.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@CharValue";
            param.SqlDbType = SqlDbType.VarChar;
            param.Value = sCharValue;
            queryDef.m_XQueryCommand.Parameters.Add(param);

            DataSet ds;

            SqlDataAdapter adapter = new SqlDataAdapter(queryDef.m_XQueryCommand);

            new SqlCommandBuilder(adapter);

            ds = new DataSet();
            ds.DataSetName = "StockVrdData";

            // The table is named StockVrdData, so callers read the result under that name rather
            // than StockData.
            adapter.Fill(ds, "StockVrdData");

            adapter.Dispose();

            QueryManager.Dispose();
            
			return ds;
		}	

		/// <summary>
		/// This matches GetVrdOfArticleCombWithChar except for the statement id, and it reuses the
		/// StockVrdData DataSet and table name, so callers can read both results the same way.
		/// </summary>
		public DataSet GetNotaOfArticleCombWithChar(int nItemId, int nCharTypeId, string sCharValue)
		{
            // Get the query def.
            XQueryStatement queryDef = QueryManager.GetStatement(1147);

            SqlParameter param;

            param = queryDef.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@ItemId";
            param.SqlDbType = SqlDbType.Int;
            param.Value = nItemId;
            queryDef.m_XQueryCommand.Parameters.Add( param );

            param = queryDef.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@CharTypeId";
            param.SqlDbType = SqlDbType.Int;
            param.Value = nCharTypeId;
            queryDef.m_XQueryCommand.Parameters.Add( param );

            param = queryDef.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@CharValue";
            param.SqlDbType = SqlDbType.VarChar;
            param.Value = sCharValue;
            queryDef.m_XQueryCommand.Parameters.Add( param );

            DataSet ds;

            SqlDataAdapter adapter = new SqlDataAdapter(queryDef.m_XQueryCommand);

            new SqlCommandBuilder(adapter);

            ds = new DataSet();
            ds.DataSetName = "StockVrdData";

            adapter.Fill(ds, "StockVrdData");

            adapter.Dispose();

            QueryManager.Dispose();
            
			return ds;
		}	
	}
}
