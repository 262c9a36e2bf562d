/*
 * Holds what an inventory screen needs to restore its state: selection criteria, a selected row
 * value and a form status, on top of the window position, size and name kept by StatusRecovery.
 * The constructor zeroes position and size and starts with no criteria.
 */
namespace StoreManApp.PresentationLayer.Forms
{
	using System.Drawing;
	using System.Windows.Forms;
	using LORROLIO.Support.Tools;
	using BusinessLayer;
	using CrystalDecisions.CrystalReports.Engine;
	using CrystalDecisions.Shared;
	using Xceed.Grid;


	#region StatusInventoryMain
	/// <summary>
	/// Summary description for StatusInventoryMain.
	/// </summary>
	public class StatusInventoryMain : StatusRecovery
	{
   		private int selectedRow;
		private BlInventorySelectionCriteria screenCrits;
		private formInventoryDetails.FormStatuses status;

        public StatusInventoryMain() : base()
		{
			// Onthouden van het formaat van het scherm
			windowLocation		= new Point(0, 0);
			windowSize			= new Size(0, 0);
			screenCrits			= null;
			// GetType gives the full runtime type name, so a subclass gets its own name.
			windowName			= this.GetType().ToString();
		}

		public BlInventorySelectionCriteria ScreenCrits
		{
			get{ return screenCrits;}
			set{ screenCrits = value;}
		}

		public int SelectedValue
		{
			get { return selectedRow;}
			set { selectedRow = value;}
		}
		
		public formInventoryDetails.FormStatuses Status
		{
			get {return status;}
			set {status = value;}
		}
	}
	#endregion
}
