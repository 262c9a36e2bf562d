/*
 * A modal dialog lets the user pick which receipt lines to print labels for and which quantity to
 * use, then exposes that choice through two read-only properties. A caller may call
 * DisableThisReceipt to switch to notice mode, which changes the radio captions and positions on
 * load and remaps one amount choice. The properties keep their constructor defaults until a button
 * click copies the radio states into them through SetOptions.
 */
using System;
using System.Windows.Forms;

namespace StoreManApp.PresentationLayer.Forms {
    public partial class FormLabelPrintReceiptOptions : StoreManFormDialogBase {

        /// <summary>
        /// Selects the caption set, the radio layout and the amount mapping used by SetRdTexts and
        /// SetOptions.
        /// </summary>
        public enum ScreenMode {
            FromReceipt,
            FromReceiptNotice
        } // ScreenMode

        private ScreenMode screenMode;
        private PrintSelections printSelection;
        private PrintAmountSelections printAmountSelection;

        /// <summary>
        /// The defaults set here match the radios checked in the designer, so a dialog closed
        /// without a button click still reports those choices.
        /// </summary>
        public FormLabelPrintReceiptOptions() {
            this.screenMode = ScreenMode.FromReceipt;
            this.InitializeComponent();
            this.printSelection = PrintSelections.PrintAllItems;
            this.printAmountSelection = PrintAmountSelections.PrintStillToReceive;
        } // default constructor

        public PrintSelections PrintSelection {
            get { return this.printSelection; }
        } // Print selection

        public PrintAmountSelections PrintAmountSelection {
            get { return this.printAmountSelection; }
        } // PrintAmount Selection

        /// <summary>
        /// Only rdReceivedOnThisReceipt maps differently by mode: it gives
        /// PrintReceivedOnThisReceipt in FromReceipt mode and PrintTotalReceiptNotice in
        /// FromReceiptNotice mode. The other two radios map the same way in both modes.
        /// </summary>
        private void SetOptions() {
            // Any state other than rdAllItems being checked counts as selected lines.
            if (this.rdAllItems.Checked) {
                this.printSelection = PrintSelections.PrintAllItems;
            } else {
                this.printSelection = PrintSelections.PrintSelectedLines;
            }
            if (this.screenMode == ScreenMode.FromReceipt) {
                if (this.rdReceivedOnThisReceipt.Checked == true) {
                    this.printAmountSelection = PrintAmountSelections.PrintReceivedOnThisReceipt;
                } else if (this.rdTotalReceived.Checked == true) {
                    this.printAmountSelection = PrintAmountSelections.PrintTotalReceivedOnNotice;
                } else {
                    this.printAmountSelection = PrintAmountSelections.PrintStillToReceive;
                }
            } else {
                if (this.rdReceivedOnThisReceipt.Checked == true) {
                    this.printAmountSelection = PrintAmountSelections.PrintTotalReceiptNotice;
                } else if (this.rdTotalReceived.Checked == true) {
                    this.printAmountSelection = PrintAmountSelections.PrintTotalReceivedOnNotice;
                } else {
                    this.printAmountSelection = PrintAmountSelections.PrintStillToReceive;
                }
            }
        } // SetOptions

        private void butAfdrukken_Click(object sender, EventArgs e) {
            SetOptions();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Cancel also refreshes the properties, so callers must check DialogResult before using
        /// them.
        /// </summary>
        private void butCancel_Click(object sender, EventArgs e) {
            SetOptions();
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// SetRdTexts runs only on Load, so call this before the form is shown for captions and
        /// layout to match the mode. No method switches back to FromReceipt.
        /// </summary>
        public void DisableThisReceipt() {
            this.screenMode = ScreenMode.FromReceiptNotice;
        } // DisableThisReceipt

        private void FormLabelPrintReceiptOptions_Load(object sender, EventArgs e) {
            this.groupBox1.Text = GetString("TEPRINTENETIKETTEN");
            this.grpAantallen.Text = GetString("AANTALLEN");
            this.butCancel.Text = GetString("ANNULEREN");
            this.butAfdrukken.Text = GetString("AFDRUKKEN");
            this.Text = GetString("ETIKETTENONTVANGSTEN");
            this.SetRdTexts();
        } // FormLabelPrintReceiptOptions_Load

        private void SetRdTexts() {
            this.rdSelectedLines.Text = GetString("GESELECTEERDEREGELS");
            this.rdAllItems.Text = GetString("ALLEARTIKELEN");
            if (this.screenMode == ScreenMode.FromReceipt) {
                this.rdStillToReceive.Text = GetString("NOGTEONTVANGEN");
                this.rdTotalReceived.Text = GetString("TOTAALONTVANGENOPDEZEPAKBON");
                this.rdReceivedOnThisReceipt.Text = GetString("ONTVANGENINDEZEONTVANGST");
            } else {
                // The two buttons trade locations only. Their TabIndex values stay as set in the
                // designer.
                System.Drawing.Point temp = this.rdReceivedOnThisReceipt.Location;
                System.Drawing.Point temp1 = this.rdTotalReceived.Location;
                this.rdTotalReceived.Location = temp;
                this.rdReceivedOnThisReceipt.Location = temp1;
                this.rdStillToReceive.Text = GetString("NOGTEONTVANGEN");
                this.rdTotalReceived.Text = GetString("REEDSONTVANGEN");
                this.rdReceivedOnThisReceipt.Text = GetString("TOTAALTEONTVANGEN");
            }
        } // SetRdTexts
    } // FormLabelPrintReceiptOptions
} // StoreManApp.PresentationLayer.Forms
