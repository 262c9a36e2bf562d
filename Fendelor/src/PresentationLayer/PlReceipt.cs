/*
 * Static receipt actions that ask the user to confirm and then call BlReceiptNotice. Gereed
 * completes a receipt, maps the status it gets back to a message, and returns the new stock text
 * only on success. Vervallen cancels a receipt after a Yes. MakeTooltipText turns an info code
 * into a list of localised descriptions.
 */
namespace StoreManApp.PresentationLayer
{
	using StoreManApp.BusinessLayer;
    using StoreManApp.PresentationLayer.Forms;
    using LORROLIO.Support.Tools;
    using System.Windows.Forms;

	/// <summary>
	/// All receipt screen related.
	/// </summary>
    public class PlReceipt
	{
		public PlReceipt()
		{
		}
        /// <summary>
        /// With MetMsg, the user confirms in a Yes/No dialog and may type a remark, which is passed
        /// on. Without it, the receipt is completed straight away with an empty remark.
        /// </summary>
        public static string Gereed(int ReceiptId, string LogName, bool MetMsg, LORROLIOResourceManager ACARM)
        {
            string NewStock = "";
            // Every path that reaches the switch first gets this value overwritten by the out
            // parameter of CompleteReceipt.
            int I_Status = -2;

            // Controlevraag :Ontvangst is nu volledig behandeld. Doorgaan ?        
            if (MetMsg)
            {
                TextMsgBox dialogForm = new TextMsgBox();
                dialogForm.Melding  = ACARM.GetString ("ONTVANGSTVOLTOOIEN");
                dialogForm.Caption  = "";
                dialogForm.Knoppen  = MessageBoxButtons.YesNo;
                dialogForm.BijTextBox = ACARM.GetString("OPMERKING"); 
                DialogResult KeuzeGebruiker = dialogForm.ShowDialog(); 
                if (KeuzeGebruiker == DialogResult.Yes)
                {
                    NewStock = BlReceiptNotice.CompleteReceipt(ReceiptId, LogName, dialogForm.Remark, out I_Status);
                }
                dialogForm.Dispose();
                // Returns here, before any status message, both when the user declined and when
                // CompleteReceipt returned an empty string.
                if (NewStock == "") { return ""; }
            }
            else
            {
                NewStock = BlReceiptNotice.CompleteReceipt(ReceiptId, LogName, "", out I_Status);
            }          

            // Status 0 is silent. Statuses -1 and 1 each show two resource strings joined by a
            // newline. Any other code is shown with its number appended.
            switch (I_Status)
            {
                case -1:
                    MessageBox.Show(ACARM.GetString("DEONTVANGSTISNIETVOLTOOID") + "\n" +
                                    ACARM.GetString("DATABASEPROBLEEM"));
                    break;
                case 1:
                    MessageBox.Show(ACARM.GetString("DEONTVANGSTKANNIETWORDENVOLTOOID") + "\n" +
                                    ACARM.GetString("OMDATDEPAKBONNOGNIETVOLLEDIGVERWERKTIS"));
                    break;
                case 0:
                    break;
                default:
                    MessageBox.Show(ACARM.GetString("ONBEKENDEEXECSTATUS") + I_Status);
                    break;
            }
            if (I_Status == 0)
            {
                return NewStock;
            }
            else
                return "";
        }

        /// <summary>
        /// The remark is read before Dispose. The return value tells the caller whether
        /// CancelReceipt was called.
        /// </summary>
        public static bool Vervallen(int ReceiptId, string LogName, LORROLIOResourceManager ACARM)
        {
            TextMsgBox dialogForm = new TextMsgBox();
            dialogForm.Melding = ACARM.GetString ("ONTVANGSTANNULEREN");
            dialogForm.Caption = "";
            dialogForm.Knoppen = MessageBoxButtons.YesNo;
            dialogForm.BijTextBox = ACARM.GetString("OPMERKING"); 
            DialogResult KeuzeGebruiker = dialogForm.ShowDialog(); 

            if (KeuzeGebruiker == DialogResult.Yes)
                BlReceiptNotice.CancelReceipt(ReceiptId, LogName, dialogForm.Remark);
            dialogForm.Dispose();
            return (KeuzeGebruiker == DialogResult.Yes);
        }



        /// <summary>
        /// Returns its argument unchanged. Callers wrap literal strings that are not resource keys
        /// in it.
        /// </summary>
        public static string NC(string sName)
        {
            return sName;
        }


        public static string MakeTooltipText (string InfoCode, LORROLIOResourceManager ACARM)
        {
            int  numInfoCode =2;
            string retVal = "";
            string[] strCodeInfo = new string[numInfoCode]; // NC Strings
            string[] strCodeTxt  = new string[numInfoCode]; // Resourcestrings - beschrijving code.

            strCodeInfo[0] = NC("SkuCodesDiffer").ToUpper();
            strCodeInfo[1] = NC("UnKnownSkuCodes").ToUpper();
            strCodeTxt [0] = ACARM.GetString("AFWIJKENDEARTIKELNUMMERS");
            strCodeTxt [1] = ACARM.GetString("ONBEKENDEARTIKELNUMMERS");

            // The match is by upper-cased substring, and the descriptions follow array order
            // rather than input order. For example, "unknownskucodes;skucodesdiffer" contains both
            // codes and yields "<text 0>, <text 1>". An empty InfoCode gives "".
            InfoCode = InfoCode.ToUpper();
            for (int i = 0; i < numInfoCode; i++)
            {
                if (InfoCode.IndexOf(strCodeInfo [i]) > -1)
                {
                    if (retVal.Length > 0) { retVal += ", "; }
                    retVal += strCodeTxt[i];
                }
            }

            return retVal;
        }
	}
}
