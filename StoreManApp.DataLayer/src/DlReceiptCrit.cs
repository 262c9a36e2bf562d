using System;

namespace StoreManApp.DataLayer
{
	/// <summary>
	/// DlReceiptCrit contains the selection criterea for a receipt.
	/// These criterea are used to get a list of receipts
	/// </summary>

	public class DlReceiptCrit
	{
		/// <summary>
		/// Default contstructor
		/// </summary>
		
		public DlReceiptCrit()
		{
            NietTonen = false;
			StatusGroupCode = null;
			StatusSystemCode = null;
			FromDate = new DateTime(2000, 1, 1, 0, 0, 0, 0);
			ToDate = DateTime.Today;
            ThirdPartyId = -1;
			SourceStoreCode = "*";
			InternalNr     = "*";
			PackingListNr  = "*";
			ExternalOrderNr  = "*";
			ExternalPackingNr = "*";
            EmployeeId = -1;
            TargetStoreCode = "*";
        }

		/// <summary>
		/// Does the query need to avoid reading Dirty data ?.
		/// Please note that a receipt is not totally stable.
		/// While a receipt is being processed, the wrong quanties may
		/// be read.
		/// </summary>
		
		public bool NietTonen;

		/// <summary>
        /// Receipt ID
		/// </summary>
        public int ReceiptId;

		/// <summary>
        /// the internal  nr used within StoreMan
		/// </summary>
        public string InternalNr;

		/// <summary>
        /// The Storeman Group status code

		/// This is one of
		/// ../Actions.md#_American:_ActionPending_ "ActionPending"

		/// ../Actions.md#_Planned:_ActionPlanned_ "ActionPlanned"

		/// ../Actions.md#_Progressing:_ActionProgressing_ "ActionProgressing"

		/// ../Actions.md#_Suspended:_ActionSuspended_ "ActionSuspended"

		/// ../Actions.md#_Completed:_ActionCompleted_ "ActionCompleted"

		/// ../Actions.md#_Closed:_ActionClosed_ "ActionClosed"

		/// This is a selection criterium for a receipt, specifying that only
		/// actions having a specific status code should be retrieved.
		/// No value or a null value means all actiongroups are selected.
		/// </summary>
		
		public System.String StatusGroupCode;

		/// <summary>
        /// The StoreMand internal  status code

        /// This is a selection criteria for a receipt, specifying that only
		/// receipts having a specific status code should be retrieved.
		/// No value or a null value means all actions are selected.
		/// </summary>
		
		public System.String StatusSystemCode;

		/// <summary>
        /// This is a selection criterium for a receipt, specifying that only
 		/// receipts after a specific date/time should be retrieved.
		/// If no value is specified for FromDate, the date/time value will be
		/// set to January first 2000, 0:00:00:00.
		/// </summary>
		
		public DateTime FromDate;

		/// <summary>
        /// Tis is a selection criterium for a receipt, specifying that only
		/// receipts before a specific date/time should be retrieved.
		/// If no value is specified for ToDate, the date/time value will be
		/// set to today.
		/// </summary> 
		
		public DateTime ToDate;

		/// <summary>
        /// ID of the employee who started the receipt.
		/// </summary>
        public int EmployeeId;

		/// <summary>
        /// Workstorage list number
		/// </summary>
        public string PackingListNr;

        /// <summary>
        /// The order Number of the third party.
        /// </summary>
        public string ExternalOrderNr;

        /// <summary>
        /// The packing list number of the third party.
        /// </summary>
        public string ExternalPackingNr;

        /// <summary>
        /// The id of the third party
        /// </summary>
        public int ThirdPartyId;

        /// <summary>
        /// The store to transfer to
        /// </summary>
        public string TargetStoreCode;

        /// <summary>
        /// The store where the goods come from.
        /// This is for documents which are sent from a third party.
        /// so it is the code of a third party store.
        /// </summary>
        public string SourceStoreCode;
	}

}
