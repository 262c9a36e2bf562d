/*
 * Business-layer name for the data-layer rental criteria, adding no members.
 */
using StoreManApp.DataLayer;

namespace StoreManApp.BusinessLayer
{
	public class BlRentalCrit : DlRentalCrit
	{
		public BlRentalCrit()
		{
			
		}
	}
}
