/*
 * Fills a read-only Xceed grid with the item lines of one shipment order, looked up by internal
 * order number, and adds a totals footer. The caller sets StateSVC, ACARM, InternalNr and
 * StatusGroupCode, then calls VulGrdArtikellijst. That method binds the data and hides the raw
 * integer quantity columns in favour of two text columns. It then runs SetCellProperties, which
 * rewrites cell values in place (a null ordered amount becomes -1, a negative or null difference
 * becomes 0), and then MaakFooter, which totals those rewritten values. Lines that carry a stock
 * amount get a "(*)" marker and a tooltip on their remaining-to-send cell.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Grid.Editors;
using StoreManApp.BusinessLayer;
using StoreManApp.PresentationLayer;
using System.Data;
using LORROLIO.Support.Tools;
namespace StoreManApp
{
	public class GrdShipmentOrderRows : System.Windows.Forms.UserControl
	{
#region variabelen
        /// <summary>
        /// Empty until InternalNr is set; while empty, VulGrdArtikellijst skips cell formatting and
        /// the footer.
        /// </summary>
        private string internalOrderNr;
        /// <summary>
        /// Remaining-to-send texts are shown only when this equals "OpenShipmentOrder"; any other
        /// value, including null, blanks them in rows and footer.
        /// </summary>
        private string statusGroupCode;
        /// <summary>
        /// Both footer rows are created once by MaakFooter and re-added after every
        /// FooterRows.Clear, so repeated fills reuse the same row objects.
        /// </summary>
        private Xceed.Grid.TextRow LegeRegel;
        private Xceed.Grid.ValueRow TotaalRegel;
		#region Private properties
		private Xceed.Grid.GridControl grdO;
		private Xceed.Grid.ColumnManagerRow columnManagerRow1;
		#endregion
		#region Private fields
		private Xceed.Grid.DataRow dataRowTemplate1;
		private System.ComponentModel.IContainer components;
        /// <summary>
        /// Ensures the grid is registered with the state service and its saved layout restored only
        /// on the first fill.
        /// </summary>
        bool ManagedGridAdded;
        private LORROLIOWinStateSVC stateSVC;
        private ToolTip ttAlle;
        private LORROLIOResourceManager rcManager;
        #endregion
        #endregion variabelen
        #region public properties

        /// <summary>
        /// Must be set before the first VulGrdArtikellijst call, which dereferences stateSVC
        /// unconditionally.
        /// </summary>
        public LORROLIOWinStateSVC StateSVC
        {
            set
            {
                stateSVC = value;
            }
        }
        /// <summary>
        /// Every title and text in the grid is looked up through this resource manager via
        /// GetString, so it must be set before filling.
        /// </summary>
        public LORROLIOResourceManager ACARM
        {
            get
            {
                return this.rcManager;
            }
            set { this.rcManager = value; }
        }
        public string GetString(string sName)
        {
            return this.rcManager.GetString(sName);
        }
        /// <summary>
        /// Returns its argument unchanged, so NC("X") is the same as the literal "X".
        /// </summary>
        public string NC(string sName)
        {
            return sName;
        }
        #endregion 
        /// <summary>
        /// The order number starts empty, so a fill before InternalNr is set binds the columns but
        /// adds no formatting or footer.
        /// </summary>
        public GrdShipmentOrderRows()
		{
			InitializeComponent();
			this.internalOrderNr = "";
            ManagedGridAdded = false;
        }
		public string InternalNr
		{
			set { this.internalOrderNr = value;  }
		}
        public string StatusGroupCode
        {
            set { this.statusGroupCode = value; }
        }
		#region private Methods
		#region Protected Methods

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) 
			{
				components.Dispose();
			}
	
			base.Dispose (disposing);
		}
		#endregion
		#region InitializeComponent 

		/// <summary>
		/// The grid fills the control, is read-only and allows no selection; the header row height
		/// of 30 leaves room for the two-line titles.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.grdO = new Xceed.Grid.GridControl();
            this.dataRowTemplate1 = new Xceed.Grid.DataRow();
            this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
            this.ttAlle = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.grdO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
            this.SuspendLayout();
            // 
            // grdO
            // 
            this.grdO.DataRowTemplate = this.dataRowTemplate1;
            this.grdO.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdO.FixedHeaderRows.Add(this.columnManagerRow1);
            this.grdO.Location = new System.Drawing.Point(0, 0);
            this.grdO.Name = "grdO";
            this.grdO.ReadOnly = true;
            this.grdO.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.grdO.Size = new System.Drawing.Size(616, 264);
            this.grdO.TabIndex = 0;
            this.columnManagerRow1.Height = 30;
            // 
            // GrdShipmentOrderRows
            // 
            this.Controls.Add(this.grdO);
            this.Name = "GrdShipmentOrderRows";
            this.Size = new System.Drawing.Size(616, 264);
            ((System.ComponentModel.ISupportInitialize)(this.grdO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
            this.ResumeLayout(false);
        }
		#endregion
		#region Helper Methodes
        /// <summary>
        /// Vullen van artikellijst
        /// </summary>
        public void VulGrdArtikellijst()
		{
			DataSet dsOrderRegels= new DataSet();
			dsOrderRegels= BlShipmentOrder.GetShipmentOrderRowsByInternalOrder(internalOrderNr);
            // Added before binding so the grid creates columns for them; they hold the formatted
            // text built in SetCellProperties, while the integer columns they replace are hidden.
            dsOrderRegels.Tables[0].Columns.Add(NC("AmtOrdered2"), typeof(string));
            dsOrderRegels.Tables[0].Columns.Add(NC("AmtDifference2"), typeof(string));
			DataView dv= new DataView( dsOrderRegels.Tables["ShipmentOrderRows"] );
			this.grdO.DataSource = dv;
			this.grdO.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
			columnManagerRow1.Height= 30;
			this.grdO.Columns["BrandId"].Visible = false;
			this.grdO.Columns["AmtOrdered"].Visible = false;
            // The '\n' splits the title over two lines, which the 30-pixel header height
            // accommodates.
            this.grdO.Columns["AmtOrdered2"].Title =GetString("TOTAAL")+ '\n'
                                                   +GetString("TEVERZENDEN");
            this.grdO.Columns["AmtOrdered2"].HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
            this.grdO.Columns["AmtShipped"].Title = GetString("VERZONDEN");
			this.grdO.Columns["AmtDifference"].Visible = false;
            this.grdO.Columns["AmtDifference2"].Title = GetString("NOGTE")+'\n'
                                                       + GetString("VERZENDEN");
            this.grdO.Columns["AmtDifference2"].HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
            this.grdO.Columns["BrandName"].Title=GetString("MERK");
			this.grdO.Columns["MdseNumber"].Title=GetString("ArtikelGroepR1")+'\n'
                                                 +GetString("ArtikelGroepR2");
			this.grdO.Columns["ModelId"].Visible = false;
			this.grdO.Columns["ModelName"].Title=GetString("MODEL");
			this.grdO.Columns["ItemId"].Visible = false;
			this.grdO.Columns["InStockAmt"].Visible = false;
			// Cleared here because MaakFooter adds the same two footer rows again on every fill.
			this.grdO.FooterRows.Clear();
			// Formatting and totals need real order lines, so they run only when an order number
			// is known.
			if(this.internalOrderNr!="")
			{
                SetCellProperties();
				this.MaakFooter();
				this.grdO.SelectedRows.Clear();
			}
            // Default positions and widths are applied first, then the saved state is restored
            // over them, so a stored user layout wins; later fills leave the current layout alone.
            if (!ManagedGridAdded)
            {
                stateSVC.AddManagedGrid(grdO);
                this.ResetKolommen();
                stateSVC.RestoreGridState(grdO);
                ManagedGridAdded = true;
            }

        }
        /// <summary>
        /// Puts the visible columns in order 0 to 5 with fixed widths; the hidden integer columns
        /// get indexes 6 and 7 after them.
        /// </summary>
        public void ResetKolommen()
        {
            int i = 0;
            this.grdO.Columns["BrandName"].VisibleIndex = i;
            this.grdO.Columns["BrandName"].Width = 80;
            i = i + 1;
            this.grdO.Columns["MdseNumber"].VisibleIndex = i;
            this.grdO.Columns["MdseNumber"].Width = 80;
            i = i + 1;
            this.grdO.Columns["ModelName"].VisibleIndex = i;
            this.grdO.Columns["ModelName"].Width = 100;
            i = i + 1;
            this.grdO.Columns["AmtOrdered2"].VisibleIndex = i;
            this.grdO.Columns["AmtOrdered2"].Width = 80;
            i = i + 1;
            this.grdO.Columns["AmtDifference2"].VisibleIndex = i;
            this.grdO.Columns["AmtDifference2"].Width = 80;
            i = i + 1;
            this.grdO.Columns["AmtShipped"].VisibleIndex = i;
            this.grdO.Columns["AmtShipped"].Width = 80;
            i = i + 1;
            this.grdO.Columns["AmtOrdered"].VisibleIndex = i;
            this.grdO.Columns["AmtOrdered"].Width = 80;
            i = i + 1;
            this.grdO.Columns["AmtDifference"].VisibleIndex = i;
            this.grdO.Columns["AmtDifference"].Width = 80;

        }
        /// <summary>
        /// Normalises each row's raw values, then builds the two display strings. Example:
        /// AmtOrdered 5, InStockAmt 12, AmtDifference 3 gives "5, " + ALLE text + "(12)" and "3
        /// (*)". With AmtOrdered null (so -1) and InStockAmt 12, it gives the ALLE text + "(12)"
        /// and "(*)". With AmtOrdered null and InStockAmt null, both texts stay empty.
        /// </summary>
        private void SetCellProperties()
        {
            if (this.grdO.DataRows.Count > 0)
            {
                int iTeVerzenden;
                int iAantalInDepot;
                int iNogTeVerzenden;
                string sTeVerzenden;
                string sNogTeVerzenden;
                foreach (Xceed.Grid.DataRow dr in grdO.DataRows)
                {
                    // A null or -1 ModelId marks an unknown model; the name is replaced and the
                    // cell tinted so it stands out.
                    if (dr.Cells["ModelId"].Value == System.DBNull.Value
                        || (int)dr.Cells["ModelId"].Value == -1)
                    {
                        dr.Cells["ModelName"].Value = GetString("ONBEKEND");
                        dr.Cells["ModelName"].BackColor = System.Drawing.Color.MistyRose;
                    }
                    // -1 is the marker for "no quantity given"; the branches below and MaakFooter
                    // both test for it.
                    if (dr.Cells["AmtOrdered"].Value == System.DBNull.Value)
                    {
                        dr.Cells["AmtOrdered"].Value = -1;
                    }
                    // Null or negative differences are shown as 0, and this rewritten value is
                    // what MaakFooter adds up.
                    if (dr.Cells["AmtDifference"].Value == System.DBNull.Value
                        || (int)dr.Cells["AmtDifference"].Value < 0)
                    {
                        dr.Cells["AmtDifference"].Value = 0;
                    }

                    iTeVerzenden = (int)dr.Cells["AmtOrdered"].Value;
                    iAantalInDepot = 0;
                    if (dr.Cells["InStockAmt"].Value != System.DBNull.Value)
                    {
                        iAantalInDepot = (int)dr.Cells["InStockAmt"].Value;
                    }
                    iNogTeVerzenden = (int)dr.Cells["AmtDifference"].Value;
                    sTeVerzenden = "";
                    sNogTeVerzenden = "";
                    // A stock amount means the line ships stock, so the remaining text gets the
                    // "(*)" marker and the hover handlers that explain it.
                    if (iTeVerzenden >= 0
                        && dr.Cells["InStockAmt"].Value != System.DBNull.Value)
                    {
                        sTeVerzenden = iTeVerzenden.ToString() + ", "
                                       + GetString("ALLE") + "(" + iAantalInDepot.ToString() + ")";
                        sNogTeVerzenden = iNogTeVerzenden.ToString() + " (*)";
                        //Afhandeling MouseEnter evt
                        dr.Cells["AmtDifference2"].MouseEnter += new System.EventHandler(this.AmtDiffCell_MouseEnter);
                        dr.Cells["AmtDifference2"].MouseLeave += new System.EventHandler(this.Cell_MouseLeave);
                    }
                    else if (iTeVerzenden >= 0)
                    {
                        sTeVerzenden = iTeVerzenden.ToString();
                        sNogTeVerzenden = iNogTeVerzenden.ToString();
                    }
                    else if (dr.Cells["InStockAmt"].Value != System.DBNull.Value)
                    {
                        sTeVerzenden = GetString("ALLE") + "(" + iAantalInDepot.ToString() + ")";
                        sNogTeVerzenden = "(*)";
                        dr.Cells["AmtDifference2"].MouseEnter += new System.EventHandler(this.AmtDiffCell_MouseEnter);
                        dr.Cells["AmtDifference2"].MouseLeave += new System.EventHandler(this.Cell_MouseLeave);
                    }
                    // Checked last so it overrides whatever remaining text any branch produced.
                    if (statusGroupCode != NC("OpenShipmentOrder"))
                    {
                        sNogTeVerzenden = "";
                    }
                    dr.Cells["AmtOrdered2"].Value = sTeVerzenden;
                    dr.Cells["AmtDifference2"].Value = sNogTeVerzenden;
                }
            }
        }
        /// <summary>
        /// Builds a blank separator row and a totals row. The totals are summed from the values
        /// SetCellProperties has already normalised, so it must run after that method.
        /// </summary>
        private void MaakFooter()
        {
            int iTotAmtOrdered = 0;
            int iTotInStockAmt = 0;
            int iTotAmtShipped = 0;
            int iTotAmtDiff = 0;
            if(this.LegeRegel == null)
            {
                this.LegeRegel = new Xceed.Grid.TextRow();
                this.TotaalRegel = new Xceed.Grid.ValueRow();
 
            }
            this.LegeRegel.BackColor = System.Drawing.Color.White;
            this.TotaalRegel.BackColor = System.Drawing.Color.White;
            this.LegeRegel.CanBeCurrent = false;
            this.LegeRegel.CanBeSelected = false;
            this.TotaalRegel.CanBeCurrent = false;
            this.TotaalRegel.CanBeSelected = false;
            this.grdO.FooterRows.Add(LegeRegel);
            this.grdO.FooterRows.Add(TotaalRegel);
            //Totaal zetten
            this.TotaalRegel.Cells[NC("ModelName")].Value = GetString("TOTAAL");
            this.TotaalRegel.Cells[NC("AmtOrdered2")].BackColor = System.Drawing.Color.LightGray;
            this.TotaalRegel.Cells[NC("AmtShipped")].BackColor = System.Drawing.Color.LightGray;
            this.TotaalRegel.Cells[NC("AmtDifference2")].BackColor = System.Drawing.Color.LightGray;
            // Reset to zero first so a fill with no data rows still shows zero totals.
            this.TotaalRegel.Cells["AmtOrdered"].Value = 0;
            this.TotaalRegel.Cells["InStockAmt"].Value = 0;
            this.TotaalRegel.Cells["AmtShipped"].Value = 0;
            this.TotaalRegel.Cells["AmtDifference"].Value = 0;
            bool bHasAmtOrdered = false;
            bool bHasInStockAmt = false;
            if (this.grdO.DataRows.Count > 0)
            {
                foreach (Xceed.Grid.DataRow dr in this.grdO.DataRows)
                {
                    // The -1 marker is skipped so lines without a quantity do not lower the total;
                    // the flag records that at least one line has a real quantity.
                    if (dr.Cells["AmtOrdered"].Value != System.DBNull.Value
                        && (int)dr.Cells["AmtOrdered"].Value != -1)
                    {
                        iTotAmtOrdered += (int)dr.Cells["AmtOrdered"].Value;
                        bHasAmtOrdered = true;
                    }
                    // The flag records that at least one line carries a stock amount, which
                    // selects the ALLE form of the footer text.
                    if (dr.Cells["InStockAmt"].Value != System.DBNull.Value)
                    {
                        iTotInStockAmt += (int)dr.Cells["InStockAmt"].Value;
                        bHasInStockAmt = true;
                    }
                    if (dr.Cells["AmtShipped"].Value != System.DBNull.Value)
                    {
                        iTotAmtShipped += (int)dr.Cells["AmtShipped"].Value;
                    }
                    if (dr.Cells["AmtDifference"].Value != System.DBNull.Value)
                    {
                        iTotAmtDiff += (int)dr.Cells["AmtDifference"].Value;
                    }
                }
            }
            //Formaat totale regel 
            this.TotaalRegel.Cells[NC("AmtOrdered")].Value = iTotAmtOrdered;
            this.TotaalRegel.Cells[NC("InStockAmt")].Value = iTotInStockAmt;
            this.TotaalRegel.Cells[NC("AmtShipped")].Value = iTotAmtShipped;

            String sTot;
            String sTotRem;
            // Both flags set gives the combined form. Example: lines (4, stock null, difference 1)
            // and (-1, stock 10, difference 0) total 4, 10 and 1, giving "4, " + ALLE text +
            // "(10)" and "1 (*)".
            if (bHasAmtOrdered && bHasInStockAmt != false)
            {
                sTot = iTotAmtOrdered.ToString() + ", " + GetString("ALLE") + "(" + iTotInStockAmt.ToString() + ")";
                sTotRem = iTotAmtDiff.ToString() + " (*)";
            }
            else
            {
                sTot = "";
                sTotRem = "";
                // Only one of these two can be true here, because the case where both are true was
                // handled above; with neither true, both texts stay empty.
                if (bHasAmtOrdered)
                {
                    sTot = iTotAmtOrdered.ToString();
                    sTotRem = iTotAmtDiff.ToString();
                }
                if (bHasInStockAmt)
                {
                    sTot = GetString("ALLE") + "(" + iTotInStockAmt.ToString() + ")";
                    sTotRem = "(*)";
                }
            }
            if (statusGroupCode != NC("OpenShipmentOrder"))
            {
                sTotRem = "";
            }

            this.TotaalRegel.Cells[NC("AmtOrdered2")].Value = sTot;
            this.TotaalRegel.Cells[NC("AmtDifference2")].Value = sTotRem;
        }
        /// <summary>
        /// The tooltip is attached to the whole grid, because a grid cell is not a Windows Forms
        /// control; Cell_MouseLeave removes it again.
        /// </summary>
        private void AmtDiffCell_MouseEnter(object sender, EventArgs e)
        {
            DataCell dc = (DataCell)sender;
            string sToolTipText = GetString("ERZIJNARTIKELENMETOPDRACHTOMALLEVOORRAADTV");
            ttAlle.SetToolTip(this.grdO, sToolTipText);
        }
        private void Cell_MouseLeave(object sender, System.EventArgs e)
        {
           ttAlle.RemoveAll();
        }
        
        #endregion
		#endregion
	}
}
