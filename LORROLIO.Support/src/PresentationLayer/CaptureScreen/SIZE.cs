using System.Security.Permissions;
using System.Runtime.InteropServices;


namespace LORROLIO.Support.PresentationLayer.CaptureScreen
{
	/// <summary>
	/// Collection of standard structures for screen capturing.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct SIZE
	{
		/// <summary>
		/// Width of the rectangle
		/// </summary>
		public int cx;

		/// <summary>
		/// Height of the rectangle
		/// </summary>
		public int cy;
	}
}
