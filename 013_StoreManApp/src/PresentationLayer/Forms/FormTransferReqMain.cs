/*
 * The transfer requests ("doorvoeropdrachten") by client (FormSelClient), dates, status of the
 * group SelectTransferRequest and employee; New and Details open FormTransferReqDetail with a
 * StatusTransferReqMain, from which this screen is restored when the detail closes.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using LORROLIO.Support.BusinessLayer;
using StoreManApp.BusinessLayer;
using StoreManApp.DataLayer;
using Xceed.Grid;

namespace StoreManApp.PresentationLayer.Forms
{
	/// <summary>
	/// Overzicht van de doorvoeropdrachten
	/// </summary>
	public class FormTransferReqMain : StoreManBaseForm
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label lblKlant;
		private System.Windows.Forms.TextBox txtKlant;
		private System.Windows.Forms.Button butKlant;
		private System.Windows.Forms.Button butKlantWissen;
		private System.Windows.Forms.Label lblVanaf;
		private System.Windows.Forms.DateTimePicker dtVanaf;
		private System.Windows.Forms.Label lblTot;
		private System.Windows.Forms.DateTimePicker dtTot;
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.ComboBox cbStatus;
		private System.Windows.Forms.Label lblMedewerker;
		private System.Windows.Forms.ComboBox cbMedewerker;
		private System.Windows.Forms.Button butWeergeven;
		private Xceed.Grid.GridControl grdTransferReq;
		private System.Windows.Forms.Button butNieuw;
		private System.Windows.Forms.Button butDetails;
		private System.Windows.Forms.Button butSluiten;

		private bool autoFill;
		private StatusTransferReqMain entryStatus;
		private BlSelClient selClient;
		private ArrayList idsArray;

		public FormTransferReqMain()
		{
			InitializeComponent();
			autoFill = false;
			entryStatus = null;
			selClient = new BlSelClient();
			idsArray = new ArrayList();
			if (!DesignMode)
			{
				HasState = true;
				stateSVC.AddManagedGrid(grdTransferReq);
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

		public StatusTransferReqMain EntryStatus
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

		private void FormTransferReqMain_Load(object sender, EventArgs e)
		{
			Text = GetString("DOORVOEROPDRACHTEN");
			lblKlant.Text = GetString("KLANT");
			lblVanaf.Text = GetString("DATUMVANAF");
			lblTot.Text = GetString("DATUMTOT");
			lblStatus.Text = GetString("STATUS");
			lblMedewerker.Text = GetString("WERKNEMER");
			butWeergeven.Text = GetString("WEERGEVEN");
			butNieuw.Text = GetString("NIEUW");
			butDetails.Text = GetString("DETAILS");
			butSluiten.Text = GetString("SLUITEN");

			int languageId = SecurityCache.GetInstance().LanguageId;
			BlTransferReqCrit defaults = new BlTransferReqCrit();
			DataTable statuses = new DlStatus().GetStatusOfGroup(languageId, defaults.StatusGroupCode, false).Tables[0];
			System.Data.DataRow all = statuses.NewRow();
			all["StatusSystemCode"] = string.Empty;
			all["StatusDesc"] = GetString("ALLE");
			statuses.Rows.InsertAt(all, 0);
			cbStatus.DataSource = statuses;
			cbStatus.DisplayMember = NC("StatusDesc");
			cbStatus.ValueMember = NC("StatusSystemCode");

			DataTable employees = BlEmployee.GetAllIdAndShortName().Tables[0];
			System.Data.DataRow allEmployees = employees.NewRow();
			allEmployees["EmployeeId"] = -1;
			allEmployees["EmpName"] = GetString("ALLE");
			employees.Rows.InsertAt(allEmployees, 0);
			cbMedewerker.DataSource = employees;
			cbMedewerker.DisplayMember = NC("EmpName");
			cbMedewerker.ValueMember = NC("EmployeeId");

			BlTransferReqCrit crits = defaults;
			if (entryStatus != null && entryStatus.ScreenCrits != null)
				crits = entryStatus.ScreenCrits;
			else
				crits.FromDate = DateTime.Today.AddMonths(-1);
			selClient = new BlSelClient();
			selClient.ClientId = crits.selClient.ClientId;
			selClient.LocalClientId = crits.selClient.LocalClientId;
			selClient.ClientNumber = crits.selClient.ClientNumber;
			selClient.ClientName = crits.selClient.ClientName;
			ShowClient();
			dtVanaf.Value = crits.FromDate;
			dtTot.Value = crits.ToDate;
			cbStatus.SelectedValue = crits.StatusSystemCode == null ? string.Empty : crits.StatusSystemCode;
			cbMedewerker.SelectedValue = crits.EmployeeId;

			if (autoFill)
				FillGrid();
		}

		private void ShowClient()
		{
			if (selClient.ClientId == -1 && selClient.LocalClientId == -1)
				txtKlant.Text = string.Empty;
			else
				txtKlant.Text = selClient.ClientNumber + " " + selClient.ClientName;
		}

		private BlTransferReqCrit GetCriteria()
		{
			BlTransferReqCrit crits = new BlTransferReqCrit();
			crits.selClient = selClient;
			crits.FromDate = dtVanaf.Value.Date;
			crits.ToDate = dtTot.Value.Date;
			string status = cbStatus.SelectedValue == null ? string.Empty : cbStatus.SelectedValue.ToString();
			crits.StatusSystemCode = status.Length == 0 ? null : status;
			crits.EmployeeId = cbMedewerker.SelectedValue == null ? -1 : Convert.ToInt32(cbMedewerker.SelectedValue);
			return crits;
		}

		private void FillGrid()
		{
			Cursor = Cursors.WaitCursor;
			try
			{
				DataSet ds = BlTransferRequest.GetTransferReqsByCriteria(GetCriteria());
				DataView dataView = new DataView(ds.Tables[NC("TransferRequest")]);
				grdTransferReq.DataSource = dataView;
				foreach (string col in new string[] { "TransferRequestId", "StatusSystemCode", "ReceiptClientAction",
					"StatusIdClientAction", "ClientId", "LocalClientId", "TransferRequestNr" })
					grdTransferReq.Columns[NC(col)].Visible = false;
				grdTransferReq.Columns[NC("UITransferRequestNr")].Title = GetString("NUMMER");
				grdTransferReq.Columns[NC("TransferRequestDate")].Title = GetString("DATUM");
				grdTransferReq.Columns[NC("ClientNumber")].Title = GetString("KLANTNR");
				grdTransferReq.Columns[NC("ClientName")].Title = GetString("NAAM");
				grdTransferReq.Columns[NC("StatusDesc")].Title = GetString("STATUS");
				grdTransferReq.Columns[NC("AmtRequested")].Title = GetString("AANTAL");
				grdTransferReq.Columns[NC("SnoozeDays")].Title = GetString("SNOOZEDAGEN");
				stateSVC.RestoreGridState(grdTransferReq);

				idsArray.Clear();
				foreach (DataRowView row in dataView)
					idsArray.Add(Convert.ToInt32(row[NC("TransferRequestId")]));

				// Terug uit de details: de laatst getoonde doorvoeropdracht weer selecteren
				if (entryStatus != null)
				{
					foreach (Xceed.Grid.DataRow row in grdTransferReq.DataRows)
					{
						if (Convert.ToInt32(row.Cells[NC("TransferRequestId")].Value) == entryStatus.SelectedId)
						{
							grdTransferReq.CurrentRow = row;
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

		private void OpenDetails(int transferRequestId)
		{
			StatusTransferReqMain status = new StatusTransferReqMain();
			status.WindowSize = this.Size;
			status.WindowLocation = this.Location;
			status.ScreenCrits = GetCriteria();
			status.SelectedId = transferRequestId;
			status.ReturnForm = NC("FormTransferReqMain");

			FormTransferReqDetail details = new FormTransferReqDetail();
			details.MdiParent = this.MdiParent;
			details.ReturnStatus = status;
			details.TransferRequestId = transferRequestId;
			details.Show();
			this.Close();
		}

		private void butKlant_Click(object sender, EventArgs e)
		{
			FormSelClient dlg = new FormSelClient();
			if (dlg.ShowDialog(this) == DialogResult.OK && dlg.Id != -1)
			{
				selClient = new BlSelClient();
				if (dlg.ClientType == BlClient.LOCALCLIENT)
					selClient.LocalClientId = dlg.Id;
				else
					selClient.ClientId = dlg.Id;
				selClient.ClientNumber = dlg.ClientNumber;
				selClient.ClientName = dlg.ClientName;
				ShowClient();
			}
			dlg.Dispose();
		}

		private void butKlantWissen_Click(object sender, EventArgs e)
		{
			selClient = new BlSelClient();
			ShowClient();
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
			Xceed.Grid.DataRow row = grdTransferReq.CurrentRow as Xceed.Grid.DataRow;
			if (row == null)
			{
				MessageBox.Show(GetString("EERSTEENRIJSELECTEREN"));
				return;
			}
			OpenDetails(Convert.ToInt32(row.Cells[NC("TransferRequestId")].Value));
		}

		private void butSluiten_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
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
			this.cbStatus = new System.Windows.Forms.ComboBox();
			this.lblMedewerker = new System.Windows.Forms.Label();
			this.cbMedewerker = new System.Windows.Forms.ComboBox();
			this.butWeergeven = new System.Windows.Forms.Button();
			this.grdTransferReq = new Xceed.Grid.GridControl();
			this.butNieuw = new System.Windows.Forms.Button();
			this.butDetails = new System.Windows.Forms.Button();
			this.butSluiten = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.grdTransferReq)).BeginInit();
			this.SuspendLayout();
			// 
			// lblKlant
			// 
			this.lblKlant.Location = new System.Drawing.Point(8, 12);
			this.lblKlant.Name = "lblKlant";
			this.lblKlant.Size = new System.Drawing.Size(80, 16);
			this.lblKlant.Text = "Klant";
			// 
			// txtKlant
			// 
			this.txtKlant.Location = new System.Drawing.Point(90, 9);
			this.txtKlant.Name = "txtKlant";
			this.txtKlant.ReadOnly = true;
			this.txtKlant.Size = new System.Drawing.Size(200, 20);
			this.txtKlant.TabStop = false;
			// 
			// butKlant
			// 
			this.butKlant.Location = new System.Drawing.Point(294, 8);
			this.butKlant.Name = "butKlant";
			this.butKlant.Size = new System.Drawing.Size(28, 23);
			this.butKlant.TabIndex = 0;
			this.butKlant.Text = "...";
			this.butKlant.Click += new System.EventHandler(this.butKlant_Click);
			// 
			// butKlantWissen
			// 
			this.butKlantWissen.Location = new System.Drawing.Point(324, 8);
			this.butKlantWissen.Name = "butKlantWissen";
			this.butKlantWissen.Size = new System.Drawing.Size(28, 23);
			this.butKlantWissen.TabIndex = 1;
			this.butKlantWissen.Text = "X";
			this.butKlantWissen.Click += new System.EventHandler(this.butKlantWissen_Click);
			// 
			// lblStatus
			// 
			this.lblStatus.Location = new System.Drawing.Point(370, 12);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(80, 16);
			this.lblStatus.Text = "Status";
			// 
			// cbStatus
			// 
			this.cbStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbStatus.Location = new System.Drawing.Point(452, 9);
			this.cbStatus.Name = "cbStatus";
			this.cbStatus.Size = new System.Drawing.Size(140, 21);
			this.cbStatus.TabIndex = 2;
			// 
			// lblVanaf
			// 
			this.lblVanaf.Location = new System.Drawing.Point(8, 42);
			this.lblVanaf.Name = "lblVanaf";
			this.lblVanaf.Size = new System.Drawing.Size(80, 16);
			this.lblVanaf.Text = "Datum vanaf";
			// 
			// dtVanaf
			// 
			this.dtVanaf.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtVanaf.Location = new System.Drawing.Point(90, 39);
			this.dtVanaf.Name = "dtVanaf";
			this.dtVanaf.Size = new System.Drawing.Size(100, 20);
			this.dtVanaf.TabIndex = 3;
			// 
			// lblTot
			// 
			this.lblTot.Location = new System.Drawing.Point(200, 42);
			this.lblTot.Name = "lblTot";
			this.lblTot.Size = new System.Drawing.Size(80, 16);
			this.lblTot.Text = "Datum tot";
			// 
			// dtTot
			// 
			this.dtTot.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtTot.Location = new System.Drawing.Point(252, 39);
			this.dtTot.Name = "dtTot";
			this.dtTot.Size = new System.Drawing.Size(100, 20);
			this.dtTot.TabIndex = 4;
			// 
			// lblMedewerker
			// 
			this.lblMedewerker.Location = new System.Drawing.Point(370, 42);
			this.lblMedewerker.Name = "lblMedewerker";
			this.lblMedewerker.Size = new System.Drawing.Size(80, 16);
			this.lblMedewerker.Text = "Werknemer";
			// 
			// cbMedewerker
			// 
			this.cbMedewerker.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbMedewerker.Location = new System.Drawing.Point(452, 39);
			this.cbMedewerker.Name = "cbMedewerker";
			this.cbMedewerker.Size = new System.Drawing.Size(140, 21);
			this.cbMedewerker.TabIndex = 5;
			// 
			// butWeergeven
			// 
			this.butWeergeven.Location = new System.Drawing.Point(610, 37);
			this.butWeergeven.Name = "butWeergeven";
			this.butWeergeven.Size = new System.Drawing.Size(90, 23);
			this.butWeergeven.TabIndex = 6;
			this.butWeergeven.Text = "Weergeven";
			this.butWeergeven.Click += new System.EventHandler(this.butWeergeven_Click);
			// 
			// grdTransferReq
			// 
			this.grdTransferReq.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.grdTransferReq.FixedHeaderRows.Add(new Xceed.Grid.ColumnManagerRow());
			this.grdTransferReq.Location = new System.Drawing.Point(8, 70);
			this.grdTransferReq.Name = "grdTransferReq";
			this.grdTransferReq.ReadOnly = true;
			this.grdTransferReq.Size = new System.Drawing.Size(728, 310);
			this.grdTransferReq.TabIndex = 7;
			// 
			// butNieuw
			// 
			this.butNieuw.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.butNieuw.Location = new System.Drawing.Point(8, 390);
			this.butNieuw.Name = "butNieuw";
			this.butNieuw.Size = new System.Drawing.Size(90, 23);
			this.butNieuw.TabIndex = 8;
			this.butNieuw.Text = "Nieuw";
			this.butNieuw.Click += new System.EventHandler(this.butNieuw_Click);
			// 
			// butDetails
			// 
			this.butDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.butDetails.Location = new System.Drawing.Point(104, 390);
			this.butDetails.Name = "butDetails";
			this.butDetails.Size = new System.Drawing.Size(90, 23);
			this.butDetails.TabIndex = 9;
			this.butDetails.Text = "Details";
			this.butDetails.Click += new System.EventHandler(this.butDetails_Click);
			// 
			// butSluiten
			// 
			this.butSluiten.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butSluiten.Location = new System.Drawing.Point(646, 390);
			this.butSluiten.Name = "butSluiten";
			this.butSluiten.Size = new System.Drawing.Size(90, 23);
			this.butSluiten.TabIndex = 10;
			this.butSluiten.Text = "Sluiten";
			this.butSluiten.Click += new System.EventHandler(this.butSluiten_Click);
			// 
			// FormTransferReqMain
			// 
			this.AcceptButton = this.butWeergeven;
			this.ClientSize = new System.Drawing.Size(744, 420);
			this.Controls.Add(this.lblKlant);
			this.Controls.Add(this.txtKlant);
			this.Controls.Add(this.butKlant);
			this.Controls.Add(this.butKlantWissen);
			this.Controls.Add(this.lblStatus);
			this.Controls.Add(this.cbStatus);
			this.Controls.Add(this.lblVanaf);
			this.Controls.Add(this.dtVanaf);
			this.Controls.Add(this.lblTot);
			this.Controls.Add(this.dtTot);
			this.Controls.Add(this.lblMedewerker);
			this.Controls.Add(this.cbMedewerker);
			this.Controls.Add(this.butWeergeven);
			this.Controls.Add(this.grdTransferReq);
			this.Controls.Add(this.butNieuw);
			this.Controls.Add(this.butDetails);
			this.Controls.Add(this.butSluiten);
			this.Name = "FormTransferReqMain";
			this.Text = "Doorvoeropdrachten";
			this.Load += new System.EventHandler(this.FormTransferReqMain_Load);
			((System.ComponentModel.ISupportInitialize)(this.grdTransferReq)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
