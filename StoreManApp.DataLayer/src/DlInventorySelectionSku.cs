/*
 * Loads one inventory-selection SKU record into this object by its id, and runs two queries over
 * inventory SKUs: a list and a set of stock counts. All of them use numbered statements from the
 * inherited QueryManager. Each querying method attaches named SqlParameters, executes the command
 * and finishes with QueryManager.Dispose. In properties, -1 marks a missing int; in query
 * arguments, -1 is sent to the server as DBNull, and GetSkuCountsByCriteria treats null or empty
 * strings the same way. GetInventorySkuSelection changes the command timeout for one call and
 * restores the previous value whatever happens.
 */
namespace StoreManApp.DataLayer
{
    using System.Data.SqlClient;
    using System;

    /// <summary>
    ///		Summary description for DlInventorySelectionSku.
    /// </summary>
    public class DlInventorySelectionSku :LORROLIO.Support.DataLayer.DataObjectBaseForms
    {
        #region Data declaration
        /// <summary>
        /// Primary key for LoadById. This and the other int fields use -1 as 'no value', both after
        /// construction and after a failed lookup.
        /// </summary>
        private int nInventorySelectionSkuId;
        private int nInventorySelectionId;
        private int nInventoryId;
        private int nInStockAmt;
        private int nSkuSerialId;
        private int nUnknownSkuId;
        /// <summary>
        /// Holds the raw string read from the IsDeleted column; null when unset.
        /// </summary>
        private string sIsDeleted;
        #endregion

        /// <summary>
        /// Sets every field to the same sentinel values LoadById writes when no row is found, so a
        /// new object and a failed load look alike.
        /// </summary>
        public DlInventorySelectionSku()
        {
            nInventorySelectionSkuId = -1;
            nInventorySelectionId = -1;
            nInventoryId = -1;
            nInStockAmt = -1;
            nSkuSerialId = -1;
            nUnknownSkuId = -1;
            sIsDeleted = null;
        }

		#region Public properties
		public int InventorySelectionSkuId		{get{return nInventorySelectionSkuId;}set{nInventorySelectionSkuId=value;}}
		public int InventorySelectionId		{get{return nInventorySelectionId;}set{nInventorySelectionId=value;}}
		public int InventoryId		{get{return nInventoryId;}set{nInventoryId=value;}}
		/// <summary>
		/// Read from the InStockAmt column; -1 here means unset, not a negative stock.
		/// </summary>
		public int InStockAmt		{get{return nInStockAmt;}set{nInStockAmt=value;}}
		public int SkuSerialId		{get{return nSkuSerialId;}set{nSkuSerialId=value;}}
		public int UnknownSkuId		{get{return nUnknownSkuId;}set{nUnknownSkuId=value;}}
		public string IsDeleted		{get{return sIsDeleted;}set{sIsDeleted=value;}}
        #endregion
 
        /// <summary>
        /// Fetches the row whose id is in InventorySelectionSkuId, which must be set beforehand. On
        /// a hit it copies all seven columns, mapping DB null to -1 for ints and null for
        /// IsDeleted, and returns true. Otherwise it resets all seven properties and returns false.
        /// </summary>
        public bool LoadById()
        {
            bool lfRetValue = true;
            LORROLIO.Support.DataLayer.QueryManager.XQueryManager.XQueryStatement cmd = QueryManager.GetStatement(6705);
            SqlParameter paramInventorySelectionSkuId = cmd.m_XQueryCommand.CreateParameter();
            paramInventorySelectionSkuId.ParameterName = "@InventorySelectionSkuId";
            paramInventorySelectionSkuId.SqlDbType = System.Data.SqlDbType.Int;
            paramInventorySelectionSkuId.Value = nInventorySelectionSkuId;
            cmd.m_XQueryCommand.Parameters.Add(paramInventorySelectionSkuId);
            // Only the first row is read; any remaining rows are dropped when the reader is
            // closed.
            SqlDataReader myReader = cmd.m_XQueryCommand.ExecuteReader();
            if (myReader.Read())
            {
                // Every column is checked with IsDBNull before the cast, because casting a DBNull
                // value to int or string throws InvalidCastException.
                if (myReader.IsDBNull(myReader.GetOrdinal("InventorySelectionSkuId")))
                    InventorySelectionSkuId = -1;
                else
	                InventorySelectionSkuId = (int)myReader["InventorySelectionSkuId"];

                if (myReader.IsDBNull(myReader.GetOrdinal("InventorySelectionId")))
                    InventorySelectionId = -1;
                else
	                InventorySelectionId = (int)myReader["InventorySelectionId"];

                if (myReader.IsDBNull(myReader.GetOrdinal("InventoryId")))
                    InventoryId = -1;
                else
	                InventoryId = (int)myReader["InventoryId"];

                if (myReader.IsDBNull(myReader.GetOrdinal("InStockAmt")))
                    InStockAmt = -1;
                else
	                InStockAmt = (int)myReader["InStockAmt"];

                if (myReader.IsDBNull(myReader.GetOrdinal("SkuSerialId")))
                    SkuSerialId = -1;
                else
	                SkuSerialId = (int)myReader["SkuSerialId"];

                if (myReader.IsDBNull(myReader.GetOrdinal("UnknownSkuId")))
                    UnknownSkuId = -1;
                else
	                UnknownSkuId = (int)myReader["UnknownSkuId"];

                if (myReader.IsDBNull(myReader.GetOrdinal("IsDeleted")))
                    IsDeleted = null;
                else
	                IsDeleted = (string)myReader["IsDeleted"];

                lfRetValue = true;
            }
            else
            {
                    InventorySelectionSkuId = -1;
                    InventorySelectionId = -1;
                    InventoryId = -1;
                    InStockAmt = -1;
                    SkuSerialId = -1;
                    UnknownSkuId = -1;
                    IsDeleted = null;

                lfRetValue = false;
            }
            // The reader is closed before QueryManager.Dispose, so no open reader is still
            // attached to the command's connection when the manager is disposed.
            myReader.Close();
            QueryManager.Dispose();

            return lfRetValue;
        }

        /// <summary>
        /// Shortcut using a 600-second timeout and special type 1.
        /// </summary>
        public System.Data.DataSet GetInventorySkuSelection(int inventoryId, int inventorySelectionId, int inventoryBlockId, int languageId)
        {
        	return GetInventorySkuSelection(inventoryId, inventorySelectionId, inventoryBlockId, languageId, 600, 1);
        }

        public System.Data.DataSet GetInventorySkuSelection(int inventoryId, int inventorySelectionId, int inventoryBlockId, int languageId,int nSpecialType)
        {
        	return GetInventorySkuSelection(inventoryId, inventorySelectionId, inventoryBlockId, languageId, 600, nSpecialType);
        }

        public System.Data.DataSet GetInventorySkuSelection(int inventoryId, int inventorySelectionId, int inventoryBlockId, int languageId, int timeOut, int nSpecialType)
        {
            LORROLIO.Support.DataLayer.QueryManager.XQueryManager.XQueryStatement cmd = QueryManager.GetStatement(1162);
            // Saved so the finally block can put it back, leaving the command with its former
            // timeout after this call whether Fill succeeds or throws.
            int OldTimeOut = cmd.m_XQueryCommand.CommandTimeout;
            // Assigned as given; in ADO.NET a value of 0 means no time limit, and a negative value
            // makes the setter throw ArgumentException.
            cmd.m_XQueryCommand.CommandTimeout = timeOut;

            System.Data.SqlClient.SqlParameter param = cmd.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@InventoryId";
            param.SqlDbType = System.Data.SqlDbType.Int;

            // Only -1 becomes DBNull; 0 and every other value, including other negatives, is sent
            // unchanged.
            if (inventoryId == -1)
                param.Value = System.DBNull.Value;
            else
                param.Value = inventoryId;

            cmd.m_XQueryCommand.Parameters.Add(param);

            param = cmd.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@InventorySelectionId";
            param.SqlDbType = System.Data.SqlDbType.Int;

            if (inventorySelectionId == -1)
                param.Value = System.DBNull.Value;
            else
                param.Value = inventorySelectionId;

            cmd.m_XQueryCommand.Parameters.Add(param);

            param = cmd.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@InventoryBlockId";
            param.SqlDbType = System.Data.SqlDbType.Int;

            if (inventoryBlockId == -1)
                param.Value = System.DBNull.Value;
            else
                param.Value = inventoryBlockId;

            cmd.m_XQueryCommand.Parameters.Add(param);

                    		
            param = cmd.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@languageId";
            param.SqlDbType = System.Data.SqlDbType.Int;
            param.Value = languageId;
            cmd.m_XQueryCommand.Parameters.Add(param);

            // @top is always sent as 0 from here; no overload lets a caller change it.
            param = cmd.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@top";
            param.SqlDbType = System.Data.SqlDbType.Int;
            param.Value = 0;
            cmd.m_XQueryCommand.Parameters.Add(param);

            param = cmd.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@type";
            param.SqlDbType = System.Data.SqlDbType.Int;
            // nSpecialType is sent as given, without the -1 to DBNull mapping used for the ids
            // above.
            param.Value = nSpecialType;
            cmd.m_XQueryCommand.Parameters.Add(param);

            SqlDataAdapter adapter = new SqlDataAdapter(cmd.m_XQueryCommand);
            System.Data.DataSet ds = new System.Data.DataSet();
            ds.DataSetName = "InvSkuSelList";
            // Fill runs inside try so that every SqlException, whether a timeout (error number -2)
            // or not, is rethrown to the caller once the timeout has been reset.
            try
			{
				adapter.Fill(ds, "InvSkuSelList");
			}
			catch(SqlException exSQL)
			{
				if(exSQL.Number==-2)//fout='Timeout expired. The timeout period elapsed prior to completion of the operation or the server is not responding.'
				{
					cmd.m_XQueryCommand.CommandTimeout=OldTimeOut;
					throw(exSQL);
				}
				else
					throw(exSQL);
			}
			finally
			{
				// Runs on success and on any exception, so the saved timeout is restored even for
				// errors that are not SqlException.
				cmd.m_XQueryCommand.CommandTimeout=OldTimeOut;
			}
            // After a successful Fill the adapter and then the QueryManager are disposed before
            // the filled DataSet is returned.
            adapter.Dispose();
            QueryManager.Dispose();
            return ds;
		}

        public bool GetSkuCountsByCriteria(string BrandName, string ModelName,
            int MdseId,
            int CharTypeId1, string CharValue1,
            int CharTypeId2, string CharValue2,
            int CharTypeId3, string CharValue3,
            int CharTypeId4, string CharValue4,
            string WhatToGet,
            bool Include0Stock,
            ref int TotStock, ref int ZeroStockSkuCount, ref int NonZeroStockSkuCount)
        {
            LORROLIO.Support.DataLayer.QueryManager.XQueryManager.XQueryStatement cmd = QueryManager.GetStatement(1174);
            System.Data.SqlClient.SqlDataReader myReader;
            /* Parameters bouwen */
            SqlParameter paramBrandName = cmd.m_XQueryCommand.CreateParameter();
            paramBrandName.ParameterName = "@brandname";
            paramBrandName.SqlDbType = System.Data.SqlDbType.VarChar;
            // Both null and string.Empty become DBNull here, unlike DlBrand.LoadByCriteria, which
            // checks only string.Empty.
            if (BrandName == null || BrandName == string.Empty)
            {
                paramBrandName.Value = System.DBNull.Value;
            }
            else
            {
                paramBrandName.Value = BrandName;
            }
            cmd.m_XQueryCommand.Parameters.Add(paramBrandName);

            SqlParameter paramModelName = cmd.m_XQueryCommand.CreateParameter();
            paramModelName.ParameterName = "@modelname";
            paramModelName.SqlDbType = System.Data.SqlDbType.VarChar;
            if (ModelName == null || ModelName == string.Empty)
            {
                paramModelName.Value = System.DBNull.Value;
            }
            else
            {
                paramModelName.Value = ModelName;
            }
            cmd.m_XQueryCommand.Parameters.Add(paramModelName);

            SqlParameter paramMdseId = cmd.m_XQueryCommand.CreateParameter();
            paramMdseId.ParameterName = "@MdseId";
            paramMdseId.SqlDbType = System.Data.SqlDbType.Int;
            if (MdseId == -1)
            {
                paramMdseId.Value = System.DBNull.Value;
            }
            else
            {
                paramMdseId.Value = MdseId;
            }
            cmd.m_XQueryCommand.Parameters.Add(paramMdseId);

            // All four characteristic type ids are added first and their values afterwards, so the
            // parameter list is not in the same pair order as the method arguments. SqlClient
            // matches each parameter by its name.
            SqlParameter paramCharTypeId1 = cmd.m_XQueryCommand.CreateParameter();
            paramCharTypeId1.ParameterName = "@CharTypeId1";
            paramCharTypeId1.SqlDbType = System.Data.SqlDbType.Int;
            if (CharTypeId1 == -1)
            {
                paramCharTypeId1.Value = System.DBNull.Value;
            }
            else
            {
                paramCharTypeId1.Value = CharTypeId1;
            }
            cmd.m_XQueryCommand.Parameters.Add(paramCharTypeId1);

            SqlParameter paramCharTypeId2 = cmd.m_XQueryCommand.CreateParameter();
            paramCharTypeId2.ParameterName = "@CharTypeId2";
            paramCharTypeId2.SqlDbType = System.Data.SqlDbType.Int;
            if (CharTypeId2 == -1)
            {
                paramCharTypeId2.Value = System.DBNull.Value;
            }
            else
            {
                paramCharTypeId2.Value = CharTypeId2;
            }
            cmd.m_XQueryCommand.Parameters.Add(paramCharTypeId2);

            SqlParameter paramCharTypeId3 = cmd.m_XQueryCommand.CreateParameter();
            paramCharTypeId3.ParameterName = "@CharTypeId3";
            paramCharTypeId3.SqlDbType = System.Data.SqlDbType.Int;
            if (CharTypeId3 == -1)
            {
                paramCharTypeId3.Value = System.DBNull.Value;
            }
            else
            {
                paramCharTypeId3.Value = CharTypeId3;
            }
            cmd.m_XQueryCommand.Parameters.Add(paramCharTypeId3);

            SqlParameter paramCharTypeId4 = cmd.m_XQueryCommand.CreateParameter();
            paramCharTypeId4.ParameterName = "@CharTypeId4";
            paramCharTypeId4.SqlDbType = System.Data.SqlDbType.Int;
            if (CharTypeId4 == -1)
            {
                paramCharTypeId4.Value = System.DBNull.Value;
            }
            else
            {
                paramCharTypeId4.Value = CharTypeId4;
            }
            cmd.m_XQueryCommand.Parameters.Add(paramCharTypeId4);

            SqlParameter paramCharValue1 = cmd.m_XQueryCommand.CreateParameter();
            paramCharValue1.ParameterName = "@CharValue1";
            paramCharValue1.SqlDbType = System.Data.SqlDbType.VarChar;
            if (CharValue1 == null || CharValue1 == string.Empty)
            {
                paramCharValue1.Value = System.DBNull.Value;
            }
            else
            {
                paramCharValue1.Value = CharValue1;
            }
            cmd.m_XQueryCommand.Parameters.Add(paramCharValue1);

            SqlParameter paramCharValue2 = cmd.m_XQueryCommand.CreateParameter();
            paramCharValue2.ParameterName = "@CharValue2";
            paramCharValue2.SqlDbType = System.Data.SqlDbType.VarChar;
            if (CharValue2 == null || CharValue2 == string.Empty)
            {
                paramCharValue2.Value = System.DBNull.Value;
            }
            else
            {
                paramCharValue2.Value = CharValue2;
            }
            cmd.m_XQueryCommand.Parameters.Add(paramCharValue2);

            SqlParameter paramCharValue3 = cmd.m_XQueryCommand.CreateParameter();
            paramCharValue3.ParameterName = "@CharValue3";
            paramCharValue3.SqlDbType = System.Data.SqlDbType.VarChar;
            if (CharValue3 == null || CharValue3 == string.Empty)
            {
                paramCharValue3.Value = System.DBNull.Value;
            }
            else
            {
                paramCharValue3.Value = CharValue3;
            }
            cmd.m_XQueryCommand.Parameters.Add(paramCharValue3);

            SqlParameter paramCharValue4 = cmd.m_XQueryCommand.CreateParameter();
            paramCharValue4.ParameterName = "@CharValue4";
            paramCharValue4.SqlDbType = System.Data.SqlDbType.VarChar;
            if (CharValue4 == null || CharValue4 == string.Empty)
            {
                paramCharValue4.Value = System.DBNull.Value;
            }
            else
            {
                paramCharValue4.Value = CharValue4;
            }
            cmd.m_XQueryCommand.Parameters.Add(paramCharValue4);

            SqlParameter paramWhatToGet = cmd.m_XQueryCommand.CreateParameter();
            paramWhatToGet.ParameterName = "@WhatToGet";
            paramWhatToGet.SqlDbType = System.Data.SqlDbType.VarChar;
            // WhatToGet has no null or empty mapping and goes through exactly as given.
            paramWhatToGet.Value = WhatToGet;
            cmd.m_XQueryCommand.Parameters.Add(paramWhatToGet);

            SqlParameter paramInclude0Stock = cmd.m_XQueryCommand.CreateParameter();
            paramInclude0Stock.ParameterName = "@Include0Stock";
            paramInclude0Stock.SqlDbType = System.Data.SqlDbType.Char;
            if (Include0Stock)
                paramInclude0Stock.Value = 'T';
            else
                paramInclude0Stock.Value = 'F';
            cmd.m_XQueryCommand.Parameters.Add(paramInclude0Stock);

            /* SQL-Call uitvoeren en resultaten assignen naar referentie-variabelen */

            myReader = cmd.m_XQueryCommand.ExecuteReader();
            // Columns are read by name: TotVoorraad into TotStock, nulvoorraad into
            // ZeroStockSkuCount, and metvoorraad into NonZeroStockSkuCount. A DB null in any of
            // them becomes 0.
            if (myReader.Read())
            {
                if (myReader.IsDBNull(myReader.GetOrdinal("TotVoorraad")))
                    TotStock = 0;
                else
                    TotStock = (int)myReader["TotVoorraad"];

                if (myReader.IsDBNull(myReader.GetOrdinal("nulvoorraad")))
                    ZeroStockSkuCount = 0;
                else
                    ZeroStockSkuCount = (int)myReader["nulvoorraad"];

                if (myReader.IsDBNull(myReader.GetOrdinal("metvoorraad")))
                    NonZeroStockSkuCount = 0;
                else
                    NonZeroStockSkuCount = (int)myReader["metvoorraad"];
            }
            myReader.Close();
            QueryManager.Dispose();

            // The return value carries no information; the results are only in the ref arguments.
            return true;
        }


    }


}
