/*
 * Holds rental selection criteria as public fields. The constructor sets the defaults, including
 * status group "SelectRental", no employee (-1), and a date range ending on the day the object is
 * built.
 */
using System;
using System.Windows.Forms;

namespace StoreManApp.DataLayer
{
	/// <summary>
	/// Selection criteria for rentals.
	/// </summary>
	public class DlRentalCrit
	{
		public DlRentalCrit()
		{
			this.NietTonen = false;
			this.GeenStatusSelCrits = false;
			this.StatusGroupCode = "SelectRental";
			this.StatusSystemCode = null;
			this.FromDate = new System.DateTime (2000,1,1,0,0,0,0);
			this.ToDate = System.DateTime.Today;
			this.selClient= new StoreManApp.DataLayer.DlSelClient();
			this.EmployeeId = -1;
		}
		//Fields
		public bool NietTonen;
		public bool GeenStatusSelCrits;
		/// <summary>
		/// Not set by the constructor, so it starts at 0.
		/// </summary>
		public int RentalId;

		public DlSelClient selClient;
		public string StatusGroupCode;
			
		public string StatusSystemCode;
		public System.DateTime FromDate;
		public System.DateTime  ToDate;
	
		public int EmployeeId;
		
	}
}//StoreManApp.DataLayer
