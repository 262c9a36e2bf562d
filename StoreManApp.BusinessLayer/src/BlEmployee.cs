/*
 * Loads one employee by id through a DlEmployee and lists all employees for selection. Set
 * EmployeeId, call LoadById, then read the name fields.
 */
using System.Data;

using LORROLIO.Support.BusinessLayer;
using StoreManApp.DataLayer;

namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// Employee, wrapper of DlEmployee.
	/// </summary>
	public class BlEmployee : BusinessObjectBase
	{
		private int		nEmployeeId;
		private string	sLogName;
		private string	sFirstName;
		private string	sLastName;

		public BlEmployee()
		{
			nEmployeeId	= -1;
			sLogName	= null;
			sFirstName	= null;
			sLastName	= null;
		}

		#region Properties
		public int EmployeeId { get { return nEmployeeId; } set { nEmployeeId = value; } }
		public string LogName { get { return sLogName; } set { sLogName = value; } }
		public string FirstName { get { return sFirstName; } set { sFirstName = value; } }
		public string LastName { get { return sLastName; } set { sLastName = value; } }
		#endregion

		public bool LoadById()
		{
			DlEmployee dl = new DlEmployee();
			dl.EmployeeId = nEmployeeId;
			// The fields are copied back even when no row is found. DlEmployee then resets its own
			// fields, so a LoadById for an id that has no row, say 42, leaves this object with
			// EmployeeId -1 and null names.
			bool fSuccess = dl.LoadById();
			nEmployeeId	= dl.EmployeeId;
			sLogName	= dl.LogName;
			sFirstName	= dl.FirstName;
			sLastName	= dl.LastName;
			dl.Dispose();
			return fSuccess;
		}

		/// <summary>
		/// All employees: EmployeeId, EmpName.
		/// </summary>
		public static DataSet GetAllIdAndShortName()
		{
			return new DlEmployee().GetAllIdAndShortName();
		}
	}
}
