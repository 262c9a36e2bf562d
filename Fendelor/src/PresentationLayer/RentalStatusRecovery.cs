/*
 * Abstract base that keeps a window's location, size and a test flag in protected fields, each
 * exposed through a plain read-write property.
 */
using System.Drawing;

namespace StoreManApp.PresentationLayer
{
	public abstract class RentalStatusRecovery
	{
		protected Point windowLocation;
		protected Size windowSize;
		protected bool testVersie;

		public Point WindowLocation
		{
			get {return windowLocation;} 
			set {windowLocation=value;}
		}

		public Size WindowSize
		{
			get {return windowSize;} 
			set {windowSize=value;}
		}

		public bool TestVersie
		{
			get {return testVersie;} 
			set {testVersie = value;}
		}

		protected RentalStatusRecovery()
		{
		}
	}
}
