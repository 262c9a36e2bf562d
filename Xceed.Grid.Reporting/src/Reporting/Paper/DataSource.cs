/*
 * Wraps an ADO.NET connection, command and data reader for reading rows in sequence. Callers run
 * SetupDataReader, then call ReaderReadNext once per row. When the rows run out, the reader and
 * connection are closed, so a later SetupDataReader starts a fresh pass.
 */
using System.Data;
using System.Data.OleDb;

namespace Xceed.Reporting.Paper
{
	internal class DataSource
	{
		#region Fields
		public IDbConnection Connection;
		public IDbCommand Command;
		public IDataReader Reader;
		#endregion //Fields

		#region Constructors

		/// <summary>
		/// The adapter's SelectCommand must be non-null, because its Connection is read next.
		/// </summary>
		public DataSource( IDbDataAdapter dbDataAdapter )
			: this( dbDataAdapter.SelectCommand )
		{
		}

		public DataSource( IDbCommand command ) :
			this( command.Connection, command )
		{
		}//ctor

		public DataSource( IDbConnection connection, IDbCommand command )
		{
			this.Connection = connection;
			this.Command = command;
			this.Reader = null;

			// Binds the command to the supplied connection, replacing any connection it already
			// had.
			this.Command.Connection = connection;
		}//ctor

		protected DataSource()
		{
			this.Connection = null;
			this.Command = null;
			this.Reader = null;
		}//ctor 
		#endregion //Constructors

		public bool IsReaderReady()
		{
			return ( this.Reader != null && !this.Reader.IsClosed );
		}

		/// <summary>
		/// Returns true when an open reader already exists, and then executes nothing. Otherwise it
		/// opens the connection unless it is already open, executes the command and returns false.
		/// </summary>
		public bool SetupDataReader()
		{
			bool wasAlreadyOpened;

			if( this.Reader == null || this.Reader.IsClosed )
			{
				if( this.Connection.State != ConnectionState.Open )
				{
					//Open connection
					this.Connection.Open();
				}//if
				this.Reader = this.Command.ExecuteReader();
				wasAlreadyOpened = false;
			}//if
			else
			{
				wasAlreadyOpened = true;
			}//else

			return ( wasAlreadyOpened );
		}//SetupDataReader

		/// <summary>
		/// Returns false without reading if SetupDataReader has not produced an open reader.
		/// </summary>
		public bool ReaderReadNext()
		{
			bool readOK = this.IsReaderReady();

			if( readOK )
			{
				//...otherwise, do another read...
				readOK = this.Reader.Read();
				// Read returned false, so the reader and connection are closed; the next
				// SetupDataReader then reopens the connection and executes the command again.
				if( !readOK )
				{
					//...close the reader and connection (we need to reset in case
					//  of another rendering.
					IDataReader reader = this.Reader;
					IDbConnection connection = this.Connection;
					reader.Close();
					connection.Close();
				}//if
			}//if
			return ( readOK );
		}//ReaderRead
	}//class
}//namespace
