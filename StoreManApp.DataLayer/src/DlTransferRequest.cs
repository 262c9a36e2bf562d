/*
 * Reads and writes transfer requests, their rows, status history and client data through named
 * statements that QueryManager hands out by enum key. Each public method fetches one statement,
 * attaches typed SqlParameters, and runs it in one of three ways: filling a named table in a new
 * DataSet, running a reader whose rows are mostly ignored, or reading output parameters after
 * execution. Only LoadById uses the instance fields. It reads TransferRequestId as its key and
 * then overwrites all three fields. On the normal path every public method ends with
 * QueryManager.Dispose(), so one call is one complete round trip. Several methods use -1 or null
 * to mean "no value" and turn it into DBNull before sending.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using LORROLIO.Support.DataLayer;
using LORROLIO.Support;
using LORROLIO.Support.DataLayer.QueryManager;
using System.Windows.Forms;

namespace StoreManApp.DataLayer
{
	/// <summary>
	/// Data-access object for one transfer request. Apart from LoadById, the methods take
	/// everything they need as arguments, so one instance can serve unrelated requests one after
	/// another.
	/// </summary>
	public class DlTransferRequest: DataObjectBaseForms
	{
		//de private eigenschappen
		private int transferRequestId;
		/// <summary>
		/// Holds -1 until LoadById finds a row with a non-null TransferRequestNr.
		/// </summary>
		private int transferRequestNr;
		/// <summary>
		/// Holds null until LoadById finds a row with a non-null UITransferRequestNr.
		/// </summary>
		private string sUITransferRequestNr;
		//de constructor
		public DlTransferRequest()
		{
				// These are the same -1/-1/null values that LoadById writes when no row is found,
				// so a new object and a failed load look alike.
				transferRequestId = -1;
				transferRequestNr = -1;
				sUITransferRequestNr = null;
		}

    #region public properties
    public int TransferRequestId
    {
      get
      {
        return transferRequestId;
      }
      set
      {
        transferRequestId = value;
      }
    }
    /// <summary>
    /// Filled by LoadById from the TransferRequestNr column, or -1 when that column is NULL or no
    /// row exists.
    /// </summary>
    public int TransferRequestNr
    {
      get
      {
        return transferRequestNr;
      }
      set
      {
        transferRequestNr = value;
      }
    }
    /// <summary>
    /// Filled by LoadById from the UITransferRequestNr column, or null when that column is NULL or
    /// no row exists.
    /// </summary>
    public string UITransferRequestNr
    {
      get
      {
        return sUITransferRequestNr;
      }
      set
      {
        sUITransferRequestNr = value;
      }
    }
    #endregion

    /// The LoadById method pulls a trans request
    public bool LoadById()
    {

      // Both branches below assign bResult, so this starting value is never what the method
      // returns.
      bool bResult = true;
			// The statement is keyed by enum. The SQL it holds lives with QueryManager, not in
			// this class.
			XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement(enXQueryStatement.XDL_TransferRequestPerID);

			// The key comes from the transferRequestId field, not from an argument. Assign
			// TransferRequestId before calling LoadById.
			SqlParameter sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

			sqlParameter.ParameterName = "@TransferRequestId";
			sqlParameter.SqlDbType = SqlDbType.Int;
			sqlParameter.Value = transferRequestId;
			myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

			// Runs the lookup. Only the first row returned is used.
			SqlDataReader dataReader = myStatement.m_XQueryCommand.ExecuteReader();

			// If the statement returns several rows, only the first one fills the fields and the
			// rest are never read.
			if(dataReader.Read()) //data gevonden
      {
        // Each column is checked for DBNull by ordinal before the cast, because unboxing DBNull
        // into int would throw InvalidCastException.
        if(dataReader.IsDBNull(dataReader.GetOrdinal("TransferRequestId"))) 
        {
          transferRequestId = -1;
        }
        else
        {
          // The unbox to int needs the column to be a SQL int. A bigint or decimal column would
          // throw here.
          transferRequestId = (int)dataReader["TransferRequestId"];
        }
        if(dataReader.IsDBNull(dataReader.GetOrdinal("TransferRequestNr"))) 
        {
          transferRequestNr = -1;
        }
        else
        {
          // Same rule as TransferRequestId: NULL becomes -1, and any other value must be a SQL
          // int.
          transferRequestNr = (int)dataReader["TransferRequestNr"];
        }
        if(dataReader.IsDBNull(dataReader.GetOrdinal("UITransferRequestNr"))) 
        {
          sUITransferRequestNr = null;
        }
        else
        {
          // A NULL column becomes a null reference, so callers must tolerate null in
          // UITransferRequestNr.
          sUITransferRequestNr = (string)dataReader["UITransferRequestNr"];
        }
				// A row was found, even if some of its columns were NULL and became sentinels.
				bResult = true;
			}
			else
			{	//geen trans request gevonden
        // Resetting all three fields stops values from an earlier successful load from surviving a
        // failed lookup on the same instance.
        transferRequestId = -1;
        transferRequestNr = -1;
        sUITransferRequestNr = null;
				bResult = false;
			}

			// The reader is closed before QueryManager.Dispose, so the connection is not released
			// while a reader is still open on it.
			dataReader.Close();
			QueryManager.Dispose();

      // True means a row existed, false means none. Either way the fields have been overwritten.
      return bResult;
    }

    /// The GetTransferReqNrs method pulls the transfer request numbers
    /// @return DataSet
    public DataSet GetTransferReqNrs()
    {
			// Takes no parameters. The statement alone decides which numbers are returned.
			XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement(enXQueryStatement.XDL_TransferReqNrs);

			DataSet dataSet;
			// The adapter wraps the prepared command as its SelectCommand, and Fill runs it.
			SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);
			// The builder attaches itself to the adapter and only affects the insert, update and
			// delete commands. Fill uses just the select command.
			new SqlCommandBuilder(sqlDataAdapter);

			dataSet = new DataSet();
			// Callers find the rows under the table name passed to Fill, "TransferRequestNrs",
			// inside this DataSet.
			dataSet.DataSetName = "TransferRequestNrs";

			// Fill opens and closes the connection itself if it is not already open, and copies
			// all rows into memory.
			sqlDataAdapter.Fill(dataSet, "TransferRequestNrs");
			// The DataSet is disconnected from the database, so disposing the adapter and
			// QueryManager does not empty it.
			sqlDataAdapter.Dispose();

			QueryManager.Dispose();

			// Returns a DataSet with one table of transfer request numbers. The table can be
			// empty.
			return dataSet;
    }

    /// The GetTransferReqsByCriteria method pulls transfer requests
    /// @return DataSet
    public DataSet GetTransferReqsByCriteria(DlTransferReqCrit crits)
    {
      // run query
      XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement(enXQueryStatement.XDL_TransferReqPage);

      // XDL_TransferReqPage is shared with GetTransferReqByTransferReqId. Here the id is NULL and
      // the criteria carry values; there the id carries a value and the criteria are all NULL.
      SqlParameter sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@TransferRequestId";
      sqlParameter.SqlDbType = SqlDbType.Int;
      // DBNull.Value sends an explicit SQL NULL. A plain null would leave the parameter without a
      // value.
      sqlParameter.Value = System.DBNull.Value;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      // parameters vullen
      VulCriteriaParms(myStatement, crits);
      // execute
      SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);
      // As in the other DataSet loaders, the builder only touches update commands. Fill runs the
      // select built from the eight parameters.
      new SqlCommandBuilder(sqlDataAdapter);

      DataSet dataSet = new DataSet();
      // The result table is named "TransferRequest", the same name GetTransferReqByTransferReqId
      // uses, so callers can read either result the same way.
      dataSet.DataSetName = "TransferRequest";

      // Fills one table with every transfer request that matches the criteria. No match gives an
      // empty table, not an exception.
      sqlDataAdapter.Fill(dataSet, "TransferRequest");
      sqlDataAdapter.Dispose();

      QueryManager.Dispose();

      // Returns the filled DataSet. Nothing else in this object changes.
      return dataSet;
    }
    /// <summary>
    /// Adds the seven criteria parameters in a fixed order and with the same names and types as
    /// VulNullParms, so the shared statement always receives the same parameter set. A parameter
    /// added here must also be added there. crits and crits.selClient are dereferenced directly, so
    /// neither may be null.
    /// </summary>
    private void VulCriteriaParms(XQueryManager.XQueryStatement myStatement, DlTransferReqCrit crits) 
    {

      SqlParameter sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@StatusGroupCode";
      sqlParameter.SqlDbType = SqlDbType.VarChar;
      // StatusGroupCode is passed exactly as given, without the null-to-DBNull mapping that
      // StatusSystemCode gets below.
      sqlParameter.Value = crits.StatusGroupCode;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@FromDate";
      sqlParameter.SqlDbType = SqlDbType.DateTime;
      // FromDate and ToDate are assigned directly from the criteria object, with no conversion or
      // range check in this method.
      sqlParameter.Value = crits.FromDate;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@ToDate";
      sqlParameter.SqlDbType = SqlDbType.DateTime;
      sqlParameter.Value = crits.ToDate;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@LocalClientId";
      sqlParameter.SqlDbType = SqlDbType.Int;
      // -1 means "no local client filter" and is sent as NULL. For example, LocalClientId -1
      // becomes NULL, while 42 becomes 42.
      if (crits.selClient.LocalClientId == -1)
      {
        sqlParameter.Value = System.DBNull.Value;
      }
      else
      {
        sqlParameter.Value = crits.selClient.LocalClientId;
      }
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@ClientId";
      sqlParameter.SqlDbType = SqlDbType.Int;
      // ClientId is checked on its own, so the local and the other client id can each be filtered
      // or left open separately.
      if (crits.selClient.ClientId == -1)
      {
        sqlParameter.Value = System.DBNull.Value;
      }
      else
      {
        sqlParameter.Value = crits.selClient.ClientId;
      }
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@EmployeeId";
      sqlParameter.SqlDbType = SqlDbType.Int;
      // EmployeeId -1 likewise becomes NULL, so an unset employee does not restrict the result.
      if (crits.EmployeeId == -1)
      {
        sqlParameter.Value = System.DBNull.Value;
      }
      else
      {
        sqlParameter.Value = crits.EmployeeId;
      }
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@StatusSystemCode";
      sqlParameter.SqlDbType = SqlDbType.VarChar;
      // exact opgeroepen status meegeven
      if (crits.StatusSystemCode == null)
      {
        sqlParameter.Value = System.DBNull.Value;
      }
      else
      {
        sqlParameter.Value = crits.StatusSystemCode;
      }
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

    }

    /// The GetTransferReqByTransferReqId method pulls one transfer request
    /// @return DataSet
    public DataSet GetTransferReqByTransferReqId(int TransferRequestId)
    {

      // run query
      XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement(enXQueryStatement.XDL_TransferReqPage);

      // Here the id carries the value and VulNullParms sets every criterion to NULL, which turns
      // the shared page statement into a single-id lookup.
      SqlParameter sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@TransferRequestId";
      sqlParameter.SqlDbType = SqlDbType.Int;
      sqlParameter.Value = TransferRequestId;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      // parameters vullen
      VulNullParms(myStatement);

      // execute
      SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);
      new SqlCommandBuilder(sqlDataAdapter);

      DataSet dataSet = new DataSet();
      dataSet.DataSetName = "TransferRequest";

      // Uses the same "TransferRequest" table name as the criteria search. An unknown id gives an
      // empty table.
      sqlDataAdapter.Fill(dataSet, "TransferRequest");
      sqlDataAdapter.Dispose();

      QueryManager.Dispose();

      return dataSet;

    }
    /// <summary>
    /// Adds the same seven parameters as VulCriteriaParms, every one with DBNull.Value. The names
    /// and SqlDbTypes must match that method's, because both feed XDL_TransferReqPage.
    /// </summary>
    private void VulNullParms(XQueryManager.XQueryStatement myStatement) 
    {

      SqlParameter sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@StatusGroupCode";
      sqlParameter.SqlDbType = SqlDbType.VarChar;
      sqlParameter.Value = System.DBNull.Value;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@FromDate";
      sqlParameter.SqlDbType = SqlDbType.DateTime;
      sqlParameter.Value = System.DBNull.Value;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@ToDate";
      sqlParameter.SqlDbType = SqlDbType.DateTime;
      sqlParameter.Value = System.DBNull.Value;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@LocalClientId";
      sqlParameter.SqlDbType = SqlDbType.Int;
      sqlParameter.Value = System.DBNull.Value;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@ClientId";
      sqlParameter.SqlDbType = SqlDbType.Int;
      sqlParameter.Value = System.DBNull.Value;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@EmployeeId";
      sqlParameter.SqlDbType = SqlDbType.Int;
      sqlParameter.Value = System.DBNull.Value;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);
      
      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@StatusSystemCode";
      sqlParameter.SqlDbType = SqlDbType.VarChar;
      sqlParameter.Value = System.DBNull.Value;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

    }

    /// The GetTransferReqStatusList method pulls the status list of a transfer request
    /// @return DataSet
    public DataSet GetTransferReqStatusList(int TransferRequestId)
    {

      // run query
      XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement(enXQueryStatement.XDL_StatusListPerEntity);

      // The adapter only keeps a reference to the command, so the parameters added below still
      // apply when Fill runs.
      SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);

      SqlParameter sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@EntityId";
      sqlParameter.SqlDbType = SqlDbType.Int;
      // The transfer request id is sent as the generic @EntityId, because the statement serves
      // status lists for several entity types.
      sqlParameter.Value = TransferRequestId;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@EntityTypeSystemCode";
      sqlParameter.SqlDbType = SqlDbType.VarChar;
      // The literal "TransferRequest" selects this entity type. It is the only value this class
      // ever sends for @EntityTypeSystemCode.
      sqlParameter.Value = "TransferRequest";
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      new SqlCommandBuilder(sqlDataAdapter);


      DataSet dataSet = new DataSet();
      dataSet.DataSetName = "StatusList";

      // Fills a table named "StatusList". An id with no status history gives an empty table.
      sqlDataAdapter.Fill(dataSet, "StatusList");
      sqlDataAdapter.Dispose();

      QueryManager.Dispose();

      return dataSet;

    }

    /// The ChgTransferReq method changes a transfer req
    public void ChgTransferReq(
      int TransferRequestId, 
      DateTime TransferReqDate, 
      string ReceiptClientAction, 
      int StatusIdClientAction, 
      int SnoozeDays)
    {
      // vul command parms
      XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement(enXQueryStatement.XDL_ChgTransferRequest);

      // All five arguments are sent as given. Unlike the client methods, nothing here maps -1 or
      // null to DBNull.
      SqlParameter sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@TransferRequestId";
      sqlParameter.SqlDbType = SqlDbType.Int;
      sqlParameter.Value = TransferRequestId;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@TransferRequestDate";
      sqlParameter.SqlDbType = SqlDbType.DateTime;
      sqlParameter.Value = TransferReqDate;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@ReceiptClientAction";
      sqlParameter.SqlDbType = SqlDbType.VarChar;
      // A null ReceiptClientAction is assigned as a plain null, not converted to DBNull.
      sqlParameter.Value = ReceiptClientAction;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@StatusIdClientAction";
      sqlParameter.SqlDbType = SqlDbType.Int;
      sqlParameter.Value = StatusIdClientAction;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@SnoozeDays";
      sqlParameter.SqlDbType = SqlDbType.Int;
      sqlParameter.Value = SnoozeDays;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      // Running a reader is what executes the change. Any result row is read once and ignored.
      SqlDataReader dataReader = myStatement.m_XQueryCommand.ExecuteReader();

      // The return value of Read is not checked, so the statement returning no rows is not treated
      // as an error.
      dataReader.Read();

      // The reader must be closed before QueryManager.Dispose, or the connection would be released
      // with a reader still open on it.
      dataReader.Close();
      QueryManager.Dispose();

    }

    /// The ChgTransferReqClient method changes the client of a transfer req
    public void ChgTransferReqClient(
      int TransferRequestId, 
      int LocalClientId, 
      int OsClientId, 
      string OsClientNumber, 
      string OsClientName)
    {
      // vul command parms
      XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement(enXQueryStatement.XDL_ChgTransferRequestClient);

      // Updates only the client fields of an existing transfer request. The id itself is always
      // sent as given.
      SqlParameter sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@TransferRequestId";
      sqlParameter.SqlDbType = SqlDbType.Int;
      sqlParameter.Value = TransferRequestId;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@LocalClientId";
      sqlParameter.SqlDbType = SqlDbType.Int;
      // LocalClientId -1 is sent as NULL, which lets a request carry no local client.
      if (LocalClientId == -1)
      {
        sqlParameter.Value = System.DBNull.Value;
      }
      else
      {
        sqlParameter.Value = LocalClientId;
      }
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@ClientId";
      sqlParameter.SqlDbType = SqlDbType.Int;
      // OsClientId -1 also turns the client number and name below into NULL.
      if (OsClientId == -1)
      {
        sqlParameter.Value = System.DBNull.Value;
      }
      else
      {
        sqlParameter.Value = OsClientId;
      }
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@ClientNumber";
      sqlParameter.SqlDbType = SqlDbType.VarChar;
      // The number follows OsClientId, not its own value. With OsClientId -1, a given
      // OsClientNumber such as "1001" is still sent as NULL.
      if (OsClientId == -1)
      {
        sqlParameter.Value = System.DBNull.Value;
      }
      else
      {
        sqlParameter.Value = OsClientNumber;
      }
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@ClientName";
      sqlParameter.SqlDbType = SqlDbType.VarChar;
      // The same rule applies to the name. Id, number and name are either all sent or all NULL.
      if (OsClientId == -1)
      {
        sqlParameter.Value = System.DBNull.Value;
      }
      else
      {
        sqlParameter.Value = OsClientName;
      }
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      // Executes the update. Any returned row is read once and ignored.
      SqlDataReader dataReader = myStatement.m_XQueryCommand.ExecuteReader();

      dataReader.Read();

      dataReader.Close();
      QueryManager.Dispose();
    }

    /// The ChgTransferReqStatus method changes the status of a transfer req
    public void ChgTransferReqStatus(int TransferRequestId, string StatusSystemCode)
    {

      // vul command parms
      XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement(enXQueryStatement.XDL_ChgTransferReqStatus);

      // Sets the status by system code, not by numeric id. Which codes are allowed is decided by
      // the statement.
      SqlParameter sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@TransferRequestId";
      sqlParameter.SqlDbType = SqlDbType.Int;
      sqlParameter.Value = TransferRequestId;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@StatusSystemCode";
      sqlParameter.SqlDbType = SqlDbType.VarChar;
      // StatusSystemCode is passed through unchanged. A null reference is not converted to DBNull
      // here.
      sqlParameter.Value = StatusSystemCode;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      // Executes the status change. Any returned row is ignored.
      SqlDataReader dataReader = myStatement.m_XQueryCommand.ExecuteReader();
      dataReader.Read();

      dataReader.Close();
      QueryManager.Dispose();

    }

    /// The AddTransferReq method adds a transfer req and returns the new found TransferRequestId
    public int AddTransferReq(int TransferRequestNr, 
      int LocalClientId, 
      int OsClientId, 
      string OsClientNumber, 
      string OsClientName, 
      string ReceiptClientAction, 
      DateTime TransferReqDate)
    {
      // vul command parms
      XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement(enXQueryStatement.XDL_AddTransferRequest);

      // TransferRequestNr is sent as given. MakeTransferReqNr is the method in this class that
      // produces a new number.
      SqlParameter sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@TransferRequestNr";
      sqlParameter.SqlDbType = SqlDbType.Int;
      sqlParameter.Value = TransferRequestNr;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@LocalClientId";
      sqlParameter.SqlDbType = SqlDbType.Int;
      // LocalClientId -1 means no local client and becomes NULL.
      if (LocalClientId == -1)
      {
        sqlParameter.Value = System.DBNull.Value;
      }
      else
      {
        sqlParameter.Value = LocalClientId;
      }
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@ClientId";
      sqlParameter.SqlDbType = SqlDbType.Int;
      // OsClientId decides for three parameters at once: with -1, the ClientId, ClientNumber and
      // ClientName parameters are all NULL, whatever the arguments hold.
      if (OsClientId == -1)
      {
        sqlParameter.Value = System.DBNull.Value;
      }
      else
      {
        sqlParameter.Value = OsClientId;
      }
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@ClientNumber";
      sqlParameter.SqlDbType = SqlDbType.VarChar;
      // Uses the same OsClientId test as in ChgTransferReqClient, so a new request and a changed
      // one follow the same client rule.
      if (OsClientId == -1)
      {
        sqlParameter.Value = System.DBNull.Value;
      }
      else
      {
        sqlParameter.Value = OsClientNumber;
      }
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@ClientName";
      sqlParameter.SqlDbType = SqlDbType.VarChar;
      if (OsClientId == -1)
      {
        sqlParameter.Value = System.DBNull.Value;
      }
      else
      {
        sqlParameter.Value = OsClientName;
      }
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@TransferRequestDate";
      sqlParameter.SqlDbType = SqlDbType.DateTime;
      // The date goes out as SqlDbType.DateTime and is stored with that type's precision.
      sqlParameter.Value = TransferReqDate;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@ReceiptClientAction";
      sqlParameter.SqlDbType = SqlDbType.VarChar;
      sqlParameter.Value = ReceiptClientAction;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      // This output parameter receives the new id. Int parameters need no Size.
      sqlParameter.ParameterName = "@TransferRequestId";
      sqlParameter.SqlDbType = SqlDbType.Int;
      // The value is only readable after execution, and it is taken from sqlParameter below.
      sqlParameter.Direction = ParameterDirection.Output;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);


      // execute sql
      SqlDataReader dataReader = myStatement.m_XQueryCommand.ExecuteReader();
      dataReader.Read();

      // SqlClient fills output parameters only after the reader is closed, so the close must come
      // before the value is read.
      dataReader.Close();
      QueryManager.Dispose();

			// sqlParameter still points at the output parameter because it was the last one
			// assigned. If the database leaves it NULL, ToString gives an empty string and
			// int.Parse throws FormatException.
			int newTransferReqId = int.Parse(sqlParameter.Value.ToString());

      // The id the database assigned to the new transfer request, for use in later row calls.
      return newTransferReqId;

    }

    /// The DelTransferRequestRow method deletes a trans request row
    public void DelTransferRequestRow(int TransferRequestRowId)
    {
      // vul command parms
      XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement(enXQueryStatement.XDL_DelTransferRequestRow);

      // Deletes one row by its own id. The id of its transfer request is not needed.
      SqlParameter sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@TransferRequestRowId";
      sqlParameter.SqlDbType = SqlDbType.Int;
      sqlParameter.Value = TransferRequestRowId;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      // execute sql
      SqlDataReader dataReader = myStatement.m_XQueryCommand.ExecuteReader();
      dataReader.Read();

      dataReader.Close();
      QueryManager.Dispose();

    }

    /// The DelTransferReqItemRows method deletes all transfer request rows of an item
    public void DelTransferReqItemRows(int TransferRequestId, int ItemId)
    {
      // vul command parms
      XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement(enXQueryStatement.XDL_DelTransferRequestItemRows);

      // Both keys are sent: the transfer request and the item whose rows go.
      SqlParameter sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@TransferRequestId";
      sqlParameter.SqlDbType = SqlDbType.Int;
      sqlParameter.Value = TransferRequestId;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@ItemId";
      sqlParameter.SqlDbType = SqlDbType.Int;
      sqlParameter.Value = ItemId;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      // execute sql
      SqlDataReader dataReader = myStatement.m_XQueryCommand.ExecuteReader();
      dataReader.Read();

      dataReader.Close();
      QueryManager.Dispose();

    }

    /// The AddTransferRequestRow method inserts a new transfer request row
    public int AddTransferRequestRow(int TransferRequestId, string SkuNumber, int AmtRequested, string Remark)
    {

      // vul command parms
      XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement(enXQueryStatement.XDL_AddTransferRequestRow);

      // The new row joins the transfer request given here. The SKU is sent by number, not by id.
      SqlParameter sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@TransferRequestId";
      sqlParameter.SqlDbType = SqlDbType.Int;
      sqlParameter.Value = TransferRequestId;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@SkuNumber";
      sqlParameter.SqlDbType = SqlDbType.VarChar;
      // SkuNumber and Remark are passed as given. A null reference is not mapped to DBNull.
      sqlParameter.Value = SkuNumber;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@AmtRequested";
      sqlParameter.SqlDbType = SqlDbType.Int;
      sqlParameter.Value = AmtRequested;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@Remark";
      sqlParameter.SqlDbType = SqlDbType.VarChar;
      sqlParameter.Value = Remark;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      // Output parameter that receives the new row id. It is read after the reader is closed.
      sqlParameter.ParameterName = "@TransferRequestRowId";
      sqlParameter.SqlDbType = SqlDbType.Int;
      sqlParameter.Direction = ParameterDirection.Output;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);


      // execute sql
      SqlDataReader dataReader;
      // If execution throws, QueryManager is still disposed, and the bare throw keeps the original
      // exception and its stack trace.
      try { dataReader = myStatement.m_XQueryCommand.ExecuteReader(); }
      catch { QueryManager.Dispose(); throw; }
      dataReader.Read();

      // Closing the reader first makes the output parameter value available.
      dataReader.Close();
      QueryManager.Dispose();

			// sqlParameter is the output parameter, the last one assigned. NULL would end in a
			// FormatException from int.Parse.
			int newTransferReqRowId = int.Parse(sqlParameter.Value.ToString());

      // The id of the inserted row, the same value a later UpdTransferRequestRow or
      // DelTransferRequestRow call expects.
      return newTransferReqRowId;

    }

    /// The UpdTransferRequestRow method updates a transfer request row
    public void UpdTransferRequestRow(int TransferRequestRowId, int AmtRequested, string Remark)
    {
      // vul command parms
      XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement(enXQueryStatement.XDL_UpdTransferRequestRow);

      // Changes the amount and remark of an existing row. The SKU has its own method.
      SqlParameter sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@TransferRequestRowId";
      sqlParameter.SqlDbType = SqlDbType.Int;
      sqlParameter.Value = TransferRequestRowId;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@AmtRequested";
      sqlParameter.SqlDbType = SqlDbType.Int;
      sqlParameter.Value = AmtRequested;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@Remark";
      sqlParameter.SqlDbType = SqlDbType.VarChar;
      // Remark is passed unchanged. A null reference is not converted to DBNull.
      sqlParameter.Value = Remark;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      // execute sql
      SqlDataReader dataReader = myStatement.m_XQueryCommand.ExecuteReader();
      dataReader.Read();

      dataReader.Close();
      QueryManager.Dispose();

    }

    /// The UpdTransferRequestRowSkuNr method updates a transfer request row sku nr
    public void UpdTransferRequestRowSkuNr(int TransferRequestRowId, string SkuNumber)
    {
      // vul command parms
      XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement(enXQueryStatement.XDL_UpdTransferRequestRowSkuNr);

      // Changes only the SKU number of the row, leaving amount and remark as they are.
      SqlParameter sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@TransferRequestRowId";
      sqlParameter.SqlDbType = SqlDbType.Int;
      sqlParameter.Value = TransferRequestRowId;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@SkuNumber";
      sqlParameter.SqlDbType = SqlDbType.VarChar;
      sqlParameter.Value = SkuNumber;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      // execute sql
      SqlDataReader dataReader = myStatement.m_XQueryCommand.ExecuteReader();
      dataReader.Read();

      dataReader.Close();
      QueryManager.Dispose();

    }

    /// The TransferRequestRowMerge method merges two transfer request rows
    public void TransferRequestRowMerge(int TransferRequestRowId1, int TransferRequestRowId2)
    {

      // vul command parms
      XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement(enXQueryStatement.XDL_TransferRequestRowMerge);

      // The two row ids go out as separate named parameters. Which row remains after the merge is
      // decided by the statement.
      SqlParameter sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@TransferRequestRowId1";
      sqlParameter.SqlDbType = SqlDbType.Int;
      sqlParameter.Value = TransferRequestRowId1;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@TransferRequestRowId2";
      sqlParameter.SqlDbType = SqlDbType.Int;
      sqlParameter.Value = TransferRequestRowId2;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      // execute sql
      SqlDataReader dataReader = myStatement.m_XQueryCommand.ExecuteReader();
      dataReader.Read();

      dataReader.Close();
      QueryManager.Dispose();

    }

    /// The CancelTransferReq method cancels a transfer req
    public void CancelTransferReq(int TransferRequestId, string EmployeeLogName, string Remark)
    {

      // vul command parms
      XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement(enXQueryStatement.XDL_CancelTransferReq);

      // Cancelling records the employee log name and a remark along with the id.
      SqlParameter sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@TransferRequestId";
      sqlParameter.SqlDbType = SqlDbType.Int;
      sqlParameter.Value = TransferRequestId;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@EmployeeLogName";
      sqlParameter.SqlDbType = SqlDbType.VarChar;
      sqlParameter.Value = EmployeeLogName;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@Remark";
      sqlParameter.SqlDbType = SqlDbType.VarChar;
      sqlParameter.Value = Remark;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      // execute sql
      SqlDataReader dataReader = myStatement.m_XQueryCommand.ExecuteReader();
      dataReader.Read();
      // The reader is closed before QueryManager.Dispose.
      dataReader.Close();

      QueryManager.Dispose();

    }

    /// The CompleteTransferReq method completes a transfer req
    /// @return StatusSystemCode
    public string CompleteTransferReq(int TransferRequestId, string EmployeeLogName, string Remark)
    {
      
      // Overwritten from the output parameter before returning, so "" never reaches the caller.
      string StatusSystemCode = "";
      // vul command parms
      XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement(enXQueryStatement.XDL_CompleteTransferReq);

      // Sends the same id, employee log name and remark as CancelTransferReq, plus one output
      // parameter.
      SqlParameter sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@TransferRequestId";
      sqlParameter.SqlDbType = SqlDbType.Int;
      sqlParameter.Value = TransferRequestId;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@EmployeeLogName";
      sqlParameter.SqlDbType = SqlDbType.VarChar;
      sqlParameter.Value = EmployeeLogName;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@Remark";
      sqlParameter.SqlDbType = SqlDbType.VarChar;
      sqlParameter.Value = Remark;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      SqlParameter spStatus = myStatement.m_XQueryCommand.CreateParameter();

      // Output parameter for the status that results from completing the request.
      spStatus.ParameterName = "@StatusSystemCode";
      spStatus.SqlDbType = SqlDbType.VarChar;
      // SqlClient needs a Size for variable-length output parameters. A returned code longer than
      // 40 characters is truncated to 40.
      spStatus.Size = 40;
      spStatus.Direction = ParameterDirection.Output;
      myStatement.m_XQueryCommand.Parameters.Add(spStatus);

      // ExecuteNonQuery opens no reader, so the output value can be read right after it returns.
      myStatement.m_XQueryCommand.ExecuteNonQuery();
      // The cast to string throws InvalidCastException if the statement leaves the output as NULL,
      // because DBNull cannot be cast to string.
      StatusSystemCode = (string)spStatus.Value;

      QueryManager.Dispose();

      return StatusSystemCode;

    }

    /// The MakeTransferReqNr method makes a new transfer req number and returns it
    public int MakeTransferReqNr( out string UITransferRequestNr )
    {

      // vul command parms
      XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement(enXQueryStatement.XDL_MakeTransferRequestNr);

      // Takes no input. Both values come back as output parameters.
      SqlParameter sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@TransferRequestNr";
      sqlParameter.SqlDbType = SqlDbType.Int;
      sqlParameter.Direction = ParameterDirection.Output;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      // Kept in a separate variable because both outputs have to be read after execution, and
      // sqlParameter still refers to the number.
      SqlParameter outputParameter = myStatement.m_XQueryCommand.CreateParameter();

      outputParameter.ParameterName = "@UITransferRequestNr";
      outputParameter.SqlDbType = SqlDbType.VarChar;
      // Size 20 is required for the varchar output. A longer display number would come back
      // truncated to 20 characters.
      outputParameter.Size = 20;
      outputParameter.Direction = ParameterDirection.Output;
      myStatement.m_XQueryCommand.Parameters.Add(outputParameter);

      // execute sql
      SqlDataReader dataReader = myStatement.m_XQueryCommand.ExecuteReader();
      dataReader.Read();

      // The reader is closed before the outputs are read, because SqlClient fills them only after
      // closing.
      dataReader.Close();
      QueryManager.Dispose();

			// Unboxes straight to int. A NULL output would throw InvalidCastException.
			int newTransferRequestNr = (int)sqlParameter.Value;
			// The display form of the number is returned through the out argument. A NULL output
			// becomes an empty string through DBNull.ToString.
			UITransferRequestNr = outputParameter.Value.ToString();

      // The numeric transfer request number, for example for AddTransferReq.
      return newTransferRequestNr;

    }

    /// The InsTransferReqDetail method creates Transfer detail rows for a new transfer request
		public void InsTransferReqDetail(int TransferRequestId, int TransferReqOrderId)
    {
      // vul command parms
		  XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement(enXQueryStatement.XDL_TransferDetailIns);

      // Creates detail rows for the request from the order given by TransferReqOrderId.
      SqlParameter sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@TransferRequestId";
      sqlParameter.SqlDbType = SqlDbType.Int;
      sqlParameter.Value = TransferRequestId;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

			sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

			sqlParameter.ParameterName = "@TransferReqOrderId";
			sqlParameter.SqlDbType = SqlDbType.Int;
			sqlParameter.Value = TransferReqOrderId;
			myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      // execute sql
      SqlDataReader dataReader = myStatement.m_XQueryCommand.ExecuteReader();
      dataReader.Read();

      dataReader.Close();
      QueryManager.Dispose();

    }

    /// The DeleteTransferReq method deletes a transfer request
    public void DeleteTransferReq( int TransferRequestId )
    {
      // vul command parms
			XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement(enXQueryStatement.XDL_DeleteTransferRequest);

      // Deletes the transfer request by id. What happens to its rows is decided by the statement.
      SqlParameter sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@TransferRequestId";
      sqlParameter.SqlDbType = SqlDbType.Int;
      sqlParameter.Value = TransferRequestId;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      // execute sql
      SqlDataReader dataReader = myStatement.m_XQueryCommand.ExecuteReader();
      dataReader.Read();

      dataReader.Close();
      QueryManager.Dispose();

    }

    /// The GetTransferRequestRowsPerMatrix method pulls the transfer request rows per matrix
    /// @return DataSet
    public DataSet GetTransferRequestRowsPerMatrix(int ItemId, int TransferRequestId, int CharTypeIdTab, string CharValueTab, int CharTypeIdHorz)
    {

      // run query
			XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement(enXQueryStatement.XDL_TransferRequestRowsPerMatrix);

      // Created before the parameters are added. It shares the command, so they still take effect
      // when Fill runs.
      SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);

      SqlParameter sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@ItemId";
      sqlParameter.SqlDbType = SqlDbType.Int;
      // The @ in @ItemId is C# verbatim-identifier syntax and names the same ItemId argument. Only
      // the quoted ParameterName carries SQL's @.
      sqlParameter.Value = @ItemId;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@TransferRequestId";
      sqlParameter.SqlDbType = SqlDbType.Int;
      sqlParameter.Value = TransferRequestId;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@CharTypeIdTab";
      sqlParameter.SqlDbType = SqlDbType.Int;
      // @CharTypeIdTab is again just the CharTypeIdTab argument written with a verbatim prefix.
      sqlParameter.Value = @CharTypeIdTab;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@CharValueTab";
      sqlParameter.SqlDbType = SqlDbType.VarChar;
      // CharValueTab is passed as given. Unlike TransferRequestDeleteAmounts, null is not mapped
      // to DBNull here.
      sqlParameter.Value = CharValueTab;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@CharTypeIdHorz";
      sqlParameter.SqlDbType = SqlDbType.Int;
      // @CharTypeIdHorz is the CharTypeIdHorz argument. The @ has no effect on its value.
      sqlParameter.Value = @CharTypeIdHorz;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      new SqlCommandBuilder(sqlDataAdapter);

      DataSet dataSet = new DataSet();
      dataSet.DataSetName = "TransferRequestRows";

      // This is the only loader whose Fill failures are handled. A SqlException triggers cleanup
      // before it is wrapped.
      try 
      {
        sqlDataAdapter.Fill(dataSet, "TransferRequestRows");
      }
      catch (SqlException ex)
      {
        // Disposing here mirrors the normal path, so a failed query still releases the adapter and
        // QueryManager.
        sqlDataAdapter.Dispose();
        QueryManager.Dispose();
        // The original SqlException is kept as the inner exception, and its message is reused.
        // Other exception types pass through without this cleanup.
        throw new LORROLIODataLogicException(ex.Message, ex);
      }

      sqlDataAdapter.Dispose();

      QueryManager.Dispose();

      // Returns the "TransferRequestRows" table filled for the given item, request and
      // characteristic values.
      return dataSet;

    }

    /// The GetTransferRequestRowsPerItem method pulls the transfer request rows by transfer req id
    /// @return DataSet
    public DataSet GetTransferRequestRowsPerItem(int TransferRequestId, bool Met0Regels)
    {

      // run query
      XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement(enXQueryStatement.XDL_TransferRequestRowsPerItem);

      // The adapter shares the command, so parameters added after it is created are still sent.
      SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);

      SqlParameter sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@TransferRequestId";
      sqlParameter.SqlDbType = SqlDbType.Int;
      sqlParameter.Value = TransferRequestId;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@Met0Regels";
      sqlParameter.SqlDbType = SqlDbType.VarChar;
      // The flag is sent as a one-character varchar: true becomes "T" and false becomes "F".
      if (Met0Regels)
      {
        sqlParameter.Value = "T";
      }
      else
      {
        sqlParameter.Value = "F";
      }
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      new SqlCommandBuilder(sqlDataAdapter);

      DataSet dataSet = new DataSet();
      dataSet.DataSetName = "TransferRequestRows";

      // Uses the same "TransferRequestRows" table name as the matrix and article variants, so
      // callers can read all three results the same way.
      sqlDataAdapter.Fill(dataSet, "TransferRequestRows");
      sqlDataAdapter.Dispose();

      QueryManager.Dispose();

      return dataSet;

    }

    /// The GetTransferRequestRowsPerArticle method pulls the transfer request rows by Article
    /// @return DataSet
    public DataSet GetTransferRequestRowsPerArticle(int TransferRequestId, int LanguageId)
    {
      // run query
			XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement(enXQueryStatement.XDL_TransferRequestRowsPerArticle);

      // The adapter is created first. The parameters added below still reach its SelectCommand.
      SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);

      SqlParameter sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@TransferRequestId";
      sqlParameter.SqlDbType = SqlDbType.Int;
      sqlParameter.Value = TransferRequestId;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@LanguageId";
      sqlParameter.SqlDbType = SqlDbType.Int;
      // LanguageId is sent as given to select the language for the returned rows.
      sqlParameter.Value = LanguageId;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      new SqlCommandBuilder(sqlDataAdapter);

      DataSet dataSet = new DataSet();
      dataSet.DataSetName = "TransferRequestRows";

      // Fills "TransferRequestRows" with the rows of the request. An unknown id gives an empty
      // table.
      sqlDataAdapter.Fill(dataSet, "TransferRequestRows");
      sqlDataAdapter.Dispose();

      QueryManager.Dispose();

      return dataSet;

    }

    /// The GetTransferReqMatrixTabOrderAmt method returnes the amount of skus of a left margin value
    public int GetTransferReqMatrixTabOrderAmt(int ItemId, int TransferRequestId, int CharTypeId, int CharRefValueId)
    {

			// Sums a quantity through an output parameter rather than returning rows.
			XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement(enXQueryStatement.XDL_ItemMtxTabOrderSumAmtGet);

      SqlParameter sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@ItemId";
      sqlParameter.SqlDbType = SqlDbType.Int;
      sqlParameter.Value = ItemId;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@TransferRequestId";
      sqlParameter.SqlDbType = SqlDbType.Int;
      sqlParameter.Value = TransferRequestId;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@CharTypeId";
      sqlParameter.SqlDbType = SqlDbType.Int;
      // CharTypeId and CharRefValueId choose the left-margin value whose amount is summed.
      sqlParameter.Value = CharTypeId;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@CharRefValueId";
      sqlParameter.SqlDbType = SqlDbType.Int;
      sqlParameter.Value = CharRefValueId;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      // Receives the sum. It is the last parameter assigned, so sqlParameter refers to it when the
      // value is read.
      sqlParameter.ParameterName = "@AmtOrdered";
      sqlParameter.SqlDbType = SqlDbType.Int;
      sqlParameter.Direction = ParameterDirection.Output;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      // Executes the sum. Only the output parameter matters, and it is readable once the reader is
      // closed.
      SqlDataReader dataReader = myStatement.m_XQueryCommand.ExecuteReader();
      dataReader.Read();

      dataReader.Close();
      QueryManager.Dispose();

			// If the database leaves @AmtOrdered NULL, ToString gives an empty string and
			// int.Parse throws FormatException.
			int amtOrdered = int.Parse(sqlParameter.Value.ToString());

      return amtOrdered;

    }

    /// The CountOpenTransferReqs method returns the number of open trans reqs
    public int CountOpenTransferReqs()
    {

			// The count is returned through a single output parameter. The statement takes no
			// input.
			XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement(enXQueryStatement.XDL_CountOpenTransferReqs);

      SqlParameter sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@Count";
      sqlParameter.SqlDbType = SqlDbType.Int;
      sqlParameter.Direction = ParameterDirection.Output;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      // Executes the count. Closing the reader below makes @Count readable.
      SqlDataReader dataReader = myStatement.m_XQueryCommand.ExecuteReader();
      dataReader.Read();

      dataReader.Close();
      QueryManager.Dispose();

			// Parsed from text like the other integer outputs, so a NULL count throws
			// FormatException.
			int nrOpenTransferReqs = int.Parse(sqlParameter.Value.ToString());

      return nrOpenTransferReqs;

    }

    /// The TransferRequestDeleteAmounts method deletes the amounts of transfer request rows for the given matrix values
    public void TransferRequestDeleteAmounts(int TransferRequestId, int ItemId, int CharTypeId, string CharValueTab)
    {

			// Clears amounts for the given request, item and characteristic, using the same
			// statement key family as the matrix sum above.
			XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement(enXQueryStatement.XDL_ItemMtxTabOrderSkuDel);

      SqlParameter sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@TransferRequestId";
      sqlParameter.SqlDbType = SqlDbType.Int;
      sqlParameter.Value = TransferRequestId;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@ItemId";
      sqlParameter.SqlDbType = SqlDbType.Int;
      sqlParameter.Value = ItemId;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@CharTypeIdTab";
      sqlParameter.SqlDbType = SqlDbType.Int;
      // The CharTypeId argument is sent under the name @CharTypeIdTab.
      sqlParameter.Value = CharTypeId;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@CharValueTab";
      sqlParameter.SqlDbType = SqlDbType.VarChar;
      // A null CharValueTab is sent as SQL NULL. Any string, including an empty one, is sent as
      // given.
      if (CharValueTab == null)
      {
        sqlParameter.Value = System.DBNull.Value;
      }
      else
      {
        sqlParameter.Value = CharValueTab;
      }
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      // Executes the delete. Any result row is ignored.
      SqlDataReader dataReader = myStatement.m_XQueryCommand.ExecuteReader();
      dataReader.Read();

      dataReader.Close();
      QueryManager.Dispose();

    }

    /// <summary>
    /// Creates or updates one matrix cell row. The statement reports errors as a result row, which
    /// this method turns into an exception. On success it returns true and gives back the row id
    /// through the out parameter.
    /// </summary>
    public bool MatrixUpdate(int mtxItemId, int mtxTransferRequestId, int mtxSkuId, int mtxTransferRequestRowId, int mtxAmountRequested, string mtxCharTypeStr, string mtxCharValueStr, out int mtxNewTransferRequestRowId)
    {
      // returns true if update succeeds, throws if update fails

      bool result = true;

			XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement(enXQueryStatement.XDL_TransferRequestRowUpd);

      SqlParameter sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@Itemid";
      sqlParameter.SqlDbType = SqlDbType.Int;
      sqlParameter.Value = mtxItemId;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@TransferRequestId";
      sqlParameter.SqlDbType = SqlDbType.Int;
      sqlParameter.Value = mtxTransferRequestId;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@SkuId";
      sqlParameter.SqlDbType = SqlDbType.Int;
      sqlParameter.Value = mtxSkuId;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@TransferRequestRowId";
      sqlParameter.SqlDbType = SqlDbType.Int;
      // The existing row id is sent as given, and the statement's reply supplies the row id that
      // applies afterwards.
      sqlParameter.Value = mtxTransferRequestRowId;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@AmtRequested";
      sqlParameter.SqlDbType = SqlDbType.Int;
      sqlParameter.Value = mtxAmountRequested;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@CharTypeStr";
      sqlParameter.SqlDbType = SqlDbType.VarChar;
      // A null characteristic type string becomes SQL NULL. The value string below is not mapped
      // this way.
      if (mtxCharTypeStr == null)
      {
        sqlParameter.Value = System.DBNull.Value;
      }
      else
      {
        sqlParameter.Value = mtxCharTypeStr;
      }
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@CharValueStr";
      sqlParameter.SqlDbType = SqlDbType.VarChar;
      sqlParameter.Value = mtxCharValueStr;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      // Initialised to null so it is definitely assigned for the compiler, even though the catch
      // block always rethrows.
      SqlDataReader dataReader = null;
      try
      {
        // Executing can fail before any reply row exists. That failure is handled separately from
        // errors the statement reports.
        dataReader = myStatement.m_XQueryCommand.ExecuteReader();
      }
      catch (Exception ex)
      {
        // Shows a Windows Forms message box with the exception text, so a failed execution reaches
        // the user before the exception travels up.
        MessageBox.Show(ex.Message);
        QueryManager.Dispose();
        // The bare throw keeps the original exception type and stack trace after QueryManager is
        // disposed.
        throw;
      }
      // The statement is expected to return one row with a Type column. With no row, reading
      // dataReader["Type"] throws InvalidOperationException.
      dataReader.Read();

      // Type "Error" marks a failure the statement itself detected. Any other Type value counts as
      // success.
      if (dataReader["Type"].ToString() == "Error")
      {
        result = false;
        // Joins Code and Message with one space. For example, Code "12" and Message "no stock"
        // give "12 no stock".
        string errorText = dataReader["Code"].ToString()+ " "+dataReader["Message"].ToString();
        // The reader is closed and QueryManager disposed before throwing, so this error path
        // releases the connection too.
        dataReader.Close();
        QueryManager.Dispose();
        // The throw follows right after result is set to false, so callers only ever see true
        // returned or an exception.
        throw new LORROLIODataLogicException(errorText);
      }
      else
      {
        // The out parameter is assigned only here. The compiler allows this because the other
        // branch always throws. The column must be a SQL int.
        mtxNewTransferRequestRowId = (int)dataReader["NewTransferRequestRowId"];
      }
      dataReader.Close();
      QueryManager.Dispose();

      // Always true at this point. Failures arrive as exceptions, not as false.
      return result;
    }

    /// The ClientLoadByClientNo method loads data of client with the client number
    /// @return DataSet
    public DataSet ClientLoadByClientNo(string ClientNo, int LanguageId)
    {

      // run query
			XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement(enXQueryStatement.XDL_ClientPerNumberSearch);

      // Looks a client up by number, with LanguageId choosing the language of any translated
      // fields.
      SqlParameter sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@ClientNo";
      sqlParameter.SqlDbType = SqlDbType.VarChar;
      sqlParameter.Value = ClientNo;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@LanguageId";
      sqlParameter.SqlDbType = SqlDbType.Int;
      sqlParameter.Value = LanguageId;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      // Here the adapter is created after the parameters, unlike the other loaders. Either order
      // works because the adapter holds the same command.
      SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);
      new SqlCommandBuilder(sqlDataAdapter);

      DataSet dataSet = new DataSet();
      // DataSet and table are both named "Klanten", and callers look the table up by that name.
      dataSet.DataSetName = "Klanten";

			// An unknown client number gives an empty "Klanten" table, not an exception.
			sqlDataAdapter.Fill(dataSet, "Klanten");
			sqlDataAdapter.Dispose();

			QueryManager.Dispose();

			return dataSet;

    }

    /// The ClientLoadByClientId method loads data of client with the client ID
    /// @return DataSet
    public DataSet ClientLoadByClientId(int ClientId, int LanguageId)
    {

      // run query
			XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement(enXQueryStatement.XDL_ClientPerId);

      // The same lookup as ClientLoadByClientNo, but keyed by the numeric client id.
      SqlParameter sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@ClientId";
      sqlParameter.SqlDbType = SqlDbType.Int;
      sqlParameter.Value = ClientId;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      sqlParameter = myStatement.m_XQueryCommand.CreateParameter();

      sqlParameter.ParameterName = "@LanguageId";
      sqlParameter.SqlDbType = SqlDbType.Int;
      sqlParameter.Value = LanguageId;
      myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);

      SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);
      new SqlCommandBuilder(sqlDataAdapter);

      // Uses the same "Klanten" names as the search by number, so both results can be read the
      // same way.
      DataSet dataSet = new DataSet();
      dataSet.DataSetName = "Klanten";

      // An unknown id gives an empty table.
      sqlDataAdapter.Fill(dataSet, "Klanten");
      sqlDataAdapter.Dispose();

      QueryManager.Dispose();

      return dataSet;

    }

  }
}
