/*
 * Confirms completing or cancelling a rental or a rental return, and correcting a rental's
 * remaining storage time, then passes id, login and any remark to BlRental or BlRentalReturn.
 * EntType picks the target: 1 means a rental, and every other value means a rental return. Each
 * method builds and disposes its own dialog. The string results come straight from the business
 * layer and are empty when the user declines.
 */
using System.Windows.Forms;
using StoreManApp.PresentationLayer;
using StoreManApp.PresentationLayer.Forms;
using StoreManApp.BusinessLayer;
using LORROLIO.Support.Tools;

namespace StoreManApp.PresentationLayer
{
	/// <summary>
	/// Presentation logic for renting
	/// </summary>
	public class PlRental
	{
        /// <summary>
        /// Nog te converteren strings
        /// </summary>
        public string NC(string sName)
        {
            return sName;
        }

		public PlRental(){}


		/// <summary>
		/// Complete rental/return
		/// </summary>
		/// <param name="Id">Id of rental/rentalreturn</param>
		/// <param name="LogName">Name of user</param>
		/// <param name="MetMsg">True, if user can enter a message</param>
		/// <param name="ACARM">Resourcemanager with language strings</param>
		/// <param name="EntType">1=rental, 2=returnentry, 3=showreturnentry</param>
		public static string Gereed(int Id, string LogName, bool MetMsg, LORROLIOResourceManager ACARM, int EntType)
		{
			string Melding = "";
			string type;
			// Any EntType other than 1, such as 2 or 3, picks the return wording, so the prompt
			// reads as the translated type followed by the translated completion text.
			if (EntType == 1) type = ACARM.GetString("VERHUUR"); else type = ACARM.GetString("RETOUR1");

			if (MetMsg) 
			{
				TextMsgBox fMsgBox = new TextMsgBox();
				fMsgBox.Melding = type + " " + ACARM.GetString("VOLTOOIEN");
				fMsgBox.Caption = "";
				fMsgBox.Knoppen = MessageBoxButtons.YesNo;
				fMsgBox.BijTextBox = ACARM.GetString("OPMERKING");
				DialogResult fResult = fMsgBox.ShowDialog();
				if (fResult == DialogResult.Yes)
				{
					// Completion goes to BlRental for EntType 1 and to BlRentalReturn otherwise,
					// with the remark the user typed.
					if (EntType == 1)
						Melding = BlRental.CompleteRental(Id, LogName, fMsgBox.Remark);
					else
						Melding = BlRentalReturn.CompleteRentalReturn(Id, LogName, fMsgBox.Remark);
				}
				fMsgBox.Dispose();
			}
			else
			{
				// Without MetMsg the same choice runs directly, with an empty remark and no
				// confirmation.
				if (EntType == 1)
					Melding = BlRental.CompleteRental(Id, LogName, "");
				else
					Melding = BlRentalReturn.CompleteRentalReturn(Id, LogName, "");
			}
			return Melding;

		}


        /// <summary>
        /// Cancel rental/return
        /// </summary>
        /// <param name="Id">Rental/rentalreturn Id</param>
        /// <param name="LogName">Login name of user</param>
        /// <param name="ACARM">Resourcemanager with language strings</param>
        /// <param name="EntType">1=rental, 2=returnentry, 3=showreturnentry</param>
        public static bool Vervallen(int Id, string LogName, LORROLIOResourceManager ACARM, int EntType)
        {
            DialogResult fResult;
            TextMsgBox fMsgBox = null;

            // Only a rental cancellation asks for a remark; a return cancellation uses a plain
            // question box, so fMsgBox stays null in that case.
            if (EntType == 1)
            {
                fMsgBox = new TextMsgBox();
                fMsgBox.Melding = ACARM.GetString("VERHUURANNULEREN");
                fMsgBox.Caption = "";
                fMsgBox.Knoppen = MessageBoxButtons.YesNo;
                fMsgBox.BijTextBox = ACARM.GetString("OPMERKING");
                fResult = fMsgBox.ShowDialog();
            }
            else
            {
                fResult = MessageBox.Show(ACARM.GetString("VERHUURRETOURANNULEREN"), ACARM.GetString("WAARSCHUWING"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
            if (fResult == DialogResult.Yes)
            {
                // fMsgBox.Remark is read only for EntType 1, the one case where the dialog exists;
                // returns are cancelled with an empty remark.
                if (EntType == 1)
                    BlRental.CancelRental(Id, LogName, fMsgBox.Remark);
                else
                    BlRentalReturn.CancelRentalReturn(Id, LogName, "");
            }

            // The null check is needed because no TextMsgBox is created for returns.
            if (fMsgBox != null) fMsgBox.Dispose();
            // True means only that the user answered Yes.
            return fResult == DialogResult.Yes;
        }

        /// <summary>
        /// Correct remaining storage time for rental
        /// </summary>
        /// <param name="rentalId">Id of rental</param>
        /// <param name="logName">Login name of user</param>
        /// <param name="ACARM">Resourcemanager with language strings</param>
        public static string RentalCorrection(int rentalId, string logName, LORROLIOResourceManager ACARM)
        {
            string Melding = "";
            TextMsgBox fMsgBox = new TextMsgBox();
            fMsgBox.Melding = ACARM.GetString("CORRIGERENRESTANTVERHUUR");
            fMsgBox.Caption = "";
            fMsgBox.Knoppen = MessageBoxButtons.YesNo;
            fMsgBox.BijTextBox = ACARM.GetString("OPMERKING");
            DialogResult fResult = fMsgBox.ShowDialog();
            if (fResult == DialogResult.Yes)
            {
                // The correction result is returned unchanged; if the user answers No, an empty
                // string is returned.
                Melding = BlRental.RentalCorrection(rentalId, logName, fMsgBox.Remark);
            }
            fMsgBox.Dispose();
            return Melding;
        }

	}
}
