/*
 * Reads and writes print group records through numbered statements from the inherited
 * QueryManager. The instance fields mirror one record, and LoadById fills them from the row
 * matching PrintGroupId. Insert and Update send SystemCode, ExternalCode, PrintSpoolDir and
 * PrintQueue, with Update also sending PrintGroupId as the key. Delete sends only PrintGroupId and
 * reports its result through an output code. GetPrintGroups returns all groups for a language as a
 * DataSet and does not touch the fields.
 */
using StoreManApp.DataLayer;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Windows.Forms;
using LORROLIO.Support.DataLayer.QueryManager;
using LORROLIO.Support.DataLayer;
using XQueryStatement = LORROLIO.Support.DataLayer.QueryManager.XQueryManager.XQueryStatement;

namespace StoreManApp.DataLayer
{
	/// <summary>
	/// Summary description for DlPrintGroup.
	/// </summary>
	public class DlPrintGroup : DataObjectBaseForms
	{
		#region fields

		/// <summary>
		/// A value of -1 means no record is loaded. Insert returns the new key but leaves this
		/// field unchanged.
		/// </summary>
		private int nPrintGroupId;
		private string sSystemCode;
		private string sExternalCode;
		/// <summary>
		/// Only LoadById reads this field; neither Insert nor Update sends an IsDeleted parameter.
		/// </summary>
		private string sIsDeleted;
		private string sPrintSpoolDir;
		private string sPrintQueue;

		#endregion

		/// <summary>
		/// Starts with -1 and nulls, the same values LoadById restores when no row is found.
		/// </summary>
		public DlPrintGroup()
		{

			nPrintGroupId = -1;
			sSystemCode = null;
			sExternalCode = null;
			sIsDeleted = null;
			sPrintSpoolDir = null;
			sPrintQueue = null;

		}
		

		public int PrintGroupId
		{
			get 
			{ 
				return nPrintGroupId;
			}
			set 
			{
				nPrintGroupId = value;
			}
		}
		public string SystemCode
		{
			get 
			{ 
				return sSystemCode;
			}
			set 
			{
				sSystemCode = value;
			}
		}
		public string ExternalCode
		{
			get 
			{ 
				return sExternalCode;
			}
			set 
			{
				sExternalCode = value;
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
		public string PrintSpoolDir
		{
			get 
			{ 
				return sPrintSpoolDir;
			}
			set 
			{
				sPrintSpoolDir = value;
			}
		}
		public string PrintQueue
		{
			get 
			{ 
				return sPrintQueue;
			}
			set 
			{
				sPrintQueue = value;
			}
		}

		/// <summary>
		/// Loads the print group with the current id by executing a SELECT operation.
		/// </summary>
		/// <returns></returns>
		public bool LoadById()
		{
			bool retval = true;
			XQueryStatement cmd = this.QueryManager.GetStatement(1703);
			// create command object parameters
			SqlParameter paramPrintGroupId = cmd.m_XQueryCommand.CreateParameter();
			paramPrintGroupId.ParameterName = "@PrintGroupId";
			paramPrintGroupId.SqlDbType = SqlDbType.Int;
			paramPrintGroupId.Value = nPrintGroupId;
			cmd.m_XQueryCommand.Parameters.Add(paramPrintGroupId);
			// execute the command
			SqlDataReader dr = cmd.m_XQueryCommand.ExecuteReader();

			// Only the first row is read, and each NULL column becomes -1 or null.
			if (dr.Read())
			{
				if(dr.IsDBNull(dr.GetOrdinal("PrintGroupId")))
				{
					nPrintGroupId = -1;
				}
				else
				{
					// The unboxing cast requires the column to arrive as int; any other type
					// throws InvalidCastException.
					nPrintGroupId = (int)dr["PrintGroupId"];
				}
				if(dr.IsDBNull(dr.GetOrdinal("SystemCode")))
				{
					sSystemCode = null;
				}
				else
				{
					sSystemCode = (string)dr["SystemCode"];
				}
				if(dr.IsDBNull(dr.GetOrdinal("ExternalCode")))
				{
					sExternalCode = null;
				}
				else
				{
					sExternalCode = (string)dr["ExternalCode"];
				}
				if(dr.IsDBNull(dr.GetOrdinal("IsDeleted")))
				{
					sIsDeleted = null;
				}
				else
				{
					sIsDeleted = (string)dr["IsDeleted"];
				}
				if(dr.IsDBNull(dr.GetOrdinal("PrintSpoolDir")))
				{
					sPrintSpoolDir = null;
				}
				else
				{
					sPrintSpoolDir = (string)dr["PrintSpoolDir"];
				}
				if(dr.IsDBNull(dr.GetOrdinal("PrintQueue")))
				{
					sPrintQueue = null;
				}
				else
				{
					sPrintQueue = (string)dr["PrintQueue"];
				}
				retval = true;
			}
			else
			{
				// When no row matches, every field is reset, including PrintGroupId itself. After
				// a false result, the id that was searched for is no longer held by the object.
				nPrintGroupId = -1;
				sSystemCode = null;
				sExternalCode = null;
				sIsDeleted = null;
				sPrintQueue = null;
				sPrintSpoolDir = null;
				retval = false;
			}
			dr.Close();
			QueryManager.Dispose();
			return retval;
		}
		/// <summary>
		/// Returns a DataSet with one table named PrintGroups. The adapter is disposed after Fill,
		/// and the rows stay in the DataSet.
		/// </summary>
		public DataSet GetPrintGroups(int languageId)
		{
			XQueryStatement cmd = QueryManager.GetStatement(1709);

			SqlParameter paramLanguageId	= cmd.m_XQueryCommand.CreateParameter();
		
			paramLanguageId.ParameterName = "@languageId";
			paramLanguageId.SqlDbType = SqlDbType.Int;
			paramLanguageId.Value = languageId;
			cmd.m_XQueryCommand.Parameters.Add(paramLanguageId);

			SqlDataAdapter dta = new SqlDataAdapter(cmd.m_XQueryCommand);

			DataSet ds = new DataSet();
			ds.DataSetName = "PrintGroups"; 
			dta.Fill(ds, "PrintGroups"); 
			dta.Dispose();
			QueryManager.Dispose();
			return ds;
		}
		/// <returns>
		/// 
		/// 0 - delete operation was successful
		/// -1 - record does not exist
		/// -2 - FK error, record child in another table
		/// -3 - non FK error occurred
		/// </returns>
		public int Delete()
		{
			// The codes listed above come from the statement itself; this method only copies its
			// @Error output.
			int retval = 0;

			XQueryStatement cmdDel = this.QueryManager.GetStatement(1723);
			SqlParameter paramPrintGroupId	= cmdDel.m_XQueryCommand.CreateParameter();
			paramPrintGroupId.ParameterName = "@PrintGroupId";
			paramPrintGroupId.SqlDbType = SqlDbType.Int;
			paramPrintGroupId.Value = nPrintGroupId;
			cmdDel.m_XQueryCommand.Parameters.Add(paramPrintGroupId);

			SqlParameter paramErrorCode	= cmdDel.m_XQueryCommand.CreateParameter();
			paramErrorCode.ParameterName = "@Error";
			paramErrorCode.SqlDbType = SqlDbType.Int;
			paramErrorCode.Direction = ParameterDirection.Output;
			cmdDel.m_XQueryCommand.Parameters.Add(paramErrorCode);

			cmdDel.m_XQueryCommand.ExecuteNonQuery();

			// If the statement leaves @Error unset, its value is DBNull and this unboxing cast
			// throws InvalidCastException.
			retval = (int)paramErrorCode.Value;

			return retval;
		}

		/// <returns>Returns primary key of new row or -1 in case of error.</returns>
		public int Insert()
		{
			// Sends the four text fields as they stand, including nulls, and reads the new key
			// from the @PrintGroupId output parameter. The key is returned but not stored in
			// PrintGroupId, so a caller that later calls Update or Delete on the new row must
			// assign it first.
			int retval = 0;
			
			XQueryStatement cmdIns = this.QueryManager.GetStatement(1724);

			SqlParameter paramSystemCode	= cmdIns.m_XQueryCommand.CreateParameter();
		
			paramSystemCode.ParameterName = "@SystemCode";
			paramSystemCode.SqlDbType = SqlDbType.VarChar;
			paramSystemCode.Value = SystemCode;
			cmdIns.m_XQueryCommand.Parameters.Add(paramSystemCode);

			SqlParameter paramExternalCode	= cmdIns.m_XQueryCommand.CreateParameter();
		
			paramExternalCode.ParameterName = "@ExternalCode";
			paramExternalCode.SqlDbType = SqlDbType.VarChar;
			paramExternalCode.Value = ExternalCode;
			cmdIns.m_XQueryCommand.Parameters.Add(paramExternalCode);

			SqlParameter paramPrintSpoolDir	= cmdIns.m_XQueryCommand.CreateParameter();
		
			paramPrintSpoolDir.ParameterName = "@PrintSpoolDir";
			paramPrintSpoolDir.SqlDbType = SqlDbType.VarChar;
			paramPrintSpoolDir.Value = PrintSpoolDir;
			cmdIns.m_XQueryCommand.Parameters.Add(paramPrintSpoolDir);

			SqlParameter paramPrintQueue	= cmdIns.m_XQueryCommand.CreateParameter();
		
			paramPrintQueue.ParameterName = "@PrintQueue";
			paramPrintQueue.SqlDbType = SqlDbType.VarChar;
			paramPrintQueue.Value = PrintQueue;
			cmdIns.m_XQueryCommand.Parameters.Add(paramPrintQueue);

			// output primary key paramter
			SqlParameter paramPrintGroupId	= cmdIns.m_XQueryCommand.CreateParameter();
			paramPrintGroupId.ParameterName = "@PrintGroupId";
			paramPrintGroupId.SqlDbType = SqlDbType.Int;
			paramPrintGroupId.Direction = ParameterDirection.Output;
			cmdIns.m_XQueryCommand.Parameters.Add(paramPrintGroupId);

			cmdIns.m_XQueryCommand.ExecuteNonQuery();

			// The statement must set @PrintGroupId, because a DBNull value makes this cast throw.
			retval = (int)paramPrintGroupId.Value;

			return retval;
	
		}
		/// <summary>
		/// Writes the four text fields to the row keyed by the current PrintGroupId, which must
		/// already be set, for example by LoadById. The result of ExecuteNonQuery is discarded, so
		/// a key that matches no row gives no signal.
		/// </summary>
		public void Update()
		{
			XQueryStatement cmdUpd = this.QueryManager.GetStatement(1725);

			SqlParameter paramPrintGroupId	= cmdUpd.m_XQueryCommand.CreateParameter();
			paramPrintGroupId.ParameterName = "@PrintGroupId";
			paramPrintGroupId.SqlDbType = SqlDbType.Int;
			paramPrintGroupId.Value = nPrintGroupId;
			cmdUpd.m_XQueryCommand.Parameters.Add(paramPrintGroupId);
			
			SqlParameter paramSystemCode	= cmdUpd.m_XQueryCommand.CreateParameter();
		
			paramSystemCode.ParameterName = "@SystemCode";
			paramSystemCode.SqlDbType = SqlDbType.VarChar;
			paramSystemCode.Value = SystemCode;
			cmdUpd.m_XQueryCommand.Parameters.Add(paramSystemCode);

			SqlParameter paramExternalCode	= cmdUpd.m_XQueryCommand.CreateParameter();
		
			paramExternalCode.ParameterName = "@ExternalCode";
			paramExternalCode.SqlDbType = SqlDbType.VarChar;
			paramExternalCode.Value = ExternalCode;
			cmdUpd.m_XQueryCommand.Parameters.Add(paramExternalCode);

			SqlParameter paramPrintSpoolDir	= cmdUpd.m_XQueryCommand.CreateParameter();
		
			paramPrintSpoolDir.ParameterName = "@PrintSpoolDir";
			paramPrintSpoolDir.SqlDbType = SqlDbType.VarChar;
			paramPrintSpoolDir.Value = PrintSpoolDir;
			cmdUpd.m_XQueryCommand.Parameters.Add(paramPrintSpoolDir);

			SqlParameter paramPrintQueue	= cmdUpd.m_XQueryCommand.CreateParameter();
		
			paramPrintQueue.ParameterName = "@PrintQueue";
			paramPrintQueue.SqlDbType = SqlDbType.VarChar;
			paramPrintQueue.Value = PrintQueue;
			cmdUpd.m_XQueryCommand.Parameters.Add(paramPrintQueue);

			cmdUpd.m_XQueryCommand.ExecuteNonQuery();
		}
		
	}//end of DlPrintGroup

}//StoreManApp.DataLayer
