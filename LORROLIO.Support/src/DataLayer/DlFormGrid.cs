/*
 * A grid of a form for the saved grid states, looked up by id (1402) or by form id and grid
 * name (1403). A failed lookup resets the fields to -1 and null.
 */
using System.Data;
using System.Data.SqlClient;
using LORROLIO.Support.DataLayer.QueryManager;

namespace LORROLIO.Support.DataLayer
{
	public class DlFormGrid : DataObjectBaseForms
	{
		private int nFormGridId;
		private int nFormId;
		private string sFormGridName;

		/// <summary>
		/// Starts in the same -1 and null state that a failed load leaves, so only the bool
		/// returned by a Load method tells a hit from a miss.
		/// </summary>
		public DlFormGrid()
		{
			nFormGridId = -1;
			nFormId = -1;
			sFormGridName = null;
		}

		public int FormGridId
		{
			get {return nFormGridId;}
			set {nFormGridId = value;}
		}

		public int FormId
		{
			get {return nFormId;}
			set {nFormId = value;}
		}

		public string FormGridName
		{
			get {return sFormGridName;}
			set {sFormGridName = value;}
		}

		public bool LoadById()
		{
			XQueryManager.XQueryStatement selCmd = QueryManager.GetStatement(1402);

			SqlParameter p = selCmd.m_XQueryCommand.CreateParameter();
			p.ParameterName = "@FormGridId";
			p.SqlDbType = SqlDbType.Int;
			p.Value = nFormGridId;
			selCmd.m_XQueryCommand.Parameters.Add(p);

			return ReadFormGrid(selCmd);
		}

		/// <summary>
		/// Looks up by FormId and FormGridName together and does not send FormGridId. The row that
		/// is found sets FormGridId.
		/// </summary>
		public bool LoadByFormGrid()
		{
			XQueryManager.XQueryStatement selCmd = QueryManager.GetStatement(1403);

			SqlParameter p = selCmd.m_XQueryCommand.CreateParameter();
			p.ParameterName = "@FormId";
			p.SqlDbType = SqlDbType.Int;
			p.Value = nFormId;
			selCmd.m_XQueryCommand.Parameters.Add(p);

			p = selCmd.m_XQueryCommand.CreateParameter();
			p.ParameterName = "@FormGridName";
			p.SqlDbType = SqlDbType.VarChar;
			p.Value = sFormGridName;
			selCmd.m_XQueryCommand.Parameters.Add(p);

			return ReadFormGrid(selCmd);
		}

		/// <summary>
		/// Both loads share this, so a hit or a miss leaves the fields in the same way. Only the
		/// first row is read. FormId and FormGridName turn a NULL column into -1 and null.
		/// </summary>
		private bool ReadFormGrid(XQueryManager.XQueryStatement selCmd)
		{
			bool blnRetVal;
			SqlDataReader dr = selCmd.m_XQueryCommand.ExecuteReader();
			if (dr.Read())
			{
				// This is cast without a null check, so the column must hold an int. A DBNull here
				// throws InvalidCastException.
				this.nFormGridId = (int) dr["FormGridId"];
				if (dr.IsDBNull(dr.GetOrdinal("FormId"))) this.nFormId = -1; else this.nFormId = (int) dr["FormId"];
				if (dr.IsDBNull(dr.GetOrdinal("FormGridName"))) this.sFormGridName = null; else this.sFormGridName = (string) dr["FormGridName"];
				blnRetVal = true;
			}
			else
			{
				this.nFormGridId = -1;
				this.nFormId = -1;
				this.sFormGridName = null;
				blnRetVal = false;
			}
			dr.Close();
			this.QueryManager.Dispose();
			return blnRetVal;
		}
	}
}
