/*
 * Base form for list screens, which override IdColumn, GetList, FormatGrid, RestoreCriteria,
 * RestoreSelectedId and OpenDetail, while this class wires the buttons and grid to them. FillGrid
 * binds the table from GetList, hides the id column, restores the saved grid state, lets the
 * subclass format the grid, records the ids in display order in IdsArray and reselects
 * RestoreSelectedId. OnLoad runs RestoreCriteria and FillGrid only when AutoFill was set before
 * the form is shown; otherwise the list stays empty until Weergeven is pressed. Details and a
 * double-click open the selected row through OpenDetail, and New opens it with -1.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;

namespace StoreManApp.PresentationLayer.Forms
{
	/// <summary>
	/// Basis van de hoofdschermen van de goederenstroom (ontvangsten, verzendingen, ...), in het
	/// patroon van FormInventoryMain: bovenaan een paneel met selectiecriteria (de afgeleide klasse
	/// zet er haar velden in), daaronder de lijst, met Aanmaken, Details en Sluiten. Het detailscherm
	/// krijgt een Status*Main mee en opent het hoofdscherm weer met AutoFill en EntryStatus; de
	/// afgeleide klasse zet dan haar criteria en venster terug (RestoreCriteria).
	/// </summary>
	public class FormTransactionMainBase : StoreManBaseForm
	{
		protected System.Windows.Forms.Panel pnlCriteria;
		protected System.Windows.Forms.Button butWeergeven;
		protected Xceed.Grid.GridControl grdMain;
		protected System.Windows.Forms.Button butNieuw;
		protected System.Windows.Forms.Button butDetails;
		protected System.Windows.Forms.Button butSluiten;

		/// <summary>
		/// Ids of the listed rows in DataView order, rebuilt by each FillGrid. idsArraySelIx is the
		/// position of the id opened last: 0 for New or when the id is not found.
		/// </summary>
		private bool autoFill;
		private ArrayList idsArray;
		private int idsArraySelIx;

		public FormTransactionMainBase()
		{
			InitializeComponent();
			autoFill = false;
			idsArray = new ArrayList();
			idsArraySelIx = 0;
			if (!DesignMode)
			{
				HasState = true;
				stateSVC.AddManagedGrid(grdMain);
			}
		}

		#region Properties
		public bool AutoFill
		{
			get { return autoFill; }
			set { autoFill = value; }
		}

		public ArrayList IdsArray
		{
			get { return idsArray; }
			// Copies into a new list, so later changes to the list passed in do not reach this
			// form.
			set { idsArray = new ArrayList(value); }
		}

		public int IdsArraySelIx
		{
			get { return idsArraySelIx; }
			set { idsArraySelIx = value; }
		}

		/// <summary>
		/// Het id van de gekozen regel, -1 als er geen is.
		/// </summary>
		public int SelectedId
		{
			get
			{
				Xceed.Grid.DataRow row = grdMain.CurrentRow as Xceed.Grid.DataRow;
				// A current row that is not a data row, such as a header, counts as no selection.
				if (row == null)
					return -1;
				return Convert.ToInt32(row.Cells[IdColumn].Value);
			}
		}
		#endregion

		#region Voor de afgeleide schermen
		/// <summary>De kolom met het id van een regel.</summary>
		protected virtual string IdColumn
		{
			get { return "Id"; }
		}

		/// <summary>De lijst bij de criteria op het scherm.</summary>
		protected virtual DataTable GetList()
		{
			return new DataTable();
		}

		/// <summary>Criteria en venster terugzetten uit de EntryStatus (alleen bij AutoFill).</summary>
		protected virtual void RestoreCriteria()
		{
		}

		/// <summary>Het id dat na het terugkeren weer gekozen wordt, -1 voor geen.</summary>
		protected virtual int RestoreSelectedId
		{
			get { return -1; }
		}

		/// <summary>Na het vullen van de lijst: kolommen verbergen, tooltips ...</summary>
		protected virtual void FormatGrid()
		{
		}

		/// <summary>Het detailscherm openen; id -1 = een nieuwe.</summary>
		protected virtual void OpenDetail(int id)
		{
		}

		/// <summary>Venster van een status terugzetten (een lege grootte laat het zoals het is).</summary>
		protected void RestoreWindow(Point location, Size size)
		{
			// A zero width or height, as in a status with no stored size, leaves the window where
			// it is.
			if (size.Width > 0 && size.Height > 0)
			{
				this.Location = location;
				this.Size = size;
			}
		}

		/// <summary>Een detailscherm in plaats van dit scherm tonen.</summary>
		protected void ShowDetail(Form detail)
		{
			detail.MdiParent = this.MdiParent;
			detail.Show();
			this.Close();
		}
		#endregion

		public override void SetInitialState()
		{
			base.SetInitialState();
			this.Size = new Size(760, 480);
		}

		protected override void OnLoad(EventArgs e)
		{
			butWeergeven.Text = GetString("WEERGEVEN");
			butNieuw.Text = GetString("NIEUW");
			butDetails.Text = GetString("DETAILS");
			butSluiten.Text = GetString("SLUITEN");
			base.OnLoad(e);
			if (autoFill)
			{
				RestoreCriteria();
				FillGrid();
			}
		}

		protected void FillGrid()
		{
			Cursor = Cursors.WaitCursor;
			try
			{
				DataView dataView = new DataView(GetList());
				grdMain.DataSource = dataView;
				if (grdMain.Columns.IndexOf(IdColumn) >= 0)
					grdMain.Columns[IdColumn].Visible = false;
				// Applied after binding so the saved layout reaches the new columns; FormatGrid
				// runs after it, so the subclass's visibility and titles are applied last.
				stateSVC.RestoreGridState(grdMain);
				FormatGrid();

				idsArray.Clear();
				foreach (DataRowView row in dataView)
					idsArray.Add(Convert.ToInt32(row[IdColumn]));

				// Terug uit de details: de laatst getoonde regel weer kiezen
				int selectedId = RestoreSelectedId;
				if (selectedId != -1)
				{
					foreach (Xceed.Grid.DataRow row in grdMain.DataRows)
					{
						if (Convert.ToInt32(row.Cells[IdColumn].Value) == selectedId)
						{
							grdMain.CurrentRow = row;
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

		private void butWeergeven_Click(object sender, EventArgs e)
		{
			FillGrid();
		}

		private void butNieuw_Click(object sender, EventArgs e)
		{
			idsArraySelIx = 0;
			OpenDetail(-1);
		}

		private void butDetails_Click(object sender, EventArgs e)
		{
			int id = SelectedId;
			if (id == -1)
			{
				MessageBox.Show(GetString("SELECTEEREERSTEENRIJ"));
				return;
			}
			// IndexOf returns -1 for an id missing from the list; Math.Max turns that into 0.
			idsArraySelIx = Math.Max(0, idsArray.IndexOf(id));
			OpenDetail(id);
		}

		private void grdMain_DoubleClick(object sender, EventArgs e)
		{
			butDetails_Click(sender, e);
		}

		private void butSluiten_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.pnlCriteria = new System.Windows.Forms.Panel();
			this.butWeergeven = new System.Windows.Forms.Button();
			this.grdMain = new Xceed.Grid.GridControl();
			this.butNieuw = new System.Windows.Forms.Button();
			this.butDetails = new System.Windows.Forms.Button();
			this.butSluiten = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.grdMain)).BeginInit();
			this.pnlCriteria.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlCriteria
			// 
			this.pnlCriteria.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pnlCriteria.Controls.Add(this.butWeergeven);
			this.pnlCriteria.Location = new System.Drawing.Point(0, 0);
			this.pnlCriteria.Name = "pnlCriteria";
			this.pnlCriteria.Size = new System.Drawing.Size(752, 88);
			this.pnlCriteria.TabIndex = 0;
			// 
			// butWeergeven
			// 
			this.butWeergeven.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butWeergeven.Location = new System.Drawing.Point(654, 60);
			this.butWeergeven.Name = "butWeergeven";
			this.butWeergeven.Size = new System.Drawing.Size(90, 23);
			this.butWeergeven.TabIndex = 50;
			this.butWeergeven.Text = "Weergeven";
			this.butWeergeven.Click += new System.EventHandler(this.butWeergeven_Click);
			// 
			// grdMain
			// 
			this.grdMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.grdMain.Location = new System.Drawing.Point(8, 92);
			this.grdMain.Name = "grdMain";
			this.grdMain.FixedHeaderRows.Add(new Xceed.Grid.ColumnManagerRow());
			this.grdMain.ReadOnly = true;
			this.grdMain.Size = new System.Drawing.Size(736, 312);
			this.grdMain.TabIndex = 1;
			this.grdMain.DataRowTemplate = new Xceed.Grid.DataRow();
			this.grdMain.DataRowTemplate.DoubleClick += new System.EventHandler(this.grdMain_DoubleClick);
			// 
			// butNieuw
			// 
			this.butNieuw.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.butNieuw.Location = new System.Drawing.Point(8, 416);
			this.butNieuw.Name = "butNieuw";
			this.butNieuw.Size = new System.Drawing.Size(90, 23);
			this.butNieuw.TabIndex = 2;
			this.butNieuw.Text = "Nieuw";
			this.butNieuw.Click += new System.EventHandler(this.butNieuw_Click);
			// 
			// butDetails
			// 
			this.butDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.butDetails.Location = new System.Drawing.Point(104, 416);
			this.butDetails.Name = "butDetails";
			this.butDetails.Size = new System.Drawing.Size(90, 23);
			this.butDetails.TabIndex = 3;
			this.butDetails.Text = "Details";
			this.butDetails.Click += new System.EventHandler(this.butDetails_Click);
			// 
			// butSluiten
			// 
			this.butSluiten.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butSluiten.Location = new System.Drawing.Point(654, 416);
			this.butSluiten.Name = "butSluiten";
			this.butSluiten.Size = new System.Drawing.Size(90, 23);
			this.butSluiten.TabIndex = 4;
			this.butSluiten.Text = "Sluiten";
			this.butSluiten.Click += new System.EventHandler(this.butSluiten_Click);
			// 
			// FormTransactionMainBase
			// 
			this.AcceptButton = this.butWeergeven;
			this.ClientSize = new System.Drawing.Size(752, 448);
			this.Controls.Add(this.pnlCriteria);
			this.Controls.Add(this.grdMain);
			this.Controls.Add(this.butNieuw);
			this.Controls.Add(this.butDetails);
			this.Controls.Add(this.butSluiten);
			this.Name = "FormTransactionMainBase";
			((System.ComponentModel.ISupportInitialize)(this.grdMain)).EndInit();
			this.pnlCriteria.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
