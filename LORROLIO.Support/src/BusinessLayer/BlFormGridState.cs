/*
 * One saved grid setting of an employee (e.g. the ColumnCount of a grid), with the grid named by
 * form name, form subname and grid name. LoadByName fills FormGridId and FormGridPropertyValue
 * through DlFormGridState, or resets them to -1 and null when nothing is stored; Store saves a
 * value, creating the form and grid records when needed.
 */
using LORROLIO.Support.DataLayer;

namespace LORROLIO.Support.BusinessLayer
{
	public class BlFormGridState : BusinessObjectBase
	{
		private int nFormGridId;
		private string sFormGridPropertyValue;

		public BlFormGridState()
		{
			nFormGridId = -1;
			sFormGridPropertyValue = null;
		}

		public int FormGridId
		{
			get { return nFormGridId; }
		}

		public string FormGridPropertyValue
		{
			get { return sFormGridPropertyValue; }
		}

		public bool LoadByName(string formName, string formSubname, string formGridName,
			int formGridEmployeeId, string formPropertyName)
		{
			bool result;
			DlFormGridState dlState = new DlFormGridState();
			if (dlState.LoadByName(formName, formSubname, formGridName, formGridEmployeeId, formPropertyName))
			{
				nFormGridId = dlState.FormGridId;
				sFormGridPropertyValue = dlState.FormGridPropertyValue;
				result = true;
			}
			else
			{
				nFormGridId = -1;
				sFormGridPropertyValue = null;
				result = false;
			}
			dlState.Dispose();
			return result;
		}

		public static void Store(string formName, string formSubname, string formGridName,
			int formGridEmployeeId, string formPropertyName, string formPropertyValue)
		{
			DlFormGridState dlState = new DlFormGridState();
			dlState.Store(formName, formSubname, formGridName, formGridEmployeeId,
				formPropertyName, formPropertyValue);
			dlState.Dispose();
		}
	}
}
