/*
 * Business object for one inventory selection: a brand, model and merchandise filter plus up to
 * four characteristic type/value pairs and a zero-stock flag, attached to an inventory. The fields
 * hold the state, and every database action goes through a new DlInventorySelection. LoadById
 * fills the fields from a row. CreateNew pushes the criteria down, then reloads by the generated
 * id. Delete works on the inventory and selection id pair. The values -1, null, false and
 * DateTime.MinValue mark a field as unset or not loaded.
 */
using System;
using System.Data;

using LORROLIO.Support.BusinessLayer;
using StoreManApp.DataLayer;

namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// Summary description for BlInventorySelection.
	/// </summary>
	public class BlInventorySelection : BusinessObjectBase
	{
		private int      nInventorySelectionId;
		private int      nInventorySelectionNr;
		private int      nInventoryId;
		private string   sBrandName;
		private string   sModelName;
		private int      nMdseId;
		/// <summary>
		/// Each type id pairs with the reference value of the same number. Together they form one
		/// characteristic criterion, and -1 with null means the slot is not used.
		/// </summary>
		private int      nCharTypeId1;
		private string   sCharRefValue1;
		private int      nCharTypeId2;
		private string   sCharRefValue2;
		private int      nCharTypeId3;
		private string   sCharRefValue3;
		private int      nCharTypeId4;
		private string   sCharRefValue4;
		private bool      bInclude0Stock;
		private DateTime sRefreshDate;
		private string sIsDeleted;

		/// <summary>
		/// Starts with every field at its unset marker, the same values that a failed LoadById
		/// restores.
		/// </summary>
		public BlInventorySelection()
		{
			nInventorySelectionId = -1;
			nInventorySelectionNr = -1;
			nInventoryId = -1;
			nMdseId = -1;
			sBrandName = null;
			sModelName = null;
			nCharTypeId1 = -1;
			sCharRefValue1 = null;
			nCharTypeId2 = -1;
			sCharRefValue2 = null;
			nCharTypeId3 = -1;
			sCharRefValue3 = null;
			nCharTypeId4 = -1;
			sCharRefValue4 = null;
			bInclude0Stock = false;
			sRefreshDate = DateTime.MinValue;
			sIsDeleted = null;
		}

		public int InventorySelectionId 
		{ 
			get { return nInventorySelectionId; } 
			set { nInventorySelectionId = value; } 
		}
		public int InventorySelectionNr 
		{ 
			get { return nInventorySelectionNr; } 
			set { nInventorySelectionNr = value; } 
		}
		public int InventoryId 
		{ 
			get { return nInventoryId; } 
			set { nInventoryId = value; } 
		}
		public string BrandName 
		{ 
			get { return sBrandName; } 
			set { sBrandName = value; } 
		}
		public string ModelName 
		{ 
			get { return sModelName; } 
			set { sModelName = value; } 
		}
		public int MdseId 
		{ 
			get { return nMdseId; } 
			set { nMdseId = value; } 
		}
		public int CharTypeId1 
		{ 
			get { return nCharTypeId1; } 
			set { nCharTypeId1 = value; } 
		}
		public string CharRefValue1 
		{ 
			get { return sCharRefValue1; } 
			set { sCharRefValue1 = value; } 
		}
		public int CharTypeId2 
		{ 
			get { return nCharTypeId2; } 
			set { nCharTypeId2 = value; } 
		}
		public string CharRefValue2 
		{ 
			get { return sCharRefValue2; } 
			set { sCharRefValue2 = value; } 
		}
		public int CharTypeId3 
		{ 
			get { return nCharTypeId3; } 
			set { nCharTypeId3 = value; } 
		}
		public string CharRefValue3 
		{ 
			get { return sCharRefValue3; } 
			set { sCharRefValue3 = value; } 
		}
		public int CharTypeId4 
		{ 
			get { return nCharTypeId4; } 
			set { nCharTypeId4 = value; } 
		}
		public string CharRefValue4 
		{ 
			get { return sCharRefValue4; } 
			set { sCharRefValue4 = value; } 
		}
		public bool Include0Stock 
		{ 
			get { return bInclude0Stock; } 
			set { bInclude0Stock = value; } 
		}
		public DateTime RefreshDate 
		{ 
			get { return sRefreshDate; } 
			set { sRefreshDate = value; } 
		}
		public string IsDeleted 
		{ 
			get { return sIsDeleted; } 
			set { sIsDeleted = value; } 
		}

		/// <summary>
		/// Only InventorySelectionId is sent as the key. On success, all seventeen fields are
		/// overwritten from the row, including ones the caller may have set. On failure, all of
		/// them are reset.
		/// </summary>
		public bool LoadById()
		{
			bool boolRes = true;

			DlInventorySelection table = new DlInventorySelection();

			table.InventorySelectionId = nInventorySelectionId;

			if (table.LoadById())
			{
				nInventorySelectionId = table.InventorySelectionId;
				nInventorySelectionNr = table.InventorySelectionNr;
				nInventoryId = table.InventoryId;
				sBrandName = table.BrandName;
				sModelName = table.ModelName;
				nMdseId = table.MdseId;
				nCharTypeId1 = table.CharTypeId1;
				sCharRefValue1 = table.CharRefValue1;
				nCharTypeId2 = table.CharTypeId2;
				sCharRefValue2 = table.CharRefValue2;
				nCharTypeId3 = table.CharTypeId3;
				sCharRefValue3 = table.CharRefValue3;
				nCharTypeId4 = table.CharTypeId4;
				sCharRefValue4 = table.CharRefValue4;
				bInclude0Stock = table.Include0Stock;
				sRefreshDate = table.RefreshDate;
				sIsDeleted = table.IsDeleted;
				boolRes = true;
			}
			else
			{
				// The reset mirrors the constructor, so after a miss InventorySelectionId reads -1
				// and not the id that was asked for.
				nInventorySelectionId = -1;
				nInventorySelectionNr = -1;
				nInventoryId = -1;
				sBrandName = null;
				sModelName = null;
				nMdseId = -1;
				nCharTypeId1 = -1;
				sCharRefValue1 = null;
				nCharTypeId2 = -1;
				sCharRefValue2 = null;
				nCharTypeId3 = -1;
				sCharRefValue3 = null;
				nCharTypeId4 = -1;
				sCharRefValue4 = null;
				bInclude0Stock = false;
				sRefreshDate = DateTime.MinValue;
				sIsDeleted = null;
				boolRes = false;
			}
			table.Dispose();

			return boolRes;
		}

		/// <summary>
		/// Sets the key through the property and then runs the parameterless load.
		/// </summary>
		public bool LoadById(int nInventorySelectionId)
		{
			InventorySelectionId = nInventorySelectionId;
			return LoadById();
		}

		/// <summary>
		/// Uses no instance state: the rows come straight from the data layer for the given
		/// inventory and language.
		/// </summary>
		public DataSet GetInventorySelections (int inventoryId, int languageId)
		{
			DlInventorySelection dlInv = new DlInventorySelection();
			return dlInv.GetInventorySelections(inventoryId,languageId);
		}

		/// <summary>
		/// Needs no loaded instance. Only the two ids are passed to the data layer, and its result
		/// is returned as is.
		/// </summary>
		public static bool Delete( int inventoryId, int inventorySelectionId ) 
		{
			DlInventorySelection dlInv = new DlInventorySelection();
			dlInv.InventorySelectionId = inventorySelectionId;
			dlInv.InventoryId = inventoryId;

			return dlInv.Delete();
		}

		/// <summary>
		/// Uses this object's current InventoryId and InventorySelectionId, so at least those two
		/// must be set or loaded first.
		/// </summary>
		public bool Delete() 
		{
			DlInventorySelection dlInv = new DlInventorySelection();
			dlInv.InventorySelectionId = InventorySelectionId;
			dlInv.InventoryId = InventoryId;

			return dlInv.Delete();
		}

		/// <summary>
		/// Only the filter criteria and InventoryId are copied. The selection id, number, refresh
		/// date and deleted flag are left for the data layer to produce.
		/// </summary>
		public bool CreateNew(ref int skuCount)
		{
			DlInventorySelection dlInv = new DlInventorySelection();
			dlInv.InventoryId = InventoryId;
			dlInv.BrandName = BrandName;
			dlInv.ModelName = ModelName;
			dlInv.MdseId = MdseId;
			dlInv.CharRefValue1 = CharRefValue1;
			dlInv.CharRefValue2 = CharRefValue2;
			dlInv.CharRefValue3 = CharRefValue3;
			dlInv.CharRefValue4 = CharRefValue4;
			dlInv.CharTypeId1 = CharTypeId1;
			dlInv.CharTypeId2 = CharTypeId2;
			dlInv.CharTypeId3 = CharTypeId3;
			dlInv.CharTypeId4 = CharTypeId4;
			dlInv.Include0Stock = Include0Stock;
			// skuCount is passed by reference, so any value the data layer writes back reaches the
			// caller even when creation fails.
			if (dlInv.CreateNew(ref skuCount))
			{
				// The new id is taken from the data object. The reload then replaces every field
				// with the stored row, so the return value is the reload's result.
				InventorySelectionId = dlInv.InventorySelectionId;
				return LoadById();
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Overwrites the criteria fields from the arguments and then delegates. InventoryId is not
		/// a parameter, so it must already be set on the instance.
		/// </summary>
		public bool CreateNew( string brandName, string modelName, int mdseId, int charTypeId1, string charValue1, int charTypeId2,
							   string charValue2, int charTypeId3, string charValue3, int charTypeId4, string charValue4,
							   bool include0Stock, ref int skuCount )
		{
			sBrandName=brandName;
			sModelName=modelName;
			nMdseId=mdseId;
			nCharTypeId1=charTypeId1;
			sCharRefValue1=charValue1;
			nCharTypeId2=charTypeId2;
			sCharRefValue2=charValue2;
			nCharTypeId3=charTypeId3;
			sCharRefValue3=charValue3;
			nCharTypeId4=charTypeId4;
			sCharRefValue4=charValue4;
			bInclude0Stock=include0Stock;
			return CreateNew( ref skuCount );
		}
	}
}
