/*
 * The events of SelCritUIBase: Clicked and Ready, raised with the control as sender.
 */
namespace StoreManApp.PresentationLayer
{
	public delegate void ClickHandler(object sender, System.EventArgs e);

	public delegate void ReadyHandler(object sender, System.EventArgs e);
}
