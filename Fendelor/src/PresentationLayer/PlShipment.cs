/*
 * Asks the user to confirm completing or cancelling a shipment in a yes/no dialog that also takes
 * a remark, then passes the shipment id, login and remark to BlShipment. Each method creates,
 * shows and disposes its own TextMsgBox, so calls do not depend on each other.
 */
using System.Windows.Forms;
using StoreManApp.PresentationLayer;
using StoreManApp.PresentationLayer.Forms;
using StoreManApp.BusinessLayer;
using LORROLIO.Support.Tools;

namespace StoreManApp.PresentationLayer
{
	/// <summary>
	/// Logic for shipment
	/// </summary>
	public class PlShipment
	{
		public PlShipment() { }
		/// <summary>
		/// Complete shipment
		/// </summary>
		/// <param name="ShipmentId">Id van verzending</param>
		/// <param name="LogName">Login van gebruiker</param>
		/// <param name="MetMsg">True wenn gebruiker opmerking kan invoeren</param>
		/// <param name="ACARM">Resourcemanager voor vertaalstrings</param>
		public static string Gereed(int ShipmentId, string LogName, bool MetMsg, LORROLIOResourceManager ACARM)
		{
			// Stays empty when the user answers No, so a declined dialog gives the caller an empty
			// string.
			string Melding = "";

			// Without MetMsg no dialog is shown and the shipment is completed at once with an
			// empty remark.
			if (MetMsg) 
			{
				TextMsgBox fMsgBox = new TextMsgBox();
				fMsgBox.Melding = ACARM.GetString("VERZENDINGVOLTOOIEN?");
				fMsgBox.Caption = "";
				fMsgBox.Knoppen = MessageBoxButtons.YesNo;
				fMsgBox.BijTextBox = ACARM.GetString("OPMERKING");
				DialogResult fResult = fMsgBox.ShowDialog();
                if (fResult == DialogResult.Yes)
                {
                    Melding = BlShipment.CompleteShipment(ShipmentId, LogName, fMsgBox.Remark);
                }
				
				fMsgBox.Dispose();
				// A declined dialog and an empty result from CompleteShipment both end here with
				// an empty string.
				if (Melding == "") return "";
			}
			else Melding = BlShipment.CompleteShipment(ShipmentId, LogName, "");

			return Melding;
		}
        /// <summary>
        /// Cancel shipment
        /// </summary>
        /// <param name="ShipmentId">Id van verzending</param>
        /// <param name="LogName">Login van gebruiker</param>
        /// <param name="ACARM">Resourcemanager voor vertaalstrings</param>
        /// <returns>True wanneer de verzending geannuleerd is</returns>
        public static bool Vervallen(int ShipmentId, string LogName, LORROLIOResourceManager ACARM)
		{
			TextMsgBox fMsgBox = new TextMsgBox();
			fMsgBox.Melding = ACARM.GetString("VERZENDINGANNULEREN?");
			fMsgBox.Caption = "";
			fMsgBox.Knoppen = MessageBoxButtons.YesNo;
			fMsgBox.BijTextBox = ACARM.GetString("OPMERKING");
            DialogResult fResult = fMsgBox.ShowDialog();
            if (fResult == DialogResult.Yes)
            {
                // The remark is read from the dialog before it is disposed below.
                BlShipment.CancelShipment(ShipmentId, LogName, fMsgBox.Remark);
            }

			fMsgBox.Dispose();
            // The result reflects only the user's answer, not the outcome of CancelShipment.
            return fResult == DialogResult.Yes;
		}
	}
}
