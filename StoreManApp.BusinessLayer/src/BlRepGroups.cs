/*
 * Loads the child report groups of one group into a list of BlRepGroup objects that can be
 * indexed, counted and enumerated. Each LoadChildrenOf call replaces the list.
 */
using System.Collections;
using System.Data;

using LORROLIO.Support.BusinessLayer;
using StoreManApp.DataLayer;

namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// The report groups below a report group (BlRepGroup objects), from DlRepGroup.LoadChildrenOf.
	/// </summary>
	public class BlRepGroups : BusinessObjectBase, IEnumerable
	{
		protected ArrayList theList = new ArrayList();

		public int Count
		{
			get { return theList.Count; }
		}

		public BlRepGroup this[int index]
		{
			get { return (BlRepGroup)theList[index]; }
		}

		public IEnumerator GetEnumerator()
		{
			return theList.GetEnumerator();
		}

		/// <summary>
		/// Loads the child groups of nGroupId (0: the top groups) in the UI language.
		/// </summary>
		public bool LoadChildrenOf(int nGroupId)
		{
			// The list is cleared first so that a second call does not append to the children of
			// the previous group.
			theList.Clear();
			DlRepGroup theDlRepGroup = new DlRepGroup();
			theDlRepGroup.Language = SecurityCache.GetInstance().LanguageId;
			DataSet theDs = theDlRepGroup.LoadChildrenOf(nGroupId);
			foreach (DataRow theRow in theDs.Tables[0].Rows)
			{
				BlRepGroup theGroup = new BlRepGroup();
				// Missing values become 0 for GroupId, ScreenCode and FunctionId and -1 for
				// ParentGroupId. The description comes from StrValue and is empty when that column
				// is null.
				theGroup.GroupId = (theRow["GroupId"] is System.DBNull) ? 0 : (int)theRow["GroupId"];
				theGroup.ParentGroupId = (theRow["ParentGroupId"] is System.DBNull) ? -1 : (int)theRow["ParentGroupId"];
				theGroup.ScreenCode = (theRow["ScreenCode"] is System.DBNull) ? 0 : (int)theRow["ScreenCode"];
				theGroup.FunctionId = (theRow["FunctionId"] is System.DBNull) ? 0 : (int)theRow["FunctionId"];
				theGroup.Language = theDlRepGroup.Language;
				theGroup.Description = (theRow["StrValue"] is System.DBNull) ? string.Empty : (string)theRow["StrValue"];
				theList.Add(theGroup);
			}
			// Returns true in every case, including when no rows come back and the list stays
			// empty.
			return true;
		}
	}
}
