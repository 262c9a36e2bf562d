using System;
using System.Data.SqlClient;

namespace StoreManApp.DataLayer
{
	/// <summary>
	/// Data object class used when select intentories from the Database.
	/// </summary>
	public class DlInventorySelectionCriteria
	{
		#region Attributes

		/// <summary>
		/// From date.
		/// </summary>
		private DateTime	fromDate;
		/// <summary>
		/// Inventory number.
		/// </summary>
		private int			inventoryNumber;
		/// <summary>
		/// Status sys code
		/// </summary>
		private string		statusSystemCode;
		/// <summary>
		/// Status grup code.
		/// </summary>
		private string		statusGroupCode;
		#endregion Attributes
		
		#region PropertyMethods
		
		/// <summary>
		/// Get/Set method for the FromDate property
		/// </summary>
		public DateTime FromDate
		{
			get { return fromDate; }
			set { fromDate = value; }
		}
		/// <summary>
		/// Get/Set method for the InventoryNumber property
		/// </summary>
		public int InventoryNumber
		{
			get { return inventoryNumber; }
			set { inventoryNumber = value; }
		}
		
		/// <summary>
		/// Get/Set method for the StatusSystemCode property
		/// </summary>
		public string StatusSystemCode
		{
			get { return statusSystemCode; }
			set { statusSystemCode = value; }
		}
		
		/// <summary>
		/// Get/Set method for the StatusGroupCode property
		/// </summary>
		public string StatusGroupCode
		{
			get { return statusGroupCode; }
			set { statusGroupCode = value; }
		}
		#endregion PropertyMethods

		/// <summary>
		/// Constructor
		/// </summary>
		public DlInventorySelectionCriteria()
		{
			// dont search for Inventory number as default.
			inventoryNumber		= -1;
			statusSystemCode	= string.Empty;
			// default statusGroup search
			statusGroupCode		="SelectInventory";
			// default from date from which we search is current date
			this.fromDate		=System.DateTime.Now;
		}
	}
}
