using StoreManApp.DataLayer;

namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// Summary description for BlReceiptCrit.
	/// </summary>
	public class BlReceiptCrit : DlReceiptCrit
	{
		public BlReceiptCrit() {
		}
	}
}
