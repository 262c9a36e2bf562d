/*
 * Screen state that adds a selected id, a return form name and BlRentalCrit criteria to the
 * inherited window fields; the constructor zeroes location and size, nulls criteria and form and
 * clears the test flag.
 */
using System.Drawing;
using StoreManApp.BusinessLayer;

namespace StoreManApp.PresentationLayer
{
	public class StatusRentalMain : RentalStatusRecovery
	{
        /// <summary>
        /// Not set in the constructor, so it starts at the C# default of 0.
        /// </summary>
        private int selectedId;
        private string returnForm;
		private BlRentalCrit screenCrits;

		public StatusRentalMain()
		{
			windowLocation		= new Point(0,0);
			windowSize			= new Size(0,0);
			screenCrits			= null;
			returnForm			= null;
			testVersie			= false;
		}

		public BlRentalCrit ScreenCrits
		{
			get {return screenCrits;} 
			set {screenCrits=value;}
		}

        public int SelectedId
		{
			get {return selectedId;} 
			set {selectedId=value;}
		}

		public string ReturnForm
		{
			get {return returnForm;} 
			set {returnForm = value;}
		}
	}
}
