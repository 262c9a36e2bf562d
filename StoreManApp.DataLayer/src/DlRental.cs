/*
 * Reads and writes rental records in SQL Server through statements fetched from the inherited
 * QueryManager. Every public database method follows one sequence: fetch a statement by number,
 * attach SqlParameters to its command by name, run it with a data reader, an adapter Fill or
 * ExecuteNonQuery, call QueryManager.Dispose, then hand back what was read or what the output
 * parameters hold. LoadById is the one method that fills the instance fields. The others take
 * their inputs as arguments and return DataSets, new keys, counts or status codes without touching
 * those fields. An absent value is -1 for an integer, null for a string and DateTime.MinValue for
 * the date, both in the constructor and when a column comes back as database NULL.
 */
namespace StoreManApp.DataLayer
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using LORROLIO.Support.DataLayer;
	using LORROLIO.Support.DataLayer.QueryManager;
	using static LORROLIO.Support.DataLayer.QueryManager.XQueryManager;


	/// <summary>
	/// Holds the columns of one rental as fields and exposes the rental statements as instance
	/// methods. An instance can be created with the parameterless constructor, then either given a
	/// RentalId and loaded through LoadById, or used just to call the other methods.
	/// </summary>
	public class DlRental : DataObjectBaseForms
	{

		private int				nRentalId;
		private int				nRentalContractId;
		private int				nRentalNr;
		/// <summary>
		/// Display text of the rental number, read from the UIRentalNr column. It is null when the
		/// column is NULL or nothing is loaded.
		/// </summary>
		private string			sUIRentalNr;
		private int				nStatusId;
		/// <summary>
		/// Filled from the StatusSystemCode column, so Status holds the code text while StatusId
		/// holds the numeric id from a separate column of the same row.
		/// </summary>
		private string			sStatus;
		private int				clientId;
		/// <summary>
		/// Holds a DateTime despite its prefix. DateTime.MinValue marks that no date was read, so
		/// callers must compare against that value, since a DateTime cannot be null.
		/// </summary>
		private DateTime		sActualRentalDate;
		/// <summary>
		/// Kept as the raw string from the IsDeleted column rather than converted to a bool. It is
		/// null when the column is NULL.
		/// </summary>
		private string			sIsDeleted;

		/// <summary>
		/// Puts every field into its absent state, so an unloaded object matches one whose LoadById
		/// found no row.
		/// </summary>
		public DlRental() 
		{
			nRentalId				= -1;
			nRentalContractId		= -1;
			nRentalNr				= -1;
			sUIRentalNr				= null;
			sStatus					= null;
			clientId				= -1;
			nStatusId				= -1;
			sActualRentalDate		= DateTime.MinValue;
			sIsDeleted				= null;
		}

		//Properties//
		//**********//
		public int RentalId
		{
			get
			{
				return nRentalId;
			}
			set
			{	
				nRentalId = value;
			}
		}

		public int RentalNr
		{
			get
			{
				return nRentalNr;
			}
			set
			{	
				nRentalNr = value;
			}
		}

		public int RentalContractId
		{
			get
			{
				return nRentalContractId;
			}
			set
			{	
				nRentalContractId = value;
			}
		}

		public string UIRentalNr
		{
			get
			{
				return sUIRentalNr;
			}
			set
			{	
				sUIRentalNr = value;
			}
		}

		public string Status
		{
			get
			{
				return sStatus;
			}
			set
			{	
				sStatus = value;
			}
		}

		public int ClientId
		{
			get
			{
				return clientId;
			}
			set
			{	
				clientId = value;
			}
		}

		public int StatusId
		{
			get
			{
				return nStatusId;
			}
			set
			{	
				nStatusId = value;
			}
		}

		public DateTime ActualRentalDate
		{
			get
			{
				return sActualRentalDate;
			}
			set
			{	
				sActualRentalDate = value;
			}
		}

		public string IsDeleted
		{
			get
			{
				return sIsDeleted;
			}
			set
			{	
				sIsDeleted = value;
			}
		}

		///<summary>
		///Method to retrieve a specific Rental.
		///</summary> 
		///<returns>
		///Returns true if succeeded.
		///Returns false if failed.
		///</returns>
		public bool LoadById() 
		{
			// The flag is overwritten in both branches below, so the result depends solely on
			// whether the reader returned a row.
			bool			succeeded = true;
			// The statement is fetched first because parameters are attached to that statement's
			// command object, and they must be present before execution.
			XQueryStatement	myStatement = base.QueryManager.GetStatement((int)StatementTypes.SELECT_RENTAL_BY_ID);

			SqlParameter myParms = myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName = "@RentalId";
			myParms.SqlDbType	  = SqlDbType.Int;
			// Reads the field, so RentalId must be assigned before the call. With the default -1,
			// the query still runs, looking up that value.
			myParms.Value         = this.nRentalId;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);


			SqlDataReader datareader = myStatement.m_XQueryCommand.ExecuteReader();

			// Only the first row is read. Any further rows the statement returns are ignored.
			if (datareader.Read())
			{
				// Each column is located by name with GetOrdinal, which throws
				// IndexOutOfRangeException if the result set lacks that name, so the statement
				// must return all nine columns used here. A NULL becomes the same absent value the
				// constructor uses.
				if (datareader.IsDBNull(datareader.GetOrdinal("RentalId")))
				{
					this.nRentalId = -1;
				} 
				else
				{
					// Assigned through the property setter, while most columns write the field
					// directly. Both routes end in the same field, because the setter just stores
					// the value.
					this.RentalId = (Int32) datareader["RentalId"];
				}
				if (datareader.IsDBNull(datareader.GetOrdinal("RentalContractId")))
				{
					this.nRentalContractId = -1;
				} 
				else
				{
					// The direct casts assume matching column types: an int column for each Int32
					// cast, character data for each string cast and a date type for
					// ActualRentalDate. A mismatch throws InvalidCastException.
					this.nRentalContractId = (Int32) datareader["RentalContractId"];
				}
				if (datareader.IsDBNull(datareader.GetOrdinal("RentalNr")))
				{
					this.RentalNr = -1;
				} 
				else
				{
					this.RentalNr = (Int32) datareader["RentalNr"];
				}
				if (datareader.IsDBNull(datareader.GetOrdinal("UIRentalNr"))) 
				{
					this.sUIRentalNr = null;
				} 
				else
				{
					this.sUIRentalNr = (string) datareader["UIRentalNr"];
				}
				if (datareader.IsDBNull(datareader.GetOrdinal("StatusSystemCode"))) 
				{
					this.sStatus = null;
				} 
				else
				{
					this.sStatus = (string) datareader["StatusSystemCode"];
				}
				if (datareader.IsDBNull(datareader.GetOrdinal("ClientId"))) 
				{
					this.clientId = -1;
				} 
				else
				{
					this.clientId = (Int32) datareader["ClientId"];
				}
				if (datareader.IsDBNull(datareader.GetOrdinal("StatusId"))) 
				{
					this.nStatusId = -1;
				} 
				else
				{
					this.nStatusId = (Int32) datareader["StatusId"];
				}
				if (datareader.IsDBNull(datareader.GetOrdinal("ActualRentalDate"))) 
				{
					this.sActualRentalDate = DateTime.MinValue;
				} 
				else
				{
					this.sActualRentalDate = (DateTime) datareader["ActualRentalDate"];
				}
				if (datareader.IsDBNull(datareader.GetOrdinal("IsDeleted"))) 
				{
					this.sIsDeleted = null;
				} 
				else
				{
					this.sIsDeleted = (string) datareader["IsDeleted"];
				}
				succeeded = true;
			}
			else
			{
				// No matching row: every field is reset to its absent value, so data from an
				// earlier successful load does not survive a later failed one, and false is
				// returned.
				this.RentalId				= -1;
				this.RentalNr				= -1;
				this.sUIRentalNr			= null;
				this.sStatus				= null;
				this.clientId				= -1;
				this.nRentalContractId		= -1;
				this.nStatusId				= -1;
				this.sActualRentalDate		= DateTime.MinValue;
				this.sIsDeleted				= null;
				succeeded					= false;
			}
			
			// The reader is closed before the query manager is disposed, so the command is
			// finished with before Dispose runs.
			datareader.Close();
			
			this.QueryManager.Dispose();

			return succeeded;
		}


		///<summary>
		///Method to retrieve all existing RentalNrs.
		///</summary> 
		///<returns>
		///Returns dataset which contains all rows about the existing RentalNrs.
		///</returns>
		public DataSet GetRentalNrs()
		{
			// This statement takes no parameters. The adapter wraps the statement's command, so
			// Fill runs it and loads the result into a table named RentalNrs inside a DataSet of
			// the same name.
			XQueryStatement	myStatement = base.QueryManager.GetStatement((int)StatementTypes.SELECT_RENTALNRS);

			DataSet ds					= new DataSet();
			SqlDataAdapter da			= new SqlDataAdapter(myStatement.m_XQueryCommand);
			SqlCommandBuilder cmd		= new SqlCommandBuilder(da);
			ds.DataSetName				= "RentalNrs";

			// Fill adds the RentalNrs table even when the query returns no rows, so callers get an
			// empty table rather than a missing one.
			da.Fill(ds,"RentalNrs");
			// The adapter is disposed before returning. The DataSet stays usable because its rows
			// are held in memory, apart from the adapter.
			da.Dispose();

			this.QueryManager.Dispose();

			return ds;
		}


		///<summary>
		///Method to retrieve all existing Rentalings that match the Search Criteria.
		///</summary> 
		///<returns>
		///Returns dataset which contains all rows about the existing Rentalings.
		///</returns>
		public DataSet GetRentalsByCriteria(DlRentalCrit crits)
		{
			// Shares the SELECT_RENTALS statement with GetRentalByRentalId. Both methods supply
			// the same seven parameter names and differ in which of them carry values.
			XQueryStatement	myStatement = base.QueryManager.GetStatement((int)StatementTypes.SELECT_RENTALS);

			SqlParameter	myNullParms = myStatement.m_XQueryCommand.CreateParameter();
			myNullParms.ParameterName	= "@RentalId";
			myNullParms.SqlDbType		= SqlDbType.Int;
			// RentalId is sent as DBNull here, while the six criteria parameters added next carry
			// the caller's values.
			myNullParms.Value			= DBNull.Value;
			myStatement.m_XQueryCommand.Parameters.Add(myNullParms);

			// Must run before Fill, because Fill executes the command with whatever parameters are
			// attached at that moment.
			VulCriteriaParms(myStatement, crits);

			DataSet ds					= new DataSet();
			SqlDataAdapter da			= new SqlDataAdapter(myStatement.m_XQueryCommand);
			SqlCommandBuilder cmd		= new SqlCommandBuilder(da);
			ds.DataSetName				= "Rental";

			da.Fill(ds,"Rental");
			da.Dispose();

			this.QueryManager.Dispose();

			return ds;
		}

		/// <summary>
		/// Adds the six search parameters taken from the criteria object. ClientId and EmployeeId
		/// use -1, and StatusSystemCode uses null, to mean unset, and each becomes DBNull.
		/// StatusGroupCode, FromDate and ToDate are passed through unchanged. Both crits and
		/// crits.selClient must be non-null, or a NullReferenceException is raised.
		/// </summary>
		private void VulCriteriaParms(XQueryStatement myStatement, DlRentalCrit crits)
		{
			// The local variable is reused, but each CreateParameter call yields a new object, so
			// parameters already added to the collection keep their own names and values.
			SqlParameter myParms		= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName		= "@StatusGroupCode";
			myParms.SqlDbType			= SqlDbType.VarChar;
			myParms.Value				= crits.StatusGroupCode;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			myParms						= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName		= "@FromDate";
			myParms.SqlDbType			= SqlDbType.DateTime;
			myParms.Value				= crits.FromDate;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			myParms						= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName		= "@ToDate";
			myParms.SqlDbType			= SqlDbType.DateTime;
			myParms.Value				= crits.ToDate;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			myParms						= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName		= "@ClientId";
			myParms.SqlDbType			= SqlDbType.Int;
			// Example: a selected client with ClientId 42 sends 42, while one still at -1 sends
			// DBNull.
			if (crits.selClient.ClientId == -1)
			{
				myParms.Value			= DBNull.Value;
			}
			else
			{
				myParms.Value			= crits.selClient.ClientId;
			}
			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			myParms						= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName		= "@EmployeeId";
			myParms.SqlDbType			= SqlDbType.Int;
			// EmployeeId is read directly from the criteria object, unlike ClientId, which is read
			// through its selClient member.
			if (crits.EmployeeId == -1)
			{
				myParms.Value			= DBNull.Value;
			}
			else
			{
				myParms.Value			= crits.EmployeeId;
			}
			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			myParms						= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName		= "@StatusSystemCode";
			myParms.SqlDbType			= SqlDbType.VarChar;
			// Only null is mapped to DBNull here. Any other string, whatever its content, is sent
			// as given.
			if (crits.StatusSystemCode == null)
			{
				myParms.Value			= DBNull.Value;
			}
			else
			{
				myParms.Value			= crits.StatusSystemCode;
			}		
			myStatement.m_XQueryCommand.Parameters.Add(myParms);
		}

		///<summary>
		///Method to retrieve all existing Rentalings that matches RentalId.
		///</summary> 
		///<returns>
		///Returns dataset which contains all rows about the existing Rentalings.
		///</returns>
		public DataSet GetRentalByRentalId(int RentalId)
		{
			// Same statement as GetRentalsByCriteria. Here RentalId carries the caller's value and
			// VulNullParms sets every criteria parameter to DBNull.
			XQueryStatement	myStatement = base.QueryManager.GetStatement((int)StatementTypes.SELECT_RENTALS);

			DataSet ds					= new DataSet();
			SqlDataAdapter da			= new SqlDataAdapter(myStatement.m_XQueryCommand);

			SqlParameter myParms		= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName		= "@RentalId";
			myParms.SqlDbType			= SqlDbType.Int;
			myParms.Value				= RentalId;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			// Adds the same six parameter names that VulCriteriaParms adds, so the statement
			// receives an identical parameter set from both methods.
			VulNullParms(myStatement);

			SqlCommandBuilder cmd		= new SqlCommandBuilder(da);
			ds.DataSetName				= "Rental";

			da.Fill(ds,"Rental");
			da.Dispose();

			this.QueryManager.Dispose();

			return ds;
		}

		/// <summary>
		/// Counterpart of VulCriteriaParms. It adds the same six names and types, always with
		/// DBNull values, for callers that look a rental up by id instead of by criteria.
		/// </summary>
		private void VulNullParms(XQueryStatement myStatement)
		{
			SqlParameter myParms		= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName		= "@StatusGroupCode";
			myParms.SqlDbType			= SqlDbType.VarChar;
			myParms.Value				= DBNull.Value;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			myParms						= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName		= "@FromDate";
			myParms.SqlDbType			= SqlDbType.DateTime;
			myParms.Value				= DBNull.Value;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			myParms						= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName		= "@ToDate";
			myParms.SqlDbType			= SqlDbType.DateTime;
			myParms.Value				= DBNull.Value;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			myParms						= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName		= "@ClientId";
			myParms.SqlDbType			= SqlDbType.Int;
			myParms.Value				= DBNull.Value;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			myParms						= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName		= "@EmployeeId";
			myParms.SqlDbType			= SqlDbType.Int;
			myParms.Value				= DBNull.Value;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			myParms						= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName		= "@StatusSystemCode";
			myParms.SqlDbType			= SqlDbType.VarChar;
			myParms.Value				= DBNull.Value;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);
		}

		public DataSet GetRentalStatusList(int RentalId)
		{
			// Reads status history through a general entity-history statement, which identifies
			// the entity by its id together with a type code. The rows land in a table named
			// StatusList.
			XQueryStatement	myStatement = base.QueryManager.GetStatement((int)StatementTypes.SELECT_ENTITYHISTORY);

			DataSet ds					= new DataSet();
			SqlDataAdapter da			= new SqlDataAdapter(myStatement.m_XQueryCommand);

			SqlParameter myParms		= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName		= "@EntityId";
			myParms.SqlDbType			= SqlDbType.Int;
			myParms.Value				= RentalId;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			myParms						= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName		= "@EntityTypeSystemCode";
			myParms.SqlDbType			= SqlDbType.VarChar;
			// A fixed type code sent with @EntityId, so this method always asks the history
			// statement about rentals.
			myParms.Value				= "Rental";
			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			SqlCommandBuilder cmd		= new SqlCommandBuilder(da);
			ds.DataSetName				= "StatusList";

			da.Fill(ds,"StatusList");
			da.Dispose();

			this.QueryManager.Dispose();

			return ds;
		}

		///<summary>
		///Sets a new expiration date for a rental.
		///<param name="RentalId">Identifies the rental which will be changed.</param>
		///<param name="ExpirationDate">Contains the new expiration date.</param>
		///<param name="RentalTypeId">Contains the new rental type.</param>
		///</summary>
		public void ChgRental(int RentalId, DateTime ExpirationDate, int RentalTypeId)
		{
			// Sends the rental id, the new expiration date and the new rental type id. Nothing is
			// returned, so the caller gets no confirmation that a row changed.
			XQueryStatement	myStatement = base.QueryManager.GetStatement((int)StatementTypes.UPDATE_RENTAL);

			SqlParameter myParms		= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName		= "@RentalId";
			myParms.SqlDbType			= SqlDbType.Int;
			myParms.Value				= RentalId;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			myParms						= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName		= "@ExpirationDate";
			myParms.SqlDbType			= SqlDbType.DateTime;
			myParms.Value				= ExpirationDate;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			myParms						= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName		= "@RentalTypeId";
			myParms.SqlDbType			= SqlDbType.Int;
			myParms.Value				= RentalTypeId;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			// Runs the update through a reader. The single Read consumes a first result row if
			// there is one, and nothing is taken from it before Close.
			SqlDataReader datareader	= myStatement.m_XQueryCommand.ExecuteReader();
			datareader.Read();
			datareader.Close();

			this.QueryManager.Dispose();
		}

		///<summary>
		///Sets a rental to another status.
		///</summary>
		public void ChgRentalStatus(int RentalId, string StatusSystemCode)
		{
			// Sends the new status as a system code string under @StatusSystemCode rather than as
			// a numeric StatusId.
			XQueryStatement	myStatement = base.QueryManager.GetStatement((int)StatementTypes.UPDATE_RENTALSTATUS);

			SqlParameter myParms		= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName		= "@RentalId";
			myParms.SqlDbType			= SqlDbType.Int;
			myParms.Value				= RentalId;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			myParms						= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName		= "@StatusSystemCode";
			myParms.SqlDbType			= SqlDbType.VarChar;
			// A null StatusSystemCode is passed as given here, without the DBNull mapping
			// VulCriteriaParms applies.
			myParms.Value				= StatusSystemCode;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			SqlDataReader datareader	= myStatement.m_XQueryCommand.ExecuteReader();
			datareader.Read();
			datareader.Close();

			this.QueryManager.Dispose();
		}

		///<summary>
		///Method to insert a Rental.
		///</summary> 
		///<returns>
		///Returns RentalId.
		///</returns>
		public int AddRental(int RentalNr, int RentalContractId)
		{
			// Inserts a rental for the given number and contract, and reports the new key through
			// an output parameter.
			XQueryStatement	myStatement = base.QueryManager.GetStatement((int)StatementTypes.INSERT_RENTAL);

			SqlParameter myParms		= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName		= "@RentalNr";
			myParms.SqlDbType			= SqlDbType.Int;
			myParms.Value				= RentalNr;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			myParms						= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName		= "@RentalContractId";
			myParms.SqlDbType			= SqlDbType.Int;
			myParms.Value				= RentalContractId;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			myParms						= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName		= "@RentalId";
			myParms.SqlDbType			= SqlDbType.Int;
			// The output parameter gets no value. The statement fills it, and the value is read
			// once execution is over.
			myParms.Direction			= ParameterDirection.Output;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			SqlDataReader datareader	= myStatement.m_XQueryCommand.ExecuteReader();
			// With ExecuteReader, output parameter values become available only after the reader
			// is closed, so this Close must come before @RentalId is read below.
			datareader.Read();
			datareader.Close();

			this.QueryManager.Dispose();

			// myParms still refers to the @RentalId output parameter, the last one created, so a
			// parameter added after it would change what is read here. If the statement leaves the
			// output NULL, int.Parse throws FormatException.
			int RentalId				= int.Parse(myParms.Value.ToString());
			return RentalId;
		}

		///<summary>
		///Method to delete a RentalRow in a Rental.
		///</summary> 
		public void DelRentalRow(int RentalRowId)
		{
			// Removes one rental row by its RentalRowId through DELETE_RENTALROW. Nothing is
			// returned, so an id with no row is not reported to the caller.
			XQueryStatement	myStatement = base.QueryManager.GetStatement((int)StatementTypes.DELETE_RENTALROW);

			SqlParameter myParms		= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName		= "@RentalRowId";
			myParms.SqlDbType			= SqlDbType.Int;
			myParms.Value				= RentalRowId;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			SqlDataReader datareader	= myStatement.m_XQueryCommand.ExecuteReader();
			datareader.Read();
			datareader.Close();

			this.QueryManager.Dispose();
		}

		///<summary>
		///Method to insert a RentalRow.
		///</summary> 
		///<returns>
		///Returns RentalRowId.
		///</returns>
		public int AddRentalRow(int RentalId, string SkuNumber, int AmtRented , int RentalTypeId, string Note, string Remark, out int UnknownSkuId)
		{
			// Inserts one rental row, identified by SKU number text, and returns its new key. A
			// second output, @UnknownSkuId, is passed back through the out argument.
			XQueryStatement	myStatement = base.QueryManager.GetStatement((int)StatementTypes.INSERT_RENTALROW);

			SqlParameter myParms		= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName		= "@RentalId";
			myParms.SqlDbType			= SqlDbType.Int;
			myParms.Value				= RentalId;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			myParms						= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName		= "@SkuNumber";
			myParms.SqlDbType			= SqlDbType.VarChar;
			myParms.Value				= SkuNumber;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			myParms						= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName		= "@AmtRented";
			myParms.SqlDbType			= SqlDbType.Int;
			myParms.Value				= AmtRented;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			myParms						= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName		= "@RentalTypeId";
			myParms.SqlDbType			= SqlDbType.Int;
			myParms.Value				= RentalTypeId;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			myParms						= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName		= "@Note";
			myParms.SqlDbType			= SqlDbType.VarChar;
			myParms.Value				= Note;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			myParms						= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName		= "@Remark";
			myParms.SqlDbType			= SqlDbType.VarChar;
			myParms.Value				= Remark;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);


			// The two output parameters get their own variables instead of the reused myParms, so
			// both can still be read after execution.
			SqlParameter myRentalRowIdParm	= myStatement.m_XQueryCommand.CreateParameter();
			myRentalRowIdParm.ParameterName	= "@RentalRowId";
			myRentalRowIdParm.SqlDbType	= SqlDbType.Int;
			myRentalRowIdParm.Direction	= ParameterDirection.Output;
			myStatement.m_XQueryCommand.Parameters.Add(myRentalRowIdParm);


			SqlParameter myUnknownSkuId	= myStatement.m_XQueryCommand.CreateParameter();
			myUnknownSkuId.ParameterName	= "@UnknownSkuId";
			myUnknownSkuId.SqlDbType	= SqlDbType.Int;
			myUnknownSkuId.Direction	= ParameterDirection.Output;
			myStatement.m_XQueryCommand.Parameters.Add(myUnknownSkuId);

			SqlDataReader datareader	= myStatement.m_XQueryCommand.ExecuteReader();
			datareader.Read();
			// The reader must be closed before the two output values below are read.
			datareader.Close();

			this.QueryManager.Dispose();
			// A NULL row id has no fallback, and int.Parse would throw FormatException, so the
			// statement must supply a row id for the call to succeed.
			int RentalRowId				= int.Parse(myRentalRowIdParm.Value.ToString());


			// DBNull maps to -1, the class's absent marker for ids. For example, an output of 17
			// gives UnknownSkuId 17, and NULL gives -1.
			if (myUnknownSkuId.Value == DBNull.Value)
			{
				UnknownSkuId			= -1;
			}
			else
			{
				UnknownSkuId			= int.Parse(myUnknownSkuId.Value.ToString());
			}
			return RentalRowId;
		}

		///<summary>
		///Method to update a RentalRow.
		///</summary> 
		public void UpdRentalRow(int RentalRowId, int AmtRented , int RentalTypeId, string SkuNumber, string Note, string Remark)
		{
			// SkuNumber is added after RentalTypeId, unlike the argument order. This does not
			// matter because SqlClient binds parameters by name.
			XQueryStatement	myStatement = base.QueryManager.GetStatement((int)StatementTypes.UPDATE_RENTALROW);

			SqlParameter myParms		= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName		= "@RentalRowId";
			myParms.SqlDbType			= SqlDbType.Int;
			myParms.Value				= RentalRowId;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			myParms						= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName		= "@AmtRented";
			myParms.SqlDbType			= SqlDbType.Int;
			myParms.Value				= AmtRented;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			myParms						= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName		= "@RentalTypeId";
			myParms.SqlDbType			= SqlDbType.Int;
			myParms.Value				= RentalTypeId;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			myParms						= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName		= "@SkuNumber";
			myParms.SqlDbType			= SqlDbType.VarChar;
			myParms.Value				= SkuNumber;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			myParms						= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName		= "@Note";
			myParms.SqlDbType			= SqlDbType.VarChar;
			myParms.Value				= Note;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			myParms						= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName		= "@Remark";
			myParms.SqlDbType			= SqlDbType.VarChar;
			myParms.Value				= Remark;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			SqlDataReader datareader	= myStatement.m_XQueryCommand.ExecuteReader();
			datareader.Read();
			datareader.Close();

			this.QueryManager.Dispose();
		}

		public void CancelRental(int RentalId, string EmployeeLogName, string Remark)
		{
			// Sends the rental id, the employee log name and the remark. No result is read back,
			// and nothing is returned.
			XQueryStatement	myStatement = base.QueryManager.GetStatement((int)StatementTypes.UPDATE_CANCELRENTAL);

			SqlParameter myParms		= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName		= "@RentalId";
			myParms.SqlDbType			= SqlDbType.Int;
			myParms.Value				= RentalId;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			myParms						= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName		= "@EmployeeLogName";
			myParms.SqlDbType			= SqlDbType.VarChar;
			myParms.Value				= EmployeeLogName;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);


			myParms						= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName		= "@Remark";
			myParms.SqlDbType			= SqlDbType.VarChar;
			myParms.Value				= Remark;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			SqlDataReader datareader	= myStatement.m_XQueryCommand.ExecuteReader();
			datareader.Read();
			datareader.Close();

			this.QueryManager.Dispose();
		}
		/// <summary>
		/// Runs with ExecuteNonQuery rather than a reader, and returns the status code the
		/// statement writes into its output parameter.
		/// </summary>
		public string CompleteRental(int RentalId, string EmployeeLogName, string Remark)
		{
			// This initial value never reaches the caller, because the cast below always replaces
			// it when execution succeeds.
			string statusSystemCode			= "";

			XQueryStatement	myStatement		= base.QueryManager.GetStatement((int)StatementTypes.UPDATE_COMPLETERENTAL);

			SqlParameter myParms			= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName			= "@RentalId";
			myParms.SqlDbType				= SqlDbType.Int;
			myParms.Value					= RentalId;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			myParms							= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName			= "@EmployeeLogName";
			myParms.SqlDbType				= SqlDbType.VarChar;
			myParms.Value					= EmployeeLogName;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);


			myParms							= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName			= "@Remark";
			myParms.SqlDbType				= SqlDbType.VarChar;
			myParms.Value					= Remark;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			SqlParameter outputParm			= myStatement.m_XQueryCommand.CreateParameter();
			outputParm.ParameterName		= "@StatusSystemCode";
			outputParm.SqlDbType			= SqlDbType.VarChar;
			// A VarChar output parameter needs an explicit Size, or execution fails. A value of 40
			// bounds the length of the returned code.
			outputParm.Size					= 40;
			outputParm.Direction			= ParameterDirection.Output;
			
			myStatement.m_XQueryCommand.Parameters.Add(outputParm);
			// If execution throws, the catch still calls QueryManager.Dispose and then rethrows
			// with `throw;`, so the caller sees the original exception and stack trace.
			try { myStatement.m_XQueryCommand.ExecuteNonQuery(); }
			catch { this.QueryManager.Dispose(); throw; }

			// The direct cast needs a non-NULL output. A database NULL arrives as DBNull, and the
			// cast throws InvalidCastException.
			statusSystemCode				= (string) outputParm.Value;

			this.QueryManager.Dispose();

			return statusSystemCode;
		}

		///<summary>
		///Method to make unique RentalNr number
		///<param name="UIRentalNr">Format RentalNr for User</param>
		///</summary> 
		///<returns>
		///Returns DB RentalNr.
		///</returns>
		public int MakeRentalNr(out string UIRentalNr)
		{
			// Obtains a rental number from the statement. The statement takes no inputs and passes
			// back both the numeric value and its display text through two output parameters.
			XQueryStatement	myStatement = base.QueryManager.GetStatement((int)StatementTypes.UPDATE_MAKEBY_RENTALNR);

			SqlParameter myParmsRentalNr	= myStatement.m_XQueryCommand.CreateParameter();
			myParmsRentalNr.ParameterName	= "@RentalNr";
			myParmsRentalNr.SqlDbType		= SqlDbType.Int;
			myParmsRentalNr.Direction		= ParameterDirection.Output;
			myStatement.m_XQueryCommand.Parameters.Add(myParmsRentalNr);

			SqlParameter myParmsUIRentalNr			= myStatement.m_XQueryCommand.CreateParameter();
			myParmsUIRentalNr.ParameterName			= "@UIRentalNr";
			myParmsUIRentalNr.SqlDbType				= SqlDbType.VarChar;
			// Size 20 is required for this VarChar output and bounds the length of the display
			// text.
			myParmsUIRentalNr.Size					= 20;
			myParmsUIRentalNr.Direction				= ParameterDirection.Output;
			myStatement.m_XQueryCommand.Parameters.Add(myParmsUIRentalNr);

			SqlDataReader datareader		= myStatement.m_XQueryCommand.ExecuteReader();
			datareader.Read();
			// The reader is closed first so that both output values are available below.
			datareader.Close();

			this.QueryManager.Dispose();

			// An unboxing cast, so the output must be a non-NULL int, or an InvalidCastException
			// results.
			int RentalNr					= (int) myParmsRentalNr.Value;
			UIRentalNr						= myParmsUIRentalNr.Value.ToString();

			return RentalNr;
		}

		public void DeleteRental(int RentalId)
		{
			// Runs UPDATE_DELETERENTAL for the given rental id. No result is read back, so the
			// caller gets no confirmation.
			XQueryStatement	myStatement			= base.QueryManager.GetStatement((int)StatementTypes.UPDATE_DELETERENTAL);
			SqlParameter myParms				= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName				= "@RentalId";
			myParms.SqlDbType					= SqlDbType.Int;
			myParms.Value						= RentalId;

			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			SqlDataReader datareader			= myStatement.m_XQueryCommand.ExecuteReader();
			datareader.Read();
			datareader.Close();

			this.QueryManager.Dispose();
		}

		///<summary>
		///Method to adjust the status for a completed rental.
		///</summary>
		///<returns>
		///The new status of the Rental.
		///</returns>
		public string RentalCorrection(int RentalId, string EmployeeLogName, string Remark)
		{
			// Takes the same inputs and output as CompleteRental but runs through UPD_CORRRENTAL,
			// and returns the status code from the @StatusSystemCode output.
			XQueryStatement	myStatement		= base.QueryManager.GetStatement((int)StatementTypes.UPD_CORRRENTAL);

			SqlParameter myParms			= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName			= "@RentalId";
			myParms.SqlDbType				= SqlDbType.Int;
			myParms.Value					= RentalId;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			myParms							= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName			= "@EmployeeLogName";
			myParms.SqlDbType				= SqlDbType.VarChar;
			myParms.Value					= EmployeeLogName;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);


			myParms							= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName			= "@Remark";
			myParms.SqlDbType				= SqlDbType.VarChar;
			myParms.Value					= Remark;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			SqlParameter outputParm			= myStatement.m_XQueryCommand.CreateParameter();
			outputParm.ParameterName		= "@StatusSystemCode";
			outputParm.SqlDbType			= SqlDbType.VarChar;
			outputParm.Size					= 40;
			outputParm.Direction			= ParameterDirection.Output;
			
			myStatement.m_XQueryCommand.Parameters.Add(outputParm);
			// ExecuteNonQuery is enough here because only the output parameter is used, and its
			// value is readable as soon as the call returns.
			myStatement.m_XQueryCommand.ExecuteNonQuery();

			// Read before Dispose. A NULL output would make this cast throw InvalidCastException,
			// and in that case Dispose below is not reached.
			string ret						= (string) outputParm.Value;

			this.QueryManager.Dispose();

			return ret;
		}

		///<summary>
		///Method to retrieve all existing RentalRows that matches RentalId.
		///</summary> 
		///<returns>
		///Returns dataset which contains all rows about the existing RentalRows.
		///</returns>
		public DataSet GetRentalRowsPerItem(int RentalId, bool Met0Regels)
		{
			// Lists the rows of one rental. The boolean argument is sent as a one-letter VarChar
			// flag.
			XQueryStatement	myStatement = base.QueryManager.GetStatement((int)StatementTypes.SELECT_RENTALROWS_PER_ITEM);

			DataSet ds					= new DataSet();
			SqlDataAdapter da			= new SqlDataAdapter(myStatement.m_XQueryCommand);

			SqlParameter myParms		= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName		= "@RentalId";
			myParms.SqlDbType			= SqlDbType.Int;
			myParms.Value				= RentalId;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			myParms						= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName		= "@Met0Regels";
			myParms.SqlDbType			= SqlDbType.VarChar;
			// Example: true sends "T" and false sends "F". No other value can be produced.
			if (Met0Regels)
			{
				myParms.Value			= "T";
			}
			else
			{
				myParms.Value			= "F";
			}
			myStatement.m_XQueryCommand.Parameters.Add(myParms);
			
			SqlCommandBuilder cmd		= new SqlCommandBuilder(da);
			ds.DataSetName				= "RentalRows";

			da.Fill(ds,"RentalRows");
			da.Dispose();

			this.QueryManager.Dispose();

			return ds;
		}

		///<summary>
		///Method to retrieve all existing RentalRows that matches RentalId.
		///</summary> 
		///<returns>
		///Returns dataset which contains all rows about the existing RentalRows.
		///</returns>
		public DataSet GetRentalRowsPerArticle(int RentalId, int LanguageId)
		{
			// Takes the same rental id as GetRentalRowsPerItem but a language id instead of the
			// flag, and fills a table with the same RentalRows name, so callers read either result
			// by that name.
			XQueryStatement	myStatement = base.QueryManager.GetStatement((int)StatementTypes.SELECT_RENTALROWS_PER_ARTICLE);

			DataSet ds					= new DataSet();
			SqlDataAdapter da			= new SqlDataAdapter(myStatement.m_XQueryCommand);

			SqlParameter myParms		= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName		= "@RentalId";
			myParms.SqlDbType			= SqlDbType.Int;
			myParms.Value				= RentalId;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			myParms						= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName		= "@LanguageId";
			myParms.SqlDbType			= SqlDbType.Int;
			myParms.Value				= LanguageId;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);
			
			SqlCommandBuilder cmd		= new SqlCommandBuilder(da);
			ds.DataSetName				= "RentalRows";

			da.Fill(ds,"RentalRows");
			da.Dispose();

			this.QueryManager.Dispose();

			return ds;
		}


		///<summary>
		///Method to retrieve the number of open rentals.
		///</summary> 
		///<returns>
		///Returns the number of rentals.
		///</returns>
		public int CountOpenRentals()
		{
			// Looks the statement up by a literal number rather than a StatementTypes member. The
			// count comes back through the @Count output, not as a result row.
			XQueryStatement	myStatement		= base.QueryManager.GetStatement(6703);

			SqlParameter myCountParm		= myStatement.m_XQueryCommand.CreateParameter();
			myCountParm.ParameterName		= "@Count";
			myCountParm.SqlDbType			= SqlDbType.Int;
			myCountParm.Direction			= ParameterDirection.Output;
			myStatement.m_XQueryCommand.Parameters.Add(myCountParm);

			SqlDataReader datareader		= myStatement.m_XQueryCommand.ExecuteReader();
			datareader.Read();
			// Closing the reader makes @Count available.
			datareader.Close();

			this.QueryManager.Dispose();
			// A NULL count would make int.Parse throw, so the statement must set @Count for this
			// call to return.
			return int.Parse(myCountParm.Value.ToString());
		}

		///<summary>
		///Method to retrieve the number of completed rentals.
		///</summary> 
		///<returns>
		///Returns the number of rentals.
		///</returns>
		public int CountCompleteRentals()
		{
			// Follows the same flow as CountOpenRentals, with a different literal statement
			// number.
			XQueryStatement	myStatement		= base.QueryManager.GetStatement(6704);

			SqlParameter myCountParm		= myStatement.m_XQueryCommand.CreateParameter();
			myCountParm.ParameterName		= "@Count";
			myCountParm.SqlDbType			= SqlDbType.Int;
			myCountParm.Direction			= ParameterDirection.Output;
			myStatement.m_XQueryCommand.Parameters.Add(myCountParm);

			SqlDataReader datareader		= myStatement.m_XQueryCommand.ExecuteReader();
			datareader.Read();
			datareader.Close();

			this.QueryManager.Dispose();
			return int.Parse(myCountParm.Value.ToString());
		}

		///<summary>
		///Method to delete the amounts in a Rental.
		///</summary> 
		public void RentalDeleteAmounts(int RentalId)
		{
			// Sends only the rental id to UPDATE_RENTALDEL_AMTS. Which rows and amounts change is
			// decided entirely by that statement.
			XQueryStatement	myStatement			= base.QueryManager.GetStatement((int)StatementTypes.UPDATE_RENTALDEL_AMTS);

			SqlParameter myParms				= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName				= "@RentalId";
			myParms.SqlDbType					= SqlDbType.Int;
			myParms.Value						= RentalId;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			SqlDataReader datareader			= myStatement.m_XQueryCommand.ExecuteReader();
			datareader.Read();
			datareader.Close();

			this.QueryManager.Dispose();
		}

		///<summary>
		///Method to retrieve all types of rental.
		///</summary> 
		///<returns>
		///Returns dataset which contains all rows about the rental types.
		///</returns>
		public DataSet GetRentalTypes(int LanguageId)
		{
			// Loads the rental types for one language into a RentalTypes table. LanguageId is
			// passed as given, without any check.
			XQueryStatement	myStatement = base.QueryManager.GetStatement((int)StatementTypes.SELECT_RENTALTYPES);

			DataSet ds					= new DataSet();
			SqlDataAdapter da			= new SqlDataAdapter(myStatement.m_XQueryCommand);

			SqlParameter myParms		= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName		= "@LanguageId";
			myParms.SqlDbType			= SqlDbType.Int;
			myParms.Value				= LanguageId;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);
			
			SqlCommandBuilder cmd		= new SqlCommandBuilder(da);
			ds.DataSetName				= "RentalTypes";

			da.Fill(ds,"RentalTypes");
			da.Dispose();

			this.QueryManager.Dispose();

			return ds;
		}


		///<summary>
		///Returns a dataset with RentalNrs that contains the given SkuSerialId in an OPEN status
		///</summary> 
		///<returns>
		///Returns dataset which contains all rows
		///</returns>
		public DataSet CountSkuOtherRented(int RentalRowId, int SkuSerialId)
		{
			// Returns a DataSet, not a number, despite the name. The caller gets the rows in a
			// SkuRentals table and counts them itself. The rental row id is sent together with the
			// serial id.
			XQueryStatement	myStatement			= base.QueryManager.GetStatement((int)StatementTypes.SELECT_COUNT_RENTALOTHERSKU);

			DataSet ds							= new DataSet();
			SqlDataAdapter da					= new SqlDataAdapter(myStatement.m_XQueryCommand);

			SqlParameter myParms				= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName				= "@RentalRowId";
			myParms.SqlDbType					= SqlDbType.Int;
			myParms.Value						= RentalRowId;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			myParms								= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName				= "@SkuSerialId";
			myParms.SqlDbType					= SqlDbType.Int;
			myParms.Value						= SkuSerialId;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);
			
			SqlCommandBuilder cmd				= new SqlCommandBuilder(da);
			ds.DataSetName						= "SkuRentals";

			da.Fill(ds,"SkuRentals");
			da.Dispose();

			this.QueryManager.Dispose();

			return ds;
		}

		///<summary>
		///Method to retrieve all existing Rentals that matches ClientId and Status OPEN.
		///</summary> 
		///<returns>
		///Returns RentalId.
		///</returns>
		public int GetOpenRentalOfClient(int ClientId)
		{
			// The locals are declared first and assigned below. The local nRentalId has the same
			// name as the field and hides it, so this method leaves the object's fields untouched.
			XQueryStatement myStatement;
			SqlDataReader datareader;
			SqlParameter myParms;

			// Returned as -1 when there is no row or when the first row's RentalId is NULL.
			int nRentalId = -1;
		
			myStatement		= base.QueryManager.GetStatement((int)StatementTypes.SELECT_RENTAL_PER_CLIENTID);

			myParms			= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName	= "@ClientId";
			myParms.SqlDbType	  = SqlDbType.Int;
			myParms.Value         = ClientId;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			datareader	= myStatement.m_XQueryCommand.ExecuteReader();

			// Only the first row counts. For example, if the statement returns rental ids 8 and 12
			// in that order, 8 is returned, and with no rows -1 is returned.
			if (datareader.Read())
			{
				if (!datareader.IsDBNull(datareader.GetOrdinal("RentalId")))
				{
					nRentalId		= (Int32) datareader["RentalId"];
				} 
			}
			datareader.Close();
			this.QueryManager.Dispose();

			return nRentalId;
		}

		///<summary>
		///Method to retrieve the price of a late rental.
		///</summary> 
		///<returns>
		///Returns the late rental fine price.
		///</returns>
		public decimal GetRentalFinePrice()
		{
			XQueryStatement myStatement;
			SqlParameter myParms;

			// Takes no inputs. The fine comes back through a Money output parameter, not a result
			// row.
			myStatement = base.QueryManager.GetStatement((int)StatementTypes.SELECT_LATERENTALFINE);

			myParms				= myStatement.m_XQueryCommand.CreateParameter();
			myParms.ParameterName				= "@FinePrice";
			myParms.SqlDbType					= SqlDbType.Money;
			myParms.Direction					= ParameterDirection.Output;
			myStatement.m_XQueryCommand.Parameters.Add(myParms);

			SqlDataReader datareader			= myStatement.m_XQueryCommand.ExecuteReader();
			datareader.Read();
			datareader.Close();

			this.QueryManager.Dispose();

			// Converted with ToString and Decimal.Parse, both in the current culture. A NULL
			// output would make the parse throw, so the statement must set @FinePrice.
			decimal CompensationPrice			= Decimal.Parse(myParms.Value.ToString());
			return CompensationPrice;
		}
	}
}
