/*
 * Lists the SKUs of an inventory selection or block in a language by handing the ids to a new
 * DlInventorySelectionSku. The second overload also passes nSpecialType. Each call returns the
 * data object's data set as it is.
 */
using System.Data;

using LORROLIO.Support.BusinessLayer;
using StoreManApp.DataLayer;

namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// SKUs of an inventory selection or block, wrapper of DlInventorySelectionSku.
	/// </summary>
	public class BlInventorySelectionSku : BusinessObjectBase
	{
		public static DataSet GetInventorySkuSelection(int inventoryId, int inventorySelectionId, int inventoryBlockId, int languageId)
		{
			return new DlInventorySelectionSku().GetInventorySkuSelection(inventoryId, inventorySelectionId, inventoryBlockId, languageId);
		}

		public static DataSet GetInventorySkuSelection(int inventoryId, int inventorySelectionId, int inventoryBlockId, int languageId, int nSpecialType)
		{
			return new DlInventorySelectionSku().GetInventorySkuSelection(inventoryId, inventorySelectionId, inventoryBlockId, languageId, nSpecialType);
		}
	}
}
