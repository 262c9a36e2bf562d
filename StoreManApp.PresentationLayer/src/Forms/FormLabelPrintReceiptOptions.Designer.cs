namespace StoreManApp.PresentationLayer.Forms {
    partial class FormLabelPrintReceiptOptions {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rdSelectedLines = new System.Windows.Forms.RadioButton();
            this.rdAllItems = new System.Windows.Forms.RadioButton();
            this.grpAantallen = new System.Windows.Forms.GroupBox();
            this.rdTotalReceived = new System.Windows.Forms.RadioButton();
            this.rdReceivedOnThisReceipt = new System.Windows.Forms.RadioButton();
            this.rdStillToReceive = new System.Windows.Forms.RadioButton();
            this.butCancel = new System.Windows.Forms.Button();
            this.butAfdrukken = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.grpAantallen.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdSelectedLines);
            this.groupBox1.Controls.Add(this.rdAllItems);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(201, 72);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Te printen etiketten";
            // 
            // rdSelectedLines
            // 
            this.rdSelectedLines.AutoSize = true;
            this.rdSelectedLines.Location = new System.Drawing.Point(9, 44);
            this.rdSelectedLines.Name = "rdSelectedLines";
            this.rdSelectedLines.Size = new System.Drawing.Size(131, 17);
            this.rdSelectedLines.TabIndex = 1;
            this.rdSelectedLines.TabStop = true;
            this.rdSelectedLines.Text = "Geselecteerde regel(s)";
            this.rdSelectedLines.UseVisualStyleBackColor = true;
            // 
            // rdAllItems
            // 
            this.rdAllItems.AutoSize = true;
            this.rdAllItems.Checked = true;
            this.rdAllItems.Location = new System.Drawing.Point(9, 20);
            this.rdAllItems.Name = "rdAllItems";
            this.rdAllItems.Size = new System.Drawing.Size(85, 17);
            this.rdAllItems.TabIndex = 0;
            this.rdAllItems.TabStop = true;
            this.rdAllItems.Text = "Alle artikelen";
            this.rdAllItems.UseVisualStyleBackColor = true;
            // 
            // grpAantallen
            // 
            this.grpAantallen.Controls.Add(this.rdTotalReceived);
            this.grpAantallen.Controls.Add(this.rdReceivedOnThisReceipt);
            this.grpAantallen.Controls.Add(this.rdStillToReceive);
            this.grpAantallen.Location = new System.Drawing.Point(13, 91);
            this.grpAantallen.Name = "grpAantallen";
            this.grpAantallen.Size = new System.Drawing.Size(200, 100);
            this.grpAantallen.TabIndex = 1;
            this.grpAantallen.TabStop = false;
            this.grpAantallen.Text = "Aantallen";
            // 
            // rdTotalReceived
            // 
            this.rdTotalReceived.AutoSize = true;
            this.rdTotalReceived.Location = new System.Drawing.Point(9, 21);
            this.rdTotalReceived.Name = "rdTotalReceived";
            this.rdTotalReceived.Size = new System.Drawing.Size(94, 17);
            this.rdTotalReceived.TabIndex = 2;
            this.rdTotalReceived.Text = "Totaal pakbon";
            this.rdTotalReceived.UseVisualStyleBackColor = true;
            // 
            // rdReceivedOnThisReceipt
            // 
            this.rdReceivedOnThisReceipt.AutoSize = true;
            this.rdReceivedOnThisReceipt.Location = new System.Drawing.Point(9, 77);
            this.rdReceivedOnThisReceipt.Name = "rdReceivedOnThisReceipt";
            this.rdReceivedOnThisReceipt.Size = new System.Drawing.Size(78, 17);
            this.rdReceivedOnThisReceipt.TabIndex = 1;
            this.rdReceivedOnThisReceipt.Text = "Ontvangen";
            this.rdReceivedOnThisReceipt.UseVisualStyleBackColor = true;
            // 
            // rdStillToReceive
            // 
            this.rdStillToReceive.AutoSize = true;
            this.rdStillToReceive.Checked = true;
            this.rdStillToReceive.Location = new System.Drawing.Point(9, 49);
            this.rdStillToReceive.Name = "rdStillToReceive";
            this.rdStillToReceive.Size = new System.Drawing.Size(111, 17);
            this.rdStillToReceive.TabIndex = 0;
            this.rdStillToReceive.TabStop = true;
            this.rdStillToReceive.Text = "Nog te ontvangen";
            this.rdStillToReceive.UseVisualStyleBackColor = true;
            // 
            // butCancel
            // 
            this.butCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(140, 206);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 2;
            this.butCancel.Text = "Annuleren";
            this.butCancel.UseVisualStyleBackColor = true;
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            // 
            // butAfdrukken
            // 
            this.butAfdrukken.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butAfdrukken.Location = new System.Drawing.Point(59, 206);
            this.butAfdrukken.Name = "butAfdrukken";
            this.butAfdrukken.Size = new System.Drawing.Size(75, 23);
            this.butAfdrukken.TabIndex = 3;
            this.butAfdrukken.Text = "Afdrukken";
            this.butAfdrukken.UseVisualStyleBackColor = true;
            this.butAfdrukken.Click += new System.EventHandler(this.butAfdrukken_Click);
            // 
            // FormLabelPrintReceiptOptions
            // 
            this.AcceptButton = this.butAfdrukken;
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(227, 241);
            this.Controls.Add(this.butAfdrukken);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.grpAantallen);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormLabelPrintReceiptOptions";
            this.Text = "Etiketten ontvangsten";
            this.Load += new System.EventHandler(this.FormLabelPrintReceiptOptions_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.grpAantallen.ResumeLayout(false);
            this.grpAantallen.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rdSelectedLines;
        private System.Windows.Forms.RadioButton rdAllItems;
        private System.Windows.Forms.GroupBox grpAantallen;
        private System.Windows.Forms.RadioButton rdTotalReceived;
        private System.Windows.Forms.RadioButton rdReceivedOnThisReceipt;
        private System.Windows.Forms.RadioButton rdStillToReceive;
        private System.Windows.Forms.Button butCancel;
        private System.Windows.Forms.Button butAfdrukken;
    }
}
