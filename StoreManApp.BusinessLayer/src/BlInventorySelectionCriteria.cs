/*
 * Business-layer name for the data-layer inventory criteria, adding nothing.
 */
using StoreManApp.DataLayer;

namespace StoreManApp.BusinessLayer
{
	public class BlInventorySelectionCriteria : StoreManApp.DataLayer.DlInventorySelectionCriteria
	{
		public BlInventorySelectionCriteria()
		{
			
		}
	}
}
