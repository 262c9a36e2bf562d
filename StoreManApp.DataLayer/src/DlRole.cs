/*
 * Gives role, role description, role function and language tables as DataSets and writes edited
 * DataSets back. Each public method names a statement number and a table and passes alternating
 * name and value pairs to Fill or Update, which turn them into Int parameters through Statement.
 * Each write reuses the number of its matching read (1032, 1033, 1034), because SqlCommandBuilder
 * derives the insert, update and delete commands from that select.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using LORROLIO.Support.DataLayer;
using XQueryStatement = LORROLIO.Support.DataLayer.QueryManager.XQueryManager.XQueryStatement;

namespace StoreManApp.DataLayer
{
	/// <summary>
	/// Roles (BoRole), their descriptions per language (BoRoleDesc), the functions of a role
	/// (BoRoleFunction) and the languages: Data Layer of BlRole, BlRoleFunc and BlLanguages.
	/// The Update methods write a changed DataSet back through the select that filled it.
	/// </summary>
	public class DlRole : DataObjectBaseForms
	{
		public DataSet GetRoleDataSet(int nLanguageId)
		{
			return Fill(1030, "BoRole", "@LanguageId", nLanguageId);
		}

		public DataSet GetRoleDescTalen(int nRoleId, int nLanguageId)
		{
			return Fill(1031, "RoleDescTalen", "@RoleId", nRoleId, "@LanguageId", nLanguageId);
		}

		public DataSet GetRoleDescs(int nRoleId)
		{
			return Fill(1032, "BoRoleDesc", "@RoleId", nRoleId);
		}

		public bool UpdateRoleDescs(int nRoleId, DataSet ds)
		{
			return Update(1032, "BoRoleDesc", ds, "@RoleId", nRoleId);
		}

		public DataSet GetRoleIds()
		{
			return Fill(1033, "BoRole");
		}

		public bool UpdateRoleIds(DataSet ds)
		{
			return Update(1033, "BoRole", ds);
		}

		public DataSet GetRoleFunctions(int nRoleId)
		{
			return Fill(1034, "BoRoleFunction", "@RoleId", nRoleId);
		}

		public bool UpdateRoleFuncsByDataset(DataSet ds, int nRoleId)
		{
			return Update(1034, "BoRoleFunction", ds, "@RoleId", nRoleId);
		}

		public DataSet GetDSLanguages(int nLanguageId)
		{
			return Fill(1035, "Language", "@LanguageId", nLanguageId);
		}

		private XQueryStatement Statement(int nQueryId, object[] parms)
		{
			XQueryStatement cmd = QueryManager.GetStatement(nQueryId);
			// parms alternate name and value: ("@RoleId", 5, "@LanguageId", 2) gives two Int
			// parameters; an odd count makes parms[i + 1] fall out of range.
			for (int i = 0; i < parms.Length; i += 2)
			{
				SqlParameter param = cmd.m_XQueryCommand.CreateParameter();
				param.ParameterName = (string)parms[i];
				param.SqlDbType = SqlDbType.Int;
				param.Value = parms[i + 1];
				cmd.m_XQueryCommand.Parameters.Add(param);
			}
			return cmd;
		}

		private DataSet Fill(int nQueryId, string sTable, params object[] parms)
		{
			SqlDataAdapter da = new SqlDataAdapter(Statement(nQueryId, parms).m_XQueryCommand);
			DataSet ds = new DataSet();
			ds.DataSetName = sTable;
			da.Fill(ds, sTable);
			da.Dispose();
			QueryManager.Dispose();
			return ds;
		}

		private bool Update(int nQueryId, string sTable, DataSet ds, params object[] parms)
		{
			bool bResult = true;
			SqlDataAdapter da = new SqlDataAdapter(Statement(nQueryId, parms).m_XQueryCommand);
			// The builder needs the select to return a primary key or unique column to generate
			// update and delete commands.
			SqlCommandBuilder cb = new SqlCommandBuilder(da);
			try
			{
				// Only rows of table sTable whose RowState is Added, Modified or Deleted are sent.
				da.Update(ds, sTable);
			}
			catch (Exception e)
			{
				// Any exception is shown to the user and turned into false, so callers never see
				// it thrown.
				MessageBox.Show(e.Message);
				bResult = false;
			}
			da.Dispose();
			QueryManager.Dispose();
			return bResult;
		}
	}
}
