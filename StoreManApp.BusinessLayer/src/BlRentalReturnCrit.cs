using System;
using StoreManApp.DataLayer;
using LORROLIO.Support.DataLayer;

namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// Business layer object to RentalReturn to search
	/// </summary>
	public class BlRentalReturnCrit : DlRentalReturnCrit
	{
		/// <summary>
		/// Initialize Bl-Object
		/// </summary>
		/// <revision> 05-Jan-2005 24:00:00 Created</revision>
		public BlRentalReturnCrit(): base()
		{
		}
	}
}
