/*
 * Reads one form grid column row from the database into three fields: its own id, the grid it
 * belongs to, and its column name. Each load method takes a numbered statement from QueryManager,
 * binds the key fields the caller has set, and copies the first returned row into the fields. If
 * no row comes back, the method resets every field to its constructor value and returns false.
 * Either way, the method closes the reader and disposes QueryManager before it returns.
 */
using System.Resources;

using System.Data;
using System.Data.SqlClient;
using LORROLIO.Support.DataLayer.QueryManager;

namespace LORROLIO.Support.DataLayer
{
	public class DlFormGridColumn : DataObjectBaseForms
	{
		/// <summary>
		/// Initializes a new instance of DlFormGridColumn class.
		/// </summary>
		public DlFormGridColumn()
		{
			/// <summary>
			/// DlFormGridColumn constructor
			/// </summary>
			// Initialize attributes
			nFormGridColumnId=-1;
			// The constructor's -1 and null mark an unloaded object, and the loads reuse them for
			// a missing row or a database null column.
			nFormGridId=-1;
			sFormColumnName=null;
		}


		/// <summary>
		/// FormGridColumnId
		/// </summary>
		private int nFormGridColumnId;
		/// <summary>
		/// Get and Set FormGridColumnId
		/// </summary>
		public int FormGridColumnId
		{
			get {return nFormGridColumnId;}
			set {nFormGridColumnId=value;}
		}


		/// <summary>
		/// FormGridId
		/// </summary>
		private int nFormGridId;
		/// <summary>
		/// Get and Set FormGridId
		/// </summary>
		public int FormGridId
		{
			get {return nFormGridId;}
			set {nFormGridId=value;}
		}


		/// <summary>
		/// FormColumnName
		/// </summary>
		private string sFormColumnName;
		/// <summary>
		/// Get and Set FormColumnName
		/// </summary>
		public string FormColumnName
		{
			get {return sFormColumnName;}
			set {sFormColumnName=value;}
		}

		/// <summary>
		/// The caller must set FormGridColumnId before this call, because it is the only key bound
		/// to statement 1404.
		/// </summary>
		public bool LoadById()
		{
			bool blnRetVal=true;
			XQueryManager.XQueryStatement selCmd = QueryManager.GetStatement(1404);

			// FormGridColumnId
			SqlParameter p = selCmd.m_XQueryCommand.CreateParameter();
			p.ParameterName = "@FormGridColumnId";
			p.SqlDbType = System.Data.SqlDbType.Int;
			p.Value = nFormGridColumnId;
			selCmd.m_XQueryCommand.Parameters.Add(p);

			SqlDataReader dr=selCmd.m_XQueryCommand.ExecuteReader();
			if (dr.Read())
			{
				// Only the first row is read. A null column gives -1 or null, so a loaded -1 looks
				// the same as a null column.
				if (dr.IsDBNull(dr.GetOrdinal("FormGridColumnId"))) this.nFormGridColumnId = -1; else this.nFormGridColumnId = (int) dr["FormGridColumnId"];
				if (dr.IsDBNull(dr.GetOrdinal("FormGridId"))) this.nFormGridId = -1; else this.nFormGridId = (int) dr["FormGridId"];
				if (dr.IsDBNull(dr.GetOrdinal("FormColumnName"))) this.sFormColumnName = null; else this.sFormColumnName = (string) dr["FormColumnName"];
				
				blnRetVal= true;
			}
			else
			{
				#region Initialize Class
				this.nFormGridColumnId = -1;
				this.nFormGridId = -1;
				this.sFormColumnName = null;
				#endregion

				blnRetVal = false;
			}

			dr.Close();

			// This runs whether or not a row was found, so every call ends by disposing
			// QueryManager.
			this.QueryManager.Dispose();
			return blnRetVal;
		}

		/// <summary>
		/// The lookup key here is the pair FormGridId and FormColumnName, so both must be set
		/// first. On a match, FormGridColumnId is filled from the row.
		/// </summary>
		public bool LoadByGridColumnName()
		{
			bool blnRetVal=true;
			XQueryManager.XQueryStatement selCmd = QueryManager.GetStatement(1405);

			// FormGridId
			SqlParameter p = selCmd.m_XQueryCommand.CreateParameter();
			p.ParameterName = "@FormGridId";
			p.SqlDbType = System.Data.SqlDbType.Int;
			p.Value = nFormGridId;
			selCmd.m_XQueryCommand.Parameters.Add(p);
			// FormColumnName
			p = selCmd.m_XQueryCommand.CreateParameter();
			p.ParameterName = "@FormColumnName";
			p.SqlDbType = System.Data.SqlDbType.VarChar;
			p.Value = sFormColumnName;
			selCmd.m_XQueryCommand.Parameters.Add(p);

			SqlDataReader dr=selCmd.m_XQueryCommand.ExecuteReader();
			if (dr.Read())
			{
				if (dr.IsDBNull(dr.GetOrdinal("FormGridColumnId"))) this.nFormGridColumnId = -1; else this.nFormGridColumnId = (int) dr["FormGridColumnId"];
				if (dr.IsDBNull(dr.GetOrdinal("FormGridId"))) this.nFormGridId = -1; else this.nFormGridId = (int) dr["FormGridId"];
				if (dr.IsDBNull(dr.GetOrdinal("FormColumnName"))) this.sFormColumnName = null; else this.sFormColumnName = (string) dr["FormColumnName"];
				
				blnRetVal= true;
			}
			else
			{
				#region Initialize Class
				this.nFormGridColumnId = -1;
				this.nFormGridId = -1;
				this.sFormColumnName = null;
				#endregion

				// On a miss, the fields match a freshly constructed object, including the two keys
				// the caller supplied.
				blnRetVal = false;
			}

			dr.Close();

			this.QueryManager.Dispose();
			return blnRetVal;
		}
	}
}
