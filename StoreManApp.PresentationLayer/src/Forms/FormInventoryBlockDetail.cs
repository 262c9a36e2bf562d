/*
 * Shows the articles of one inventory block in a read-only grid; the caller sets the block id
 * through BlockId before the form loads. On Load the block is fetched to put its number in the
 * title. The selection rows for that block then come back as a DataSet and are bound to the grid
 * through a DataView. Columns are hidden or given translated titles, the characteristic cells get
 * tooltip handlers, and MaakFooter adds the total counted amount. With no rows a message is shown
 * instead of the footer, and with no DataSet the grid is hidden.
 */
using System;
using StoreManApp.BusinessLayer;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;
using LORROLIO.Support.BusinessLayer;

namespace StoreManApp.PresentationLayer.Forms
{
	/// <summary>
	/// Summary description for FormInventoryBlockDetail.
	/// </summary>
	public class FormInventoryBlockDetail : StoreManFormDialogBase
	{
		private Xceed.Grid.GridControl grdSkuList;
		private Xceed.Grid.GroupByRow groupByRow1;
		private Xceed.Grid.DataRow dataRowTemplate1;
		private System.ComponentModel.IContainer components;

		public FormInventoryBlockDetail()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Stays -1 until the caller sets BlockId; Load uses whatever value is there.
			blockId = -1;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null ) 
			{
				components.Dispose();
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormInventoryBlockDetail));
            this.grdSkuList = new Xceed.Grid.GridControl();
            this.dataRowTemplate1 = new Xceed.Grid.DataRow();
            this.groupByRow1 = new Xceed.Grid.GroupByRow();
            this.columnManagerRowArt = new Xceed.Grid.ColumnManagerRow();
            this.butClose = new System.Windows.Forms.Button();
            this.lblMelding = new System.Windows.Forms.Label();
            this.ttKenmerk = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.grdSkuList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRowArt)).BeginInit();
            this.SuspendLayout();
            // 
            // grdSkuList
            // 
            this.grdSkuList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grdSkuList.DataRowTemplate = this.dataRowTemplate1;
            this.grdSkuList.FixedHeaderRows.Add(this.groupByRow1);
            this.grdSkuList.FixedHeaderRows.Add(this.columnManagerRowArt);
            this.grdSkuList.Location = new System.Drawing.Point(0, 0);
            this.grdSkuList.Name = "grdSkuList";
            this.grdSkuList.SelectionMode = System.Windows.Forms.SelectionMode.One;
            this.grdSkuList.Size = new System.Drawing.Size(656, 336);
            this.grdSkuList.TabIndex = 0;
            this.grdSkuList.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            // 
            // dataRowTemplate1
            // 
            this.dataRowTemplate1.AllowCellNavigation = false;
            // 
            // groupByRow1
            // 
            this.groupByRow1.Visible = false;
            // 
            // butClose
            // 
            this.butClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butClose.Location = new System.Drawing.Point(576, 344);
            this.butClose.Name = "butClose";
            this.butClose.Size = new System.Drawing.Size(75, 23);
            this.butClose.TabIndex = 1;
            this.butClose.Text = "&Sluiten";
            this.butClose.Click += new System.EventHandler(this.butClose_Click);
            // 
            // lblMelding
            // 
            this.lblMelding.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblMelding.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMelding.Location = new System.Drawing.Point(16, 344);
            this.lblMelding.Name = "lblMelding";
            this.lblMelding.Size = new System.Drawing.Size(512, 24);
            this.lblMelding.TabIndex = 2;
            // 
            // FormInventoryBlockDetail
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(656, 374);
            this.Controls.Add(this.lblMelding);
            this.Controls.Add(this.butClose);
            this.Controls.Add(this.grdSkuList);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormInventoryBlockDetail";
            this.Text = "Details van blok {0}";
            this.Load += new System.EventHandler(this.FormInventoryBlockDetail_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdSkuList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRowArt)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        private void FormInventoryBlockDetail_Load(object sender, System.EventArgs e)
        {
            // set local objects
            theCache = SecurityCache.GetInstance();

            // initialize form
            DataSet dsSelectionData = null;
            // InventoryId -1 goes with the block id; when LoadById returns false, the title keeps
            // its designer text.
            var blBlock = new BlInventoryBlock();
            blBlock.InventoryBlockId = BlockId;
            blBlock.InventoryId = -1;
            if ( blBlock.LoadById() )
                Text = string.Format(GetString("GEPARKEERDBLOK{0}"), blBlock.InventoryBlockNr);
            
            butClose.Text = GetString("&SLUITEN");
            // The wait cursor covers the data fetch and grid setup and is set back to default at
            // the end of this method.
            Cursor = Cursors.WaitCursor;

            // show sku info
            dsSelectionData = BlInventorySelectionSku.GetInventorySkuSelection(-1, -1, BlockId, theCache.LanguageId);
            // The two -1 arguments go with BlockId and the cached language. A null result hides
            // the grid instead of binding it.
            if ( dsSelectionData != null )
            {
                // Every column name indexed below must exist in the InvSkuSelList table, since the
                // grid columns come from it.
                var dataview = new DataView(dsSelectionData.Tables["InvSkuSelList"]);
                grdSkuList.DataSource = dataview;

                grdSkuList.Columns["InventoryId"].Visible = false;
                grdSkuList.Columns["InventorySelectionId"].Visible = false;
                grdSkuList.Columns["InventoryBlockId"].Visible = false;
                grdSkuList.Columns["InventoryBlockNr"].Visible = false;
                grdSkuList.Columns["Kenmerken"].Visible = false;

                grdSkuList.Columns["InventorySelectionNr"].Title = GetString("Selectie");
                grdSkuList.Columns["BrandName"].Title = GetString("Brand");
                grdSkuList.Columns["ModelName"].Title = GetString("Model");
                grdSkuList.Columns["MdseNumber"].Title = GetString("Artikelgroep");
                grdSkuList.Columns["SkuDesc"].Title = GetString("Omschrijving");
                grdSkuList.Columns["KenmerkWaarden"].Title = GetString("Kenmerken");
                grdSkuList.Columns["InStockAmt"].Title = GetString("AdmVoorraadR1") + "\n" + GetString("AdmVoorraadR2");
                grdSkuList.Columns["AmtCounted"].Title = GetString("AantalgeteldR1") + "\n" + GetString("AantalgeteldR2");
                grdSkuList.Columns["AmtCounted"].Width = 45;
                grdSkuList.Columns["DateCounted"].Title = GetString("Opnamedatum");
                grdSkuList.Columns["BlockString"].Title = GetString("BlockString");                
 
                // InventorySelectionNr, BlockString and InStockAmt are made visible here but are
                // hidden again after the characteristic titles are set, so they end up hidden.
                grdSkuList.Columns["InventorySelectionNr"].Visible = true;
                grdSkuList.Columns["BlockString"].Visible = true;
                grdSkuList.Columns["InStockAmt"].Visible = true;
                grdSkuList.Columns["SkuId"].Visible = false;
                grdSkuList.Columns["SkuSerialId"].Visible = false;
                grdSkuList.Columns["MdseId"].Visible = false;
                grdSkuList.Columns["MdseNumber"].Visible = false;
                grdSkuList.Columns["UnknownSkuId"].Visible = false;
                grdSkuList.Columns["KenmerkDesc1"].Visible = false;
                grdSkuList.Columns["KenmerkDesc2"].Visible = false;

                grdSkuList.Columns["SkuNumber"].Title = GetString("Artikelnummer");
                // These are fallback titles for the two main characteristic columns. When there
                // are rows, the first row's KenmerkDesc1 and KenmerkDesc2 replace them, so all
                // rows appear under the first row's characteristic names.
                grdSkuList.Columns["KenmerkMain1"].Title = NC("CHAR1");
                grdSkuList.Columns["KenmerkMain2"].Title = NC("CHAR2");
                if (grdSkuList.DataRows.Count > 0)
                {
                    grdSkuList.Columns["KenmerkMain1"].Title = grdSkuList.DataRows[0].Cells["KenmerkDesc1"].Value.ToString();
                    grdSkuList.Columns["KenmerkMain2"].Title = grdSkuList.DataRows[0].Cells["KenmerkDesc2"].Value.ToString();
                }
                // If a title still equals NC("CHAR1"), because there were no rows or the first
                // row's description matched it, it is replaced with GetString("CHAR1"). CHAR2 is
                // handled the same way.
                if (grdSkuList.Columns["KenmerkMain1"].Title.Equals(NC("CHAR1")))
                    grdSkuList.Columns["KenmerkMain1"].Title = GetString("CHAR1");
                if (grdSkuList.Columns["KenmerkMain2"].Title.Equals(NC("CHAR2")))
                    grdSkuList.Columns["KenmerkMain2"].Title = GetString("CHAR2");
                grdSkuList.Columns["KenmerkWaarden"].Width = 50;
                grdSkuList.Columns["KenmerkWaarden"].Title = GetString("Kenmerken");
                

                grdSkuList.Columns["InventorySelectionNr"].Visible = false;
                grdSkuList.Columns["BlockString"].Visible = false;
                grdSkuList.Columns["InStockAmt"].Visible = false;
                // when the total nr of rows is 0, show an extra message
                if (grdSkuList.DataRows.Count == 0)
                    lblMelding.Text = GetString("NoSkuInBlock");
                else
                {
                    // Handlers are attached only to each row's KenmerkWaarden cell, so the tooltip
                    // appears over that column; its text comes from the hidden Kenmerken column.
                    foreach (Xceed.Grid.DataRow tableRow in grdSkuList.DataRows)
                    {
                        tableRow.Cells["KenmerkWaarden"].MouseEnter += new EventHandler(Kenmerkcel_MouseEnter);
                        tableRow.Cells["KenmerkWaarden"].MouseLeave += new EventHandler(Kenmerkcel_MouseLeave);
                    }
                    // The footer is built only when there are rows; with none, lblMelding shows
                    // the message instead.
                    MaakFooter();
                }
            }
            else
            {
                grdSkuList.DataSource = null;
                grdSkuList.Visible = false;
            }

            // set grid readonly (too many switches when set this in designer...)
            grdSkuList.ReadOnly = true;

            // Makes the column header row taller; it holds titles made of two strings joined by a
            // newline.
            columnManagerRowArt.Height = 30;

            Cursor = Cursors.Default;
        }

		/// <summary>
		/// Closes with OK; the form returns nothing else.
		/// </summary>
		private void butClose_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

        /// <summary>
        /// Creates and adds the two footer rows only while LegeRegel is null, so a repeated call
        /// reuses them instead of adding more. The total is the sum of AmtCounted over all data
        /// rows, e.g. counts 3, 0 and 5 give 8. It is placed under AmtCounted, with the TOTAAL
        /// label in the KenmerkWaarden column.
        /// </summary>
        private void MaakFooter()
        {
            //Links onderaan tonen hoeveelheden
            int nAantalBijgewerkt = 0;
            if (LegeRegel == null)
            {
                // LegeRegel stays empty as a spacer above TotaalRegel; neither row can be current
                // or selected, so navigation stays within the data rows.
                LegeRegel = new TextRow();
                TotaalRegel = new ValueRow();
                LegeRegel.BackColor = Color.White;
                TotaalRegel.BackColor = Color.White;
                LegeRegel.CanBeCurrent = false;
                LegeRegel.CanBeSelected = false;
                TotaalRegel.CanBeCurrent = false;
                TotaalRegel.CanBeSelected = false;
                
                grdSkuList.FooterRows.Add(LegeRegel);
                grdSkuList.FooterRows.Add(TotaalRegel);

            }
            TotaalRegel.Cells[NC("KenmerkWaarden")].Value = GetString("TOTAAL");
            if (grdSkuList.DataRows.Count > 0)
            {
                foreach (Xceed.Grid.DataRow tableRow in grdSkuList.DataRows)
                {
                    // AmtCounted is unboxed as int, so each cell value there must be an int.
                    nAantalBijgewerkt = nAantalBijgewerkt + (int)(tableRow.Cells["AmtCounted"].Value);
                }
            }
            TotaalRegel.Cells[NC("AmtCounted")].Value = nAantalBijgewerkt;

        }

        /// <summary>
        /// Finds the cell under the cursor from the mouse position rather than from the sender. Its
        /// row's Kenmerken value becomes the tooltip for the whole grid control.
        /// </summary>
        private void Kenmerkcel_MouseEnter(object sender, EventArgs e)
        {
           
            Point mouseCoord = grdSkuList.PointToClient((Control.MousePosition));
            VisualGridElement ge = grdSkuList.GetVisualGridElementAtPoint(mouseCoord);
            DataCell dc = (DataCell)ge;
            CellRow drTemp = dc.ParentRow;
            string tooltip = Convert.ToString(drTemp.Cells["Kenmerken"].Value);
            ttKenmerk.SetToolTip(grdSkuList, tooltip);
            
        }
        /// <summary>
        /// Removes the tooltip set on entering, so it does not stay over other cells.
        /// </summary>
        private void Kenmerkcel_MouseLeave(object sender, EventArgs e)
        {
            ttKenmerk.RemoveAll();
        }

	


		private Xceed.Grid.ColumnManagerRow columnManagerRowArt;
		private SecurityCache theCache;
		private Button butClose;
		/// <summary>
		/// Set by the caller before the form is shown; read in Load for the block fetch and the SKU
		/// selection.
		/// </summary>
		private int blockId;
		public int BlockId
		{
			get
			{
				return blockId;
			}
			set
			{
				blockId = value;
			}
		}
		private Label lblMelding;
		/// <summary>
		/// Footer rows that MaakFooter creates on its first call; both are null until then.
		/// </summary>
		private Xceed.Grid.TextRow LegeRegel;
		private Xceed.Grid.ValueRow TotaalRegel;
		private System.Windows.Forms.ToolTip ttKenmerk;

	}


}
