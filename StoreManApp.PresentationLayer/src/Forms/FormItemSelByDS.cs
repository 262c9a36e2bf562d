/*
 * Shows item rows from a caller-supplied DataSet in a read-only grid and returns the ItemId of the
 * row the user picks. The caller sets ItemDataSet before the form loads; the Load handler sets the
 * texts and calls FillGrid. FillGrid binds the "ItemSel" member, hides the id columns, sets titles
 * and hooks a mouse handler on every cell, then takes the column layout from the state service or
 * from SetInitialState. A double-click on a cell, the select button or the context menu item
 * stores the ItemId, raises OnSelectByItemId, sets DialogResult.OK and closes the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Grid.Editors;
using Xceed.Grid.Collections;
using StoreManApp.BusinessLayer;

namespace StoreManApp.PresentationLayer.Forms
{
	/// <summary>
	/// Summary description for FormItemSel.
	/// </summary>
	public class FormItemSelByDS : StoreManFormDialogBase
	{
		#region Eventhandler
		public delegate void SelectByItemId(object sender, LORROLIOSelectItemEventArgs e);
		public event SelectByItemId OnSelectByItemId;
		#endregion

        private Xceed.Grid.GroupByRow groupByRow1;
        private Xceed.Grid.ColumnManagerRow columnManagerRow1;
        private Xceed.Grid.DataRow dataRowTemplate1;
		private System.Windows.Forms.Button butSelect;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Xceed.Grid.GridControl grdSel;
		private DataSet itemDS;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.Button butCancel;
		/// <summary>
		/// Stays -1 until a row is chosen; SelectedItem and ItemId both return it, so a cancelled
		/// dialog reports -1.
		/// </summary>
		private int nSelItemId;

		public int SelectedItem { get { return nSelItemId; } } 

		public FormItemSelByDS()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			itemDS = null;
			nSelItemId = -1;
			// Als deze class wordt aangemaakt door de Designer is er geen window
			if(!this.DesignMode)
			{
				// Het form heeft een eigen state
				this.HasState = true;
				// Aanmelden bij de state manager
				this.stateSVC.AddManagedGrid(this.grdSel);
			}
		}

		/// <summary>
		/// Read by FillGrid during Load, so it has to be assigned before the form is shown.
		/// </summary>
		public DataSet ItemDataSet
		{
			get { return itemDS; }
			set 
			{
				itemDS = value;
			}
		}

		public int ItemId
		{
			get { return nSelItemId; }
		}

		/// <summary>
		/// With itemDS null nothing is bound and the grid stays empty.
		/// </summary>
		public bool FillGrid()
		{
			if(itemDS != null)
			{
				this.grdSel.DataSource = itemDS;
				this.grdSel.DataMember = NC("ItemSel");
				
				// Kolommen die voor de gebruiker onzichtbaar zijn
				this.grdSel.Columns["ItemId"].Visible = false;
				this.grdSel.Columns["BrandId"].Visible = false;
				this.grdSel.Columns["ModelId"].Visible = false;
				this.grdSel.Columns["MdseId"].Visible = false;

				// Titles worden geset per kolom
                if(grdSel.Columns.IndexOf(NC("SkuDesc"))>=0)
                {
                    this.grdSel.Columns["SkuDesc"].Title = GetString("OMSCHRIJVING");
                    stateSVC.SubName = NC("MetSkuDesc");
                }
                else
                    stateSVC.SubName = NC("ZonderSkuDesc");

				this.grdSel.Columns["BrandName"].Title = GetString("MERK");
				this.grdSel.Columns["ModelName"].Title = GetString("MODEL");
				this.grdSel.Columns["MdseNumber"].Title = GetString("ARTIKELGROEP");
				this.grdSel.Columns["MdseDesc"].Title = GetString("ARTGRPOMS");
				this.grdSel.Columns["InStockAmt"].Title = GetString("VOORRAAD");
				this.grdSel.Columns["InStockAmt"].Visible = false;
				this.grdSel.Columns["ItemCode"].Visible = false;
				// Opmaak van gridcontrol
				this.grdSel.ReadOnly = true;
				
				// Handlers zetten op DataRows
				ConnectHandlers();

				// Kijken of de state gerestored kan worden
				if(!stateSVC.RestoreGridState(grdSel))
				{
					// Default
					SetInitialState();
				}
			}
			// Reached whether or not itemDS was set, so true does not mean that rows were loaded.
			return true;
		}

        /// <summary>
        /// Fits every column to its content first; ResetKolommen then overrides the widths of the
        /// visible columns, so fitted widths remain only on the others.
        /// </summary>
        public override void SetInitialState()
        {
            base.SetInitialState ();
            
			// Kolombreedten aanpassen aan de inhoud
			foreach( Column col in grdSel.Columns )
				col.Width = col.GetFittedWidth();
		                        
			this.Size = new Size(592,336);
			// Without an owner the form keeps its default position.
			if(this.Owner != null)
			{
				// Deze window op dezelfde plek te tonen als de parent
				this.Location = this.Owner.Location;
			}

            ResetKolommen();
        }

        /// <summary>
        /// idx gives consecutive display positions. With SkuDesc present the order is SkuDesc 0,
        /// BrandName 1, ModelName 2, MdseNumber 3, MdseDesc 4; without it, BrandName starts at 0
        /// and MdseDesc ends at 3.
        /// </summary>
        private void ResetKolommen()
        {
            int idx = 0;
            
            if (grdSel.Columns.IndexOf(NC("SkuDesc"))>=0)
            {
                grdSel.Columns["SkuDesc"].VisibleIndex = idx++;
                grdSel.Columns["SkuDesc"].Width = 150;
            }
            grdSel.Columns["BrandName"].VisibleIndex = idx++;
            grdSel.Columns["BrandName"].Width = 80;
            grdSel.Columns["ModelName"].VisibleIndex = idx++;
            grdSel.Columns["ModelName"].Width = 120;
            grdSel.Columns["MdseNumber"].VisibleIndex = idx++;
            grdSel.Columns["MdseNumber"].Width = 80;
            grdSel.Columns["MdseDesc"].VisibleIndex = idx++;
            grdSel.Columns["MdseDesc"].Width = 120;
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.grdSel = new Xceed.Grid.GridControl();
            this.dataRowTemplate1 = new Xceed.Grid.DataRow();
            this.groupByRow1 = new Xceed.Grid.GroupByRow();
            this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
            this.butSelect = new System.Windows.Forms.Button();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.butCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.grdSel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
            this.SuspendLayout();
            // 
            // grdSel
            // 
            this.grdSel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grdSel.DataRowTemplate = this.dataRowTemplate1;
            this.grdSel.FixedHeaderRows.Add(this.groupByRow1);
            this.grdSel.FixedHeaderRows.Add(this.columnManagerRow1);
            this.grdSel.Location = new System.Drawing.Point(0, 0);
            this.grdSel.Name = "grdSel";
            this.grdSel.Size = new System.Drawing.Size(584, 264);
            this.grdSel.TabIndex = 0;
            this.grdSel.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            // 
            // dataRowTemplate1
            // 
            this.dataRowTemplate1.AccessibleDefaultActionDescription = "Double Click";
            this.dataRowTemplate1.AccessibleDescription = "";
            this.dataRowTemplate1.AccessibleName = "Data row 1 in data row template";
            this.dataRowTemplate1.RowSelector.AccessibleDefaultActionDescription = "Double Click";
            this.dataRowTemplate1.RowSelector.AccessibleDescription = "";
            this.dataRowTemplate1.RowSelector.AccessibleName = "Row selector";
            // 
            // groupByRow1
            // 
            this.groupByRow1.AccessibleDefaultActionDescription = "Double Click";
            this.groupByRow1.AccessibleDescription = "";
            this.groupByRow1.AccessibleName = "Group by row 1 in fixed header";
            this.groupByRow1.RowSelector.AccessibleDefaultActionDescription = "Double Click";
            this.groupByRow1.RowSelector.AccessibleDescription = "";
            this.groupByRow1.RowSelector.AccessibleName = "Row selector";
            this.groupByRow1.Visible = false;
            // 
            // columnManagerRow1
            // 
            this.columnManagerRow1.AccessibleDefaultActionDescription = "Double Click";
            this.columnManagerRow1.AccessibleDescription = "";
            this.columnManagerRow1.AccessibleName = "Column manager row 2 in fixed header";
            this.columnManagerRow1.RowSelector.AccessibleDefaultActionDescription = "Double Click";
            this.columnManagerRow1.RowSelector.AccessibleDescription = "";
            this.columnManagerRow1.RowSelector.AccessibleName = "Row selector";
            // 
            // butSelect
            // 
            this.butSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butSelect.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butSelect.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.butSelect.Location = new System.Drawing.Point(424, 272);
            this.butSelect.Name = "butSelect";
            this.butSelect.Size = new System.Drawing.Size(75, 23);
            this.butSelect.TabIndex = 1;
            this.butSelect.Text = "&Selecteren";
            this.butSelect.Click += new System.EventHandler(this.butSelect_Click);
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1});
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            EnheritedSecurityDescriptor.SetSecurityDescriptor(this.menuItem1, 0);
            this.menuItem1.Text = "&Selecteer";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // butCancel
            // 
            this.butCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.butCancel.Location = new System.Drawing.Point(504, 272);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 2;
            this.butCancel.Text = "&Annuleren";
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            // 
            // FormItemSelByDS
            // 
            this.AcceptButton = this.butSelect;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(584, 302);
            this.ContextMenu = this.contextMenu1;
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butSelect);
            this.Controls.Add(this.grdSel);
            this.Name = "FormItemSelByDS";
            this.Text = "Selecteer een item";
            this.Load += new System.EventHandler(this.FormItemSelByDS_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdSel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// FillGrid runs here, so the data and layout are applied only once the form loads.
		/// </summary>
		private void FormItemSelByDS_Load(object sender, System.EventArgs e)
		{
			// Translation
			butSelect.Text = GetString("&SELECTEREN");
			menuItem1.Text = GetString("&SELECTEER");
			butCancel.Text = GetString("&ANNULEREN");
			this.Text = GetString("SELECTEEREENITEM");

			// Grid vullen
			FillGrid();
		}

		// Handler op de cellen van de GridControl
		private void cell_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Clicks >= 2 catches a double-click inside MouseDown; the row's hidden ItemId column
			// supplies the value even though it is not shown.
			if(e.Button == MouseButtons.Left && e.Clicks >= 2)
			{
				// Double-click op een kolom
				Cell cell = (Cell)sender;
				int nColIndex = cell.ParentColumn.Index;
				int nRowIndex = ((Xceed.Grid.DataRow)cell.ParentRow).Index;
				nSelItemId = (int)cell.ParentRow.Cells["ItemId"].Value;
				// The event fires before DialogResult is set and the form closes, so subscribers
				// run while the dialog is still open.
				this.FireSelected(nSelItemId);
				this.DialogResult = DialogResult.OK;
				this.Close();
				return;
			}
			// Making the clicked row the only selection lets the context menu's select item, which
			// goes through butSelect_Click, act on that row.
			if(e.Button == MouseButtons.Right)
			{
				// Rechtsklik op een cel
				Cell cell = (Cell)sender;
				int nColIndex = cell.ParentColumn.Index;
				int nRowIndex = ((Xceed.Grid.DataRow)cell.ParentRow).Index;
				grdSel.SelectedRows.Clear();
				grdSel.SelectedRows.Add(cell.ParentRow);
				return;
			}
		}

		/// <summary>
		/// Attaches handlers only to the rows that exist at call time, which is why FillGrid calls
		/// it after binding the DataSource.
		/// </summary>
		private void ConnectHandlers()
		{
			// MouseDown van elke cell koppelen aan cell_MouseDown
			foreach( Xceed.Grid.DataRow dr in grdSel.DataRows )
			{
				// Bij dubbelklikken op een willekeurige cell weer naar form terugkeren
				foreach(Cell cell in dr.Cells)
				{
					cell.MouseDown += new MouseEventHandler(cell_MouseDown);
				}
			}

			// Herberekenen kolom widths
			foreach( Column col in grdSel.Columns )
				col.Width = col.GetFittedWidth();
		}

		private void butSelect_Click(object sender, System.EventArgs e)
		{
			// Only the first selected row is used; with none selected a message is shown and the
			// form stays open.
			if(grdSel.SelectedRows.Count > 0)
			{
				nSelItemId = (int)((Xceed.Grid.DataRow)grdSel.SelectedRows[0]).Cells["ItemId"].Value;
				this.FireSelected(nSelItemId);
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
			else
			{
				MessageBox.Show(GetString("EERSTEENRIJSELECTEREN"));
			}
		}

		/// <summary>
		/// Reuses the button's logic, including the check for an empty selection.
		/// </summary>
		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			this.butSelect_Click(sender, e);
		}

		/// <summary>
		/// The parameter has the same name as the field; the event is raised only when it has
		/// subscribers.
		/// </summary>
		private void FireSelected(int nSelItemId)
		{
			if(OnSelectByItemId != null)
			{
				OnSelectByItemId(this, new LORROLIOSelectItemEventArgs(nSelItemId));
			}
		}

		/// <summary>
		/// butCancel is also the form's CancelButton with DialogResult.Cancel, so Escape gives the
		/// same outcome and nSelItemId keeps its value.
		/// </summary>
		private void butCancel_Click(object sender, System.EventArgs e)
		{
			// Closing
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
	}
}
