/*
 * Lets the user type an article number and, on OK, checks it against the business layer before
 * closing the dialog. A caller sets SkuNumber before showing the form, then reads SkuNumber and
 * SkuId once it closes. When the form loads, it takes the language from SecurityCache and fills
 * its labels with texts from GetString. Cancel puts back the number the dialog was opened with.
 * Initialiseren empties the box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LORROLIO.Support.BusinessLayer;
using StoreManApp.BusinessLayer;


namespace StoreManApp.PresentationLayer.Forms
{
    public class FormEnterSkuNumber : StoreManBaseForm
    {
        /// <summary>
        /// Holds the last value written through SkuNumber; btnCancel_Click restores it into the
        /// box.
        /// </summary>
        private string orgSkuNumber;
        /// <summary>
        /// Stays -1 until a lookup in btnOk_Click succeeds; a failed lookup also leaves -1 here.
        /// </summary>
        private int skuId;
        private int nLanguageId;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox tbArtikelnummer;
        private System.Windows.Forms.Label lblArtikelnummer;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Label lblUitleg;
        private System.Windows.Forms.Button btnInitialiseren;
        
        public FormEnterSkuNumber()
        {
            InitializeComponent();
            orgSkuNumber = string.Empty;
            skuId = -1;
        }

                
        /// <summary>
        /// Reading returns the box text as typed, even if unchecked. Writing selects the text so
        /// typing replaces it, and records it as the value Cancel restores.
        /// </summary>
        public string SkuNumber
        {
            get
            {
                return tbArtikelnummer.Text;
            }
            set
            {
                tbArtikelnummer.Text = value;
                tbArtikelnummer.SelectAll();
                orgSkuNumber = value;
            }
        }

        public int SkuId
        {
            get
            {
                return skuId;
            }
        }

        /// <summary>
        /// Runs on Load, after the constructor and after any SkuNumber set by the caller, so the
        /// texts are fetched when the form is first shown.
        /// </summary>
        private void FormEnterSkuNumber_Load(object sender, EventArgs e)
        {
            SecurityCache theCache = SecurityCache.GetInstance();
            nLanguageId = theCache.LanguageId;
            SetFormTeksten();
        }

        private void SetFormTeksten()
        {
            lblArtikelnummer.Text = GetString("ARTIKELNUMMER");
            btnOk.Text = GetString("OK");
            btnCancel.Text = GetString("ANNULEREN");
            lblUitleg.Text = GetString("SELECTIEOPENSTAANDEBESTELLINGENMETDITARTIKELNUMMER");
            btnInitialiseren.Text = GetString("INITIALISEREN");
            Text = GetString("INGAVEARTIKELNUMMER");
        }

        /// <summary>
        /// Non-empty text is looked up; a result of -1 keeps the dialog open with a message and
        /// selects the text for retyping. Empty text skips the lookup and closes with OK, so SkuId
        /// keeps its earlier value, e.g. -1 on a new form.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // check wether sku number exists
            if (tbArtikelnummer.Text.Length > 0)
            {
                BlSku blSkuCheck = new BlSku();
                skuId = blSkuCheck.GetSkuIdBySkuNumber(tbArtikelnummer.Text);
                if (skuId == -1)
                {
                    MessageBox.Show(GetString("ONBEKENDARTIKELNUMMER"));
                    tbArtikelnummer.SelectAll();
                    return;
                }
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// btnCancel has DialogResult Cancel and is the CancelButton, so the dialog closes; this
        /// handler only restores the text so SkuNumber reads back the value it was given.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            tbArtikelnummer.Text = orgSkuNumber;
        }

        /// <summary>
        /// Clears the box without closing; OK on the empty box then closes without a lookup.
        /// </summary>
        private void btnInitialiseren_Click(object sender, EventArgs e)
        {
            tbArtikelnummer.Clear();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            this.tbArtikelnummer = new System.Windows.Forms.TextBox();
            this.lblArtikelnummer = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.lblUitleg = new System.Windows.Forms.Label();
            this.btnInitialiseren = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tbArtikelnummer
            // 
            this.tbArtikelnummer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbArtikelnummer.Location = new System.Drawing.Point(91, 74);
            this.tbArtikelnummer.Name = "tbArtikelnummer";
            this.tbArtikelnummer.Size = new System.Drawing.Size(187, 20);
            this.tbArtikelnummer.TabIndex = 24;
            // 
            // lblArtikelnummer
            // 
            this.lblArtikelnummer.AutoSize = true;
            this.lblArtikelnummer.Location = new System.Drawing.Point(12, 77);
            this.lblArtikelnummer.Name = "lblArtikelnummer";
            this.lblArtikelnummer.Size = new System.Drawing.Size(73, 13);
            this.lblArtikelnummer.TabIndex = 26;
            this.lblArtikelnummer.Text = "Artikelnummer";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(229, 139);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 33;
            this.btnCancel.Text = "Annuleren";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(148, 139);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 34;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // lblUitleg
            // 
            this.lblUitleg.AutoSize = true;
            this.lblUitleg.Location = new System.Drawing.Point(12, 34);
            this.lblUitleg.Name = "lblUitleg";
            this.lblUitleg.Size = new System.Drawing.Size(274, 13);
            this.lblUitleg.TabIndex = 36;
            this.lblUitleg.Text = "Selectie openstaande bestellingen met dit artikelnummer.";
            // 
            // btnInitialiseren
            // 
            this.btnInitialiseren.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnInitialiseren.Location = new System.Drawing.Point(67, 139);
            this.btnInitialiseren.Name = "btnInitialiseren";
            this.btnInitialiseren.Size = new System.Drawing.Size(75, 23);
            this.btnInitialiseren.TabIndex = 37;
            this.btnInitialiseren.Text = "Initialiseren";
            this.btnInitialiseren.UseVisualStyleBackColor = true;
            this.btnInitialiseren.Click += new System.EventHandler(this.btnInitialiseren_Click);
            // 
            // FormEnterSkuNumber
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(315, 173);
            this.Controls.Add(this.btnInitialiseren);
            this.Controls.Add(this.lblUitleg);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.tbArtikelnummer);
            this.Controls.Add(this.lblArtikelnummer);
            this.Name = "FormEnterSkuNumber";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Ingave artikelnummer";
            this.Load += new System.EventHandler(this.FormEnterSkuNumber_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
