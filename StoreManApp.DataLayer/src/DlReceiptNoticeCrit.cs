/*
 * Holds the search filters for DlReceiptNotice's criteria queries, where -1, null and "*" mean no
 * filter.
 */
using System;

namespace StoreManApp.DataLayer
{
	/// <summary>
	/// Summary description for DlReceiptNoticeCrit.
	/// </summary>
	public class DlReceiptNoticeCrit
	{
		public int ReceiptNoticeId;
		public string StatusGroupCode;
		public string StatusSystemCode;
		public DateTime FromDate;
		public DateTime ToDate;
		public int ThirdPartyId;
		public int TargetStoreId;
		public int SourceStoreId;
		public string ExternalOrderNr;

		public DlReceiptNoticeCrit()
		{
			StatusGroupCode = null; StatusSystemCode = null; 
			// The dates are always sent, so these defaults apply unless overwritten.
			FromDate = new DateTime(2000, 1, 1); 
			ToDate = DateTime.Today; 
			ThirdPartyId = -1;
			SourceStoreId = -1;
			TargetStoreId = -1;

			ExternalOrderNr = "*";
		}
	}
}
