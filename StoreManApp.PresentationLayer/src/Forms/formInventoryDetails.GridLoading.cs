/*
 * Builds the three grids of the inventory details form: the block-count grid, the selections grid
 * and the SKU list grid, each from a DataSet the business layer returns for the given inventory.
 * Each Load method binds a sorted or plain DataView, hides key columns, sets localized two-line
 * headers, locks columns, attaches per-cell event handlers, enables or disables the matching
 * buttons and menu items, restores the saved grid layout through stateSVC and marks its tab as
 * loaded in isTabLoaded. The block grid also adds a status icon column and then applies per-row
 * protection. The status tooltip handlers share the cached sCurrentStatus field with
 * RemoveGridTooltip. SetKenmerkTitles must run after the SKU grid is bound, because it reads the
 * bound rows.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Microsoft.Win32;

using Xceed.Grid;
using Xceed.Grid.Editors;

using LORROLIO.Support.BusinessLayer;
using StoreManApp.BusinessLayer;

namespace StoreManApp.PresentationLayer.Forms
{
	public partial class formInventoryDetails : StoreManBaseForm
	{
		/// <summary>
		/// protect InventoryBlock Grid per row 
		/// </summary>
        private void ProtectBlockGridPerRow()
        {
			foreach (Xceed.Grid.DataRow datarow in grdBlockCount.DataRows)
			{
                // Rows with no status, or with a Cancelled, Parked or Completed status, can no
                // longer have their employee or description edited, even when the column itself is
                // editable.
                if (datarow.Cells["StatusSystemCode"].Value == DBNull.Value ||
                   datarow.Cells["StatusSystemCode"].Value.Equals(NC("Cancelled")) ||
                   datarow.Cells["StatusSystemCode"].Value.Equals(NC("Parked")) ||
                   datarow.Cells["StatusSystemCode"].Value.Equals(NC("Completed")))
                {
                    datarow.Cells["LogName"].ReadOnly = true;
                    datarow.Cells["EmployeeId"].ReadOnly = true;
                    datarow.Cells["InventoryBlockDesc"].ReadOnly = true;

                    // Only Cancelled and Parked rows get gray counts; Completed rows keep their
                    // normal text colour, so their final counts stay readable.
                    if (!((String)datarow.Cells["StatusSystemCode"].Value).Equals(NC("Completed")))
                    {
                        datarow.Cells["AmtCounted"].ForeColor = Color.Gray;
                        datarow.Cells["NumRows"].ForeColor = Color.Gray;
                    }
                }
			}
		}	
		
		/// <summary>
		/// Always returns true. A null inventory hides the grid but still runs the button, footer,
		/// state-restore and tab-loaded steps below, so the form stays consistent on an empty load.
		/// </summary>
		private bool LoadBlockGrid(BlInventory theInventory)
        {
            Cursor = Cursors.WaitCursor;
			if (theInventory != null)
			{
				grdBlockCount.Visible = true;
				DataSet ds = theInventory.GetBlockCountInfo();

				//Toevoegen voor status icoontjes
				DataColumn dColumn = new DataColumn(NC("StatusIcon"),typeof(Bitmap));
				// The icon column is added to the table before it is bound, so the grid creates a
				// column for it that the per-row loop below can fill with a Bitmap.
				ds.Tables["InventoryBlocks"].Columns.Add(dColumn);
				
				DataView dataView = new DataView(ds.Tables["InventoryBlocks"]);
                dataView.Sort = NC("InventoryBlockNr");
                // The old selection is cleared before rebinding, so a stale selection from the
                // previous DataSource is not carried onto the new rows.
                grdBlockCount.SelectedRows.Clear();
                grdBlockCount.DataSource = dataView;
				grdBlockCount.ValueMember = NC("InventoryBlockId");
				// Defelijk te verbergen kolommen
				grdBlockCount.Columns["InventoryId"].Visible = false;
                grdBlockCount.Columns["InventoryBlockId"].Visible = false;
                grdBlockCount.Columns["UserIdManager"].Visible = false;

				// 2 regelige header
				grdBlockCount.Columns["InventoryBlockNr"].Title = GetString("OrgBlockNrR1")+ "\n" + GetString("OrgBlockNrR2");
				grdBlockCount.Columns["InventoryBlockNr"].ReadOnly = true;
				grdBlockCount.Columns["InventoryBlockNr"].Width = 70;
                grdBlockCount.Columns["InventoryBlockNr"].BackColor = Color.LightGray;

				grdBlockCount.Columns["EmployeeId"].Visible = false;
				grdBlockCount.Columns["LogName"].Title = GetString("MedewerkerR1") + "\n" + GetString("MedewerkerR2");
				// The block employee and description columns are editable only while the inventory
				// is neither Cancelled nor Completed. ProtectBlockGridPerRow can still lock single
				// rows afterwards.
				if(InventoryStatusSystemCode.Equals(NC("Cancelled")) || InventoryStatusSystemCode.Equals(NC("Completed")))
				{
					grdBlockCount.Columns["LogName"].ReadOnly = true;
				}
				else
				{
					grdBlockCount.Columns["LogName"].ReadOnly = false;
				}

                if (InventoryStatusSystemCode.Equals(NC("Cancelled")) || InventoryStatusSystemCode.Equals(NC("Completed")))
				{
                    grdBlockCount.Columns["InventoryBlockDesc"].ReadOnly = true;
				}
				else
				{
                    grdBlockCount.Columns["InventoryBlockDesc"].ReadOnly = false;
				}
                grdBlockCount.Columns["InventoryBlockDesc"].Title = GetString("Omschrijving");
                grdBlockCount.Columns["InventoryBlockDesc"].Width = 200; 
				grdBlockCount.Columns["EntryDate"].Title = GetString("Opnamedatum");
				grdBlockCount.Columns["EntryDate"].ReadOnly = true;
                grdBlockCount.Columns["EntryDate"].BackColor = Color.LightGray;
                grdBlockCount.Columns["InventoryBlockDesc"].Width = 120;
				grdBlockCount.Columns["AmtCounted"].Title = GetString("AantalgeteldR1") + "\n" + GetString("AantalgeteldR2"); ;
				grdBlockCount.Columns["AmtCounted"].ReadOnly = true;
                grdBlockCount.Columns["AmtCounted"].BackColor = Color.LightGray;

				grdBlockCount.Columns["NumRows"].Title = GetString("GeteldeartikelenR1") + "\n" + GetString("GeteldeartikelenR2"); ;
				grdBlockCount.Columns["NumRows"].ReadOnly = true;
                grdBlockCount.Columns["NumRows"].BackColor = Color.LightGray;

				grdBlockCount.Columns["OriginalBlockNr"].Title = GetString("BloknummerR1") + "\n" + GetString("BloknummerR2"); ;
				grdBlockCount.Columns["OriginalBlockNr"].ReadOnly = true;
                grdBlockCount.Columns["OriginalBlockNr"].BackColor = Color.LightGray;
                grdBlockCount.Columns["OriginalBlockNr"].Width = 60;
				
				grdBlockCount.Columns["StatusId"].Visible = false;

				grdBlockCount.Columns["StatusSystemCode"].Visible = false;
				grdBlockCount.Columns["StatusSystemCode"].Title = GetString("Status");
				grdBlockCount.Columns["StatusSystemCode"].ReadOnly = true;
                grdBlockCount.Columns["StatusSystemCode"].BackColor = Color.LightGray;
				
				grdBlockCount.Columns["StatusIcon"].VisibleIndex = 0;
				grdBlockCount.Columns["StatusIcon"].Width = 16;
				grdBlockCount.Columns["StatusIcon"].Title = String.Empty;
				
				//HULPTABELLEN EN AC'S
				//==========
				// combo box editor for inventory employees
	
				// Text box editor allows 40 chars

				GridTextBox gridTextBoxTel = new GridTextBox();
				// The description editor limits input to 40 characters. It is attached per row in
				// the loop below, not to the column.
				gridTextBoxTel.MaxLength=40;

				DataSet dsEmp = BlEmployee.GetAllIdAndShortName();
	
				// Make a copy to use for the DataSource
				DataView dataViewEmp = new DataView(dsEmp.Tables[0]);
	
				GridComboBox comboBoxEmp = new GridComboBox();
                comboBoxEmp.DataSource = dataViewEmp;
				// Value and display member are both EmpName, so the LogName cell stores the same
				// name it shows rather than an id.
				comboBoxEmp.ValueMember = NC("EmpName");
				comboBoxEmp.DisplayMember = NC("EmpName");
				grdBlockCount.Columns["LogName"].CellEditor = comboBoxEmp;
				// The same combo instance serves as editor and viewer, so the cell draws the value
				// the way the editor lists it.
				grdBlockCount.Columns["LogName"].CellViewer = comboBoxEmp;

				//Event handling blockcount grid
				foreach(Xceed.Grid.DataRow row in grdBlockCount.DataRows)
				{
					row.Cells["InventoryBlockDesc"].CellEditor = gridTextBoxTel;
                    row.Cells["InventoryBlockDesc"].ValueChanged += new EventHandler(InventoryBlockDesc_ValueChanged);
					row.Cells["LogName"].ValueChanged += new EventHandler(LogName_ValueChanged);
					row.Cells["LogName"].ValueChanging += new ValueChangingEventHandler(LogName_ValueChanging);
					// StatusBitmap is called once to test for null and again to fetch the image.
					// Rows with no status or no known bitmap get DBNull, so the icon cell shows
					// nothing.
					if (row.Cells["StatusSystemCode"].Value == DBNull.Value
						|| BlStatus.StatusBitmap((String)row.Cells["StatusSystemCode"].Value) == null)
					{
						row.Cells["StatusIcon"].Value = DBNull.Value;
					}
					else
					{
						row.Cells["StatusIcon"].Value = BlStatus.StatusBitmap((String)row.Cells["StatusSystemCode"].Value);
					}
					//ToolTip
					row.Cells["StatusIcon"].MouseMove += new System.Windows.Forms.MouseEventHandler(StatusIconShowTooltip);
					row.Cells["StatusIcon"].MouseLeave += new EventHandler(StatusIconHideTooltip);
                    //Popup menu. Rechtsmuis behutsaam.
                    foreach (DataCell cell in row.Cells)
                    {
                        // Every cell gets the right-click handler, so a right click anywhere on a
                        // row selects that row.
                        cell.MouseDown += new MouseEventHandler(cellGrd_MouseDown);
                    }	
				}
				// Runs after binding and the row loop, because both the status colours and the
				// per-row locks work on the rows that now exist.
				GrdBlockCountSetStatusColors();
				ProtectBlockGridPerRow();  // Per row protecten
			}
			else
			{
				grdBlockCount.DataSource = null;
				grdBlockCount.Visible = false;
			}
            columnManagerRowTel.Height = 30;

			// With rows present, the add, ready, expired and park actions follow the inventory
			// status, while details and SKU list are always available. With no rows, only adding a
			// block can be enabled, and only for an open inventory.
			if (grdBlockCount.DataRows.Count > 0)
			{
				if(InventoryStatusSystemCode.Equals(NC("Cancelled")) || InventoryStatusSystemCode.Equals(NC("Completed")))   
				{
					butAddBlock.Enabled = false;
					butBlockReady.Enabled = false;
					butBlockExpired.Enabled = false;
					butParkBlock.Enabled = false;
					miBlockAdd.Enabled = false; ;
					miBlockCancelled.Enabled = false;
					miBlockPark.Enabled = false;
					miBlockReady.Enabled = false;
				}
				else
				{
					butAddBlock.Enabled = true;
					butBlockReady.Enabled = true;
					butBlockExpired.Enabled = true;
					butParkBlock.Enabled = true;
					miBlockAdd.Enabled = true; ;
					miBlockCancelled.Enabled = true;
					miBlockPark.Enabled = true;
					miBlockReady.Enabled = true;
				}
				butBlockDetails.Enabled = true;
				miBlockSkuList.Enabled = true;
			}
			else
			{
				if(InventoryStatusSystemCode.Equals(NC("Cancelled")) || InventoryStatusSystemCode.Equals(NC("Completed")))   
				{
					butAddBlock.Enabled = false;
					miBlockAdd.Enabled = false;
				}
				else
				{
					butAddBlock.Enabled = true;
					miBlockAdd.Enabled = true;
				}
				butBlockReady.Enabled = false;
				butBlockExpired.Enabled = false;
				butBlockDetails.Enabled = false;
				butParkBlock.Enabled = false;
				miBlockCancelled.Enabled = false;
				miBlockPark.Enabled = false;
				miBlockReady.Enabled = false;
				miBlockSkuList.Enabled = false;
			}
			BlockCountFooter();
			// The saved layout is restored after all titles, widths and visibility are set, so the
			// stored user layout wins over the defaults set above.
			stateSVC.RestoreGridState(grdBlockCount);
			Cursor = Cursors.Default;
			isTabLoaded[tabIndexBlokTel] = true;
            SetAccessStatus(); 
			return true;
		}
		//Rechtsmuis Behutsaam
        void cellGrd_MouseDown(object sender, MouseEventArgs e)
        {
            // On a right click with zero or one row selected, the clicked row becomes the only
            // selection. A multi-row selection is left as it is.
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                Cell theCell = ((Cell)sender);
                if (theCell.ParentGrid.GridControl.SelectedRows.Count <= 1)
                {
                    theCell.ParentGrid.GridControl.SelectedRows.Clear();
                    theCell.ParentGrid.GridControl.SelectedRows.Add(((Cell)sender).ParentRow);
                }
            }
        }
        

		//Tooltip
        void StatusIconShowTooltip(object sender, MouseEventArgs e)
        {
            DataCell datacell = (DataCell)sender;
            CellRow cellRow = datacell.ParentRow;
            // Leaves without a tooltip when the grid has no StatusSystemCode column.
            Int32 colIdx = datacell.ParentGrid.Columns.IndexOf(NC("StatusSystemCode"));
            if (colIdx < 0)
            {
                return;
            }
            // sCurrentStatus caches the status whose text is shown. The tooltip is only reset when
            // the hovered status changes, e.g. moving across two Parked rows sets the text once
            // and not on every MouseMove. This relies on sCurrentStatus never being null, which
            // RemoveGridTooltip keeps by resetting it to an empty string.
            if (!sCurrentStatus.Equals((String)cellRow.Cells["StatusSystemCode"].Value))
            {
                string s = gblStatus.StatusLongText((String)cellRow.Cells["StatusSystemCode"].Value);
                // The tooltip is set on the whole grid control, not on the cell, so it follows the
                // mouse over the grid.
                ttStatus.SetToolTip(grdBlockCount, s);
                sCurrentStatus = (String)cellRow.Cells["StatusSystemCode"].Value;
            }
        }
        private void RemoveGridTooltip()
        {
            ttStatus.RemoveAll();
            // Resetting the cache means the next hover sets the tooltip again, even for the same
            // status as before.
            sCurrentStatus = String.Empty;
        }


        private void StatusIconHideTooltip(object sender, EventArgs e)
        {
            RemoveGridTooltip();
        }

		// laden iconen opnieuw in data opzetten
		private void ReassignIcons()
		{
			// Uses the same rule as the row loop in LoadBlockGrid: no status or no bitmap gives
			// DBNull, otherwise the status bitmap.
			foreach (Xceed.Grid.DataRow row in grdBlockCount.DataRows)
			{
				if (row.Cells["StatusSystemCode"].Value == DBNull.Value
					|| BlStatus.StatusBitmap((String)row.Cells["StatusSystemCode"].Value) == null)
				{
					row.Cells["StatusIcon"].Value = DBNull.Value;
				}
				else
				{
					row.Cells["StatusIcon"].Value = BlStatus.StatusBitmap((String)row.Cells["StatusSystemCode"].Value);
				}
			}
		}		
		
		private void GrdBlockCountSetStatusColors()
		{
			// grid opmaak status artikel lijn
            Cursor = Cursors.WaitCursor;
            // Only the currently selected rows are recoloured. A selected row whose status is
            // Cancelled gets a light gray AmtCounted cell.
            foreach (Xceed.Grid.DataRow row in grdBlockCount.SelectedRows)
			{
				if (row.Cells["StatusSystemCode"].Value.ToString().Equals(NC("Cancelled")))
				{ 
					row.Cells["AmtCounted"].BackColor= Color.LightGray;
				}
				else if (row.Cells["StatusSystemCode"].Value.ToString().Equals(NC("Cancelled")))
				{
					row.Cells["AmtCounted"].BackColor= Color.Transparent;
				}
			}
            Cursor = Cursors.Default;
		}
		
        
		//METHODS
		/// <summary>
		/// LoadSelectionGrid
		/// </summary>
		private bool LoadSelectionGrid(BlInventory theInventory)       
        {
            Cursor = Cursors.WaitCursor;
			if (theInventory != null)
			{
				grdSelections.Visible = true;
				BlInventorySelection theInvSelection = new BlInventorySelection();
				DataSet dsSelections = theInvSelection.GetInventorySelections(theInventory.InventoryId, theCache.LanguageId);
				
				DataView dataView = new DataView(dsSelections.Tables["InvSelectionList"]);
                // Sorts by volgorde first and by selection number within equal volgorde values.
                // The volgorde column is then hidden, so it only drives the order.
                dataView.Sort =  NC("volgorde, InventorySelectionNr");
				grdSelections.DataSource = dataView;
				
				grdSelections.ValueMember = NC("InventorySelectionId");

				grdSelections.Columns["volgorde"].Visible = false;

				// Defelijk te verbergen kolommen
				grdSelections.Columns["InventorySelectionId"].Visible = false;
				grdSelections.Columns["InventorySelectionNr"].Title = "";

				//MdseId en BrandId worden gehaald it storedproc. Niet veranderen
				grdSelections.Columns["MdseId"].Visible = false;
				grdSelections.Columns["MdseNumber"].Title = GetString("ArtikelGroepR1") + "\n" +  GetString("ArtikelGroepR2");
				grdSelections.Columns["BrandName"].Title = GetString("Brand");
				grdSelections.Columns["ModelName"].Title = GetString("Model");
				String userlabel = BlCharType.GetForItemLookUpLabel(theCache.LanguageId);
				grdSelections.Columns["ItemLookupCode"].Title = userlabel;  

				grdSelections.Columns["Kenmerken"].Title = GetString("Kenmerken");
                grdSelections.Columns["Artikelen_In_Selectie"].Title = GetString("ArtInselectieR1") + "\n" +  GetString("ArtInselectieR2");
                // The "#####" custom numeric format shows digits without forced zeros, so a count
                // of 0 shows as an empty cell and 1234 shows as "1234". The same format is used
                // for all count columns below.
                grdSelections.Columns["Artikelen_In_Selectie"].FormatSpecifier = "#####";

				grdSelections.Columns["null_voorraad_artikelen"].Title = GetString("ZeroStockArtR1") + "\n" +  GetString("ZeroStockArtR2");
                grdSelections.Columns["null_voorraad_artikelen"].FormatSpecifier = "#####";
                grdSelections.Columns["getelde_artikelen"].Title = GetString("GeteldeartikelenR1") + "\n" +  GetString("GeteldeartikelenR2");
                grdSelections.Columns["getelde_artikelen"].FormatSpecifier = "#####";
                grdSelections.Columns["getelde_aantallen"].Title = GetString("AantalgeteldR1") + "\n" +  GetString("AantalgeteldR2");
                grdSelections.Columns["getelde_aantallen"].FormatSpecifier = "#####";
                grdSelections.Columns["Administratieve_voorraad"].Title = GetString("InStockCountR1") + "\n" +  GetString("InStockCountR2");
                grdSelections.Columns["Administratieve_voorraad"].FormatSpecifier = "#####";
                grdSelections.Columns["Verschil"].Title = GetString("Verschil");
                grdSelections.Columns["Verschil"].FormatSpecifier = "#####"; 

                // kolombreedte aanpassen, maximaal 150
                foreach (Column column in grdSelections.Columns)
                {
                    if (column.Visible)
                    {
                        // Each visible column is sized to its content but capped at 150 pixels,
                        // e.g. a fitted width of 230 becomes 150 and a fitted width of 90 stays
                        // 90. Hidden columns keep their width.
                        Int32 fittedWidth = column.GetFittedWidth();
                        if (fittedWidth > 150)
                        {
                            fittedWidth = 150;
                        }
                        column.Width = fittedWidth;
                    }
                }

                // The whole grid is read-only, and every column is painted light gray to show
                // that.
                grdSelections.ReadOnly = true;
                foreach (Column column in grdSelections.Columns)
                {
                    column.BackColor = Color.LightGray;
                }

                //Popup menu. Rechtsmuis behutsaam.
                foreach (Xceed.Grid.DataRow row in grdSelections.DataRows)
                {
                    foreach (DataCell cell in row.Cells)
                    {
                        cell.MouseDown += new MouseEventHandler(cellGrd_MouseDown);
                    }
                }
			}
			else
			{
				grdSelections.DataSource = null;
				grdSelections.Visible = false;
				grdSelections.BackColor = Color.LightGray;
			}
			isTabLoaded[tabIndexSelecties] = true;
			columnManagerRowSel.Height = 30;

			// With no selections, every action that needs a selected row is disabled.
			if (grdSelections.DataRows.Count == 0)
			{
				butDetailsSelection.Enabled = false;
				butRemoveSelection.Enabled = false;
				butSkuListOfSelection.Enabled = false;
				miSelectionsDetails.Enabled = false;
				miSelectionsSkuList.Enabled = false;
				miSelectionsDelete.Enabled = false;
			}
			else // the row that the grid selects on loading: no SelectedRowsChanged tells of it
				grdSelections_SelectedRowsChanged(grdSelections, EventArgs.Empty);
			SelectionsFooter();
			stateSVC.RestoreGridState(grdSelections);
			SetAccessStatus();
			Cursor = Cursors.Default;
			return true;
		}

		/// <summary>
		/// Always returns true. If the inventory is null, no data is fetched, and the null DataSet
		/// leads to the hidden-grid branch.
		/// </summary>
		private bool LoadSkuGrid(BlInventory theInventory)
		{
			Cursor = Cursors.WaitCursor;
			DataSet dsSkuList = null;
			grdSkuList.Visible = true;
			if (theInventory != null)
			{
				grdSkuList.DataSource = null;
				// The grid is unbound and the form is repainted before the fetch, so the old rows
				// disappear while the SKU data loads.
				Update();
				dsSkuList = BlInventorySelectionSku.GetInventorySkuSelection(theInventory.InventoryId, -1, -1, theCache.LanguageId);
			}
			if (dsSkuList != null)
			{
				DataView dataView = new DataView(dsSkuList.Tables["InvSkuSelList"]);
				grdSkuList.DataSource = dataView;

				// Defelijk te verbergen kolommen
				grdSkuList.Columns["InventoryId"].Visible = false;
				grdSkuList.Columns["InventorySelectionId"].Visible = false;
				grdSkuList.Columns["InventoryBlockId"].Visible = false;
				grdSkuList.Columns["InventoryBlockNr"].Visible = false;
				grdSkuList.Columns["KenmerkDesc1"].Visible = false;
				grdSkuList.Columns["KenmerkDesc2"].Visible = false;
				// Called after binding and before the Kenmerk columns are set up, because it reads
				// the KenmerkDesc values of the bound rows to title KenmerkMain1 and KenmerkMain2.
				SetKenmerkTitles();
				grdSkuList.Columns["Kenmerken"].Visible = false;

				grdSkuList.Columns["InventorySelectionNr"].Title = GetString("Selectie");
				grdSkuList.Columns["InventorySelectionNr"].Width = 58;
				grdSkuList.Columns["BrandName"].Title = GetString("Brand");
				grdSkuList.Columns["ModelName"].Title = GetString("Model");
				grdSkuList.Columns["SkuDesc"].Title = GetString("Omschrijving");
				grdSkuList.Columns["SkuDesc"].Visible = false;
				grdSkuList.Columns["MdseNumber"].Title = GetString("Artikelgroep");
				grdSkuList.Columns["KenmerkWaarden"].Title = GetString("Kenmerken");
				grdSkuList.Columns["InStockAmt"].Title = GetString("AdmVoorraadR1") + "\n" + GetString("AdmVoorraadR2");
				grdSkuList.Columns["InStockAmt"].Width = 40;
				grdSkuList.Columns["AmtCounted"].Title = GetString("AantalgeteldR1") + "\n" + GetString("AantalgeteldR2");
				grdSkuList.Columns["AmtCounted"].Width = 40;
				grdSkuList.Columns["DateCounted"].Title = GetString("Opnamedatum");
				grdSkuList.Columns["BlockString"].Title = GetString("BlockString");
				grdSkuList.Columns["IsTrackable"].Title = GetString("EXEMPLAAR");
				grdSkuList.Columns["IsTrackable"].Width = 40;
				grdSkuList.Columns["InventorySelectionNr"].Visible = true;
				grdSkuList.Columns["BlockString"].Visible = true;
				grdSkuList.Columns["InStockAmt"].Visible = true;
				grdSkuList.Columns["SkuId"].Visible = false;
				grdSkuList.Columns["MdseId"].Visible = false;
				grdSkuList.Columns["UnknownSkuId"].Visible = false;
				grdSkuList.Columns["SkuSerialId"].Visible = false;
				grdSkuList.Columns["SkuNumber"].Title = GetString("Artikelnummer");

				grdSkuList.ReadOnly = true;
				foreach (Column column in grdSkuList.Columns)
				{
					column.BackColor = Color.LightGray;
				}

				foreach (Xceed.Grid.DataRow row in grdSkuList.DataRows)
				{
					// artikel al eerder in de lijst: voorraad grijs tonen
					if (row.Cells["SkuId"].Value != DBNull.Value)
					{
						// For each row, all earlier rows are scanned for the same SkuId. Only
						// repeat rows get gray stock, e.g. SkuIds 5, 7, 5 gray the stock of the
						// third row only, so the first occurrence keeps normal colour. Rows with
						// no SkuId are never grayed.
						int skuId = (int)row.Cells["SkuId"].Value;
						for (int i = row.Index - 1; i >= 0; i--)
						{
							Xceed.Grid.DataRow previousRow = grdSkuList.DataRows[i];
							if (previousRow.Cells["SkuId"].Value != DBNull.Value && skuId == (int)previousRow.Cells["SkuId"].Value)
							{
								row.Cells["InStockAmt"].ForeColor = Color.Gray;
								break;
							}
						}
					}
					//Popup menu. Rechtsmuis behutsaam.
					foreach (DataCell cell in row.Cells)
					{
						cell.MouseDown += new MouseEventHandler(cellGrd_MouseDown);
					}
					// The Kenmerk cells get enter and leave handlers in addition to the
					// right-click handler that every cell receives.
					row.Cells["KenmerkWaarden"].MouseEnter += new EventHandler(Kenmerkcel_MouseEnter);
					row.Cells["KenmerkWaarden"].MouseLeave += new EventHandler(Kenmerkcel_MouseLeave);
					row.Cells["KenmerkMain1"].MouseEnter += new EventHandler(Kenmerkcel_MouseEnter);
					row.Cells["KenmerkMain1"].MouseLeave += new EventHandler(Kenmerkcel_MouseLeave);
					row.Cells["KenmerkMain2"].MouseEnter += new EventHandler(Kenmerkcel_MouseEnter);
					row.Cells["KenmerkMain2"].MouseLeave += new EventHandler(Kenmerkcel_MouseLeave);
				}
                // Runs once all rows are built, after the column setup and row formatting above.
                SkuListApplyRadioButtons();
			}
			else
			{
				grdSkuList.DataSource = null;
				grdSkuList.Visible = false;
			}
			columnManagerRowArt.Height = 30; 
			stateSVC.RestoreGridState(grdSkuList);
			Cursor = Cursors.Default;
			isTabLoaded[tabIndexArticle] = true;
			return true;
		}


		/// <summary>
		/// Titles KenmerkMain1 and KenmerkMain2 from the data. If every non-empty description in a
		/// column is the same, that text becomes the title, e.g. "Color" on all rows gives "Color".
		/// If they differ, e.g. "Color" and "Size", the generic localized title is used. If rows
		/// exist but all descriptions are empty, the title stays empty.
		/// </summary>
		private void SetKenmerkTitles()
		{
			Boolean blna = true;
			Boolean blnb = true;
			string kenmerk_a_label = "";
			string kenmerk_b_label = "";
			string TitleKenmerka = GetString("KENMERK1");
			string TitleKenmerkb = GetString("KENMERK2");
			int rowCount = grdSkuList.DataRows.Count;
            
			if (rowCount > 0)
			{
				for (int i = 0; i < rowCount; i++)
				{
					Xceed.Grid.DataRow datarow = grdSkuList.DataRows[i];
					if (datarow.Cells["KenmerkDesc1"].Value != DBNull.Value && (string)datarow.Cells["KenmerkDesc1"].Value != "")
					{
						if (blna)
						{
							blna = false;
							kenmerk_a_label = (string)datarow.Cells["KenmerkDesc1"].Value;
						}
						else
						{
							// Once the label has switched to the generic title, later rows keep it
							// generic, since any value other than that title sets it again.
							if (kenmerk_a_label != (string)datarow.Cells["KenmerkDesc1"].Value)
							{
								kenmerk_a_label = TitleKenmerka;
							}
						}
					}
					if (datarow.Cells["KenmerkDesc2"].Value != DBNull.Value && (string)datarow.Cells["KenmerkDesc2"].Value != "")
					{
						if (blnb)
						{
							blnb = false;
							kenmerk_b_label = (string)datarow.Cells["KenmerkDesc2"].Value;
						}
						else
						{
							if (kenmerk_b_label != (string)datarow.Cells["KenmerkDesc2"].Value)
							{
								kenmerk_b_label = TitleKenmerkb;
							}
						}
					}
					// The loop stops early once both titles are generic, because no later row can
					// change either one.
					if (kenmerk_a_label == TitleKenmerka && kenmerk_b_label == TitleKenmerkb)
					{
						break;  
					}
				}
			}
			else
			{
				// An empty grid gets the generic titles for both columns.
				kenmerk_a_label = TitleKenmerka;
				kenmerk_b_label = TitleKenmerkb; 
			}
			grdSkuList.Columns["KenmerkMain1"].Title = kenmerk_a_label; 
			grdSkuList.Columns["KenmerkMain2"].Title = kenmerk_b_label;
		}
	}
}
