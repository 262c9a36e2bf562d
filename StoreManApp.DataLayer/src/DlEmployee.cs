/*
 * Reads employees through QueryManager statements. LoadById fills the fields of one employee from
 * its row, and GetAllIdAndShortName returns all employees in a data set. Each method takes its
 * statement, runs it and disposes QueryManager before it returns.
 */
using System.Data;
using System.Data.SqlClient;
using LORROLIO.Support.DataLayer;
using XQueryStatement = LORROLIO.Support.DataLayer.QueryManager.XQueryManager.XQueryStatement;

namespace StoreManApp.DataLayer
{
	/// <summary>
	/// Employee (BoEmployee) Data Layer (BlEmployee).
	/// </summary>
	public class DlEmployee : DataObjectBaseForms
	{
		private int		nEmployeeId;
		private string	sLogName;
		private string	sFirstName;
		private string	sLastName;

		public DlEmployee()
		{
			nEmployeeId = -1;
			sLogName = null;
			sFirstName = null;
			sLastName = null;
		}

		public int EmployeeId { get { return nEmployeeId; } set { nEmployeeId = value; } }
		public string LogName { get { return sLogName; } set { sLogName = value; } }
		public string FirstName { get { return sFirstName; } set { sFirstName = value; } }
		public string LastName { get { return sLastName; } set { sLastName = value; } }

		/// <summary>
		/// Loads the employee with the current EmployeeId.
		/// </summary>
		public bool LoadById()
		{
			bool retval;
			XQueryStatement cmd = QueryManager.GetStatement(6841);
			SqlParameter param = cmd.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@EmployeeId";
			param.SqlDbType = SqlDbType.Int;
			param.Value = nEmployeeId;
			cmd.m_XQueryCommand.Parameters.Add(param);
			SqlDataReader dr = cmd.m_XQueryCommand.ExecuteReader();
			if (dr.Read())
			{
				// EmployeeId is read without a DBNull check, while the name columns map DBNull to
				// null.
				nEmployeeId = (int)dr["EmployeeId"];
				sLogName = dr.IsDBNull(dr.GetOrdinal("LogName")) ? null : (string)dr["LogName"];
				sFirstName = dr.IsDBNull(dr.GetOrdinal("FirstName")) ? null : (string)dr["FirstName"];
				sLastName = dr.IsDBNull(dr.GetOrdinal("LastName")) ? null : (string)dr["LastName"];
				retval = true;
			}
			else
			{
				// Unlike DlCountry's miss case, a miss here resets EmployeeId too, so BlEmployee
				// sees -1 and can tell that the employee was not found.
				nEmployeeId = -1;
				sLogName = null;
				sFirstName = null;
				sLastName = null;
				retval = false;
			}
			dr.Close();
			QueryManager.Dispose();
			return retval;
		}

		/// <summary>
		/// All employees: EmployeeId, EmpName (the log name).
		/// </summary>
		public DataSet GetAllIdAndShortName()
		{
			XQueryStatement cmd = QueryManager.GetStatement(6842);
			// When the command's connection is closed, the adapter opens and closes it itself. The
			// filled table is named Employee, the same as the data set.
			SqlDataAdapter da = new SqlDataAdapter(cmd.m_XQueryCommand);
			DataSet ds = new DataSet();
			ds.DataSetName = "Employee";
			da.Fill(ds, "Employee");
			da.Dispose();
			QueryManager.Dispose();
			return ds;
		}
	}
}
