/*
 * Mutable state for one cell of an order/receipt matrix. BlReceipt.MatrixUpdate reads a cell's
 * ordered, received and corrected tags and writes the new row ids back into them.
 */
namespace StoreManApp.BusinessLayer
{
	public class MatrixCellTag
	{
		public enum AmountTypes
			{
				AmtOrdered, AmtReceived, AmtCorrected, NoAmountOrdered, NoAmountReceived, NoAmountCorrected, AmtOrderedIcon, AmtReceivedIcon, AmtCorrectedIcon, AmtOrderedTotal, AmtReceivedTotal, AmtCorrectedTotal, DisplayOnly, DisplayOnlyVrdOntv, DisplayOnlyCorrectie
			};

		public string DisplayString;
		public int SkuId;
		public int UnknownSkuId;
		public string TabValue;
		public string HorizontalValue;
		public int Amount;
		public AmountTypes AmountType;
		public int SkuSerialId;
		public bool IsTotalOK;
		/// <summary>
		/// -1 means no receipt row is stored yet for this cell.
		/// </summary>
		public int ReceiptRowId;
		public bool IsDirty;
		public string CharTypeStr;	
		public string CharValueStr;	
		public bool ForceReadOnly;
		public bool AlleVrd;

		public MatrixCellTag()
		{
		}
	}
}
