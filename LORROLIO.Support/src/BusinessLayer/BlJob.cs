/*
 * A thin business-layer wrapper that passes employee job reads, dataset updates and the
 * role-management check to a new DlJob on each call, with no state shared between calls.
 */
using System.Data;
using LORROLIO.Support.DataLayer;

namespace LORROLIO.Support.BusinessLayer
{
	/// <summary>
	/// Summary description for BlJob.
	/// </summary>
	public class BlJob:BusinessObjectBase
	{
		/// <summary>
		/// RoleId and EmployeeId are plain stored values; the static methods take the employee id
		/// as a parameter and never read them.
		/// </summary>
		private int nEmployeeId;
		private int nRoleId;

		public BlJob()
		{
		}

		/// <summary>
		/// The Id of the employee group to which this job belongs.
		/// </summary>
		public int RoleId 
		{
			get { return nRoleId; }
			set { nRoleId=value; }
		}

		/// <summary>
		/// The Id of the employee to which this job belongs.
		/// </summary>
		public int EmployeeId 
		{
			get { return nEmployeeId; }
			set { nEmployeeId=value; }
		}
		public static DataSet GetEmplJobs(int EmpId)
		{
			DlJob Job = new DlJob();
			return Job.GetEmplJobs(EmpId);
		}

		public static bool UpdateJobsByDataset(DataSet theUpdatedDataset, int EmpId)
		{
			DlJob Job = new DlJob();
			// Returns exactly what UpdateByDataset reports.
			if (Job.UpdateByDataset(theUpdatedDataset, EmpId) == true)
			{
				return true;
			}
			return false;
		}
		public static bool IsRoleManagementAllowed()
		{
			LORROLIO.Support.DataLayer.DlJob Job = new LORROLIO.Support.DataLayer.DlJob();
			return Job.IsRoleManagementAllowed();
		}
	}
}
