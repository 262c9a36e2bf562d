namespace StoreManApp.DataLayer
{
	/// <summary>
	/// XQueryMap ids of the receipt notice statements (DlReceiptNotice); each name carries its id.
	/// </summary>
	public class Queries
	{
		public enum QueryId : int
		{
			Q1098_GetInternOrder			= 1098,
			Q1203_ReceiptNoticeCanBeClosed	= 1203,
			Q1204_CloseReceiptNotice		= 1204,
			Q1205_CancelReceipt				= 1205,
			Q1206_CompleteReceipt			= 1206,
			Q1223_CanUseEOrder				= 1223,
			Q1224_GetIOInfo					= 1224,
			Q1225_GetIOInfo					= 1225,
			Q1229_FIFOReceipt				= 1229,
			Q1299_ReceiptNotices			= 1299,
			Q1300_ReceiptNoticeNrs			= 1300,
			Q1302A_ExistReceiptNotices		= 1302,
			Q1303_ReceiptNoticesE			= 1303,
			Q1304_ReceiptNoticesEOrderNr	= 1304
		}
	}
}
