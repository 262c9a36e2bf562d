/*
 * Searches clients by number, name, first name, postcode, house number and phone, and returns the
 * chosen client number in ClientNr. With no hit, a message appears and the dialog stays open for
 * new criteria. With one hit, that client's number replaces the typed one. With several hits,
 * ClientBrowseForm lets the user pick one. The dialog closes with DialogResult.OK only after a
 * number has been settled.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using StoreManApp.BusinessLayer;

namespace StoreManApp.PresentationLayer.Forms
{
	/// <summary>
	/// Zoekt een (centrale) klant op nummer, naam, postcode/huisnummer of telefoon; bij meer
	/// dan een treffer kiest de gebruiker in ClientBrowseForm.
	/// </summary>
	public class FormZoekOsClient : StoreManFormDialogBase
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label lblKlantNr;
		private System.Windows.Forms.TextBox tbKlantNr;
		private System.Windows.Forms.Label lblNaam;
		private System.Windows.Forms.TextBox tbNaam;
		private System.Windows.Forms.Label lblVoornaam;
		private System.Windows.Forms.TextBox tbVoornaam;
		private System.Windows.Forms.Label lblPostcode;
		private System.Windows.Forms.TextBox tbPostcode;
		private System.Windows.Forms.Label lblHuisnr;
		private System.Windows.Forms.TextBox tbHuisnr;
		private System.Windows.Forms.Label lblTelefoon;
		private System.Windows.Forms.TextBox tbTelefoon;
		private System.Windows.Forms.Button butOK;
		private System.Windows.Forms.Button butCancel;

		private int languageId;

		public FormZoekOsClient()
		{
			InitializeComponent();
			languageId = 1043;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Returns the trimmed text of the number box. After OK it holds the chosen client number,
		/// and setting it before showing the form prefills the search.
		/// </summary>
		public string ClientNr
		{
			get { return tbKlantNr.Text.Trim(); }
			set { tbKlantNr.Text = value; }
		}

		public int LanguageId
		{
			get { return languageId; }
			set { languageId = value; }
		}

		/// <summary>
		/// Localised texts replace the designer captions.
		/// </summary>
		private void FormZoekOsClient_Load(object sender, EventArgs e)
		{
			Text = GetString("SELECTEEREENKLANT");
			lblKlantNr.Text = GetString("KLANTNR");
			lblNaam.Text = GetString("NAAM");
			lblVoornaam.Text = GetString("VOORNAAM");
			lblPostcode.Text = GetString("POSTCODE");
			lblHuisnr.Text = GetString("HUISNR");
			lblTelefoon.Text = GetString("TELEFOON");
			butOK.Text = GetString("&SELECTEER");
			butCancel.Text = GetString("ANNULEREN");
		}

		private void butOK_Click(object sender, EventArgs e)
		{
			// ds is assigned inside the try block. If LoadClientList throws, the cursor is
			// restored and the exception propagates, so the code after finally runs only with a
			// loaded set.
			DataSet ds;
			Cursor = Cursors.WaitCursor;
			try
			{
				// All six fields are trimmed and passed as they are, including empty ones.
				ds = new BlClient().LoadClientList(tbKlantNr.Text.Trim(), tbTelefoon.Text.Trim(), tbNaam.Text.Trim(),
					tbVoornaam.Text.Trim(), tbHuisnr.Text.Trim(), tbPostcode.Text.Trim());
			}
			finally
			{
				Cursor = Cursors.Default;
			}
			DataView view = ds.Tables[0].DefaultView;
			// The dialog stays open so the user can change the criteria.
			if (view.Count == 0)
			{
				MessageBox.Show(GetString("ONGELDIGKLANTNUMMER"));
				return;
			}
			if (view.Count == 1)
			{
				// For example, a search by phone alone fills the number box with the found
				// client's number.
				tbKlantNr.Text = view[0]["ClientNumber"].ToString();
			}
			else
			{
				ClientBrowseForm browse = new ClientBrowseForm();
				browse.ClientView = view;
				// The result and the selection are read before Dispose. A cancel or an empty
				// selection returns without closing this dialog.
				DialogResult result = browse.ShowDialog();
				string selected = browse.SelectedClientNr;
				browse.Dispose();
				if (result != DialogResult.OK || selected == string.Empty)
					return;
				tbKlantNr.Text = selected;
			}
			DialogResult = DialogResult.OK;
			Close();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Places a label and its box on row "row": the label at y = 12 + row·26 and the box at y =
		/// 8 + row·26. Row 3, for instance, gives 90 and 86. TabIndex equals the row, so tabbing
		/// follows rows 0 to 5, then the buttons at 6 and 7.
		/// </summary>
		private void AddField(System.Windows.Forms.Label label, System.Windows.Forms.TextBox box, string name, string text, int row)
		{
			label.Location = new System.Drawing.Point(8, 12 + row * 26);
			label.Name = "lbl" + name;
			label.Size = new System.Drawing.Size(100, 16);
			label.Text = text;
			box.Location = new System.Drawing.Point(112, 8 + row * 26);
			box.Name = "tb" + name;
			box.Size = new System.Drawing.Size(180, 20);
			box.TabIndex = row;
			this.Controls.Add(label);
			this.Controls.Add(box);
		}

		private void InitializeComponent()
		{
			this.lblKlantNr = new System.Windows.Forms.Label();
			this.tbKlantNr = new System.Windows.Forms.TextBox();
			this.lblNaam = new System.Windows.Forms.Label();
			this.tbNaam = new System.Windows.Forms.TextBox();
			this.lblVoornaam = new System.Windows.Forms.Label();
			this.tbVoornaam = new System.Windows.Forms.TextBox();
			this.lblPostcode = new System.Windows.Forms.Label();
			this.tbPostcode = new System.Windows.Forms.TextBox();
			this.lblHuisnr = new System.Windows.Forms.Label();
			this.tbHuisnr = new System.Windows.Forms.TextBox();
			this.lblTelefoon = new System.Windows.Forms.Label();
			this.tbTelefoon = new System.Windows.Forms.TextBox();
			this.butOK = new System.Windows.Forms.Button();
			this.butCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			AddField(this.lblKlantNr, this.tbKlantNr, "KlantNr", "Klantnr", 0);
			AddField(this.lblNaam, this.tbNaam, "Naam", "Naam", 1);
			AddField(this.lblVoornaam, this.tbVoornaam, "Voornaam", "Voornaam", 2);
			AddField(this.lblPostcode, this.tbPostcode, "Postcode", "Postcode", 3);
			AddField(this.lblHuisnr, this.tbHuisnr, "Huisnr", "Huisnr", 4);
			AddField(this.lblTelefoon, this.tbTelefoon, "Telefoon", "Telefoon", 5);
			// 
			// butOK
			// 
			this.butOK.Location = new System.Drawing.Point(136, 168);
			this.butOK.Name = "butOK";
			this.butOK.Size = new System.Drawing.Size(75, 23);
			this.butOK.TabIndex = 6;
			this.butOK.Text = "Selecteer";
			this.butOK.Click += new System.EventHandler(this.butOK_Click);
			// 
			// butCancel
			// 
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.Location = new System.Drawing.Point(217, 168);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(75, 23);
			this.butCancel.TabIndex = 7;
			this.butCancel.Text = "Annuleren";
			// 
			// FormZoekOsClient
			// 
			this.AcceptButton = this.butOK;
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size(300, 200);
			this.Controls.Add(this.butOK);
			this.Controls.Add(this.butCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormZoekOsClient";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Selecteer een klant";
			this.Load += new System.EventHandler(this.FormZoekOsClient_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
