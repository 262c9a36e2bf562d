/*
 * One saved grid-column setting of an employee (SortDirection, VisibleIndex, Width), the business
 * side of DlFormGridColumnState. LoadById copies the three keys into a new DlFormGridColumnState
 * and, on success, the stored values back; Store saves a value by form, grid and column name.
 */
using LORROLIO.Support.DataLayer;

namespace LORROLIO.Support.BusinessLayer
{
	public class BlFormGridColumnState : BusinessObjectBase
	{
		private int nFormGridColumnId;
		private int nFormGridColumnEmployeeId;
		private string sFormGridColumnPropertyName;
		private string sFormGridColumnPropertyValue;

		public BlFormGridColumnState()
		{
			nFormGridColumnId = -1;
			nFormGridColumnEmployeeId = -1;
			sFormGridColumnPropertyName = null;
			sFormGridColumnPropertyValue = null;
		}

		public int FormGridColumnId
		{
			get { return nFormGridColumnId; }
			set { nFormGridColumnId = value; }
		}

		public int FormGridColumnEmployeeId
		{
			get { return nFormGridColumnEmployeeId; }
			set { nFormGridColumnEmployeeId = value; }
		}

		public string FormGridColumnPropertyName
		{
			get { return sFormGridColumnPropertyName; }
			set { sFormGridColumnPropertyName = value; }
		}

		public string FormGridColumnPropertyValue
		{
			get { return sFormGridColumnPropertyValue; }
			set { sFormGridColumnPropertyValue = value; }
		}

		public bool LoadById()
		{
			bool result;
			DlFormGridColumnState dlState = new DlFormGridColumnState();
			dlState.FormGridColumnId = nFormGridColumnId;
			dlState.FormGridColumnEmployeeId = nFormGridColumnEmployeeId;
			dlState.FormGridColumnPropertyName = sFormGridColumnPropertyName;
			// On failure the keys are kept, so the next property can be asked for with the same
			// object (LORROLIOWinStateSVC.RestoreGridState does so).
			if (dlState.LoadById())
			{
				sFormGridColumnPropertyValue = dlState.FormGridColumnPropertyValue;
				result = true;
			}
			else
			{
				sFormGridColumnPropertyValue = null;
				result = false;
			}
			dlState.Dispose();
			return result;
		}

		public static void Store(string formName, string formSubname, string formGridName,
			string formGridColumnName, int formGridEmployeeId, string formPropertyName, string formPropertyValue)
		{
			DlFormGridColumnState dlState = new DlFormGridColumnState();
			dlState.Store(formName, formSubname, formGridName, formGridColumnName,
				formGridEmployeeId, formPropertyName, formPropertyValue);
			dlState.Dispose();
		}
	}
}
