/*
 * Holds what a transfer-request status screen needs to be restored: the selected id, the form to
 * return to and the search criteria, plus the window location, size and test flag it inherits.
 */
using StoreManApp.BusinessLayer;
using System.Drawing;

namespace StoreManApp.PresentationLayer.Forms
{
	public class StatusTransferReqMain : TransferReqStatusRecovery
	{ 
		private int					selectedId;
		private string              returnForm;
		private BlTransferReqCrit   screenCrits;
        
		/// <summary>
		/// Starts with zero location and size, null criteria and return form, and the test flag
		/// off.
		/// </summary>
		public StatusTransferReqMain()
		{
			windowLocation          = new Point(0,0);
			windowSize			    = new Size(0,0);
			screenCrits				= null;
			returnForm				= null;
			testVersie				= false;
		}

		public BlTransferReqCrit  ScreenCrits
		{
			get{ return screenCrits; }
			set{ screenCrits = value; }
		}

		public int SelectedId
		{
			get{ return selectedId; }
			set{ selectedId = value; }
		}

		public string ReturnForm
		{
			get{ return returnForm; }
			set{ returnForm = value; }
		}
	}

}
