/*
 * Holds one business-option description row, keyed by option id plus language id, and fills itself
 * from the data-layer DlBusOptionDescr object. A caller sets BusOptionId and LanguageId, or passes
 * them to the two-argument LoadById, then reads the loaded values from the properties. Ids of -1
 * and null strings mark fields that are not loaded.
 */
using LORROLIO.Support.BusinessLayer;
using StoreManApp.DataLayer;

namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// Summary description for BlBusOptionDescr.
	/// </summary>
	public class BlBusOptionDescr: BusinessObjectBase
	{
		// Properties:
		private int		nBusOptionId;
		private int		nLanguageId;
		private string	sBusOptionDescr;
		private int		nBusOptionDescId;
		private string	sIsDeleted;
		public BlBusOptionDescr()
		{
			// consructor
			this.nBusOptionId = -1;
			this.nLanguageId = -1;
			this.sBusOptionDescr  = null;
			this.nBusOptionDescId  = -1;
			this.sIsDeleted  = null;
		}
		
		// implementation of properties
		public int BusOptionId
		{ get { return this.nBusOptionId; }
			set { this.nBusOptionId = value; } }
		public int LanguageId
		{ get { return this.nLanguageId; }
			set { this.nLanguageId = value; } }
		public string BusOptionDescr
		{ get { return this.sBusOptionDescr; }
			set { this.sBusOptionDescr = value; } }
		public int BusOptionDescId
		{ get { return this.nBusOptionDescId; }
			set { this.nBusOptionDescId = value; } }
		public string IsDeleted
		{ get { return this.sIsDeleted; }
			set { this.sIsDeleted = value; } }

		/// <summary>
		/// Copies the two key fields into a new data-layer object, loads it and copies every column
		/// back. On a miss every field, the two keys included, goes back to -1 or null and false is
		/// returned, so a caller must set both keys again before retrying.
		/// </summary>
		public bool LoadById()
		{
			bool success = true; // initialize

			// fill base layer object with criteria:
			DlBusOptionDescr dlBusOptionDescr = new DlBusOptionDescr();
			dlBusOptionDescr.BusOptionId = this.nBusOptionId;
			dlBusOptionDescr.LanguageId = this.nLanguageId;

			if (dlBusOptionDescr.LoadById())
			{
				// populate the business object:
				this.nBusOptionId = dlBusOptionDescr.BusOptionId;
				this.nLanguageId = dlBusOptionDescr.LanguageId;
				this.sBusOptionDescr = dlBusOptionDescr.BusOptionDescr;
				this.nBusOptionDescId = dlBusOptionDescr.BusOptionDescId;
				this.sIsDeleted = dlBusOptionDescr.IsDeleted;
				success = true;
			}
			else
			{
				// reset the business object
				this.nBusOptionId = -1;
				this.nLanguageId = -1;
				this.sBusOptionDescr = null;
				this.nBusOptionDescId = -1;
				this.sIsDeleted  = null;
				success = false;
			}
			dlBusOptionDescr.Dispose();
			return success;
		}

		public bool LoadById(int nBusOptionId, int nLanguageId)
		{
			// fill base layer object with criteria:
			this.BusOptionId = nBusOptionId;
			this.LanguageId = nLanguageId;
			return this.LoadById();
		}
	}
}
