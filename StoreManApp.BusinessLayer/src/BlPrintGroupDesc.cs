using LORROLIO.Support.BusinessLayer;
using StoreManApp.DataLayer;

namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// Summary description for BlPrintGroupDesc.
	/// </summary>
	public class BlPrintGroupDesc: BusinessObjectBase
	{
		// Properties:
		private int		nPrintGroupId;
		private int		nLanguageId;
		private string	sPrintGroupDesc;
		private string	sIsDeleted;
		public BlPrintGroupDesc()
		{
			// consructor
			this.nPrintGroupId = -1;
			this.nLanguageId = -1;
			this.sPrintGroupDesc  = null;
			this.sIsDeleted  = null;
		}
		
		// implementation of properties
		public int PrintGroupId
		{ get { return this.nPrintGroupId; }
			set { this.nPrintGroupId = value; } }
		public int LanguageId
		{ get { return this.nLanguageId; }
			set { this.nLanguageId = value; } }
		public string PrintGroupDesc
		{ get { return this.sPrintGroupDesc; }
			set { this.sPrintGroupDesc = value; } } 
		public override string ToString()
		{
			return this.sPrintGroupDesc;
		}
		public string IsDeleted
		{ get { return this.sIsDeleted; }
			set { this.sIsDeleted = value; } }

		public bool LoadById()
		{
			bool success = true; // initialize

			// fill base layer object with criteria:
			DlPrintGroupDesc dlPrintGroupDesc = new DlPrintGroupDesc();
			dlPrintGroupDesc.PrintGroupId = this.nPrintGroupId;
			dlPrintGroupDesc.LanguageId = this.nLanguageId;

			if (dlPrintGroupDesc.LoadById())
			{
				// populate the business object:
				this.nPrintGroupId = dlPrintGroupDesc.PrintGroupId;
				this.nLanguageId = dlPrintGroupDesc.LanguageId;
				this.sPrintGroupDesc = dlPrintGroupDesc.PrintGroupDesc;
				this.sIsDeleted = dlPrintGroupDesc.IsDeleted;
				success = true;
			}
			else
			{
				// reset the business object
				this.nPrintGroupId = -1;
				this.nLanguageId = -1;
				this.sPrintGroupDesc = null;
				this.sIsDeleted  = null;
				success = false;
			}
			dlPrintGroupDesc.Dispose();
			return success;
		}

		public bool LoadById(int nPrintGroupId, int nLanguageId)
		{
			// fill base layer object with criteria:
			this.PrintGroupId = nPrintGroupId;
			this.LanguageId = nLanguageId;
			return this.LoadById();
		}

		public void InsertUpdateAllLanguages()
		{
			// insert the translation for this PrintGroup without selecting the language form UI
			// used for optimzation (the form must be aware which languages are supported by the UI)
			DlPrintGroupDesc dl = new DlPrintGroupDesc();
			dl.PrintGroupId = this.PrintGroupId;
			dl.PrintGroupDesc = this.PrintGroupDesc;
			dl.InsertUpdateAllLanguages();
		}

		public void InsertUpdatePrintGroupDesc(
			int nLanguageId)
		{
			DlPrintGroupDesc dlPrintGroupDesc = new DlPrintGroupDesc();

			// set parameters
			dlPrintGroupDesc.PrintGroupId = this.PrintGroupId;
			dlPrintGroupDesc.LanguageId = nLanguageId;
			dlPrintGroupDesc.PrintGroupDesc = this.PrintGroupDesc;

			dlPrintGroupDesc.InsertUpdatePrintGroupDesc();
		}
	}
}
