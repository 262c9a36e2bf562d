namespace StoreManApp.DataLayer
{
	/// <summary>
	/// XQueryMap ids of the label, label type and shipment order statements.
	/// </summary>
	public enum QueryManagerDefaultType : int
	{
		LabelGet								= 6201,
		GetLabelsDefinedAndUsed					= 6202,
		LabelTypeGet							= 6203,
		GetLabelTypes							= 6204,
		GetShipmentOrder						= 6205,
		CanShipmentOrderBeClosed				= 6206,
		CloseShipmentOrder						= 6207,
		CanUseE_ShipmentOrder					= 6208,
		CountShipmentOrder						= 6209,
		FIFOShipment							= 6210,
		GetIntShipmentOrder						= 6211,
		GetOpenShipmentOrderList				= 6212,
		GetShipmentOrderInfoByInternalOrder		= 6213,
		GetShipmentOrderOrderNrs				= 6214,
		GetShipmentOrderRowsByInternalOrder		= 6215
	}
}
