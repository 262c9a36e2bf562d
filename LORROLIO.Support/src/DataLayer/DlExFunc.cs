/*
 * Reads and writes the rows for one employee id through SqlClient, using query statement 1029 from
 * the inherited QueryManager in both directions. GetEmplExFuncs fills a disconnected DataSet with
 * a table named BoEmplFunctionExtra. After the caller edits that DataSet, UpdateByDataset rebuilds
 * the same parameterised command so a SqlCommandBuilder can derive the insert, update and delete
 * commands that write the changes back. Both methods first store the employee id in the instance.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using LORROLIO.Support.DataLayer.QueryManager;
using System.Windows.Forms;


namespace LORROLIO.Support.DataLayer
{
	public class DlExFunc : DataObjectBaseForms
	{
		private int nEmployeeId;
		private int nFunctionId;

		public DlExFunc()
		{
			nFunctionId = -1;
			nEmployeeId = -1;
		}

		public int EmployeeId
		{
			get {return nEmployeeId;}
			set {nEmployeeId = value;}
		}

		public int FunctionId
		{
			get {return nFunctionId;}
			set {nFunctionId = value;}
		}

		public DataSet GetEmplExFuncs(int EmpId)
		{
			nEmployeeId = EmpId;

			XQueryManager.XQueryStatement tmpCommand = QueryManager.GetStatement(1029);

			SqlParameter param = tmpCommand.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@EmpId";
			param.SqlDbType = SqlDbType.Int;
			param.Value = nEmployeeId;
			tmpCommand.m_XQueryCommand.Parameters.Add(param);

			SqlDataAdapter ResultTableCommand = new SqlDataAdapter(tmpCommand.m_XQueryCommand);
			SqlCommandBuilder ResultTableCommandBuilder = new SqlCommandBuilder(ResultTableCommand);

			// Create and fill the DataSet.
			DataSet GridDataSet = new DataSet();
			GridDataSet.DataSetName = "BoEmplFunctionExtra";

			// The table name used here must match the one UpdateByDataset writes back.
			ResultTableCommand.Fill(GridDataSet, "BoEmplFunctionExtra");
			ResultTableCommand.Dispose();
			QueryManager.Dispose();

			return GridDataSet;
		}

		public bool UpdateByDataset(DataSet theUpdatedDataset, int EmpId)
		{
			nEmployeeId = EmpId;

			// The same statement and @EmpId parameter are used as for reading, because
			// SqlCommandBuilder generates the write commands from the adapter's select command.
			XQueryManager.XQueryStatement tmpCommand = QueryManager.GetStatement(1029);

			SqlParameter param = tmpCommand.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@EmpId";
			param.SqlDbType = SqlDbType.Int;
			param.Value = nEmployeeId;
			tmpCommand.m_XQueryCommand.Parameters.Add(param);


			SqlDataAdapter Command = new SqlDataAdapter(tmpCommand.m_XQueryCommand);
			SqlCommandBuilder CommandBuilder = new SqlCommandBuilder(Command);
			bool bResult = true;
			try
			{
				Command.Update(theUpdatedDataset, "BoEmplFunctionExtra");
			}
			catch( Exception e )
			{
				MessageBox.Show(e.Message);
				bResult = false;
			}
			Command.Dispose();
			QueryManager.Dispose();

			return bResult;
		}
	}
}
