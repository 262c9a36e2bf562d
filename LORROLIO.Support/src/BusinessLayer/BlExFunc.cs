/*
 * The extra functions granted to one employee besides those of the roles, as the DataSet table
 * "BoEmplFunctionExtra"; forwards to a new DlExFunc on each call.
 */
using System.Data;
using LORROLIO.Support.DataLayer;

namespace LORROLIO.Support.BusinessLayer
{
	public class BlExFunc : BusinessObjectBase
	{
		public BlExFunc()
		{
		}

		public static DataSet GetEmplExFuncs(int EmpId)
		{
			DlExFunc ExFunc = new DlExFunc();
			return ExFunc.GetEmplExFuncs(EmpId);
		}

		public static bool UpdateExFuncsByDataset(DataSet theUpdatedDataset, int EmpId)
		{
			DlExFunc ExFunc = new DlExFunc();
			return ExFunc.UpdateByDataset(theUpdatedDataset, EmpId);
		}
	}
}
