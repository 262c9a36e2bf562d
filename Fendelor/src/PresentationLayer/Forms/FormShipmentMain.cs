/*
 * Lists internal shipments that match the criteria entered in the panel of
 * FormTransactionMainBase. GetCriteria turns the date pickers, status combo, text boxes and check
 * box into a BlShipmentCrit, and GetList passes it to BlShipment so the base class can fill the
 * grid. OpenDetail stores the window location and size, the current criteria and the chosen id in
 * a StatusShipmentMain, then shows FormShipmentDetail in place of this form. When the form is
 * reopened with that status in EntryStatus and AutoFill set, RestoreCriteria puts the criteria and
 * window back, and the base then refills the grid and reselects RestoreSelectedId. The status
 * combo starts with an "all" entry, so combo index i stands for row i - 1 of blStatus.StatusDescs.
 */
using System;
using System.Data;
using System.Windows.Forms;
using LORROLIO.Support.BusinessLayer;
using StoreManApp.BusinessLayer;

namespace StoreManApp.PresentationLayer.Forms
{
	/// <summary>
	/// Hoofdscherm van de interne verzendingen: de lijst op de criteria van BlShipmentCrit (datum,
	/// status, verzendopdracht, voor- en via-filiaal, eigen verzendingen), met Nieuw en Details naar
	/// FormShipmentDetail, dat het met een StatusShipmentMain weer opent.
	/// </summary>
	public class FormShipmentMain : FormTransactionMainBase
	{
		private System.Windows.Forms.Label lblVanaf;
		private System.Windows.Forms.DateTimePicker dtVanaf;
		private System.Windows.Forms.Label lblTot;
		private System.Windows.Forms.DateTimePicker dtTot;
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.ComboBox cmbStatus;
		private System.Windows.Forms.Label lblInternNr;
		private System.Windows.Forms.TextBox txtInternNr;
		private System.Windows.Forms.Label lblVoorFiliaal;
		private System.Windows.Forms.TextBox txtVoorFiliaal;
		private System.Windows.Forms.Button butVoorFiliaal;
		private System.Windows.Forms.Label lblViaFiliaal;
		private System.Windows.Forms.TextBox txtViaFiliaal;
		private System.Windows.Forms.Button butViaFiliaal;
		private System.Windows.Forms.CheckBox chkEigen;

		/// <summary>
		/// State handed back by the detail screen; while it is null, RestoreCriteria does nothing
		/// and RestoreSelectedId returns -1.
		/// </summary>
		private StatusShipmentMain entryStatus;
		/// <summary>
		/// Holds the status descriptions loaded in OnLoad; their row order fixes the combo indexes
		/// (row i is combo index i + 1).
		/// </summary>
		private BlStatus blStatus;

		public FormShipmentMain()
		{
			InitializeCriteria();
			Name = "FormShipmentMain";
			entryStatus = null;
			blStatus = new BlStatus();
		}

		public StatusShipmentMain EntryStatus
		{
			get { return entryStatus; }
			set { entryStatus = value; }
		}

		/// <summary>
		/// The base class hides this column, collects its values into IdsArray and finds the row to
		/// reselect by it.
		/// </summary>
		protected override string IdColumn
		{
			get { return "ShipmentId"; }
		}

		protected override void OnLoad(EventArgs e)
		{
			Text = GetString("INTERNEVERZENDINGEN");
			lblVanaf.Text = GetString("DATUMVANAF");
			lblTot.Text = GetString("DATUMTOT");
			lblStatus.Text = GetString("STATUS");
			lblInternNr.Text = GetString("VERZENDOPDRACHT");
			lblVoorFiliaal.Text = GetString("VOORFILIAAL");
			lblViaFiliaal.Text = GetString("VERSTURENVIAFILIAAL");
			chkEigen.Text = GetString("ALLEENEIGENVERZENDINGEN");

			// A fresh criteria object is made here only to read its StatusGroupCode, which selects
			// the status list to load.
			BlShipmentCrit crits = new BlShipmentCrit();
			blStatus.LoadStatusDescs(SecurityCache.GetInstance().LanguageId, crits.StatusGroupCode);
			// The "all" entry takes index 0, which pushes each status row i to combo index i + 1;
			// GetCriteria and RestoreCriteria both rely on that offset.
			cmbStatus.Items.Add(GetString("ALLE"));
			foreach (DataRow row in blStatus.StatusDescs.Tables[0].Rows)
				cmbStatus.Items.Add(row["StatusDesc"].ToString());
			cmbStatus.SelectedIndex = 0;
			// Default range runs from one month back to today; on AutoFill, RestoreCriteria
			// overwrites it during base.OnLoad.
			dtVanaf.Value = DateTime.Today.AddMonths(-1);
			dtTot.Value = DateTime.Today;
			// New is enabled only for users with the FILTRAN_SHIP_NEW access right.
			butNieuw.Enabled = SecurityCache.GetInstance().HasAccess2((int)SecurityCache.SecurityFunctions.FILTRAN_SHIP_NEW);
			// Must come last: base.OnLoad sets the button texts and, when AutoFill is set, calls
			// RestoreCriteria and FillGrid, and both read the status rows filled in above.
			base.OnLoad(e);
		}

		/// <summary>
		/// An empty or blank text box, or combo index 0, leaves that property as the new object has
		/// it. Example: combo index 3 takes the StatusSystemCode of status row 2.
		/// </summary>
		private BlShipmentCrit GetCriteria()
		{
			BlShipmentCrit crits = new BlShipmentCrit();
			if (cmbStatus.SelectedIndex > 0)
				crits.StatusSystemCode = blStatus.StatusDescs.Tables[0].Rows[cmbStatus.SelectedIndex - 1]["StatusSystemCode"].ToString();
			// Only the day part is kept, so a time of day held in a picker does not shift the
			// range.
			crits.FromDate = dtVanaf.Value.Date;
			crits.ToDate = dtTot.Value.Date;
			if (txtInternNr.Text.Trim() != "")
				crits.InternalNr = txtInternNr.Text.Trim();
			if (txtVoorFiliaal.Text.Trim() != "")
				crits.TargetStoreCode = txtVoorFiliaal.Text.Trim();
			if (txtViaFiliaal.Text.Trim() != "")
				crits.ReceivingStoreCode = txtViaFiliaal.Text.Trim();
			// Checked limits the list to the logged-in employee; RestoreCriteria treats any
			// EmployeeId other than -1 as checked.
			if (chkEigen.Checked)
				crits.EmployeeId = SecurityCache.GetInstance().EmployeeId;
			return crits;
		}

		protected override DataTable GetList()
		{
			// One query per fill; the table is picked by name from the returned set.
			return BlShipment.GetIntShipmentsByCriteria(GetCriteria()).Tables[NC("IntShipment")];
		}

		/// <summary>
		/// Called by the base FillGrid after binding and after the saved grid state is restored.
		/// Columns missing from the result are skipped, so a change in the query's columns does not
		/// throw here.
		/// </summary>
		protected override void FormatGrid()
		{
			foreach (string hidden in new string[] { "ShipmentNr", "ShipmentOrderId", "TargetStoreId", "ReceivingStoreId",
				"ReceivingStoreName", "SourceStoreId", "StatusSystemCode" })
			{
				if (grdMain.Columns.IndexOf(hidden) >= 0)
					grdMain.Columns[hidden].Visible = false;
			}
			SetTitle("UIShipmentNr", GetString("VERZENDING"));
			SetTitle("InternalNr", GetString("VERZENDOPDRACHT"));
			SetTitle("ShipmentDate", GetString("DATUM1"));
			SetTitle("TargetStoreNumber", GetString("VOORFILIAAL"));
			SetTitle("TargetStoreName", GetString("NAAM"));
			SetTitle("ReceivingStoreNumber", GetString("VIA"));
			SetTitle("StatusDesc", GetString("STATUS"));
			SetTitle("AmtShipped", GetString("VERZONDEN"));
			SetTitle("AmtCorrected", GetString("GECORRIGEERD"));
			if (grdMain.Columns.IndexOf("ShipmentDate") >= 0)
				grdMain.Columns["ShipmentDate"].FormatSpecifier = NC("d");
		}

		/// <summary>
		/// Skips absent columns and null titles; the column then keeps the title it already had.
		/// </summary>
		private void SetTitle(string column, string title)
		{
			if (grdMain.Columns.IndexOf(column) >= 0 && title != null)
				grdMain.Columns[column].Title = title;
		}

		/// <summary>
		/// Called by the base OnLoad only when AutoFill is set. The window is restored first, and
		/// the criteria only when the status carries them.
		/// </summary>
		protected override void RestoreCriteria()
		{
			if (entryStatus == null)
				return;
			RestoreWindow(entryStatus.WindowLocation, entryStatus.WindowSize);
			BlShipmentCrit crits = entryStatus.ScreenCrits;
			if (crits == null)
				return;
			dtVanaf.Value = crits.FromDate;
			dtTot.Value = crits.ToDate;
			// Looks up the stored status code among the loaded rows; if no row matches, the combo
			// stays at index 0 (all).
			DataTable statuses = blStatus.StatusDescs.Tables[0];
			for (int i = 0; i < statuses.Rows.Count; i++)
			{
				if (statuses.Rows[i]["StatusSystemCode"].ToString() == crits.StatusSystemCode)
					cmbStatus.SelectedIndex = i + 1;
			}
			// A stored "*" shows as an empty box, and GetCriteria leaves an empty box unset on the
			// next fill.
			txtInternNr.Text = crits.InternalNr == "*" ? "" : crits.InternalNr;
			txtVoorFiliaal.Text = crits.TargetStoreCode == "*" ? "" : crits.TargetStoreCode;
			txtViaFiliaal.Text = crits.ReceivingStoreCode == "*" ? "" : crits.ReceivingStoreCode;
			// Only the checked state is restored; GetCriteria reads the current employee's id
			// again.
			chkEigen.Checked = crits.EmployeeId != -1;
		}

		/// <summary>
		/// The base FillGrid selects the row with this id after refilling.
		/// </summary>
		protected override int RestoreSelectedId
		{
			get { return entryStatus == null ? -1 : entryStatus.SelectedId; }
		}

		/// <summary>
		/// The base passes -1 for New or the selected id. The criteria are read from the panel now,
		/// not from the last fill, and ShowDetail opens the detail in the same MDI parent and
		/// closes this form.
		/// </summary>
		protected override void OpenDetail(int id)
		{
			StatusShipmentMain status = new StatusShipmentMain();
			status.WindowLocation = this.Location;
			status.WindowSize = this.Size;
			status.ScreenCrits = GetCriteria();
			status.SelectedId = id;
			status.ReturnForm = GetType().Name;

			FormShipmentDetail detail = new FormShipmentDetail();
			detail.ReturnStatus = status;
			detail.ShipmentId = id;
			ShowDetail(detail);
		}

		private void butVoorFiliaal_Click(object sender, EventArgs e)
		{
			FiliaalKiezen(txtVoorFiliaal);
		}

		private void butViaFiliaal_Click(object sender, EventArgs e)
		{
			FiliaalKiezen(txtViaFiliaal);
		}

		/// <summary>
		/// Only OK copies the chosen StoreNumber into the given box; the dialog is disposed after
		/// either answer.
		/// </summary>
		private void FiliaalKiezen(TextBox txt)
		{
			FormStoreSelBrowse browse = new FormStoreSelBrowse();
			if (browse.ShowDialog(this) == DialogResult.OK)
				txt.Text = browse.StoreNumber;
			browse.Dispose();
		}

		/// <summary>
		/// Runs in the constructor after the base constructor has built pnlCriteria. Tab indexes 0
		/// to 8 come before the base's Weergeven button at 50.
		/// </summary>
		private void InitializeCriteria()
		{
			this.lblVanaf = new System.Windows.Forms.Label();
			this.dtVanaf = new System.Windows.Forms.DateTimePicker();
			this.lblTot = new System.Windows.Forms.Label();
			this.dtTot = new System.Windows.Forms.DateTimePicker();
			this.lblStatus = new System.Windows.Forms.Label();
			this.cmbStatus = new System.Windows.Forms.ComboBox();
			this.lblInternNr = new System.Windows.Forms.Label();
			this.txtInternNr = new System.Windows.Forms.TextBox();
			this.lblVoorFiliaal = new System.Windows.Forms.Label();
			this.txtVoorFiliaal = new System.Windows.Forms.TextBox();
			this.butVoorFiliaal = new System.Windows.Forms.Button();
			this.lblViaFiliaal = new System.Windows.Forms.Label();
			this.txtViaFiliaal = new System.Windows.Forms.TextBox();
			this.butViaFiliaal = new System.Windows.Forms.Button();
			this.chkEigen = new System.Windows.Forms.CheckBox();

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
			this.lblInternNr.Location = new System.Drawing.Point(216, 10);
			this.lblInternNr.Size = new System.Drawing.Size(120, 16);
			this.txtInternNr.Location = new System.Drawing.Point(338, 6);
			this.txtInternNr.Name = "txtInternNr";
			this.txtInternNr.Size = new System.Drawing.Size(100, 20);
			this.txtInternNr.TabIndex = 3;
			this.lblVoorFiliaal.Location = new System.Drawing.Point(216, 36);
			this.lblVoorFiliaal.Size = new System.Drawing.Size(120, 16);
			this.txtVoorFiliaal.Location = new System.Drawing.Point(338, 32);
			this.txtVoorFiliaal.Name = "txtVoorFiliaal";
			this.txtVoorFiliaal.Size = new System.Drawing.Size(70, 20);
			this.txtVoorFiliaal.TabIndex = 4;
			this.butVoorFiliaal.Location = new System.Drawing.Point(410, 31);
			this.butVoorFiliaal.Name = "butVoorFiliaal";
			this.butVoorFiliaal.Size = new System.Drawing.Size(24, 22);
			this.butVoorFiliaal.TabIndex = 5;
			this.butVoorFiliaal.Text = "...";
			this.butVoorFiliaal.Click += new System.EventHandler(this.butVoorFiliaal_Click);
			this.lblViaFiliaal.Location = new System.Drawing.Point(216, 62);
			this.lblViaFiliaal.Size = new System.Drawing.Size(120, 16);
			this.txtViaFiliaal.Location = new System.Drawing.Point(338, 58);
			this.txtViaFiliaal.Name = "txtViaFiliaal";
			this.txtViaFiliaal.Size = new System.Drawing.Size(70, 20);
			this.txtViaFiliaal.TabIndex = 6;
			this.butViaFiliaal.Location = new System.Drawing.Point(410, 57);
			this.butViaFiliaal.Name = "butViaFiliaal";
			this.butViaFiliaal.Size = new System.Drawing.Size(24, 22);
			this.butViaFiliaal.TabIndex = 7;
			this.butViaFiliaal.Text = "...";
			this.butViaFiliaal.Click += new System.EventHandler(this.butViaFiliaal_Click);
			this.chkEigen.Location = new System.Drawing.Point(448, 6);
			this.chkEigen.Name = "chkEigen";
			this.chkEigen.Size = new System.Drawing.Size(180, 20);
			this.chkEigen.TabIndex = 8;

			this.pnlCriteria.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.lblVanaf, this.dtVanaf, this.lblTot, this.dtTot, this.lblStatus, this.cmbStatus,
				this.lblInternNr, this.txtInternNr, this.lblVoorFiliaal, this.txtVoorFiliaal, this.butVoorFiliaal,
				this.lblViaFiliaal, this.txtViaFiliaal, this.butViaFiliaal, this.chkEigen });
		}
	}
}
