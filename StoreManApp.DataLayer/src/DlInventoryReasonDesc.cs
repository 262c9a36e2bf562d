/*
 * Holds one inventory reason description, keyed by InventoryReasonId and LanguageId, and loads it
 * from the database with LoadById. Both keys must be set before the call. -1 and null mark missing
 * integer and string values. The reader is closed and QueryManager released before LoadById
 * returns, so each call stands alone.
 */
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using LORROLIO.Support.DataLayer;
using XQueryManager = LORROLIO.Support.DataLayer.QueryManager.XQueryManager;
				 
namespace StoreManApp.DataLayer
{
	/// <summary>
	/// Summary description for DlInventoryReasonDesc.
	/// </summary> 

	public class DlInventoryReasonDesc : DataObjectBaseForms
	{

		#region Public Constructors
		
		/// <summary>
		/// Starts all fields at the same no-value markers that LoadById uses when no row matches.
		/// </summary>
		public DlInventoryReasonDesc()
		{
			nInventoryReasonId = -1;
			nLanguageId = -1;
			sInventoryReasonDesc = null;
			sIsDeleted = null;
		}

		#endregion

		#region Public Properties
		
		public int InventoryReasonId
		{
			set { nInventoryReasonId = value; }
			get { return nInventoryReasonId; }
		}
		
		public int LanguageId
		{
			set { nLanguageId = value; }
			get { return nLanguageId; }
		}
		
		public string InventoryReasonDesc
		{
			set { sInventoryReasonDesc = value; }
			get { return sInventoryReasonDesc; }
		}
		
		public string IsDeleted
		{
			set { sIsDeleted = value; }
			get { return sIsDeleted; }
		}
		
		#endregion

		#region Public Methods
		
		/// <summary>
		/// Sends both keys as int parameters to statement 1164 and copies the first returned row
		/// into all four fields, keys included. Returns true only when a row was read.
		/// </summary>
		public bool LoadById()
		{
			bool DbOkay = true;
			XQueryManager.XQueryStatement qsMyQuery;
			qsMyQuery = QueryManager.GetStatement(1164);

			SqlParameter myParam;
			myParam = qsMyQuery.m_XQueryCommand.CreateParameter();
			myParam.ParameterName = "@InventoryReasonId";
			myParam.SqlDbType = SqlDbType.Int;
			myParam.Value = nInventoryReasonId;
			qsMyQuery.m_XQueryCommand.Parameters.Add(myParam);

			myParam = qsMyQuery.m_XQueryCommand.CreateParameter();
			myParam.ParameterName = "@LanguageId";
			myParam.SqlDbType = SqlDbType.Int;
			myParam.Value = nLanguageId;
			qsMyQuery.m_XQueryCommand.Parameters.Add(myParam);


			SqlDataReader dr = qsMyQuery.m_XQueryCommand.ExecuteReader();

			if(dr.Read()) 
			{

				// Columns are checked with IsDBNull before casting, since casting a NULL to int or
				// string would throw; a NULL becomes -1 or null.
				if(dr.IsDBNull(dr.GetOrdinal("InventoryReasonId"))) 
				{
					nInventoryReasonId = -1;
				}
				else
				{
					nInventoryReasonId = (int)dr["InventoryReasonId"];
				}
				if(dr.IsDBNull(dr.GetOrdinal("LanguageId"))) 
				{
					nLanguageId = -1;
				}
				else
				{
					nLanguageId = (int)dr["LanguageId"];
				}
				if(dr.IsDBNull(dr.GetOrdinal("InventoryReasonDesc"))) 
				{
					sInventoryReasonDesc = null;
				}
				else
				{
					sInventoryReasonDesc = (string)dr["InventoryReasonDesc"];
				}
				if(dr.IsDBNull(dr.GetOrdinal("IsDeleted"))) 
				{
					sIsDeleted = null;
				}
				else
				{
					sIsDeleted = (string)dr["IsDeleted"];
				}

				DbOkay = true;
			}
			else
			{
				// No row: both keys are cleared along with the text, so a retry needs
				// InventoryReasonId and LanguageId set again.
				nInventoryReasonId = -1;
				nLanguageId = -1;
				sInventoryReasonDesc = null;
				sIsDeleted = null;
				
				DbOkay=false;
			}

			dr.Close();      // close the cursor
			QueryManager.Dispose();	// close the connection
			return DbOkay;
		}

		#endregion

		#region Private Members
		
		private int nInventoryReasonId;
		private int nLanguageId;
		private string sInventoryReasonDesc;
		private string sIsDeleted;
		
		#endregion

	} // End of DlInventoryReasonDesc class

} // End of namespace StoreManApp.DataLayer
