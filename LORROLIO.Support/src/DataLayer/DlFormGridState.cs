/*
 * The saved settings of an employee per grid (ColumnCount), with the grid named by form name,
 * form subname and grid name: load one value (1414) or store one (1415, which creates the form
 * and grid records when needed).
 */
using System.Data;
using System.Data.SqlClient;
using LORROLIO.Support.DataLayer.QueryManager;

namespace LORROLIO.Support.DataLayer
{
	/// <summary>
	/// Unlike the other data objects here, the lookup keys come in as method arguments. Only the
	/// grid id and the value that was found are kept, and both are read-only.
	/// </summary>
	public class DlFormGridState : DataObjectBaseForms
	{
		/// <summary>
		/// LoadByName sets this to the grid it finds, or to -1 after a miss. Store leaves it
		/// unchanged.
		/// </summary>
		private int nFormGridId;
		private string sFormGridPropertyValue;

		public DlFormGridState()
		{
			nFormGridId = -1;
			sFormGridPropertyValue = null;
		}

		public int FormGridId
		{
			get {return nFormGridId;}
		}

		public string FormGridPropertyValue
		{
			get {return sFormGridPropertyValue;}
		}

		/// <summary>
		/// Five keys pick one value: form name, subname, grid name, employee id and property name.
		/// Any null string argument goes to the server as DBNull through AddParameter.
		/// </summary>
		public bool LoadByName(string formName, string formSubname, string formGridName,
			int formGridEmployeeId, string formPropertyName)
		{
			bool blnRetVal;
			XQueryManager.XQueryStatement selCmd = QueryManager.GetStatement(1414);
			AddParameter(selCmd, "@FormName", SqlDbType.VarChar, formName);
			AddParameter(selCmd, "@FormSubName", SqlDbType.VarChar, formSubname);
			AddParameter(selCmd, "@FormGridName", SqlDbType.VarChar, formGridName);
			AddParameter(selCmd, "@EmployeeId", SqlDbType.Int, formGridEmployeeId);
			AddParameter(selCmd, "@FormPropertyName", SqlDbType.VarChar, formPropertyName);

			SqlDataReader dr = selCmd.m_XQueryCommand.ExecuteReader();
			// Only the first row counts. A NULL value and a miss both leave FormGridPropertyValue
			// null, so only the return value tells them apart.
			if (dr.Read())
			{
				this.nFormGridId = (int) dr["FormGridId"];
				if (dr.IsDBNull(dr.GetOrdinal("FormGridPropertyValue"))) this.sFormGridPropertyValue = null; else this.sFormGridPropertyValue = (string) dr["FormGridPropertyValue"];
				blnRetVal = true;
			}
			else
			{
				this.nFormGridId = -1;
				this.sFormGridPropertyValue = null;
				blnRetVal = false;
			}
			dr.Close();
			this.QueryManager.Dispose();
			return blnRetVal;
		}

		/// <summary>
		/// Reads nothing back and changes neither field. A failing statement shows up only as the
		/// exception from ExecuteNonQuery.
		/// </summary>
		public void Store(string formName, string formSubname, string formGridName,
			int formGridEmployeeId, string formPropertyName, string formPropertyValue)
		{
			XQueryManager.XQueryStatement cmd = QueryManager.GetStatement(1415);
			AddParameter(cmd, "@FormName", SqlDbType.VarChar, formName);
			AddParameter(cmd, "@FormSubName", SqlDbType.VarChar, formSubname);
			AddParameter(cmd, "@FormGridName", SqlDbType.VarChar, formGridName);
			AddParameter(cmd, "@EmployeeId", SqlDbType.Int, formGridEmployeeId);
			AddParameter(cmd, "@FormPropertyName", SqlDbType.VarChar, formPropertyName);
			AddParameter(cmd, "@FormPropertyValue", SqlDbType.VarChar, formPropertyValue);
			cmd.m_XQueryCommand.ExecuteNonQuery();
			this.QueryManager.Dispose();
		}

		private static void AddParameter(XQueryManager.XQueryStatement cmd, string sName, SqlDbType type, object value)
		{
			SqlParameter p = cmd.m_XQueryCommand.CreateParameter();
			p.ParameterName = sName;
			p.SqlDbType = type;
			// A SqlParameter whose Value is null counts as not supplied in ADO.NET, so null is
			// replaced by DBNull.Value to send an SQL NULL.
			p.Value = value == null ? System.DBNull.Value : value;
			cmd.m_XQueryCommand.Parameters.Add(p);
		}
	}
}
