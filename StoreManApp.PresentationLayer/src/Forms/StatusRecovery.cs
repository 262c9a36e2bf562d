/*
 * Abstract holder for a window's saved position, size and name; position and size can be set from
 * outside, while the name is read-only and set by subclasses through the protected field.
 */
using System.Drawing;
#region CRM
#endregion
namespace StoreManApp.PresentationLayer.Forms
{
	#region StatusRecovery
	/// <summary>
	/// Summary description for StatusRecovery.
	/// </summary>
	public abstract class StatusRecovery
	{
		protected Point windowLocation;
		protected Size windowSize;
		protected string windowName;
		public Point WindowLocation
		{
			get {return windowLocation;}
			set {windowLocation = value;}
		}
		public Size WindowSize
		{
			get {return windowSize;}
			set {windowSize = value;}
		}
		public string Name
		{
			get {return windowName;}
		}
	}
	#endregion
}
