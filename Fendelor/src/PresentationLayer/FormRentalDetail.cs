/*
 * A rental: the client (number or FormZoekOsClient; a blocked client is refused, a client without
 * an id card number gets FormClientDetail in rental mode first), a new rental under a new rental
 * contract of that client (or the client's rental still in progress), its articles by SKU number
 * with a rental type and the return date per rental type, and completing, cancelling and
 * correcting the remainder through PlRental. Back goes to the rental overview (ReturnStatus).
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using LORROLIO.Support.BusinessLayer;
using StoreManApp.BusinessLayer;
using StoreManApp.PresentationLayer.Forms;

namespace StoreManApp.PresentationLayer
{
	/// <summary>
	/// The form keeps rentalId, clientId and status as its working state; each change goes through
	/// a BlRental or PlRental call, and ToonVerhuur then reloads header, rows and buttons from
	/// storage.
	/// </summary>
	public class FormRentalDetail : StoreManBaseForm
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label lblKlantnummer;
		private System.Windows.Forms.TextBox tbKlantNr;
		private System.Windows.Forms.Button btnZoekKlant;
		private System.Windows.Forms.Button btnKlantgegevens;
		private System.Windows.Forms.Label lblKlantDetails;
		private System.Windows.Forms.Label lblPASGeblokkeerd;
		private System.Windows.Forms.Label lblVerhuurNr;
		private System.Windows.Forms.Label lblVerhuurNrWaarde;
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.Label lblStatusWaarde;
		private System.Windows.Forms.Label lblVerhuurtype;
		private System.Windows.Forms.ComboBox cmbVerhuurtype;
		private System.Windows.Forms.Label lblRetourdatum;
		private System.Windows.Forms.DateTimePicker dtRetourdatum;
		private System.Windows.Forms.Button butDatumWijzigen;
		private System.Windows.Forms.Label lblArtikelnummer;
		private System.Windows.Forms.TextBox tbArtikelnummer;
		private System.Windows.Forms.NumericUpDown nudAantal;
		private System.Windows.Forms.Button butToevoegen;
		private Xceed.Grid.GridControl grdRows;
		private System.Windows.Forms.Button butVerwijderen;
		private System.Windows.Forms.Button butGereed;
		private System.Windows.Forms.Button butAnnuleren;
		private System.Windows.Forms.Button butCorrigeren;
		private System.Windows.Forms.Button butTerug;

		/// <summary>
		/// Stays -1 until a rental is passed in or KiesKlant finds or creates one; Load and
		/// Invoerbaar both test for -1.
		/// </summary>
		private int rentalId;
		/// <summary>
		/// Stays -1 until ToonKlant runs; ToonVerhuur looks up the client from the rental only
		/// while it is still -1.
		/// </summary>
		private int clientId;
		/// <summary>
		/// Status code of the last loaded rental, compared against NC("New"), NC("Changed") and
		/// NC("Completed") to enable controls.
		/// </summary>
		private string status;
		/// <summary>
		/// Employee login name passed to every PlRental call; it stays null if the employee can't
		/// be loaded by id.
		/// </summary>
		private string logName;
		private int languageId;
		/// <summary>
		/// When null, Back only closes this form and no overview is reopened.
		/// </summary>
		private StatusRentalMain returnStatus;
		/// <summary>
		/// Loaded once in the constructor so ToonVerhuur can turn a status code into its long text.
		/// </summary>
		private BlStatus blStatus;

		public FormRentalDetail()
		{
			InitializeComponent();
			rentalId = -1;
			clientId = -1;
			status = "";
			returnStatus = null;
			// Skipped in the designer, so grid-state registration and the security and database
			// lookups happen only at run time.
			if (!DesignMode)
			{
				HasState = true;
				// Registering the grid lets RestoreGridState in ToonVerhuur reapply its saved
				// layout.
				stateSVC.AddManagedGrid(grdRows);
				SecurityCache sc = SecurityCache.GetInstance();
				languageId = sc.LanguageId;
				BlEmployee employee = new BlEmployee();
				employee.EmployeeId = sc.EmployeeId;
				if (employee.LoadById())
					logName = employee.LogName;
				blStatus = new BlStatus();
				blStatus.LoadStatusDescs(languageId, NC("SelectRental"));
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Properties
		/// <summary>
		/// The rental to show; -1 (default) starts a rental for a client still to be chosen.
		/// </summary>
		public int RentalId
		{
			get { return rentalId; }
			set { rentalId = value; }
		}

		/// <summary>
		/// The state of the rental overview to go back to.
		/// </summary>
		public StatusRentalMain ReturnStatus
		{
			get { return returnStatus; }
			set { returnStatus = value; }
		}
		#endregion

		public override void SetInitialState()
		{
			base.SetInitialState();
			// The size is set after base.SetInitialState, so the 760x500 size wins over anything
			// the base applies.
			this.Size = new Size(760, 500);
		}

		private void FormRentalDetail_Load(object sender, EventArgs e)
		{
			Text = GetString("VERHUUR");
			lblKlantnummer.Text = GetString("KLANTNUMMER");
			btnKlantgegevens.Text = GetString("KLANTGEGEVENS");
			lblPASGeblokkeerd.Text = GetString("LETOPKLANTPASGEBLOKKEERD");
			lblVerhuurNr.Text = GetString("VERHUURNUMMER");
			lblStatus.Text = GetString("STATUS:");
			lblVerhuurtype.Text = GetString("VERHUURTYPE");
			lblRetourdatum.Text = GetString("RETOURDATUM");
			butDatumWijzigen.Text = GetString("WIJZIG");
			lblArtikelnummer.Text = GetString("ARTIKELNUMMER");
			butToevoegen.Text = GetString("TOEVOEGEN");
			butVerwijderen.Text = GetString("VERWIJDEREN");
			butGereed.Text = GetString("VERHUURGEREED");
			butAnnuleren.Text = GetString("VERHUURANNULEREN");
			butCorrigeren.Text = GetString("CORRIGERENRESTANTVERHUUR");
			butTerug.Text = GetString("TERUG");

			// The combo's SelectedValue is a RentalTypeId, which AddRentalRow, ChgRental and
			// ToonRetourdatum all use.
			DataSet types = BlRental.GetRentalTypes(languageId);
			cmbVerhuurtype.DataSource = types.Tables[0];
			cmbVerhuurtype.DisplayMember = NC("RentalTypeDesc");
			cmbVerhuurtype.ValueMember = NC("RentalTypeId");

			// With a preset RentalId the rental and its client load at once; otherwise rentalId is
			// -1 and SetKnoppen disables all rental entry.
			if (rentalId != -1)
				ToonVerhuur();
			else
				SetKnoppen();
		}

		#region Client
		private void tbKlantNr_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter with only blanks does nothing, so an empty number never reaches the lookup.
			if (e.KeyCode == Keys.Enter && tbKlantNr.Text.Trim().Length > 0)
				KiesKlant(tbKlantNr.Text.Trim());
		}

		private void btnZoekKlant_Click(object sender, EventArgs e)
		{
			FormZoekOsClient form = new FormZoekOsClient();
			form.ClientNr = tbKlantNr.Text.Trim();
			form.LanguageId = languageId;
			// The search form's ClientNr is used only on OK; the form is disposed in both cases.
			if (form.ShowDialog() == DialogResult.OK)
				KiesKlant(form.ClientNr);
			form.Dispose();
		}

		/// <summary>
		/// Returns null both when the client isn't found and when the load yields a new client, so
		/// callers treat both cases as unknown.
		/// </summary>
		private BlClient LeesKlant(string clientNr)
		{
			BlClient client = new BlClient();
			if (!client.ClientLoadByClientNo(clientNr, languageId) || client.IsNewClient)
				return null;
			return client;
		}

		/// <summary>
		/// A blocked client rents nothing; the id card number is asked (client details in rental
		/// mode) before the first rental. Then the client's rental in progress, or a new one.
		/// </summary>
		private void KiesKlant(string clientNr)
		{
			BlClient client = LeesKlant(clientNr);
			if (client == null)
			{
				MessageBox.Show(GetString("ONBEKENDEKLANT"));
				tbKlantNr.SelectAll();
				return;
			}
			ToonKlant(client);
			// Only a non-blocked client without an id card number gets the details dialog; the
			// client is then read again so edits made there, including a block, are seen by the
			// checks below.
			if (!client.IsBlocked && !BlClient.IsIdCardFilled(client.ClientId))
			{
				KlantgegevensTonen(client);
				client = LeesKlant(clientNr);
				ToonKlant(client);
			}
			// The block is checked after the possible edit, so a block set in the dialog stops the
			// rental too.
			if (client.IsBlocked)
			{
				MessageBox.Show(GetString("LETOPKLANTPASGEBLOKKEERD") + "\n" + client.BlockedReason, GetString("WAARSCHUWING"));
				tbKlantNr.SelectAll();
				return;
			}
			if (!BlClient.IsIdCardFilled(client.ClientId))
			{
				MessageBox.Show(GetString("IDNUMMERVERPLICHT"), GetString("WAARSCHUWING"));
				tbKlantNr.SelectAll();
				return;
			}

			// -1 means the client has no rental in progress; the contract is created first because
			// the new rental needs its contractId.
			int openId = new BlRental().GetOpenRentalOfClient(client.ClientId);
			if (openId == -1)
			{
				string uiNr;
				int contractNr = BlRentalContract.MakeRentalContractNr(out uiNr);
				int contractId = BlRentalContract.AddRentalContractWithLock(contractNr, client.ClientId, client.ClientNr,
					(client.FirstName + " " + client.LastName).Trim());
				int rentalNr = BlRental.MakeRentalNr(out uiNr);
				openId = BlRental.AddRentalWithLock(rentalNr, contractId);
			}
			// Set before ToonVerhuur, because ToonVerhuur loads the rental by this id.
			rentalId = openId;
			ToonVerhuur();
			tbArtikelnummer.Focus();
		}

		private void ToonKlant(BlClient client)
		{
			clientId = client.ClientId;
			tbKlantNr.Text = client.ClientNr;
			// Trim only applies to the name line; the address and phone lines are joined as they
			// are.
			lblKlantDetails.Text = (client.Salutation + " " + client.FirstName + " " + client.LastName).Trim()
				+ "\n" + client.PostalCode + " " + client.StreetNo + "\n" + client.PhoneNumber;
			lblPASGeblokkeerd.Visible = client.IsBlocked;
			// The button starts disabled in the designer and is enabled only once a client is
			// shown.
			btnKlantgegevens.Enabled = true;
		}

		private void KlantgegevensTonen(BlClient client)
		{
			FormClientDetail form = new FormClientDetail();
			form.BlClientObject = client;
			form.RentalMode = true;
			form.ShowDialog();
			form.Dispose();
		}

		private void btnKlantgegevens_Click(object sender, EventArgs e)
		{
			BlClient client = LeesKlant(tbKlantNr.Text.Trim());
			if (client == null)
				return;
			KlantgegevensTonen(client);
			// The client is read again after the dialog, so edits made there show in the header.
			ToonKlant(LeesKlant(client.ClientNr));
		}
		#endregion

		#region Rental
		/// <summary>
		/// Header, rows and buttons of the rental.
		/// </summary>
		private void ToonVerhuur()
		{
			BlRental rental = new BlRental();
			// If the load fails, nothing changes, including the enabled state of the buttons.
			if (!rental.LoadById(rentalId))
				return;
			status = rental.Status;
			lblVerhuurNrWaarde.Text = rental.UIRentalNr;
			lblStatusWaarde.Text = blStatus.StatusLongText(status);
			// Once a rental is shown, the client can no longer be changed on this form.
			tbKlantNr.ReadOnly = true;
			btnZoekKlant.Enabled = false;
			// When the form is opened by RentalId, the client is found through the rental's
			// ClientNumber.
			if (clientId == -1)
			{
				DataSet ds = BlRental.GetRentalByRentalId(rentalId);
				if (ds.Tables[0].Rows.Count > 0)
				{
					BlClient client = LeesKlant((string)ds.Tables[0].Rows[0][NC("ClientNumber")]);
					if (client != null)
						ToonKlant(client);
				}
			}

			DataSet rows = BlRental.GetRentalRowsPerArticle(rentalId, languageId);
			// Wrapped in a DataView, which ToonRetourdatum iterates as DataRowView items.
			grdRows.DataSource = new DataView(rows.Tables[0]);
			// Hidden but kept: butVerwijderen reads RentalRowId and ToonRetourdatum reads
			// RentalTypeId.
			grdRows.Columns[NC("RentalRowId")].Visible = false;
			grdRows.Columns[NC("RentalTypeId")].Visible = false;
			grdRows.Columns[NC("SkuNumber")].Title = GetString("ARTIKELNUMMER");
			grdRows.Columns[NC("SkuDesc")].Title = GetString("OMSCHRIJVING");
			grdRows.Columns[NC("AmtRented")].Title = GetString("AANTAL");
			grdRows.Columns[NC("RentalTypeDesc")].Title = GetString("VERHUURTYPE");
			grdRows.Columns[NC("Price")].Title = GetString("BEDRAG");
			// Always two decimals; for example, 12.5 shows as 12.50.
			grdRows.Columns[NC("Price")].FormatSpecifier = "####0.00";
			grdRows.Columns[NC("ExpReturnDate")].Title = GetString("RETOURDATUM");
			grdRows.Columns[NC("ExpReturnDate")].FormatSpecifier = "d";
			grdRows.Columns[NC("Note")].Visible = false;
			grdRows.Columns[NC("Remark")].Title = GetString("OPMERKING");
			grdRows.Columns[NC("AmtReturned")].Title = GetString("RETOUR");
			// Runs after the column setup, so a saved layout overrides these defaults.
			stateSVC.RestoreGridState(grdRows);
			ToonRetourdatum();
			SetKnoppen();
		}

		private bool Invoerbaar()
		{
			// Entry is allowed only on an existing rental whose status is New or Changed.
			return rentalId != -1 && (status == NC("New") || status == NC("Changed"));
		}

		private void SetKnoppen()
		{
			bool invoer = Invoerbaar();
			tbArtikelnummer.Enabled = invoer;
			nudAantal.Enabled = invoer;
			butToevoegen.Enabled = invoer;
			butVerwijderen.Enabled = invoer;
			cmbVerhuurtype.Enabled = invoer;
			dtRetourdatum.Enabled = invoer;
			butDatumWijzigen.Enabled = invoer;
			butGereed.Enabled = invoer;
			butAnnuleren.Enabled = invoer;
			// Correction depends only on the Completed status, not on whether entry is allowed.
			butCorrigeren.Enabled = status == NC("Completed");
		}

		/// <summary>
		/// The return date of the rows of the chosen rental type (the first such row).
		/// </summary>
		private void ToonRetourdatum()
		{
			// During data binding in Load, the combo can fire before the grid has any data, so
			// both are checked.
			if (cmbVerhuurtype.SelectedValue == null || grdRows.DataSource == null)
				return;
			foreach (DataRowView row in (DataView)grdRows.DataSource)
			{
				// The first row of the chosen type wins; if no row matches, the picker keeps its
				// previous date. Example: rows of types 2, 3, 3 with 3 chosen give the date of the
				// second row.
				if (Convert.ToInt32(row[NC("RentalTypeId")]) == Convert.ToInt32(cmbVerhuurtype.SelectedValue))
				{
					dtRetourdatum.Value = (DateTime)row[NC("ExpReturnDate")];
					return;
				}
			}
		}

		private void cmbVerhuurtype_SelectedIndexChanged(object sender, EventArgs e)
		{
			ToonRetourdatum();
		}

		private void tbArtikelnummer_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
				ArtikelToevoegen();
		}

		private void butToevoegen_Click(object sender, EventArgs e)
		{
			ArtikelToevoegen();
		}

		/// <summary>
		/// Only a rentable SKU is added, with the chosen rental type.
		/// </summary>
		private void ArtikelToevoegen()
		{
			string skuNumber = tbArtikelnummer.Text.Trim();
			// Invoerbaar also guards the Enter-key path, so nothing is added to a completed or
			// cancelled rental.
			if (skuNumber.Length == 0 || !Invoerbaar())
				return;
			BlSku sku = new BlSku();
			sku.LanguageId = languageId;
			ArticleRow_rec rec = new ArticleRow_rec();
			rec.SkuNumber = skuNumber;
			// The call fills rec by ref; false means the SKU can't be rented, and the message
			// shows the typed number in angle brackets.
			if (!sku.GetRentalDataBySkuNumber(ref rec, rentalId))
			{
				MessageBox.Show("<" + skuNumber + "> " + GetString("ARTIKELNIETVERHUURBAAR"));
				tbArtikelnummer.SelectAll();
				return;
			}
			int unknownSkuId;
			// Quantity comes from nudAantal and the type from the combo; the out unknownSkuId is
			// not read afterwards.
			BlRental.AddRentalRow(rentalId, rec.SkuNumber, (int)nudAantal.Value, Convert.ToInt32(cmbVerhuurtype.SelectedValue), "", "", out unknownSkuId);
			tbArtikelnummer.Text = "";
			// The quantity goes back to 1, the control's minimum, for the next article.
			nudAantal.Value = 1;
			ToonVerhuur();
			tbArtikelnummer.Focus();
		}

		private void butVerwijderen_Click(object sender, EventArgs e)
		{
			// The cast yields null when the current row is not a data row, for example when
			// nothing is selected.
			Xceed.Grid.DataRow row = grdRows.CurrentRow as Xceed.Grid.DataRow;
			if (row == null)
			{
				MessageBox.Show(GetString("SELECTEEREERSTEENRIJ"));
				return;
			}
			BlRental.DelRentalRow(Convert.ToInt32(row.Cells[NC("RentalRowId")].Value));
			ToonVerhuur();
		}

		private void butDatumWijzigen_Click(object sender, EventArgs e)
		{
			if (cmbVerhuurtype.SelectedValue == null)
				return;
			// Date drops the time part; the new date is stored for the chosen rental type.
			BlRental.ChgRental(rentalId, dtRetourdatum.Value.Date, Convert.ToInt32(cmbVerhuurtype.SelectedValue));
			ToonVerhuur();
		}

		private void butGereed_Click(object sender, EventArgs e)
		{
			try
			{
				// Only a SqlException is caught and shown; ToonVerhuur runs either way, so the
				// status shown matches what was stored.
				PlRental.Gereed(rentalId, logName, true, ACARM, 1);
			}
			catch (System.Data.SqlClient.SqlException ex)
			{
				MessageBox.Show(ex.Message, GetString("FOUT"));
			}
			ToonVerhuur();
		}

		private void butAnnuleren_Click(object sender, EventArgs e)
		{
			// The form reloads only when Vervallen reports success.
			if (PlRental.Vervallen(rentalId, logName, ACARM, 1))
				ToonVerhuur();
		}

		private void butCorrigeren_Click(object sender, EventArgs e)
		{
			PlRental.RentalCorrection(rentalId, logName, ACARM);
			// Reloading makes the buttons follow whatever status the correction leaves.
			ToonVerhuur();
		}
		#endregion

		private void butTerug_Click(object sender, EventArgs e)
		{
			// A new overview opens with the saved state, in the same MDI parent, with this rental
			// preselected.
			if (returnStatus != null)
			{
				FormRentalMain main = new FormRentalMain();
				main.MdiParent = this.MdiParent;
				main.AutoFill = true;
				main.EntryStatus = returnStatus;
				main.EntryStatus.SelectedId = rentalId;
				main.Show();
			}
			this.Close();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// The grid is read-only, nudAantal starts at its minimum of 1, and btnKlantgegevens starts
		/// disabled until a client is shown.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblKlantnummer = new System.Windows.Forms.Label();
			this.tbKlantNr = new System.Windows.Forms.TextBox();
			this.btnZoekKlant = new System.Windows.Forms.Button();
			this.btnKlantgegevens = new System.Windows.Forms.Button();
			this.lblKlantDetails = new System.Windows.Forms.Label();
			this.lblPASGeblokkeerd = new System.Windows.Forms.Label();
			this.lblVerhuurNr = new System.Windows.Forms.Label();
			this.lblVerhuurNrWaarde = new System.Windows.Forms.Label();
			this.lblStatus = new System.Windows.Forms.Label();
			this.lblStatusWaarde = new System.Windows.Forms.Label();
			this.lblVerhuurtype = new System.Windows.Forms.Label();
			this.cmbVerhuurtype = new System.Windows.Forms.ComboBox();
			this.lblRetourdatum = new System.Windows.Forms.Label();
			this.dtRetourdatum = new System.Windows.Forms.DateTimePicker();
			this.butDatumWijzigen = new System.Windows.Forms.Button();
			this.lblArtikelnummer = new System.Windows.Forms.Label();
			this.tbArtikelnummer = new System.Windows.Forms.TextBox();
			this.nudAantal = new System.Windows.Forms.NumericUpDown();
			this.butToevoegen = new System.Windows.Forms.Button();
			this.grdRows = new Xceed.Grid.GridControl();
			this.butVerwijderen = new System.Windows.Forms.Button();
			this.butGereed = new System.Windows.Forms.Button();
			this.butAnnuleren = new System.Windows.Forms.Button();
			this.butCorrigeren = new System.Windows.Forms.Button();
			this.butTerug = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.nudAantal)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdRows)).BeginInit();
			this.SuspendLayout();
			// 
			// lblKlantnummer
			// 
			this.lblKlantnummer.Location = new System.Drawing.Point(8, 12);
			this.lblKlantnummer.Name = "lblKlantnummer";
			this.lblKlantnummer.Size = new System.Drawing.Size(90, 16);
			this.lblKlantnummer.Text = "Klantnummer";
			// 
			// tbKlantNr
			// 
			this.tbKlantNr.Location = new System.Drawing.Point(100, 8);
			this.tbKlantNr.Name = "tbKlantNr";
			this.tbKlantNr.Size = new System.Drawing.Size(80, 20);
			this.tbKlantNr.TabIndex = 0;
			this.tbKlantNr.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbKlantNr_KeyDown);
			// 
			// btnZoekKlant
			// 
			this.btnZoekKlant.Location = new System.Drawing.Point(182, 7);
			this.btnZoekKlant.Name = "btnZoekKlant";
			this.btnZoekKlant.Size = new System.Drawing.Size(24, 22);
			this.btnZoekKlant.TabIndex = 1;
			this.btnZoekKlant.Text = "...";
			this.btnZoekKlant.Click += new System.EventHandler(this.btnZoekKlant_Click);
			// 
			// btnKlantgegevens
			// 
			this.btnKlantgegevens.Enabled = false;
			this.btnKlantgegevens.Location = new System.Drawing.Point(100, 34);
			this.btnKlantgegevens.Name = "btnKlantgegevens";
			this.btnKlantgegevens.Size = new System.Drawing.Size(106, 23);
			this.btnKlantgegevens.TabIndex = 2;
			this.btnKlantgegevens.Text = "Klantgegevens";
			this.btnKlantgegevens.Click += new System.EventHandler(this.btnKlantgegevens_Click);
			// 
			// lblKlantDetails
			// 
			this.lblKlantDetails.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblKlantDetails.Location = new System.Drawing.Point(214, 6);
			this.lblKlantDetails.Name = "lblKlantDetails";
			this.lblKlantDetails.Size = new System.Drawing.Size(260, 50);
			// 
			// lblPASGeblokkeerd
			// 
			this.lblPASGeblokkeerd.ForeColor = System.Drawing.Color.Red;
			this.lblPASGeblokkeerd.Location = new System.Drawing.Point(214, 60);
			this.lblPASGeblokkeerd.Name = "lblPASGeblokkeerd";
			this.lblPASGeblokkeerd.Size = new System.Drawing.Size(260, 16);
			this.lblPASGeblokkeerd.Text = "LET OP: KLANTPAS GEBLOKKEERD";
			this.lblPASGeblokkeerd.Visible = false;
			// 
			// lblVerhuurNr
			// 
			this.lblVerhuurNr.Location = new System.Drawing.Point(486, 8);
			this.lblVerhuurNr.Name = "lblVerhuurNr";
			this.lblVerhuurNr.Size = new System.Drawing.Size(100, 16);
			this.lblVerhuurNr.Text = "Verhuurnummer";
			// 
			// lblVerhuurNrWaarde
			// 
			this.lblVerhuurNrWaarde.Location = new System.Drawing.Point(590, 8);
			this.lblVerhuurNrWaarde.Name = "lblVerhuurNrWaarde";
			this.lblVerhuurNrWaarde.Size = new System.Drawing.Size(120, 16);
			// 
			// lblStatus
			// 
			this.lblStatus.Location = new System.Drawing.Point(486, 28);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(90, 16);
			this.lblStatus.Text = "Status:";
			// 
			// lblStatusWaarde
			// 
			this.lblStatusWaarde.Location = new System.Drawing.Point(590, 28);
			this.lblStatusWaarde.Name = "lblStatusWaarde";
			this.lblStatusWaarde.Size = new System.Drawing.Size(120, 16);
			// 
			// lblVerhuurtype
			// 
			this.lblVerhuurtype.Location = new System.Drawing.Point(8, 88);
			this.lblVerhuurtype.Name = "lblVerhuurtype";
			this.lblVerhuurtype.Size = new System.Drawing.Size(90, 16);
			this.lblVerhuurtype.Text = "Verhuurtype";
			// 
			// cmbVerhuurtype
			// 
			this.cmbVerhuurtype.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbVerhuurtype.Location = new System.Drawing.Point(100, 84);
			this.cmbVerhuurtype.Name = "cmbVerhuurtype";
			this.cmbVerhuurtype.Size = new System.Drawing.Size(106, 21);
			this.cmbVerhuurtype.TabIndex = 3;
			this.cmbVerhuurtype.SelectedIndexChanged += new System.EventHandler(this.cmbVerhuurtype_SelectedIndexChanged);
			// 
			// lblRetourdatum
			// 
			this.lblRetourdatum.Location = new System.Drawing.Point(214, 88);
			this.lblRetourdatum.Name = "lblRetourdatum";
			this.lblRetourdatum.Size = new System.Drawing.Size(80, 16);
			this.lblRetourdatum.Text = "Retourdatum";
			// 
			// dtRetourdatum
			// 
			this.dtRetourdatum.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtRetourdatum.Location = new System.Drawing.Point(296, 84);
			this.dtRetourdatum.Name = "dtRetourdatum";
			this.dtRetourdatum.Size = new System.Drawing.Size(100, 20);
			this.dtRetourdatum.TabIndex = 4;
			// 
			// butDatumWijzigen
			// 
			this.butDatumWijzigen.Location = new System.Drawing.Point(402, 83);
			this.butDatumWijzigen.Name = "butDatumWijzigen";
			this.butDatumWijzigen.Size = new System.Drawing.Size(72, 23);
			this.butDatumWijzigen.TabIndex = 5;
			this.butDatumWijzigen.Text = "Wijzig";
			this.butDatumWijzigen.Click += new System.EventHandler(this.butDatumWijzigen_Click);
			// 
			// lblArtikelnummer
			// 
			this.lblArtikelnummer.Location = new System.Drawing.Point(8, 118);
			this.lblArtikelnummer.Name = "lblArtikelnummer";
			this.lblArtikelnummer.Size = new System.Drawing.Size(90, 16);
			this.lblArtikelnummer.Text = "Artikelnummer";
			// 
			// tbArtikelnummer
			// 
			this.tbArtikelnummer.Location = new System.Drawing.Point(100, 114);
			this.tbArtikelnummer.Name = "tbArtikelnummer";
			this.tbArtikelnummer.Size = new System.Drawing.Size(150, 20);
			this.tbArtikelnummer.TabIndex = 6;
			this.tbArtikelnummer.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbArtikelnummer_KeyDown);
			// 
			// nudAantal
			// 
			this.nudAantal.Location = new System.Drawing.Point(256, 114);
			this.nudAantal.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.nudAantal.Name = "nudAantal";
			this.nudAantal.Size = new System.Drawing.Size(44, 20);
			this.nudAantal.TabIndex = 7;
			this.nudAantal.Value = new decimal(new int[] { 1, 0, 0, 0 });
			// 
			// butToevoegen
			// 
			this.butToevoegen.Location = new System.Drawing.Point(306, 113);
			this.butToevoegen.Name = "butToevoegen";
			this.butToevoegen.Size = new System.Drawing.Size(90, 23);
			this.butToevoegen.TabIndex = 8;
			this.butToevoegen.Text = "Toevoegen";
			this.butToevoegen.Click += new System.EventHandler(this.butToevoegen_Click);
			// 
			// grdRows
			// 
			this.grdRows.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.grdRows.FixedHeaderRows.Add(new Xceed.Grid.ColumnManagerRow());
			this.grdRows.Location = new System.Drawing.Point(8, 144);
			this.grdRows.Name = "grdRows";
			this.grdRows.ReadOnly = true;
			this.grdRows.Size = new System.Drawing.Size(728, 270);
			this.grdRows.TabIndex = 9;
			// 
			// butVerwijderen
			// 
			this.butVerwijderen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.butVerwijderen.Location = new System.Drawing.Point(8, 424);
			this.butVerwijderen.Name = "butVerwijderen";
			this.butVerwijderen.Size = new System.Drawing.Size(90, 23);
			this.butVerwijderen.TabIndex = 10;
			this.butVerwijderen.Text = "Verwijderen";
			this.butVerwijderen.Click += new System.EventHandler(this.butVerwijderen_Click);
			// 
			// butGereed
			// 
			this.butGereed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butGereed.Location = new System.Drawing.Point(268, 424);
			this.butGereed.Name = "butGereed";
			this.butGereed.Size = new System.Drawing.Size(110, 23);
			this.butGereed.TabIndex = 11;
			this.butGereed.Text = "Verhuur gereed";
			this.butGereed.Click += new System.EventHandler(this.butGereed_Click);
			// 
			// butAnnuleren
			// 
			this.butAnnuleren.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butAnnuleren.Location = new System.Drawing.Point(384, 424);
			this.butAnnuleren.Name = "butAnnuleren";
			this.butAnnuleren.Size = new System.Drawing.Size(120, 23);
			this.butAnnuleren.TabIndex = 12;
			this.butAnnuleren.Text = "Verhuur annuleren";
			this.butAnnuleren.Click += new System.EventHandler(this.butAnnuleren_Click);
			// 
			// butCorrigeren
			// 
			this.butCorrigeren.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butCorrigeren.Location = new System.Drawing.Point(510, 424);
			this.butCorrigeren.Name = "butCorrigeren";
			this.butCorrigeren.Size = new System.Drawing.Size(130, 23);
			this.butCorrigeren.TabIndex = 13;
			this.butCorrigeren.Text = "Restant corrigeren";
			this.butCorrigeren.Click += new System.EventHandler(this.butCorrigeren_Click);
			// 
			// butTerug
			// 
			this.butTerug.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butTerug.Location = new System.Drawing.Point(646, 424);
			this.butTerug.Name = "butTerug";
			this.butTerug.Size = new System.Drawing.Size(90, 23);
			this.butTerug.TabIndex = 14;
			this.butTerug.Text = "Terug";
			this.butTerug.Click += new System.EventHandler(this.butTerug_Click);
			// 
			// FormRentalDetail
			// 
			this.ClientSize = new System.Drawing.Size(744, 456);
			this.Controls.Add(this.lblKlantnummer);
			this.Controls.Add(this.tbKlantNr);
			this.Controls.Add(this.btnZoekKlant);
			this.Controls.Add(this.btnKlantgegevens);
			this.Controls.Add(this.lblKlantDetails);
			this.Controls.Add(this.lblPASGeblokkeerd);
			this.Controls.Add(this.lblVerhuurNr);
			this.Controls.Add(this.lblVerhuurNrWaarde);
			this.Controls.Add(this.lblStatus);
			this.Controls.Add(this.lblStatusWaarde);
			this.Controls.Add(this.lblVerhuurtype);
			this.Controls.Add(this.cmbVerhuurtype);
			this.Controls.Add(this.lblRetourdatum);
			this.Controls.Add(this.dtRetourdatum);
			this.Controls.Add(this.butDatumWijzigen);
			this.Controls.Add(this.lblArtikelnummer);
			this.Controls.Add(this.tbArtikelnummer);
			this.Controls.Add(this.nudAantal);
			this.Controls.Add(this.butToevoegen);
			this.Controls.Add(this.grdRows);
			this.Controls.Add(this.butVerwijderen);
			this.Controls.Add(this.butGereed);
			this.Controls.Add(this.butAnnuleren);
			this.Controls.Add(this.butCorrigeren);
			this.Controls.Add(this.butTerug);
			this.Name = "FormRentalDetail";
			this.Text = "Verhuur";
			this.Load += new System.EventHandler(this.FormRentalDetail_Load);
			((System.ComponentModel.ISupportInitialize)(this.nudAantal)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdRows)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
