using StoreManApp.DataLayer;
using StoreManApp.BusinessLayer;

 namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// Summary description for BlShipmentCrit.
	/// </summary>
	public class BlShipmentCrit : DlShipmentCrit
	{

		public BlShipmentCrit()
		{
		}

	}
}
