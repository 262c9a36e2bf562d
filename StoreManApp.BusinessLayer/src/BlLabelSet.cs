/*
 * Holds one label set (id, code, description and deletion flag) and loads it by id through the
 * data-layer DlLabelSet object. An id of -1 and null strings mean not loaded. LoadById(int) only
 * sets LabelSetId and then calls the parameterless LoadById.
 */
using LORROLIO.Support.BusinessLayer;
using StoreManApp.DataLayer;

namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// Summary description for BlLabelSet.
	/// </summary>
	public class BlLabelSet: BusinessObjectBase
	{
		// Properties:
		private int		nLabelSetId;
		private string	sLabelSetCode;
		private string	sLabelSetDesc;
		private string	sIsDeleted;
		public BlLabelSet()
		{
			// consructor
			this.nLabelSetId = -1;
			this.sLabelSetCode = null;
			this.sLabelSetDesc  = null;
			this.sIsDeleted  = null;
		}
		
		// implementation of properties
		public int LabelSetId
		{ get { return this.nLabelSetId; }
			set { this.nLabelSetId = value; } }
		public string LabelSetCode
		{ get { return this.sLabelSetCode; }
			set { this.sLabelSetCode = value; } }
		public string LabelSetDesc
		{ get { return this.sLabelSetDesc; }
			set { this.sLabelSetDesc = value; } }
		public string IsDeleted
		{ get { return this.sIsDeleted; }
			set { this.sIsDeleted = value; } }

		/// <summary>
		/// Loads by the current LabelSetId. On success every field is overwritten from the data
		/// layer. On failure every field, the id included, is reset to -1 or null and false is
		/// returned, so the id must be set again before a retry.
		/// </summary>
		public bool LoadById()
		{
			bool success = true; // initialize

			// fill base layer object with criteria:
			DlLabelSet dlLabelSet = new DlLabelSet();
			dlLabelSet.LabelSetId = this.nLabelSetId;

			if (dlLabelSet.LoadById())
			{
				// populate the business object:
				this.nLabelSetId = dlLabelSet.LabelSetId;
				this.sLabelSetCode = dlLabelSet.LabelSetCode;
				this.sLabelSetDesc = dlLabelSet.LabelSetDesc;
				this.sIsDeleted = dlLabelSet.IsDeleted;
				success = true;
			}
			else
			{
				// reset the business object
				this.nLabelSetId = -1;
				this.sLabelSetCode = null;
				this.sLabelSetDesc = null;
				this.sIsDeleted  = null;
				success = false;
			}
			dlLabelSet.Dispose();
			return success;
		}

		public bool LoadById(int nLabelSetId)
		{
			// fill base layer object with criteria:
			this.LabelSetId = nLabelSetId;
			return this.LoadById();
		}
	}
}
