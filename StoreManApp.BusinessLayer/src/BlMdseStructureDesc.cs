/*
 * Holds one merchandise structure description row, keyed by a merchandise id and a language id
 * together, and fills it from DlMdseStructureDesc. Callers set both keys, or pass them to the
 * two-argument LoadById, and then read the description and the deletion flag.
 */
using LORROLIO.Support.BusinessLayer;
using StoreManApp.DataLayer;

namespace StoreManApp.BusinessLayer { 
	public class BlMdseStructureDesc : BusinessObjectBase {
		/// <summary>
		/// The values -1 and null mark the object as not loaded, and LoadById restores these same
		/// values when no row is found.
		/// </summary>
		public BlMdseStructureDesc() {
			nMdseId = -1;
			nLanguageId = -1;
			sMdseDesc = null;
			sIsDeleted = null;
		}

		#region Properties
		// MdseId
		private int nMdseId;
		public int MdseId {
			get {
				return nMdseId;
			}
			set {
				nMdseId = value;
			}
		}


		// LanguageId
		private int nLanguageId;
		public int LanguageId {
			get {
				return nLanguageId;
			}
			set {
				nLanguageId = value;
			}
		}


		// MdseDesc
		private string sMdseDesc;
		public string MdseDesc {
			get {
				return sMdseDesc;
			}
			set {
				sMdseDesc = value;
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
		/// Both keys go to the data layer. On success all four fields are copied back. On failure
		/// they are reset, so nothing from an earlier load is left.
		/// </summary>
		public new bool LoadById() {
			bool returnValue = true;
			DlMdseStructureDesc dlMdseStructureDesc = new DlMdseStructureDesc();
			dlMdseStructureDesc.MdseId = nMdseId;
			dlMdseStructureDesc.LanguageId = nLanguageId;
		
			if (dlMdseStructureDesc.LoadById()) {
				nMdseId = dlMdseStructureDesc.MdseId;
				nLanguageId = dlMdseStructureDesc.LanguageId;
				sMdseDesc = dlMdseStructureDesc.MdseDesc;
				sIsDeleted = dlMdseStructureDesc.IsDeleted;
				returnValue = true;
			}
			else {
				nMdseId = -1;
				nLanguageId = -1;
				sMdseDesc = null;
				sIsDeleted = null;
				returnValue = false;
			}
			dlMdseStructureDesc.Dispose();
			return (returnValue);
		}

		/// <summary>
		/// Sets both keys through the properties and delegates to the parameterless LoadById, so
		/// that method's return value and reset rules apply.
		/// </summary>
		public bool LoadById(int nMdseId, int nLanguageId) {
			MdseId = nMdseId;
			LanguageId = nLanguageId;
			return LoadById();
		}
		#endregion // Methods

	}
}
