/*
 * Builds a DataSource from a connection string by creating an OleDb connection and, except in the
 * connection-only form, an OleDb command bound to it. The base Reader stays null until
 * SetupDataReader runs.
 */
using System.Data;
using System.Data.OleDb;

namespace Xceed.Reporting.Paper
{
	internal class OleDbDataSource : DataSource
	{
		/// <summary>
		/// Public static and not readonly, so any code can change the provider prefix it holds.
		/// </summary>
		public static string MicrosoftJetProvider = "Provider=Microsoft.Jet.OLEDB.4.0;";

		#region Constructors

		public OleDbDataSource( string connectionString, string sqlQuery )
		{
			OleDbConnection connection = new OleDbConnection( connectionString );
			OleDbCommand command = new OleDbCommand( sqlQuery, connection );
			command.CommandType = CommandType.Text;

			this.Initialize( connection, command );
		}//ctor

		/// <summary>
		/// commandType decides whether name is read as SQL text, a stored procedure name or a table
		/// name.
		/// </summary>
		public OleDbDataSource( string connectionString, CommandType commandType, string name )
		{
			OleDbConnection connection = new OleDbConnection( connectionString );
			OleDbCommand command = new OleDbCommand( name, connection );
			command.CommandType = commandType;

			this.Initialize( connection, command );
		}//ctor

		public OleDbDataSource( string connectionString )
		{
			OleDbConnection connection = new OleDbConnection( connectionString );

			this.Initialize( connection, null );
		}//ctor

		//Initialization
		private void Initialize( IDbConnection connection, IDbCommand command )
		{
			this.Connection = connection;
			this.Command = command;
		}//Initialize
		#endregion //Constructors
	}//class
}//namespace
