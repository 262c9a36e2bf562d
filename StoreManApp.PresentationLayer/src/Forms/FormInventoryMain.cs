/*
 * Search screen that lists inventories from a date and an optional number. FillGrid asks
 * BlInventory for matching rows, binds them to the grid, hides the id column, restores the saved
 * grid layout and records the ids in grid order. Opening details hands formInventoryDetails the id
 * list, the chosen position and a StatusInventoryMain holding window size, location and criteria,
 * then closes this form. When the form is recreated with AutoFill and EntryStatus set, Load
 * restores those criteria, fills the grid and reselects the row whose id equals SelectedValue.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using LORROLIO.Support.BusinessLayer;
using StoreManApp.BusinessLayer;
using Xceed.Grid;

namespace StoreManApp.PresentationLayer.Forms
{
	/// <summary>
	/// Overzicht van de inventarisaties: zoeken op datum en nummer, een nieuwe inventarisatie
	/// aanmaken of de details van een inventarisatie openen (formInventoryDetails).
	/// </summary>
	public class FormInventoryMain : StoreManBaseForm
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label lblVanaf;
		private System.Windows.Forms.DateTimePicker dtVanaf;
		private System.Windows.Forms.Label lblNummer;
		private System.Windows.Forms.TextBox txtNummer;
		private System.Windows.Forms.Button butWeergeven;
		private Xceed.Grid.GridControl grdInventory;
		private System.Windows.Forms.Button butNieuw;
		private System.Windows.Forms.Button butDetails;
		private System.Windows.Forms.Button butSluiten;

		/// <summary>
		/// When true, Load fills the grid at once and uses the criteria in entryStatus.
		/// </summary>
		private bool autoFill;
		private StatusInventoryMain entryStatus;
		/// <summary>
		/// InventoryId of each grid row, in DataView order; the details form uses it to step
		/// between inventories.
		/// </summary>
		private ArrayList idsArray;
		private int idsArraySelIx;

		public FormInventoryMain()
		{
			InitializeComponent();
			autoFill = false;
			entryStatus = null;
			idsArray = new ArrayList();
			idsArraySelIx = 0;
			if (!DesignMode)
			{
				// Registers the grid so stateSVC can later reapply its saved layout in
				// RestoreGridState.
				HasState = true;
				stateSVC.AddManagedGrid(grdInventory);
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

		public StatusInventoryMain EntryStatus
		{
			get { return entryStatus; }
			set { entryStatus = value; }
		}

		public ArrayList IdsArray
		{
			get { return idsArray; }
			// The setter copies the list, so later changes to the caller's list do not reach this
			// form.
			set { idsArray = new ArrayList(value); }
		}

		public int IdsArraySelIx
		{
			get { return idsArraySelIx; }
			set { idsArraySelIx = value; }
		}
		#endregion

		public override void SetInitialState()
		{
			base.SetInitialState();
			this.Size = new Size(640, 420);
		}

		private void FormInventoryMain_Load(object sender, EventArgs e)
		{
			Text = GetString("INVENTARISATIE");
			lblVanaf.Text = GetString("DATUMVANAF");
			lblNummer.Text = GetString("INVENTARISATIE");
			butWeergeven.Text = GetString("WEERGEVEN");
			butNieuw.Text = GetString("butOKAanmaken");
			butDetails.Text = GetString("DETAILS");
			butSluiten.Text = GetString("SLUITEN");

			// Saved criteria are used only when all three are present; otherwise the search starts
			// three months before today.
			if (autoFill && entryStatus != null && entryStatus.ScreenCrits != null)
			{
				dtVanaf.Value = entryStatus.ScreenCrits.FromDate;
				// -1 means no number was given, so the box stays empty.
				if (entryStatus.ScreenCrits.InventoryNumber != -1)
					txtNummer.Text = entryStatus.ScreenCrits.InventoryNumber.ToString();
			}
			else
			{
				dtVanaf.Value = DateTime.Today.AddMonths(-3);
			}
			if (autoFill)
				FillGrid();
		}

		private BlInventorySelectionCriteria GetCriteria()
		{
			BlInventorySelectionCriteria crits = new BlInventorySelectionCriteria();
			// Date drops the time part, so the search starts at midnight of the chosen day.
			crits.FromDate = dtVanaf.Value.Date;
			int nr;
			// Empty or non-numeric text leaves InventoryNumber unset; " 42 " is trimmed and gives
			// 42.
			if (int.TryParse(txtNummer.Text.Trim(), out nr))
				crits.InventoryNumber = nr;
			return crits;
		}

		private void FillGrid()
		{
			Cursor = Cursors.WaitCursor;
			try
			{
				BlInventory inventory = new BlInventory();
				inventory.LanguageId = SecurityCache.GetInstance().LanguageId;
				DataSet ds = inventory.GetInventoryListByCriteria(GetCriteria());
				DataView dataView = new DataView(ds.Tables[NC("Inventory")]);
				grdInventory.DataSource = dataView;
				// Hidden only when the column exists in the result.
				if (grdInventory.Columns.IndexOf(NC("InventoryId")) >= 0)
					grdInventory.Columns[NC("InventoryId")].Visible = false;
				stateSVC.RestoreGridState(grdInventory);

				// Rebuilt on every fill so positions match the grid rows; OpenDetails relies on
				// IndexOf against this list.
				idsArray.Clear();
				foreach (DataRowView row in dataView)
					idsArray.Add(Convert.ToInt32(row[NC("InventoryId")]));

				// Terug uit de details: de laatst getoonde inventarisatie weer selecteren
				if (entryStatus != null)
				{
					// If no row matches SelectedValue, the current row stays as it is.
					foreach (Xceed.Grid.DataRow row in grdInventory.DataRows)
					{
						if (Convert.ToInt32(row.Cells[NC("InventoryId")].Value) == entryStatus.SelectedValue)
						{
							grdInventory.CurrentRow = row;
							break;
						}
					}
				}
			}
			finally
			{
				// The cursor is restored even when the query throws.
				Cursor = Cursors.Default;
			}
		}

		private StatusInventoryMain MakeReturnStatus()
		{
			StatusInventoryMain status = new StatusInventoryMain();
			status.WindowSize = this.Size;
			status.WindowLocation = this.Location;
			status.ScreenCrits = GetCriteria();
			return status;
		}

		private void OpenDetails(formInventoryDetails.FormStatuses formStatus, int inventoryId)
		{
			formInventoryDetails details = new formInventoryDetails();
			details.MdiParent = this.MdiParent;
			details.ReturnStatus = MakeReturnStatus();
			// MakeReturnStatus leaves Status unset, so it is filled in here.
			details.ReturnStatus.Status = formStatus;
			details.IdsArray = idsArray;
			// IndexOf gives -1 for an id not in the list, such as -1 for a new inventory, and Max
			// turns that into 0.
			details.IdsArraySelIx = Math.Max(0, idsArray.IndexOf(inventoryId));
			details.InventoryId = inventoryId;
			details.FormStatus = formStatus;
			details.Show();
			// This form closes; the details form keeps ReturnStatus so the list can be rebuilt on
			// return.
			this.Close();
		}

		private void butWeergeven_Click(object sender, EventArgs e)
		{
			FillGrid();
		}

		private void butNieuw_Click(object sender, EventArgs e)
		{
			// -1 stands for an inventory that does not exist yet.
			OpenDetails(formInventoryDetails.FormStatuses.AddMode, -1);
		}

		private void butDetails_Click(object sender, EventArgs e)
		{
			Xceed.Grid.DataRow row = grdInventory.CurrentRow as Xceed.Grid.DataRow;
			// Without a current data row nothing is opened and the user is told to select one.
			if (row == null)
			{
				MessageBox.Show(GetString("EERSTEENRIJSELECTEREN"));
				return;
			}
			OpenDetails(formInventoryDetails.FormStatuses.Normal, Convert.ToInt32(row.Cells[NC("InventoryId")].Value));
		}

		private void butSluiten_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// AcceptButton is butWeergeven, so Enter in the date or number field runs the search.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblVanaf = new System.Windows.Forms.Label();
			this.dtVanaf = new System.Windows.Forms.DateTimePicker();
			this.lblNummer = new System.Windows.Forms.Label();
			this.txtNummer = new System.Windows.Forms.TextBox();
			this.butWeergeven = new System.Windows.Forms.Button();
			this.grdInventory = new Xceed.Grid.GridControl();
			this.butNieuw = new System.Windows.Forms.Button();
			this.butDetails = new System.Windows.Forms.Button();
			this.butSluiten = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.grdInventory)).BeginInit();
			this.SuspendLayout();
			// 
			// lblVanaf
			// 
			this.lblVanaf.Location = new System.Drawing.Point(8, 12);
			this.lblVanaf.Name = "lblVanaf";
			this.lblVanaf.Size = new System.Drawing.Size(90, 16);
			this.lblVanaf.Text = "Datum vanaf";
			// 
			// dtVanaf
			// 
			this.dtVanaf.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtVanaf.Location = new System.Drawing.Point(100, 8);
			this.dtVanaf.Name = "dtVanaf";
			this.dtVanaf.Size = new System.Drawing.Size(100, 20);
			this.dtVanaf.TabIndex = 0;
			// 
			// lblNummer
			// 
			this.lblNummer.Location = new System.Drawing.Point(216, 12);
			this.lblNummer.Name = "lblNummer";
			this.lblNummer.Size = new System.Drawing.Size(90, 16);
			this.lblNummer.Text = "Inventarisatie";
			// 
			// txtNummer
			// 
			this.txtNummer.Location = new System.Drawing.Point(308, 8);
			this.txtNummer.Name = "txtNummer";
			this.txtNummer.Size = new System.Drawing.Size(70, 20);
			this.txtNummer.TabIndex = 1;
			// 
			// butWeergeven
			// 
			this.butWeergeven.Location = new System.Drawing.Point(392, 7);
			this.butWeergeven.Name = "butWeergeven";
			this.butWeergeven.Size = new System.Drawing.Size(90, 23);
			this.butWeergeven.TabIndex = 2;
			this.butWeergeven.Text = "Weergeven";
			this.butWeergeven.Click += new System.EventHandler(this.butWeergeven_Click);
			// 
			// grdInventory
			// 
			this.grdInventory.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.grdInventory.Location = new System.Drawing.Point(8, 40);
			this.grdInventory.Name = "grdInventory";
			this.grdInventory.FixedHeaderRows.Add(new Xceed.Grid.ColumnManagerRow());
			this.grdInventory.ReadOnly = true;
			this.grdInventory.Size = new System.Drawing.Size(616, 300);
			this.grdInventory.TabIndex = 3;
			// 
			// butNieuw
			// 
			this.butNieuw.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.butNieuw.Location = new System.Drawing.Point(8, 352);
			this.butNieuw.Name = "butNieuw";
			this.butNieuw.Size = new System.Drawing.Size(90, 23);
			this.butNieuw.TabIndex = 4;
			this.butNieuw.Text = "Aanmaken";
			this.butNieuw.Click += new System.EventHandler(this.butNieuw_Click);
			// 
			// butDetails
			// 
			this.butDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.butDetails.Location = new System.Drawing.Point(104, 352);
			this.butDetails.Name = "butDetails";
			this.butDetails.Size = new System.Drawing.Size(90, 23);
			this.butDetails.TabIndex = 5;
			this.butDetails.Text = "Details";
			this.butDetails.Click += new System.EventHandler(this.butDetails_Click);
			// 
			// butSluiten
			// 
			this.butSluiten.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butSluiten.Location = new System.Drawing.Point(534, 352);
			this.butSluiten.Name = "butSluiten";
			this.butSluiten.Size = new System.Drawing.Size(90, 23);
			this.butSluiten.TabIndex = 6;
			this.butSluiten.Text = "Sluiten";
			this.butSluiten.Click += new System.EventHandler(this.butSluiten_Click);
			// 
			// FormInventoryMain
			// 
			this.AcceptButton = this.butWeergeven;
			this.ClientSize = new System.Drawing.Size(632, 384);
			this.Controls.Add(this.lblVanaf);
			this.Controls.Add(this.dtVanaf);
			this.Controls.Add(this.lblNummer);
			this.Controls.Add(this.txtNummer);
			this.Controls.Add(this.butWeergeven);
			this.Controls.Add(this.grdInventory);
			this.Controls.Add(this.butNieuw);
			this.Controls.Add(this.butDetails);
			this.Controls.Add(this.butSluiten);
			this.Name = "FormInventoryMain";
			this.Text = "Inventarisatie";
			this.Load += new System.EventHandler(this.FormInventoryMain_Load);
			((System.ComponentModel.ISupportInitialize)(this.grdInventory)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
