/*
 * What the rental and rental return overviews share: the criteria panel with the client
 * (FormSelClient, rental clients), dates, status (the screen's StatusGroupCode) and employee, its
 * restore from a saved state and the client columns of the list.
 */
using System;
using System.Data;
using System.Windows.Forms;
using LORROLIO.Support.BusinessLayer;
using StoreManApp.BusinessLayer;
using StoreManApp.DataLayer;

namespace StoreManApp.PresentationLayer.Forms
{
	/// <summary>
	/// Shared base of the rental and rental return overviews. A subclass supplies TitleKey,
	/// StatusGroupCode and FormatOwnColumns, and moves its own criteria object to and from the
	/// panel through ReadCriteria and ShowCriteria.
	/// </summary>
	public abstract class FormRentalMainBase : FormTransactionMainBase
	{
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

		/// <summary>
		/// A new DlSelClient replaces this on each choice rather than being edited. So a criteria
		/// object that ReadCriteria already handed the old instance keeps the old client.
		/// </summary>
		private DlSelClient selClient;
		/// <summary>
		/// Its StatusDescs rows match cmbStatus items shifted by one, because of the leading "all"
		/// item.
		/// </summary>
		private BlStatus blStatus;

		protected FormRentalMainBase()
		{
			InitializeCriteria();
			selClient = new DlSelClient();
			blStatus = new BlStatus();
		}

		/// <summary>The string key of the window's title</summary>
		protected abstract string TitleKey { get; }

		/// <summary>The status group offered in the status box</summary>
		protected abstract string StatusGroupCode { get; }

		/// <summary>Hides and titles the columns of the screen's own list</summary>
		protected abstract void FormatOwnColumns();

		protected override void OnLoad(EventArgs e)
		{
			// Title and status group come from the subclass, so one OnLoad serves both screens.
			Text = GetString(TitleKey);
			lblKlant.Text = GetString("KLANTNUMMER");
			btnAlleKlanten.Text = GetString("ALLE");
			lblVanaf.Text = GetString("DATUMVANAF");
			lblTm.Text = GetString("DATUMTM");
			lblStatus.Text = GetString("STATUS");
			lblMedewerker.Text = GetString("WERKNEMER");

			blStatus.LoadStatusDescs(SecurityCache.GetInstance().LanguageId, NC(StatusGroupCode));
			cmbStatus.Items.Add(GetString("ALLE"));
			foreach (DataRow row in blStatus.StatusDescs.Tables[0].Rows)
				cmbStatus.Items.Add(row["StatusDesc"].ToString());
			cmbStatus.SelectedIndex = 0;

			// A row with EmployeeId -1 and the text for "all" is put at the top of the employee
			// list. Choosing it hands -1 to the criteria.
			DataTable employees = BlEmployee.GetAllIdAndShortName().Tables[0];
			DataRow iedereen = employees.NewRow();
			iedereen[NC("EmployeeId")] = -1;
			iedereen[NC("EmpName")] = GetString("ALLE");
			employees.Rows.InsertAt(iedereen, 0);
			cmbMedewerker.DataSource = employees;
			cmbMedewerker.DisplayMember = NC("EmpName");
			cmbMedewerker.ValueMember = NC("EmployeeId");

			// The default range runs from one month before today up to today.
			dtVanaf.Value = DateTime.Today.AddMonths(-1);
			dtTm.Value = DateTime.Today;
			// The client box is filled before the base load runs, so it already shows the current
			// choice.
			ToonKlant();
			base.OnLoad(e);
		}

		private void ToonKlant()
		{
			// ClientId -1 means no client is chosen and shows "*". Otherwise the box shows the
			// number, a space and the name.
			if (selClient.ClientId == -1)
				tbKlant.Text = "*";
			else
				tbKlant.Text = selClient.ClientNumber + " " + selClient.ClientName;
		}

		private void btnZoekKlant_Click(object sender, EventArgs e)
		{
			// The picker is limited to rental clients. Cancelling keeps the previous client.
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
			// A fresh DlSelClient clears the choice back to all clients.
			selClient = new DlSelClient();
			ToonKlant();
		}

		/// <summary>Reads the panel into the fields of a criteria object</summary>
		protected void ReadCriteria(out DateTime fromDate, out DateTime toDate, ref string statusSystemCode, ref int employeeId, out DlSelClient client)
		{
			// The out parameters are always written. The ref parameters change only when the panel
			// holds a choice, so the caller's defaults survive otherwise.
			fromDate = dtVanaf.Value.Date;
			toDate = dtTm.Value.Date;
			// Index 0 ("all") leaves statusSystemCode untouched. For example, index 3 takes the
			// code of status row 2.
			if (cmbStatus.SelectedIndex > 0)
				statusSystemCode = blStatus.StatusDescs.Tables[0].Rows[cmbStatus.SelectedIndex - 1]["StatusSystemCode"].ToString();
			// SelectedValue is null while no employee item is selected. The "all" row gives -1.
			if (cmbMedewerker.SelectedValue != null)
				employeeId = Convert.ToInt32(cmbMedewerker.SelectedValue);
			// The caller receives the same DlSelClient instance this form holds.
			client = selClient;
		}

		/// <summary>Shows saved criteria in the panel</summary>
		protected void ShowCriteria(DateTime fromDate, DateTime toDate, string statusSystemCode, int employeeId, DlSelClient client)
		{
			// Needs the statuses and employees that OnLoad loads, so it must run after they are in
			// place.
			dtVanaf.Value = fromDate;
			dtTm.Value = toDate;
			DataTable statuses = blStatus.StatusDescs.Tables[0];
			for (int i = 0; i < statuses.Rows.Count; i++)
			{
				// A match selects i + 1 to skip "all". An unknown saved code leaves the combo as
				// it is.
				if (statuses.Rows[i]["StatusSystemCode"].ToString() == statusSystemCode)
					cmbStatus.SelectedIndex = i + 1;
			}
			// -1 selects the inserted "all" row.
			cmbMedewerker.SelectedValue = employeeId;
			// The saved client instance becomes the current choice and is shown at once.
			selClient = client;
			ToonKlant();
		}

		protected override void FormatGrid()
		{
			// Hides and titles the columns both lists share, then lets the subclass handle its
			// own. Each column is looked up by name, so the list must contain these columns.
			grdMain.Columns[NC("StatusSystemCode")].Visible = false;
			grdMain.Columns[NC("ClientId")].Visible = false;
			grdMain.Columns[NC("ClientNumber")].Title = GetString("KLANTNUMMER");
			grdMain.Columns[NC("ClientName")].Title = GetString("NAAM");
			grdMain.Columns[NC("Status")].Title = GetString("STATUS");
			FormatOwnColumns();
		}

		/// <summary>
		/// Builds the panel controls once, from the constructor. The fixed texts set here are
		/// overwritten with strings in OnLoad.
		/// </summary>
		private void InitializeCriteria()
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
			// Read-only, so the client can change only through the search and "all" buttons.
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
			this.lblStatus.Text = "Status";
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
			this.pnlCriteria.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.lblKlant, this.tbKlant, this.btnZoekKlant, this.btnAlleKlanten, this.lblVanaf, this.dtVanaf,
				this.lblTm, this.dtTm, this.lblStatus, this.cmbStatus, this.lblMedewerker, this.cmbMedewerker });
		}
	}
}
