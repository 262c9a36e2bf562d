/*
 * Business object for one label-set entry, which records the label chosen for a label type within
 * a label set. LoadById copies a DlLabelSetLabel row into its fields, and -1 or null marks them as
 * unset.
 */
using LORROLIO.Support.BusinessLayer;
using StoreManApp.DataLayer;

namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// Summary description for BlLabelSetLabel.
	/// </summary>
	public class BlLabelSetLabel : BusinessObjectBase
	{
		private int      nLabelSetId;
		private int      nLabelTypeId;
		private int      nLabelId;
		private string sIsDeleted;

		public BlLabelSetLabel()
		{
			nLabelSetId = -1;
			nLabelTypeId = -1;
			nLabelId = -1;
			sIsDeleted = null;
		}

		public int LabelSetId 
		{ 
			get { return nLabelSetId; } 
			set { nLabelSetId = value; } 
		}
		public int LabelTypeId 
		{ 
			get { return nLabelTypeId; } 
			set { nLabelTypeId = value; } 
		}
		public int LabelId 
		{ 
			get { return nLabelId; } 
			set { nLabelId = value; } 
		}
		public string IsDeleted 
		{ 
			get { return sIsDeleted; } 
			set { sIsDeleted = value; } 
		}

		/// <summary>
		/// The row is found by the LabelSetId and LabelTypeId pair, and LabelId is the value read
		/// back.
		/// </summary>
		public bool LoadById()
		{
			bool boolRes = true;

			DlLabelSetLabel table = new DlLabelSetLabel();

			table.LabelSetId = nLabelSetId;
			table.LabelTypeId = nLabelTypeId;

			if (table.LoadById())
			{
				nLabelSetId = table.LabelSetId;
				nLabelTypeId = table.LabelTypeId;
				nLabelId = table.LabelId;
				sIsDeleted = table.IsDeleted;
				boolRes = true;
			}
			else
			{
				// On a miss, even the key fields go back to -1, so the object no longer shows what
				// was searched for.
				nLabelSetId = -1;
				nLabelTypeId = -1;
				nLabelId = -1;
				sIsDeleted = null;
				boolRes = false;
			}
			table.Dispose();

			return boolRes;
		}

		/// <summary>
		/// Sets both key parts through the properties and then runs the parameterless load.
		/// </summary>
		public bool LoadById(int nLabelSetId, int nLabelTypeId)
		{
			LabelSetId = nLabelSetId;
			LabelTypeId = nLabelTypeId;
			return LoadById();
		}
	}
}
