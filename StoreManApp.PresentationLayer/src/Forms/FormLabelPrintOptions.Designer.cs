namespace StoreManApp.PresentationLayer.Forms
{
    partial class FormLabelPrintOptions
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lbLabelTypesToPrint = new Xceed.SmartUI.Controls.CheckedListBox.SmartCheckedListBox(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.numPrintsPerLabel = new System.Windows.Forms.NumericUpDown();
            this.cmbPrinter = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.butCancel = new System.Windows.Forms.Button();
            this.butAfdrukken = new System.Windows.Forms.Button();
            this.chkMeteenPrinten = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.label4 = new System.Windows.Forms.Label();
            this.lblPerEtiket = new System.Windows.Forms.Label();
            this.txtPrintDescr = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.lbLabelTypesToPrint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPrintsPerLabel)).BeginInit();
            this.SuspendLayout();
            // 
            // lbLabelTypesToPrint
            // 
            this.lbLabelTypesToPrint.Location = new System.Drawing.Point(12, 29);
            this.lbLabelTypesToPrint.Name = "lbLabelTypesToPrint";
            this.lbLabelTypesToPrint.Size = new System.Drawing.Size(418, 194);
            this.lbLabelTypesToPrint.TabIndex = 0;
            this.lbLabelTypesToPrint.Text = "lbLabelTypesToPrint";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(106, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Kies de etiketsoorten";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 234);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(88, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Aantal afdrukken";
            // 
            // numPrintsPerLabel
            // 
            this.numPrintsPerLabel.Location = new System.Drawing.Point(103, 232);
            this.numPrintsPerLabel.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.numPrintsPerLabel.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numPrintsPerLabel.Name = "numPrintsPerLabel";
            this.numPrintsPerLabel.Size = new System.Drawing.Size(76, 20);
            this.numPrintsPerLabel.TabIndex = 3;
            this.numPrintsPerLabel.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // cmbPrinter
            // 
            this.cmbPrinter.FormattingEnabled = true;
            this.cmbPrinter.Location = new System.Drawing.Point(103, 261);
            this.cmbPrinter.Name = "cmbPrinter";
            this.cmbPrinter.Size = new System.Drawing.Size(204, 21);
            this.cmbPrinter.TabIndex = 6;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 264);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(37, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Printer";
            // 
            // butCancel
            // 
            this.butCancel.Location = new System.Drawing.Point(355, 339);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 11;
            this.butCancel.Text = "Annuleren";
            this.butCancel.UseVisualStyleBackColor = true;
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            // 
            // butAfdrukken
            // 
            this.butAfdrukken.Location = new System.Drawing.Point(274, 339);
            this.butAfdrukken.Name = "butAfdrukken";
            this.butAfdrukken.Size = new System.Drawing.Size(75, 23);
            this.butAfdrukken.TabIndex = 10;
            this.butAfdrukken.Text = "Afdrukken";
            this.butAfdrukken.UseVisualStyleBackColor = true;
            this.butAfdrukken.Click += new System.EventHandler(this.butAfdrukken_Click);
            // 
            // chkMeteenPrinten
            // 
            this.chkMeteenPrinten.AutoSize = true;
            this.chkMeteenPrinten.Location = new System.Drawing.Point(332, 263);
            this.chkMeteenPrinten.Name = "chkMeteenPrinten";
            this.chkMeteenPrinten.Size = new System.Drawing.Size(98, 17);
            this.chkMeteenPrinten.TabIndex = 7;
            this.chkMeteenPrinten.Text = "Meteen Printen";
            this.toolTip1.SetToolTip(this.chkMeteenPrinten, "Indien u dit aanvinkt worden de labels meteen geprint als de juiste papiersoort in de printer zit. \\nAnders wacht de opdracht tot u ze handmatig vrijgeeft in het printbeheer programma.");
            this.chkMeteenPrinten.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(9, 296);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(67, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "Omschrijving";
            // 
            // lblPerEtiket
            // 
            this.lblPerEtiket.AutoSize = true;
            this.lblPerEtiket.Location = new System.Drawing.Point(185, 234);
            this.lblPerEtiket.Name = "lblPerEtiket";
            this.lblPerEtiket.Size = new System.Drawing.Size(59, 13);
            this.lblPerEtiket.TabIndex = 4;
            this.lblPerEtiket.Text = "(per artikel)";
            // 
            // txtPrintDescr
            // 
            this.txtPrintDescr.Location = new System.Drawing.Point(103, 293);
            this.txtPrintDescr.Name = "txtPrintDescr";
            this.txtPrintDescr.Size = new System.Drawing.Size(204, 20);
            this.txtPrintDescr.TabIndex = 9;
            // 
            // FormLabelPrintOptions
            // 
            this.AcceptButton = this.butAfdrukken;
            this.ClientSize = new System.Drawing.Size(442, 374);
            this.Controls.Add(this.txtPrintDescr);
            this.Controls.Add(this.lblPerEtiket);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.chkMeteenPrinten);
            this.Controls.Add(this.butAfdrukken);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cmbPrinter);
            this.Controls.Add(this.numPrintsPerLabel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbLabelTypesToPrint);
            this.Name = "FormLabelPrintOptions";
            this.Text = "Opties Label Printing";
            this.Load += new System.EventHandler(this.FormLabelPrintOptions_Load);
            ((System.ComponentModel.ISupportInitialize)(this.lbLabelTypesToPrint)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPrintsPerLabel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Xceed.SmartUI.Controls.CheckedListBox.SmartCheckedListBox lbLabelTypesToPrint;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numPrintsPerLabel;
        private System.Windows.Forms.ComboBox cmbPrinter;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button butCancel;
        private System.Windows.Forms.Button butAfdrukken;
        private System.Windows.Forms.CheckBox chkMeteenPrinten;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lblPerEtiket;
        private System.Windows.Forms.TextBox txtPrintDescr;
    }
}
