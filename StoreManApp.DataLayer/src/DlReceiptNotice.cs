/*
 * Reads and updates receipt notices for incoming orders. It loads one notice header into the
 * instance fields, checks whether a notice may be closed, closes it, cancels or completes single
 * receipts, and runs a FIFO receipt. It also returns lists and lookups as DataSets. Every query
 * method follows the same sequence: fetch a statement from QueryManager by query id, add named
 * SqlParameters, execute it through a reader, ExecuteNonQuery or SqlDataAdapter.Fill, then call
 * QueryManager.Dispose. Of the query methods, only GetReceiptNotice and CanReceiptNoticeBeClosed
 * write instance fields. Filters use sentinels (-1, null, "*") that are sent as DBNull. Two
 * private helpers supply the shared status, date and target-store parameters, so the same list
 * statements serve both a criteria search and a lookup by id.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using LORROLIO.Support.DataLayer;
using LORROLIO.Support.DataLayer.QueryManager;

namespace StoreManApp.DataLayer
{
	/// <summary>
	/// Summary description for DlReceiptNotice.
	/// </summary>
	public class DlReceiptNotice : DataObjectBaseForms
	{
		// internal members
		private string intOrderNr; // Referentienr extern (aanv opdracht)
		/// <summary>
		/// -1 means no notice is loaded. The property has no setter, so only GetReceiptNotice
		/// changes this value: it takes it from the ReceiptNoticeId column, or resets it to -1 when
		/// that column is null or no row is found.
		/// </summary>
		private int receiptNoticeId;
		/// <summary>
		/// Set by GetReceiptNotice from a string column. A null column or the exact value "F" gives
		/// false; any other string gives true.
		/// </summary>
		private bool isE_Order;
		/// <summary>
		/// This counter and the next three default to 0. GetReceiptNotice also stores 0 for a null
		/// column, so after a load 0 does not distinguish a real zero from a missing value.
		/// </summary>
		private int toReceive; // Te ontvangen 
		private int countedReceipts; // Reeds bevestigde ontvangsten
		private int amtReceived; // aantal al ontvangen regels van deze inkomende order die nu nog in de maagzak zitten
		private int amtCorrected; // aantal correcties op deze ontvangst
		/// <summary>
		/// Null when nothing is loaded or when the column is null. Unlike the counters, there is no
		/// non-null default here.
		/// </summary>
		private string statusSystemCode;
		private string statusDesc;

		/// <summary>
		/// Initialisation
		/// </summary>
		public DlReceiptNotice()
		{
			// Init
			intOrderNr = null;
			// These defaults are repeated in GetReceiptNotice's not-found branch. Keep both places
			// in step so that a failed lookup leaves the object in the same state as a fresh one.
			receiptNoticeId = -1;
			isE_Order = false;
			toReceive = 0;
			countedReceipts = 0;
			amtReceived = 0;
			amtCorrected = 0;
			statusSystemCode = null;
			statusDesc = null;
		}

		/// <summary>
		/// property IntOrderNr
		/// </summary>
		public string IntOrderNr
		{
			get { return intOrderNr; }
			set { intOrderNr = value; }
		}

		/// <summary>
		/// property ReceiptNoticeId
		/// </summary>
		public int ReceiptNoticeId
		{
			get { return receiptNoticeId; }
		}

		/// <summary>
		/// E Order allowed
		/// </summary>
		public bool IsE_Order
		{
			get { return isE_Order; }
			set { isE_Order = value; }
		}

		/// <summary>
		/// property ToReceive
		/// </summary>
		public int ToReceive
		{
			get { return toReceive; }
			set { toReceive = value; }
		}

		/// <summary>
		/// property CountedReceipts
		/// </summary>
		public int CountedReceipts
		{
			get { return countedReceipts; }
			set { countedReceipts = value; }
		}

		/// <summary>
		/// property AmtReceived
		/// </summary>
		public int AmtReceived
		{
			get { return amtReceived; }
			set { amtReceived = value; }
		}

		/// <summary>
		/// property AmtCorrected
		/// </summary>
		public int AmtCorrected
		{
			get { return amtCorrected; }
			set { amtCorrected = value; }
		}

		/// <summary>
		/// property StatusSystemCode
		/// </summary>
		public string StatusSystemCode
		{
			get { return statusSystemCode; }
			set { statusSystemCode = value; }
		}

		/// <summary>
		/// property StatusDesc
		/// </summary>
		public string StatusDesc
		{
			get { return statusDesc; }
			set { statusDesc = value; }
		}

		/// <summary>
		/// Loads one notice header by internal order number and language into the fields. Returns
		/// true when a row exists and false otherwise. Each column is checked with IsDBNull before
		/// its cast, because casting DBNull to int or string throws. The casts also require the
		/// count and id columns to be int and the flag and code columns to be strings.
		/// </summary>
		public bool GetReceiptNotice(string pIntOrderNr, int LanguageId)
		{
			bool bReturn = true;

			// ******* Get a query
			XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement((int)Queries.QueryId.Q1098_GetInternOrder);

			// Set parameters of the query
			SqlParameter param = myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@InternalNr";
			param.SqlDbType = SqlDbType.VarChar;
			param.Value = pIntOrderNr;
			myStatement.m_XQueryCommand.Parameters.Add(param);

			param = myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@LanguageId";
			param.SqlDbType = SqlDbType.Int;
			param.Value = LanguageId;
			myStatement.m_XQueryCommand.Parameters.Add(param);

			// executing the select query with a datareader
			SqlDataReader oSqlDataReader = null;
			try
			{
			oSqlDataReader = myStatement.m_XQueryCommand.ExecuteReader();

			// Only the first row is used; any further rows are ignored. When there is no row,
			// every field is reset to the constructor defaults, so values from an earlier
			// successful call do not linger.
			if ( oSqlDataReader.Read() )
			{
				// An object is found, fill this object
				intOrderNr = pIntOrderNr;
				// Example: "F" gives false, NULL gives false, "T" gives true. Because only "F" is
				// tested, a value such as "N" or "f" also gives true.
				if ( oSqlDataReader.IsDBNull(oSqlDataReader.GetOrdinal("IsE_Order")) )
					isE_Order = false;
				else if ( (string)oSqlDataReader["IsE_Order"] == "F" ) 
					isE_Order = false;
				else
					isE_Order = true;
				if ( oSqlDataReader.IsDBNull(oSqlDataReader.GetOrdinal("ReceiptNoticeId")) )
					receiptNoticeId = -1;
				else
					receiptNoticeId = (int)oSqlDataReader["ReceiptNoticeId"];

				if ( oSqlDataReader.IsDBNull(oSqlDataReader.GetOrdinal("ToReceive")) )
					toReceive = 0;
				else
					toReceive = (int)oSqlDataReader["ToReceive"];

				if ( oSqlDataReader.IsDBNull(oSqlDataReader.GetOrdinal("countedReceipts")) )
					countedReceipts = 0;
				else
					countedReceipts = (int)oSqlDataReader["countedReceipts"];

				if ( oSqlDataReader.IsDBNull(oSqlDataReader.GetOrdinal("amtReceived")) )
					amtReceived = 0;
				else
					amtReceived = (int)oSqlDataReader["amtReceived"];
						
				if ( oSqlDataReader.IsDBNull(oSqlDataReader.GetOrdinal("amtCorrected")) )
					amtCorrected = 0;
				else
					amtCorrected = (int)oSqlDataReader["amtCorrected"];
						
				if ( oSqlDataReader.IsDBNull(oSqlDataReader.GetOrdinal("StatusSystemCode")) )
					statusSystemCode = null;
				else
					statusSystemCode = (string)oSqlDataReader["StatusSystemCode"];
						
				if ( oSqlDataReader.IsDBNull(oSqlDataReader.GetOrdinal("statusDesc")) )
					statusDesc = null;
				else
					statusDesc = (string)oSqlDataReader["statusDesc"];

				bReturn = true;
			}
			else
			{
				// An object is not found
				intOrderNr = null;
				receiptNoticeId = -1;
				isE_Order = false;
				toReceive = 0;
				countedReceipts = 0;
				amtReceived = 0;
				amtCorrected = 0;
				statusSystemCode = null;
				statusDesc = null;
				bReturn = false;
			}
			}
			finally
			{
				// The finally block closes the reader and calls QueryManager.Dispose whether the
				// load succeeds or a cast throws.
				if ( oSqlDataReader != null )
					oSqlDataReader.Close();
				// Release query object
				QueryManager.Dispose();
			}

			return bReturn;
		}

		/// <summary>
		/// Returns true only when a row exists, no open receipt number is reported, and
		/// ReceiptAmtOk is "T". The out values come from the first row's columns, not from the two
		/// output parameters bound below. As a side effect, IntOrderNr is set to the argument when
		/// a row is found and to null otherwise.
		/// </summary>
		public bool CanReceiptNoticeBeClosed(string pIntOrderNr, out string OpenReceiptNr, out string OpenReceiptStatus, out bool ReceiptAmtOk)
		{
			bool bReturn = true;

			// ******* Get a query
			XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement((int)Queries.QueryId.Q1203_ReceiptNoticeCanBeClosed);

			// Set parameters of the query
			SqlParameter param = myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@InternalNr";
			param.SqlDbType = SqlDbType.VarChar;
			param.Value = pIntOrderNr;
			myStatement.m_XQueryCommand.Parameters.Add(param);

			param = myStatement.m_XQueryCommand.CreateParameter();
			// These two parameters are declared as one-character output parameters. Their values
			// are not read after execution.
			param.ParameterName = "@OrderOk";
			param.SqlDbType = SqlDbType.VarChar;
			param.Size = 1;
			param.Direction = ParameterDirection.Output;
			myStatement.m_XQueryCommand.Parameters.Add(param);

			param = myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@ReceiptAmtOk";
			param.SqlDbType = SqlDbType.VarChar;
			param.Size = 1;
			param.Direction = ParameterDirection.Output;
			myStatement.m_XQueryCommand.Parameters.Add(param);

			// executing the select query with a datareader
			SqlDataReader oSqlDataReader = null;
			try
			{
			oSqlDataReader = myStatement.m_XQueryCommand.ExecuteReader();

			if ( oSqlDataReader.Read() )
			{
				// An object is found, fill this object
				intOrderNr = pIntOrderNr;
				// A null column becomes an empty string, which the check at the end of the try
				// block treats as no open receipt.
				if ( oSqlDataReader.IsDBNull(oSqlDataReader.GetOrdinal("OpenReceiptNr")) )
					OpenReceiptNr = "";
				else
					OpenReceiptNr = (string)oSqlDataReader["OpenReceiptNr"];

				if ( oSqlDataReader.IsDBNull(oSqlDataReader.GetOrdinal("OpenReceiptStatus")) )
					OpenReceiptStatus = "";
				else
					OpenReceiptStatus = (string)oSqlDataReader["OpenReceiptStatus"];

				if ( oSqlDataReader.IsDBNull(oSqlDataReader.GetOrdinal("ReceiptAmtOk")) )
					ReceiptAmtOk = false;
				else
				{
					// Only an exact "T" counts as true; "F", NULL or any other value gives false.
					if ( (string)oSqlDataReader["ReceiptAmtOk"] == "T" ) 
						ReceiptAmtOk = true;
					else
						ReceiptAmtOk = false;
				}
				
				bReturn = true;
			}
			else
			{
				// An object is not found
				intOrderNr = null;
				// C# requires every out parameter to be assigned before a normal return, so the
				// not-found branch assigns all three as well.
				OpenReceiptNr = "";
				OpenReceiptStatus = "";
				ReceiptAmtOk = false;
				bReturn = false;
			}

			// Can turn a found row into false. Example: OpenReceiptNr "" with ReceiptAmtOk true
			// gives true; OpenReceiptNr "R12", or ReceiptAmtOk false, gives false. On no row,
			// bReturn is already false.
			if ( OpenReceiptNr != "" || !ReceiptAmtOk )
				bReturn = false;
			}
			finally
			{
				if ( oSqlDataReader != null )
					oSqlDataReader.Close();
				// Release query object
				QueryManager.Dispose();
			}

			return bReturn;
		}

		/// <summary>
		/// Set receipt (order) status to 'Afgesloten' and correct receipt amount status
		/// </summary>
		/// <param name="pIntOrderNr"></param>
		public void CloseReceiptNotice(string pIntOrderNr, bool ReceiptStatusOk, bool ReceiptAmtOk)
		{
			// ******* Get a query
			XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement((int)Queries.QueryId.Q1204_CloseReceiptNotice);

			// Set parameters of the query
			SqlParameter param = myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@InternalNr";
			param.SqlDbType = SqlDbType.VarChar;
			param.Value = pIntOrderNr;
			myStatement.m_XQueryCommand.Parameters.Add(param);

			param = myStatement.m_XQueryCommand.CreateParameter();
			// Both flags are sent as the single characters 'T' or 'F', the same letter convention
			// that the read methods in this class compare against.
			param.ParameterName = "@ReceiptStatusOk";
			param.SqlDbType = SqlDbType.Char;
			if ( ReceiptStatusOk )
				param.Value = 'T';
			else
				param.Value = 'F';
			myStatement.m_XQueryCommand.Parameters.Add(param);

			param = myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@ReceiptAmtOk";
			param.SqlDbType = SqlDbType.Char;
			if ( ReceiptAmtOk )
				param.Value = 'T';
			else
				param.Value = 'F';
			myStatement.m_XQueryCommand.Parameters.Add(param);

			// executing the select query with a datareader
			SqlDataReader oSqlDataReader = myStatement.m_XQueryCommand.ExecuteReader();

			// Any row the statement returns is read once and discarded. The method reports nothing
			// back, so success shows only as the absence of an exception.
			oSqlDataReader.Read();

			oSqlDataReader.Close();
			// Release query object
			QueryManager.Dispose();
		}

		/// <summary>
		/// Cancels one receipt by id, passing the employee log name and remark. Like
		/// CloseReceiptNotice, it runs through a reader and ignores any returned row.
		/// </summary>
		public void CancelReceipt(int ReceiptId, string EmployeeLogName, string Remark)
		{
			// ******* Get a query
			XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement((int)Queries.QueryId.Q1205_CancelReceipt);

			// Set parameters of the query
			SqlParameter param = myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@ReceiptId";
			param.SqlDbType = SqlDbType.Int;
			param.Value = ReceiptId;
			myStatement.m_XQueryCommand.Parameters.Add(param);

			param = myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@EmployeeLogName";
			param.SqlDbType = SqlDbType.VarChar;
			param.Value = EmployeeLogName;
			myStatement.m_XQueryCommand.Parameters.Add(param);

			param = myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@Remark";
			param.SqlDbType = SqlDbType.VarChar;
			param.Value = Remark;
			myStatement.m_XQueryCommand.Parameters.Add(param);

			// executing the select query with a datareader
			SqlDataReader oSqlDataReader = myStatement.m_XQueryCommand.ExecuteReader();

			oSqlDataReader.Read();

			oSqlDataReader.Close();
			// Release query object
			QueryManager.Dispose();
		}

		public string CompleteReceipt(int ReceiptId, string EmployeeLogName, string Remark, out int ExecStatus)
		{
			string sStatusCode = "";

			// ******* Get a query
			XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement((int)Queries.QueryId.Q1206_CompleteReceipt);

			// Set parameters of the query
			SqlParameter param = myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@ReceiptId";
			param.SqlDbType = SqlDbType.Int;
			param.Value = ReceiptId;
			myStatement.m_XQueryCommand.Parameters.Add(param);

			param = myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@EmployeeLogName";
			param.SqlDbType = SqlDbType.VarChar;
			param.Value = EmployeeLogName;
			myStatement.m_XQueryCommand.Parameters.Add(param);

			param = myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@Remark";
			param.SqlDbType = SqlDbType.VarChar;
			param.Value = Remark;
			myStatement.m_XQueryCommand.Parameters.Add(param);

			SqlParameter paramReturnStatus = myStatement.m_XQueryCommand.CreateParameter();
			paramReturnStatus.ParameterName = "@ExecStatus";
			paramReturnStatus.SqlDbType = SqlDbType.Int;
			paramReturnStatus.Direction = ParameterDirection.Output;
			myStatement.m_XQueryCommand.Parameters.Add(paramReturnStatus);

			SqlParameter paramReturnStatusCode = myStatement.m_XQueryCommand.CreateParameter();
			paramReturnStatusCode.ParameterName = "@StatusSystemCode";
			paramReturnStatusCode.SqlDbType = SqlDbType.VarChar;
			// Size 40 caps the returned status code; a longer value from the statement is cut to
			// 40 characters.
			paramReturnStatusCode.Size = 40;
			paramReturnStatusCode.Direction = ParameterDirection.Output;
			myStatement.m_XQueryCommand.Parameters.Add(paramReturnStatusCode);
			try
			{
			
			// executing
			myStatement.m_XQueryCommand.ExecuteNonQuery();
			
			// Output parameter values are available only after execution finishes. Both casts need
			// the statement to set them, because a DBNull value fails both the (int) and (string)
			// casts.
			ExecStatus = (int)paramReturnStatus.Value;
			sStatusCode = (string)paramReturnStatusCode.Value;
			}
			finally
			{
				// Release query object
				QueryManager.Dispose();
			}

			return sStatusCode;
		}

		public int CanUseE_Order(int ReceiptNoticeId)
		{
			int sStatusError = 0;

			// ******* Get a query
			XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement((int)Queries.QueryId.Q1223_CanUseEOrder);

			// Set parameters of the query
			SqlParameter param = myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@ReceiptNoticeId";
			param.SqlDbType = SqlDbType.Int;
			param.Value = ReceiptNoticeId;
			myStatement.m_XQueryCommand.Parameters.Add(param);

			SqlParameter paramReturnStatusError = myStatement.m_XQueryCommand.CreateParameter();
			paramReturnStatusError.ParameterName = "@StatusError";
			paramReturnStatusError.SqlDbType = SqlDbType.Int;
			paramReturnStatusError.Direction = ParameterDirection.Output;
			myStatement.m_XQueryCommand.Parameters.Add(paramReturnStatusError);
			
			// executing
			myStatement.m_XQueryCommand.ExecuteNonQuery();
			
			// The cast requires @StatusError to be set; a DBNull value makes it throw.
			sStatusError = (int)paramReturnStatusError.Value;

			// Release query object
			QueryManager.Dispose();

			return sStatusError;
		}

		/// <summary>
		/// are there any receiptnotice records
		/// </summary>
		/// <returns></returns>
		public bool ExistReceiptNotices()
		{
			int iCount = 0;

			// ******* Get a query
			XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement((int)Queries.QueryId.Q1302A_ExistReceiptNotices);

			SqlParameter paramReturnStatus = myStatement.m_XQueryCommand.CreateParameter();
			paramReturnStatus.ParameterName = "@Count";
			paramReturnStatus.SqlDbType = SqlDbType.Int;
			paramReturnStatus.Direction = ParameterDirection.Output;
			myStatement.m_XQueryCommand.Parameters.Add(paramReturnStatus);
			
			// executing
			myStatement.m_XQueryCommand.ExecuteNonQuery();
			
			// Example: a @Count of 0 gives false and 5 gives true. The cast requires the statement
			// to set @Count.
			iCount = (int)paramReturnStatus.Value;

			// Release query object
			QueryManager.Dispose();

			return (iCount > 0);
		}

		/// <summary>
		/// GetReceiptNoticeInfo
		/// </summary>
		/// <returns></returns>
		public DataRow GetReceiptNoticeInfo(string InternalNr, int LanguageId)
		{
			// ******* Get a query
			XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement((int)Queries.QueryId.Q1224_GetIOInfo);

			// Returns only the first row of the InternalOrder table, or null when nothing matches.
			// The returned row stays attached to its filled DataSet, so its Table and the other
			// rows remain reachable through it.
			SqlParameter param = myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@InternalNr";
			param.SqlDbType = SqlDbType.VarChar;
			param.Value = InternalNr;
			myStatement.m_XQueryCommand.Parameters.Add(param);

			param = myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@LanguageId";
			param.SqlDbType = SqlDbType.Int;
			param.Value = LanguageId;
			myStatement.m_XQueryCommand.Parameters.Add(param);

			// Fill opens the command's connection when it is closed and closes it afterwards. It
			// leaves an already open connection open.
			SqlDataAdapter oSqlDataAdp = new SqlDataAdapter ( myStatement.m_XQueryCommand );

			SqlCommandBuilder oSqlCommandBuilder = new SqlCommandBuilder(oSqlDataAdp);
			DataSet oDataSet;

			// hook DataTable to DataSet
			oDataSet = new DataSet();
			// Callers see this name as the DataSetName. Tables[0] below is the table filled here,
			// because Fill adds it first.
			oDataSet.DataSetName = "InternalOrder";

			// Executing the select query with a DataAdapter
			oSqlDataAdp.Fill(oDataSet,"InternalOrder");

			// The adapter is disposed right after Fill; the filled DataSet does not depend on it
			// and stays usable.
			oSqlDataAdp.Dispose();
			// Release query object
			QueryManager.Dispose();

			// if a row is found
			if ( oDataSet.Tables[0].Rows.Count > 0 )
			{
				// pass the first row back
				return oDataSet.Tables[0].Rows[0];
			}
			else
				return null;
		}

		/// <summary>
		/// GetReceiptNoticeRows
		/// </summary>
		/// <returns></returns>
		public DataSet GetReceiptNoticeRowsByInternalNr(string InternalNr)
		{
			// ******* Get a query
			XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement((int)Queries.QueryId.Q1225_GetIOInfo);

			// Unlike GetReceiptNoticeInfo, this method returns the whole DataSet. When nothing
			// matches, callers get an empty ReceiptNoticeRows table, not null.
			SqlParameter param = myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@InternalNr";
			param.SqlDbType = SqlDbType.VarChar;
			param.Value = InternalNr;
			myStatement.m_XQueryCommand.Parameters.Add(param);

			SqlDataAdapter oSqlDataAdp = new SqlDataAdapter ( myStatement.m_XQueryCommand );

			SqlCommandBuilder oSqlCommandBuilder = new SqlCommandBuilder(oSqlDataAdp);
			DataSet oDataSet;

			// hook DataTable to DataSet
			oDataSet = new DataSet();
			oDataSet.DataSetName = "ReceiptNoticeRows";

			// Executing the select query with a DataAdapter
			oSqlDataAdp.Fill(oDataSet,"ReceiptNoticeRows");

			oSqlDataAdp.Dispose();
			// Release query object
			QueryManager.Dispose();

			// pass the DataSet back
			return oDataSet;
		}

		public DataSet GetReceiptNoticeNrs(string IntExt)
		{
			// ******* Get a query
			XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement((int)Queries.QueryId.Q1300_ReceiptNoticeNrs);

			// IntExt is passed through as given. FIFOReceipt branches on "I" and "E", but this
			// method applies no such check.
			SqlParameter param = myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@IntExt";
			param.SqlDbType = SqlDbType.VarChar;
			param.Value = IntExt;
			myStatement.m_XQueryCommand.Parameters.Add(param);

			SqlDataAdapter oSqlDataAdp = new SqlDataAdapter ( myStatement.m_XQueryCommand );

			SqlCommandBuilder oSqlCommandBuilder = new SqlCommandBuilder(oSqlDataAdp);
			DataSet oDataSet;

			// hook DataTable to DataSet
			oDataSet = new DataSet();
			oDataSet.DataSetName = "ReceiptNoticeNrs";

			// Executing the select query with a DataAdapter
			oSqlDataAdp.Fill(oDataSet,"ReceiptNoticeNrs");

			oSqlDataAdp.Dispose();
			// Release query object
			QueryManager.Dispose();

			// pass the DataSet back
			return oDataSet;
		}

		/// <summary>
		/// Ontvangst maken door middel van FIFO.
		/// </summary>
		/// <param name="ReceiptId"></param>
		/// <param name="GeleverdDoorId"></param>
		/// <param name="TargetStoreId"></param>
		/// <param name="IntExt"></param>
		/// <returns></returns>
		public DataSet FIFOReceipt(int ReceiptId, int GeleverdDoorId, int TargetStoreId, string IntExt, out string InternNrMetOpenReceipt)
		{
			// ******* Get a query
			XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement((int)Queries.QueryId.Q1229_FIFOReceipt);

			SqlParameter param = myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@ReceiptId";
			param.SqlDbType = SqlDbType.Int;
			param.Value = ReceiptId;
			myStatement.m_XQueryCommand.Parameters.Add(param);

			// GeleverdDoorId is routed by IntExt: with "E" it fills @ThirdPartyId, and with "I" it
			// fills @SourceStoreId; the other parameter gets null. Example: IntExt "I" with
			// GeleverdDoorId 12 gives @SourceStoreId 12 and @ThirdPartyId null. GeleverdDoorId -1,
			// or any other IntExt, leaves both null.
			param = myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@ThirdPartyId";
			param.SqlDbType = SqlDbType.Int;
			if ( IntExt == "E" && GeleverdDoorId != -1 )
				param.Value = GeleverdDoorId;
			else
				param.Value = System.DBNull.Value;
			myStatement.m_XQueryCommand.Parameters.Add(param);

			param = myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@TargetStoreId";
			param.SqlDbType = SqlDbType.Int;
			param.Value = TargetStoreId;
			myStatement.m_XQueryCommand.Parameters.Add(param);

			param = myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@SourceStoreId";
			param.SqlDbType = SqlDbType.Int;
			if ( IntExt == "I" && GeleverdDoorId != -1 )
				param.Value = GeleverdDoorId;
			else
				param.Value = System.DBNull.Value;
			myStatement.m_XQueryCommand.Parameters.Add(param);

			param = myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@InternExtern";
			param.SqlDbType = SqlDbType.VarChar;
			param.Value = IntExt;
			myStatement.m_XQueryCommand.Parameters.Add(param);

			SqlDataAdapter oSqlDataAdp = new SqlDataAdapter ( myStatement.m_XQueryCommand );

			SqlCommandBuilder oSqlCommandBuilder = new SqlCommandBuilder(oSqlDataAdp);
			DataSet oDataSet;

			// hook DataTable to DataSet
			oDataSet = new DataSet();
			oDataSet.DataSetName = "NewReceipts";

			// Executing the select query with a DataAdapter
			oSqlDataAdp.Fill(oDataSet,"NewReceipts");

			oSqlDataAdp.Dispose();
			// Release query object
			QueryManager.Dispose();

			// Assigned before the row check so the out parameter has a value on every path,
			// including an empty result.
			InternNrMetOpenReceipt = "";

			// if data return
			if ( oDataSet.Tables[0].Rows.Count > 0 )
			{
				DataRow oDataRow = oDataSet.Tables[0].Rows[0];
				// When the first row's ReceiptId is -1, that row's InternNrMetOpenReceipt column
				// is copied into the out parameter, and the cast throws if that column is null.
				// For any other first row, the out value stays empty. The rows remain in the
				// returned DataSet either way.
				if ( (int)oDataRow["ReceiptId"] == -1 )
					InternNrMetOpenReceipt = (string) oDataRow["InternNrMetOpenReceipt"];
			}
			
			// pass the DataSet back
			return oDataSet;
		}

		public DataSet GetIntReceiptNoticesByCriteria(DlReceiptNoticeCrit crits)
		{
			// ******* Get a query
			XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement((int)Queries.QueryId.Q1299_ReceiptNotices);

			SqlParameter param = myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@ReceiptNoticeId";
			param.SqlDbType = SqlDbType.Int;
			param.Value = System.DBNull.Value;
			myStatement.m_XQueryCommand.Parameters.Add(param);

			param = myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@SourceStoreId";
			param.SqlDbType = SqlDbType.Int;
			if ( crits.SourceStoreId == -1 )
				param.Value = System.DBNull.Value;
			else
				param.Value = crits.SourceStoreId;
			myStatement.m_XQueryCommand.Parameters.Add(param);

			// vul criteria parameters
			VulCriteriaParms(myStatement, crits);

			SqlDataAdapter oSqlDataAdp = new SqlDataAdapter ( myStatement.m_XQueryCommand );

			SqlCommandBuilder oSqlCommandBuilder = new SqlCommandBuilder(oSqlDataAdp);
			DataSet oDataSet;

			// hook DataTable to DataSet
			oDataSet = new DataSet();
			oDataSet.DataSetName = "Orders";

			// Executing the select query with a DataAdapter
			oSqlDataAdp.Fill(oDataSet,"Orders");

			oSqlDataAdp.Dispose();
			// Release query object
			QueryManager.Dispose();

			// pass the DataSet back
			return oDataSet;
		}

		/// <summary>
		/// Searches external notices through the same statement as GetExtReceiptNoticeById.
		/// ThirdPartyId -1 and ExternalOrderNr "*" are sent as null. Example: ThirdPartyId 7 with
		/// ExternalOrderNr "*" sends 7 and null.
		/// </summary>
		public DataSet GetExtReceiptNoticesByCriteria(DlReceiptNoticeCrit crits)
		{
			// ******* Get a query
			XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement((int)Queries.QueryId.Q1303_ReceiptNoticesE);

			SqlParameter param = myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@ReceiptNoticeId";
			param.SqlDbType = SqlDbType.Int;
			param.Value = System.DBNull.Value;
			myStatement.m_XQueryCommand.Parameters.Add(param);

			param = myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@ThirdPartyId";
			param.SqlDbType = SqlDbType.Int;
			if ( crits.ThirdPartyId == -1 )
				param.Value = System.DBNull.Value;
			else
				param.Value = crits.ThirdPartyId;
			myStatement.m_XQueryCommand.Parameters.Add(param);

			param = myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@ExternalOrderNr";
			param.SqlDbType = SqlDbType.VarChar;
			if ( crits.ExternalOrderNr == "*" )
				param.Value = System.DBNull.Value;
			else
				param.Value = crits.ExternalOrderNr;
			myStatement.m_XQueryCommand.Parameters.Add(param);

			// vul criteria parameters
			VulCriteriaParms(myStatement, crits);

			SqlDataAdapter oSqlDataAdp = new SqlDataAdapter ( myStatement.m_XQueryCommand );

			SqlCommandBuilder oSqlCommandBuilder = new SqlCommandBuilder(oSqlDataAdp);
			DataSet oDataSet;

			// hook DataTable to DataSet
			oDataSet = new DataSet();
			oDataSet.DataSetName = "Orders";

			// Executing the select query with a DataAdapter
			oSqlDataAdp.Fill(oDataSet,"Orders");

			oSqlDataAdp.Dispose();
			// Release query object
			QueryManager.Dispose();

			// pass the DataSet back
			return oDataSet;
		}

		/// <summary>
		/// Adds the five parameters shared by both criteria searches. Null status codes and
		/// TargetStoreId -1 become DBNull. FromDate and ToDate are never sent as null; their
		/// defaults come from DlReceiptNoticeCrit's constructor.
		/// </summary>
		private void VulCriteriaParms(XQueryManager.XQueryStatement myStatement, DlReceiptNoticeCrit crits)
		{
			SqlParameter param = myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@StatusGroupCode";
			param.SqlDbType = SqlDbType.VarChar;
			if ( crits.StatusGroupCode == null )
				param.Value = System.DBNull.Value;
			else
				param.Value = crits.StatusGroupCode;
			myStatement.m_XQueryCommand.Parameters.Add(param);

			param = myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@FromDate";
			param.SqlDbType = SqlDbType.DateTime;
			param.Value = crits.FromDate;
			myStatement.m_XQueryCommand.Parameters.Add(param);

			param = myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@ToDate";
			param.SqlDbType = SqlDbType.DateTime;
			param.Value = crits.ToDate;
			myStatement.m_XQueryCommand.Parameters.Add(param);

			param = myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@TargetStoreId";
			param.SqlDbType = SqlDbType.Int;
			if ( crits.TargetStoreId == -1 )
				param.Value = System.DBNull.Value;
			else
				param.Value = crits.TargetStoreId;
			myStatement.m_XQueryCommand.Parameters.Add(param);

			param = myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@StatusSystemCode";
			param.SqlDbType = SqlDbType.VarChar;
			if ( crits.StatusSystemCode == null )
				param.Value = System.DBNull.Value;
			else
				param.Value = crits.StatusSystemCode;
			myStatement.m_XQueryCommand.Parameters.Add(param);
		}

		/// <summary>
		/// GetExtReceiptNotice
		/// </summary>
		/// <returns></returns>
		public DataSet GetExtReceiptNoticeById(int ReceiptNoticeId)
		{
			// ******* Get a query
			XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement((int)Queries.QueryId.Q1303_ReceiptNoticesE);

			// Looks up one external notice by id, with every other parameter of the shared
			// statement sent as null.
			SqlParameter param = myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@ReceiptNoticeId";
			param.SqlDbType = SqlDbType.Int;
			param.Value = ReceiptNoticeId;
			myStatement.m_XQueryCommand.Parameters.Add(param);

			param = myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@ThirdPartyId";
			param.SqlDbType = SqlDbType.Int;
			param.Value = System.DBNull.Value;
			myStatement.m_XQueryCommand.Parameters.Add(param);

			param = myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@ExternalOrderNr";
			param.SqlDbType = SqlDbType.VarChar;
			param.Value = System.DBNull.Value;
			myStatement.m_XQueryCommand.Parameters.Add(param);

			VulNullParms(myStatement);

			SqlDataAdapter oSqlDataAdp = new SqlDataAdapter ( myStatement.m_XQueryCommand );

			SqlCommandBuilder oSqlCommandBuilder = new SqlCommandBuilder(oSqlDataAdp);
			DataSet oDataSet;

			// hook DataTable to DataSet
			oDataSet = new DataSet();
			oDataSet.DataSetName = "ExtReceiptNotice";

			// Executing the select query with a DataAdapter
			oSqlDataAdp.Fill(oDataSet,"ExtReceiptNotice");

			oSqlDataAdp.Dispose();
			// Release query object
			QueryManager.Dispose();

			// pass the DataSet back
			return oDataSet;
		}

		/// <summary>
		/// GetIntReceiptNotice
		/// </summary>
		/// <returns></returns>
		public DataSet GetIntReceiptNoticeById(int ReceiptNoticeId)
		{
			// ******* Get a query
			XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement((int)Queries.QueryId.Q1299_ReceiptNotices);

			// Looks up one internal notice by id through the statement used by
			// GetIntReceiptNoticesByCriteria, with every other parameter null.
			SqlParameter param = myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@ReceiptNoticeId";
			param.SqlDbType = SqlDbType.Int;
			param.Value = ReceiptNoticeId;
			myStatement.m_XQueryCommand.Parameters.Add(param);

			param = myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@SourceStoreId";
			param.SqlDbType = SqlDbType.Int;
			param.Value = System.DBNull.Value;
			myStatement.m_XQueryCommand.Parameters.Add(param);

			VulNullParms(myStatement);

			SqlDataAdapter oSqlDataAdp = new SqlDataAdapter ( myStatement.m_XQueryCommand );

			SqlCommandBuilder oSqlCommandBuilder = new SqlCommandBuilder(oSqlDataAdp);
			DataSet oDataSet;

			// hook DataTable to DataSet
			oDataSet = new DataSet();
			oDataSet.DataSetName = "IntReceiptNotice";

			// Executing the select query with a DataAdapter
			oSqlDataAdp.Fill(oDataSet,"IntReceiptNotice");

			oSqlDataAdp.Dispose();
			// Release query object
			QueryManager.Dispose();

			// pass the DataSet back
			return oDataSet;
		}

		/// <summary>
		/// Adds the same five parameter names as VulCriteriaParms, all set to null, so the list
		/// statements can run for a single id with every filter switched off. Names and types here
		/// must stay in step with VulCriteriaParms, because both helpers feed the same statements.
		/// </summary>
		private void VulNullParms(XQueryManager.XQueryStatement myStatement)
		{
			SqlParameter param = myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@StatusGroupCode";
			param.SqlDbType = SqlDbType.VarChar;
			param.Value = System.DBNull.Value;
			myStatement.m_XQueryCommand.Parameters.Add(param);

			param = myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@FromDate";
			param.SqlDbType = SqlDbType.DateTime;
			param.Value = System.DBNull.Value;
			myStatement.m_XQueryCommand.Parameters.Add(param);

			param = myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@ToDate";
			param.SqlDbType = SqlDbType.DateTime;
			param.Value = System.DBNull.Value;
			myStatement.m_XQueryCommand.Parameters.Add(param);

			param = myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@TargetStoreId";
			param.SqlDbType = SqlDbType.Int;
			param.Value = System.DBNull.Value;
			myStatement.m_XQueryCommand.Parameters.Add(param);

			param = myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@StatusSystemCode";
			param.SqlDbType = SqlDbType.VarChar;
			param.Value = System.DBNull.Value;
			myStatement.m_XQueryCommand.Parameters.Add(param);
		}

		/// <summary>
		/// Runs its statement with no parameters and returns every row it yields in the ExtOrderNrs
		/// table.
		/// </summary>
		public DataSet GetExternalOrderNrs()
		{
			// ******* Get a query
			XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement((int)Queries.QueryId.Q1304_ReceiptNoticesEOrderNr);

			SqlDataAdapter oSqlDataAdp = new SqlDataAdapter ( myStatement.m_XQueryCommand );

			SqlCommandBuilder oSqlCommandBuilder = new SqlCommandBuilder(oSqlDataAdp);
			DataSet oDataSet;

			// hook DataTable to DataSet
			oDataSet = new DataSet();
			oDataSet.DataSetName = "ExtOrderNrs";

			// Executing the select query with a DataAdapter
			oSqlDataAdp.Fill(oDataSet,"ExtOrderNrs");

			oSqlDataAdp.Dispose();
			// Release query object
			QueryManager.Dispose();

			// pass the DataSet back
			return oDataSet;
		}
	}
}
