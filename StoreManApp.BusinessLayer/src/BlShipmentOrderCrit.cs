using StoreManApp.DataLayer;
using StoreManApp.BusinessLayer;

 namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// Summary description for BlShipmentOrderCrit.
	/// </summary>
	public class BlShipmentOrderCrit : DlShipmentOrderCrit
	{

		public BlShipmentOrderCrit()
		{
		}
	}
}
