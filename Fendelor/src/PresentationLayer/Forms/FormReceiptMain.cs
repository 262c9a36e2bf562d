/*
 * Lists receipts in one of two modes, external or internal, chosen by externeOntvangst, which the
 * two subclasses set after the base constructor has built the criteria controls. OnLoad labels the
 * panel for the mode, loads the SelectReceipt statuses behind an "all" entry and sets the default
 * dates before the base load runs. GetCriteria turns the panel into a BlReceiptCrit, and GetList
 * runs the matching external or internal query on it. OpenDetail saves the window, the criteria
 * and the selected id in a StatusReceiptMain. When that comes back through EntryStatus,
 * RestoreCriteria reads it back into the panel, relying on the status rows that OnLoad loaded.
 */
using System;
using System.Data;
using System.Windows.Forms;
using LORROLIO.Support.BusinessLayer;
using StoreManApp.BusinessLayer;

namespace StoreManApp.PresentationLayer.Forms
{
	/// <summary>
	/// Hoofdscherm van de ontvangsten: de lijst op de criteria van BlReceiptCrit (datum, status,
	/// intern nummer, leverancier of verzendfiliaal, bestemmingsfiliaal, eigen ontvangsten), met
	/// Nieuw en Details naar FormReceiveExternDetail / FormReceiveInternDetail, die het met een
	/// StatusReceiptMain weer openen. Twee klassen (extern, intern), zodat het menu ze naast
	/// elkaar kan openen.
	/// </summary>
	public class FormReceiptMain : FormTransactionMainBase
	{
		private System.Windows.Forms.Label lblVanaf;
		private System.Windows.Forms.DateTimePicker dtVanaf;
		private System.Windows.Forms.Label lblTot;
		private System.Windows.Forms.DateTimePicker dtTot;
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.ComboBox cmbStatus;
		private System.Windows.Forms.Label lblInternNr;
		private System.Windows.Forms.TextBox txtInternNr;
		private System.Windows.Forms.Label lblOntvangenVan;
		private System.Windows.Forms.TextBox txtOntvangenVan;
		private System.Windows.Forms.Button butOntvangenVan;
		private System.Windows.Forms.Label lblVoorFiliaal;
		private System.Windows.Forms.TextBox txtVoorFiliaal;
		private System.Windows.Forms.CheckBox chkEigen;
		private System.Windows.Forms.ToolTip toolTip;

		/// <summary>
		/// Only the subclass constructors set this, and they run after this class's constructor. So
		/// it is still false while InitializeCriteria runs, which does not read it.
		/// </summary>
		protected bool externeOntvangst;
		private StatusReceiptMain entryStatus;
		/// <summary>
		/// Its StatusDescs rows line up with cmbStatus items shifted by one, because of the leading
		/// "all" item. GetCriteria and RestoreCriteria both depend on that offset.
		/// </summary>
		private BlStatus blStatus;

		public FormReceiptMain()
		{
			InitializeCriteria();
			entryStatus = null;
			blStatus = new BlStatus();
		}

		public StatusReceiptMain EntryStatus
		{
			get { return entryStatus; }
			set { entryStatus = value; }
		}

		protected override string IdColumn
		{
			get { return "ReceiptId"; }
		}

		protected override void OnLoad(EventArgs e)
		{
			Text = GetString(externeOntvangst ? "EXTERNEONTVANGSTEN" : "INTERNEONTVANGSTEN1");
			lblVanaf.Text = GetString("DATUMVANAF");
			lblTot.Text = GetString("DATUMTOT");
			lblStatus.Text = GetString("STATUS");
			// The internal number box means an order number for external receipts and a packing
			// slip for internal ones.
			lblInternNr.Text = GetString(externeOntvangst ? "ORDER" : "PAKBON");
			lblOntvangenVan.Text = GetString(externeOntvangst ? "LEVERANCIER" : "VANFILIAAL");
			lblVoorFiliaal.Text = GetString("VOORFILIAAL");
			chkEigen.Text = GetString("ALLEENEIGENONTVANGSTEN");
			// The store picker only makes sense in internal mode, where the box holds a sending
			// store. In external mode a supplier code is typed by hand.
			butOntvangenVan.Visible = !externeOntvangst;

			blStatus.LoadStatusDescs(SecurityCache.GetInstance().LanguageId, NC("SelectReceipt"));
			DataTable statuses = blStatus.StatusDescs.Tables[0];
			// "All" sits at index 0, so combo index i matches status row i - 1.
			cmbStatus.Items.Add(GetString("ALLE"));
			foreach (DataRow row in statuses.Rows)
				cmbStatus.Items.Add(row["StatusDesc"].ToString());
			cmbStatus.SelectedIndex = 0;
			// The default range runs from three months before today up to today.
			dtVanaf.Value = DateTime.Today.AddMonths(-3);
			dtTot.Value = DateTime.Today;
			// Called last, so whatever the base does on load finds the labels, the status list and
			// the dates already in place.
			base.OnLoad(e);
		}

		private BlReceiptCrit GetCriteria()
		{
			BlReceiptCrit crits = new BlReceiptCrit();
			crits.StatusGroupCode = NC("SelectReceipt");
			// Index 0 ("all") leaves StatusSystemCode at the BlReceiptCrit default. For example,
			// index 2 takes the code of status row 1.
			if (cmbStatus.SelectedIndex > 0)
				crits.StatusSystemCode = blStatus.StatusDescs.Tables[0].Rows[cmbStatus.SelectedIndex - 1]["StatusSystemCode"].ToString();
			// .Date drops the time of day, so both bounds are whole days.
			crits.FromDate = dtVanaf.Value.Date;
			crits.ToDate = dtTot.Value.Date;
			// Blank boxes leave the criterion at its default. RestoreCriteria shows a saved "*" in
			// these fields as an empty box.
			if (txtInternNr.Text.Trim() != "")
				crits.InternalNr = txtInternNr.Text.Trim();
			if (txtVoorFiliaal.Text.Trim() != "")
				crits.TargetStoreCode = txtVoorFiliaal.Text.Trim();
			// Restricts the list to the logged-in employee. RestoreCriteria rebuilds the check box
			// from whether EmployeeId differs from -1.
			if (chkEigen.Checked)
				crits.EmployeeId = SecurityCache.GetInstance().EmployeeId;
			// The same box means a supplier code in external mode and a sending store code in
			// internal mode.
			string ontvangenVan = txtOntvangenVan.Text.Trim();
			if (ontvangenVan != "")
			{
				if (externeOntvangst)
				{
					BlThirdParty supplier = new BlThirdParty();
					// An unknown supplier code finds nothing rather than everything.
					crits.ThirdPartyId = supplier.LoadByCode(ontvangenVan, true) ? supplier.ThirdPartyId : 0;
				}
				else
				{
					// In internal mode the text is passed on as a store code without any lookup.
					crits.SourceStoreCode = ontvangenVan;
				}
			}
			return crits;
		}

		protected override DataTable GetList()
		{
			BlReceiptCrit crits = GetCriteria();
			// Each mode has its own query, and only the first table of the result is used.
			DataSet ds = externeOntvangst ? BlReceipt.GetExtReceiptByCriteria(crits) : BlReceipt.GetIntReceiptByCriteria(crits);
			DataTable table = ds.Tables[0];
			// Overwrites each status code in place with its long text. From here on the
			// StatusSystemCode column holds display text, which FormatGrid titles as the status.
			foreach (DataRow row in table.Rows)
				row["StatusSystemCode"] = blStatus.StatusLongText(row["StatusSystemCode"].ToString());
			return table;
		}

		protected override void FormatGrid()
		{
			// Technical ids are always hidden. Internal mode hides the supplier code and name and
			// the external order and packing numbers, and external mode hides the sending store
			// number and name. A name is hidden only if the grid has that column.
			foreach (string hidden in new string[] { "ThirdPartyId", "SourceStoreId", "TargetStoreId", "ReceiptNoticeId",
				externeOntvangst ? "SourceStoreNr" : "ThirdPartyCode", externeOntvangst ? "SourceStoreName" : "ThirdPartyName",
				externeOntvangst ? "" : "ExternalOrderNr", externeOntvangst ? "" : "ExternalPackingNr" })
			{
				if (grdMain.Columns.IndexOf(hidden) >= 0)
					grdMain.Columns[hidden].Visible = false;
			}
			// SetTitle skips columns the grid lacks, so the titles for the other mode's columns do
			// no harm.
			SetTitle("UIReceiptNr", GetString("ONTVANGSTNR1"));
			SetTitle("ReceivedDate", GetString("DATUM1"));
			SetTitle("StatusSystemCode", GetString("STATUS"));
			SetTitle("InternalNr", GetString(externeOntvangst ? "ORDER" : "PAKBON"));
			SetTitle("ThirdPartyCode", GetString("LEVERANCIER"));
			SetTitle("ThirdPartyName", GetString("NAAM"));
			SetTitle("SourceStoreNr", GetString("VANFILIAAL"));
			SetTitle("SourceStoreName", GetString("NAAM"));
			SetTitle("TargetStoreNr", GetString("VOORFILIAAL"));
			SetTitle("ExternalOrderNr", GetString("EXTERNORDERNR"));
			SetTitle("ExternalPackingNr", GetString("EXTERNPAKBONNR"));
			SetTitle("AmtReceived", GetString("ONTVANGEN"));
			SetTitle("EmployeeName", GetString("WERKNEMER"));
			SetTitle("InfoCode", GetString("INFO"));
			// Hooks MouseEnter on the InfoCode cell of each row present at this point. Rows that
			// appear later get no handler from here.
			foreach (Xceed.Grid.DataRow row in grdMain.DataRows)
				row.Cells["InfoCode"].MouseEnter += new EventHandler(InfoCodeCell_MouseEnter);
		}

		private void SetTitle(string column, string title)
		{
			if (grdMain.Columns.IndexOf(column) >= 0 && title != null)
				grdMain.Columns[column].Title = title;
		}

		private void InfoCodeCell_MouseEnter(object sender, EventArgs e)
		{
			Xceed.Grid.Cell cell = (Xceed.Grid.Cell)sender;
			// One tooltip is set on the whole grid and rebuilt from the hovered cell's value each
			// time the pointer enters it. A null value becomes an empty string.
			toolTip.SetToolTip(grdMain, PlReceipt.MakeTooltipText(cell.Value == null ? "" : cell.Value.ToString(), ACARM));
		}

		protected override void RestoreCriteria()
		{
			// Without saved state the defaults from OnLoad stay.
			if (entryStatus == null)
				return;
			RestoreWindow(entryStatus.WindowLocation, entryStatus.WindowSize);
			BlReceiptCrit crits = entryStatus.ScreenCrits;
			if (crits == null)
				return;
			dtVanaf.Value = crits.FromDate;
			dtTot.Value = crits.ToDate;
			// Assumes OnLoad has already loaded the status rows into blStatus.
			DataTable statuses = blStatus.StatusDescs.Tables[0];
			for (int i = 0; i < statuses.Rows.Count; i++)
			{
				// A match selects index i + 1 to skip the "all" entry. If no row matches, the
				// combo keeps its current selection.
				if (statuses.Rows[i]["StatusSystemCode"].ToString() == crits.StatusSystemCode)
					cmbStatus.SelectedIndex = i + 1;
			}
			// A saved "*" is shown as an empty box, which GetCriteria then leaves at the default
			// again.
			txtInternNr.Text = crits.InternalNr == "*" ? "" : crits.InternalNr;
			txtVoorFiliaal.Text = crits.TargetStoreCode == "*" ? "" : crits.TargetStoreCode;
			chkEigen.Checked = crits.EmployeeId != -1;
			if (externeOntvangst)
			{
				BlThirdParty supplier = new BlThirdParty();
				// -1 means no supplier was chosen. Otherwise the saved id is turned back into a
				// code for the box, and the box is left as it is if the lookup fails.
				if (crits.ThirdPartyId != -1 && supplier.LoadById(crits.ThirdPartyId))
					txtOntvangenVan.Text = supplier.ThirdPartyCode;
			}
			else
			{
				txtOntvangenVan.Text = crits.SourceStoreCode == "*" ? "" : crits.SourceStoreCode;
			}
		}

		protected override int RestoreSelectedId
		{
			get { return entryStatus == null ? -1 : entryStatus.SelectedId; }
		}

		protected override void OpenDetail(int id)
		{
			StatusReceiptMain status = new StatusReceiptMain();
			status.WindowLocation = this.Location;
			status.WindowSize = this.Size;
			status.ScreenCrits = GetCriteria();
			status.SelectedId = id;
			// GetType().Name names the concrete screen, for example FormReceiptExtMain, so the
			// return reaches the right mode.
			status.ReturnForm = GetType().Name;

			FormReceiveDetail detail;
			if (externeOntvangst)
				detail = new FormReceiveExternDetail();
			else
				detail = new FormReceiveInternDetail();
			detail.ReturnStatus = status;
			detail.ReceiptId = id;
			// The base's IdsArray and its selected index go to the detail along with the id.
			detail.IdsArray = IdsArray;
			detail.IdsArraySelIx = IdsArraySelIx;
			ShowDetail(detail);
		}

		private void butOntvangenVan_Click(object sender, EventArgs e)
		{
			// The chosen store number replaces the box text only on OK. The dialog is disposed
			// either way.
			FormStoreSelBrowse browse = new FormStoreSelBrowse();
			if (browse.ShowDialog(this) == DialogResult.OK)
				txtOntvangenVan.Text = browse.StoreNumber;
			browse.Dispose();
		}

		/// <summary>
		/// Builds the criteria controls once, from the constructor, into the base's pnlCriteria.
		/// Their texts are filled in later by OnLoad.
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
			this.lblOntvangenVan = new System.Windows.Forms.Label();
			this.txtOntvangenVan = new System.Windows.Forms.TextBox();
			this.butOntvangenVan = new System.Windows.Forms.Button();
			this.lblVoorFiliaal = new System.Windows.Forms.Label();
			this.txtVoorFiliaal = new System.Windows.Forms.TextBox();
			this.chkEigen = new System.Windows.Forms.CheckBox();
			this.toolTip = new System.Windows.Forms.ToolTip();
			// Mono shows a tooltip only on the active form, which for an MDI child is the main window.
			this.toolTip.ShowAlways = true;

			// Two columns of label and field, at x 8/100 and 216/308, on rows at y 6, 32 and 58,
			// with the check box to the right at x 448.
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
			this.lblInternNr.Size = new System.Drawing.Size(90, 16);
			this.txtInternNr.Location = new System.Drawing.Point(308, 6);
			this.txtInternNr.Name = "txtInternNr";
			this.txtInternNr.Size = new System.Drawing.Size(100, 20);
			this.txtInternNr.TabIndex = 3;
			this.lblOntvangenVan.Location = new System.Drawing.Point(216, 36);
			this.lblOntvangenVan.Size = new System.Drawing.Size(90, 16);
			this.txtOntvangenVan.Location = new System.Drawing.Point(308, 32);
			this.txtOntvangenVan.Name = "txtOntvangenVan";
			this.txtOntvangenVan.Size = new System.Drawing.Size(100, 20);
			this.txtOntvangenVan.TabIndex = 4;
			this.butOntvangenVan.Location = new System.Drawing.Point(410, 31);
			this.butOntvangenVan.Name = "butOntvangenVan";
			this.butOntvangenVan.Size = new System.Drawing.Size(24, 22);
			this.butOntvangenVan.TabIndex = 5;
			this.butOntvangenVan.Text = "...";
			this.butOntvangenVan.Click += new System.EventHandler(this.butOntvangenVan_Click);
			this.lblVoorFiliaal.Location = new System.Drawing.Point(216, 62);
			this.lblVoorFiliaal.Size = new System.Drawing.Size(90, 16);
			this.txtVoorFiliaal.Location = new System.Drawing.Point(308, 58);
			this.txtVoorFiliaal.Name = "txtVoorFiliaal";
			this.txtVoorFiliaal.Size = new System.Drawing.Size(100, 20);
			this.txtVoorFiliaal.TabIndex = 6;
			this.chkEigen.Location = new System.Drawing.Point(448, 6);
			this.chkEigen.Name = "chkEigen";
			this.chkEigen.Size = new System.Drawing.Size(180, 20);
			this.chkEigen.TabIndex = 7;

			this.pnlCriteria.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.lblVanaf, this.dtVanaf, this.lblTot, this.dtTot, this.lblStatus, this.cmbStatus,
				this.lblInternNr, this.txtInternNr, this.lblOntvangenVan, this.txtOntvangenVan, this.butOntvangenVan,
				this.lblVoorFiliaal, this.txtVoorFiliaal, this.chkEigen });
		}
	}

	/// <summary>Externe ontvangsten (van een leverancier).</summary>
	public class FormReceiptExtMain : FormReceiptMain
	{
		public FormReceiptExtMain()
		{
			// Runs after the base constructor, so OnLoad and everything after it see external
			// mode.
			externeOntvangst = true;
			Name = "FormReceiptExtMain";
		}
	}

	/// <summary>Interne ontvangsten (van een ander filiaal).</summary>
	public class FormReceiptIntMain : FormReceiptMain
	{
		public FormReceiptIntMain()
		{
			externeOntvangst = false;
			Name = "FormReceiptIntMain";
		}
	}
}
