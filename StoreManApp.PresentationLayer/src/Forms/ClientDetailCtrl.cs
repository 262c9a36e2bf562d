/*
 * Shows one customer in editable text boxes and saves the changes on the Opslaan button. Setters
 * only buffer values in fields, getters mostly read the text boxes, and the Load handler or
 * VulClientData copies the data into the controls. Client type 2 takes its data from the buffered
 * fields and is saved as a new or updated BlLocalClient. Any other type reads and writes the
 * BlClient object passed in through BlClientObject. Flags such as readOnly, geenKnoppen, nieuw and
 * bRentalMode decide, through SetKnoppenEnTextBoxen, which controls are visible, editable or
 * enabled. The host learns the outcome through the OnAfsluiten event.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using StoreManApp.BusinessLayer;
using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.Tools;

namespace StoreManApp.PresentationLayer.Forms
{
	/// <summary>
	/// Formulier waarop gegevens van een klant getoond worden
	/// </summary>
	public class ClientDetailCtrl : System.Windows.Forms.UserControl
	{
		#region Private Fields
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.TextBox tbKlantNr;
		private System.Windows.Forms.TextBox tbEmail;
		private System.Windows.Forms.TextBox tbTelefoon;
		private System.Windows.Forms.TextBox tbLand;
		private System.Windows.Forms.TextBox tbWoonplaats;
		private System.Windows.Forms.TextBox tbStraat;
		private System.Windows.Forms.TextBox tbVoornaam;
		private System.Windows.Forms.TextBox tbNaam;
		private System.Windows.Forms.Label lblTitel;
		private System.Windows.Forms.Button btnZoekWoonplaats;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.TextBox tbPostcode;
		private System.Windows.Forms.TextBox tbHuisnummer;
		private System.Windows.Forms.Button btnVerwijderen;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.LinkLabel linkEmail;
		private System.Windows.Forms.Label lblIdCardNumber;
		private System.Windows.Forms.TextBox tbIdCardNumber;
		private System.Windows.Forms.Button butBlockClient;
		private System.Windows.Forms.Label lblReden;
		private System.Windows.Forms.Label lblBlockReason;
		private System.Windows.Forms.Label lblGeblokkeerd;
		private System.Windows.Forms.ComboBox cmbSalutation;
		private System.Windows.Forms.DateTimePicker dtpGebdat;

		/// <summary>
		/// Values passed in through the public setters are held here and reach the text boxes only
		/// when VulClientData runs, and only for client type 2. Type 1 copies its data straight
		/// from blClient instead.
		/// </summary>
		private string sClientNr;
		private int nClientId;
		private string sUILocalClientNr;
		private string sLastName;
		private string sFirstName;
		private string sPhoneNumber;
		private System.Windows.Forms.Label label1;
		private DateTime dBirthDate;
		private string sStreetNo;
		private string sStreetName;
		private string sCity;
		private int nCityId;
		private string sCountryName;
		private string sPostalCode;
		private string sEmail;
		private int nSalutationId;
		private string sIdCardNumber;
		private Boolean bIsBlocked;
		private Boolean bRentalMode;
		private string sBlockedReason;
		/// <summary>
		/// True for a client that has not been saved yet. The name box is then cleared and focused,
		/// and the delete button stays hidden.
		/// </summary>
		private Boolean nieuw;
		/// <summary>
		/// When true, all buttons are hidden and SetKnoppenEnTextBoxen makes every editable field
		/// read-only.
		/// </summary>
		private Boolean geenKnoppen;
		/// <summary>
		/// It is -1 until ClientType is set. The setter then keeps it at 1 for a regular client or
		/// 2 for a local one.
		/// </summary>
		private int clientType;
		private Boolean readOnly;
		private Boolean chgOnly;
		private BlClient blClient;
		/// <summary>
		/// Only the delete handler assigns this, so it stays at its default unless a delete was
		/// confirmed.
		/// </summary>
		private DialogResult result;
		private LORROLIOResourceManager rcManager;

		#endregion Private Fields

		#region Events
		/// <summary>
		/// The host receives OK after a save or a delete attempt, and Cancel from the cancel
		/// button.
		/// </summary>
		public delegate void Afsluiten(DialogResult result);
		public event Afsluiten OnAfsluiten;

		#endregion Events

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The designer-created container is disposed only on an explicit Dispose, not during
			// finalisation.
			if (disposing) 
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

        private void InitializeComponent()
        {
            this.label14 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.tbKlantNr = new System.Windows.Forms.TextBox();
            this.tbEmail = new System.Windows.Forms.TextBox();
            this.tbTelefoon = new System.Windows.Forms.TextBox();
            this.tbLand = new System.Windows.Forms.TextBox();
            this.tbWoonplaats = new System.Windows.Forms.TextBox();
            this.tbStraat = new System.Windows.Forms.TextBox();
            this.tbVoornaam = new System.Windows.Forms.TextBox();
            this.tbNaam = new System.Windows.Forms.TextBox();
            this.lblTitel = new System.Windows.Forms.Label();
            this.btnZoekWoonplaats = new System.Windows.Forms.Button();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.tbPostcode = new System.Windows.Forms.TextBox();
            this.tbHuisnummer = new System.Windows.Forms.TextBox();
            this.btnVerwijderen = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.linkEmail = new System.Windows.Forms.LinkLabel();
            this.lblIdCardNumber = new System.Windows.Forms.Label();
            this.tbIdCardNumber = new System.Windows.Forms.TextBox();
            this.butBlockClient = new System.Windows.Forms.Button();
            this.lblReden = new System.Windows.Forms.Label();
            this.lblBlockReason = new System.Windows.Forms.Label();
            this.lblGeblokkeerd = new System.Windows.Forms.Label();
            this.cmbSalutation = new System.Windows.Forms.ComboBox();
            this.dtpGebdat = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(8, 13);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(31, 13);
            this.label14.TabIndex = 36;
            this.label14.Text = "Klant";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(8, 193);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(61, 13);
            this.label5.TabIndex = 35;
            this.label5.Text = "E-mailadres";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(8, 168);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(61, 13);
            this.label8.TabIndex = 34;
            this.label8.Text = "Telefoonnr.";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(8, 143);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(31, 13);
            this.label9.TabIndex = 33;
            this.label9.Text = "Land";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(163, 118);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(47, 13);
            this.label10.TabIndex = 32;
            this.label10.Text = "Woonpl.";
            this.label10.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(8, 93);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(35, 13);
            this.label11.TabIndex = 31;
            this.label11.Text = "Straat";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(8, 68);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(55, 13);
            this.label12.TabIndex = 30;
            this.label12.Text = "Voornaam";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(8, 43);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(64, 13);
            this.label13.TabIndex = 29;
            this.label13.Text = "Achternaam";
            // 
            // tbKlantNr
            // 
            this.tbKlantNr.Location = new System.Drawing.Point(74, 9);
            this.tbKlantNr.Name = "tbKlantNr";
            this.tbKlantNr.ReadOnly = true;
            this.tbKlantNr.Size = new System.Drawing.Size(83, 20);
            this.tbKlantNr.TabIndex = 2;
            // 
            // tbEmail
            // 
            this.tbEmail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbEmail.Location = new System.Drawing.Point(74, 190);
            this.tbEmail.Name = "tbEmail";
            this.tbEmail.Size = new System.Drawing.Size(168, 20);
            this.tbEmail.TabIndex = 14;
            this.tbEmail.TextChanged += new System.EventHandler(this.tbEmail_TextChanged);
            // 
            // tbTelefoon
            // 
            this.tbTelefoon.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbTelefoon.Location = new System.Drawing.Point(74, 165);
            this.tbTelefoon.Name = "tbTelefoon";
            this.tbTelefoon.Size = new System.Drawing.Size(119, 20);
            this.tbTelefoon.TabIndex = 12;
            // 
            // tbLand
            // 
            this.tbLand.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbLand.Location = new System.Drawing.Point(74, 140);
            this.tbLand.Name = "tbLand";
            this.tbLand.ReadOnly = true;
            this.tbLand.Size = new System.Drawing.Size(168, 20);
            this.tbLand.TabIndex = 11;
            // 
            // tbWoonplaats
            // 
            this.tbWoonplaats.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbWoonplaats.Location = new System.Drawing.Point(235, 115);
            this.tbWoonplaats.Name = "tbWoonplaats";
            this.tbWoonplaats.ReadOnly = true;
            this.tbWoonplaats.Size = new System.Drawing.Size(144, 20);
            this.tbWoonplaats.TabIndex = 10;
            // 
            // tbStraat
            // 
            this.tbStraat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbStraat.Location = new System.Drawing.Point(74, 90);
            this.tbStraat.Name = "tbStraat";
            this.tbStraat.Size = new System.Drawing.Size(168, 20);
            this.tbStraat.TabIndex = 6;
            // 
            // tbVoornaam
            // 
            this.tbVoornaam.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbVoornaam.Location = new System.Drawing.Point(74, 65);
            this.tbVoornaam.Name = "tbVoornaam";
            this.tbVoornaam.Size = new System.Drawing.Size(168, 20);
            this.tbVoornaam.TabIndex = 5;
            // 
            // tbNaam
            // 
            this.tbNaam.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbNaam.Location = new System.Drawing.Point(74, 40);
            this.tbNaam.Name = "tbNaam";
            this.tbNaam.Size = new System.Drawing.Size(168, 20);
            this.tbNaam.TabIndex = 3;
            this.tbNaam.TextChanged += new System.EventHandler(this.tbNaam_TextChanged);
            // 
            // lblTitel
            // 
            this.lblTitel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTitel.AutoSize = true;
            this.lblTitel.Location = new System.Drawing.Point(253, 44);
            this.lblTitel.Name = "lblTitel";
            this.lblTitel.Size = new System.Drawing.Size(27, 13);
            this.lblTitel.TabIndex = 48;
            this.lblTitel.Text = "Titel";
            // 
            // btnZoekWoonplaats
            // 
            this.btnZoekWoonplaats.Location = new System.Drawing.Point(211, 113);
            this.btnZoekWoonplaats.Name = "btnZoekWoonplaats";
            this.btnZoekWoonplaats.Size = new System.Drawing.Size(24, 23);
            this.btnZoekWoonplaats.TabIndex = 9;
            this.btnZoekWoonplaats.Text = "...";
            this.btnZoekWoonplaats.UseVisualStyleBackColor = true;
            this.btnZoekWoonplaats.Click += new System.EventHandler(this.btnZoekWoonplaats_Click);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(8, 118);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(52, 13);
            this.label15.TabIndex = 46;
            this.label15.Text = "Postcode";
            // 
            // label16
            // 
            this.label16.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(253, 94);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(40, 13);
            this.label16.TabIndex = 45;
            this.label16.Text = "Huisnr.";
            // 
            // tbPostcode
            // 
            this.tbPostcode.Location = new System.Drawing.Point(74, 115);
            this.tbPostcode.Name = "tbPostcode";
            this.tbPostcode.Size = new System.Drawing.Size(58, 20);
            this.tbPostcode.TabIndex = 8;
            // 
            // tbHuisnummer
            // 
            this.tbHuisnummer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbHuisnummer.Location = new System.Drawing.Point(293, 90);
            this.tbHuisnummer.Name = "tbHuisnummer";
            this.tbHuisnummer.Size = new System.Drawing.Size(86, 20);
            this.tbHuisnummer.TabIndex = 7;
            // 
            // btnVerwijderen
            // 
            this.btnVerwijderen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnVerwijderen.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnVerwijderen.Location = new System.Drawing.Point(141, 303);
            this.btnVerwijderen.Name = "btnVerwijderen";
            this.btnVerwijderen.Size = new System.Drawing.Size(75, 23);
            this.btnVerwijderen.TabIndex = 15;
            this.btnVerwijderen.Text = "Verwijderen";
            this.btnVerwijderen.UseVisualStyleBackColor = true;
            this.btnVerwijderen.Visible = false;
            this.btnVerwijderen.Click += new System.EventHandler(this.btnVerwijderen_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Enabled = false;
            this.btnOk.Location = new System.Drawing.Point(223, 303);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "Opslaan";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(305, 303);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Annuleren";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // linkEmail
            // 
            this.linkEmail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.linkEmail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.linkEmail.Location = new System.Drawing.Point(241, 190);
            this.linkEmail.Name = "linkEmail";
            this.linkEmail.Size = new System.Drawing.Size(138, 20);
            this.linkEmail.TabIndex = 49;
            this.linkEmail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.linkEmail.Visible = false;
            // 
            // lblIdCardNumber
            // 
            this.lblIdCardNumber.AutoSize = true;
            this.lblIdCardNumber.Location = new System.Drawing.Point(8, 217);
            this.lblIdCardNumber.Name = "lblIdCardNumber";
            this.lblIdCardNumber.Size = new System.Drawing.Size(58, 13);
            this.lblIdCardNumber.TabIndex = 50;
            this.lblIdCardNumber.Text = "ID-nummer";
            // 
            // tbIdCardNumber
            // 
            this.tbIdCardNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbIdCardNumber.Location = new System.Drawing.Point(75, 214);
            this.tbIdCardNumber.Name = "tbIdCardNumber";
            this.tbIdCardNumber.Size = new System.Drawing.Size(167, 20);
            this.tbIdCardNumber.TabIndex = 51;
            // 
            // butBlockClient
            // 
            this.butBlockClient.Location = new System.Drawing.Point(235, 8);
            this.butBlockClient.Name = "butBlockClient";
            this.butBlockClient.Size = new System.Drawing.Size(144, 23);
            this.butBlockClient.TabIndex = 52;
            this.butBlockClient.Text = "Blokkeren";
            this.butBlockClient.UseVisualStyleBackColor = true;
            this.butBlockClient.Click += new System.EventHandler(this.butBlockClient_Click);
            // 
            // lblReden
            // 
            this.lblReden.AutoSize = true;
            this.lblReden.Location = new System.Drawing.Point(8, 244);
            this.lblReden.Name = "lblReden";
            this.lblReden.Size = new System.Drawing.Size(39, 13);
            this.lblReden.TabIndex = 53;
            this.lblReden.Text = "Reden";
            // 
            // lblBlockReason
            // 
            this.lblBlockReason.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblBlockReason.Location = new System.Drawing.Point(75, 244);
            this.lblBlockReason.Name = "lblBlockReason";
            this.lblBlockReason.Size = new System.Drawing.Size(304, 56);
            this.lblBlockReason.TabIndex = 54;
            this.lblBlockReason.Text = "<Reden>";
            // 
            // lblGeblokkeerd
            // 
            this.lblGeblokkeerd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblGeblokkeerd.AutoSize = true;
            this.lblGeblokkeerd.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblGeblokkeerd.ForeColor = System.Drawing.Color.Red;
            this.lblGeblokkeerd.Location = new System.Drawing.Point(8, 308);
            this.lblGeblokkeerd.Name = "lblGeblokkeerd";
            this.lblGeblokkeerd.Size = new System.Drawing.Size(98, 13);
            this.lblGeblokkeerd.TabIndex = 55;
            this.lblGeblokkeerd.Text = "GEBLOKKEERD";
            // 
            // cmbSalutation
            // 
            this.cmbSalutation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbSalutation.FormattingEnabled = true;
            this.cmbSalutation.Location = new System.Drawing.Point(293, 40);
            this.cmbSalutation.Name = "cmbSalutation";
            this.cmbSalutation.Size = new System.Drawing.Size(86, 21);
            this.cmbSalutation.TabIndex = 56;
            // 
            // dtpGebdat
            // 
            this.dtpGebdat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dtpGebdat.Checked = false;
            this.dtpGebdat.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpGebdat.Location = new System.Drawing.Point(281, 165);
            this.dtpGebdat.Name = "dtpGebdat";
            this.dtpGebdat.ShowCheckBox = true;
            this.dtpGebdat.Size = new System.Drawing.Size(99, 20);
            this.dtpGebdat.TabIndex = 57;
            this.dtpGebdat.ValueChanged += new System.EventHandler(this.dtpGebdat_ValueChanged);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(219, 169);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 13);
            this.label1.TabIndex = 58;
            this.label1.Text = "Geb.datum";
            // 
            // ClientDetailCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dtpGebdat);
            this.Controls.Add(this.cmbSalutation);
            this.Controls.Add(this.lblGeblokkeerd);
            this.Controls.Add(this.lblBlockReason);
            this.Controls.Add(this.lblReden);
            this.Controls.Add(this.butBlockClient);
            this.Controls.Add(this.tbIdCardNumber);
            this.Controls.Add(this.lblIdCardNumber);
            this.Controls.Add(this.linkEmail);
            this.Controls.Add(this.btnVerwijderen);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.tbPostcode);
            this.Controls.Add(this.tbHuisnummer);
            this.Controls.Add(this.lblTitel);
            this.Controls.Add(this.btnZoekWoonplaats);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.tbKlantNr);
            this.Controls.Add(this.tbEmail);
            this.Controls.Add(this.tbTelefoon);
            this.Controls.Add(this.tbLand);
            this.Controls.Add(this.tbWoonplaats);
            this.Controls.Add(this.tbStraat);
            this.Controls.Add(this.tbVoornaam);
            this.Controls.Add(this.tbNaam);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label13);
            this.MinimumSize = new System.Drawing.Size(323, 220);
            this.Name = "ClientDetailCtrl";
            this.Size = new System.Drawing.Size(390, 336);
            this.Load += new System.EventHandler(this.ClientDetailCtrl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

		#region Public Methods

		public LORROLIOResourceManager ResourceManager
		{
			get
			{
				return rcManager;
			}

			set
			{
				rcManager = value;
			}
		}

		/// <summary>
		/// At design time no resource manager exists, so the key itself is shown as the text. At
		/// run time ResourceManager must be assigned before the control loads, because
		/// ZetFormTeksten calls this for every label.
		/// </summary>
		public string GetString(string sName)
		{
			string sReturn;
			if(!DesignMode)
			{
				sReturn=rcManager.GetString(sName);
			}
			else
			{
				sReturn=sName;
			}
			return sReturn;
		}

		// Tijdelijke functie om stringtabel te kunnen opbouwen:
		public string NC(string sName)
		{
			// Returns the argument unchanged, so literal strings such as the data column names
			// pass straight through.
			return sName;
		}

		/// <summary>
		/// Geeft het formulier een aantal defaultwaarden
		/// </summary>
		public ClientDetailCtrl()
		{
			InitializeComponent();

			// The value -1 marks an id that is not set and DateTime.MinValue marks a missing birth
			// date. The rest of the control tests for these same values.
			sClientNr = "";
			nClientId = -1;
			sUILocalClientNr = null;
			sLastName = null;
			sFirstName = null;
			sPhoneNumber = null;
			dBirthDate = DateTime.MinValue;
			sStreetNo = null;
			sStreetName = null;
			sCity = null;
			nCityId = -1;
			sCountryName = null;
			sPostalCode = null;
			sEmail = null;
			nSalutationId = -1;
			nieuw = false;
			geenKnoppen = false;
			clientType = -1;
			chgOnly = false;
			sIdCardNumber = null;
			bIsBlocked = false;
			sBlockedReason = null;
			bRentalMode = false;
		}

		/// <summary>
		/// Knop OK
		/// </summary>
		public Button ClientDetailCtrlBtnOk
		{
			get
			{
				return btnOk;
			}
		}

		/// <summary>
		/// Knop Cancel
		/// </summary>
		public Button ClientDetailCtrlBtnCancel
		{
			get
			{
				return btnCancel;
			}
		}

		public DialogResult Result
		{
			get
			{
				return result;
			}
		}

		/// <summary>
		/// Klantnummer
		/// </summary>
		public string ClientNr
		{
			get
			{
				// Reads the text box rather than sClientNr, so a value set through this property
				// is only returned after VulClientData has copied it into tbKlantNr.
				return tbKlantNr.Text.Trim();
			}

			set
			{
				if (!DesignMode)
				{
					sClientNr = value;
				}
			}
		}

		/// <summary>
		/// ID van de klant.
		/// </summary>
		public int ClientId
		{
			get
			{
				return nClientId;
			}

			set
			{
				if (!DesignMode)
				{
					nClientId = value;
				}
			}
		}

		/// <summary>
		/// Lokaal ID van de klant
		/// </summary>
		public string UILocalClientNr
		{
			get
			{
				// Returns the same text box as ClientNr. The buffered sUILocalClientNr is never
				// shown.
				return tbKlantNr.Text.Trim();
			}

			set
			{
				if (!DesignMode)
				{
					sUILocalClientNr = value;
				}
			}
		}

		/// <summary>
		/// Achternaam van de klant
		/// </summary>
		public string LastName
		{
			get
			{
				return tbNaam.Text.Trim();
			}

			set
			{
				if (!DesignMode)
				{
					sLastName = value;
				}
			}
		}

		/// <summary>
		/// Voornaam van de klant
		/// </summary>
		public string FirstName
		{
			get
			{
				return tbVoornaam.Text.Trim();
			}

			set
			{
				if (!DesignMode)
				{
					sFirstName = value;
				}
			}
		}

		/// <summary>
		/// Telefoonnummer van de klant
		/// </summary>
		public string PhoneNumber
		{
			get
			{
				return tbTelefoon.Text.Trim();
			}

			set
			{
				if (!DesignMode)
				{
					sPhoneNumber = value;
				}
			}
		}

		public DateTime BirthDate
		{
			get
			{
				// An unticked picker counts as no birth date and returns DateTime.MinValue, the
				// same value btnOk_Click stores for an empty date.
				if (dtpGebdat.Checked)
				{
					return dtpGebdat.Value;
				}
				else
				{
					return DateTime.MinValue;
				}
			}

			set
			{
				if (!DesignMode)
				{
					dBirthDate = value;
				}
			}
		}

		/// <summary>
		/// Huisnummer van het adres van de klant
		/// </summary>
		public string StreetNo
		{
			get
			{
				return tbHuisnummer.Text.Trim();
			}

			set
			{
				if (!DesignMode)
				{
					sStreetNo = value;
				}
			}
		}

		/// <summary>
		/// Straat van het adres van de klant
		/// </summary>
		public string StreetName
		{
			get
			{
				return tbStraat.Text.Trim();
			}

			set
			{
				if (!DesignMode)
				{
					sStreetName = value;
				}
			}
		}

		public string City
		{
			get
			{
				return tbWoonplaats.Text.Trim();
			}
		}

		/// <summary>
		/// Geeft de woonplaats van de klant
		/// </summary>
		public int CityId
		{
			set
			{
				// Looks up the area and its country, so an id can be turned into a place name and
				// country name without the picker. The id -1, or an area that fails to load,
				// clears both names. Only the buffered fields change here; the text boxes are
				// untouched until VulClientData runs.
				nCityId = value;
				if (!DesignMode)
				{
					if (nCityId != -1)
					{
						BlArea blArea = new BlArea();
						blArea.AreaId = nCityId;
						if (blArea.LoadById())
						{
							sCity = blArea.AreaName;
							BlCountry blCountry = new BlCountry();
							blCountry.IPUCountryCode = blArea.IPUCountryCode;
							if (blCountry.LoadById())
							{
								// If the country lookup fails, the earlier country name is kept.
								CountryName = blCountry.CountryName;
							}
						}
						else
						{
							sCity = String.Empty;
							CountryName = String.Empty;
						}
					}
					else
					{
						sCity = String.Empty;
						CountryName = String.Empty;
					}
				}
			}
		}

		/// <summary>
		/// Geeft het land van de klant
		/// </summary>
		public string CountryName
		{
			get
			{
				return tbLand.Text.Trim();
			}

			set
			{
				if (!DesignMode)
				{
					sCountryName = value;
				}
			}
		}
		/// <summary>
		/// Geeft de Postcode van de klant
		/// </summary>
		public string PostalCode
		{
			get
			{
				return tbPostcode.Text.Trim();
			}

			set
			{
				if (!DesignMode)
				{
					sPostalCode = value;
				}
			}
		}

		/// <summary>
		/// Geeft het E-mailadres van de klant
		/// </summary>
		public string Email
		{
			get
			{
				return tbEmail.Text.Trim();
			}

			set
			{
				if (!DesignMode)
				{
					sEmail = value;
				}
			}
		}

		/// <summary>
		/// Geeft het geselecteerde Salutation ID
		/// </summary>
		public int SalutationId
		{
			get
			{
				// SelectedValue holds the SalutationId column of the bound table. With nothing
				// selected, -1 is returned.
				if (cmbSalutation.SelectedValue!=null)
					return Convert.ToInt32(cmbSalutation.SelectedValue);
				return -1;
			}

			set
			{
				if (!DesignMode)
				{
					nSalutationId = value;
				}
			}
		}

		/// <summary>
		/// klant heeft als type 1 normaal of 2 lokaal; andere waarden worden 1
		/// </summary>
		public int ClientType
		{
			get
			{
				return clientType;
			}

			set
			{
				if (!DesignMode)
				{
					// Any value other than 1 or 2 becomes 1; for example 0 or 5 turn into a
					// regular client. Local clients have no birth date, so the picker and its
					// label are hidden for them. Regular clients start with the date unticked.
					clientType = value;

					if (clientType != 1 && clientType != 2)
					{
						clientType = 1;
					}

					if (clientType == 2)
					{
						dtpGebdat.Visible = false;
						label1.Visible = false;
					}
					else
					{
						dtpGebdat.Checked = false;
					}
				}
			}
		}

		/// <summary>
		/// Het klanten Id wordt opgevraagd.
		/// </summary>
		public int Id
		{
			get
			{
				return nClientId;
			}
		}

		/// <summary>
		/// Geeft aan of de klant geblokkeerd is
		/// </summary>
		public Boolean IsBlocked
		{
			get
			{
				return bIsBlocked;
			}

			set
			{
				if (!DesignMode)
				{
					bIsBlocked = value;
				}
			}
		}

		/// <summary>
		/// ID-kaartnummer van de klant
		/// </summary>
		public string IdCardNumber
		{
			get
			{
				// Returns the stored value, not the text box. The box is filled from blClient in
				// VulClientData and read directly in btnOk_Click.
				return sIdCardNumber;
			}

			set
			{
				if (!DesignMode)
				{
					sIdCardNumber = value;
				}
			}
		}

		/// <summary>
		/// Reden waarom de klant geblokkeerd is
		/// </summary>
		public String BlockedReason
		{
			get
			{
				return sBlockedReason;
			}

			set
			{
				if (!DesignMode)
				{
					sBlockedReason = value;
				}
			}
		}

		/// <summary>
		/// Items voor verhuur
		/// </summary>
		public Boolean RentalMode
		{
			get
			{
				return bRentalMode;
			}

			set
			{
				// Applies the same visibility rules as SetKnoppenEnTextBoxen straight away. The
				// block button is only shown when geenKnoppen is already false, so setting
				// GeenKnoppen first keeps the button hidden.
				bRentalMode = value;
				if (bRentalMode)
				{
					tbIdCardNumber.Visible = true;
					lblIdCardNumber.Visible = true;
					if (!geenKnoppen)
					{
						butBlockClient.Visible = true;
					}
					lblBlockReason.Visible = true;
					lblReden.Visible = true;
				}
				else
				{
					tbIdCardNumber.Visible = false;
					lblIdCardNumber.Visible = false;

					butBlockClient.Visible = false;
					lblBlockReason.Visible = false;
					lblGeblokkeerd.Visible = false;
					lblReden.Visible = false;
				}
			}
		}

		/// <summary>
		/// Geeft aan of deze klant nieuw is.
		/// </summary>
		public Boolean Nieuw
		{
			set
			{
				if (!DesignMode)
				{
					// Only shows the delete button for existing clients here.
					// SetKnoppenEnTextBoxen narrows this further to local clients.
					nieuw = value;
					btnVerwijderen.Visible = !nieuw;
				}
			}
		}

		/// <summary>
		/// Indien meer klanten in het scherm worden getoond en er wordt op een klant gedubbelklikt dan dient het scherm in Readonly gezet te worden
		/// </summary>
		public Boolean ReadOnly
		{
			set
			{
				if (!DesignMode)
				{
					readOnly = value;
					// OK stays disabled in read-only mode and while the last name is empty. The
					// field state is then applied at once.
					btnOk.Enabled = !readOnly && tbNaam.Text.Trim().Length > 0;
					SetKnoppenEnTextBoxen();
				}
			}
		}

		/// <summary>
		/// Geeft aan dat enkel de MC aangepast mag worden
		/// </summary>
		public Boolean ChgOnly
		{
			set
			{
				if (!DesignMode)
				{
					chgOnly = value;
				}
			}
		}

		/// <summary>
		/// Verwijdert de knoppen uit het scherm
		/// </summary>
		public Boolean GeenKnoppen
		{
			set
			{
				// Only ever hides buttons. Setting it back to false does not show them again.
				geenKnoppen = value;
				if (!DesignMode && geenKnoppen)
				{
					btnOk.Visible = false;
					btnCancel.Visible = false;
					btnVerwijderen.Visible = false;
					butBlockClient.Visible = false;
				}
			}
		}

		/// <summary>
		/// Vraagt het BL-object op wat ondersteunend is aan dit scherm.
		/// </summary>
		public BlClient BlClientObject
		{
			get
			{
				return blClient;
			}

			set
			{
				if (!DesignMode)
				{
					// Copies id, number and the new-client flag from the object. A non-negative id
					// makes the Load handler call VulClientData, so this must be set before the
					// control loads.
					blClient = value;
					if (blClient != null)
					{
						nClientId = blClient.ClientId;
						sClientNr = blClient.ClientNr;
						nieuw = blClient.IsNewClient;
					}
				}
			}
		}
		#endregion Public Methods

		#region Private Methods
		private void ClientDetailCtrl_Load(object sender, EventArgs e)
		{
			// De afhankelijkheid van SecurityCache.GetInstance() is erg groot. Het object wordt
			// in heel veel methods en propagates gebruikt. Een oplossing kan zijn om
			// SecurityCache.GetInstance() eenmalig op te halen en dat object doorgeven aan andere methods.
			// Of om SecurityCache-eigenschappen die veel gebruikt worden statisch te maken.
			SecurityCache oCache = SecurityCache.GetInstance();

			// Texts are set before the design-mode check, so the designer shows the resource keys.
			ZetFormTeksten();

			// The label auto-sizes to its translated text and is then moved to end exactly at the
			// left edge of the date picker.
			label1.Left = dtpGebdat.Left - label1.Width;

			if (DesignMode)
				return;

			btnVerwijderen.Enabled = !readOnly && !chgOnly;	//verwijderen mag niet indien enkel de MC mag worden aangepast

			// De salutations kunnen niet eerder worden opgezocht als na het opzoeken van de dbinfo omdat
			// in het resource-bestand niet de definitieve culture heeft gestaan en het Design-time
			// goed zou crashen bij gebruik van het constructor.
			DataSet oDS = BlSalutationDesc.GetSalutationsPerLanguage(oCache.LanguageId);
			// The salutation table is bound before VulClientData, so the SelectedValue assignment
			// there can find a matching row.
			cmbSalutation.DataSource = oDS.Tables[0];
			cmbSalutation.DisplayMember = NC("Salutation");
			cmbSalutation.ValueMember = NC("SalutationId");

			// Data is only loaded when a client id has been supplied; otherwise the form stays
			// empty for a new entry.
			lblBlockReason.Text = String.Empty;
			if (nClientId != -1)
			{
				VulClientData();
			}
		}

		private void ZetFormTeksten()
		{
			label1.Text = GetString("GEBDATUM");
			label14.Text = GetString("KLANT");
			label13.Text = GetString("LastName");
			label12.Text = GetString("FirstName");
			label11.Text = GetString("STRAAT");
			label15.Text = GetString("FSIlblPostcode");
			label9.Text = GetString("LAND");
			label8.Text = GetString("TELEFOONNR");
			label5.Text = GetString("FSIlblEMail");
			lblIdCardNumber.Text = GetString("IDNUMMER");
			lblReden.Text = GetString("Reden");
			lblGeblokkeerd.Text = GetString("GEBLOKKEERD");
			butBlockClient.Text = GetString("BLOKKEREN");
			lblTitel.Text = GetString("TITEL");
			label16.Text = GetString("HUISNR");
			label10.Text = GetString("Woonpl");
			btnVerwijderen.Text = GetString("VERWIJDEREN");
			btnOk.Text = GetString("OPSLAAN");
			btnCancel.Text = GetString("ANNULEREN");
		}

		/// <summary>
		/// Vult de textvelden met gegevens
		/// </summary>
		public void VulClientData()
		{
			if (DesignMode)
				return;

			// For type 2 the buffered fields set by the host are used. Every other type reads
			// blClient, which must then be set, or a NullReferenceException follows.
			tbKlantNr.Text = sClientNr;
			if (clientType == 2)
			{
				cmbSalutation.SelectedValue = nSalutationId;
				tbVoornaam.Text = sFirstName;
				tbNaam.Text = sLastName;
				tbStraat.Text = sStreetName;
				tbHuisnummer.Text = sStreetNo;
				tbPostcode.Text = sPostalCode;
				tbWoonplaats.Text = sCity;
				tbLand.Text = sCountryName;
				tbTelefoon.Text = sPhoneNumber;
				tbEmail.Text = sEmail;
				linkEmail.Text = sEmail;
			}
			else
			{
				cmbSalutation.SelectedValue=blClient.SalutationId;
				tbVoornaam.Text = blClient.FirstName;
				tbNaam.Text = blClient.LastName;
				tbStraat.Text = blClient.StreetName;
				tbHuisnummer.Text = blClient.StreetNo;
				tbPostcode.Text = blClient.PostalCode;
				tbWoonplaats.Text = blClient.City;
				// The city id is kept separately because the city text box is read-only and only
				// the picker or this copy can change it.
				nCityId = blClient.CityId;
				tbLand.Text = blClient.CountryName;
				tbTelefoon.Text = blClient.PhoneNumber;
				// A MinValue birth date is shown as an unticked picker rather than as the earliest
				// date.
				if (blClient.BirthDate==DateTime.MinValue)
				{
					dtpGebdat.Checked=false;
				} 
				else
				{
					dtpGebdat.Checked=true;
					dtpGebdat.Value=blClient.BirthDate;
				}
				tbEmail.Text = blClient.Email;
				linkEmail.Text = blClient.Email;
				tbIdCardNumber.Text = blClient.IdCardNumber;
				IsBlocked = blClient.IsBlocked;
				lblBlockReason.Text = blClient.BlockedReason;

				// The block button becomes a release button for blocked clients. The red label
				// only appears in rental mode.
				if (IsBlocked)
				{
					butBlockClient.Text = GetString("VRIJGEVEN");
					if (bRentalMode)
					{
						lblGeblokkeerd.Visible = true;
					}
				}
				else
				{
					butBlockClient.Text = GetString("BLOKKEREN");
					lblGeblokkeerd.Visible = false;
				}
			}

			if (nieuw)
			{
				// A new client starts with an empty name, and OK stays disabled until
				// tbNaam_TextChanged sees some text.
				tbNaam.Text = "";
				tbNaam.Select();
			}
			else
			{
				btnOk.Enabled = true;
				btnOk.Focus();
				btnOk.Select();
			}
			
			// Buttons are hidden again because the rental-mode and delete logic above may have
			// made them visible.
			if (geenKnoppen)
			{
				btnOk.Visible = false;
				btnCancel.Visible = false;
				btnVerwijderen.Visible = false;
				butBlockClient.Visible = false;
			}
			SetKnoppenEnTextBoxen();
		}

		private void SetKnoppenEnTextBoxen()
		{
			if (DesignMode)
				return;

			Boolean bReadOnly = false;

			// Both the button-less view and read-only mode lock every editable field.
			if (geenKnoppen || readOnly)
			{
				bReadOnly = true;
			}

			// Als de edit-knop wordt uitgevoerd of het scherm is via de detail-knop geopend
			if (bRentalMode)
			{
				tbIdCardNumber.Visible = true;
				lblIdCardNumber.Visible = true;
				if (!geenKnoppen)
				{
					butBlockClient.Visible = true;
				}
				lblBlockReason.Visible = true;
				lblReden.Visible = true;
			}
			else
			{
				tbIdCardNumber.Visible = false;
				lblIdCardNumber.Visible = false;

				butBlockClient.Visible = false;
				lblBlockReason.Visible = false;
				lblReden.Visible = false;
			}
			
			tbNaam.ReadOnly = bReadOnly;
			tbVoornaam.ReadOnly = bReadOnly;
			tbStraat.ReadOnly = bReadOnly;
			// City and country are always read-only; they only change through the city picker.
			tbWoonplaats.ReadOnly = true;
			tbLand.ReadOnly = true;
			tbTelefoon.ReadOnly = bReadOnly;
			tbEmail.ReadOnly = bReadOnly;
			cmbSalutation.Enabled = !bReadOnly;
			tbHuisnummer.ReadOnly = bReadOnly;
			tbPostcode.ReadOnly = bReadOnly;
			tbIdCardNumber.ReadOnly = bReadOnly;
			
			butBlockClient.Enabled = !bReadOnly;
			btnZoekWoonplaats.Enabled = !bReadOnly;

			if (bReadOnly)
			{
				btnZoekWoonplaats.Enabled = false;
				btnOk.Text = NC("OK");
				lblTitel.Enabled = true;
				if (geenKnoppen)
				{
					linkEmail.Visible = true;
				}
			}
			else
			{
				if (clientType == 2)
				{
					// The title cannot be edited for local clients and is skipped in the tab
					// order.
					lblTitel.Enabled = false;
					cmbSalutation.Enabled = false;
					cmbSalutation.TabStop = false;
				}
				
				if (!geenKnoppen && !readOnly)
				{
					btnZoekWoonplaats.Enabled = true;
					btnOk.Text = NC("OK");
					// Deletion is offered only for saved local clients, and only when buttons are
					// shown.
					btnVerwijderen.Visible = (!nieuw && !geenKnoppen && clientType == 2); //alleen local-client mogen verwijderd worden
					if (nieuw)
					{
						tbNaam.SelectAll();
						tbNaam.Select();
					}
				}
				else
				{
					linkEmail.Visible = true;
				}
			}
		}

		private void btnZoekWoonplaats_Click(object sender, EventArgs e)
		{
			if(DesignMode)
			{
				return;
			}

			String IPUCountryCode;
			FormAreaSelBrowse dlgAreaSelBrowse = new FormAreaSelBrowse();
			// Deleted places are listed too, so a client linked to a removed place can still be
			// shown and changed. The dialog opens filtered on the current city name.
			dlgAreaSelBrowse.IncludeAll = false;
			// Default invullen met naam die reeds in de woonplaats-tbox staat:
			dlgAreaSelBrowse.AreaName = tbWoonplaats.Text;
			// Als een gebruiker een woonplaats toevoegt, gewijzigd of verwijderd heeft, dan moet deze
			// ook in dit UserControl wijzigingen aanbrengen. Daarom een Browse-form opent met de
			// woonplaatsen, inclusief de verwijderde:
			dlgAreaSelBrowse.IncludeDeleteds = true;

			if(dlgAreaSelBrowse.ShowDialog() == DialogResult.OK)
			{
				tbWoonplaats.Text = dlgAreaSelBrowse.AreaName;
				// Name, id and country are taken from the chosen place. If the country code does
				// not load, the old country text stays.
				nCityId = dlgAreaSelBrowse.AreaId;

				IPUCountryCode = dlgAreaSelBrowse.IPUCountryCode;
				BlCountry blCountry = new BlCountry();
				blCountry.IPUCountryCode = IPUCountryCode;
				if(blCountry.LoadById())
				{
					tbLand.Text = blCountry.CountryName;
				}
			}
			// The modal dialog is disposed explicitly on both paths because ShowDialog does not
			// dispose it.
			dlgAreaSelBrowse.Dispose();
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			//Enkel de wijzigingen worden opgeslagen als deze 'readonly' niet op 'true' staat
			if (readOnly)
				return;

			if (clientType == 2)
			{
				// A new local-client object is filled from the text boxes on every save. An id of
				// -1 means it is added, and the new id is kept so that later saves update it.
				BlLocalClient blLocalClient = new BlLocalClient();

				blLocalClient.LastName = tbNaam.Text.Trim();
				blLocalClient.FirstName = tbVoornaam.Text.Trim();
				blLocalClient.PhoneNumber = tbTelefoon.Text.Trim();
				blLocalClient.StreetName = tbStraat.Text.Trim();
				blLocalClient.StreetNo = tbHuisnummer.Text.Trim();
				blLocalClient.CountryName = tbLand.Text.Trim();
				blLocalClient.CityId = nCityId;
				blLocalClient.Email = tbEmail.Text.Trim();
				blLocalClient.PostalCode = tbPostcode.Text.Trim();

				if (nClientId == -1)
				{
					blLocalClient.UILocalClientNr = tbKlantNr.Text.Trim();
					nClientId = blLocalClient.AddLocalClient();
				}
				else
				{
					blLocalClient.LocalClientId = nClientId;
					blLocalClient.UpdLocalClient();
				}
			}
			else
			{
				// The regular client is only written when at least one field differs from what
				// blClient holds. Otherwise just the close event is raised.
				if (blClient.LastName != tbNaam.Text.Trim() ||
					blClient.FirstName != tbVoornaam.Text.Trim() ||
					blClient.PhoneNumber != tbTelefoon.Text.Trim() ||
					blClient.BirthDate != dtpGebdat.Value ||
					blClient.StreetName != tbStraat.Text.Trim() ||
					blClient.StreetNo != tbHuisnummer.Text.Trim() ||
					blClient.CountryName != tbLand.Text.Trim() ||
					blClient.CityId != nCityId ||
					blClient.SalutationId != SalutationId ||
					blClient.Email != tbEmail.Text.Trim() ||
					blClient.PostalCode != tbPostcode.Text.Trim() ||
					blClient.IsBlocked != IsBlocked ||
					blClient.BlockedReason != lblBlockReason.Text ||
					blClient.IdCardNumber != tbIdCardNumber.Text)
				{
					blClient.LastName = tbNaam.Text.Trim();
					blClient.FirstName = tbVoornaam.Text.Trim();
					blClient.PhoneNumber = tbTelefoon.Text.Trim();
					// An unticked picker is stored as DateTime.MinValue, matching what
					// VulClientData and the BirthDate getter treat as no date.
					if (dtpGebdat.Checked)
					{
						blClient.BirthDate =  dtpGebdat.Value;

					}
					else
					{
						blClient.BirthDate = DateTime.MinValue;
					}
					blClient.StreetName = tbStraat.Text.Trim();
					blClient.StreetNo = tbHuisnummer.Text.Trim();
					blClient.CountryName = tbLand.Text.Trim();
					blClient.CityId = nCityId;
					blClient.Email = tbEmail.Text.Trim();
					blClient.PostalCode = tbPostcode.Text.Trim();
					blClient.IsBlocked = IsBlocked;
					blClient.IdCardNumber = tbIdCardNumber.Text.Trim();
					blClient.BlockedReason = lblBlockReason.Text;

					if (cmbSalutation.SelectedValue==null)
					{
						blClient.SalutationId=-1;
					}
					else
					{
						// The unboxing cast needs the SalutationId column to hold Int32 values.
						blClient.SalutationId = (int)cmbSalutation.SelectedValue;
					}
					blClient.UpdOSTClient();
				}
			}
			// The host is told the panel closed with OK, whether or not anything was written.
			OnAfsluiten(DialogResult.OK);
		}

		private void btnVerwijderen_Click(object sender, EventArgs e)
		{
			if(DesignMode)
			{
				return;
			}

			// Verwijderen, moet per klanttype worden aangestuurd.
			if (MessageBox.Show(GetString("DEZEKLANTVERWIJDEREN"), "", MessageBoxButtons.OKCancel) == DialogResult.OK)
			{
				// A confirmed delete only sets Id to -1 and Result to OK; the host must act on
				// these. A declined prompt leaves both unchanged, even though OK is still raised.
				nClientId = -1;
				result = DialogResult.OK;
			}
			
			OnAfsluiten(DialogResult.OK);
		}

		private void tbNaam_TextChanged(object sender, EventArgs e)
		{
			if (DesignMode)
				return;

			// OK is enabled only when the last name has text after trimming; for example "  "
			// disables it.
			btnOk.Enabled = tbNaam.Text.Trim().Length > 0;
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			if (DesignMode)
				return;

			OnAfsluiten(DialogResult.Cancel);
		}

		public void Clear()
		{
			if (DesignMode)
				return;

			// Going through the setters also resets the buffered client number. The birth date and
			// block state are not touched here.
			ClientId = -1;
			ClientNr = "";
			tbKlantNr.Clear();
			cmbSalutation.SelectedIndex = -1;
			tbVoornaam.Clear();
			tbNaam.Clear();
			tbStraat.Clear();
			tbHuisnummer.Clear();
			tbPostcode.Clear();
			tbWoonplaats.Clear();
			tbLand.Clear();
			tbTelefoon.Clear();
			tbEmail.Clear();
			tbIdCardNumber.Clear();

			lblBlockReason.Text = String.Empty;

			btnOk.Enabled = false;
		}

		private void tbEmail_TextChanged(object sender, EventArgs e)
		{
			if (DesignMode)
				return;

			// Keeps the link, shown in read-only views, in step with the e-mail box while typing.
			linkEmail.Text = tbEmail.Text.Trim();
		}

		private void butBlockClient_Click(object sender, EventArgs e)
		{
			if(DesignMode)
			{
				return;
			}

			if (readOnly)
			{
				return;
			}

			// Blocking is only possible for regular clients in editable mode.
			if (clientType == 2)
			{
				return;	//lokale klanten kunnen niet worden geblokkeerd
			}

			if (IsBlocked)
			{
				// Releasing goes straight through RemoveBlocking on the business object and resets
				// the label, reason and button text.
				blClient.RemoveBlocking();

				IsBlocked = false;
				lblGeblokkeerd.Visible = false;
				lblBlockReason.Text = String.Empty;
				butBlockClient.Text = GetString("BLOKKEREN");
			}
			else
			{
				// Toon een scherm waarin de gebruiker een reden van blokkering kan invoeren.
				FormClientBlockReason dlgBlockReason = new FormClientBlockReason();
				dlgBlockReason.ClientNumber = blClient.ClientNr;
				// The reason dialog shows the client number and the name as last name followed by
				// first name.
				dlgBlockReason.ClientName = blClient.LastName + " " + blClient.FirstName;
				if (dlgBlockReason.ShowDialog(this) == DialogResult.OK)
				{
					// The flag and reason are set both on blClient and on this control, so a later
					// save does not see them as changes.
					blClient.IsBlocked = true;
					IsBlocked = true;
					lblGeblokkeerd.Visible = true;
					butBlockClient.Text = GetString("VRIJGEVEN");
					blClient.BlockedReason = dlgBlockReason.BlockReason;
					lblBlockReason.Text = blClient.BlockedReason;
				}					
				blClient.UpdOSTClient(true);
				dlgBlockReason.Dispose();
			}
		}

		private void dtpGebdat_ValueChanged(object sender, EventArgs e)
		{
			if (!dtpGebdat.Checked)
			{
				// An unticked picker is reset to today and greyed out. Checked is set back to
				// false after the value change so the box stays unticked.
				dtpGebdat.Value = DateTime.Now;
				dtpGebdat.Checked = false;
				dtpGebdat.ForeColor = Color.White;
				dtpGebdat.BackColor = Color.Gray;
			}
		}
		#endregion Private Methods
	}
}
