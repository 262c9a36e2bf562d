namespace StoreManApp.PresentationLayer.Forms
{
    partial class FormClientBlockReason
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblClient = new System.Windows.Forms.Label();
            this.lblClientNumber = new System.Windows.Forms.Label();
            this.lblClientName = new System.Windows.Forms.Label();
            this.lblReden = new System.Windows.Forms.Label();
            this.tbBlockedReason = new System.Windows.Forms.TextBox();
            this.butCancel = new System.Windows.Forms.Button();
            this.butOpslaan = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblClient
            // 
            this.lblClient.AutoSize = true;
            this.lblClient.Location = new System.Drawing.Point(13, 13);
            this.lblClient.Name = "lblClient";
            this.lblClient.Size = new System.Drawing.Size(31, 13);
            this.lblClient.TabIndex = 0;
            this.lblClient.Text = "Klant";
            // 
            // lblClientNumber
            // 
            this.lblClientNumber.AutoSize = true;
            this.lblClientNumber.Location = new System.Drawing.Point(72, 13);
            this.lblClientNumber.Name = "lblClientNumber";
            this.lblClientNumber.Size = new System.Drawing.Size(80, 13);
            this.lblClientNumber.TabIndex = 1;
            this.lblClientNumber.Text = "lblClientNumber";
            // 
            // lblClientName
            // 
            this.lblClientName.Location = new System.Drawing.Point(180, 13);
            this.lblClientName.Name = "lblClientName";
            this.lblClientName.Size = new System.Drawing.Size(175, 23);
            this.lblClientName.TabIndex = 2;
            this.lblClientName.Text = "lblClientName";
            // 
            // lblReden
            // 
            this.lblReden.AutoSize = true;
            this.lblReden.Location = new System.Drawing.Point(13, 30);
            this.lblReden.Name = "lblReden";
            this.lblReden.Size = new System.Drawing.Size(39, 13);
            this.lblReden.TabIndex = 3;
            this.lblReden.Text = "Reden";
            // 
            // tbBlockedReason
            // 
            this.tbBlockedReason.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbBlockedReason.Location = new System.Drawing.Point(75, 30);
            this.tbBlockedReason.Multiline = true;
            this.tbBlockedReason.Name = "tbBlockedReason";
            this.tbBlockedReason.Size = new System.Drawing.Size(299, 86);
            this.tbBlockedReason.TabIndex = 4;
            // 
            // butCancel
            // 
            this.butCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butCancel.Location = new System.Drawing.Point(299, 123);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 5;
            this.butCancel.Text = "Annuleren";
            this.butCancel.UseVisualStyleBackColor = true;
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            // 
            // butOpslaan
            // 
            this.butOpslaan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butOpslaan.Location = new System.Drawing.Point(218, 123);
            this.butOpslaan.Name = "butOpslaan";
            this.butOpslaan.Size = new System.Drawing.Size(75, 23);
            this.butOpslaan.TabIndex = 6;
            this.butOpslaan.Text = "Opslaan";
            this.butOpslaan.UseVisualStyleBackColor = true;
            this.butOpslaan.Click += new System.EventHandler(this.butOpslaan_Click);
            // 
            // FormClientBlockReason
            // 
            this.ClientSize = new System.Drawing.Size(382, 151);
            this.Controls.Add(this.butOpslaan);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.tbBlockedReason);
            this.Controls.Add(this.lblReden);
            this.Controls.Add(this.lblClientName);
            this.Controls.Add(this.lblClientNumber);
            this.Controls.Add(this.lblClient);
            this.Name = "FormClientBlockReason";
            this.Text = "Klant blokkeren";
            this.Load += new System.EventHandler(this.FormClientBlockReason_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblClient;
        private System.Windows.Forms.Label lblClientNumber;
        private System.Windows.Forms.Label lblClientName;
        private System.Windows.Forms.Label lblReden;
        private System.Windows.Forms.TextBox tbBlockedReason;
        private System.Windows.Forms.Button butCancel;
        private System.Windows.Forms.Button butOpslaan;
    }
}
