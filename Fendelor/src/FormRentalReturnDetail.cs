/*
 * The rental return screen that hosts GrdRentalReturnRowsPerArticle. A new return starts with the
 * client (number or FormZoekOsClient): the client's open return is taken up again, otherwise a new
 * return is made; either gets the client's outstanding rental rows it does not hold yet, and so does
 * an open return shown from the overview. The grid
 * reports amount changes (the status is read again and shown), asks the tooltip of its "on hold"
 * button, reports completion and cancellation, and goes back to the rental return overview
 * (ReturnStatus) through PerArticleKlaar or Sluiten.
 */
namespace StoreManApp
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Windows.Forms;
	using LORROLIO.Support.BusinessLayer;
	using StoreManApp.BusinessLayer;
	using StoreManApp.PresentationLayer.Forms;

	/// <summary>
	/// Form that looks up the client and the return and hands the return to grdRows. The fields
	/// hold the state shared between Load, KiesKlant, LeesRetour and the grid callbacks.
	/// </summary>
	public class FormRentalReturnDetail : StoreManBaseForm
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label lblKlantnummer;
		private System.Windows.Forms.TextBox tbKlantNr;
		private System.Windows.Forms.Button btnZoekKlant;
		private System.Windows.Forms.Label lblKlantDetails;
		private System.Windows.Forms.Label lblPASGeblokkeerd;
		private System.Windows.Forms.Label lblRetourNr;
		private System.Windows.Forms.Label lblRetourNrWaarde;
		private System.Windows.Forms.Label lblDatum;
		private System.Windows.Forms.Label lblDatumWaarde;
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.Label lblStatusWaarde;
		private System.Windows.Forms.Button butSluiten;
		private GrdRentalReturnRowsPerArticle grdRows;

		/// <summary>
		/// -1 until a return is passed in, or found or made by KiesKlant; TerugNaarOverzicht hands
		/// it to the overview as the row to select.
		/// </summary>
		private int rentalReturnId;
		/// <summary>
		/// -1 until ToonKlant runs; LeesRetour only looks the client up from the return while this
		/// is still -1.
		/// </summary>
		private int clientId;
		/// <summary>
		/// System status code of the return as last read or reported, compared with NC("New") and
		/// NC("Changed") in Load and passed to the grid.
		/// </summary>
		private string status;
		/// <summary>
		/// Makes grdRows.Sluiten run at most once; Close in TerugNaarOverzicht fires FormClosing,
		/// which would otherwise close the grid a second time.
		/// </summary>
		private bool gridGesloten;
		/// <summary>
		/// When null, leaving only closes this form and no overview is opened.
		/// </summary>
		private StatusRentalReturnMain returnStatus;
		/// <summary>
		/// Filled once in the constructor; turns a status code into the long text shown in
		/// lblStatusWaarde.
		/// </summary>
		private BlStatus blStatus;

		public FormRentalReturnDetail()
		{
			InitializeComponent();
			rentalReturnId = -1;
			clientId = -1;
			status = "";
			gridGesloten = false;
			returnStatus = null;
			if (!DesignMode)
			{
				HasState = true;
				// The grid reads these in its own Load (rental types, fine) and in Tonen.
				SecurityCache sc = SecurityCache.GetInstance();
				// Hoofd gives the grid a reference to this form, so that it can call
				// StatusWijziging, TerugToolTip and Sluiten.
				grdRows.ACARM = ACARM;
				grdRows.StateSVC = stateSVC;
				grdRows.Hoofd = this;
				grdRows.LanguageId = sc.LanguageId;
				BlEmployee employee = new BlEmployee();
				employee.EmployeeId = sc.EmployeeId;
				// If the employee is not found, the grid gets no LogName.
				if (employee.LoadById())
					grdRows.LogName = employee.LogName;
				grdRows.PerArticleKlaar += new GrdRentalReturnRowsPerArticle.PerArticleKlaarHandler(grdRows_PerArticleKlaar);
				grdRows.PerArticleStatusChanged += new GrdRentalReturnRowsPerArticle.PerArticleStatusChangedHandler(grdRows_PerArticleStatusChanged);
				blStatus = new BlStatus();
				blStatus.LoadStatusDescs(sc.LanguageId, NC("SelectRentalReturn"));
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
		/// The return to show; -1 (default) starts a return for a client still to be chosen.
		/// </summary>
		public int RentalReturnId
		{
			get { return rentalReturnId; }
			set { rentalReturnId = value; }
		}

		/// <summary>
		/// The state of the rental return overview to go back to.
		/// </summary>
		public StatusRentalReturnMain ReturnStatus
		{
			get { return returnStatus; }
			set { returnStatus = value; }
		}
		#endregion

		#region Called by GrdRentalReturnRowsPerArticle
		/// <summary>
		/// Reads number, date and status again from the stored return, then passes the status code
		/// that was read to the grid.
		/// </summary>
		public void StatusWijziging(string sStatus)
		{
			LeesRetour();
			grdRows.Status = status;
		}

		public string TerugToolTip()
		{
			return GetString("TERUGNAARRETOUROVERZICHT");
		}

		/// <summary>
		/// bGeannuleerd: the return was cancelled; the screen goes back to the overview.
		/// </summary>
		public void Sluiten(bool bGeannuleerd)
		{
			// The flag is set before the grid is closed, so the FormClosing raised by
			// TerugNaarOverzicht skips it.
			if (!gridGesloten)
			{
				gridGesloten = true;
				grdRows.Sluiten();
			}
			TerugNaarOverzicht();
		}
		#endregion

		public override void SetInitialState()
		{
			base.SetInitialState();
			this.Size = new Size(790, 480);
		}

		private void FormRentalReturnDetail_Load(object sender, EventArgs e)
		{
			Text = GetString("VERHUURRETOUR");
			lblKlantnummer.Text = GetString("KLANTNUMMER");
			lblRetourNr.Text = GetString("RETOURNUMMER");
			lblDatum.Text = GetString("DATUM1");
			lblStatus.Text = GetString("STATUS:");
			lblPASGeblokkeerd.Text = GetString("LETOPKLANTPASGEBLOKKEERD");
			butSluiten.Text = GetString("SLUITEN");

			// A return passed in through RentalReturnId fixes the client, so the client fields are
			// locked.
			if (rentalReturnId != -1)
			{
				tbKlantNr.ReadOnly = true;
				btnZoekKlant.Enabled = false;
				// a return that is still open gets the client's rentals made since it was left
				LeesRetour();
				// Rows are added only when LeesRetour found a client and the return is New or
				// Changed; any other status is shown as stored. ToonRetour then reads the return
				// again.
				if (clientId != -1 && (status == NC("New") || status == NC("Changed")))
					BlRentalReturn.AddRentalReturnRowsByClient(rentalReturnId, clientId);
				ToonRetour(false);
			}
		}

		#region Client
		private void tbKlantNr_KeyDown(object sender, KeyEventArgs e)
		{
			// Blank input is ignored; Enter with text picks the client.
			if (e.KeyCode == Keys.Enter && tbKlantNr.Text.Trim().Length > 0)
			{
				KiesKlant(tbKlantNr.Text.Trim());
			}
		}

		private void btnZoekKlant_Click(object sender, EventArgs e)
		{
			FormZoekOsClient form = new FormZoekOsClient();
			form.ClientNr = tbKlantNr.Text.Trim();
			form.LanguageId = SecurityCache.GetInstance().LanguageId;
			// The dialog starts with the typed number; Cancel leaves the field as it is, and the
			// dialog is disposed in both cases.
			if (form.ShowDialog() == DialogResult.OK)
			{
				KiesKlant(form.ClientNr);
			}
			form.Dispose();
		}

		/// <summary>
		/// The client's open return, else a new return; either gets the client's outstanding rental rows
		/// that it does not hold yet.
		/// </summary>
		private void KiesKlant(string clientNr)
		{
			BlClient client = new BlClient();
			// An unknown number or a new client is rejected and nothing else changes; the text is
			// selected so it can be typed over.
			if (!client.ClientLoadByClientNo(clientNr, SecurityCache.GetInstance().LanguageId) || client.IsNewClient)
			{
				MessageBox.Show(GetString("ONBEKENDEKLANT"));
				tbKlantNr.SelectAll();
				return;
			}
			ToonKlant(client);

			BlRentalReturn blReturn = new BlRentalReturn();
			// -1 means the client has no open return.
			int openId = blReturn.GetOpenRentalReturnOfClient(client.ClientId);
			if (openId == -1)
			{
				// The rented-amount check only decides whether a new return may be made; zero
				// shows a message and creates nothing.
				if (blReturn.AmtRentedByClient(client.ClientId) == 0)
				{
					MessageBox.Show(GetString("KLANTHEEFTNIETSGEHUURD"));
					tbKlantNr.SelectAll();
					return;
				}
				string uiNr;
				int nr = BlRentalReturn.MakeRentalReturnNr(out uiNr);
				openId = BlRentalReturn.AddRentalReturnWithLock(nr);
			}
			// Runs for an open return and for a new one alike, adding only the rows the return
			// does not hold yet.
			BlRentalReturn.AddRentalReturnRowsByClient(openId, client.ClientId);
			rentalReturnId = openId;
			tbKlantNr.ReadOnly = true;
			btnZoekKlant.Enabled = false;
			ToonRetour(false);
		}

		private void ToonKlant(BlClient client)
		{
			// Setting clientId here keeps LeesRetour from looking the client up again.
			clientId = client.ClientId;
			tbKlantNr.Text = client.ClientNr;
			// The trim removes the spaces left by empty parts, e.g. salutation "" with names "A"
			// and "B" gives " A B", shown as "A B".
			lblKlantDetails.Text = (client.Salutation + " " + client.FirstName + " " + client.LastName).Trim()
				+ "\n" + client.PostalCode + " " + client.StreetNo + "\n" + client.PhoneNumber;
			lblPASGeblokkeerd.Visible = client.IsBlocked;
		}
		#endregion

		/// <summary>
		/// Number, date, status and client of the return.
		/// </summary>
		private void LeesRetour()
		{
			BlRentalReturn blReturn = new BlRentalReturn();
			// If the return cannot be loaded, status and the labels keep their previous values.
			if (blReturn.LoadById(rentalReturnId))
			{
				status = blReturn.Status;
				lblRetourNrWaarde.Text = blReturn.UIRentalReturnNr;
				lblDatumWaarde.Text = blReturn.RentalReturnDate.ToShortDateString();
				lblStatusWaarde.Text = blStatus.StatusLongText(status);
			}
			if (clientId == -1)
			{
				// For a return opened from the overview; a return without a client number leaves
				// the client area empty.
				DataSet ds = BlRentalReturn.GetRentalReturnByRentalReturnId(rentalReturnId);
				if (ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows[0][NC("ClientNumber")] != DBNull.Value)
				{
					BlClient client = new BlClient();
					if (client.ClientLoadByClientNo((string)ds.Tables[0].Rows[0][NC("ClientNumber")], SecurityCache.GetInstance().LanguageId))
						ToonKlant(client);
				}
			}
		}

		private void ToonRetour(bool andereRequest)
		{
			LeesRetour();
			// Once a return is shown, the screen is left through the grid callbacks or by closing
			// the form.
			butSluiten.Visible = false;
			grdRows.Visible = true;
			// The grid reads these values in Tonen, so they are set before it is called.
			grdRows.RentalReturnId = rentalReturnId;
			grdRows.UIRentalReturnNr = lblRetourNrWaarde.Text;
			grdRows.Status = status;
			grdRows.Tonen(andereRequest);
		}

		private void grdRows_PerArticleKlaar()
		{
			// The grid has finished by itself, so only the flag is set and grdRows.Sluiten is not
			// called.
			gridGesloten = true;
			TerugNaarOverzicht();
		}

		private void grdRows_PerArticleStatusChanged(string StatusNw)
		{
			// Uses the status reported by the grid directly instead of reading the return again as
			// StatusWijziging does.
			status = StatusNw;
			lblStatusWaarde.Text = blStatus.StatusLongText(status);
		}

		private void butSluiten_Click(object sender, EventArgs e)
		{
			// Only reachable before a return is chosen, because ToonRetour hides this button.
			TerugNaarOverzicht();
		}

		private void FormRentalReturnDetail_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Closing the window while a return is shown closes the grid once, unless it was
			// already closed.
			if (grdRows.Visible && !gridGesloten)
			{
				gridGesloten = true;
				grdRows.Sluiten();
			}
		}

		/// <summary>
		/// Back to the rental return overview as it was left.
		/// </summary>
		private void TerugNaarOverzicht()
		{
			if (returnStatus != null)
			{
				// A new overview opens filled in from the saved state, with this return selected;
				// rentalReturnId is still -1 if no return was chosen.
				FormRentalReturnMain main = new FormRentalReturnMain();
				main.MdiParent = this.MdiParent;
				main.AutoFill = true;
				main.EntryStatus = returnStatus;
				main.EntryStatus.SelectedId = rentalReturnId;
				main.Show();
			}
			this.Close();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblKlantnummer = new System.Windows.Forms.Label();
			this.tbKlantNr = new System.Windows.Forms.TextBox();
			this.btnZoekKlant = new System.Windows.Forms.Button();
			this.lblKlantDetails = new System.Windows.Forms.Label();
			this.lblPASGeblokkeerd = new System.Windows.Forms.Label();
			this.lblRetourNr = new System.Windows.Forms.Label();
			this.lblRetourNrWaarde = new System.Windows.Forms.Label();
			this.lblDatum = new System.Windows.Forms.Label();
			this.lblDatumWaarde = new System.Windows.Forms.Label();
			this.lblStatus = new System.Windows.Forms.Label();
			this.lblStatusWaarde = new System.Windows.Forms.Label();
			this.butSluiten = new System.Windows.Forms.Button();
			this.grdRows = new StoreManApp.GrdRentalReturnRowsPerArticle();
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
			// lblRetourNr
			// 
			this.lblRetourNr.Location = new System.Drawing.Point(480, 8);
			this.lblRetourNr.Name = "lblRetourNr";
			this.lblRetourNr.Size = new System.Drawing.Size(100, 16);
			this.lblRetourNr.Text = "Retournummer";
			// 
			// lblRetourNrWaarde
			// 
			this.lblRetourNrWaarde.Location = new System.Drawing.Point(585, 8);
			this.lblRetourNrWaarde.Name = "lblRetourNrWaarde";
			this.lblRetourNrWaarde.Size = new System.Drawing.Size(120, 16);
			// 
			// lblDatum
			// 
			this.lblDatum.Location = new System.Drawing.Point(480, 28);
			this.lblDatum.Name = "lblDatum";
			this.lblDatum.Size = new System.Drawing.Size(90, 16);
			this.lblDatum.Text = "Datum";
			// 
			// lblDatumWaarde
			// 
			this.lblDatumWaarde.Location = new System.Drawing.Point(585, 28);
			this.lblDatumWaarde.Name = "lblDatumWaarde";
			this.lblDatumWaarde.Size = new System.Drawing.Size(120, 16);
			// 
			// lblStatus
			// 
			this.lblStatus.Location = new System.Drawing.Point(480, 48);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(90, 16);
			this.lblStatus.Text = "Status:";
			// 
			// lblStatusWaarde
			// 
			this.lblStatusWaarde.Location = new System.Drawing.Point(585, 48);
			this.lblStatusWaarde.Name = "lblStatusWaarde";
			this.lblStatusWaarde.Size = new System.Drawing.Size(120, 16);
			// 
			// butSluiten
			// 
			this.butSluiten.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butSluiten.Location = new System.Drawing.Point(670, 410);
			this.butSluiten.Name = "butSluiten";
			this.butSluiten.Size = new System.Drawing.Size(90, 23);
			this.butSluiten.TabIndex = 3;
			this.butSluiten.Text = "Sluiten";
			this.butSluiten.Click += new System.EventHandler(this.butSluiten_Click);
			// 
			// grdRows
			// 
			this.grdRows.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.grdRows.Location = new System.Drawing.Point(4, 84);
			this.grdRows.Name = "grdRows";
			this.grdRows.Size = new System.Drawing.Size(760, 350);
			this.grdRows.TabIndex = 2;
			this.grdRows.Visible = false;
			// 
			// FormRentalReturnDetail
			// 
			this.ClientSize = new System.Drawing.Size(772, 442);
			this.Controls.Add(this.lblKlantnummer);
			this.Controls.Add(this.tbKlantNr);
			this.Controls.Add(this.btnZoekKlant);
			this.Controls.Add(this.lblKlantDetails);
			this.Controls.Add(this.lblPASGeblokkeerd);
			this.Controls.Add(this.lblRetourNr);
			this.Controls.Add(this.lblRetourNrWaarde);
			this.Controls.Add(this.lblDatum);
			this.Controls.Add(this.lblDatumWaarde);
			this.Controls.Add(this.lblStatus);
			this.Controls.Add(this.lblStatusWaarde);
			this.Controls.Add(this.butSluiten);
			this.Controls.Add(this.grdRows);
			this.Name = "FormRentalReturnDetail";
			this.Text = "Verhuurretour";
			this.Load += new System.EventHandler(this.FormRentalReturnDetail_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormRentalReturnDetail_FormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
