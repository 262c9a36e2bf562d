/*
 * The roles (jobs) of one employee as the DataSet table "BoJob" (EmployeeId, RoleId), read and
 * written back through statement 1024, the one Security.EmpJobsAanwezig counts with; and whether
 * roles may be managed at all (1028, column RoleManagementAllowed 'T'/'F').
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using LORROLIO.Support.DataLayer.QueryManager;

namespace LORROLIO.Support.DataLayer
{
	public class DlJob : DataObjectBaseForms
	{
		/// <summary>
		/// The only state kept. Each public method that needs it first sets it from its EmpId
		/// argument, because AddEmpId reads the field and not an argument.
		/// </summary>
		private int nEmployeeId;

		public DlJob()
		{
			nEmployeeId = -1;
		}

		/// <summary>
		/// Fills table BoJob with the rows that 1024 returns for this employee. UpdateByDataset
		/// runs the same statement with the same parameter.
		/// </summary>
		public DataSet GetEmplJobs(int EmpId)
		{
			nEmployeeId = EmpId;
			XQueryManager.XQueryStatement tmpCommand = QueryManager.GetStatement(1024);
			AddEmpId(tmpCommand);

			SqlDataAdapter ResultTableCommand = new SqlDataAdapter(tmpCommand.m_XQueryCommand);
			DataSet GridDataSet = new DataSet();
			GridDataSet.DataSetName = "BoJob";
			ResultTableCommand.Fill(GridDataSet, "BoJob");
			ResultTableCommand.Dispose();
			QueryManager.Dispose();
			return GridDataSet;
		}

		/// <summary>
		/// Statement 1024 serves again as the adapter's select, so SqlCommandBuilder can derive the
		/// write commands from it. Its result must include the key column. Changed rows of table
		/// BoJob are written, and any error is shown in a message box and returns false.
		/// </summary>
		public bool UpdateByDataset(DataSet theUpdatedDataset, int EmpId)
		{
			nEmployeeId = EmpId;
			XQueryManager.XQueryStatement tmpCommand = QueryManager.GetStatement(1024);
			AddEmpId(tmpCommand);

			SqlDataAdapter Command = new SqlDataAdapter(tmpCommand.m_XQueryCommand);
			SqlCommandBuilder CommandBuilder = new SqlCommandBuilder(Command);
			bool bRet = true;
			try
			{
				Command.Update(theUpdatedDataset, "BoJob");
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message);
				bRet = false;
			}
			Command.Dispose();
			QueryManager.Dispose();
			return bRet;
		}

		public bool IsRoleManagementAllowed()
		{
			bool bAllowed = false;
			XQueryManager.XQueryStatement selCmd = QueryManager.GetStatement(1028);
			SqlDataReader dr = selCmd.m_XQueryCommand.ExecuteReader();
			// No parameters. A missing row, a NULL, or any value other than "T" after trimming and
			// upper-casing gives false; for example " t " gives true.
			if (dr.Read() && !dr.IsDBNull(dr.GetOrdinal("RoleManagementAllowed")))
			{
				bAllowed = ((string) dr["RoleManagementAllowed"]).Trim().ToUpper() == "T";
			}
			dr.Close();
			QueryManager.Dispose();
			return bAllowed;
		}

		private void AddEmpId(XQueryManager.XQueryStatement cmd)
		{
			SqlParameter param = cmd.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@EmpId";
			param.SqlDbType = SqlDbType.Int;
			param.Value = nEmployeeId;
			cmd.m_XQueryCommand.Parameters.Add(param);
		}
	}
}
