/*
 * Asks the user to confirm completing or cancelling a transfer request in a yes/no dialog that
 * also takes a remark, then passes the request id, login and remark to BlTransferRequest, as
 * PlShipment does for shipments.
 */
using System.Windows.Forms;
using StoreManApp.PresentationLayer.Forms;
using StoreManApp.BusinessLayer;
using LORROLIO.Support.Tools;

namespace StoreManApp.PresentationLayer
{
	/// <summary>
	/// Logic for transfer request
	/// </summary>
	public class PlTransferRequest
	{
		public PlTransferRequest() { }
		/// <summary>
		/// Complete transfer request
		/// </summary>
		/// <param name="TransferRequestId">Id van doorvoeropdracht</param>
		/// <param name="LogName">Login van gebruiker</param>
		/// <param name="ACARM">Resourcemanager voor vertaalstrings</param>
		/// <returns>De nieuwe status, leeg wanneer de gebruiker Nee kiest</returns>
		public static string Gereed(int TransferRequestId, string LogName, LORROLIOResourceManager ACARM)
		{
			string Melding = "";
			TextMsgBox fMsgBox = new TextMsgBox();
			fMsgBox.Melding = ACARM.GetString("DOORVOEROPDRACHTVOLTOOIEN?");
			fMsgBox.Caption = "";
			fMsgBox.Knoppen = MessageBoxButtons.YesNo;
			fMsgBox.BijTextBox = ACARM.GetString("OPMERKING");
			if (fMsgBox.ShowDialog() == DialogResult.Yes)
			{
				Melding = BlTransferRequest.CompleteTransferReq(TransferRequestId, LogName, fMsgBox.Remark);
			}
			fMsgBox.Dispose();
			return Melding;
		}
		/// <summary>
		/// Cancel transfer request
		/// </summary>
		/// <param name="TransferRequestId">Id van doorvoeropdracht</param>
		/// <param name="LogName">Login van gebruiker</param>
		/// <param name="ACARM">Resourcemanager voor vertaalstrings</param>
		/// <returns>True wanneer de doorvoeropdracht geannuleerd is</returns>
		public static bool Vervallen(int TransferRequestId, string LogName, LORROLIOResourceManager ACARM)
		{
			TextMsgBox fMsgBox = new TextMsgBox();
			fMsgBox.Melding = ACARM.GetString("DOORVOEROPDRACHTANNULEREN?");
			fMsgBox.Caption = "";
			fMsgBox.Knoppen = MessageBoxButtons.YesNo;
			fMsgBox.BijTextBox = ACARM.GetString("OPMERKING");
			DialogResult fResult = fMsgBox.ShowDialog();
			if (fResult == DialogResult.Yes)
			{
				BlTransferRequest.CancelTransferReq(TransferRequestId, LogName, fMsgBox.Remark);
			}
			fMsgBox.Dispose();
			return fResult == DialogResult.Yes;
		}
	}
}
