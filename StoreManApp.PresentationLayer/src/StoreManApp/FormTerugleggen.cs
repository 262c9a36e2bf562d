/*
 * Modal confirmation dialog for putting back the items, with a checkbox that chooses whether the
 * list shows item details. OK and Cancel close it with DialogResult OK or Cancel, and Enter and
 * Escape work as the same buttons. Scan2BoId (-1 until set) and ErrorNumber (0) are only held here
 * for the caller, while MetArtikelInfo reads and sets the checkbox itself.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using StoreManApp.PresentationLayer.Forms;

namespace StoreManApp
{
	/// <summary>
	/// Bevestiging van het terugleggen van de artikelen van een afgekeurd scanbericht, met de
	/// keuze of de teruglegglijst artikelinformatie toont.
	/// </summary>
	public class FormTerugleggen : StoreManFormDialogBase
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label lblVraag;
		private System.Windows.Forms.CheckBox chkMetArtikelInfo;
		private System.Windows.Forms.Button butOK;
		private System.Windows.Forms.Button butCancel;

		private int scan2BoId;
		private int errorNumber;

		public FormTerugleggen()
		{
			InitializeComponent();
			scan2BoId = -1;
			errorNumber = 0;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		public int Scan2BoId
		{
			get { return scan2BoId; }
			set { scan2BoId = value; }
		}

		public int ErrorNumber
		{
			get { return errorNumber; }
			set { errorNumber = value; }
		}

		public bool MetArtikelInfo
		{
			get { return chkMetArtikelInfo.Checked; }
			set { chkMetArtikelInfo.Checked = value; }
		}

		private void FormTerugleggen_Load(object sender, EventArgs e)
		{
			// Texts come from GetString on Load and replace the designer's Dutch defaults; the
			// title and the OK button share the TERUGLEGGEN key.
			Text = GetString("TERUGLEGGEN");
			lblVraag.Text = GetString("KIESTERUGLEGGEN");
			chkMetArtikelInfo.Text = GetString("METDETAILS");
			butOK.Text = GetString("TERUGLEGGEN");
			butCancel.Text = GetString("ANNULEREN");
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblVraag = new System.Windows.Forms.Label();
			this.chkMetArtikelInfo = new System.Windows.Forms.CheckBox();
			this.butOK = new System.Windows.Forms.Button();
			this.butCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblVraag
			// 
			this.lblVraag.Location = new System.Drawing.Point(8, 8);
			this.lblVraag.Name = "lblVraag";
			this.lblVraag.Size = new System.Drawing.Size(300, 48);
			// 
			// chkMetArtikelInfo
			// 
			this.chkMetArtikelInfo.Location = new System.Drawing.Point(8, 60);
			this.chkMetArtikelInfo.Name = "chkMetArtikelInfo";
			this.chkMetArtikelInfo.Size = new System.Drawing.Size(300, 20);
			this.chkMetArtikelInfo.TabIndex = 0;
			this.chkMetArtikelInfo.Text = "Met details";
			// 
			// butOK
			// 
			this.butOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.butOK.Location = new System.Drawing.Point(152, 92);
			this.butOK.Name = "butOK";
			this.butOK.Size = new System.Drawing.Size(75, 23);
			this.butOK.TabIndex = 1;
			this.butOK.Text = "Terugleggen";
			// 
			// butCancel
			// 
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.Location = new System.Drawing.Point(233, 92);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(75, 23);
			this.butCancel.TabIndex = 2;
			this.butCancel.Text = "Annuleren";
			// 
			// FormTerugleggen
			// 
			this.AcceptButton = this.butOK;
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size(316, 124);
			this.Controls.Add(this.lblVraag);
			this.Controls.Add(this.chkMetArtikelInfo);
			this.Controls.Add(this.butOK);
			this.Controls.Add(this.butCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormTerugleggen";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Terugleggen";
			this.Load += new System.EventHandler(this.FormTerugleggen_Load);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
