/*
 * Wraps the rental return statements of the query map. Each public method gets one statement from
 * QueryManager by its FDlQuery id, attaches SqlParameters, runs it and then disposes QueryManager
 * before returning. Results come back in three ways: LoadById copies one row into the fields
 * behind the properties, list queries fill a DataSet through a SqlDataAdapter, and single values
 * come from output parameters or the first reader row. Most write operations run through a reader
 * that is read once, closed and its rows discarded. Only LoadById reads or writes instance state;
 * every other method works from its arguments alone.
 */
using System;
using LORROLIO.Support.DataLayer;
using LORROLIO.Support.DataLayer.QueryManager;
using System.Data;
using System.Data.SqlClient;

namespace StoreManApp.DataLayer
{
	public class DlRentalReturn : DataObjectBaseForms
	{
		/// <summary>XQueryMap ids of the rental return statements.</summary>
		private enum FDlQuery : int
		{
			/// <summary>
			/// Each value is the key passed to QueryManager.GetStatement.
			/// GetRentalReturnByRentalReturnId reuses GetRentalReturnsByCriteria (6603) with a
			/// different parameter fill, so changing that statement's parameters affects both
			/// methods.
			/// </summary>
			LoadById						= 6601,
			GetRentalReturnNrs				= 6602,
			GetRentalReturnsByCriteria		= 6603,
			Status							= 6604,
			ChgRentalReturnStatus			= 6605,
			AddRentalReturn					= 6606,
			AddRentalReturnRowsByClient		= 6607,
			UpdRentalReturnRow				= 6608,
			CancelRentalReturn				= 6609,
			CompleteRentalReturn			= 6610,
			MakeRentalReturnNr				= 6611,
			DeleteRentalReturn				= 6612,
			GetRentalReturnRowsPerArticle	= 6613,
			AmtRentedByClient				= 6614,
			OpenRentalReturnOfClient		= 6615,
			CountOpenRentalReturns			= 6616,
			CountCompleteRentalReturns		= 6617,
			RentalReturnDeleteAmounts		= 6618
		}

		/// <summary>
		/// Row state filled by LoadById. The values -1, null and DateTime.MinValue mark a field
		/// that is not set or that came back as NULL.
		/// </summary>
		private int nRentalReturnId;
		private int nRentalReturnNr;
		private string sUIRentalReturnNr;
		/// <summary>
		/// StatusId holds the numeric status key, while sStatus holds the code read from the
		/// StatusSystemCode column.
		/// </summary>
		private int nStatusId;
		private string sStatus;
		/// <summary>
		/// Starts at -1 and is never written by LoadById, so it keeps whatever the caller set.
		/// </summary>
		private int clientId;
		/// <summary>
		/// Holds a DateTime despite its prefix; MinValue means there is no date.
		/// </summary>
		private DateTime sRentalReturnDate;
		/// <summary>
		/// Kept as the raw string from the IsDeleted column and not converted to bool.
		/// </summary>
		private string sIsDeleted;

		#region constructor
		public DlRentalReturn()
		{
			// These are the same sentinels LoadById writes when no row is found, so a new object
			// and a failed load hold the same values.
			nRentalReturnId				= -1;
			nRentalReturnNr				= -1;
			sUIRentalReturnNr			= null;
			sStatus						= null;
			clientId					= -1;
			nStatusId					= -1;
			sRentalReturnDate			= DateTime.MinValue;
			sIsDeleted					= null;
		}
		#endregion

		#region public properties
		public int RentalReturnId
		{
			get { return nRentalReturnId; }
			set { nRentalReturnId = value; }
		}

		public int RentalReturnNr
		{
			get { return nRentalReturnNr; }
			set { nRentalReturnNr = value; }
		}

		public string UIRentalReturnNr
		{
			get { return sUIRentalReturnNr; }
			set { sUIRentalReturnNr = value; }
		}

		public string Status
		{
			get { return sStatus; }
			set { sStatus = value; }
		}

		public int ClientId
		{
			get { return clientId; }
			set { clientId = value; }
		}

		public int StatusId
		{
			get { return nStatusId; }
			set { nStatusId = value; }
		}

		public DateTime RentalReturnDate
		{
			get { return sRentalReturnDate; }
			set { sRentalReturnDate = value; }
		}

		public string IsDeleted
		{
			get { return sIsDeleted; }
			set { sIsDeleted = value; }
		}

		#endregion

		#region public methods
		/// <summary>
		/// Uses nRentalReturnId as the key, so set RentalReturnId before calling. If a row comes
		/// back, it overwrites every field except clientId and returns true. Otherwise it resets
		/// them to the sentinels, including RentalReturnId, and returns false. Example:
		/// RentalReturnId = 42 with no matching row returns false and leaves RentalReturnId at -1.
		/// </summary>
		public bool LoadById()
		{
			bool val = true;

			// prepare myStatement
			XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement((int)FDlQuery.LoadById);

			// prepare parameters
			SqlParameter sqlParameter			= myStatement.m_XQueryCommand.CreateParameter();
			sqlParameter.ParameterName			= "@RentalReturnId";
			sqlParameter.SqlDbType				= SqlDbType.Int;
			sqlParameter.Value					= nRentalReturnId; 
			myStatement.m_XQueryCommand.Parameters.Add(sqlParameter);
			
			SqlDataReader dataReader =  myStatement.m_XQueryCommand.ExecuteReader();
			
			// Only the first row is used; any further rows are ignored.
			if (dataReader.Read())
			{
				// translate reader variables into object variables
				if (dataReader.IsDBNull(dataReader.GetOrdinal("RentalReturnId")) == true)
				{nRentalReturnId						= -1;}
				else {RentalReturnId					= (int) dataReader["RentalReturnId"];}

				// Each column is checked for NULL first, because casting DBNull to int, string or
				// DateTime throws. GetOrdinal throws IndexOutOfRangeException if the statement
				// does not return a column with this name.
				if (dataReader.IsDBNull(dataReader.GetOrdinal("RentalReturnNr")) == true)
				{RentalReturnNr						= -1;}
				else {RentalReturnNr					= (int) dataReader["RentalReturnNr"];}

				if (dataReader.IsDBNull(dataReader.GetOrdinal("UIRentalReturnNr")) == true)
				{sUIRentalReturnNr						= null;}
				else {sUIRentalReturnNr					= (string) dataReader["UIRentalReturnNr"];}
				
				// The StatusSystemCode column feeds the Status property; StatusId comes from its
				// own column.
				if (dataReader.IsDBNull(dataReader.GetOrdinal("StatusSystemCode")) == true)
				{sStatus						= null;}
				else {sStatus					= (string) dataReader["StatusSystemCode"];}

				if (dataReader.IsDBNull(dataReader.GetOrdinal("StatusId")) == true)
				{nStatusId						= -1;}
				else {nStatusId					= (int) dataReader["StatusId"];}
				
				if (dataReader.IsDBNull(dataReader.GetOrdinal("RentalReturnDate")) == true)
				{sRentalReturnDate						= DateTime.MinValue;}
				else {sRentalReturnDate					= (DateTime) dataReader["RentalReturnDate"];}

				if (dataReader.IsDBNull(dataReader.GetOrdinal("IsDeleted")) == true)
				{sIsDeleted						= null;}
				else {sIsDeleted					= (string) dataReader["IsDeleted"];}
				
				val = true;
			}
			else
			{	// there is no existing record with this id -> set default values
				RentalReturnId			= -1;
				RentalReturnNr			= -1;
				sUIRentalReturnNr		= null;
				sStatus					= null;
				nStatusId				= -1;
				sRentalReturnDate		= DateTime.MinValue;		
				sIsDeleted				= null;
				
				val						= false;
			}

			// Closes the reader before disposing QueryManager, the same order used by every
			// reader-based method here.
			dataReader.Close();
			QueryManager.Dispose();	
			return val;
		}

		/// <summary>
		/// Runs the statement without parameters and returns its rows as table RentalReturnNrs,
		/// inside a DataSet of the same name.
		/// </summary>
		public DataSet GetRentalReturnNrs()
		{
			// prepare MyStatement
			XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement((int)FDlQuery.GetRentalReturnNrs);

			// do not prepare parameters

			// prepare the Datadater
			SqlDataAdapter dataAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);
			SqlCommandBuilder builder = new SqlCommandBuilder(dataAdapter);

			DataSet dataset = new DataSet();
			dataset.DataSetName = "RentalReturnNrs";

			dataAdapter.Fill(dataset, "RentalReturnNrs");
			dataAdapter.Dispose();
			QueryManager.Dispose();	
				
			return dataset;		
		}

		public DataSet GetRentalReturnsByCriteria(DlRentalReturnCrit crits)
		{
			/// MyStatement
			XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement((int)FDlQuery.GetRentalReturnsByCriteria);

			SqlParameter sqlParam			= myStatement.m_XQueryCommand.CreateParameter();
			sqlParam.ParameterName			= "@RentalReturnId";
			sqlParam.SqlDbType				= SqlDbType.Int;
			// A NULL id leaves the selection to the criteria; GetRentalReturnByRentalReturnId
			// sends the id and nulls the criteria on the same statement.
			sqlParam.Value					= DBNull.Value; 
			myStatement.m_XQueryCommand.Parameters.Add(sqlParam);

			VulCriteriaParms(myStatement, crits);

			// prepare the Datadater
			SqlDataAdapter dataAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);
			SqlCommandBuilder builder = new SqlCommandBuilder(dataAdapter);

			DataSet dataset = new DataSet();
			dataset.DataSetName = "RentalReturn";

			dataAdapter.Fill(dataset, "RentalReturn");
			dataAdapter.Dispose();
			QueryManager.Dispose();	
				
			return dataset;	
		}

		private void VulCriteriaParms(XQueryManager.XQueryStatement myStatement, DlRentalReturnCrit crits)
		{
			// status group code
			SqlParameter sqlParam			= myStatement.m_XQueryCommand.CreateParameter();
			sqlParam.ParameterName			= "@StatusGroupCode";
			sqlParam.SqlDbType				= SqlDbType.VarChar;
			sqlParam.Value					= crits.StatusGroupCode; 
			myStatement.m_XQueryCommand.Parameters.Add(sqlParam);

			// FromDate
			sqlParam						= myStatement.m_XQueryCommand.CreateParameter();
			sqlParam.ParameterName			= "@FromDate";
			sqlParam.SqlDbType				= SqlDbType.DateTime;
			// The dates have no NULL mapping here, so a date value is always sent; the criteria
			// constructor defaults them to 1 Jan 2000 through today.
			sqlParam.Value					= crits.FromDate; 
			myStatement.m_XQueryCommand.Parameters.Add(sqlParam);

			// ToDate
			sqlParam						= myStatement.m_XQueryCommand.CreateParameter();
			sqlParam.ParameterName			= "@ToDate";
			sqlParam.SqlDbType				= SqlDbType.DateTime;
			sqlParam.Value					= crits.ToDate; 
			myStatement.m_XQueryCommand.Parameters.Add(sqlParam);

			// ClientId
			sqlParam						= myStatement.m_XQueryCommand.CreateParameter();
			sqlParam.ParameterName			= "@ClientId";
			sqlParam.SqlDbType				= SqlDbType.Int;
			// Throws NullReferenceException if selClient is null; the DlRentalReturnCrit
			// constructor creates one.
			if (crits.selClient.ClientId == -1)
			{
				sqlParam.Value				= DBNull.Value; 
			}
			else
			{
				sqlParam.Value				= crits.selClient.ClientId; 
			}
			myStatement.m_XQueryCommand.Parameters.Add(sqlParam);

			// EmployeeId
			sqlParam						= myStatement.m_XQueryCommand.CreateParameter();
			sqlParam.ParameterName			= "@EmployeeId";
			sqlParam.SqlDbType				= SqlDbType.Int;
			if (crits.EmployeeId == -1)
			{
				sqlParam.Value				= DBNull.Value; 
			}
			else
			{
				sqlParam.Value				= crits.EmployeeId; 
			}
			myStatement.m_XQueryCommand.Parameters.Add(sqlParam);


			// statusSystemCode
			sqlParam						= myStatement.m_XQueryCommand.CreateParameter();
			sqlParam.ParameterName			= "@StatusSystemCode";
			sqlParam.SqlDbType				= SqlDbType.VarChar;
			if (crits.StatusSystemCode == null)
			{
				sqlParam.Value				= DBNull.Value; 
			}
			else
			{
				sqlParam.Value				= crits.StatusSystemCode; 
			}
			myStatement.m_XQueryCommand.Parameters.Add(sqlParam);

		}

		/// <summary>
		/// Fetches one rental return through the criteria statement by passing the id and letting
		/// VulNullParms set every filter to NULL. The result is a DataSet with table RentalReturn,
		/// so an unknown id shows up as zero rows rather than an exception or a false result.
		/// </summary>
		public DataSet GetRentalReturnByRentalReturnId(int RentalReturnId)
		{
            /// MyStatement
            XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement((int)FDlQuery.GetRentalReturnsByCriteria);

            SqlParameter sqlParam = myStatement.m_XQueryCommand.CreateParameter();
            sqlParam.ParameterName = "@RentalReturnId";
            sqlParam.SqlDbType = SqlDbType.Int;
            sqlParam.Value = RentalReturnId;
            myStatement.m_XQueryCommand.Parameters.Add(sqlParam);

			// Runs after the id parameter and adds the same six names as VulCriteriaParms, so both
			// paths give statement 6603 the same seven parameters.
			VulNullParms(myStatement);

			// prepare the Datadater
			SqlDataAdapter dataAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);
			SqlCommandBuilder builder = new SqlCommandBuilder(dataAdapter);

			DataSet dataset = new DataSet();
			dataset.DataSetName = "RentalReturn";

			dataAdapter.Fill(dataset, "RentalReturn");
			dataAdapter.Dispose();
			QueryManager.Dispose();	
				
			return dataset;	
		}

		private void VulNullParms(XQueryManager.XQueryStatement myStatement)
		{
			// status group code
			SqlParameter sqlParam			= myStatement.m_XQueryCommand.CreateParameter();
			sqlParam.ParameterName			= "@StatusGroupCode";
			sqlParam.SqlDbType				= SqlDbType.VarChar;
			sqlParam.Value					= DBNull.Value; 
			myStatement.m_XQueryCommand.Parameters.Add(sqlParam);

			// FromDate
			sqlParam						= myStatement.m_XQueryCommand.CreateParameter();
			sqlParam.ParameterName			= "@FromDate";
			sqlParam.SqlDbType				= SqlDbType.DateTime;
			sqlParam.Value					= DBNull.Value; 
			myStatement.m_XQueryCommand.Parameters.Add(sqlParam);

			// ToDate
			sqlParam						= myStatement.m_XQueryCommand.CreateParameter();
			sqlParam.ParameterName			= "@ToDate";
			sqlParam.SqlDbType				= SqlDbType.DateTime;
			sqlParam.Value					= DBNull.Value; 
			myStatement.m_XQueryCommand.Parameters.Add(sqlParam);

			// ClientId
			sqlParam						= myStatement.m_XQueryCommand.CreateParameter();
			sqlParam.ParameterName			= "@ClientId";
			sqlParam.SqlDbType				= SqlDbType.Int;
			sqlParam.Value					= DBNull.Value;
			myStatement.m_XQueryCommand.Parameters.Add(sqlParam);

			// EmployeeId
			sqlParam						= myStatement.m_XQueryCommand.CreateParameter();
			sqlParam.ParameterName			= "@EmployeeId";
			sqlParam.SqlDbType				= SqlDbType.Int;
			sqlParam.Value					= DBNull.Value;
			myStatement.m_XQueryCommand.Parameters.Add(sqlParam);


			// statusSystemCode
			sqlParam						= myStatement.m_XQueryCommand.CreateParameter();
			sqlParam.ParameterName			= "@StatusSystemCode";
			sqlParam.SqlDbType				= SqlDbType.VarChar;
			sqlParam.Value					= DBNull.Value;
			myStatement.m_XQueryCommand.Parameters.Add(sqlParam);
		}

		/// <summary>
		/// Returns table StatusList for one rental return. The status statement is keyed by an
		/// entity id and an entity type code, and the type is fixed here to the string
		/// RentalReturn.
		/// </summary>
		public DataSet GetRentalReturnStatusList(int RentalReturnId)
		{
			// MyStatement
			XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement((int)FDlQuery.Status);

			// Parameter RentalReturnId
			SqlParameter sqlParam				= myStatement.m_XQueryCommand.CreateParameter();
			sqlParam.ParameterName				= "@EntityId";
			sqlParam.SqlDbType					= SqlDbType.Int;
			sqlParam.Value						= RentalReturnId; 
			myStatement.m_XQueryCommand.Parameters.Add(sqlParam);  

			// Parameter EntityTypeSystemCode
			sqlParam							= myStatement.m_XQueryCommand.CreateParameter();
			sqlParam.ParameterName				= "@EntityTypeSystemCode";
			sqlParam.SqlDbType					= SqlDbType.VarChar;
			sqlParam.Value						= "RentalReturn"; 
			myStatement.m_XQueryCommand.Parameters.Add(sqlParam);  

			// prepare the Datadater
			SqlDataAdapter dataAdapter			= new SqlDataAdapter(myStatement.m_XQueryCommand);
			SqlCommandBuilder builder			= new SqlCommandBuilder(dataAdapter);
			DataSet dataset						= new DataSet();
			dataset.DataSetName					= "StatusList";
		
			dataAdapter.Fill(dataset, "StatusList");
			dataAdapter.Dispose();
			QueryManager.Dispose();	
			return dataset;
		}

		/// <summary>
		/// Sends the id and the target status system code and discards any rows. No success flag
		/// comes back, so the caller learns of a failure only through an exception.
		/// </summary>
		public void ChgRentalReturnStatus(int RentalReturnId, string StatusSystemCode)
		{
			// MyStatement
			XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement((int)FDlQuery.ChgRentalReturnStatus);

			// Parameter RentalReturnId
			SqlParameter sqlParam				= myStatement.m_XQueryCommand.CreateParameter();
			sqlParam.ParameterName				= "@RentalReturnId";
			sqlParam.SqlDbType					= SqlDbType.Int;
			sqlParam.Value						= RentalReturnId; 
			myStatement.m_XQueryCommand.Parameters.Add(sqlParam);  

			// Parameter StatusSystemCode
			sqlParam							= myStatement.m_XQueryCommand.CreateParameter();
			sqlParam.ParameterName				= "@StatusSystemCode";
			sqlParam.SqlDbType					= SqlDbType.VarChar;
			sqlParam.Value						= StatusSystemCode; 
			myStatement.m_XQueryCommand.Parameters.Add(sqlParam);  
		
			// Execute Query
			SqlDataReader dataReader			= myStatement.m_XQueryCommand.ExecuteReader();
			dataReader.Read();
			dataReader.Close();
			QueryManager.Dispose();	
		}

		public int AddRentalReturn(int RentalReturnNr)
		{			
			// MyStatement
			XQueryManager.XQueryStatement myStatement	= QueryManager.GetStatement((int)FDlQuery.AddRentalReturn);

			// Parameter RentalReturnNr
			SqlParameter sqlParam				= myStatement.m_XQueryCommand.CreateParameter();
			sqlParam.ParameterName				= "@RentalReturnNr";
			sqlParam.SqlDbType					= SqlDbType.Int;
			sqlParam.Value						= RentalReturnNr; 
			myStatement.m_XQueryCommand.Parameters.Add(sqlParam);  

			// Parameter RentalReturnId return
			sqlParam							= myStatement.m_XQueryCommand.CreateParameter();
			sqlParam.ParameterName				= "@RentalReturnId";
			sqlParam.SqlDbType					= SqlDbType.Int;
			// An output parameter needs no Value; SqlClient fills it in after execution.
			sqlParam.Direction					= ParameterDirection.Output;
			myStatement.m_XQueryCommand.Parameters.Add(sqlParam);  

			// Execute Query
			SqlDataReader dataReader			= myStatement.m_XQueryCommand.ExecuteReader();
			dataReader.Read();
			// Output parameter values are filled in only once the reader is closed, so Close must
			// come before reading sqlParam.Value below.
			dataReader.Close();
			QueryManager.Dispose();	
		
			int iRentalReturnId;
			// sqlParam still refers to the output parameter, since it was assigned last. The value
			// goes through ToString, and int.Parse throws FormatException if it is not numeric.
			iRentalReturnId = int.Parse(sqlParam.Value.ToString());

			return iRentalReturnId;
		}

		/// <summary>
		/// Passes the rental return id and the client id to statement 6607 and discards any result.
		/// </summary>
		public void AddRentalReturnRowsByClient(int RentalReturnId, int ClientId)
		{
			// MyStatement
			XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement((int)FDlQuery.AddRentalReturnRowsByClient);

			// Parameter RentalReturnId
			SqlParameter sqlParam				= myStatement.m_XQueryCommand.CreateParameter();
			sqlParam.ParameterName				= "@RentalReturnId";
			sqlParam.SqlDbType					= SqlDbType.Int;
			sqlParam.Value						= RentalReturnId; 
			myStatement.m_XQueryCommand.Parameters.Add(sqlParam);  

			// Parameter ClientId
			sqlParam							= myStatement.m_XQueryCommand.CreateParameter();
			sqlParam.ParameterName				= "@ClientId";
			sqlParam.SqlDbType					= SqlDbType.Int;
			sqlParam.Value						= ClientId; 
			myStatement.m_XQueryCommand.Parameters.Add(sqlParam);  
		
			// Execute Query
			SqlDataReader dataReader			= myStatement.m_XQueryCommand.ExecuteReader();
			dataReader.Read();
			dataReader.Close();
			QueryManager.Dispose();		
		}

		/// <summary>
		/// Writes the returned amount, fine and remark for one row, identified by
		/// RentalReturnRowId. Fine is sent as SqlDbType.Money.
		/// </summary>
		public void UpdRentalReturnRow(int RentalReturnRowId, int AmtReturned,decimal Fine, string Remark)
		{
			// MyStatement
			XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement((int)FDlQuery.UpdRentalReturnRow);

			// Parameter RentalReturnRowId
			SqlParameter sqlParam				= myStatement.m_XQueryCommand.CreateParameter();
			sqlParam.ParameterName				= "@RentalReturnRowId";
			sqlParam.SqlDbType					= SqlDbType.Int;
			sqlParam.Value						= RentalReturnRowId; 
			myStatement.m_XQueryCommand.Parameters.Add(sqlParam);  

			// Parameter AmtReturned
			sqlParam							= myStatement.m_XQueryCommand.CreateParameter();
			sqlParam.ParameterName				= "@AmtReturned";
			sqlParam.SqlDbType					= SqlDbType.Int;
			sqlParam.Value						= AmtReturned; 
			myStatement.m_XQueryCommand.Parameters.Add(sqlParam);  

			// Parameter Fine
			sqlParam							= myStatement.m_XQueryCommand.CreateParameter();
			sqlParam.ParameterName				= "@Fine";
			sqlParam.SqlDbType					= SqlDbType.Money;
			sqlParam.Value						= Fine; 
			myStatement.m_XQueryCommand.Parameters.Add(sqlParam);  

			// Parameter Remark
			sqlParam							= myStatement.m_XQueryCommand.CreateParameter();
			sqlParam.ParameterName				= "@Remark";
			sqlParam.SqlDbType					= SqlDbType.VarChar;
			sqlParam.Value						= Remark; 
			myStatement.m_XQueryCommand.Parameters.Add(sqlParam);  
		
			// Execute Query
			SqlDataReader dataReader			= myStatement.m_XQueryCommand.ExecuteReader();
			dataReader.Read();
			dataReader.Close();
			QueryManager.Dispose();		
		}

		/// <summary>
		/// Sends the id, the employee log name and the remark; it returns nothing and ignores any
		/// rows the statement yields.
		/// </summary>
		public void CancelRentalReturn(int RentalReturnId, string EmployeeLogName, string Remark)
		{
			// MyStatement
			XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement((int)FDlQuery.CancelRentalReturn);

			// RentalReturnId
			SqlParameter sqlParam				= myStatement.m_XQueryCommand.CreateParameter();
			sqlParam.ParameterName				= "@RentalReturnId";
			sqlParam.SqlDbType					= SqlDbType.Int;
			sqlParam.Value						= RentalReturnId; 
			myStatement.m_XQueryCommand.Parameters.Add(sqlParam);  

			// EmployeeLogname
			sqlParam							= myStatement.m_XQueryCommand.CreateParameter();
			sqlParam.ParameterName				= "@EmployeeLogName";
			sqlParam.SqlDbType					= SqlDbType.VarChar;
			sqlParam.Value						= EmployeeLogName; 
			myStatement.m_XQueryCommand.Parameters.Add(sqlParam);  

			// Remark
			sqlParam							= myStatement.m_XQueryCommand.CreateParameter();
			sqlParam.ParameterName				= "@Remark";
			sqlParam.SqlDbType					= SqlDbType.VarChar;
			sqlParam.Value						= Remark; 
			myStatement.m_XQueryCommand.Parameters.Add(sqlParam);  
		
			// Execute Query
			SqlDataReader dataReader			= myStatement.m_XQueryCommand.ExecuteReader();
			dataReader.Read();
			dataReader.Close();
			QueryManager.Dispose();		
		}

		public string CompleteRentalReturn(int RentalReturnId, string EmployeeLogName, string Remark)
		{
			string sStatusSystemCode			="";

			// MyStatement
			XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement((int)FDlQuery.CompleteRentalReturn);

			// RentalReturnId
			SqlParameter sqlParam				= myStatement.m_XQueryCommand.CreateParameter();
			sqlParam.ParameterName				= "@RentalReturnId";
			sqlParam.SqlDbType					= SqlDbType.Int;
			sqlParam.Value						= RentalReturnId; 
			myStatement.m_XQueryCommand.Parameters.Add(sqlParam);  

			// EmployeeLogname
			sqlParam							= myStatement.m_XQueryCommand.CreateParameter();
			sqlParam.ParameterName				= "@EmployeeLogName";
			sqlParam.SqlDbType					= SqlDbType.VarChar;
			sqlParam.Value						= EmployeeLogName; 
			myStatement.m_XQueryCommand.Parameters.Add(sqlParam);  

			// Remark
			sqlParam							= myStatement.m_XQueryCommand.CreateParameter();
			sqlParam.ParameterName				= "@Remark";
			sqlParam.SqlDbType					= SqlDbType.VarChar;
			sqlParam.Value						= Remark; 
			myStatement.m_XQueryCommand.Parameters.Add(sqlParam);  

			// Parameter StatusSystemCode
			SqlParameter sqlParamStatusSystemCode			= myStatement.m_XQueryCommand.CreateParameter();
			sqlParamStatusSystemCode.ParameterName			= "@StatusSystemCode";
			sqlParamStatusSystemCode.SqlDbType				= SqlDbType.VarChar;
			// A varchar output parameter needs a Size; 40 is the largest code length this call can
			// receive.
			sqlParamStatusSystemCode.Size					=40;
			sqlParamStatusSystemCode.Direction				= ParameterDirection.Output;
			myStatement.m_XQueryCommand.Parameters.Add(sqlParamStatusSystemCode);  

			// Execute Query
			try
			{
				myStatement.m_XQueryCommand.ExecuteNonQuery();

				// The cast throws InvalidCastException if the output comes back NULL, because the
				// value is then DBNull.
				sStatusSystemCode				 = (string) sqlParamStatusSystemCode.Value;
			}
			finally
			{
				QueryManager.Dispose();		
			}
			return sStatusSystemCode;
		}

		/// <summary>
		/// Gets a new number from statement 6611 and returns it, with its display string passed out
		/// through UIRentalReturnNr. Neither value is stored on the instance.
		/// </summary>
		public int MakeRentalReturnNr (out string UIRentalReturnNr)
		{			
			// MyStatement
			XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement((int)FDlQuery.MakeRentalReturnNr);

			// Parameter RentalReturnNr
			SqlParameter sqlParam				= myStatement.m_XQueryCommand.CreateParameter();
			sqlParam.ParameterName				= "@RentalReturnNr";
			sqlParam.SqlDbType					= SqlDbType.Int;
			sqlParam.Direction					= ParameterDirection.Output;
			myStatement.m_XQueryCommand.Parameters.Add(sqlParam);  

			SqlParameter sqlParam2				= myStatement.m_XQueryCommand.CreateParameter();
			sqlParam2.ParameterName				= "@UIRentalReturnNr";
			sqlParam2.SqlDbType					= SqlDbType.VarChar;
			// Limits the display number received to 20 characters.
			sqlParam2.Size						= 20;
			sqlParam2.Direction					= ParameterDirection.Output;
			myStatement.m_XQueryCommand.Parameters.Add(sqlParam2);  

			// Execute Query
			SqlDataReader dataReader			= myStatement.m_XQueryCommand.ExecuteReader();
			dataReader.Read();
			dataReader.Close();
			QueryManager.Dispose();	
			
			// Read after Close for the same reason as in AddRentalReturn; a NULL output makes this
			// cast throw.
			int iRentalReturnNr					= (int)sqlParam.Value;
			// Assigns the out parameter, which hides the UIRentalReturnNr property inside this
			// method, so the property keeps its old value.
			UIRentalReturnNr					= sqlParam2.Value.ToString();
		
			return iRentalReturnNr;
		}

		/// <summary>
		/// Runs statement 6612 for the id and returns no count or result.
		/// </summary>
		public void DeleteRentalReturn(int RentalReturnId)
		{
			// MyStatement
			XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement((int)FDlQuery.DeleteRentalReturn);

			// Parameter RentalReturnId
			SqlParameter sqlParam				= myStatement.m_XQueryCommand.CreateParameter();
			sqlParam.ParameterName				= "@RentalReturnId";
			sqlParam.SqlDbType					= SqlDbType.Int;
			sqlParam.Value						= RentalReturnId; 
			myStatement.m_XQueryCommand.Parameters.Add(sqlParam);  

			// Execute Query
			SqlDataReader dataReader			= myStatement.m_XQueryCommand.ExecuteReader();
			dataReader.Read();
			dataReader.Close();
			QueryManager.Dispose();	
		}


		/// <summary>
		/// Returns table RentalReturnRows for one rental return, passing LanguageId to the
		/// statement along with the id.
		/// </summary>
		public DataSet GetRentalReturnRowsPerArticle(int RentalReturnId, int LanguageId)
		{
			/// MyStatement
			XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement((int)FDlQuery.GetRentalReturnRowsPerArticle);

			// Parameter RentalReturnId
			SqlParameter sqlParam				= myStatement.m_XQueryCommand.CreateParameter();
			sqlParam.ParameterName				= "@RentalReturnId";
			sqlParam.SqlDbType					= SqlDbType.Int;
			sqlParam.Value						= RentalReturnId; 
			myStatement.m_XQueryCommand.Parameters.Add(sqlParam);  

			// Parameter LanguageId
			sqlParam						= myStatement.m_XQueryCommand.CreateParameter();
			sqlParam.ParameterName			= "@LanguageId";
			sqlParam.SqlDbType				= SqlDbType.Int;
			sqlParam.Value					= LanguageId; 
			myStatement.m_XQueryCommand.Parameters.Add(sqlParam);

			// prepare the Datadater
			SqlDataAdapter dataAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);
			SqlCommandBuilder builder = new SqlCommandBuilder(dataAdapter);

			DataSet dataset = new DataSet();
			dataset.DataSetName = "RentalReturnRows";

			dataAdapter.Fill(dataset, "RentalReturnRows");
			dataAdapter.Dispose();
			QueryManager.Dispose();	
				
			return dataset;	
		}

		/// <summary>
		/// Returns the AmtRented column of the first row. If there is no row, or the column is
		/// NULL, the default of 0 is returned, so both cases look the same to the caller.
		/// </summary>
		public int AmtRentedByClient(int ClientId)
		{
			XQueryManager.XQueryStatement myStatement;
			SqlDataReader myReader;  
			SqlParameter myParameter;

			// default value of AmtRented = 0
			int AmtRented = 0;
			myStatement			= QueryManager.GetStatement((int)FDlQuery.AmtRentedByClient);
			myParameter			= myStatement.m_XQueryCommand.CreateParameter();
			myParameter.ParameterName = "@ClientId";
			myParameter.SqlDbType = SqlDbType.Int;
			myParameter.Value = ClientId;
			myStatement.m_XQueryCommand.Parameters.Add(myParameter);

			myReader = myStatement.m_XQueryCommand.ExecuteReader();
			if (myReader.Read())
			{
				if (!myReader.IsDBNull(myReader.GetOrdinal("AmtRented")))
				{
					AmtRented = (int) myReader["AmtRented"];
				}
			} 
			myReader.Close();
			QueryManager.Dispose();	
			return AmtRented;
		}

		/// <summary>
		/// Returns the RentalReturnId of the first row for the client, or -1 when there is no row
		/// or the id is NULL. Only the first row is examined.
		/// </summary>
		public int GetOpenRentalReturnOfClient(int ClientId)
		{
			XQueryManager.XQueryStatement myStatement;
			SqlDataReader myReader;  
			SqlParameter myParameter;

			// default value
			int RentalReturnId = -1;
			myStatement			= QueryManager.GetStatement((int)FDlQuery.OpenRentalReturnOfClient);
			myParameter			= myStatement.m_XQueryCommand.CreateParameter();
			myParameter.ParameterName = "@ClientId";
			myParameter.SqlDbType = SqlDbType.Int;
			myParameter.Value = ClientId;
			myStatement.m_XQueryCommand.Parameters.Add(myParameter);

			myReader = myStatement.m_XQueryCommand.ExecuteReader();
			if (myReader.Read())
			{
				if (!myReader.IsDBNull(myReader.GetOrdinal("RentalReturnId")))
				{
					RentalReturnId = (int) myReader["RentalReturnId"];
				}
			} 
			myReader.Close();
			QueryManager.Dispose();	
			return RentalReturnId;
		}

		public int CountOpenRentalReturns()
		{
			// MyStatement
			XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement((int)FDlQuery.CountOpenRentalReturns);

			// Parameter Count
			SqlParameter sqlParam				= myStatement.m_XQueryCommand.CreateParameter();
			sqlParam.ParameterName				= "@Count";
			sqlParam.SqlDbType					= SqlDbType.Int;
			sqlParam.Direction					= ParameterDirection.Output;
			myStatement.m_XQueryCommand.Parameters.Add(sqlParam);  

			// Execute Query
			SqlDataReader dataReader			= myStatement.m_XQueryCommand.ExecuteReader();
			dataReader.Read();
			dataReader.Close();
			QueryManager.Dispose();	

			int iCount;
			iCount = int.Parse(sqlParam.Value.ToString());

			return iCount;
		}

		/// <summary>
		/// Same pattern as CountOpenRentalReturns, run against statement 6617.
		/// </summary>
		public int CountCompleteRentalReturns()
		{
			// MyStatement
			XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement((int)FDlQuery.CountCompleteRentalReturns);

			// Parameter Count
			SqlParameter sqlParam				= myStatement.m_XQueryCommand.CreateParameter();
			sqlParam.ParameterName				= "@Count";
			sqlParam.SqlDbType					= SqlDbType.Int;
			sqlParam.Direction					= ParameterDirection.Output;
			myStatement.m_XQueryCommand.Parameters.Add(sqlParam);  

			// Execute Query
			SqlDataReader dataReader			= myStatement.m_XQueryCommand.ExecuteReader();
			dataReader.Read();
			dataReader.Close();
			QueryManager.Dispose();	

			int iCount;
			iCount = int.Parse(sqlParam.Value.ToString());

			return iCount;
		}

        /// <summary>
        /// Runs statement 6618 for the given id; any rows are read once and discarded, and nothing
        /// is returned.
        /// </summary>
        public void RentalReturnDeleteAmounts(int RentalReturnId)
        {
            XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement((int)FDlQuery.RentalReturnDeleteAmounts);

            SqlParameter sqlParam = myStatement.m_XQueryCommand.CreateParameter();
            sqlParam.ParameterName = "@RentalReturnId";
            sqlParam.SqlDbType = SqlDbType.Int;
            sqlParam.Value = RentalReturnId; 
            myStatement.m_XQueryCommand.Parameters.Add(sqlParam);

            SqlDataReader dataReader = myStatement.m_XQueryCommand.ExecuteReader();
            dataReader.Read();
            dataReader.Close();
            QueryManager.Dispose();
        }

		#endregion
	}
}
