/*
 * Holds one keyed, per-language text entry and reads it through statements fetched from the shared
 * QueryManager. A caller sets KeyStr and LanguageId, then calls xLoadById, which fills every field
 * from the first matching row or resets them to their unset markers. GetFields ignores the fields
 * and returns the whole list as a DataSet with one table named FieldList. Each method releases the
 * QueryManager's SQL objects before returning, so every call fetches its statement anew.
 */
using System.Data;
using System.Data.SqlClient;
using LORROLIO.Support.DataLayer;
using LORROLIO.Support.DataLayer.QueryManager;
using XQueryStatement = LORROLIO.Support.DataLayer.QueryManager.XQueryManager.XQueryStatement;

namespace StoreManApp.DataLayer
{
	public class DlField : DataObjectBaseForms
	{
		// used for SELECT, DELETE, UPDATE
		private string sKeyStr;
 
		// used for SELECT, INSERT, UPDATE
		private int nLanguageId;

		// used for INSERT and UPDATE
		private string sValueStr;

		// used for DELETE and UPDATE
		private string sIsDeleted;

		/// <summary>
		/// Every field starts at its unset marker, -1 for the integer and null for the strings,
		/// which are the same values a failed load leaves behind.
		/// </summary>
		public DlField()
		{
			sKeyStr = null;
			nLanguageId = -1; 
			sValueStr = null;

			sIsDeleted = null;
		}
		#region

		public string KeyStr
		{
			get { return sKeyStr; }
			set	{ sKeyStr = value; }
		}	
		public int LanguageId
		{
			get { return nLanguageId;	}
			set	{ nLanguageId = value; }
		}	
		public string ValueStr
		{
			get { return sValueStr;	}
			set	{ sValueStr = value; }
		}
		
		public string IsDeleted
		{
			get { return sIsDeleted; }
			set	{ sIsDeleted = value; }
		}

		#endregion

		/// <summary>
		/// Looks up the row matching the current KeyStr and LanguageId. If a row is read, it
		/// overwrites all four fields and returns true. Otherwise it resets the fields and returns
		/// false.
		/// </summary>
		public bool xLoadById()
		{
			bool bFound = true;

			XQueryStatement objStmt = QueryManager.GetStatement(1706);

			SqlParameter sqlparam = objStmt.m_XQueryCommand.CreateParameter();
			sqlparam.ParameterName = "@KeyStr";
			sqlparam.SqlDbType = System.Data.SqlDbType.VarChar;
			sqlparam.Value = sKeyStr;
			objStmt.m_XQueryCommand.Parameters.Add( sqlparam );

			sqlparam = objStmt.m_XQueryCommand.CreateParameter();
			sqlparam.ParameterName = "@LanguageId";
			sqlparam.SqlDbType = System.Data.SqlDbType.Int;
			sqlparam.Value = nLanguageId;
			objStmt.m_XQueryCommand.Parameters.Add( sqlparam );

			// Execute Reader
			SqlDataReader reader = objStmt.m_XQueryCommand.ExecuteReader();
			
			// Read one result.
			if( reader.Read() ) // Found
			{
				// A database NULL in any column maps to the marker the constructor uses, so
				// callers can test loaded fields the same way as fresh ones.
				if( reader.IsDBNull( reader.GetOrdinal("KeyStr")) == true )
				{
					sKeyStr = null;
				}
				else
				{
					sKeyStr = (string) reader["KeyStr"];
				}				
				if( reader.IsDBNull( reader.GetOrdinal("LanguageId")) == true )
				{
					nLanguageId = -1;
				}
				else
				{
					nLanguageId = (int) reader["LanguageId"];
				}
				if( reader.IsDBNull( reader.GetOrdinal("ValueStr")) == true )
				{
					sValueStr = null;
				}
				else
				{
					sValueStr = (string) reader["ValueStr"];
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
				sKeyStr = null;
				nLanguageId = -1; 
				sValueStr = null;

				sIsDeleted = null;
				bFound = false;
			}

			// close reader
			reader.Close();

			// Close SqlObjects
			QueryManager.Dispose();
			return bFound;
		}

		/// <class>DlField</class>
		/// <method>GetFields</method>
		/// <stereotype>service</stereotype>
		public DataSet GetFields()
		{
			XQueryStatement objStmt = QueryManager.GetStatement(1705);
	
			SqlDataAdapter da = new SqlDataAdapter(objStmt.m_XQueryCommand);

			DataSet ds = new DataSet();
			ds.DataSetName="FieldList";		
			// Fill the DataSet.
			da.Fill(ds,"FieldList");
		
			// Close SqlObjects
			da.Dispose();
			QueryManager.Dispose();
			return ds;
	
		}

	}
}
