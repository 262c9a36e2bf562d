/*
 * Carries the filter values for a transfer request search as public fields. The constructor sets a
 * status group code, an empty client selection, no employee (-1) and a date range that ends today.
 */
using System;

namespace StoreManApp.DataLayer
{
	/// <summary>
	/// Summary description for DlTransferReqCrit.
	/// </summary>
	public class DlTransferReqCrit
    {
        public bool NietTonen = false;
		public int TransferRequestId;
		public DlSelClient selClient;
		public string StatusGroupCode;
		public string StatusSystemCode;
		public DateTime FromDate;
		public DateTime ToDate;
		public int EmployeeId;

		public DlTransferReqCrit()
		{
            StatusGroupCode = "SelectTransferRequest";
            StatusSystemCode = null;
            FromDate = new DateTime(2000, 1, 1, 0, 0, 0, 0);
            ToDate = DateTime.Today;
            selClient = new DlSelClient();
            EmployeeId = -1;
		}
	}
}
