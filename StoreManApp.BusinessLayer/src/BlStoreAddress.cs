/*
 * Links a store to an address, with the primary and deleted flags kept as strings. It loads by
 * address id through LoadById, or by store id through LoadPrimaryOfStore, which BlStore.GetAddress
 * uses. Both copy the DlStoreAddress fields on success and reset everything to -1 or null on
 * failure.
 */
using LORROLIO.Support.BusinessLayer;
using StoreManApp.DataLayer;

namespace StoreManApp.BusinessLayer { 
	public class BlStoreAddress : BusinessObjectBase {
		public BlStoreAddress() {
			nAddressId = -1;
			nStoreId = -1;
			sIsPrimary = null;
			sIsDeleted = null;
		}

		#region Properties
		// AddressId
		private int nAddressId;
		public int AddressId {
			get {
				return nAddressId;
			}
			set {
				nAddressId = value;
			}
		}

		// StoreId
		private int nStoreId;
		public int StoreId {
			get {
				return nStoreId;
			}
			set {
				nStoreId = value;
			}
		}

		// IsPrimary
		private string sIsPrimary;
		public string IsPrimary {
			get {
				return sIsPrimary;
			}
			set {
				sIsPrimary = value;
			}
		}

		// IsDeleted
		private string sIsDeleted;
		public string IsDeleted {
			get {
				return sIsDeleted;
			}
			set {
				sIsDeleted = value;
			}
		}
		#endregion // Properties

		#region Methods

		/// <summary>
		/// Keyed only by AddressId. On success StoreId is overwritten with the loaded row's store.
		/// </summary>
		public new bool LoadById() {
			bool returnValue = true;
			DlStoreAddress dlStoreAddress = new DlStoreAddress();
			dlStoreAddress.AddressId = nAddressId;
		
			if (dlStoreAddress.LoadById()) {
				nAddressId = dlStoreAddress.AddressId;
				nStoreId = dlStoreAddress.StoreId;
				sIsPrimary = dlStoreAddress.IsPrimary;
				sIsDeleted = dlStoreAddress.IsDeleted;
				returnValue = true;
			}
			else {
				nAddressId = -1;
				nStoreId = -1;
				sIsPrimary = null;
				sIsDeleted = null;
				returnValue = false;
			}
			dlStoreAddress.Dispose();
			return (returnValue);
		}


		/// <summary>
		/// Sets AddressId through the property and delegates to the parameterless LoadById.
		/// </summary>
		public bool LoadById(int nAddressId) {
			AddressId = nAddressId;
			return LoadById();
		}

		/// <summary>
		/// Load the StoreAddress of the store by primary indication.
		/// </summary>
		/// <returns>Report whether the StoreAddress exists</returns>
		public bool LoadPrimaryOfStore() {
			// StoreId must be set before the call. On failure StoreId itself is reset to -1, so
			// the caller's value is lost and must be set again before retrying.
			bool returnValue = true;
			DlStoreAddress dlStoreAddress = new DlStoreAddress();
			dlStoreAddress.StoreId = nStoreId;

			if (dlStoreAddress.LoadPrimaryOfStore()) {
				nAddressId = dlStoreAddress.AddressId;
				nStoreId = dlStoreAddress.StoreId;
				sIsPrimary = dlStoreAddress.IsPrimary;
				sIsDeleted = dlStoreAddress.IsDeleted;
				returnValue = true;
			}
			else {
				nAddressId = -1;
				nStoreId = -1;
				sIsPrimary = null;
				sIsDeleted = null;
				returnValue = false;
			}

			dlStoreAddress.Dispose();
			
			return returnValue;
		}
	
		#endregion // Methods

	}
}
