/*
 * Business object for one localized inventory-reason description, keyed by reason id plus language
 * id. It copies a row from DlInventoryReasonDesc into its own fields, and -1 or null marks a field
 * as not loaded.
 */
using LORROLIO.Support.BusinessLayer;
using StoreManApp.DataLayer;

namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// Summary description for BlInventoryReasonDesc.
	/// </summary>
	public class BlInventoryReasonDesc : BusinessObjectBase
	{
		private int      nInventoryReasonId;
		private int      nLanguageId;
		private string   sInventoryReasonDesc;
		private string sIsDeleted;

		public BlInventoryReasonDesc()
		{
			nInventoryReasonId = -1;
			nLanguageId = -1;
			sInventoryReasonDesc = null;
			sIsDeleted = null;
		}

		public int InventoryReasonId 
		{ 
			get { return nInventoryReasonId; } 
			set { nInventoryReasonId = value; } 
		}
		public int LanguageId 
		{ 
			get { return nLanguageId; } 
			set { nLanguageId = value; } 
		}
		public string InventoryReasonDesc 
		{ 
			get { return sInventoryReasonDesc; } 
			set { sInventoryReasonDesc = value; } 
		}
		public string IsDeleted 
		{ 
			get { return sIsDeleted; } 
			set { sIsDeleted = value; } 
		}

		/// <summary>
		/// Both InventoryReasonId and LanguageId must be set first, because the lookup uses the
		/// pair. On a miss, every field is reset, so stale values never survive a failed load.
		/// </summary>
		public bool LoadById()
		{
			bool boolRes = true;

			DlInventoryReasonDesc table = new DlInventoryReasonDesc();

			table.InventoryReasonId = nInventoryReasonId;
			table.LanguageId = nLanguageId;

			if (table.LoadById())
			{
				nInventoryReasonId = table.InventoryReasonId;
				nLanguageId = table.LanguageId;
				sInventoryReasonDesc = table.InventoryReasonDesc;
				sIsDeleted = table.IsDeleted;
				boolRes = true;
			}
			else
			{
				// These are the same unset markers the constructor uses, so callers can test for
				// -1 after a failed load.
				nInventoryReasonId = -1;
				nLanguageId = -1;
				sInventoryReasonDesc = null;
				sIsDeleted = null;
				boolRes = false;
			}
			table.Dispose();

			return boolRes;
		}

		/// <summary>
		/// Stores the key through the properties and then runs the parameterless load, so both
		/// overloads return the same result.
		/// </summary>
		public bool LoadById(int nInventoryReasonId, int nLanguageId)
		{
			InventoryReasonId = nInventoryReasonId;
			LanguageId = nLanguageId;
			return LoadById();
		}
	}
}
