/*
 * Holds one inventory block SKU record in plain fields and fills them from a DlInventoryBlockSku
 * data object. A caller sets InventoryBlockSkuId, or passes it to the one-argument LoadById.
 * LoadById then copies that id into a new data object, asks it to load, and either copies every
 * value back or resets all fields. The data object is disposed after each load and is not kept
 * between calls.
 */
using StoreManApp.DataLayer;
using LORROLIO.Support.DataLayer;
using LORROLIO.Support.BusinessLayer;

namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// Summary description for BlInventoryBlockSku.
	/// </summary>
	public class BlInventoryBlockSku: BusinessObjectBase
	{
		#region Fields
			int nInventoryBlockSkuId;
			int nInventoryBlockId;
			string sDateCounted;
			int nAmtCounted;
			int nSkuSerialId;
			int nUnknownSkuId;
			string sIsDeleted;
		#endregion

		#region Constructors
			/// <summary>
			/// Initialize Bl-object
			/// </summary>
			public BlInventoryBlockSku() : base()
			{
				// An int of -1 or a null string marks an unloaded record. LoadById's failure
				// branch restores exactly these values, so a new field needs a reset in both
				// places.
				nInventoryBlockSkuId = -1;
				nInventoryBlockId = -1;
				sDateCounted = null;
				nAmtCounted = -1;
				nSkuSerialId = -1;
				nUnknownSkuId = -1;
				sIsDeleted = null;
			}
		#endregion
		
		#region Properties
			/// <summary>
			/// Returns InventoryBlockSkuId
			/// </summary>
			public int InventoryBlockSkuId
			{
				get {return nInventoryBlockSkuId;}
				set {nInventoryBlockSkuId = value;}
			}
			/// <summary>
			/// Returns InventoryBlockId
			/// </summary>
			public int InventoryBlockId
			{
				get {return nInventoryBlockId;}
				set {nInventoryBlockId = value;}
			}
			/// <summary>
			/// Returns DateCounted
			/// </summary>
			public string DateCounted
			{
				get {return sDateCounted;}
				set {sDateCounted = value;}
			}
			/// <summary>
			/// Returns AmtCounted
			/// </summary>
			public int AmtCounted
			{
				get {return nAmtCounted;}
				set {nAmtCounted = value;}
			}
			/// <summary>
			/// Returns SkuSerialId
			/// </summary>
			public int SkuSerialId
			{
				get {return nSkuSerialId;}
				set {nSkuSerialId = value;}
			}
			/// <summary>
			/// Returns UnknownSkuId
			/// </summary>
			public int UnknownSkuId
			{
				get {return nUnknownSkuId;}
				set {nUnknownSkuId = value;}
			}
			/// <summary>
			/// Returns IsDeleted
			/// </summary>
			public string IsDeleted
			{
				get {return sIsDeleted;}
				set {sIsDeleted = value;}
			}
		#endregion

		#region Methods
			/// <summary>
			/// Load  record by InventoryBlockSkuId
			/// </summary>
			/// <returns>true when succesfully loaded</returns>
			public bool LoadById()
			{
				bool blnLoaded = true;
				DlInventoryBlockSku objDa = new DlInventoryBlockSku();
				objDa.InventoryBlockSkuId = nInventoryBlockSkuId;
				// Only the id is handed to the data object. Any other values set on this object
				// are not sent, and the outcome of the load overwrites them.
				if(objDa.LoadById())
				{
					nInventoryBlockSkuId = objDa.InventoryBlockSkuId;
					nInventoryBlockId = objDa.InventoryBlockId;
					sDateCounted = objDa.DateCounted;
					nAmtCounted = objDa.AmtCounted;
					nSkuSerialId = objDa.SkuSerialId;
					nUnknownSkuId = objDa.UnknownSkuId;
					sIsDeleted = objDa.IsDeleted;
					blnLoaded = true;
				}
				else
				{
					// On failure even the requested id is replaced by -1, so after a false return
					// the caller can no longer read which id was tried.
					nInventoryBlockSkuId = -1;
					nInventoryBlockId = -1;
					sDateCounted = null;
					nAmtCounted = -1;
					nSkuSerialId = -1;
					nUnknownSkuId = -1;
					sIsDeleted = null;
					blnLoaded = false;
				}
				objDa.Dispose();
				return blnLoaded;
			}
			public bool LoadById(int nInventoryBlockSkuId)
			{
				// This goes through the property setter and then the parameterless overload, so
				// both overloads share one load path.
				InventoryBlockSkuId =nInventoryBlockSkuId ;
				return LoadById();
			}
		#endregion
	}
}
