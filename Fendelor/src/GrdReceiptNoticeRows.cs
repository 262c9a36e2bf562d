/*
 * Shows the article rows of one receipt notice in a read-only Xceed grid. The caller sets
 * InternalNr, the state service and the resource manager, then calls VulGrdArtikellijst. That
 * method fetches the rows from BlReceiptNotice, binds them and sets localized column titles. When
 * there is data it also marks rows with an unknown model and keeps a spacer row plus a totals row
 * in the grid footer. On the first fill only, the grid is registered with the state service, reset
 * to its default column order and widths, and then given its saved layout.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Xceed.Grid;

using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.PresentationLayer;
using LORROLIO.Support.Tools;
using StoreManApp.BusinessLayer;

namespace StoreManApp
{
	/// <summary>
	/// Grid met de artikelregels van een ontvangstmelding.
	/// </summary>
	public class GrdReceiptNoticeRows : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Receipt notice number passed to BlReceiptNotice on every fill; it stays empty until
		/// InternalNr is set.
		/// </summary>
		private string internalOrderNr;
		private bool externeOntvangst;

		/// <summary>
		/// Blank spacer footer row. It also serves as the presence flag for the footer, because
		/// MaakFooter and RemoveFooter both test it for null.
		/// </summary>
		private Xceed.Grid.TextRow LegeRegel;
		/// <summary>
		/// Footer row holding the three column totals; it is created together with LegeRegel.
		/// </summary>
		private Xceed.Grid.ValueRow TotaalRegel;

		#region Form Controls
		private Xceed.Grid.GridControl grdO;
		private Xceed.Grid.ColumnManagerRow columnManagerRow1;
		private Xceed.Grid.DataRow dataRowTemplate1;
		#endregion

		private System.ComponentModel.Container components;
		/// <summary>
		/// Makes sure grdO is registered with the state service only once, on the first
		/// VulGrdArtikellijst call.
		/// </summary>
		private bool ManagedGridAdded;
		private LORROLIO.Support.Tools.LORROLIOWinStateSVC stateSVC;
		private LORROLIOResourceManager rcManager;

		/// <summary>
		/// De setter voor de stateSVC
		/// </summary>
		public LORROLIO.Support.Tools.LORROLIOWinStateSVC StateSVC
		{
			set { stateSVC = value; }
		}

		/// <summary>
		/// De getter en setter voor de resource manager
		/// </summary>
		public LORROLIOResourceManager ACARM
		{
			get 
			{ 
				return rcManager; 
			}
			set
			{
				rcManager = value;
			}
		}

		/// <summary>
		/// De gettermethode voor de resource manager
		/// </summary>
		public string GetString(string sName) 
		{ 
			// rcManager must be assigned through ACARM first, because it is dereferenced directly
			// here.
			return rcManager.GetString(sName);
		}

		/// <summary>
		/// De naamconversie methode
		/// </summary>
		public string NC(string sName) 
		{ 
			// Returns its argument as is, so NC("ModelName") and "ModelName" address the same
			// column.
			return sName;
		}
	
		/// <summary>
		/// Standaard constructor voor de GrdReceiptNoticeRows.
		/// </summary>
		public GrdReceiptNoticeRows()
		{
			InitializeComponent();
			internalOrderNr = "";
			externeOntvangst = false;
			ManagedGridAdded = false;
		}

		public string InternalNr
		{
			set { internalOrderNr = value; }
		}

		public bool ExterneOntvangst
		{
			set { externeOntvangst = value; }
		}


		protected override void Dispose( bool disposing )		
		{
			if( disposing )
			{
				if ( this.grdO != null )
				{
					// Unbinds the DataView so the grid no longer refers to it when the control is
					// disposed.
					this.grdO.DataSource = null;
				}

				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.grdO = new Xceed.Grid.GridControl();
			this.dataRowTemplate1 = new Xceed.Grid.DataRow();
			this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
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
			// 
			// columnManagerRow1
			// 
			this.columnManagerRow1.Height = 30;
			// 
			// GrdReceiptNoticeRows
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.grdO});
			this.Name = "GrdReceiptNoticeRows";
			this.Size = new System.Drawing.Size(616, 264);
			((System.ComponentModel.ISupportInitialize)(this.grdO)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Vult het grid met artikelpartijen
		/// </summary>
		public void VulGrdArtikellijst()
		{
			DataSet artikelDataSet = new DataSet();
			// The empty DataSet from the line above is replaced at once. The returned
			// ReceiptNoticeRows table must contain every column named below, since grdO.Columns is
			// indexed by those names.
			artikelDataSet = BlReceiptNotice.GetReceiptNoticeRowsByInternalNr(internalOrderNr);

			DataView drvw = new DataView(artikelDataSet.Tables["ReceiptNoticeRows"]);
			
			grdO.DataSource = drvw;
			grdO.Trimming = StringTrimming.EllipsisCharacter;
			columnManagerRow1.Height = (30);
			grdO.Columns["BrandId"].Visible = false;
			// A "\n" in a title splits it over two lines in the 30-pixel-high column header row.
			grdO.Columns["AmtOrdered"].Title = GetString("TOTAAL") + "\n" + GetString("TEONTVANGEN");
			grdO.Columns["AmtReceived"].Title = GetString("ONTVANGENvd1");
			grdO.Columns["AmtDifference"].Title = GetString("NOGTE") + "\n" + GetString("ONTVANGEN");
			grdO.Columns["BrandName"].Title = GetString("MERK");
			grdO.Columns["MdseNumber"].Title = GetString("ArtikelGroepR1") + "\n" + GetString("ArtikelGroepR2");
			grdO.Columns["ModelId"].Visible = false;
			grdO.Columns["ModelName"].Title = GetString("MODEL");
		
			// ItemId stays in the grid with zero width, whereas BrandId and ModelId are hidden
			// through Visible.
			grdO.Columns["ItemId"].Width = 0;

			// With rows, unknown models are marked and the totals are recomputed; with none, any
			// footer left from an earlier fill is removed.
			if (drvw.Table.Rows.Count>0)
			{

				SetCellProperties();
		
				MaakFooter();
				grdO.SelectedRows.Clear();
			}
			else
				RemoveFooter();
			if (!ManagedGridAdded)
			{
				// Register, then apply the defaults, then restore. The saved state is applied
				// last, so it overrides ResetKolommen wherever it exists. stateSVC must be set
				// through StateSVC before the first call.
				stateSVC.AddManagedGrid(grdO);
				ResetKolommen();
				stateSVC.RestoreGridState(grdO);
				ManagedGridAdded = true;
			}
		}

		/// <summary>
		/// Zet de kolombreedtes naar hun default
		/// </summary>
		public void ResetKolommen()
		{
			// Sets display positions 0 to 5 as BrandName, MdseNumber, ModelName, AmtOrdered,
			// AmtReceived and AmtDifference, each with a fixed width; the hidden columns are left
			// alone.
			int visibleInd = 0;
			grdO.Columns["BrandName"].VisibleIndex = visibleInd++;
			grdO.Columns["BrandName"].Width = 80;
			grdO.Columns["MdseNumber"].VisibleIndex = visibleInd++;
			grdO.Columns["MdseNumber"].Width = 80;
			grdO.Columns["ModelName"].VisibleIndex = visibleInd++;
			grdO.Columns["ModelName"].Width = 100;
			grdO.Columns["AmtOrdered"].VisibleIndex = visibleInd++;
			grdO.Columns["AmtOrdered"].Width = 80;
			grdO.Columns["AmtReceived"].VisibleIndex = visibleInd++;
			grdO.Columns["AmtReceived"].Width = 80;
			grdO.Columns["AmtDifference"].VisibleIndex = visibleInd++;
			grdO.Columns["AmtDifference"].Width = 80;
		}

		/// <summary>
		/// De instellingen per cel van het grid
		/// Deze staan los van de SVC (bv Backcolor)
		/// </summary>
		private void SetCellProperties()
		{
			if (grdO.DataRows.Count > 0)
			{
				foreach (Xceed.Grid.DataRow dri in grdO.DataRows)
				{
					//DBNull betekent niet in het model tabel gevonden (onbekend model);
					if (dri.Cells["ModelId"].Value == System.DBNull.Value 
						||
						(int)dri.Cells["ModelId"].Value == -1)
					{
						// Replaces the model name shown in that row with the localized "unknown"
						// text and tints the cell.
						dri.Cells["ModelName"].Value = GetString("ONBEKEND");
						dri.Cells["ModelName"].BackColor = Color.MistyRose;
					}
				}
			}

		}

		/// <summary>
		/// Verwijdert de sommatie regels uit het grid
		/// </summary>
		private void RemoveFooter()
		{
			if (LegeRegel != null)
			{
				// LegeRegel is set to null so that the next MaakFooter builds a fresh pair of
				// footer rows.
				LegeRegel.Remove();
				LegeRegel = null;
				TotaalRegel.Remove();
			}
		}

		/// <summary>
		/// Maak de sommatie regels voor aan het eind van het grid
		/// </summary>
		private void MaakFooter()
		{
			int vPlusTotaal = 0;
			int vMinTotaal = 0;
			int totaalSom = 0;
			// The footer rows are created once and reused across refills; only their values are
			// recomputed below.
			if (LegeRegel == null)
			{
				LegeRegel = new TextRow();
				TotaalRegel = new ValueRow();
				LegeRegel.BackColor = Color.White;
				TotaalRegel.BackColor = Color.White;
				LegeRegel.CanBeCurrent = false;
				LegeRegel.CanBeSelected = false;
				TotaalRegel.CanBeCurrent = false;
				TotaalRegel.CanBeSelected = false;
				grdO.FooterRows.Add(LegeRegel);
				grdO.FooterRows.Add(TotaalRegel);
			}

			TotaalRegel.Cells[NC("ModelName")].Value = GetString("TOTAAL");

			TotaalRegel.Cells[NC("AmtOrdered")].BackColor = System.Drawing.Color.LightGray;
			TotaalRegel.Cells[NC("AmtReceived")].BackColor = System.Drawing.Color.LightGray;
			TotaalRegel.Cells[NC("AmtDifference")].BackColor = System.Drawing.Color.LightGray;
	
			TotaalRegel.Cells["AmtOrdered"].Value = 0;
			TotaalRegel.Cells["AmtReceived"].Value = 0;
			TotaalRegel.Cells["AmtDifference"].Value = 0;
				
			if (grdO.DataRows.Count > 0)
			{
				// Each amount column is summed on its own, and DBNull cells are skipped. For
				// example, rows (10, 4, 6) and (5, DBNull, 5) give totals of 15, 4 and 11.
				foreach (Xceed.Grid.DataRow dr in grdO.DataRows)
				{
					if (dr.Cells["AmtOrdered"].Value != System.DBNull.Value)
					vPlusTotaal += (int)dr.Cells["AmtOrdered"].Value; 
					if (dr.Cells["AmtReceived"].Value != System.DBNull.Value)
        				vMinTotaal += (int)dr.Cells["AmtReceived"].Value;
					if (dr.Cells["AmtDifference"].Value != System.DBNull.Value)
						totaalSom += (int)dr.Cells["AmtDifference"].Value; 
				}
			}
			TotaalRegel.Cells[NC("AmtOrdered")].Value = vPlusTotaal;
			TotaalRegel.Cells[NC("AmtReceived")].Value = vMinTotaal;
			TotaalRegel.Cells[NC("AmtDifference")].Value = totaalSom;
		}
	}
}
