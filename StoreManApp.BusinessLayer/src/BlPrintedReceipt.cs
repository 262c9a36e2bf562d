namespace StoreManApp.BusinessLayer {
	/// <summary>
	/// Class that contains the possible values for reports on receipts
	/// </summary>
	public class BlPrintedReceipt {
		public enum ReceiptType {
			Original,
			Copy			
		};

		public BlPrintedReceipt() {}
	}
}
