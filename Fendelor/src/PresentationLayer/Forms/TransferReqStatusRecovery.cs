namespace StoreManApp.PresentationLayer.Forms
{
	using StoreMan;
	using StoreManApp.BusinessLayer;
    using System.Drawing;

	/// <summary>
	/// Base class for transfer request status screen recovery.
	/// </summary>
	public abstract class TransferReqStatusRecovery
	{
		// PROTECTED BASE CLASS MEMBERS
		protected Point windowLocation;		// Last window location and size (recovery)
		protected Size windowSize;			// Last window location and size (recovery)
		protected bool testVersie;			// Aangeven dat LORROLIOManager in test modus draaid.

		public Point WindowLocation {
			get { return windowLocation; }
			set { windowLocation = value; }
		}

		public Size WindowSize {
			get { return windowSize; }
			set { windowSize = value; }
		}

		public bool TestVersie
		{
			get { return testVersie; }
			set { testVersie = value; }
		}


		protected TransferReqStatusRecovery()
		{
		}
	} // end abstract class TransferReqStatusRecovery
}
