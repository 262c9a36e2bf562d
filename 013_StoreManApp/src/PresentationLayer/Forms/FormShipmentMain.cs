using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using LORROLIO.Support.BusinessLayer;
using StoreManApp.BusinessLayer;
using StoreManApp.DataLayer;

namespace StoreManApp.PresentationLayer.Forms
{
	/// <summary>
	/// Overzicht van de interne verzendingen: zoeken op datum, status, opdrachtnummer, voor- en
	/// via-filiaal en werknemer (BlShipmentCrit), een nieuwe verzending aanmaken of de details van
	/// een verzending openen (FormShipmentDetail); de details keren met StatusShipmentMain terug.
	/// </summary>
	public class FormShipmentMain : StoreManBaseForm
	{
		private System.ComponentModel.IContainer components = null;
		private Label lblVanaf;
		private DateTimePicker dtVanaf;
		private Label lblTot;
		private DateTimePicker dtTot;
		private Label lblStatus;
		private ComboBox cbStatus;
		private Label lblOpdracht;
		private TextBox tbOpdracht;
		private Label lblVoor;
		private TextBox tbVoor;
		private Label lblVia;
		private TextBox tbVia;
		private Label lblWerknemer;
		private ComboBox cbWerknemer;
		private Button butWeergeven;
		private Xceed.Grid.GridControl grdShipments;
		private Button butNieuw;
		private Button butDetails;
		private Button butSluiten;

		private bool autoFill;
		private StatusShipmentMain entryStatus;
		private ArrayList idsArray;

		public FormShipmentMain()
		{
			InitializeComponent();
			autoFill = false;
			entryStatus = null;
			idsArray = new ArrayList();
			if (!DesignMode)
			{
				HasState = true;
				stateSVC.AddManagedGrid(grdShipments);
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

		public StatusShipmentMain EntryStatus
		{
			get { return entryStatus; }
			set { entryStatus = value; }
		}

		public ArrayList IdsArray
		{
			get { return idsArray; }
		}
		#endregion

		public override void SetInitialState()
		{
			base.SetInitialState();
			this.Size = new Size(780, 480);
		}

		private void FormShipmentMain_Load(object sender, EventArgs e)
		{
			Text = GetString("INTERNEVERZENDINGEN");
			lblVanaf.Text = GetString("DATUMVANAF");
			lblTot.Text = GetString("VERZENDINGTOTDATUM");
			lblStatus.Text = GetString("STATUS:");
			lblOpdracht.Text = GetString("VERZENDOPDRACHT");
			lblVoor.Text = GetString("VOOR");
			lblVia.Text = GetString("VIA");
			lblWerknemer.Text = GetString("WERKNEMER");
			butWeergeven.Text = GetString("&TONEN");
			butNieuw.Text = GetString("NIEUW");
			butDetails.Text = GetString("VERZENDINGDETAILS");
			butSluiten.Text = GetString("SLUITEN");

			SecurityCache sc = SecurityCache.GetInstance();
			BlShipmentCrit crits = new BlShipmentCrit();

			DataTable statuses = new DlStatus().GetStatusOfGroup(sc.LanguageId, crits.StatusGroupCode, true).Tables[0];
			DataRow alle = statuses.NewRow();
			alle["StatusDesc"] = GetString("ALLE");
			statuses.Rows.InsertAt(alle, 0);
			cbStatus.DisplayMember = NC("StatusDesc");
			cbStatus.ValueMember = NC("StatusSystemCode");
			cbStatus.DataSource = statuses;

			DataTable employees = BlEmployee.GetAllIdAndShortName().Tables[0];
			DataRow iedereen = employees.NewRow();
			iedereen["EmployeeId"] = -1;
			iedereen["EmpName"] = GetString("ALLE");
			employees.Rows.InsertAt(iedereen, 0);
			cbWerknemer.DisplayMember = NC("EmpName");
			cbWerknemer.ValueMember = NC("EmployeeId");
			cbWerknemer.DataSource = employees;

			if (entryStatus != null && entryStatus.ScreenCrits != null)
				crits = entryStatus.ScreenCrits;
			else
				crits.FromDate = DateTime.Today.AddMonths(-1);
			dtVanaf.Value = crits.FromDate;
			dtTot.Value = crits.ToDate;
			if (crits.StatusSystemCode != null)
				cbStatus.SelectedValue = crits.StatusSystemCode;
			tbOpdracht.Text = crits.InternalNr == "*" ? "" : crits.InternalNr;
			tbVoor.Text = crits.TargetStoreCode == "*" ? "" : crits.TargetStoreCode;
			tbVia.Text = crits.ReceivingStoreCode == "*" ? "" : crits.ReceivingStoreCode;
			cbWerknemer.SelectedValue = crits.EmployeeId;

			butNieuw.Enabled = sc.HasAccess2(318);
			if (autoFill)
				FillGrid();
		}

		private BlShipmentCrit GetCriteria()
		{
			BlShipmentCrit crits = new BlShipmentCrit();
			crits.FromDate = dtVanaf.Value.Date;
			crits.ToDate = dtTot.Value.Date;
			if (cbStatus.SelectedValue != null && cbStatus.SelectedValue != DBNull.Value)
				crits.StatusSystemCode = (string)cbStatus.SelectedValue;
			if (tbOpdracht.Text.Trim() != "")
				crits.InternalNr = tbOpdracht.Text.Trim();
			if (tbVoor.Text.Trim() != "")
				crits.TargetStoreCode = tbVoor.Text.Trim();
			if (tbVia.Text.Trim() != "")
				crits.ReceivingStoreCode = tbVia.Text.Trim();
			if (cbWerknemer.SelectedValue != null)
				crits.EmployeeId = Convert.ToInt32(cbWerknemer.SelectedValue);
			return crits;
		}

		private void FillGrid()
		{
			Cursor = Cursors.WaitCursor;
			try
			{
				DataSet ds = BlShipment.GetIntShipmentsByCriteria(GetCriteria());
				DataView dataView = new DataView(ds.Tables[NC("IntShipment")]);
				grdShipments.DataSource = dataView;
				foreach (string kolom in new string[] { "ShipmentId", "ShipmentNr", "ShipmentOrderId", "TargetStoreId", "TargetStoreName",
					"ReceivingStoreId", "ReceivingStoreName", "SourceStoreId", "StatusSystemCode" })
				{
					grdShipments.Columns[kolom].Visible = false;
				}
				grdShipments.Columns[NC("UIShipmentNr")].Title = GetString("VERZENDING");
				grdShipments.Columns[NC("InternalNr")].Title = GetString("VERZENDOPDRACHT");
				grdShipments.Columns[NC("ShipmentDate")].Title = GetString("DATUM1");
				grdShipments.Columns[NC("ShipmentDate")].FormatSpecifier = NC("d");
				grdShipments.Columns[NC("TargetStoreNumber")].Title = GetString("VOOR");
				grdShipments.Columns[NC("ReceivingStoreNumber")].Title = GetString("VIA");
				grdShipments.Columns[NC("StatusDesc")].Title = GetString("STATUS:");
				grdShipments.Columns[NC("AmtShipped")].Title = GetString("VERZONDEN");
				grdShipments.Columns[NC("AmtCorrected")].Title = GetString("GECORRIGEERD");
				stateSVC.RestoreGridState(grdShipments);

				idsArray.Clear();
				foreach (DataRowView row in dataView)
					idsArray.Add(Convert.ToInt32(row[NC("ShipmentId")]));

				// Terug uit de details: de laatst getoonde verzending weer selecteren
				if (entryStatus != null)
				{
					foreach (Xceed.Grid.DataRow row in grdShipments.DataRows)
					{
						if (Convert.ToInt32(row.Cells[NC("ShipmentId")].Value) == entryStatus.SelectedId)
						{
							grdShipments.CurrentRow = row;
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

		private StatusShipmentMain MakeReturnStatus(int shipmentId)
		{
			StatusShipmentMain status = new StatusShipmentMain();
			status.WindowSize = this.Size;
			status.WindowLocation = this.Location;
			status.ScreenCrits = GetCriteria();
			status.SelectedId = shipmentId;
			status.ReturnForm = NC("FormShipmentMain");
			return status;
		}

		private void OpenDetails(int shipmentId)
		{
			FormShipmentDetail details = new FormShipmentDetail();
			details.MdiParent = this.MdiParent;
			details.ReturnStatus = MakeReturnStatus(shipmentId);
			details.ShipmentId = shipmentId;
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
			Xceed.Grid.DataRow row = grdShipments.CurrentRow as Xceed.Grid.DataRow;
			if (row == null)
			{
				MessageBox.Show(GetString("SELECTEEREERSTEENRIJ"));
				return;
			}
			OpenDetails(Convert.ToInt32(row.Cells[NC("ShipmentId")].Value));
		}

		private void butSluiten_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblVanaf = new Label();
			this.dtVanaf = new DateTimePicker();
			this.lblTot = new Label();
			this.dtTot = new DateTimePicker();
			this.lblStatus = new Label();
			this.cbStatus = new ComboBox();
			this.lblOpdracht = new Label();
			this.tbOpdracht = new TextBox();
			this.lblVoor = new Label();
			this.tbVoor = new TextBox();
			this.lblVia = new Label();
			this.tbVia = new TextBox();
			this.lblWerknemer = new Label();
			this.cbWerknemer = new ComboBox();
			this.butWeergeven = new Button();
			this.grdShipments = new Xceed.Grid.GridControl();
			this.butNieuw = new Button();
			this.butDetails = new Button();
			this.butSluiten = new Button();
			((System.ComponentModel.ISupportInitialize)(this.grdShipments)).BeginInit();
			this.SuspendLayout();
			// 
			// lblVanaf
			// 
			this.lblVanaf.Location = new Point(8, 12);
			this.lblVanaf.Name = "lblVanaf";
			this.lblVanaf.Size = new Size(90, 16);
			this.lblVanaf.Text = "Datum vanaf";
			// 
			// dtVanaf
			// 
			this.dtVanaf.Format = DateTimePickerFormat.Short;
			this.dtVanaf.Location = new Point(100, 8);
			this.dtVanaf.Name = "dtVanaf";
			this.dtVanaf.Size = new Size(100, 20);
			this.dtVanaf.TabIndex = 0;
			// 
			// lblTot
			// 
			this.lblTot.Location = new Point(210, 12);
			this.lblTot.Name = "lblTot";
			this.lblTot.Size = new Size(30, 16);
			this.lblTot.Text = "t/m";
			// 
			// dtTot
			// 
			this.dtTot.Format = DateTimePickerFormat.Short;
			this.dtTot.Location = new Point(244, 8);
			this.dtTot.Name = "dtTot";
			this.dtTot.Size = new Size(100, 20);
			this.dtTot.TabIndex = 1;
			// 
			// lblStatus
			// 
			this.lblStatus.Location = new Point(360, 12);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new Size(70, 16);
			this.lblStatus.Text = "Status:";
			// 
			// cbStatus
			// 
			this.cbStatus.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbStatus.Location = new Point(432, 8);
			this.cbStatus.Name = "cbStatus";
			this.cbStatus.Size = new Size(130, 21);
			this.cbStatus.TabIndex = 2;
			// 
			// lblWerknemer
			// 
			this.lblWerknemer.Location = new Point(572, 12);
			this.lblWerknemer.Name = "lblWerknemer";
			this.lblWerknemer.Size = new Size(70, 16);
			this.lblWerknemer.Text = "Werknemer";
			// 
			// cbWerknemer
			// 
			this.cbWerknemer.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbWerknemer.Location = new Point(644, 8);
			this.cbWerknemer.Name = "cbWerknemer";
			this.cbWerknemer.Size = new Size(120, 21);
			this.cbWerknemer.TabIndex = 3;
			// 
			// lblOpdracht
			// 
			this.lblOpdracht.Location = new Point(8, 42);
			this.lblOpdracht.Name = "lblOpdracht";
			this.lblOpdracht.Size = new Size(90, 16);
			this.lblOpdracht.Text = "Verzendopdracht";
			// 
			// tbOpdracht
			// 
			this.tbOpdracht.Location = new Point(100, 38);
			this.tbOpdracht.Name = "tbOpdracht";
			this.tbOpdracht.Size = new Size(100, 20);
			this.tbOpdracht.TabIndex = 4;
			// 
			// lblVoor
			// 
			this.lblVoor.Location = new Point(210, 42);
			this.lblVoor.Name = "lblVoor";
			this.lblVoor.Size = new Size(30, 16);
			this.lblVoor.Text = "Voor";
			// 
			// tbVoor
			// 
			this.tbVoor.Location = new Point(244, 38);
			this.tbVoor.Name = "tbVoor";
			this.tbVoor.Size = new Size(50, 20);
			this.tbVoor.TabIndex = 5;
			// 
			// lblVia
			// 
			this.lblVia.Location = new Point(304, 42);
			this.lblVia.Name = "lblVia";
			this.lblVia.Size = new Size(30, 16);
			this.lblVia.Text = "Via";
			// 
			// tbVia
			// 
			this.tbVia.Location = new Point(338, 38);
			this.tbVia.Name = "tbVia";
			this.tbVia.Size = new Size(50, 20);
			this.tbVia.TabIndex = 6;
			// 
			// butWeergeven
			// 
			this.butWeergeven.Location = new Point(432, 37);
			this.butWeergeven.Name = "butWeergeven";
			this.butWeergeven.Size = new Size(90, 23);
			this.butWeergeven.TabIndex = 7;
			this.butWeergeven.Text = "Tonen";
			this.butWeergeven.Click += new EventHandler(this.butWeergeven_Click);
			// 
			// grdShipments
			// 
			this.grdShipments.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.grdShipments.FixedHeaderRows.Add(new Xceed.Grid.ColumnManagerRow());
			this.grdShipments.Location = new Point(8, 68);
			this.grdShipments.Name = "grdShipments";
			this.grdShipments.ReadOnly = true;
			this.grdShipments.Size = new Size(756, 332);
			this.grdShipments.TabIndex = 8;
			// 
			// butNieuw
			// 
			this.butNieuw.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.butNieuw.Location = new Point(8, 410);
			this.butNieuw.Name = "butNieuw";
			this.butNieuw.Size = new Size(90, 23);
			this.butNieuw.TabIndex = 9;
			this.butNieuw.Text = "Nieuw";
			this.butNieuw.Click += new EventHandler(this.butNieuw_Click);
			// 
			// butDetails
			// 
			this.butDetails.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.butDetails.Location = new Point(104, 410);
			this.butDetails.Name = "butDetails";
			this.butDetails.Size = new Size(90, 23);
			this.butDetails.TabIndex = 10;
			this.butDetails.Text = "Details";
			this.butDetails.Click += new EventHandler(this.butDetails_Click);
			// 
			// butSluiten
			// 
			this.butSluiten.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.butSluiten.Location = new Point(674, 410);
			this.butSluiten.Name = "butSluiten";
			this.butSluiten.Size = new Size(90, 23);
			this.butSluiten.TabIndex = 11;
			this.butSluiten.Text = "Sluiten";
			this.butSluiten.Click += new EventHandler(this.butSluiten_Click);
			// 
			// FormShipmentMain
			// 
			this.AcceptButton = this.butWeergeven;
			this.ClientSize = new Size(772, 442);
			this.Controls.Add(this.lblVanaf);
			this.Controls.Add(this.dtVanaf);
			this.Controls.Add(this.lblTot);
			this.Controls.Add(this.dtTot);
			this.Controls.Add(this.lblStatus);
			this.Controls.Add(this.cbStatus);
			this.Controls.Add(this.lblWerknemer);
			this.Controls.Add(this.cbWerknemer);
			this.Controls.Add(this.lblOpdracht);
			this.Controls.Add(this.tbOpdracht);
			this.Controls.Add(this.lblVoor);
			this.Controls.Add(this.tbVoor);
			this.Controls.Add(this.lblVia);
			this.Controls.Add(this.tbVia);
			this.Controls.Add(this.butWeergeven);
			this.Controls.Add(this.grdShipments);
			this.Controls.Add(this.butNieuw);
			this.Controls.Add(this.butDetails);
			this.Controls.Add(this.butSluiten);
			this.Name = "FormShipmentMain";
			this.Text = "Interne verzendingen";
			this.Load += new EventHandler(this.FormShipmentMain_Load);
			((System.ComponentModel.ISupportInitialize)(this.grdShipments)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
