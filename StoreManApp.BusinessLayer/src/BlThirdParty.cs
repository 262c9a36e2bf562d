/*
 * Loads one third party by id or by code through a DlThirdParty and lists third-party codes. Both
 * loads pass through Take, so after a miss every field is reset to -1 or null. That is the same
 * state the constructor sets up with Clear.
 */
using System.Data;

using StoreManApp.DataLayer;
using LORROLIO.Support.BusinessLayer;

namespace StoreManApp.BusinessLayer {
	/// <summary>
	/// Third parties (suppliers), wrapper of DlThirdParty.
	/// </summary>
	public class BlThirdParty : BusinessObjectBase {
		public BlThirdParty() {
			Clear();
		}

		#region Properties
		private int nThirdPartyId;
		public int ThirdPartyId { get { return nThirdPartyId; } set { nThirdPartyId = value; } }

		private int nThirdPartyTypeId;
		public int ThirdPartyTypeId { get { return nThirdPartyTypeId; } set { nThirdPartyTypeId = value; } }

		private string sE_mailAddress;
		public string E_mailAddress { get { return sE_mailAddress; } set { sE_mailAddress = value; } }

		private string sThirdPartyCode;
		public string ThirdPartyCode { get { return sThirdPartyCode; } set { sThirdPartyCode = value; } }

		private string sThirdPartyName;
		public string ThirdPartyName { get { return sThirdPartyName; } set { sThirdPartyName = value; } }

		private string sIsDeleted;
		public string IsDeleted { get { return sIsDeleted; } set { sIsDeleted = value; } }
		#endregion

		#region Methods
		/// <summary>
		/// The new modifier hides an inherited LoadById of the same signature, so a call made
		/// through a BusinessObjectBase reference does not reach this method.
		/// </summary>
		public new bool LoadById() {
			DlThirdParty dlThirdParty = new DlThirdParty();
			dlThirdParty.ThirdPartyId = nThirdPartyId;
			bool returnValue = dlThirdParty.LoadById();
			Take(dlThirdParty, returnValue);
			dlThirdParty.Dispose();
			return returnValue;
		}

		public bool LoadById(int nThirdPartyId) {
			ThirdPartyId = nThirdPartyId;
			return LoadById();
		}

		/// <summary>
		/// The code is passed to the data object directly, so ThirdPartyId does not need to be set
		/// first; it is filled from the found row.
		/// </summary>
		public bool LoadByCode(string ThirdPartyCode, bool IncludeDeleteds) {
			DlThirdParty dlThirdParty = new DlThirdParty();
			bool returnValue = dlThirdParty.LoadByCode(ThirdPartyCode, IncludeDeleteds);
			Take(dlThirdParty, returnValue);
			dlThirdParty.Dispose();
			return returnValue;
		}

		public DataSet GetThirdPartyCodes(bool IncludeDeleteds) {
			DlThirdParty dlThirdParty = new DlThirdParty();
			return dlThirdParty.GetThirdPartyCodes(IncludeDeleteds);
		}

		private void Take(DlThirdParty dlThirdParty, bool found) {
			// On a miss the fields are cleared instead of copied, so a failed LoadByCode leaves
			// ThirdPartyId at -1 even if an id was set before.
			if (!found) {
				Clear();
				return;
			}
			nThirdPartyId = dlThirdParty.ThirdPartyId;
			nThirdPartyTypeId = dlThirdParty.ThirdPartyTypeId;
			sE_mailAddress = dlThirdParty.E_mailAddress;
			sThirdPartyCode = dlThirdParty.ThirdPartyCode;
			sThirdPartyName = dlThirdParty.ThirdPartyName;
			sIsDeleted = dlThirdParty.IsDeleted;
		}

		private void Clear() {
			nThirdPartyId = -1;
			nThirdPartyTypeId = -1;
			sE_mailAddress = null;
			sThirdPartyCode = null;
			sThirdPartyName = null;
			sIsDeleted = null;
		}
		#endregion
	}
}
