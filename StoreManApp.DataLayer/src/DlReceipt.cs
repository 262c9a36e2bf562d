// * File Name  : DlReceipt.cs
// * 
// * Generated: 05/14/2009 12:18:44

using System;
using System.Data;
using System.Data.SqlClient;
using LORROLIO.Support.DataLayer;
using LORROLIO.Support;
using static LORROLIO.Support.DataLayer.QueryManager.XQueryManager;

namespace StoreManApp.DataLayer
{
   /// <summary>
   /// Data-access class for receipt records, built on DataObjectBaseForms, whose QueryManager hands
   /// out a prepared statement for each numeric id. The public methods share one pattern: fetch the
   /// statement, attach typed named parameters to its command, run it through a SqlDataAdapter into
   /// a DataSet or through ExecuteReader, close the reader, then call QueryManager.Dispose. Several
   /// methods turn caller sentinels into SQL NULL: -1 for integer ids, "*" for text filters, and
   /// null for status codes. The three fields hold one loaded receipt and are filled only by
   /// LoadById.
   /// </summary>
   public class DlReceipt : DataObjectBaseForms
   {
      /// <summary>
      /// Key that LoadById looks up. -1 means no receipt; the constructor sets it, and LoadById
      /// resets it when no row comes back or the column is NULL.
      /// </summary>
      private int receiptId;
      /// <summary>
      /// Receipt number from the loaded row. -1 when unset, when no row was found, or when the
      /// database value is NULL.
      /// </summary>
      private int receiptNr;
      /// <summary>
      /// Display form of the receipt number, read as a string column. Null rather than -1 marks it
      /// as unset or NULL.
      /// </summary>
      private string sUIReceiptNr;

      /// <summary>
      /// Starts every field at its "nothing loaded" sentinel. A caller must set ReceiptId before
      /// calling LoadById, or the lookup runs with -1.
      /// </summary>
      public DlReceipt()
      {
         receiptId = -1; 
         receiptNr = -1; 
         sUIReceiptNr = null; 
      }
         
      #region "Property Methods"
      /// <summary>
      /// Input to LoadById as well as its output. Set it before the call; afterwards it holds the
      /// stored id, or -1 if no row matched.
      /// </summary>
      public int ReceiptId
      {
         get {return receiptId;}
         set {receiptId = value;}
      } 

      public int ReceiptNr
      {
         get {return receiptNr;}
         set {receiptNr = value;}
      } 

      /// <summary>
      /// Exposes the string field directly, so null means unset or NULL in the database, not an
      /// empty string.
      /// </summary>
      public string UIReceiptNr
      {
         get {return sUIReceiptNr;}
         set {sUIReceiptNr = value;}
      } 

      #endregion

      #region Load By Variables
      /// <summary>
      /// Loads the receipt whose id is in receiptId and copies the first returned row into the
      /// three fields. It returns true when a row exists. When none does, it resets all fields to
      /// their sentinels and returns false. Only the first row is read, so a duplicate match is
      /// ignored.
      /// </summary>
      public bool LoadById()
      {
         // Starts as true but is always overwritten by one of the two branches below.
         bool Val = true;
         //  Call Stored Procedure to retrieve record

         XQueryStatement myStatement = base.QueryManager.GetStatement(1092);
         // The parameter comes from the statement's own command, so it is bound to that command
         // and added under the exact name "@ReceiptId".
         SqlParameter myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ReceiptId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = receiptId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);
         // The reader runs the statement once. Only the first row is used below.
         SqlDataReader Rdr = myStatement.m_XQueryCommand.ExecuteReader();
         // Read returns false on an empty result, which sends control to the reset branch instead
         // of leaving the previous values in place.
         if (Rdr.Read())
         {
            // Each column is checked with IsDBNull before the cast, because casting a DBNull to
            // int or string throws InvalidCastException. For example, a row with UIReceiptNr NULL
            // leaves sUIReceiptNr null, and a NULL ReceiptNr becomes -1. GetOrdinal throws
            // IndexOutOfRangeException if the column is absent from the result.
            if (Rdr.IsDBNull(Rdr.GetOrdinal("ReceiptId"))){this.receiptId = -1;}else{this.receiptId = (int)Rdr["ReceiptId"];};
            if (Rdr.IsDBNull(Rdr.GetOrdinal("ReceiptNr"))){this.receiptNr = -1;}else{this.receiptNr = (int)Rdr["ReceiptNr"];};
            if (Rdr.IsDBNull(Rdr.GetOrdinal("UIReceiptNr"))){this.sUIReceiptNr = null;}else{this.sUIReceiptNr = (string)Rdr["UIReceiptNr"];};
            Val = true; 
         }
         else 
         {
            // Clears the fields so an earlier load cannot look like a match for the new id.
            this.receiptId = -1;
            this.receiptNr = -1;
            this.sUIReceiptNr = null;
            Val = false; 
         }

         // The reader is closed before the query manager is disposed, so the command's resources
         // are released in that order.
         Rdr.Close();

         base.QueryManager.Dispose();

         // Callers must test this flag. On false, the properties hold only sentinels.
         return Val;
      }
      #endregion
      
      #region Specific

      /// <summary>
      /// Returns a DataSet whose single table, "ReceiptNrs", holds the rows the statement yields
      /// for the given InternExtern text. The text goes out as VarChar exactly as passed, with no
      /// sentinel handling, so a null argument is not turned into DBNull.
      /// </summary>
      public DataSet GetReceiptNrs(string InternExtern)
      {
         XQueryStatement myStatement = base.QueryManager.GetStatement(1091);
         DataSet ExistSet;
         // The adapter keeps a reference to the command rather than a copy of its parameters, so
         // the parameter added after this line is still sent when Fill runs.
         SqlDataAdapter MyDataAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);

         SqlParameter myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@IntExt";
         myParam.SqlDbType = SqlDbType.VarChar;
         myParam.Value = InternExtern;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         // The builder derives insert, update and delete commands from the adapter's select when
         // asked. Fill below runs only the select.
         SqlCommandBuilder MyCommandBuilder = new SqlCommandBuilder(MyDataAdapter);
         ExistSet = new DataSet();
         ExistSet.DataSetName = "ReceiptNrs";
         // Fill creates the "ReceiptNrs" table inside ExistSet and loads every returned row.
         // Callers look the table up by this name.
         MyDataAdapter.Fill(ExistSet, "ReceiptNrs");

         MyDataAdapter.Dispose();
         base.QueryManager.Dispose();
         return ExistSet;
      }

      public DataSet GetInternalNrs(string InternExtern)
      {
         XQueryStatement myStatement = base.QueryManager.GetStatement(1099);
         DataSet ExistSet;
         SqlDataAdapter MyDataAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);

         SqlParameter myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@IntExt";
         myParam.SqlDbType = SqlDbType.VarChar;
         myParam.Value = InternExtern;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         SqlCommandBuilder MyCommandBuilder = new SqlCommandBuilder(MyDataAdapter);
         ExistSet = new DataSet();
         ExistSet.DataSetName = "IntOrderNrs";
         // Callers read the rows from the "IntOrderNrs" table of the returned set.
         MyDataAdapter.Fill(ExistSet, "IntOrderNrs");

         MyDataAdapter.Dispose();
         base.QueryManager.Dispose();
         return ExistSet;

      }

      /// <summary>
      /// Fills an "IntOrderNrs" table filtered by five values. ThirdPartyId and SourceStoreId
      /// accept -1 as "no filter" and send DBNull for it. StoreId, StatusSystemCode and InExt are
      /// always sent as given. The table name matches the one GetInternalNrs uses, so callers that
      /// bind by name see the same table key from both methods.
      /// </summary>
      public DataSet GetReceiptNoticeListByOntvangenVan(int ThirdPartyId, int StoreId, int SourceStoreId, string StatusSystemCode, string InExt)
      {
         XQueryStatement myStatement = base.QueryManager.GetStatement(1221);

         SqlParameter myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ThirdPartyId";
         myParam.SqlDbType = SqlDbType.Int;
         // -1 becomes SQL NULL. For example, ThirdPartyId 7 is sent as 7, and -1 as DBNull.Value.
         if (ThirdPartyId == -1) myParam.Value = System.DBNull.Value;
         else myParam.Value = ThirdPartyId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@StoreId";
         myParam.SqlDbType = SqlDbType.Int;
         // StoreId has no sentinel check, so a -1 here goes to the database as the number -1.
         myParam.Value = StoreId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@SourceStoreId";
         myParam.SqlDbType = SqlDbType.Int;
         // Same -1 to NULL mapping as the third-party id above.
         if (SourceStoreId == -1) myParam.Value = System.DBNull.Value;
         else myParam.Value = SourceStoreId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@StatusSystemCode";
         myParam.SqlDbType = SqlDbType.VarChar;
         // Passed through as is. Only the integer ids get sentinel handling in this method.
         myParam.Value = StatusSystemCode;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@InternExtern";
         myParam.SqlDbType = SqlDbType.VarChar;
         myParam.Value = InExt;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         // Here the adapter is created after all parameters are attached. Either order works,
         // because the adapter reads the command's parameters only when Fill runs.
         SqlDataAdapter MyDataAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);
         SqlCommandBuilder MyCommandBuilder = new SqlCommandBuilder(MyDataAdapter);

         DataSet myDataSet = new DataSet();
         myDataSet.DataSetName = "IntOrderNrs";
         MyDataAdapter.Fill(myDataSet, "IntOrderNrs");

         MyDataAdapter.Dispose();
         base.QueryManager.Dispose();

         return myDataSet;
      }

      /// <summary>
      /// Takes no arguments. It fills an "ExtOrderNrs" table with whatever rows the statement
      /// returns and hands back the DataSet.
      /// </summary>
      public DataSet GetExternalOrderNrs()
      {
         XQueryStatement myStatement = base.QueryManager.GetStatement(1200);

         SqlDataAdapter MyDataAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);

         SqlCommandBuilder MyCommandBuilder = new SqlCommandBuilder(MyDataAdapter);

         DataSet myDataSet = new DataSet();
         myDataSet.DataSetName = "ExtOrderNrs";
         MyDataAdapter.Fill(myDataSet, "ExtOrderNrs");

         MyDataAdapter.Dispose();
         base.QueryManager.Dispose();

         return myDataSet;
      }



      public DataSet GetExtReceiptByCriteria(DlReceiptCrit crits)
      {
         XQueryStatement myStatement = base.QueryManager.GetStatement(1095);

         SqlParameter myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ReceiptId";
         myParam.SqlDbType = SqlDbType.Int;
         // A criteria search never restricts by a single receipt, so the id is always sent as
         // NULL.
         myParam.Value = System.DBNull.Value;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ThirdPartyId";
         myParam.SqlDbType = SqlDbType.Int;
         // -1 means "any third party" and becomes DBNull. Any other value filters on that id.
         if (crits.ThirdPartyId == -1) myParam.Value = System.DBNull.Value;
         else myParam.Value = crits.ThirdPartyId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ExternalOrderNr";
         myParam.SqlDbType = SqlDbType.VarChar;
         // "*" is the wildcard for "any order number" and becomes NULL. Other text, including an
         // empty string, is sent literally.
         if (crits.ExternalOrderNr == "*") myParam.Value = System.DBNull.Value;
         else myParam.Value = crits.ExternalOrderNr;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ExternalPackingNr";
         myParam.SqlDbType = SqlDbType.VarChar;
         // Same "*" wildcard rule as the order number, applied to the packing number.
         if (crits.ExternalPackingNr == "*") myParam.Value = System.DBNull.Value;
         else myParam.Value = crits.ExternalPackingNr;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         // Appends the eight filters that this search shares with GetIntReceiptByCriteria, so both
         // statements receive them under identical names and conversions.
         VulCriteriaParms(myStatement, crits);

         SqlDataAdapter MyDataAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);
         SqlCommandBuilder MyCommandBuilder = new SqlCommandBuilder(MyDataAdapter);

         DataSet myDataSet = new DataSet();
         myDataSet.DataSetName = "ExtReceipt";
         MyDataAdapter.Fill(myDataSet, "ExtReceipt");

         MyDataAdapter.Dispose();
         base.QueryManager.Dispose();

         return myDataSet;
      }

      public DataSet GetIntReceiptByCriteria(DlReceiptCrit crits)
      {
         XQueryStatement myStatement = base.QueryManager.GetStatement(1231);

         SqlParameter myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ReceiptId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = System.DBNull.Value;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@SourceStoreCode";
         myParam.SqlDbType = SqlDbType.VarChar;
         // "*" means any source store and is sent as NULL. Any other code is matched literally.
         if (crits.SourceStoreCode == "*") myParam.Value = System.DBNull.Value;
         else myParam.Value = crits.SourceStoreCode;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         // Shared filters follow, so the command carries ten parameters in total.
         VulCriteriaParms(myStatement, crits);

         SqlDataAdapter MyDataAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);
         SqlCommandBuilder MyCommandBuilder = new SqlCommandBuilder(MyDataAdapter);

         DataSet myDataSet = new DataSet();
         myDataSet.DataSetName = "IntReceipt";
         MyDataAdapter.Fill(myDataSet, "IntReceipt");

         MyDataAdapter.Dispose();
         base.QueryManager.Dispose();

         return myDataSet;
      }

      /// <summary>
      /// Adds the eight criteria parameters shared by both criteria searches. Each filter value is
      /// converted to DBNull by its own sentinel: null for the two code fields, "*" for the three
      /// number or store-code texts, -1 for EmployeeId. Both dates go through unchanged.
      /// VulNullParms adds the same eight names with every value NULL, so the two methods must list
      /// the same parameters.
      /// </summary>
      private void VulCriteriaParms(XQueryStatement myStatement, DlReceiptCrit crits)
      {
         SqlParameter myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@StatusGroupCode";
         myParam.SqlDbType = SqlDbType.VarChar;
         // This code field uses null, not "*", as its "no filter" marker. A "*" here would be sent
         // as the literal text "*".
         if (crits.StatusGroupCode == null) myParam.Value = System.DBNull.Value;
         else myParam.Value = crits.StatusGroupCode;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@FromDate";
         myParam.SqlDbType = SqlDbType.DateTime;
         // There is no sentinel for the dates. Whatever DateTime crits holds, including a default
         // value, is sent as the filter bound.
         myParam.Value = crits.FromDate;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ToDate";
         myParam.SqlDbType = SqlDbType.DateTime;
         myParam.Value = crits.ToDate;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@InternalNr";
         myParam.SqlDbType = SqlDbType.VarChar;
         // "*" becomes NULL. Any other text, empty included, is matched as given.
         if (crits.InternalNr == "*") myParam.Value = System.DBNull.Value;
         else myParam.Value = crits.InternalNr;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@PackingListNr";
         myParam.SqlDbType = SqlDbType.VarChar;
         if (crits.PackingListNr == "*") myParam.Value = System.DBNull.Value;
         else myParam.Value = crits.PackingListNr;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@EmployeeId";
         myParam.SqlDbType = SqlDbType.Int;
         // -1 means any employee. Any other id is sent as the filter value.
         if (crits.EmployeeId == -1) myParam.Value = System.DBNull.Value;
         else myParam.Value = crits.EmployeeId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@TargetStoreCode";
         myParam.SqlDbType = SqlDbType.VarChar;
         // Same "*" wildcard rule as the source store code.
         if (crits.TargetStoreCode == "*") myParam.Value = System.DBNull.Value;
         else myParam.Value = crits.TargetStoreCode;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@StatusSystemCode";
         myParam.SqlDbType = SqlDbType.VarChar;
         // Like StatusGroupCode, a null code means no filter and is sent as DBNull.
         if (crits.StatusSystemCode == null) myParam.Value = System.DBNull.Value;
         else myParam.Value = crits.StatusSystemCode;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);
      }

      /// <summary>
      /// Loads one external receipt by id through the same statement as the criteria search. The id
      /// is set, and the third-party id, both order-related texts and all eight shared filters go
      /// out as NULL. The DataSet and table are named "ExtReceipt", so callers can read both
      /// methods' results the same way.
      /// </summary>
      public DataSet GetExtReceiptByReceiptId(int ReceiptId)
      {
         XQueryStatement myStatement = base.QueryManager.GetStatement(1095);

         SqlParameter myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ReceiptId";
         myParam.SqlDbType = SqlDbType.Int;
         // The id is sent without a -1 check, so -1 goes through as a real value.
         myParam.Value = ReceiptId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ThirdPartyId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = System.DBNull.Value;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ExternalOrderNr";
         myParam.SqlDbType = SqlDbType.VarChar;
         myParam.Value = System.DBNull.Value;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ExternalPackingNr";
         myParam.SqlDbType = SqlDbType.VarChar;
         myParam.Value = System.DBNull.Value;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         // Adds the eight shared filter names, all NULL, completing the parameter list the
         // statement expects.
         VulNullParms(myStatement);

         SqlDataAdapter MyDataAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);
         SqlCommandBuilder MyCommandBuilder = new SqlCommandBuilder(MyDataAdapter);

         DataSet myDataSet = new DataSet();
         myDataSet.DataSetName = "ExtReceipt";
         MyDataAdapter.Fill(myDataSet, "ExtReceipt");

         MyDataAdapter.Dispose();
         base.QueryManager.Dispose();

         return myDataSet;
      }

      /// <summary>
      /// Loads one internal receipt by id through the same statement as GetIntReceiptByCriteria,
      /// with the source store code and all shared filters set to NULL. Rows land in an
      /// "IntReceipt" table.
      /// </summary>
      public DataSet GetIntReceiptByReceiptId(int ReceiptId)
      {
         XQueryStatement myStatement = base.QueryManager.GetStatement(1231);

         // Created before the parameters exist. That works because the adapter reads the command's
         // parameter collection only at Fill time.
         SqlDataAdapter MyDataAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);

         SqlParameter myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ReceiptId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = ReceiptId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@SourceStoreCode";
         myParam.SqlDbType = SqlDbType.VarChar;
         myParam.Value = System.DBNull.Value;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         // Supplies the shared filter names with NULL values, mirroring VulCriteriaParms.
         VulNullParms(myStatement);

         SqlCommandBuilder MyCommandBuilder = new SqlCommandBuilder(MyDataAdapter);
         DataSet myDataSet = new DataSet();
         myDataSet.DataSetName = "IntReceipt";
         MyDataAdapter.Fill(myDataSet, "IntReceipt");

         MyDataAdapter.Dispose();
         base.QueryManager.Dispose();

         return myDataSet;
      }

      /// <summary>
      /// Adds the same eight parameter names, types and order as VulCriteriaParms, with every value
      /// DBNull. The by-id loaders call it so the statement gets its full parameter list without
      /// any filter applied.
      /// </summary>
      private void VulNullParms(XQueryStatement myStatement)
      {
         SqlParameter myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@StatusGroupCode";
         myParam.SqlDbType = SqlDbType.VarChar;
         myParam.Value = System.DBNull.Value;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@FromDate";
         myParam.SqlDbType = SqlDbType.DateTime;
         myParam.Value = System.DBNull.Value;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ToDate";
         myParam.SqlDbType = SqlDbType.DateTime;
         myParam.Value = System.DBNull.Value;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@InternalNr";
         myParam.SqlDbType = SqlDbType.VarChar;
         myParam.Value = System.DBNull.Value;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@PackingListNr";
         myParam.SqlDbType = SqlDbType.VarChar;
         myParam.Value = System.DBNull.Value;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@EmployeeId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = System.DBNull.Value;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@TargetStoreCode";
         myParam.SqlDbType = SqlDbType.VarChar;
         myParam.Value = System.DBNull.Value;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@StatusSystemCode";
         myParam.SqlDbType = SqlDbType.VarChar;
         myParam.Value = System.DBNull.Value;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);
      }

      /// <summary>
      /// Fills a "StatusList" table for one receipt id. The id is sent as is, and the DataSet
      /// carries the same name.
      /// </summary>
      public DataSet GetReceiptStatusList(int ReceiptId)
      {
         XQueryStatement myStatement = base.QueryManager.GetStatement(1208);

         SqlDataAdapter MyDataAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);

         SqlParameter myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ReceiptId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = ReceiptId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         SqlCommandBuilder MyCommandBuilder = new SqlCommandBuilder(MyDataAdapter);
         DataSet myDataSet = new DataSet();
         myDataSet.DataSetName = "StatusList";
         MyDataAdapter.Fill(myDataSet, "StatusList");

         MyDataAdapter.Dispose();
         base.QueryManager.Dispose();

         return myDataSet;
      }

      public DataSet GetReceiptNoticeStatusList(int ReceiptNoticeId)
      {
         XQueryStatement myStatement = base.QueryManager.GetStatement(1286);

         SqlDataAdapter MyDataAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);

         SqlParameter myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ReceiptNoticeId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = ReceiptNoticeId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         SqlCommandBuilder MyCommandBuilder = new SqlCommandBuilder(MyDataAdapter);
         DataSet myDataSet = new DataSet();
         myDataSet.DataSetName = "StatusList";
         MyDataAdapter.Fill(myDataSet, "StatusList");

         MyDataAdapter.Dispose();
         base.QueryManager.Dispose();

         return myDataSet;

      }

      /// <summary>
      /// Fills an "Amounts" table for one item within one receipt, narrowed by a characteristic
      /// type id and a characteristic value. All four values are sent unchanged. A null
      /// CharValueTab is not converted to DBNull here, unlike in ReceiptReceiveAll.
      /// </summary>
      public DataSet GetReceiptMatrixTabAmounts(int ItemId,int ReceiptId,int CharTypeId,string CharValueTab)
      {
         XQueryStatement myStatement = base.QueryManager.GetStatement(1287);
         SqlDataAdapter MyDataAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);

         SqlParameter myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ItemId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = ItemId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ReceiptId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = ReceiptId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         // The C# argument is CharTypeId, but the statement expects the name "@CharTypeIdTab".
         myParam.ParameterName = "@CharTypeIdTab";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = CharTypeId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@CharValueTab";
         myParam.SqlDbType = SqlDbType.VarChar;
         myParam.Value = CharValueTab;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         SqlCommandBuilder MyCommandBuilder = new SqlCommandBuilder(MyDataAdapter);
         DataSet myDataSet = new DataSet();
         myDataSet.DataSetName = "Amounts";
         MyDataAdapter.Fill(myDataSet, "Amounts");

         MyDataAdapter.Dispose();
         base.QueryManager.Dispose();

         return myDataSet;

      }

      public int GetReceiptMatrixTabOrderAmt(int ItemId, int ReceiptId, int CharTypeId, int CharRefValueId)
      {
         XQueryStatement myStatement = base.QueryManager.GetStatement(1295);

         SqlParameter myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ItemId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = ItemId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ReceiptId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = ReceiptId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@CharTypeId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = CharTypeId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@CharRefValueId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = CharRefValueId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@AmtOrdered";
         myParam.SqlDbType = SqlDbType.Int;
         // Output parameters carry no input value. The statement fills this one in during
         // execution.
         myParam.Direction = ParameterDirection.Output;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         SqlDataReader Rdr = myStatement.m_XQueryCommand.ExecuteReader();
         Rdr.Read();
         // SqlClient fills output parameters only after the reader is closed, so this Close must
         // come before myParam.Value is read.
         Rdr.Close();
         base.QueryManager.Dispose();

         // myParam now refers to the output parameter, because the variable was reassigned to it
         // last. If the statement leaves it NULL, DBNull.ToString gives an empty string and
         // int.Parse throws FormatException.
         return int.Parse(myParam.Value.ToString());
      }

      public int CountOpenReceipts(string InExt)
      {
         XQueryStatement myStatement = base.QueryManager.GetStatement(1305);

         SqlParameter myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@InExt";
         myParam.SqlDbType = SqlDbType.VarChar;
         myParam.Value = InExt;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@Count";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Direction = ParameterDirection.Output;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         SqlDataReader Rdr = myStatement.m_XQueryCommand.ExecuteReader();
         Rdr.Read();
         Rdr.Close();
         base.QueryManager.Dispose();

         // Parsing goes through ToString, so a NULL count throws FormatException instead of
         // returning 0.
         return int.Parse(myParam.Value.ToString());
      }

      #endregion

      #region Receive Procedures
      /// <summary>
      /// Runs a write statement for one item of a receipt, scoped by characteristic type and value.
      /// It returns nothing and reads no result. Unlike GetReceiptMatrixTabAmounts, a null
      /// CharValueTab is mapped to DBNull here.
      /// </summary>
      public void ReceiptReceiveAll(int ReceiptId, int ItemId, int CharTypeId, string CharValueTab)
      {
         XQueryStatement myStatement = base.QueryManager.GetStatement(1290);

         SqlParameter myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ReceiptId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = ReceiptId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ItemId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = ItemId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@CharTypeIdTab";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = CharTypeId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@CharValueTab";
         myParam.SqlDbType = SqlDbType.VarChar;
         // A null value would otherwise be left unset on the parameter. DBNull.Value sends an
         // explicit SQL NULL.
         if (CharValueTab == null)
            myParam.Value = System.DBNull.Value;
         else
            myParam.Value = CharValueTab;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         // ExecuteReader is used just to run the statement. The single Read call advances past any
         // first row, whose content is discarded.
         SqlDataReader Rdr = myStatement.m_XQueryCommand.ExecuteReader();
         Rdr.Read();
         Rdr.Close();

         base.QueryManager.Dispose();
      }

      /// <summary>
      /// Same parameters as ReceiptReceiveAll, including the null-to-DBNull rule for CharValueTab,
      /// but a different statement. It returns nothing.
      /// </summary>
      public void ReceiptDeleteAmounts(int ReceiptId, int ItemId, int CharTypeId, string CharValueTab)
      {
         XQueryStatement myStatement = base.QueryManager.GetStatement(1296);

         SqlParameter myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ReceiptId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = ReceiptId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ItemId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = ItemId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@CharTypeIdTab";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = CharTypeId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@CharValueTab";
         myParam.SqlDbType = SqlDbType.VarChar;
         if (CharValueTab == null)
            myParam.Value = System.DBNull.Value;
         else
            myParam.Value = CharValueTab;

         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         SqlDataReader Rdr = myStatement.m_XQueryCommand.ExecuteReader();
         Rdr.Read();
         Rdr.Close();

         base.QueryManager.Dispose();
      }

      #endregion

      #region LOAD EXT. RECEIPT DETAIL in BEGIN-SITUATION
      /// <summary>
      /// Fills an "ExtReceiptDetail" table for one receipt. LanguageId is sent alongside the id, so
      /// results depend on the language chosen by the caller.
      /// </summary>
      public DataSet GetExtReceiptDetail(int ReceiptId, int LanguageId)
      {
         XQueryStatement myStatement = base.QueryManager.GetStatement(1210);
         DataSet ExistSet;
         SqlDataAdapter MyDataAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);

         SqlParameter myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ReceiptId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = ReceiptId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@LanguageId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = LanguageId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         SqlCommandBuilder MyCommandBuilder = new SqlCommandBuilder(MyDataAdapter);
         ExistSet = new DataSet();
         ExistSet.DataSetName = "ExtReceiptDetail";
         MyDataAdapter.Fill(ExistSet, "ExtReceiptDetail");

         MyDataAdapter.Dispose();
         base.QueryManager.Dispose();

         return ExistSet;
      }
      #endregion             
   
      #region CHANGE RECEIPT INFO IN BEGIN-SITUATION
      /// <summary>
      /// Writes the header fields of an external receipt. ReceiptNoticeId and ThirdPartyId accept
      /// -1 for "none" and store it as NULL. The three text fields, the date and TargetStoreNr go
      /// out exactly as passed. Nothing is returned, so callers learn of failures only through
      /// exceptions.
      /// </summary>
      public void ChgExtReceipt(int ReceiptId, int ReceiptNoticeId, int ThirdPartyId, string InternalNr, string ExternalOrderNr, string ExternalPackingNr, DateTime ReceivedDate, string TargetStoreNr)
      {
         XQueryStatement myStatement = base.QueryManager.GetStatement(1213);

         SqlParameter myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ReceiptId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = ReceiptId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ReceiptNoticeId";
         myParam.SqlDbType = SqlDbType.Int;
         // -1 clears the link to a receipt notice by sending NULL. Any other value is stored as
         // the id.
         if (ReceiptNoticeId == -1) myParam.Value = System.DBNull.Value;
         else myParam.Value = ReceiptNoticeId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);


         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ThirdPartyId";
         myParam.SqlDbType = SqlDbType.Int;
         if (ThirdPartyId == -1) myParam.Value = System.DBNull.Value;
         else myParam.Value = ThirdPartyId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@InternalNr";
         myParam.SqlDbType = SqlDbType.VarChar;
         // Text fields have no sentinel here. "*" would be stored literally, unlike in the
         // criteria search.
         myParam.Value = InternalNr;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ExternalOrderNr";
         myParam.SqlDbType = SqlDbType.VarChar;
         myParam.Value = ExternalOrderNr;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);


         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ExternalPackingNr";
         myParam.SqlDbType = SqlDbType.VarChar;
         myParam.Value = ExternalPackingNr;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ReceivedDate";
         myParam.SqlDbType = SqlDbType.DateTime;
         myParam.Value = ReceivedDate;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@TargetStoreNr";
         myParam.SqlDbType = SqlDbType.VarChar;
         myParam.Value = TargetStoreNr;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);


         SqlDataReader Rdr = myStatement.m_XQueryCommand.ExecuteReader();
         Rdr.Read();
         Rdr.Close();

         base.QueryManager.Dispose();
      }

      /// <summary>
      /// Internal counterpart of ChgExtReceipt. It updates source store, internal number, date and
      /// target store. Only ReceiptNoticeId has the -1 to NULL mapping.
      /// </summary>
      public void ChgIntReceipt(int ReceiptId,int ReceiptNoticeId,int SourceStoreId,string InternalNr,DateTime ReceivedDate,int TargetStoreId)
      {
         XQueryStatement myStatement = base.QueryManager.GetStatement(1234);

         SqlParameter myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ReceiptId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = ReceiptId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ReceiptNoticeId";
         myParam.SqlDbType = SqlDbType.Int;
         if (ReceiptNoticeId == -1) myParam.Value = System.DBNull.Value;
         else myParam.Value = ReceiptNoticeId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@SourceStoreId";
         myParam.SqlDbType = SqlDbType.Int;
         // No sentinel check on this id, so -1 is written as the value -1.
         myParam.Value = SourceStoreId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);


         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@InternalNr";
         myParam.SqlDbType = SqlDbType.VarChar;
         myParam.Value = InternalNr;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ReceivedDate";
         myParam.SqlDbType = SqlDbType.DateTime;
         myParam.Value = ReceivedDate;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@TargetStoreId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = TargetStoreId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         SqlDataReader Rdr = myStatement.m_XQueryCommand.ExecuteReader();
         Rdr.Read();
         Rdr.Close();

         base.QueryManager.Dispose();

      }

      /// <summary>
      /// Sets the status of one receipt by passing its id and a status code. Both go through
      /// unchanged, and nothing is read back.
      /// </summary>
      public void ChgReceiptStatus(int ReceiptId, string StatusSystemCode)
      {
         XQueryStatement myStatement = base.QueryManager.GetStatement(1288);

         SqlParameter myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ReceiptId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = ReceiptId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@StatusSystemCode";
         myParam.SqlDbType = SqlDbType.VarChar;
         myParam.Value = StatusSystemCode;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         SqlDataReader Rdr = myStatement.m_XQueryCommand.ExecuteReader();
         Rdr.Read();
         Rdr.Close();

         base.QueryManager.Dispose();
      }
      #endregion

      #region ADD RECEIPT IN BEGIN-SITUATION
      public int AddExtReceipt(int ReceiptNr, string InternalNr, int ThirdPartyId, string ExternalOrderNr, string ExternalPackingNr, DateTime ReceivedDate, string TargetStoreNr)
      {
         XQueryStatement myStatement = base.QueryManager.GetStatement(1217);


         SqlParameter myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ReceiptNr";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = ReceiptNr;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@InternalNr";
         myParam.SqlDbType = SqlDbType.VarChar;
         myParam.Value = InternalNr;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ThirdPartyId";
         myParam.SqlDbType = SqlDbType.Int;
         if (ThirdPartyId == -1) myParam.Value = System.DBNull.Value;
         else myParam.Value = ThirdPartyId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);


         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ExternalOrderNr";
         myParam.SqlDbType = SqlDbType.VarChar;
         myParam.Value = ExternalOrderNr;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ExternalPackingNr";
         myParam.SqlDbType = SqlDbType.VarChar;
         myParam.Value = ExternalPackingNr;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ReceivedDate";
         myParam.SqlDbType = SqlDbType.DateTime;
         myParam.Value = ReceivedDate;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@TargetStoreNr";
         myParam.SqlDbType = SqlDbType.VarChar;
         myParam.Value = TargetStoreNr;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         // Added last and left without a value, so the statement assigns it. The reader below must
         // close before it can be read.
         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ReceiptId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Direction = ParameterDirection.Output;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         SqlDataReader Rdr = myStatement.m_XQueryCommand.ExecuteReader();
         Rdr.Read();
         Rdr.Close();
         base.QueryManager.Dispose();

         // myParam points at this output parameter. A NULL result makes int.Parse throw
         // FormatException.
         return int.Parse(myParam.Value.ToString());
      }

      public int AddIntReceipt(int ReceiptNr, string InternalNr, int SourceStoreId, DateTime ReceivedDate, int TargetStoreId)
      {
         XQueryStatement myStatement = base.QueryManager.GetStatement(1233);

         SqlParameter myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ReceiptNr";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = ReceiptNr;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@InternalNr";
         myParam.SqlDbType = SqlDbType.VarChar;
         myParam.Value = InternalNr;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@SourceStoreId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = SourceStoreId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);


         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ReceivedDate";
         myParam.SqlDbType = SqlDbType.DateTime;
         myParam.Value = ReceivedDate;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@TargetStoreId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = TargetStoreId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ReceiptId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Direction = ParameterDirection.Output;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         SqlDataReader Rdr = myStatement.m_XQueryCommand.ExecuteReader();
         Rdr.Read();
         Rdr.Close();
         base.QueryManager.Dispose();

         // Same parse path as AddExtReceipt, so a NULL id throws FormatException.
         return int.Parse(myParam.Value.ToString());
      }

      #endregion

      #region MANAGE RECEIPTROWS IN BEGIN-SITUATION
      /// <summary>
      /// Inserts one receipt row and returns its new id. A second output value comes back through
      /// UnknownSkuId. All ten inputs are sent without sentinel mapping, so null Note or Remark
      /// strings are not converted to DBNull here.
      /// </summary>
      public int AddReceiptRow(int ReceiptId,string SkuNumber,int AmtReceived,int AmtCorrected,int ConditionStatusId,int SourceId,int StoreId,string Note,string Remark,int TargetStoreId,out int UnknownSkuId)
      {
         XQueryStatement myStatement = base.QueryManager.GetStatement(1214);

         SqlParameter myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ReceiptId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = ReceiptId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@SkuNumber";
         myParam.SqlDbType = SqlDbType.VarChar;
         myParam.Value = SkuNumber;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@AmtReceived";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = AmtReceived;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@AmtCorrected";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = AmtCorrected;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ConditionStatusId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = ConditionStatusId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@SourceId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = SourceId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@StoreId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = StoreId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@Note";
         myParam.SqlDbType = SqlDbType.VarChar;
         myParam.Value = Note;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@Remark";
         myParam.SqlDbType = SqlDbType.VarChar;
         myParam.Value = Remark;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@TargetStoreId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = TargetStoreId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         // Kept in its own variable because myParam is reused for the next parameter. Both output
         // values are still needed after execution.
         SqlParameter myReceiptRowId = myStatement.m_XQueryCommand.CreateParameter();
         myReceiptRowId.ParameterName = "@ReceiptRowId";
         myReceiptRowId.SqlDbType = SqlDbType.Int;
         myReceiptRowId.Direction = ParameterDirection.Output;
         myStatement.m_XQueryCommand.Parameters.Add(myReceiptRowId);

         // Second output. The statement may leave it NULL, which the code below turns into -1.
         SqlParameter myUnknownSkuId = myStatement.m_XQueryCommand.CreateParameter();
         myUnknownSkuId.ParameterName = "@UnknownSkuId";
         myUnknownSkuId.SqlDbType = SqlDbType.Int;
         myUnknownSkuId.Direction = ParameterDirection.Output;
         myStatement.m_XQueryCommand.Parameters.Add(myUnknownSkuId);

         // Closing the reader is what makes both output values readable.
         SqlDataReader Rdr = myStatement.m_XQueryCommand.ExecuteReader();
         Rdr.Read();
         Rdr.Close();
         base.QueryManager.Dispose();

         // NULL maps to -1, matching the -1 convention used for ids in this class. Otherwise the
         // value is parsed from its text form, so 15 yields 15.
         if (myUnknownSkuId.Value == System.DBNull.Value) UnknownSkuId = -1; else UnknownSkuId = int.Parse(myUnknownSkuId.Value.ToString());

         // The row id has no NULL guard. A NULL result makes int.Parse throw FormatException after
         // the query manager is already disposed.
         int receiptRowId =int.Parse(myReceiptRowId.Value.ToString());
         return receiptRowId;

      }

      /// <summary>
      /// Updates one receipt row in place, identified by ReceiptRowId. All fields are sent as
      /// given. The method takes no store or target parameters, unlike AddReceiptRow.
      /// </summary>
      public void UpdReceiptRow(int ReceiptRowId, int AmtReceived, int AmtCorrected, string SkuNumber, int ConditionStatusId, string Note, int SourceId, string Remark )
      {
         XQueryStatement myStatement = base.QueryManager.GetStatement(1215);

         SqlParameter myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ReceiptRowId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = ReceiptRowId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@AmtReceived";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = AmtReceived;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@AmtCorrected";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = AmtCorrected ;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@SkuNumber";
         myParam.SqlDbType = SqlDbType.VarChar;
         myParam.Value = SkuNumber;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ConditionStatusId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = ConditionStatusId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@Note";
         myParam.SqlDbType = SqlDbType.VarChar;
         myParam.Value = Note;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@SourceId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = SourceId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@Remark";
         myParam.SqlDbType = SqlDbType.VarChar;
         myParam.Value = Remark;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         SqlDataReader Rdr = myStatement.m_XQueryCommand.ExecuteReader();
         Rdr.Read();
         Rdr.Close();
         base.QueryManager.Dispose();
      }

      /// <summary>
      /// Deletes one receipt row by id. A non-existent id is passed to the statement unchanged, and
      /// this method reports nothing back.
      /// </summary>
      public void DelReceiptRow(int ReceiptRowId)
      {
         XQueryStatement myStatement = base.QueryManager.GetStatement(1216);

         SqlParameter myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ReceiptRowId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = ReceiptRowId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         SqlDataReader Rdr = myStatement.m_XQueryCommand.ExecuteReader();
         Rdr.Read();
         Rdr.Close();
         base.QueryManager.Dispose();
      }

      /// <summary>
      /// Runs the statement that removes the rows of one item within one receipt. It takes both ids
      /// and returns nothing.
      /// </summary>
      public void DelExtReceiptItemRows(int ReceiptId, int ItemId)
      {
         XQueryStatement myStatement = base.QueryManager.GetStatement(1230);

         SqlParameter myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ReceiptId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = ReceiptId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ItemId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = ItemId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         SqlDataReader Rdr = myStatement.m_XQueryCommand.ExecuteReader();
         Rdr.Read();
         Rdr.Close();
         base.QueryManager.Dispose();
      }
      #endregion

      #region SPECIALS
      /// <summary>
      /// Asks the statement for the next receipt number for the given InExt text. It returns the
      /// number and passes its display form through UIReceiptNr. Both values arrive as output
      /// parameters after the reader closes.
      /// </summary>
      public int MakeReceiptNr(string InExt, out string UIReceiptNr)
      {
         XQueryStatement myStatement = base.QueryManager.GetStatement(1219);

         SqlParameter myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@InExt";
         myParam.SqlDbType = SqlDbType.VarChar;
         myParam.Value = InExt;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         // The myParam variable is reassigned here, so later reads of myParam.Value return the
         // receipt number, not InExt.
         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ReceiptNr";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Direction = ParameterDirection.Output;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         SqlParameter myUIReceiptNr = myStatement.m_XQueryCommand.CreateParameter();
         myUIReceiptNr.ParameterName = "@UIReceiptNr";
         myUIReceiptNr.SqlDbType = SqlDbType.VarChar;
         // SqlClient requires a size on variable-length output parameters. The returned text is
         // limited to 20 characters.
         myUIReceiptNr.Size = 20;
         myUIReceiptNr.Direction = ParameterDirection.Output;
         myStatement.m_XQueryCommand.Parameters.Add(myUIReceiptNr);

         SqlDataReader Rdr = myStatement.m_XQueryCommand.ExecuteReader();
         Rdr.Read();
         Rdr.Close();
         base.QueryManager.Dispose();

         // This is a direct cast rather than a parse. A NULL result throws InvalidCastException.
         int retVal = (int)myParam.Value;
         // If the statement returns NULL, DBNull.ToString yields an empty string rather than null.
         UIReceiptNr = myUIReceiptNr.Value.ToString();
         return retVal;
      }

      public int MakeCorrectionReceipt(string InternalNr, string InExt)
      {
         XQueryStatement myStatement = base.QueryManager.GetStatement(1289);

         SqlParameter myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@InternalNr";
         myParam.SqlDbType = SqlDbType.VarChar;
         myParam.Value = InternalNr;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@InExt";
         myParam.SqlDbType = SqlDbType.VarChar;
         myParam.Value = InExt;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         SqlParameter myReceiptId = myStatement.m_XQueryCommand.CreateParameter();
         myReceiptId.ParameterName = "@ReceiptId";
         myReceiptId.SqlDbType = SqlDbType.Int;
         myReceiptId.Direction = ParameterDirection.Output;
         myStatement.m_XQueryCommand.Parameters.Add(myReceiptId);

         SqlDataReader Rdr = myStatement.m_XQueryCommand.ExecuteReader();
         Rdr.Read();
         Rdr.Close();
         base.QueryManager.Dispose();

         // This is a direct unboxing cast. A NULL output throws InvalidCastException.
         return (int)myReceiptId.Value;
      }

      /// <summary>
      /// Passes a receipt id and a receipt notice id to one statement and returns nothing. Neither
      /// id goes through the -1 to NULL mapping.
      /// </summary>
      public void InsReceiptDetail(int ReceiptId, int ReceiptNoticeId)
      {
         XQueryStatement myStatement = base.QueryManager.GetStatement(1222);

         SqlParameter myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ReceiptId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = ReceiptId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ReceiptNoticeId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = ReceiptNoticeId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         SqlDataReader Rdr = myStatement.m_XQueryCommand.ExecuteReader();
         Rdr.Read();
         Rdr.Close();
         base.QueryManager.Dispose();
      }

      /// <summary>
      /// Runs the delete statement for one receipt id. Nothing is returned, so a missing receipt is
      /// not reported here.
      /// </summary>
      public void DeleteReceipt(int ReceiptId)
      {
         XQueryStatement myStatement = base.QueryManager.GetStatement(1285);

         SqlParameter myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ReceiptId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = ReceiptId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         SqlDataReader Rdr = myStatement.m_XQueryCommand.ExecuteReader();
         Rdr.Read();
         Rdr.Close();
         base.QueryManager.Dispose();
      }
      #endregion

      #region MATRIX MANAGEMENT in BEGIN-SITUATION
      /// <summary>
      /// Fills an "ExtReceiptRows" table for one item in a receipt, split by a tab characteristic
      /// and a horizontal characteristic type. It is the only loader that catches a SqlException
      /// from Fill. The catch disposes the adapter and the query manager, then rethrows the error
      /// as LORROLIODataLogicException with the original message and inner exception.
      /// </summary>
      public DataSet GetReceiptRowsPerMatrix(int ItemId,int ReceiptId,int CharTypeIdTab,string CharValueTab,int CharTypeIdHorz)
      {
         XQueryStatement myStatement = base.QueryManager.GetStatement(1154);
         SqlDataAdapter MyDataAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);

         SqlParameter myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ItemId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = ItemId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ReceiptId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = ReceiptId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@CharTypeIdTab";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = CharTypeIdTab;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@CharValueTab";
         myParam.SqlDbType = SqlDbType.VarChar;
         myParam.Value = CharValueTab;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@CharTypeIdHorz";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = CharTypeIdHorz;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         SqlCommandBuilder MyCommandBuilder = new SqlCommandBuilder(MyDataAdapter);
         DataSet myDataSet = new DataSet();
         myDataSet.DataSetName = "ExtReceiptRows";
         // On success, control continues to the normal Dispose calls below. On a SqlException, the
         // catch releases the same resources before throwing, so neither path skips them.
         try { MyDataAdapter.Fill(myDataSet, "ExtReceiptRows"); }
         catch (SqlException e) { MyDataAdapter.Dispose(); base.QueryManager.Dispose(); throw new LORROLIODataLogicException(e.Message, e); }
           
         MyDataAdapter.Dispose();
         base.QueryManager.Dispose();

         return myDataSet;

      }

      /// <summary>
      /// Fills an "ExtReceiptRows" table for a whole receipt. The Met0Regels flag changes the rows
      /// returned, according to the statement.
      /// </summary>
      public DataSet GetReceiptRowsPerItem(int ReceiptId, bool Met0Regels)
      {
         XQueryStatement myStatement = base.QueryManager.GetStatement(1226);
         SqlDataAdapter MyDataAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);

         SqlParameter myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ReceiptId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = ReceiptId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@Met0Regels";
         myParam.SqlDbType = SqlDbType.VarChar;
         // The boolean travels as a one-letter VarChar: true becomes "T" and false becomes "F".
         if (Met0Regels) myParam.Value = "T"; else myParam.Value = "F";
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         SqlCommandBuilder MyCommandBuilder = new SqlCommandBuilder(MyDataAdapter);
         DataSet myDataSet = new DataSet();
         myDataSet.DataSetName = "ExtReceiptRows";
         MyDataAdapter.Fill(myDataSet, "ExtReceiptRows");

         MyDataAdapter.Dispose();
         base.QueryManager.Dispose();

         return myDataSet;

      }

      /// <summary>
      /// Fills a "ReceiptRows" table for one receipt, with LanguageId sent alongside.
      /// </summary>
      public DataSet GetReceiptRowsPerArticle(int ReceiptId, int LanguageId)
      {
         XQueryStatement myStatement = base.QueryManager.GetStatement(1227);
         SqlDataAdapter MyDataAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);

         SqlParameter myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ReceiptId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = ReceiptId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@LanguageId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = LanguageId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         SqlCommandBuilder MyCommandBuilder = new SqlCommandBuilder(MyDataAdapter);
         DataSet myDataSet = new DataSet();
         myDataSet.DataSetName = "ReceiptRows";
         MyDataAdapter.Fill(myDataSet, "ReceiptRows");

         MyDataAdapter.Dispose();
         base.QueryManager.Dispose();

         return myDataSet;

      }

      /// <summary>
      /// Despite returning a DataSet rather than a number, it fills a "SkuReceipts" table for one
      /// receipt row and SKU serial id. The ExIn character selects the variant on the statement
      /// side.
      /// </summary>
      public DataSet CountSkuOtherReceived ( int ReceiptRowId, int SkuSerialId, char ExIn )
      {
         XQueryStatement myStatement = base.QueryManager.GetStatement(1235);

         SqlDataAdapter MyDataAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);

         SqlParameter myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ReceiptRowId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = ReceiptRowId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@SkuSerialId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = SkuSerialId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ExternIntern";
         // A C# char maps to SqlDbType.Char here, so exactly one character is sent.
         myParam.SqlDbType = SqlDbType.Char;
         myParam.Value = ExIn;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         SqlCommandBuilder MyCommandBuilder = new SqlCommandBuilder(MyDataAdapter);

         DataSet myDataSet = new DataSet();
         myDataSet.DataSetName = "SkuReceipts";
         MyDataAdapter.Fill(myDataSet, "SkuReceipts");

         MyDataAdapter.Dispose();
         base.QueryManager.Dispose();

         return myDataSet;

      }

      /// <summary>
      /// Saves one matrix cell for an item on a receipt through a single statement. The statement
      /// answers with a row whose "Type" column says whether it failed. On "Error" the method
      /// throws LORROLIODataLogicException built from "Code" and "Message". Otherwise it returns
      /// true and hands back the row id and unknown-SKU id through the out parameters. Callers
      /// should take those ids in place of the ones they passed in.
      /// </summary>
      public bool MatrixUpdate(int mtxItemId,
      int mtxReceiptId,
      int mtxSkuSerialId,
      int mtxUnknownSkuId,
      int mtxReceiptRowId,
      int mtxAmountReceived,
      int mtxAmountCorrected,
      string mtxNote,
      string mtxSkuNumber,
      string mtxCharTypeStr,
      string mtxCharValueStr,
      out int mtxNewReceiptRowId,
      out int mtxNewUnknownSkuId)

      {
         // The method returns true whenever it returns normally, because the error branch throws
         // instead of returning false.
         bool ReturnValue = true;
         XQueryStatement myStatement = base.QueryManager.GetStatement(1155);

         SqlParameter myParam = myStatement.m_XQueryCommand.CreateParameter();
         // Parameter names are sent exactly as written.
         myParam.ParameterName = "@Itemid";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = mtxItemId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ReceiptId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = mtxReceiptId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@SkuSerialId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = mtxSkuSerialId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@UnknownSkuId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = mtxUnknownSkuId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@ReceiptRowId";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = mtxReceiptRowId;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@AmtReceived";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = mtxAmountReceived;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@AmtCorrected";
         myParam.SqlDbType = SqlDbType.Int;
         myParam.Value = mtxAmountCorrected;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@Note";
         myParam.SqlDbType = SqlDbType.VarChar;
         myParam.Value = mtxNote;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@SkuNumber";
         myParam.SqlDbType = SqlDbType.VarChar;
         myParam.Value = mtxSkuNumber;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@CharTypeStr";
         myParam.SqlDbType = SqlDbType.VarChar;
         // Only the characteristic-type string gets a null check. mtxCharValueStr and the other
         // strings are sent as given.
         if (mtxCharTypeStr == null) myParam.Value = System.DBNull.Value;
         else myParam.Value = mtxCharTypeStr ;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         myParam = myStatement.m_XQueryCommand.CreateParameter();
         myParam.ParameterName = "@CharValueStr";
         myParam.SqlDbType = SqlDbType.VarChar;
         myParam.Value = mtxCharValueStr;
         myStatement.m_XQueryCommand.Parameters.Add(myParam);

         // Declared outside the try so the reader stays in scope after it.
         SqlDataReader Rdr = null;
         // If execution fails, a message box shows the error text, the query manager is disposed,
         // and `throw;` rethrows the original exception with its stack intact.
         try { Rdr = myStatement.m_XQueryCommand.ExecuteReader(); }
         catch (Exception e) { System.Windows.Forms.MessageBox.Show(e.Message); base.QueryManager.Dispose(); throw; }

         // The first row carries the outcome columns. With no row at all, the column access below
         // throws InvalidOperationException.
         Rdr.Read();

         // The row is treated as an error only when "Type" is exactly "Error". Any other value,
         // including a different casing, falls into the success branch.
         if (Rdr["Type"].ToString() == "Error")
         {
            ReturnValue = false;
            // The message joins code and message with one space. For example, Code "E5" and
            // Message "bad qty" give "E5 bad qty".
            string errMsg = Rdr["Code"].ToString() + " " + Rdr["Message"].ToString();
            Rdr.Close();
            base.QueryManager.Dispose();
            throw new LORROLIODataLogicException(errMsg);

         }
         else
         {
            // Direct casts: the success row must hold non-NULL integers in both columns, or
            // InvalidCastException is thrown after the reader was opened.
            mtxNewReceiptRowId = (int)Rdr["NewReceiptRowId"];
            mtxNewUnknownSkuId = (int)Rdr["NewUnknownSkuId"];
         }
         // The reader is closed before the query manager is disposed, matching the order used by
         // the other methods.
         Rdr.Close();

         base.QueryManager.Dispose();
         base.QueryManager.Dispose();

         // Always true at this point.
         return ReturnValue;

      }
      #endregion

   }


}
