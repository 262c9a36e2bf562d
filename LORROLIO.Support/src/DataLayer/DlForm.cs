/*
 * A form record (id, name, subname) for the saved window states, looked up by id (1400) or by
 * name and subname (1401). A failed lookup resets the fields to -1 and null.
 */
using System.Data;
using System.Data.SqlClient;
using LORROLIO.Support.DataLayer.QueryManager;

namespace LORROLIO.Support.DataLayer
{
	public class DlForm : DataObjectBaseForms
	{
		private int nFormId;
		private string sFormName;
		private string sFormSubName;

		/// <summary>
		/// -1 and null mark a form that is not loaded, the same values ReadForm sets when a lookup
		/// finds no row.
		/// </summary>
		public DlForm()
		{
			nFormId = -1;
			sFormName = null;
			sFormSubName = null;
		}

		public int FormId
		{
			get {return nFormId;}
			set {nFormId = value;}
		}

		public string FormName
		{
			get {return sFormName;}
			set {sFormName = value;}
		}

		public string FormSubName
		{
			get {return sFormSubName;}
			set {sFormSubName = value;}
		}

		public bool LoadById()
		{
			XQueryManager.XQueryStatement selCmd = QueryManager.GetStatement(1400);

			SqlParameter p = selCmd.m_XQueryCommand.CreateParameter();
			p.ParameterName = "@FormId";
			p.SqlDbType = SqlDbType.Int;
			p.Value = nFormId;
			selCmd.m_XQueryCommand.Parameters.Add(p);

			return ReadForm(selCmd);
		}

		public bool LoadByName(string formName, string formSubName)
		{
			XQueryManager.XQueryStatement selCmd = QueryManager.GetStatement(1401);

			SqlParameter p = selCmd.m_XQueryCommand.CreateParameter();
			p.ParameterName = "@FormName";
			p.SqlDbType = SqlDbType.VarChar;
			// Both names are passed as VarChar, and the lookup matches the name and the subname
			// together.
			p.Value = formName;
			selCmd.m_XQueryCommand.Parameters.Add(p);

			p = selCmd.m_XQueryCommand.CreateParameter();
			p.ParameterName = "@FormSubName";
			p.SqlDbType = SqlDbType.VarChar;
			p.Value = formSubName;
			selCmd.m_XQueryCommand.Parameters.Add(p);

			return ReadForm(selCmd);
		}

		private bool ReadForm(XQueryManager.XQueryStatement selCmd)
		{
			bool blnRetVal;
			// Only the first row is read; any further matching rows are ignored.
			SqlDataReader dr = selCmd.m_XQueryCommand.ExecuteReader();
			if (dr.Read())
			{
				// FormId is cast without a null check, so the statement must return it as a
				// non-null int; the two names map DBNull to null.
				this.nFormId = (int) dr["FormId"];
				if (dr.IsDBNull(dr.GetOrdinal("FormName"))) this.sFormName = null; else this.sFormName = (string) dr["FormName"];
				if (dr.IsDBNull(dr.GetOrdinal("FormSubName"))) this.sFormSubName = null; else this.sFormSubName = (string) dr["FormSubName"];
				blnRetVal = true;
			}
			else
			{
				this.nFormId = -1;
				this.sFormName = null;
				this.sFormSubName = null;
				blnRetVal = false;
			}
			// The reader is closed and QueryManager disposed after every lookup, hit or miss,
			// before the result is returned.
			dr.Close();
			this.QueryManager.Dispose();
			return blnRetVal;
		}
	}
}
