using System.Drawing;
using System.Windows.Forms;

namespace StoreManApp.PresentationLayer.Forms
{
	public abstract class RentalReturnStatusRecovery
	{
		/// <summary>Protected member for storing window location</summary>
		protected Point windowLocation;
		/// <summary>Protected member for storing window size</summary>
		protected Size  windowSize;
		/// <summary>Testflag om versienamen te tonen</summary>
		protected bool testVersie;

		/// <summary>Accessor voor het window's positie op het scherm (van de linker bovenhoek)</summary>
		public Point WindowLocation
		{
			get 
			{ 
				return windowLocation;
			}
			set 
			{ 
				windowLocation = value;
			}
		}

		/// <summary>Accessor voor de afmetingen van het window</summary>
		public Size WindowSize
		{
			get 
			{ 
				return windowSize;
			}
			set
			{
				windowSize = value;
			}
		}

		/// <summary>Accessor voor de testvlag</summary>
		public bool TestVersie
		{
			get
			{
				return testVersie;
			}
			set
			{
				testVersie = value;
			}
		}
	}

	public class StatusRentalReturnMain : RentalReturnStatusRecovery
	{
        private int selectedId;
        private string returnForm;
        private StoreManApp.BusinessLayer.BlRentalReturnCrit screenCrits;
  
 		/// <summary>A simple constructor that resets the stored screen state</summary>
		public StatusRentalReturnMain()
		{
			windowLocation = new Point(0,0);
			windowSize = new Size(0,0);
            screenCrits = null;
            returnForm = null;
            testVersie = false;
		}

        /// <summary>
        /// zaak dat de criteria van het scherm bewaard
        /// </summary>
        public StoreManApp.BusinessLayer.BlRentalReturnCrit ScreenCrits
        {
            get
            {
                return screenCrits;
            }
            set
            {
                screenCrits = value;
            }
        }
        public int SelectedId
        {
            get
            {
                return selectedId;
            }
            set
            {
                selectedId = value;
            }
        }
        public string ReturnForm
        {
            get
            {
                return returnForm;
            }
            set
            {
                returnForm = value;
            }
        }
	}
}
