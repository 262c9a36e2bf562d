/*
 * Keeps state for a shipment status screen in plain fields behind get/set properties. An abstract
 * base holds window position, window size and a test flag, and a derived class adds a selected id,
 * a return form name and a criteria object. No logic runs on these values: each property returns
 * exactly what was last set.
 */
using System.Drawing;
using System.Windows.Forms;
using StoreManApp.DataLayer;
using StoreManApp.BusinessLayer;
using CrystalDecisions.CrystalReports.Engine;
using System.Drawing.Printing;
using CrystalDecisions.Shared;

namespace StoreManApp.PresentationLayer.Forms
{		
		/// <summary>
		/// Abstract, so these window fields are only reached through a derived class such as
		/// StatusShipmentMain.
		/// </summary>
		public abstract class ShipmentStatusRecovery 
		{
			#region protected members

			#region members

			protected System.Drawing.Point windowLocation;
			protected System.Drawing.Size  windowSize;

			/// <summary>
			/// Stored and returned as set; nothing shown here reads it.
			/// </summary>
			protected bool testVersie;
			#endregion

			#endregion

			#region public members

			#region accessors

			public System.Drawing.Point WindowLocation
			{
				get { return windowLocation; }
				set { windowLocation = value; }
			}

			public System.Drawing.Size WindowSize
			{
				get { return windowSize; }
				set { windowSize = value; }
			}
			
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

			#endregion

			#endregion
		}

		/// <summary>
		/// Summary description for StatusShipmentMain.
		/// </summary>
		public class StatusShipmentMain : ShipmentStatusRecovery
		{
			#region private members
			private int selectedId;
			private string returnForm;

			private BlShipmentCrit screenCrits;
			#endregion

			#region Constructors (1) 

			/// <summary>
			/// Starts with a zero point and size, no criteria, no return form and testVersie false;
			/// selectedId is not assigned here, so it keeps the int default of 0.
			/// </summary>
			public StatusShipmentMain()
			{		
				windowLocation = new System.Drawing.Point(0, 0);
				windowSize = new System.Drawing.Size(0, 0);

				screenCrits = null;
				returnForm = null;

				testVersie = false;	

			}

			#endregion Constructors

			#region Accessors (3) 

			/// <summary>
			/// Returns the same reference that was assigned; null until a caller sets it.
			/// </summary>
			public BlShipmentCrit ScreenCrits 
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

			/// <summary>
			/// Null until a caller sets it.
			/// </summary>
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

		#endregion Accessors

	}

}
