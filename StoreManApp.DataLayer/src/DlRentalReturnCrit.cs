/*
 * Holds the filters for rental return searches, with defaults of group SelectRentalReturn, dates
 * from 1 Jan 2000 through today, EmployeeId -1, no status code and a new DlSelClient.
 */
using System;

namespace StoreManApp.DataLayer
{
	public class DlRentalReturnCrit
	{
		public bool NietTonen;
		public bool GeenStatusSelCrits;
		/// <summary>
		/// Not set by the constructor, so it starts at 0.
		/// </summary>
		public int RentalReturnId;
		public DlSelClient selClient;
		public string StatusGroupCode;
		public string StatusSystemCode;
		public DateTime FromDate;
		public DateTime ToDate;
		public int EmployeeId;

		/// <summary>
		/// Constructor
		/// </summary>
		public DlRentalReturnCrit()
		{
			NietTonen			= false;
			GeenStatusSelCrits	= false;
			StatusGroupCode		= "SelectRentalReturn";
			StatusSystemCode	= null;
			FromDate			= new DateTime(2000,1,1,0,0,0,0);
			ToDate				= DateTime.Today;
			selClient			= new DlSelClient();
			EmployeeId			= -1;
		}
	}
}
