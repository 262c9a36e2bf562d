/*
 * Holds the description text of one Mdse entry in one language and loads it by the pair MdseId and
 * LanguageId. LoadById binds both fields as integer parameters, copies the first returned row into
 * the fields and reports whether a row was found. The reader and the QueryManager's SQL objects
 * are released on every exit path.
 */
using System.Data;
using System.Data.SqlClient;
using LORROLIO.Support.DataLayer;
using LORROLIO.Support.DataLayer.QueryManager;
using XQueryStatement = LORROLIO.Support.DataLayer.QueryManager.XQueryManager.XQueryStatement;

namespace StoreManApp.DataLayer
{
	public class DlMdseStructureDesc : DataObjectBaseForms
	{
		// used for SELECT, INSERT, UPDATE, DELETE
		private int nMdseId;
		private int nLanguageId;

		// used for SELECT, INSERT, UPDATE
		private string sMdseDesc;

		// used for DELETE and UPDATE
		private string sIsDeleted;

		public DlMdseStructureDesc()
		{
			nMdseId = -1;
			nLanguageId = -1;

			sMdseDesc = null;

			sIsDeleted = null;
		}
		#region

		public int MdseId
		{
			get { return nMdseId;	}
			set	{ nMdseId = value; }
		}	
		public int LanguageId
		{
			get { return nLanguageId;	}
			set	{ nLanguageId = value; }
		}									  
		public string MdseDesc
		{
			get { return sMdseDesc; }
			set	{ sMdseDesc = value; }
		}								  
		public string IsDeleted
		{
			get { return sIsDeleted; }
			set	{ sIsDeleted = value; }
		}
		#endregion

		#region Methods
		/// <summary>
		/// MdseId and LanguageId must be set before the call. Both are then overwritten from the
		/// row, so a NULL key column comes back as -1 even though the lookup matched.
		/// </summary>
		public bool LoadById()
		{
			bool bFound = true;
			// Get statement.Custom_Type
			XQueryStatement objStmt = QueryManager.GetStatement(1127);

			// Fill the CommandParameter.
			SqlParameter sqlparam = objStmt.m_XQueryCommand.CreateParameter();
			sqlparam.ParameterName = "@MdseId";
			sqlparam.SqlDbType = System.Data.SqlDbType.Int;
			sqlparam.Value = nMdseId;
			objStmt.m_XQueryCommand.Parameters.Add( sqlparam );

			sqlparam = objStmt.m_XQueryCommand.CreateParameter();
			sqlparam.ParameterName = "@LanguageId";
			sqlparam.SqlDbType = System.Data.SqlDbType.Int;
			sqlparam.Value = nLanguageId;
			objStmt.m_XQueryCommand.Parameters.Add( sqlparam );

			// Execute Reader
			SqlDataReader reader = objStmt.m_XQueryCommand.ExecuteReader();
			// The try/finally closes the reader and releases the SQL objects even if reading a
			// column throws, for example when a named column is absent from the result.
			try
			{
			
			// Read one result.
			if( reader.Read() ) // Found
			{
				if( reader.IsDBNull( reader.GetOrdinal("MdseId")) == true )
				{
					nMdseId = -1;
				}
				else
				{
					nMdseId = (int) reader["MdseId"];
				}
				if( reader.IsDBNull( reader.GetOrdinal("LanguageId")) == true )
				{
					nLanguageId = -1;
				}
				else
				{
					nLanguageId = (int) reader["LanguageId"];
				}
				if( reader.IsDBNull( reader.GetOrdinal("MdseDesc")) == true )
				{
					sMdseDesc = null;
				}
				else
				{
					sMdseDesc = (string) reader["MdseDesc"];
				}
				if( reader.IsDBNull( reader.GetOrdinal("IsDeleted")) == true )
				{
					sIsDeleted = null;
				}
				else
				{
					sIsDeleted = (string) reader["IsDeleted"];
				}
				bFound = true;
			}
			else
			{
				// With no row, every field goes back to its constructor marker, so the object no
				// longer holds the key it was asked to find.
				nMdseId = -1;
				nLanguageId = -1;

				sMdseDesc = null;

				sIsDeleted = null;
				bFound = false;
			}

			}
			finally
			{
				// close reader
				reader.Close();

				// Close SqlObjects
				QueryManager.Dispose();
			}
			return bFound;
		}
		#endregion
	}
}
