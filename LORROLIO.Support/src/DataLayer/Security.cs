/*
 * Loads and updates employee user accounts, and checks whether an employee still has jobs or
 * functions, all through numbered statements from the inherited QueryManager. Every method takes a
 * statement by id and adds named SqlParameters to its m_XQueryCommand. It then runs the command
 * with a reader, an adapter or ExecuteNonQuery and disposes the QueryManager. GetUpdatableDataSet
 * and UpdateUsersByDataset work as a pair: both use statement 1019 and the table name BoEmployee,
 * so a dataset filled by the first can be edited and handed to the second, which writes the
 * changes back. LoadByAccount needs Account set first and fills the other fields from the matching
 * row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using LORROLIO.Support.DataLayer;
using XQueryManager = LORROLIO.Support.DataLayer.QueryManager.XQueryManager;

namespace LORROLIO.Support.DataLayer
{
	/// <summary>Summary description for Security.
	/// </summary>
	public class Security : DataObjectBaseForms
	{
		// Fields
		private int				nEmployeeId;
		/// <summary>
		/// Input to LoadByAccount; it is the only field that method reads rather than writes.
		/// </summary>
		private string			sAccount;
		/// <summary>
		/// Filled from the Password column as read; a null in the database becomes an empty string.
		/// </summary>
		private string			sPasswordEncrypted;
		private string			sLastName;
		private string			sFirstName;
		private int				nLanguageId;

		// Constructors
		public Security() : base()
		{
			// Language id used until LoadByAccount overwrites it; when that method reads a null
			// MsgLangId it writes 1033, not this value.
			this.nLanguageId = 1043;
		}

		// Public Properties
		public int LanguageId
		{
			get {return this.nLanguageId;}
			set {this.nLanguageId = value;}
		}
		// Public Properties
		public int EmployeeId
		{
			get {return this.nEmployeeId;}
			set {this.nEmployeeId = value;}
		}
		public string PasswordEncrypted
		{
			get {return this.sPasswordEncrypted;}
			set {this.sPasswordEncrypted = value;}
		}
		public string Account
		{
			get {return this.sAccount;}
			set {this.sAccount = value;}
		}
		public string FirstName
		{
			get {return this.sFirstName;}
			set {this.sFirstName = value;}
		}
		public string LastName
		{
			get {return this.sLastName;}
			set {this.sLastName = value;}
		}

		/// <summary>
		/// LoadByAccount
		/// </summary>
		/// <returns></returns>
		public bool LoadByAccount()
		{
			// Statement id passed to GetStatement; that statement takes the account name as
			// @Account.
			int	nQueryId = 1014;	// vul deze velden in de query als input
			// Create query object en query definitie en set parameters
			XQueryManager.XQueryStatement	QueryCommand = this.QueryManager.GetStatement( nQueryId );
			// add in-parameter
			SqlParameter SP_Account = QueryCommand.m_XQueryCommand.CreateParameter();
			SP_Account.ParameterName	=	"@Account";
			SP_Account.SqlDbType		=	System.Data.SqlDbType.VarChar;
			// Account must be set before calling, since it is the only input to the query.
			SP_Account.Value			=	sAccount;
			QueryCommand.m_XQueryCommand.Parameters.Add( SP_Account );
			// execute query: 
			SqlDataReader reader	=	QueryCommand.m_XQueryCommand.ExecuteReader();
			// Only the first row is used, and if there is none every field keeps the value it had
			// before the call. EmployeeId is cast straight to int with no DBNull check, so the
			// query must return a non-null integer in that column.
			if (reader.Read()) 
			{
				// verwijs naar resultaat in database reader
				nEmployeeId		=	(int) reader["EmployeeId"];
				
				// Null text columns become empty strings rather than null, so after a row is found
				// PasswordEncrypted, LastName and FirstName are never null.
				if ( reader.IsDBNull( reader.GetOrdinal("Password") ) )
					sPasswordEncrypted	= "";
				else
					sPasswordEncrypted	=	(string) reader["Password"];

				if ( reader.IsDBNull( reader.GetOrdinal("LastName") ) )
					sLastName			= "";
				else
					sLastName			=	(string) reader["LastName"];

				if ( reader.IsDBNull( reader.GetOrdinal("FirstName") ) )
					sFirstName			= "";
				else
					sFirstName			=	(string) reader["FirstName"];
				
				// A null MsgLangId falls back to 1033; a non-null value must be an int column for
				// the cast to succeed.
				if ( reader.IsDBNull( reader.GetOrdinal("MsgLangId") ) )
					nLanguageId			= 1033;
				else
					nLanguageId			=	(int) reader["MsgLangId"];
			}
			// clean up
			reader.Close() ;
			this.QueryManager.Dispose();
			// return resultaat van operatie
			return true;
		} // end LoadByAccount

		/// <summary>
		/// StoreNewPassword
		/// </summary>
		/// <returns></returns>
		public bool StoreNewPassword()
		{
			return true;
		} // end StoreNewPassword

		/// <summary>
		/// GetUpdatableDataSet:
		/// </summary>
		public System.Data.DataSet GetUpdatableDataSet( int MsgLangId, bool WithIsDeleted )
		{
			// Create query object en query definitie en set parameters
			XQueryManager.XQueryStatement	QueryCommand	=	this.QueryManager.GetStatement( 1019 );
			// Statement 1019 takes a language id and a flag for including deleted rows;
			// UpdateUsersByDataset reuses the same id.
			SqlParameter SP_MsgLangId = QueryCommand.m_XQueryCommand.CreateParameter();
			SP_MsgLangId.ParameterName	=	"@MsgLangId";
			SP_MsgLangId.SqlDbType		=	System.Data.SqlDbType.Int;
			SP_MsgLangId.Value			=	MsgLangId;
			QueryCommand.m_XQueryCommand.Parameters.Add( SP_MsgLangId );
			SqlParameter SP_WithIsDeleted = QueryCommand.m_XQueryCommand.CreateParameter();
			SP_WithIsDeleted.ParameterName	=	"@IncludeDeleteds";
			// The bool travels as a single character: true gives 'T', false gives 'F'.
			SP_WithIsDeleted.SqlDbType		=	System.Data.SqlDbType.Char;
			if (WithIsDeleted)
				SP_WithIsDeleted.Value		=	'T';
			else
				SP_WithIsDeleted.Value		=	'F';
			QueryCommand.m_XQueryCommand.Parameters.Add( SP_WithIsDeleted );

			// Load Select-statement in SqlDataAdapter
			SqlDataAdapter adapter			=	new SqlDataAdapter(QueryCommand.m_XQueryCommand);
			// add other commands now
			SqlCommandBuilder Builder		=	new SqlCommandBuilder(adapter);
			// set datatable
			DataSet DsEmployees				=	new System.Data.DataSet();
			// The table name BoEmployee must match the one UpdateUsersByDataset passes to
			// adapter.Update, or that update cannot find the table to write.
			DsEmployees.DataSetName			=	"BoEmployee";
			// fill in data 
			adapter.Fill( DsEmployees , "BoEmployee");
			// clean up
			adapter.Dispose();
			// The returned DataSet holds no link to the adapter or connection; edits reach the
			// database only when it is passed to UpdateUsersByDataset.
			this.QueryManager.Dispose();
			// return resultaat
			return DsEmployees;
		} // end function GetUpdatableDataset

		/// <summary>
		/// UpdateUsersByDataset:
		/// </summary>
		public bool UpdateUsersByDataset( System.Data.DataSet theUpdatedDataset, int MsgLangId )
		{
			// Create query object en query definitie en set parameters
			XQueryManager.XQueryStatement	QueryCommand = this.QueryManager.GetStatement( 1019 );
			// Builds the same select as GetUpdatableDataSet, so the command builder generates
			// commands for the same columns the edited dataset holds.
			SqlParameter SP_MsgLangId = QueryCommand.m_XQueryCommand.CreateParameter();
			SP_MsgLangId.ParameterName	=	"@MsgLangId";
			SP_MsgLangId.SqlDbType		=	System.Data.SqlDbType.Int;
			SP_MsgLangId.Value			=	MsgLangId;
			QueryCommand.m_XQueryCommand.Parameters.Add( SP_MsgLangId );
			SqlParameter SP_WithIsDeleted = QueryCommand.m_XQueryCommand.CreateParameter();
			SP_WithIsDeleted.ParameterName	=	"@IncludeDeleteds";
			SP_WithIsDeleted.SqlDbType		=	System.Data.SqlDbType.Char;
			SP_WithIsDeleted.Value		=	'T';
			QueryCommand.m_XQueryCommand.Parameters.Add( SP_WithIsDeleted);

			// Load Select-statement in SqlDataAdapter
			SqlDataAdapter adapter			=	new SqlDataAdapter(QueryCommand.m_XQueryCommand);
			// add other commands now
			SqlCommandBuilder Builder		=	new SqlCommandBuilder(adapter);

			// The SqlCommandBuilder created above attaches itself to the adapter, and Update uses
			// it to generate INSERT, UPDATE and DELETE commands from the select for each changed
			// row in BoEmployee. For that, the select must return a primary key or unique column.
			try 
			{
				// update
				adapter.Update( theUpdatedDataset, "BoEmployee");
			} 
			catch (SqlException sqlex) 
			{
				string s;
				// The two error numbers get fixed Dutch messages saying the employee code or the
				// user code already exists; any other SQL error shows the server's own message.
				switch (sqlex.Number) 
				{
					case (2627) :
						s = "Werknemerscode bestaat reeds";
						break; 
					case  (2601) :
						s = "Gebruikerscode bestaat reeds";
						break;
					default:
						s = sqlex.Message;
						break;
				}
				// Under the adapter's default settings, rows sent before the failing one are
				// already saved and accepted, while the failing row and those after it keep their
				// pending changes. Only SqlException is caught; other exceptions reach the caller.
				MessageBox.Show(s);
				return false;
			}

			// clean up
			this.QueryManager.Dispose();
			// return resultaat
			return true;
		} // end function UpdateUsersByDataset


		/// <summary>
		/// UpdateUser:
		/// </summary>
		public bool UpdateUser( 
			int		EmployeeId,
			int     MsgLangId,
			string  LastName,
			string  FirstName,
			string  LogName,
			string  PassWord,
			string  EmployeeCode)
		{
			// Create query object en query definitie en set parameters
			XQueryManager.XQueryStatement	QueryCommand = this.QueryManager.GetStatement( 1313 );
			// Statement 1313 receives every field of the user as a named parameter.
			SqlParameter SP_EmployeeId = QueryCommand.m_XQueryCommand.CreateParameter();
			SP_EmployeeId.ParameterName	=	"@EmployeeId";
			SP_EmployeeId.SqlDbType		=	System.Data.SqlDbType.Int;
			SP_EmployeeId.Value			=	EmployeeId;
			QueryCommand.m_XQueryCommand.Parameters.Add( SP_EmployeeId );
			SqlParameter SP_MsgLangId = QueryCommand.m_XQueryCommand.CreateParameter();
			SP_MsgLangId.ParameterName	=	"@MsgLangId";
			SP_MsgLangId.SqlDbType		=	System.Data.SqlDbType.Int;
			SP_MsgLangId.Value			=	MsgLangId;
			QueryCommand.m_XQueryCommand.Parameters.Add( SP_MsgLangId );
			SqlParameter SP_LastName = QueryCommand.m_XQueryCommand.CreateParameter();
			SP_LastName.ParameterName	=	"@LastName";
			SP_LastName.SqlDbType		=	System.Data.SqlDbType.VarChar;
			// A null first or last name is sent as DBNull, so the database receives NULL rather
			// than a missing parameter value.
			if (LastName == null)
				SP_LastName.Value		=	System.DBNull.Value;
			else
				SP_LastName.Value		=	LastName;
			QueryCommand.m_XQueryCommand.Parameters.Add( SP_LastName );
			SqlParameter SP_FirstName = QueryCommand.m_XQueryCommand.CreateParameter();
			SP_FirstName.ParameterName	=	"@FirstName";
			SP_FirstName.SqlDbType		=	System.Data.SqlDbType.VarChar;
			if (FirstName == null)
				SP_FirstName.Value		=	System.DBNull.Value;
			else
				SP_FirstName.Value		=	FirstName;
			QueryCommand.m_XQueryCommand.Parameters.Add( SP_FirstName );
			
			SqlParameter SP_LogName = QueryCommand.m_XQueryCommand.CreateParameter();
			SP_LogName.ParameterName	=	"@LogName";
			SP_LogName.SqlDbType		=	System.Data.SqlDbType.VarChar;
			// LogName, PassWord and EmployeeCode are passed as given, without the null-to-DBNull
			// mapping used for the names.
			SP_LogName.Value			=	LogName;
			QueryCommand.m_XQueryCommand.Parameters.Add( SP_LogName );
			SqlParameter SP_PassWord = QueryCommand.m_XQueryCommand.CreateParameter();
			SP_PassWord.ParameterName	=	"@PassWord";
			SP_PassWord.SqlDbType		=	System.Data.SqlDbType.VarChar;
			SP_PassWord.Value			=	PassWord;
			QueryCommand.m_XQueryCommand.Parameters.Add( SP_PassWord );
			SqlParameter SP_EmployeeCode = QueryCommand.m_XQueryCommand.CreateParameter();
			SP_EmployeeCode.ParameterName	=	"@EmployeeCode";
			SP_EmployeeCode.SqlDbType		=	System.Data.SqlDbType.VarChar;
			SP_EmployeeCode.Value			=	EmployeeCode;
			QueryCommand.m_XQueryCommand.Parameters.Add( SP_EmployeeCode );

			// execute
			QueryCommand.m_XQueryCommand.ExecuteNonQuery();

			// clean up
			this.QueryManager.Dispose();
			// return value
			return true;
		} // end function UpdateUser

		/// <summary>
		/// EmpJobsAanwezig
		/// </summary>
		public bool EmpJobsAanwezig(int EmpId)
		{
			// Overwrites the instance's EmployeeId as a side effect, so calling this after
			// LoadByAccount replaces the loaded id.
			this.nEmployeeId = EmpId;
			// Create query object en query definitie en set parameters
			XQueryManager.XQueryStatement	QueryCommand = this.QueryManager.GetStatement( 1024 );
			// add in-parameter 1
			SqlParameter SP_EmpId = QueryCommand.m_XQueryCommand.CreateParameter();
			SP_EmpId.ParameterName	=	"@EmpId";
			SP_EmpId.SqlDbType		=	System.Data.SqlDbType.Int;
			SP_EmpId.Value			=	this.nEmployeeId;
			QueryCommand.m_XQueryCommand.Parameters.Add( SP_EmpId );
			// execute query:
			// Load Select-statement in SqlDataAdapter
			SqlDataAdapter adapter			=	new SqlDataAdapter(QueryCommand.m_XQueryCommand);
			// set datatable
			DataSet BoJobDataSet			=	new System.Data.DataSet();
			BoJobDataSet.DataSetName		=	"BoJob";
			// fill in data 
			adapter.Fill( BoJobDataSet, "BoJob");
			// clean up
			adapter.Dispose();
			this.QueryManager.Dispose();

			// Fills a whole BoJob table only to test its row count: true when statement 1024
			// returns at least one row for the employee, false for an empty result.
			if (BoJobDataSet.Tables["BoJob"].Rows.Count > 0)
				return true;
			else 
				return false;

		} // end function EmpJobsAanwezig

		/// <summary>
		/// EmpFuncsAanwezig
		/// </summary>
		public bool EmpFuncsAanwezig(int EmpId)
		{
			// Same side effect on EmployeeId as EmpJobsAanwezig.
			this.nEmployeeId = EmpId;
			// Create query object en query definitie en set parameters
			XQueryManager.XQueryStatement	QueryCommand = this.QueryManager.GetStatement( 1029 );
			// add in-parameter 1
			SqlParameter SP_EmpId = QueryCommand.m_XQueryCommand.CreateParameter();
			SP_EmpId.ParameterName	=	"@EmpId";
			SP_EmpId.SqlDbType		=	System.Data.SqlDbType.Int;
			SP_EmpId.Value			=	this.nEmployeeId;
			QueryCommand.m_XQueryCommand.Parameters.Add( SP_EmpId );
			// execute query:
			// Load Select-statement in SqlDataAdapter
			SqlDataAdapter adapter			=	new SqlDataAdapter(QueryCommand.m_XQueryCommand);
			// set datatable
			DataSet BoTrxExDataSet			=	new System.Data.DataSet();
			BoTrxExDataSet.DataSetName		=	"BoEmplFunctionExtra";
			// fill in data 
			adapter.Fill( BoTrxExDataSet, "BoEmplFunctionExtra");
			// clean up
			adapter.Dispose();
			this.QueryManager.Dispose();

			// True when statement 1029 returns at least one row for the employee, false for an
			// empty result.
			if (BoTrxExDataSet.Tables["BoEmplFunctionExtra"].Rows.Count > 0)
				return true;
			else 
				return false;

		} // end function EmpFuncsAanwezig
	} // end of class Security
} // end namespace
