/*
 * The transfer requests ("doorvoeropdrachten") by client (FormSelClient), dates, status of the
 * group SelectTransferRequest and employee, over FormTransactionMainBase; New and Details open
 * FormTransferReqDetail with a StatusTransferReqMain, from which this screen is restored.
 */
using System;
using System.Data;
using System.Windows.Forms;
using LORROLIO.Support.BusinessLayer;
using StoreManApp.BusinessLayer;

namespace StoreManApp.PresentationLayer.Forms
{
	/// <summary>
	/// Overzicht van de doorvoeropdrachten
	/// </summary>
	public class FormTransferReqMain : FormTransactionMainBase
	{
		private System.Windows.Forms.Label lblKlant;
		private System.Windows.Forms.TextBox txtKlant;
		private System.Windows.Forms.Button butKlant;
		private System.Windows.Forms.Button butKlantWissen;
		private System.Windows.Forms.Label lblVanaf;
		private System.Windows.Forms.DateTimePicker dtVanaf;
		private System.Windows.Forms.Label lblTot;
		private System.Windows.Forms.DateTimePicker dtTot;
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.ComboBox cmbStatus;
		private System.Windows.Forms.Label lblMedewerker;
		private System.Windows.Forms.ComboBox cmbMedewerker;

		/// <summary>
		/// Saved screen state handed in through EntryStatus; while it is null, RestoreCriteria does
		/// nothing and RestoreSelectedId returns -1, so the OnLoad defaults stay.
		/// </summary>
		private StatusTransferReqMain entryStatus;
		/// <summary>
		/// Current client filter; each change builds a new BlSelClient instead of editing this one,
		/// so a criteria object that already holds the old reference keeps its values.
		/// </summary>
		private BlSelClient selClient;
		/// <summary>
		/// Holds the status descriptions loaded in OnLoad; combo index i of cmbStatus matches row
		/// i-1 of its first table, because index 0 is the "all" entry.
		/// </summary>
		private BlStatus blStatus;

		public FormTransferReqMain()
		{
			// Runs first because OnLoad, GetCriteria and RestoreCriteria all use the criteria
			// controls it creates.
			InitializeCriteria();
			entryStatus = null;
			selClient = new BlSelClient();
			blStatus = new BlStatus();
			Name = "FormTransferReqMain";
		}

		public StatusTransferReqMain EntryStatus
		{
			get { return entryStatus; }
			set { entryStatus = value; }
		}

		protected override string IdColumn
		{
			get { return "TransferRequestId"; }
		}

		protected override void OnLoad(EventArgs e)
		{
			Text = GetString("DOORVOEROPDRACHTEN");
			lblKlant.Text = GetString("KLANT");
			lblVanaf.Text = GetString("DATUMVANAF");
			lblTot.Text = GetString("DATUMTOT");
			lblStatus.Text = GetString("STATUS");
			lblMedewerker.Text = GetString("WERKNEMER");

			// The status group code comes from a new BlTransferReqCrit, so the combo lists the
			// same group that the criteria object uses.
			blStatus.LoadStatusDescs(SecurityCache.GetInstance().LanguageId, new BlTransferReqCrit().StatusGroupCode);
			// The "all" entry goes in before the statuses, which gives the one-place offset that
			// GetCriteria and RestoreCriteria account for.
			cmbStatus.Items.Add(GetString("ALLE"));
			foreach (DataRow row in blStatus.StatusDescs.Tables[0].Rows)
				cmbStatus.Items.Add(row["StatusDesc"].ToString());
			cmbStatus.SelectedIndex = 0;

			// A row with EmployeeId -1 is inserted at position 0 before binding, so "all" shows
			// first; GetCriteria then sends -1 as EmployeeId.
			DataTable employees = BlEmployee.GetAllIdAndShortName().Tables[0];
			DataRow allEmployees = employees.NewRow();
			allEmployees["EmployeeId"] = -1;
			allEmployees["EmpName"] = GetString("ALLE");
			employees.Rows.InsertAt(allEmployees, 0);
			cmbMedewerker.DataSource = employees;
			cmbMedewerker.DisplayMember = NC("EmpName");
			cmbMedewerker.ValueMember = NC("EmployeeId");

			// The default period runs from one month back to today; on 15 March that is 15
			// February to 15 March.
			dtVanaf.Value = DateTime.Today.AddMonths(-1);
			dtTot.Value = DateTime.Today;
			base.OnLoad(e);
		}

		private void ShowClient()
		{
			// The box is emptied only when both ids are -1; if either id is set, it shows the
			// number and the name.
			if (selClient.ClientId == -1 && selClient.LocalClientId == -1)
				txtKlant.Text = string.Empty;
			else
				txtKlant.Text = selClient.ClientNumber + " " + selClient.ClientName;
		}

		private BlTransferReqCrit GetCriteria()
		{
			// A new criteria object is built from the controls on each call; it serves as the list
			// filter and as the snapshot stored in OpenDetail.
			BlTransferReqCrit crits = new BlTransferReqCrit();
			crits.selClient = selClient;
			// Taking .Date drops the time of day, so the range compares whole days.
			crits.FromDate = dtVanaf.Value.Date;
			crits.ToDate = dtTot.Value.Date;
			// With "all" selected, StatusSystemCode keeps its default value; combo index 3, for
			// example, reads row 2.
			if (cmbStatus.SelectedIndex > 0)
				crits.StatusSystemCode = blStatus.StatusDescs.Tables[0].Rows[cmbStatus.SelectedIndex - 1]["StatusSystemCode"].ToString();
			// When nothing is selected, SelectedValue is null and maps to -1, the same value as
			// the "all" row.
			crits.EmployeeId = cmbMedewerker.SelectedValue == null ? -1 : Convert.ToInt32(cmbMedewerker.SelectedValue);
			return crits;
		}

		protected override DataTable GetList()
		{
			// Only the table named TransferRequest is taken from the returned DataSet.
			return BlTransferRequest.GetTransferReqsByCriteria(GetCriteria()).Tables[NC("TransferRequest")];
		}

		protected override void FormatGrid()
		{
			// These columns stay in the data but are hidden in the grid; the visible number is
			// UITransferRequestNr.
			foreach (string hidden in new string[] { "StatusSystemCode", "ReceiptClientAction", "StatusIdClientAction",
				"ClientId", "LocalClientId", "TransferRequestNr" })
				grdMain.Columns[hidden].Visible = false;
			grdMain.Columns["UITransferRequestNr"].Title = GetString("NUMMER");
			grdMain.Columns["TransferRequestDate"].Title = GetString("DATUM");
			grdMain.Columns["ClientNumber"].Title = GetString("KLANTNR");
			grdMain.Columns["ClientName"].Title = GetString("NAAM");
			grdMain.Columns["StatusDesc"].Title = GetString("STATUS");
			grdMain.Columns["AmtRequested"].Title = GetString("AANTAL");
			grdMain.Columns["SnoozeDays"].Title = GetString("SNOOZEDAGEN");
		}

		protected override void RestoreCriteria()
		{
			// No saved state means the screen keeps the defaults set in OnLoad.
			if (entryStatus == null)
				return;
			RestoreWindow(entryStatus.WindowLocation, entryStatus.WindowSize);
			BlTransferReqCrit crits = entryStatus.ScreenCrits;
			if (crits == null)
				return;
			// The four client fields are copied into a new selection, so later client changes
			// leave the stored criteria untouched.
			selClient = new BlSelClient();
			selClient.ClientId = crits.selClient.ClientId;
			selClient.LocalClientId = crits.selClient.LocalClientId;
			selClient.ClientNumber = crits.selClient.ClientNumber;
			selClient.ClientName = crits.selClient.ClientName;
			ShowClient();
			dtVanaf.Value = crits.FromDate;
			dtTot.Value = crits.ToDate;
			// The saved code is looked up among the status rows, and a match at row i selects
			// combo index i+1; with no match the selection stays as it is, and with several
			// matches the last one wins.
			DataTable statuses = blStatus.StatusDescs.Tables[0];
			for (int i = 0; i < statuses.Rows.Count; i++)
			{
				if (statuses.Rows[i]["StatusSystemCode"].ToString() == crits.StatusSystemCode)
					cmbStatus.SelectedIndex = i + 1;
			}
			// This works because ValueMember is EmployeeId; a saved -1 selects the inserted "all"
			// row.
			cmbMedewerker.SelectedValue = crits.EmployeeId;
		}

		protected override int RestoreSelectedId
		{
			// Returns -1 when there is no saved state.
			get { return entryStatus == null ? -1 : entryStatus.SelectedId; }
		}

		protected override void OpenDetail(int id)
		{
			// Captures the window position and size, the current filters and the chosen id, and
			// hands them to the detail form so this screen can later be rebuilt the same way.
			StatusTransferReqMain status = new StatusTransferReqMain();
			status.WindowLocation = this.Location;
			status.WindowSize = this.Size;
			status.ScreenCrits = GetCriteria();
			status.SelectedId = id;
			status.ReturnForm = GetType().Name;

			FormTransferReqDetail detail = new FormTransferReqDetail();
			detail.ReturnStatus = status;
			detail.TransferRequestId = id;
			ShowDetail(detail);
		}

		private void butKlant_Click(object sender, EventArgs e)
		{
			FormSelClient dlg = new FormSelClient();
			// Cancel, or an id of -1, keeps the current client selection.
			if (dlg.ShowDialog(this) == DialogResult.OK && dlg.Id != -1)
			{
				selClient = new BlSelClient();
				// The dialog's ClientType decides which of the two ids is set; the other keeps the
				// value of a new BlSelClient.
				if (dlg.ClientType == BlClient.LOCALCLIENT)
					selClient.LocalClientId = dlg.Id;
				else
					selClient.ClientId = dlg.Id;
				selClient.ClientNumber = dlg.ClientNumber;
				selClient.ClientName = dlg.ClientName;
				ShowClient();
			}
			// The dialog is disposed whether or not OK was pressed.
			dlg.Dispose();
		}

		private void butKlantWissen_Click(object sender, EventArgs e)
		{
			// An empty selection clears the client filter, and ShowClient blanks the text box.
			selClient = new BlSelClient();
			ShowClient();
		}

		private void InitializeCriteria()
		{
			this.lblKlant = new System.Windows.Forms.Label();
			this.txtKlant = new System.Windows.Forms.TextBox();
			this.butKlant = new System.Windows.Forms.Button();
			this.butKlantWissen = new System.Windows.Forms.Button();
			this.lblVanaf = new System.Windows.Forms.Label();
			this.dtVanaf = new System.Windows.Forms.DateTimePicker();
			this.lblTot = new System.Windows.Forms.Label();
			this.dtTot = new System.Windows.Forms.DateTimePicker();
			this.lblStatus = new System.Windows.Forms.Label();
			this.cmbStatus = new System.Windows.Forms.ComboBox();
			this.lblMedewerker = new System.Windows.Forms.Label();
			this.cmbMedewerker = new System.Windows.Forms.ComboBox();

			// The dates and status sit in the left column and the client and employee in the right
			// column at x=216; the tab order runs through dates, status, the client buttons and
			// employee, and skips the read-only txtKlant.
			this.lblVanaf.Location = new System.Drawing.Point(8, 10);
			this.lblVanaf.Size = new System.Drawing.Size(90, 16);
			this.dtVanaf.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtVanaf.Location = new System.Drawing.Point(100, 6);
			this.dtVanaf.Size = new System.Drawing.Size(100, 20);
			this.dtVanaf.TabIndex = 0;
			this.lblTot.Location = new System.Drawing.Point(8, 36);
			this.lblTot.Size = new System.Drawing.Size(90, 16);
			this.dtTot.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtTot.Location = new System.Drawing.Point(100, 32);
			this.dtTot.Size = new System.Drawing.Size(100, 20);
			this.dtTot.TabIndex = 1;
			this.lblStatus.Location = new System.Drawing.Point(8, 62);
			this.lblStatus.Size = new System.Drawing.Size(90, 16);
			this.cmbStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbStatus.Location = new System.Drawing.Point(100, 58);
			this.cmbStatus.Name = "cmbStatus";
			this.cmbStatus.Size = new System.Drawing.Size(100, 21);
			this.cmbStatus.TabIndex = 2;
			this.lblKlant.Location = new System.Drawing.Point(216, 10);
			this.lblKlant.Size = new System.Drawing.Size(90, 16);
			this.txtKlant.Location = new System.Drawing.Point(308, 6);
			this.txtKlant.Name = "txtKlant";
			this.txtKlant.ReadOnly = true;
			this.txtKlant.Size = new System.Drawing.Size(200, 20);
			this.txtKlant.TabStop = false;
			this.butKlant.Location = new System.Drawing.Point(510, 5);
			this.butKlant.Name = "butKlant";
			this.butKlant.Size = new System.Drawing.Size(24, 22);
			this.butKlant.TabIndex = 3;
			this.butKlant.Text = "...";
			this.butKlant.Click += new System.EventHandler(this.butKlant_Click);
			this.butKlantWissen.Location = new System.Drawing.Point(536, 5);
			this.butKlantWissen.Name = "butKlantWissen";
			this.butKlantWissen.Size = new System.Drawing.Size(24, 22);
			this.butKlantWissen.TabIndex = 4;
			this.butKlantWissen.Text = "X";
			this.butKlantWissen.Click += new System.EventHandler(this.butKlantWissen_Click);
			this.lblMedewerker.Location = new System.Drawing.Point(216, 36);
			this.lblMedewerker.Size = new System.Drawing.Size(90, 16);
			this.cmbMedewerker.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbMedewerker.Location = new System.Drawing.Point(308, 32);
			this.cmbMedewerker.Name = "cmbMedewerker";
			this.cmbMedewerker.Size = new System.Drawing.Size(200, 21);
			this.cmbMedewerker.TabIndex = 5;

			// All criteria controls are placed on pnlCriteria, the panel this form inherits.
			this.pnlCriteria.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.lblVanaf, this.dtVanaf, this.lblTot, this.dtTot, this.lblStatus, this.cmbStatus,
				this.lblKlant, this.txtKlant, this.butKlant, this.butKlantWissen, this.lblMedewerker, this.cmbMedewerker });
		}
	}
}
