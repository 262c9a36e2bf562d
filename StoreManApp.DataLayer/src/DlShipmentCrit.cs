/*
 * Holds shipment search criteria with defaults set in the constructor: a status group code, "*" in
 * the four text filters, EmployeeId -1, a fixed early FromDate, and ToDate set to today at
 * midnight.
 */
namespace StoreManApp.DataLayer
{
    using System;

    /// <summary>
    ///		Summary description for DlShipmentCrit.
    /// </summary>
    public class DlShipmentCrit
    {
        public bool NietTonen;
		/// <summary>
		/// Not set by the constructor, so it starts at 0.
		/// </summary>
		public int ShipmentId;
		public string InternalNr;
		public string StatusGroupCode;
		public string StatusSystemCode;
		public DateTime FromDate;
		public DateTime ToDate;
		public int EmployeeId;
		public string ExternalOrderNr;
        public string TargetStoreCode;
        public string ReceivingStoreCode;

        public DlShipmentCrit()
        {
            NietTonen = false;
            StatusGroupCode = "SelectIntShipment";
            StatusSystemCode = null;
            FromDate = new DateTime(2000, 1, 1);
            ToDate = DateTime.Today;
            InternalNr = "*";
            ExternalOrderNr = "*";
            EmployeeId = -1;
            TargetStoreCode = "*";
            ReceivingStoreCode = "*";
        }
    }
}
