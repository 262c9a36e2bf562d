/*
 * Lets the user build a sort order from two grids. The left grid lists the fields that can be
 * sorted on for the current EntityType. The right grid lists the chosen fields with their sequence
 * and direction. Every button and icon handler first writes its change through the static
 * BlPrintSequence methods and then calls UpdateSortGrids, which reloads both grids from the
 * business layer and restores the highlighted rows from sSelectedLeft and sSelectedRight.
 * ResourceManager must be set before the control loads, and EntityType before UpdateSortGrids is
 * called.
 */
namespace StoreManApp.PresentationLayer {
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data;
	using LORROLIO.Support.Tools;
	using LORROLIO.Support.BusinessLayer;
	using Xceed.Grid;
	using StoreManApp.BusinessLayer;
	using DataRow = Xceed.Grid.DataRow;
	
	public class SortControl : UserControl {
		/// <summary>
		///  Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblGeselecteerdeVelden;
		private System.Windows.Forms.Label lblMogelijkeVelden;
		private System.Windows.Forms.Button butDown;
		private System.Windows.Forms.Button butUp;
		private System.Windows.Forms.Button butDeselectAll;
		private System.Windows.Forms.Button butDeselectOne;
		private System.Windows.Forms.Button butSelAll;
		private System.Windows.Forms.Button butSelOne;
		private Xceed.Grid.GridControl grdSelectedFields;
		private Xceed.Grid.DataRow dataRowTemplate2;
		private Xceed.Grid.GroupByRow groupByRow2;
		private Xceed.Grid.ColumnManagerRow columnManagerRow2;
		private Xceed.Grid.GridControl grdAllFields;
		private Xceed.Grid.DataRow dataRowTemplate1;
		private Xceed.Grid.GroupByRow groupByRow1;
		private Xceed.Grid.ColumnManagerRow columnManagerRow1;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.ToolTip toolTip2;

		/// <summary>
		/// FieldName of the row to select in the right grid after the next reload; an empty value
		/// selects the first row instead.
		/// </summary>
		private string sSelectedRight = string.Empty;
		/// <summary>
		/// FieldName of the row to select in the left grid after the next reload, with the same
		/// empty-means-first rule.
		/// </summary>
		private string sSelectedLeft = string.Empty;
		/// <summary>
		/// Zero or negative means unset. UpdateSortGrids declares its own local of the same name,
		/// so this field does not affect which data is loaded.
		/// </summary>
		private int languageId = 0;
		/// <summary>
		/// Key passed to every BlPrintSequence call, so the stored choices are kept separately for
		/// each record type.
		/// </summary>
		private string entityType;
		private LORROLIOGrdColumnCollection grdColTemplate;
		private LORROLIOWinStateSVC stateSVC;
		private LORROLIOResourceManager rcManager;

		public SortControl(){
			InitializeComponent();
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.lblGeselecteerdeVelden = new System.Windows.Forms.Label();
			this.lblMogelijkeVelden = new System.Windows.Forms.Label();
			this.butDown = new System.Windows.Forms.Button();
			this.butUp = new System.Windows.Forms.Button();
			this.butDeselectAll = new System.Windows.Forms.Button();
			this.butDeselectOne = new System.Windows.Forms.Button();
			this.butSelAll = new System.Windows.Forms.Button();
			this.butSelOne = new System.Windows.Forms.Button();
			this.grdSelectedFields = new Xceed.Grid.GridControl();
			this.dataRowTemplate2 = new Xceed.Grid.DataRow();
			this.groupByRow2 = new Xceed.Grid.GroupByRow();
			this.columnManagerRow2 = new Xceed.Grid.ColumnManagerRow();
			this.grdAllFields = new Xceed.Grid.GridControl();
			this.dataRowTemplate1 = new Xceed.Grid.DataRow();
			this.groupByRow1 = new Xceed.Grid.GroupByRow();
			this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.grdSelectedFields)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdAllFields)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
			this.SuspendLayout();
			// 
			// lblGeselecteerdeVelden
			// 
			this.lblGeselecteerdeVelden.AutoSize = true;
			this.lblGeselecteerdeVelden.Location = new System.Drawing.Point(332, 13);
			this.lblGeselecteerdeVelden.Name = "lblGeselecteerdeVelden";
			this.lblGeselecteerdeVelden.Size = new System.Drawing.Size(82, 13);
			this.lblGeselecteerdeVelden.TabIndex = 22;
			this.lblGeselecteerdeVelden.Text = "Sorteervolgorde";
			// 
			// lblMogelijkeVelden
			// 
			this.lblMogelijkeVelden.AutoSize = true;
			this.lblMogelijkeVelden.Location = new System.Drawing.Point(16, 13);
			this.lblMogelijkeVelden.Name = "lblMogelijkeVelden";
			this.lblMogelijkeVelden.Size = new System.Drawing.Size(109, 13);
			this.lblMogelijkeVelden.TabIndex = 21;
			this.lblMogelijkeVelden.Text = "Sorteermogelijkheden";
			// 
			// butDown
			// 
			this.butDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.butDown.Font = new System.Drawing.Font("Arial Unicode MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.butDown.Location = new System.Drawing.Point(591, 112);
			this.butDown.Name = "butDown";
			this.butDown.Size = new System.Drawing.Size(30, 24);
			this.butDown.TabIndex = 19;
			this.butDown.Text = "V";
			this.butDown.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.toolTip1.SetToolTip(this.butDown, "Naar beneden verplaatsen");
			this.butDown.UseVisualStyleBackColor = true;
			this.butDown.Click += new System.EventHandler(this.butDown_Click);
			// 
			// butUp
			// 
			this.butUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.butUp.Font = new System.Drawing.Font("Arial Unicode MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.butUp.Location = new System.Drawing.Point(591, 83);
			this.butUp.Name = "butUp";
			this.butUp.Size = new System.Drawing.Size(30, 24);
			this.butUp.TabIndex = 18;
			this.butUp.Text = "Λ";
			this.butUp.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.toolTip1.SetToolTip(this.butUp, "Naar boven verplaatsen");
			this.butUp.UseVisualStyleBackColor = true;
			this.butUp.Click += new System.EventHandler(this.butUp_Click);
			// 
			// butDeselectAll
			// 
			this.butDeselectAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.butDeselectAll.Location = new System.Drawing.Point(286, 210);
			this.butDeselectAll.Name = "butDeselectAll";
			this.butDeselectAll.Size = new System.Drawing.Size(31, 23);
			this.butDeselectAll.TabIndex = 17;
			this.butDeselectAll.Text = "<<";
			this.toolTip1.SetToolTip(this.butDeselectAll, "Alles verwijderen");
			this.butDeselectAll.UseVisualStyleBackColor = true;
			this.butDeselectAll.Click += new System.EventHandler(this.butDeselectAll_Click);
			// 
			// butDeselectOne
			// 
			this.butDeselectOne.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.butDeselectOne.Location = new System.Drawing.Point(286, 183);
			this.butDeselectOne.Name = "butDeselectOne";
			this.butDeselectOne.Size = new System.Drawing.Size(31, 23);
			this.butDeselectOne.TabIndex = 16;
			this.butDeselectOne.Text = "<";
			this.toolTip1.SetToolTip(this.butDeselectOne, "Geselecteerde verwijderen");
			this.butDeselectOne.UseVisualStyleBackColor = true;
			this.butDeselectOne.Click += new System.EventHandler(this.butDeselectOne_Click);
			// 
			// butSelAll
			// 
			this.butSelAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.butSelAll.Location = new System.Drawing.Point(286, 112);
			this.butSelAll.Name = "butSelAll";
			this.butSelAll.Size = new System.Drawing.Size(31, 23);
			this.butSelAll.TabIndex = 15;
			this.butSelAll.Text = ">>";
			this.toolTip1.SetToolTip(this.butSelAll, "Alles toevoegen");
			this.butSelAll.UseVisualStyleBackColor = true;
			this.butSelAll.Click += new System.EventHandler(this.butSelAll_Click);
			// 
			// butSelOne
			// 
			this.butSelOne.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.butSelOne.Location = new System.Drawing.Point(286, 85);
			this.butSelOne.Name = "butSelOne";
			this.butSelOne.Size = new System.Drawing.Size(31, 23);
			this.butSelOne.TabIndex = 14;
			this.butSelOne.Text = ">";
			this.toolTip1.SetToolTip(this.butSelOne, "Geselecteerde toevoegen");
			this.butSelOne.UseVisualStyleBackColor = true;
			this.butSelOne.Click += new System.EventHandler(this.butSelOne_Click);
			// 
			// grdSelectedFields
			// 
			this.grdSelectedFields.AllowCellNavigation = false;
			this.grdSelectedFields.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.grdSelectedFields.DataRowTemplate = this.dataRowTemplate2;
			this.grdSelectedFields.FixedColumnSplitter.ReadOnly = false;
			this.grdSelectedFields.FixedColumnSplitter.Trimming = System.Drawing.StringTrimming.EllipsisWord;
			this.grdSelectedFields.FixedHeaderRows.Add(this.groupByRow2);
			this.grdSelectedFields.FixedHeaderRows.Add(this.columnManagerRow2);
			this.grdSelectedFields.Location = new System.Drawing.Point(335, 36);
			this.grdSelectedFields.Name = "grdSelectedFields";
			this.grdSelectedFields.ReadOnly = true;
			this.grdSelectedFields.Size = new System.Drawing.Size(241, 302);
			this.grdSelectedFields.TabIndex = 13;
			this.grdSelectedFields.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
			// 
			// dataRowTemplate2
			// 
			this.dataRowTemplate2.Height = 19;
			// 
			// groupByRow2
			// 
			this.groupByRow2.Visible = false;
			// 
			// grdAllFields
			// 
			this.grdAllFields.AllowCellNavigation = false;
			this.grdAllFields.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.grdAllFields.DataRowTemplate = this.dataRowTemplate1;
			this.grdAllFields.FixedColumnSplitter.ReadOnly = false;
			this.grdAllFields.FixedColumnSplitter.Trimming = System.Drawing.StringTrimming.EllipsisWord;
			this.grdAllFields.FixedHeaderRows.Add(this.groupByRow1);
			this.grdAllFields.FixedHeaderRows.Add(this.columnManagerRow1);
			this.grdAllFields.Location = new System.Drawing.Point(16, 36);
			this.grdAllFields.Name = "grdAllFields";
			this.grdAllFields.ReadOnly = true;
			this.grdAllFields.Size = new System.Drawing.Size(255, 303);
			this.grdAllFields.TabIndex = 12;
			this.grdAllFields.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
			// 
			// dataRowTemplate1
			// 
			this.dataRowTemplate1.Height = 19;
			// 
			// groupByRow1
			// 
			this.groupByRow1.Visible = false;
			// 
			// SortControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lblGeselecteerdeVelden);
			this.Controls.Add(this.lblMogelijkeVelden);
			this.Controls.Add(this.butDown);
			this.Controls.Add(this.butUp);
			this.Controls.Add(this.butDeselectAll);
			this.Controls.Add(this.butDeselectOne);
			this.Controls.Add(this.butSelAll);
			this.Controls.Add(this.butSelOne);
			this.Controls.Add(this.grdSelectedFields);
			this.Controls.Add(this.grdAllFields);
			this.Name = "SortControl";
			this.Size = new System.Drawing.Size(641, 354);
			this.Load += new System.EventHandler(this.SortControl_Load);
			((System.ComponentModel.ISupportInitialize)(this.grdSelectedFields)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdAllFields)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region Properties
		public LORROLIOWinStateSVC StateSVC {
			set {stateSVC = value; }
		}

		public LORROLIOResourceManager ResourceManager {
			get {
				if (DesignMode){}
				return rcManager; 
			}
			set {rcManager = value; }
		}

		/// <summary>
		/// Every visible label goes through this lookup, so it throws if rcManager has not been
		/// assigned yet.
		/// </summary>
		private string GetString(string sName){		return rcManager.GetString(sName);		}
		/// <summary>
		/// NC = No Change voor vertalingen
		/// </summary>
		/// <param name="sName"></param>
		/// <returns></returns>
		private string NC(string sName){			return sName;			}
	
		/// <summary>
		/// The getter fills in the default lazily: a field value of 0 is replaced by 1043, which is
		/// stored and returned.
		/// </summary>
		public int LanguageId{
			get {if (languageId <= 0){
			   		languageId = 1043; // Default Dutch
				 }
				 
				 return languageId; 
			}
			set {languageId = value; }
		}

		public string EntityType {
			get {	return entityType; 	}
			set {	entityType = value;	}
		}

		#endregion

		#region Methods
		/// <summary>
		/// Rebinds both grids from fresh data sets on every call. Because the rows are recreated
		/// each time, the cell event handlers are attached again below.
		/// </summary>
		public void UpdateSortGrids() { 
			BlPrintSequence oDao = new BlPrintSequence();
			// The language comes from the SecurityCache singleton, not from the LanguageId
			// property.
			int languageId; SecurityCache sc = SecurityCache.GetInstance(); 
			languageId = sc.LanguageId;
			DataSet ds;

			// De gegevens uit de tabel PrintSequence in een DataSet
			// ophalen
			ds = oDao.GetPrintSequenceSet(languageId, entityType);
		
			// De DataSet gebruiken om de dedicated field te vullen
			DataView dv = new DataView(ds.Tables[0]);   
			grdSelectedFields.DataSource = dv; 
		
			// Only the description and the sort icon stay visible in the right grid; the other
			// columns still carry the values that the handlers read.
			grdSelectedFields.Columns["FieldName"].Visible = false;
			grdSelectedFields.Columns["FieldName"].Title = GetString("VELD");
			grdSelectedFields.Columns["Sequence"].Visible = false;
			grdSelectedFields.Columns["FieldDescription"].Title = GetString("OMSCHRIJVING");
			grdSelectedFields.Columns["FieldDescription"].CanBeSorted=false;
			grdSelectedFields.Columns["PrintSequenceId"].Visible = false;
			grdSelectedFields.Columns["IsIncluded"].Visible = false;
			grdSelectedFields.Columns["SortDirection"].Title = GetString("SORTEERVOLGORDE");
			grdSelectedFields.Columns["SortDirection"].Visible = false; 
			grdSelectedFields.Columns["IsDeleted"].Visible = false; 
		

			// Define the icon to be shown after a column is added
			// to the OrderBy clause
			if (grdSelectedFields.Columns["SortIcon"] == null){
				Xceed.Grid.Column column1 = new Xceed.Grid.Column(NC("SortIcon"), typeof(System.Drawing.Bitmap));
				column1.Title = "";					
				column1.Width = 20;
				column1.MaxWidth = 20; column1.MinWidth = 20;
				column1.CanBeSorted = false;
				grdSelectedFields.Columns.Add(column1);
			}
			grdSelectedFields.Columns["SortIcon"].Title = GetString("SORTERING");

			CellRow headerRow;
			// Index 1 is columnManagerRow2, because groupByRow2 is added to FixedHeaderRows before
			// it.
			headerRow = (CellRow)grdSelectedFields.FixedHeaderRows[1];
			((VisualGridElement)headerRow.Cells["SortIcon"]).MouseEnter -= new EventHandler(this.SortIconHeader_MouseEnter);
			((VisualGridElement)headerRow.Cells["SortIcon"]).MouseLeave -= new EventHandler(this.SortIconCel_MouseLeave);
			((VisualGridElement)headerRow.Cells["SortIcon"]).MouseEnter += new EventHandler(this.SortIconHeader_MouseEnter);
			((VisualGridElement)headerRow.Cells["SortIcon"]).MouseLeave += new EventHandler(this.SortIconCel_MouseLeave);

			// A row whose SortDirection is "A" gets the SortUp bitmap; any other value is shown
			// with SortDown.
			foreach (DataRow dr in grdSelectedFields.DataRows){
				// Set the image of the sort icon
				if ((string)dr.Cells["SortDirection"].Value == NC("A")){
					dr.Cells["SortIcon"].Value = StoreManApp.BusinessLayer.BlStatus.StatusBitmap(NC("SortUp"));
				}else{
					dr.Cells["SortIcon"].Value = StoreManApp.BusinessLayer.BlStatus.StatusBitmap(NC("SortDown"));
				}

				VisualGridElement sortCell = (VisualGridElement)dr.Cells["SortIcon"];
				sortCell.MouseEnter += new EventHandler(this.SortIconCel_MouseEnter);
				sortCell.MouseLeave += new EventHandler(this.SortIconCel_MouseLeave);
				sortCell.Click += new EventHandler(this.SortIconCel_Click);
			}
 
			// Set the data source to AllFields 

			DataSet ds2;
			// The left grid is filled from a separate query that lists every field the entity type
			// can be sorted on.
			ds2 = oDao.GetSortableFieldNames(languageId, entityType); 
		
			// De DataSet gebruiken om de dedicated field te vullen
			DataView dv2 = new DataView(ds2.Tables[0]);   
			grdAllFields.DataSource = dv2; 
		
			grdAllFields.Columns["FieldName"].Visible = false; 
			grdAllFields.Columns["FieldName"].Width = 90; 
			grdAllFields.Columns["FieldName"].Title = GetString("INTERNECODE");
		
			grdAllFields.Columns["FieldDescription"].Title = GetString("OMSCHRIJVING");
			grdAllFields.Columns["FieldDescription"].Width = 125; 
		
			// If no row's FieldName matches the remembered name, the grid is left with no
			// selection at all.
			grdSelectedFields.SelectedRows.Clear();
				
			if (sSelectedRight == string.Empty){
				if (grdSelectedFields.DataRows.Count > 0){
					grdSelectedFields.SelectedRows.Add(grdSelectedFields.DataRows[0]);
				}
			}else{
				foreach (DataRow dr in this.grdSelectedFields.DataRows){
					if (dr.Cells["FieldName"].Value.ToString() == sSelectedRight){
						grdSelectedFields.SelectedRows.Add(dr);
						// SelectedRows was cleared above, so index 0 is the row that was just
						// added.
						grdSelectedFields.SelectedRows[0].BringIntoView();
					}
				}
			}
				
			grdAllFields.SelectedRows.Clear();
		
			if (sSelectedLeft == string.Empty){
				if (grdAllFields.DataRows.Count > 0){
					grdAllFields.SelectedRows.Add(grdAllFields.DataRows[0]);
				}
			}else{
				foreach (DataRow dr in this.grdAllFields.DataRows){
					if (dr.Cells["FieldName"].Value.ToString() == sSelectedLeft){
						grdAllFields.SelectedRows.Add(dr);
						grdAllFields.SelectedRows[0].BringIntoView();
					}
				}
			}
			
		}
		#endregion

		#region SortList 
		private void SortIconHeader_MouseEnter(object sender, EventArgs e){
			this.toolTip2.SetToolTip(grdSelectedFields, this.GetString("SORTERING"));
		}		
		
		/// <summary>
		/// The field is read from the clicked icon's own row. If the lookup fails, fieldName stays
		/// empty and nothing is flipped. On success, the row stays selected across the reload.
		/// </summary>
		private void SortIconCel_Click(object sender, EventArgs e){
			this.Cursor = Cursors.WaitCursor;
			string fieldName;
			Xceed.Grid.Cell cell = (Xceed.Grid.Cell) sender;
			fieldName = string.Empty;
			try{
				fieldName = cell.ParentRow.Cells["FieldName"].Value.ToString();
			}catch(Exception){
				fieldName = string.Empty;
			}
			if (fieldName != string.Empty){
				FlipSortSequence(fieldName);
				this.sSelectedRight = fieldName;
				this.UpdateSortGrids();
			}
			this.Cursor = Cursors.Default;
		}

		private void FlipSortSequence(string sFieldName) { 
			BlPrintSequence.FlipSortSequence(sFieldName, entityType);
		}
		
		#region icon feed back
		/// <summary>
		/// Chooses the tooltip text from that row's SortDirection, using the same "A" test that
		/// picks the icon.
		/// </summary>
		private void SortIconCel_MouseEnter(object sender, EventArgs e){
			DataCell c = (DataCell)sender;
			if (c == null){ return;	}
			Xceed.Grid.CellRow row = c.ParentRow;

			if ((string)row.Cells["SortDirection"].Value == NC("A")){
				this.toolTip2.SetToolTip(grdSelectedFields, this.GetString("OPLOPEND"));
			}else{
				this.toolTip2.SetToolTip(grdSelectedFields, this.GetString("AFLOPEND"));
			}
		}
		 
		/// <summary>
		/// Clears every tooltip on toolTip2; toolTip2 is only ever set on grdSelectedFields.
		/// </summary>
		private  void SortIconCel_MouseLeave(object sender, EventArgs e){
			toolTip2.RemoveAll();
		}
		#endregion
	
		/// <summary>
		/// Stores the selected field with its sequence plus one; for example, sequence 3 is written
		/// as 4. How the other rows are renumbered is left to BlPrintSequence.AddOrUpdate.
		/// </summary>
		private void butDown_Click(object sender, EventArgs e){
		 	if (grdSelectedFields.SelectedRows.Count > 0){
				this.Cursor = Cursors.WaitCursor;
				DataRow row = (DataRow) grdSelectedFields.SelectedRows[0];
				string fieldName = row.Cells["FieldName"].Value.ToString();

				sSelectedRight = fieldName;
				// The cast assumes the Sequence column holds a boxed int.
				int Sequence = (int) row.Cells["Sequence"].Value;
				string SortDirection = row.Cells["SortDirection"].Value.ToString();
				BlPrintSequence.AddOrUpdate(fieldName, Sequence + 1, SortDirection, entityType);
				this.UpdateSortGrids();
				this.Cursor = Cursors.Default;
			}else{
				MessageBox.Show(GetString("SELECTEEREENREGELINDETABELVANGESELECTEERDEVELDEN"), GetString("BERICHT"));
			}
		}

		/// <summary>
		/// Mirrors butDown_Click but writes the sequence minus one, so sequence 3 becomes 2.
		/// </summary>
		private void butUp_Click(object sender, EventArgs e){
			if (grdSelectedFields.SelectedRows.Count > 0){
				this.Cursor = Cursors.WaitCursor;
				DataRow row = (DataRow) grdSelectedFields.SelectedRows[0];
				string fieldName = row.Cells["FieldName"].Value.ToString();

				sSelectedRight = fieldName;
				int Sequence = (int) row.Cells["Sequence"].Value;
				string SortDirection = row.Cells["SortDirection"].Value.ToString();
				BlPrintSequence.AddOrUpdate(fieldName, Sequence - 1, SortDirection, entityType);
				this.UpdateSortGrids();
				this.Cursor = Cursors.Default;
			}else{
				MessageBox.Show(GetString("SELECTEEREENREGELINDETABELVANGESELECTEERDEVELDEN"), GetString("BERICHT"));
			}
		}
		#endregion

		#region SelectionControl
		/// <summary>
		/// Removes each chosen field one by one, then reloads. The selection fields are not reset,
		/// so a remembered right-hand name no longer matches any row and leaves the right grid
		/// unselected.
		/// </summary>
		private void butDeselectAll_Click(object sender, EventArgs e){
			this.Cursor = Cursors.WaitCursor;
			string fieldName;
			foreach (DataRow row in grdSelectedFields.DataRows){
				fieldName = row.Cells["FieldName"].Value.ToString();
				BlPrintSequence.Remove(fieldName, entityType);
			}
			this.UpdateSortGrids();
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Each removed field becomes the left-hand selection, so it is highlighted where it
		/// reappears. The next row on the right takes over the right-hand selection. For example,
		/// removing B from A, B, C selects C on the right and B on the left. When several rows are
		/// selected, the last one processed decides.
		/// </summary>
		private void butDeselectOne_Click(object sender, EventArgs e){
			this.Cursor = Cursors.WaitCursor;
			int index; string fieldName;
			foreach (DataRow row in grdSelectedFields.SelectedRows){
				fieldName = row.Cells["FieldName"].Value.ToString();
				BlPrintSequence.Remove(fieldName, entityType);
				index = row.Index;
				if ((index + 1) < grdSelectedFields.DataRows.Count){
					sSelectedRight = grdSelectedFields.DataRows[index + 1].Cells["FieldName"].Value.ToString();
					sSelectedLeft = fieldName;
				}else{
					// The last row was removed, so the right grid falls back to selecting its
					// first row.
					sSelectedRight = string.Empty;
					sSelectedLeft = fieldName;
				}
			}
			this.UpdateSortGrids();
			this.Cursor = Cursors.Default;
		}


		/// <summary>
		/// Adds each selected left row with sequence 9999 and direction "A" (ascending). Where 9999
		/// ends up in the order is decided by BlPrintSequence.
		/// </summary>
		private void butSelOne_Click(object sender, EventArgs e){
			this.Cursor = Cursors.WaitCursor;
			int index; string fieldName;
			
			// Bulk write voor de DB
			foreach (DataRow row in grdAllFields.SelectedRows){
				fieldName = row.Cells["FieldName"].Value.ToString();
				BlPrintSequence.AddOrUpdate(fieldName, 9999, NC("A"), entityType);
				index = row.Index;
				// The row below the added field is selected next on the left, and the added field
				// is highlighted on the right. If the added field was the last row, the left grid
				// falls back to its first row.
				if ((index + 1) < grdAllFields.DataRows.Count){
					sSelectedLeft = grdAllFields.DataRows[index + 1].Cells["FieldName"].Value.ToString();
					sSelectedRight = fieldName;
				}else{
					sSelectedLeft = string.Empty;
					sSelectedRight = fieldName;
				}
			}
			this.UpdateSortGrids();
			this.Cursor = Cursors.Default;

		}

		/// <summary>
		/// After the loop, fieldName holds the last field added, which is then selected on the
		/// right. If the left grid was empty, it stays empty, and the right grid selects its first
		/// row.
		/// </summary>
		private void butSelAll_Click(object sender, EventArgs e){
			string fieldName = string.Empty;
			this.Cursor = Cursors.WaitCursor;
			foreach(DataRow row in grdAllFields.DataRows){
				fieldName = row.Cells["FieldName"].Value.ToString();
				BlPrintSequence.AddOrUpdate(fieldName, 9999, NC("A"), entityType);
			}
			sSelectedLeft = string.Empty;
			sSelectedRight = fieldName;
			this.UpdateSortGrids();

			this.Cursor = Cursors.Default;
		}
		#endregion

		#region User Validation/Formatting
		/// <summary>
		/// Skipped in the designer, where no resource manager is assigned and GetString would fail.
		/// </summary>
		private void SortControl_Load(object sender, EventArgs e){
			if (!this.DesignMode){
				SetFormTeksten();
			}
		}

		/// <summary>
		/// Replaces the fixed Dutch designer texts and tooltips with the translated strings.
		/// </summary>
		private void SetFormTeksten() {
			// Main labels
			lblGeselecteerdeVelden.Text		= GetString("SORTEERVOLGORDE");
			lblMogelijkeVelden.Text			= GetString("SORTEERMOGELIJKHEDEN");

			// ToolTips
			this.toolTip1.SetToolTip(butDown, GetString("NAARBENEDENVERPLAATSEN"));
			this.toolTip1.SetToolTip(butUp, GetString("NAARBOVENVERPLAATSEN"));
			this.toolTip1.SetToolTip(butDeselectAll, GetString("ALLESVERWIJDEREN"));
			this.toolTip1.SetToolTip(butDeselectOne, GetString("GESELECTEERDEVERWIJDEREN"));
			this.toolTip1.SetToolTip(butSelAll, GetString("ALLESTOEVOEGEN"));
			this.toolTip1.SetToolTip(butSelOne, GetString("GESELECTEERDETOEVOEGEN"));
		}
		#endregion
	}
}
