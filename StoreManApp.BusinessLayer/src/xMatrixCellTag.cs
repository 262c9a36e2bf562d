namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// It holds the data relevant for a WP_ReceiptsGridCell.
	/// </summary>
	public class xMatrixCellTag
	{
		public enum AmountTypes 
		{
			Ordered,						// Ordered amount loaded from database
			Shipped,						// Shipment amount loaded from database
			Corrected,						// Correction amount loaded from database
			NoAmountOrdered,				// Ordered amount entered when item is out
			NoAmountShipped,				// Shipped amount entered when item is out
			NoAmountCorrected,				// Corrected amount entered when item is out
			OrderedIcon,					// Has ordered > shipped
			ShippedIcon,					// Has shipped > ordered
			CorrectedIcon,					// Is correction for this item
			OrderedTotal,					// The total order amount for the current ITEM.
			ShippedTotal,					// The total shipped amount for the current ITEM.
			CorrectedTotal,					// The total corrected amount for the current ITEM.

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
		public int ShipmentRowId;
		public bool IsDirty;	// When doing an update only the rows that are dirty will
								// be updated to the database.
		public string CharTypeStr;
		public string CharValueStr;
	}	
}
