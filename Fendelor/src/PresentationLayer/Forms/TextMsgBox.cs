/*
 * Asks for a short text under a message and answers with one, two or three buttons chosen by
 * Knoppen. The caller sets Melding, Caption, Remark and Knoppen before showing the form, and Load
 * then labels and places the buttons. When the dialog ends, Remark holds the typed text only if
 * the first button was pressed. The second button clears it, and the third leaves it as it was.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using LORROLIO.Support.PresentationLayer;

namespace StoreManApp.PresentationLayer.Forms {
	/// <summary>
	/// Summary description for TextMsgBox.
	/// </summary>
	public class TextMsgBox : StoreManFormDialogBase {
		
		private System.Windows.Forms.Label lblMelding;
		private System.Windows.Forms.TextBox tbRemark;
		private System.Windows.Forms.Button btnJa;
		private System.Windows.Forms.Button btnNee;
		private System.ComponentModel.IContainer components;
		private string remark;
		private string caption;
        private System.Windows.Forms.Button btn3;
        private System.Windows.Forms.Label lblBijTextBox;
		private MessageBoxButtons knoppen;
		private string bijTextBox;
		public TextMsgBox(){
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Remark returns an empty string when nothing was set or confirmed.
			remark="";
			caption="";
		}
		public string Melding{
			set{ lblMelding.Text= value;}
		}
		public string Remark{
			get {return remark;}
			set {remark=value;
			tbRemark.Text = value;}
		}
		public string Caption{
			set{
				caption=value ; 
				this.Text=value;
			}
		}
		public string BijTextBox{
			set {
				bijTextBox=value;
				lblBijTextBox.Text=value;
			}
		}

		public MessageBoxButtons Knoppen{
			set {
				// Only stored here; it takes effect in Load, so it must be set before the form is
				// shown.
				knoppen=value;
			}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ){
			if( disposing ){
				if (components != null){
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.lblMelding = new System.Windows.Forms.Label();
            this.tbRemark = new System.Windows.Forms.TextBox();
            this.btnJa = new System.Windows.Forms.Button();
            this.btnNee = new System.Windows.Forms.Button();
            this.lblBijTextBox = new System.Windows.Forms.Label();
            this.btn3 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblMelding
            // 
            this.lblMelding.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMelding.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.lblMelding.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblMelding.Location = new System.Drawing.Point(8, 16);
            this.lblMelding.Name = "lblMelding";
            this.lblMelding.Size = new System.Drawing.Size(360, 32);
            this.lblMelding.TabIndex = 0;
            this.lblMelding.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbRemark
            // 
            this.tbRemark.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbRemark.Location = new System.Drawing.Point(8, 96);
            this.tbRemark.MaxLength = 80;
            this.tbRemark.Name = "tbRemark";
            this.tbRemark.Size = new System.Drawing.Size(360, 20);
            this.tbRemark.TabIndex = 1;
            // 
            // btnJa
            // 
            this.btnJa.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnJa.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.btnJa.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnJa.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnJa.Location = new System.Drawing.Point(128, 152);
            this.btnJa.Name = "btnJa";
            this.btnJa.Size = new System.Drawing.Size(75, 23);
            this.btnJa.TabIndex = 3;
            this.btnJa.Text = "Ja";
            this.btnJa.Click += new System.EventHandler(this.btnJa_Click);
            // 
            // btnNee
            // 
            this.btnNee.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNee.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btnNee.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnNee.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnNee.Location = new System.Drawing.Point(210, 152);
            this.btnNee.Name = "btnNee";
            this.btnNee.Size = new System.Drawing.Size(75, 23);
            this.btnNee.TabIndex = 4;
            this.btnNee.Text = "Nee";
            this.btnNee.Click += new System.EventHandler(this.btnNee_Click);
            // 
            // lblBijTextBox
            // 
            this.lblBijTextBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblBijTextBox.Location = new System.Drawing.Point(8, 72);
            this.lblBijTextBox.Name = "lblBijTextBox";
            this.lblBijTextBox.Size = new System.Drawing.Size(80, 23);
            this.lblBijTextBox.TabIndex = 5;
            this.lblBijTextBox.Text = "Omschrijving";
            this.lblBijTextBox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btn3
            // 
            this.btn3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btn3.Location = new System.Drawing.Point(292, 152);
            this.btn3.Name = "btn3";
            this.btn3.Size = new System.Drawing.Size(75, 23);
            this.btn3.TabIndex = 6;
            this.btn3.Text = "Annuleren";
            this.btn3.Click += new System.EventHandler(this.btn3_Click);
            // 
            // TextMsgBox
            // 
            this.AcceptButton = this.btnJa;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnNee;
            this.ClientSize = new System.Drawing.Size(376, 182);
            this.Controls.Add(this.btn3);
            this.Controls.Add(this.lblBijTextBox);
            this.Controls.Add(this.btnNee);
            this.Controls.Add(this.btnJa);
            this.Controls.Add(this.tbRemark);
            this.Controls.Add(this.lblMelding);
            this.Name = "TextMsgBox";
            this.Text = "";
            this.Load += new System.EventHandler(this.TextMsgBox_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

		private void TextMsgBox_Load(object sender, System.EventArgs e) {
			lblBijTextBox.Text = bijTextBox != null ? bijTextBox : GetString("OMSCHRIJVING"); 
            btn3.Text = GetString("ANNULEREN");
			// Buttons sit in slots at x 128, 210 and 292 of the design, scaled as the fonts scaled the
			// buttons (75 wide in the design), filled from the right. For OK, the
			// single button moves to 292. For OKCancel, the second button reads as cancel but
			// still returns DialogResult.No, and the first returns Yes even when it is labelled
			// OK.
			float slot = btnJa.Width / 75f;
			switch(knoppen){
				case MessageBoxButtons.OK :{
                    btnJa.Text = GetString("OK");  
                    btnJa.Left = (int)(292 * slot);
                    btnNee.Visible = false;
                    btn3.Visible = false;
                } break;
				case MessageBoxButtons.OKCancel :{
                    btnJa.Text = GetString("OK");
                    btnNee.Text = GetString("ANNULEREN");				
                    btnJa.Left = (int)(210 * slot);
                    btnNee.Left = (int)(292 * slot);
                    btn3.Visible = false;
                } break;
				case MessageBoxButtons.YesNo :{
                    btnJa.Text = GetString("JA");
                    btnNee.Text = GetString("NEE");
                    btnJa.Left = (int)(210 * slot);
                    btnNee.Left = (int)(292 * slot);
                    btn3.Visible = false;
                } break;
                case MessageBoxButtons.YesNoCancel: {
                    btnJa.Text = GetString("JA");
                    btnNee.Text = GetString("NEE");
                    btn3.Text = GetString("ANNULEREN");
                    btnJa.Left = (int)(128 * slot);
                    btnNee.Left = (int)(210 * slot);
                    btn3.Left = (int)(292 * slot);
                } break;
				// AbortRetryIgnore and RetryCancel fall back to the Yes/No layout.
				default :{
                    btnJa.Text = GetString("JA");
                    btnNee.Text = GetString("NEE");
                    btnJa.Left = (int)(210 * slot);
                    btnNee.Left = (int)(292 * slot);
                    btn3.Visible = false;
                } break;
			} 
		}

		/// <summary>
		/// btnNee carries DialogResult.No and is the form's CancelButton, so Esc also ends here and
		/// discards the typed text.
		/// </summary>
		private void btnNee_Click(object sender, System.EventArgs e){
			remark="";
			this.Close();
		}
		private void btnJa_Click(object sender, System.EventArgs e){
			// The button's DialogResult.Yes closes the modal form, so this handler only captures
			// the text.
			remark= tbRemark.Text;
		}
        private void btn3_Click(object sender, System.EventArgs e) {
            // btn3 has no DialogResult of its own, so closing a modal form this way returns
            // Cancel.
            this.Close();
        }
	}
}
