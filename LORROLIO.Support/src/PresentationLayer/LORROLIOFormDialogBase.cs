/*
 * Base of the LORROLIO dialogs (logon, splash); the dialogs set their own frame.
 */
namespace LORROLIO.Support.PresentationLayer
{
	public class LORROLIOFormDialogBase : LORROLIOFormBase
	{
	}
}
