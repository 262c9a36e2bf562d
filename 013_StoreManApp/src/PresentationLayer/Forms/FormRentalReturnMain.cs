/*
 * The rental return overview: returns by client (FormSelClient, rental clients), dates, status
 * (group SelectRentalReturn) and employee; New and Details open FormRentalReturnDetail with the
 * overview's state (StatusRentalReturnMain), which comes back here through AutoFill and EntryStatus.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using LORROLIO.Support.BusinessLayer;
using StoreManApp.BusinessLayer;
using StoreManApp.DataLayer;

namespace StoreManApp.PresentationLayer.Forms
{
	public class FormRentalReturnMain : StoreManBaseForm
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label lblKlant;
		private System.Windows.Forms.TextBox tbKlant;
		private System.Windows.Forms.Button btnZoekKlant;
		private System.Windows.Forms.Button btnAlleKlanten;
		private System.Windows.Forms.Label lblVanaf;
		private System.Windows.Forms.DateTimePicker dtVanaf;
		private System.Windows.Forms.Label lblTm;
		private System.Windows.Forms.DateTimePicker dtTm;
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.ComboBox cmbStatus;
		private System.Windows.Forms.Label lblMedewerker;
		private System.Windows.Forms.ComboBox cmbMedewerker;
		private System.Windows.Forms.Button butWeergeven;
		private Xceed.Grid.GridControl grdReturns;
		private System.Windows.Forms.Button butNieuw;
		private System.Windows.Forms.Button butDetails;
		private System.Windows.Forms.Button butSluiten;

		private bool autoFill;
		private StatusRentalReturnMain entryStatus;
		private DlSelClient selClient;

		public FormRentalReturnMain()
		{
			InitializeComponent();
			autoFill = false;
			entryStatus = null;
			selClient = new DlSelClient();
			if (!DesignMode)
			{
				HasState = true;
				stateSVC.AddManagedGrid(grdReturns);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Properties
		public bool AutoFill
		{
			get { return autoFill; }
			set { autoFill = value; }
		}

		public StatusRentalReturnMain EntryStatus
		{
			get { return entryStatus; }
			set { entryStatus = value; }
		}
		#endregion

		public override void SetInitialState()
		{
			base.SetInitialState();
			this.Size = new Size(760, 460);
		}

		private void FormRentalReturnMain_Load(object sender, EventArgs e)
		{
			int languageId = SecurityCache.GetInstance().LanguageId;
			Text = GetString("VERHUURRETOUROVERZICHT");
			lblKlant.Text = GetString("KLANTNUMMER");
			btnAlleKlanten.Text = GetString("ALLE");
			lblVanaf.Text = GetString("DATUMVANAF");
			lblTm.Text = GetString("DATUMTM");
			lblStatus.Text = GetString("STATUS:");
			lblMedewerker.Text = GetString("WERKNEMER");
			butWeergeven.Text = GetString("WEERGEVEN");
			butNieuw.Text = GetString("NIEUW");
			butDetails.Text = GetString("DETAILS");
			butSluiten.Text = GetString("SLUITEN");

			DataTable statuses = new DlStatus().GetStatusOfGroup(languageId, NC("SelectRentalReturn"), true).Tables[0];
			DataRow alle = statuses.NewRow();
			alle[NC("StatusSystemCode")] = "";
			alle[NC("StatusDesc")] = GetString("ALLE");
			statuses.Rows.InsertAt(alle, 0);
			cmbStatus.DataSource = statuses;
			cmbStatus.DisplayMember = NC("StatusDesc");
			cmbStatus.ValueMember = NC("StatusSystemCode");

			DataTable employees = BlEmployee.GetAllIdAndShortName().Tables[0];
			DataRow iedereen = employees.NewRow();
			iedereen[NC("EmployeeId")] = -1;
			iedereen[NC("EmpName")] = GetString("ALLE");
			employees.Rows.InsertAt(iedereen, 0);
			cmbMedewerker.DataSource = employees;
			cmbMedewerker.DisplayMember = NC("EmpName");
			cmbMedewerker.ValueMember = NC("EmployeeId");

			BlRentalReturnCrit crits = new BlRentalReturnCrit();
			if (autoFill && entryStatus != null && entryStatus.ScreenCrits != null)
				crits = entryStatus.ScreenCrits;
			else
				crits.FromDate = DateTime.Today.AddMonths(-1);
			dtVanaf.Value = crits.FromDate;
			dtTm.Value = crits.ToDate;
			cmbStatus.SelectedValue = crits.StatusSystemCode == null ? "" : crits.StatusSystemCode;
			cmbMedewerker.SelectedValue = crits.EmployeeId;
			selClient = crits.selClient;
			ToonKlant();
			if (autoFill)
				FillGrid();
		}

		private void ToonKlant()
		{
			if (selClient.ClientId == -1)
				tbKlant.Text = "*";
			else
				tbKlant.Text = selClient.ClientNumber + " " + selClient.ClientName;
		}

		private void btnZoekKlant_Click(object sender, EventArgs e)
		{
			FormSelClient form = new FormSelClient();
			form.ClientTable = BlClient.RENTALCLIENT;
			if (form.ShowDialog() == DialogResult.OK)
			{
				selClient = new DlSelClient();
				selClient.ClientId = form.Id;
				selClient.ClientNumber = form.ClientNumber;
				selClient.ClientName = form.ClientName;
				ToonKlant();
			}
			form.Dispose();
		}

		private void btnAlleKlanten_Click(object sender, EventArgs e)
		{
			selClient = new DlSelClient();
			ToonKlant();
		}

		private BlRentalReturnCrit GetCriteria()
		{
			BlRentalReturnCrit crits = new BlRentalReturnCrit();
			crits.FromDate = dtVanaf.Value.Date;
			crits.ToDate = dtTm.Value.Date;
			string statusCode = cmbStatus.SelectedValue as string;
			crits.StatusSystemCode = string.IsNullOrEmpty(statusCode) ? null : statusCode;
			crits.EmployeeId = cmbMedewerker.SelectedValue == null ? -1 : Convert.ToInt32(cmbMedewerker.SelectedValue);
			crits.selClient = selClient;
			return crits;
		}

		private void FillGrid()
		{
			Cursor = Cursors.WaitCursor;
			try
			{
				DataSet ds = BlRentalReturn.GetRentalReturnsByCriteria(GetCriteria());
				grdReturns.DataSource = new DataView(ds.Tables[NC("RentalReturn")]);
				grdReturns.Columns[NC("RentalReturnId")].Visible = false;
				grdReturns.Columns[NC("RentalReturnNr")].Visible = false;
				grdReturns.Columns[NC("StatusSystemCode")].Visible = false;
				grdReturns.Columns[NC("ClientId")].Visible = false;
				grdReturns.Columns[NC("UIRentalReturnNr")].Title = GetString("RETOURNUMMER");
				grdReturns.Columns[NC("ClientNumber")].Title = GetString("KLANTNUMMER");
				grdReturns.Columns[NC("ClientName")].Title = GetString("NAAM");
				grdReturns.Columns[NC("Status")].Title = GetString("STATUS:");
				grdReturns.Columns[NC("RentalReturnDate")].Title = GetString("DATUM1");
				grdReturns.Columns[NC("AmtReturned")].Title = GetString("RETOUR");
				grdReturns.Columns[NC("Fine")].Title = GetString("BEDRAG");
				stateSVC.RestoreGridState(grdReturns);

				if (entryStatus != null)
				{
					foreach (Xceed.Grid.DataRow row in grdReturns.DataRows)
					{
						if (Convert.ToInt32(row.Cells[NC("RentalReturnId")].Value) == entryStatus.SelectedId)
						{
							grdReturns.CurrentRow = row;
							break;
						}
					}
				}
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		private void OpenDetails(int rentalReturnId)
		{
			StatusRentalReturnMain status = new StatusRentalReturnMain();
			status.WindowSize = this.Size;
			status.WindowLocation = this.Location;
			status.ScreenCrits = GetCriteria();
			status.SelectedId = rentalReturnId;
			status.ReturnForm = NC("FormRentalReturnMain");

			FormRentalReturnDetail details = new FormRentalReturnDetail();
			details.MdiParent = this.MdiParent;
			details.ReturnStatus = status;
			details.RentalReturnId = rentalReturnId;
			details.Show();
			this.Close();
		}

		private void butWeergeven_Click(object sender, EventArgs e)
		{
			FillGrid();
		}

		private void butNieuw_Click(object sender, EventArgs e)
		{
			OpenDetails(-1);
		}

		private void butDetails_Click(object sender, EventArgs e)
		{
			Xceed.Grid.DataRow row = grdReturns.CurrentRow as Xceed.Grid.DataRow;
			if (row == null)
			{
				MessageBox.Show(GetString("SELECTEEREERSTEENRIJ"));
				return;
			}
			OpenDetails(Convert.ToInt32(row.Cells[NC("RentalReturnId")].Value));
		}

		private void butSluiten_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblKlant = new System.Windows.Forms.Label();
			this.tbKlant = new System.Windows.Forms.TextBox();
			this.btnZoekKlant = new System.Windows.Forms.Button();
			this.btnAlleKlanten = new System.Windows.Forms.Button();
			this.lblVanaf = new System.Windows.Forms.Label();
			this.dtVanaf = new System.Windows.Forms.DateTimePicker();
			this.lblTm = new System.Windows.Forms.Label();
			this.dtTm = new System.Windows.Forms.DateTimePicker();
			this.lblStatus = new System.Windows.Forms.Label();
			this.cmbStatus = new System.Windows.Forms.ComboBox();
			this.lblMedewerker = new System.Windows.Forms.Label();
			this.cmbMedewerker = new System.Windows.Forms.ComboBox();
			this.butWeergeven = new System.Windows.Forms.Button();
			this.grdReturns = new Xceed.Grid.GridControl();
			this.butNieuw = new System.Windows.Forms.Button();
			this.butDetails = new System.Windows.Forms.Button();
			this.butSluiten = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.grdReturns)).BeginInit();
			this.SuspendLayout();
			// 
			// lblKlant
			// 
			this.lblKlant.Location = new System.Drawing.Point(8, 12);
			this.lblKlant.Name = "lblKlant";
			this.lblKlant.Size = new System.Drawing.Size(80, 16);
			this.lblKlant.Text = "Klantnummer";
			// 
			// tbKlant
			// 
			this.tbKlant.Location = new System.Drawing.Point(90, 8);
			this.tbKlant.Name = "tbKlant";
			this.tbKlant.ReadOnly = true;
			this.tbKlant.Size = new System.Drawing.Size(180, 20);
			this.tbKlant.TabStop = false;
			// 
			// btnZoekKlant
			// 
			this.btnZoekKlant.Location = new System.Drawing.Point(272, 7);
			this.btnZoekKlant.Name = "btnZoekKlant";
			this.btnZoekKlant.Size = new System.Drawing.Size(24, 22);
			this.btnZoekKlant.TabIndex = 0;
			this.btnZoekKlant.Text = "...";
			this.btnZoekKlant.Click += new System.EventHandler(this.btnZoekKlant_Click);
			// 
			// btnAlleKlanten
			// 
			this.btnAlleKlanten.Location = new System.Drawing.Point(298, 7);
			this.btnAlleKlanten.Name = "btnAlleKlanten";
			this.btnAlleKlanten.Size = new System.Drawing.Size(50, 22);
			this.btnAlleKlanten.TabIndex = 1;
			this.btnAlleKlanten.Text = "Alle";
			this.btnAlleKlanten.Click += new System.EventHandler(this.btnAlleKlanten_Click);
			// 
			// lblVanaf
			// 
			this.lblVanaf.Location = new System.Drawing.Point(8, 40);
			this.lblVanaf.Name = "lblVanaf";
			this.lblVanaf.Size = new System.Drawing.Size(80, 16);
			this.lblVanaf.Text = "Datum vanaf";
			// 
			// dtVanaf
			// 
			this.dtVanaf.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtVanaf.Location = new System.Drawing.Point(90, 36);
			this.dtVanaf.Name = "dtVanaf";
			this.dtVanaf.Size = new System.Drawing.Size(100, 20);
			this.dtVanaf.TabIndex = 2;
			// 
			// lblTm
			// 
			this.lblTm.Location = new System.Drawing.Point(200, 40);
			this.lblTm.Name = "lblTm";
			this.lblTm.Size = new System.Drawing.Size(60, 16);
			this.lblTm.Text = "Datum t/m";
			// 
			// dtTm
			// 
			this.dtTm.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtTm.Location = new System.Drawing.Point(262, 36);
			this.dtTm.Name = "dtTm";
			this.dtTm.Size = new System.Drawing.Size(100, 20);
			this.dtTm.TabIndex = 3;
			// 
			// lblStatus
			// 
			this.lblStatus.Location = new System.Drawing.Point(380, 12);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(70, 16);
			this.lblStatus.Text = "Status:";
			// 
			// cmbStatus
			// 
			this.cmbStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbStatus.Location = new System.Drawing.Point(452, 8);
			this.cmbStatus.Name = "cmbStatus";
			this.cmbStatus.Size = new System.Drawing.Size(130, 21);
			this.cmbStatus.TabIndex = 4;
			// 
			// lblMedewerker
			// 
			this.lblMedewerker.Location = new System.Drawing.Point(380, 40);
			this.lblMedewerker.Name = "lblMedewerker";
			this.lblMedewerker.Size = new System.Drawing.Size(70, 16);
			this.lblMedewerker.Text = "Werknemer";
			// 
			// cmbMedewerker
			// 
			this.cmbMedewerker.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbMedewerker.Location = new System.Drawing.Point(452, 36);
			this.cmbMedewerker.Name = "cmbMedewerker";
			this.cmbMedewerker.Size = new System.Drawing.Size(130, 21);
			this.cmbMedewerker.TabIndex = 5;
			// 
			// butWeergeven
			// 
			this.butWeergeven.Location = new System.Drawing.Point(600, 34);
			this.butWeergeven.Name = "butWeergeven";
			this.butWeergeven.Size = new System.Drawing.Size(90, 23);
			this.butWeergeven.TabIndex = 6;
			this.butWeergeven.Text = "Weergeven";
			this.butWeergeven.Click += new System.EventHandler(this.butWeergeven_Click);
			// 
			// grdReturns
			// 
			this.grdReturns.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.grdReturns.FixedHeaderRows.Add(new Xceed.Grid.ColumnManagerRow());
			this.grdReturns.Location = new System.Drawing.Point(8, 66);
			this.grdReturns.Name = "grdReturns";
			this.grdReturns.ReadOnly = true;
			this.grdReturns.Size = new System.Drawing.Size(728, 310);
			this.grdReturns.TabIndex = 7;
			// 
			// butNieuw
			// 
			this.butNieuw.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.butNieuw.Location = new System.Drawing.Point(8, 386);
			this.butNieuw.Name = "butNieuw";
			this.butNieuw.Size = new System.Drawing.Size(90, 23);
			this.butNieuw.TabIndex = 8;
			this.butNieuw.Text = "Nieuw";
			this.butNieuw.Click += new System.EventHandler(this.butNieuw_Click);
			// 
			// butDetails
			// 
			this.butDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.butDetails.Location = new System.Drawing.Point(104, 386);
			this.butDetails.Name = "butDetails";
			this.butDetails.Size = new System.Drawing.Size(90, 23);
			this.butDetails.TabIndex = 9;
			this.butDetails.Text = "Details";
			this.butDetails.Click += new System.EventHandler(this.butDetails_Click);
			// 
			// butSluiten
			// 
			this.butSluiten.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butSluiten.Location = new System.Drawing.Point(646, 386);
			this.butSluiten.Name = "butSluiten";
			this.butSluiten.Size = new System.Drawing.Size(90, 23);
			this.butSluiten.TabIndex = 10;
			this.butSluiten.Text = "Sluiten";
			this.butSluiten.Click += new System.EventHandler(this.butSluiten_Click);
			// 
			// FormRentalReturnMain
			// 
			this.AcceptButton = this.butWeergeven;
			this.ClientSize = new System.Drawing.Size(744, 418);
			this.Controls.Add(this.lblKlant);
			this.Controls.Add(this.tbKlant);
			this.Controls.Add(this.btnZoekKlant);
			this.Controls.Add(this.btnAlleKlanten);
			this.Controls.Add(this.lblVanaf);
			this.Controls.Add(this.dtVanaf);
			this.Controls.Add(this.lblTm);
			this.Controls.Add(this.dtTm);
			this.Controls.Add(this.lblStatus);
			this.Controls.Add(this.cmbStatus);
			this.Controls.Add(this.lblMedewerker);
			this.Controls.Add(this.cmbMedewerker);
			this.Controls.Add(this.butWeergeven);
			this.Controls.Add(this.grdReturns);
			this.Controls.Add(this.butNieuw);
			this.Controls.Add(this.butDetails);
			this.Controls.Add(this.butSluiten);
			this.Name = "FormRentalReturnMain";
			this.Text = "Verhuurretour";
			this.Load += new System.EventHandler(this.FormRentalReturnMain_Load);
			((System.ComponentModel.ISupportInitialize)(this.grdReturns)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
