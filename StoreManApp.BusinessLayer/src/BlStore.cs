/*
 * Business object for a store. Instance methods load one store by id or by store number through
 * DlStore and copy its fields in. They also look up the area name, the phone number and the
 * primary address. Static methods return the store list as a DataSet or as an array of store
 * numbers, and return the current store id. A failed load resets every field to -1, null or false.
 */
using System.Data;

using StoreManApp.DataLayer;
using LORROLIO.Support.BusinessLayer;

namespace StoreManApp.BusinessLayer {
	/// <summary>
	/// Summary description for BlStore.
	/// </summary>
	public class BlStore : BusinessObjectBase {
		// Constructor
		public BlStore() {
			// These defaults match what a failed load restores. IsBlockedForShipment has no
			// setter, so only a successful load can change it.
			nStoreId = -1;
			sStoreNumber = null;
			sStoreName = null;
			sStoreEmailAddress = null;
			sIsDeleted = null;
			isBlockedForShipment = false;
		}

		#region Properties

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

		// StoreNumber
		private string sStoreNumber;
		public string StoreNumber {
			get {
				return sStoreNumber;
			}
			set {
				sStoreNumber = value;
			}
		}

		// StoreName
		private string sStoreName;
		public string StoreName {
			get {
				return sStoreName;
			}
			set {
				sStoreName = value;
			}
		}

		private string sStoreEmailAddress;
		public string StoreEmailAddress {
			get {
				return sStoreEmailAddress;
			}
			set {
				sStoreEmailAddress = value;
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

		// IsBlockedForShipment
		private bool isBlockedForShipment;
		public bool IsBlockedForShipment {
			get {
				return isBlockedForShipment;
			} 
		}

		#endregion // Properties


		#region Methods

		// LoadById()
		public new bool LoadById() {
			// Only StoreId is sent as the key. On failure every field is reset, so StoreId also
			// becomes -1 and must be set again before retrying.
			bool returnValue = true;
			DlStore dlStore = new DlStore();
			dlStore.StoreId = nStoreId;
		
			if (dlStore.LoadById()) {
				nStoreId = dlStore.StoreId;
				sStoreNumber = dlStore.StoreNumber;
				sStoreName = dlStore.StoreName;
				sStoreEmailAddress = dlStore.StoreEmailAddress;
				sIsDeleted = dlStore.IsDeleted;
				isBlockedForShipment = dlStore.IsBlockedForShipment;
				returnValue = true;
			}
			else {
				nStoreId = -1;
				sStoreNumber = null;
				sStoreName = null;
				sStoreEmailAddress = null;
				sIsDeleted = null;
				isBlockedForShipment = false;
				returnValue = false;
			}
		dlStore.Dispose();
		return (returnValue);
		}

		/// <summary>
		/// Reloads the store first, which refreshes all fields from StoreId. It then finds the
		/// store's primary address link and loads that address. If any of the three lookups fails,
		/// the result is null. A failed first load also resets this object's fields.
		/// </summary>
		public BlAddress GetAddress(){
			BlAddress returnValue = null;
			if(LoadById()){
				BlStoreAddress blAds = new BlStoreAddress();
				blAds.StoreId = this.StoreId;
				if(blAds.LoadPrimaryOfStore()){
					returnValue = new BlAddress();
					returnValue.AddressId = blAds.AddressId;
					if(returnValue.LoadById()){
						return returnValue;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Uses only StoreId, so the store need not be loaded first. The same holds for
		/// GetPhoneNumber.
		/// </summary>
		public string GetAreaName() {

			DlStore dlStore = new DlStore();
			dlStore.StoreId = StoreId;

			return dlStore.GetAreaName();
		}

		public string GetPhoneNumber() {

			DlStore dlStore = new DlStore();
			dlStore.StoreId = StoreId;

			return dlStore.GetPhoneNumber();
		}

		public bool LoadById(int nStoreId) {
			StoreId = nStoreId;
			return LoadById();
		}

		/// <summary>
		/// Looks the store up by its number instead of its id. IncludeDeleteds is passed through
		/// unchanged, and the success and failure handling is the same as in LoadById.
		/// </summary>
		public bool GetStoreByNumber(string StoreNumber, bool IncludeDeleteds) {
			bool returnValue = true;
			DlStore dlStore = new DlStore();

			if ( dlStore.GetStoreByNumber(StoreNumber, IncludeDeleteds) ) {
				nStoreId = dlStore.StoreId;
				sStoreNumber = dlStore.StoreNumber;
				sStoreName = dlStore.StoreName;
				sStoreEmailAddress = dlStore.StoreEmailAddress;
				sIsDeleted = dlStore.IsDeleted;
				isBlockedForShipment = dlStore.IsBlockedForShipment;
				returnValue = true;
			}
			else {
				nStoreId = -1;
				sStoreNumber = null;
				sStoreName = null;
				sStoreEmailAddress = null;
				sIsDeleted = null;
				isBlockedForShipment = false;
				returnValue = false;
			}
			dlStore.Dispose();
			return returnValue;
		}

		/// <summary>
		/// The parameterless list overloads pass true, so deleted stores are included unless the
		/// caller asks otherwise.
		/// </summary>
		public static DataSet GetFilialen() {
			return GetFilialen(true);
		}

		public static DataSet GetFilialen(bool IncludeDeleteds) {
			DlStore dlStore = new DlStore();
			return dlStore.GetFilialenDS(IncludeDeleteds);
		}

		/// <summary>
		/// An instance method, but it reads no fields and returns the same DataSet as the static
		/// GetFilialen.
		/// </summary>
		public DataSet GetBrowseFilialen() {
			return GetBrowseFilialen(true);
		}

		public DataSet GetBrowseFilialen(bool IncludeDeleteds) {
			DlStore dlStore = new DlStore();
			return dlStore.GetFilialenDS(IncludeDeleteds);
		}

		/// <summary>
		/// Haal lijst van winkels op in een stringarray
		/// </summary>
		/// <returns>string[]</returns>
		public static string[] GetFilialenEx() {
			return GetFilialenEx(true);
		}

		/// <summary>
		/// Haal lijst van winkels op  in een stringarray
		/// </summary>
		/// <param name="IncludeDeleteds">Als "true" dan worden ook verwijderde winkels meegenomen</param>
		/// <returns>string[]</returns>
		public static string[] GetFilialenEx(bool IncludeDeleteds) {
			// The array is sized to the row count and filled in row order. A DBNull StoreNumber
			// would make the string cast throw.
			int i;
			string[] returnValue;
			int nCnt = 0;
			DlStore dlStore = new DlStore();
			DataSet dsFil = dlStore.GetFilialenDS(IncludeDeleteds);
			i = dsFil.Tables[0].Rows.Count;
			returnValue = new string[i];

			foreach (DataRow dr in dsFil.Tables[0].Rows) {
				returnValue[nCnt] = (string)dr["StoreNumber"];
				nCnt++;
			}

			return returnValue;
		}

		public static int GetCurrentStoreId() {
			DlStore dlStore = new DlStore();
			return dlStore.GetCurrentStoreId();
		}

		#endregion // Methods

	}
}
