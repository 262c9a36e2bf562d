/*
 * The saved window settings of an employee per form (NormalLeft, NormalTop, NormalWidth,
 * NormalHeight, WindowState): load one value (1406), store one by form id (1407) or by form name
 * and subname (1408, which creates the form record when needed), and reset the settings of one
 * form of an employee (1409), of all forms of an employee (1412) or of everyone (1413). A reset
 * also drops the employee's grid and column settings of those forms.
 */
using System.Data;
using System.Data.SqlClient;
using LORROLIO.Support.DataLayer.QueryManager;

namespace LORROLIO.Support.DataLayer
{
	/// <summary>
	/// LoadById, Store() and ResetFormForEmployee take their keys from these fields, not from
	/// arguments, so set the fields before calling them.
	/// </summary>
	public class DlFormState : DataObjectBaseForms
	{
		/// <summary>
		/// This is the employee the setting belongs to. It stays -1 until it is set or loaded, and
		/// goes back to -1 after a failed LoadById.
		/// </summary>
		private int nFormEmployeeId;
		private int nFormId;
		private string sFormPropertyName;
		private string sFormPropertyValue;

		public DlFormState()
		{
			nFormEmployeeId = -1;
			nFormId = -1;
			sFormPropertyName = null;
			sFormPropertyValue = null;
		}

		public int FormEmployeeId
		{
			get {return nFormEmployeeId;}
			set {nFormEmployeeId = value;}
		}

		public int FormId
		{
			get {return nFormId;}
			set {nFormId = value;}
		}

		public string FormPropertyName
		{
			get {return sFormPropertyName;}
			set {sFormPropertyName = value;}
		}

		public string FormPropertyValue
		{
			get {return sFormPropertyValue;}
			set {sFormPropertyValue = value;}
		}

		/// <summary>
		/// The key is the triple of form id, employee id and property name, for example form 7,
		/// employee 12, "NormalWidth". A hit overwrites all four fields from the row. A miss resets
		/// all four, so set the keys again before the next call.
		/// </summary>
		public bool LoadById()
		{
			bool blnRetVal;
			XQueryManager.XQueryStatement selCmd = QueryManager.GetStatement(1406);
			AddParameter(selCmd, "@FormId", SqlDbType.Int, nFormId);
			AddParameter(selCmd, "@EmployeeId", SqlDbType.Int, nFormEmployeeId);
			AddParameter(selCmd, "@FormPropertyName", SqlDbType.VarChar, sFormPropertyName);

			SqlDataReader dr = selCmd.m_XQueryCommand.ExecuteReader();
			if (dr.Read())
			{
				this.nFormId = (int) dr["FormId"];
				this.nFormEmployeeId = (int) dr["FormEmployeeId"];
				if (dr.IsDBNull(dr.GetOrdinal("FormPropertyName"))) this.sFormPropertyName = null; else this.sFormPropertyName = (string) dr["FormPropertyName"];
				if (dr.IsDBNull(dr.GetOrdinal("FormPropertyValue"))) this.sFormPropertyValue = null; else this.sFormPropertyValue = (string) dr["FormPropertyValue"];
				blnRetVal = true;
			}
			else
			{
				this.nFormEmployeeId = -1;
				this.nFormId = -1;
				this.sFormPropertyName = null;
				this.sFormPropertyValue = null;
				blnRetVal = false;
			}
			dr.Close();
			this.QueryManager.Dispose();
			return blnRetVal;
		}

		/// <summary>
		/// Sends the four fields as they stand. A null FormPropertyName or FormPropertyValue goes
		/// as DBNull.
		/// </summary>
		public void Store()
		{
			XQueryManager.XQueryStatement cmd = QueryManager.GetStatement(1407);
			AddParameter(cmd, "@FormId", SqlDbType.Int, nFormId);
			AddParameter(cmd, "@EmployeeId", SqlDbType.Int, nFormEmployeeId);
			AddParameter(cmd, "@FormPropertyName", SqlDbType.VarChar, sFormPropertyName);
			AddParameter(cmd, "@FormPropertyValue", SqlDbType.VarChar, sFormPropertyValue);
			Execute(cmd);
		}

		/// <summary>
		/// Keyed by form name and subname instead of FormId. The arguments are used as given, and
		/// no field of this object is read or changed.
		/// </summary>
		public void Store(string formName, string formSubname, int formEmployeeId,
			string formPropertyName, string formPropertyValue)
		{
			XQueryManager.XQueryStatement cmd = QueryManager.GetStatement(1408);
			AddParameter(cmd, "@FormName", SqlDbType.VarChar, formName);
			AddParameter(cmd, "@FormSubName", SqlDbType.VarChar, formSubname);
			AddParameter(cmd, "@EmployeeId", SqlDbType.Int, formEmployeeId);
			AddParameter(cmd, "@FormPropertyName", SqlDbType.VarChar, formPropertyName);
			AddParameter(cmd, "@FormPropertyValue", SqlDbType.VarChar, formPropertyValue);
			Execute(cmd);
		}

		/// <summary>
		/// Needs FormId and FormEmployeeId to be set. FormPropertyName is not sent, so the reset
		/// covers every property of that form.
		/// </summary>
		public void ResetFormForEmployee()
		{
			XQueryManager.XQueryStatement cmd = QueryManager.GetStatement(1409);
			AddParameter(cmd, "@FormId", SqlDbType.Int, nFormId);
			AddParameter(cmd, "@EmployeeId", SqlDbType.Int, nFormEmployeeId);
			Execute(cmd);
		}

		/// <summary>
		/// Only FormEmployeeId is read, so FormId may stay -1.
		/// </summary>
		public void ResetAllFormsForEmployee()
		{
			XQueryManager.XQueryStatement cmd = QueryManager.GetStatement(1412);
			AddParameter(cmd, "@EmployeeId", SqlDbType.Int, nFormEmployeeId);
			Execute(cmd);
		}

		/// <summary>
		/// Adds no parameter and reads no field of this object.
		/// </summary>
		public void ResetAll()
		{
			Execute(QueryManager.GetStatement(1413));
		}

		private static void AddParameter(XQueryManager.XQueryStatement cmd, string sName, SqlDbType type, object value)
		{
			SqlParameter p = cmd.m_XQueryCommand.CreateParameter();
			p.ParameterName = sName;
			p.SqlDbType = type;
			p.Value = value == null ? System.DBNull.Value : value;
			cmd.m_XQueryCommand.Parameters.Add(p);
		}

		/// <summary>
		/// Every write and reset here ends with this. The row count from ExecuteNonQuery is
		/// discarded, so callers can't tell whether any row changed.
		/// </summary>
		private void Execute(XQueryManager.XQueryStatement cmd)
		{
			cmd.m_XQueryCommand.ExecuteNonQuery();
			this.QueryManager.Dispose();
		}
	}
}
