/*
 * Prints inventory reports, logs inventory status changes, maintains total footers on the four
 * inventory grids, switches buttons and menu items on and off from grid selections, and moves the
 * SKU-list form to the previous or next grid row. All of this works on form state held elsewhere
 * in the partial class: currentInventory, currentTabBlad, currentBlockId, currentSelectionId and
 * the footer row fields. MaakFooterRows must run before any footer method, because those methods
 * add its row objects to the grids and write their cells. After a grid's rows are filtered or
 * reloaded, its footer method must run again, because each total is computed once from the rows
 * present at that moment.
 */
using System;
using System.Data; 
using System.Text;
using System.Windows.Forms; 
using Microsoft.Win32;
using Xceed.Grid;
using Xceed.Grid.Collections;  
using StoreManApp.PresentationLayer.Forms;
using StoreManApp.BusinessLayer;
using LORROLIO.Support.BusinessLayer;
using DataRow = Xceed.Grid.DataRow;

namespace StoreManApp.PresentationLayer.Forms
{
	public partial class formInventoryDetails : StoreManBaseForm
	{  
		public void SkuListPrint(Form mdiParent, Int32 nFilter, bool bIncl0Rows, int type)   
		{                   
			int invid = currentInventory.InventoryId; 
			int selid = -1;
			int blkid = -1;
			BlRepSelCrits brsc;
			AutoReportBase rapport;

			StringBuilder selectionFormula = new StringBuilder();


			String report = String.Empty;
			switch (currentTabBlad)
			{     
					// Sku´s van blok(ken)          
				case TabBladen.InventoryBlocks:
					blkid = -1; // alles in de inventarisatie mag niet in een blok
					selid = currentBlockId;
					report = NC("InvArtBlk");
					break;     
					// Sku´s van geparkeerd blok     
				case TabBladen.ParkedBlocks:
					invid = -1;
					blkid = -1;           
					selid = currentBlockId;
					report = NC("InvArtPrk");
					break;     
					// Sku´s van selectie         
				case TabBladen.Selections:
					blkid = currentSelectionId;
					selid = -1;
					report = NC("InvArtSel");
					break;
					// Alle geteste Sku´s in inventarisatie
				case TabBladen.AllSkus:
					blkid = -1; 
					selid = -1;
					report = NC("InvArtAll");
					break;     
			}
            
			rapport = new AutoReportBase();
			rapport.ReportCode = report;

			rapport.MdiParent = mdiParent;
			rapport.ACARM = ACARM;

			// The criteria values must be filled in before the selection formula is read further
			// down, so that the formula contains them.
			brsc = rapport.SelCrits;

			if (brsc != null)
			{
				if (brsc.Contains(NC("LanguageId")))
				{
					BlRepSelCrit brscMenu = brsc["LanguageId"];
					brscMenu.Value = theCache.LanguageId.ToString();
				}

				if (brsc.Contains(NC("InventoryId")))
				{
					BlRepSelCrit brscInventory = brsc["InventoryId"];
					brscInventory.Value = currentInventory.InventoryId;
				}
			}

			// Each parameter below gets new discrete-value, field and values objects. These are
			// objects added to collections, so reusing one instance would change entries that were
			// added earlier.
			CrystalDecisions.Shared.ParameterFields rrpFields = new CrystalDecisions.Shared.ParameterFields();

			CrystalDecisions.Shared.ParameterDiscreteValue pdet = new CrystalDecisions.Shared.ParameterDiscreteValue();
			CrystalDecisions.Shared.ParameterField prf = new CrystalDecisions.Shared.ParameterField();
			CrystalDecisions.Shared.ParameterValues pvet = new CrystalDecisions.Shared.ParameterValues();

			pdet.Value = invid;
			pvet.Add(pdet);
			prf.ParameterFieldName = NC("@InventoryId_p");
			prf.CurrentValues = pvet;
			rrpFields.Add(prf);

			pdet = new CrystalDecisions.Shared.ParameterDiscreteValue();
			prf = new CrystalDecisions.Shared.ParameterField();
			pvet = new CrystalDecisions.Shared.ParameterValues();

			pdet.Value = selid;
			pvet.Add(pdet);
			prf.ParameterFieldName = NC("@InventorySelectionId_p");
			prf.CurrentValues = pvet;
			rrpFields.Add(prf);

			pdet = new CrystalDecisions.Shared.ParameterDiscreteValue();
			prf = new CrystalDecisions.Shared.ParameterField();
			pvet = new CrystalDecisions.Shared.ParameterValues();

			pdet.Value = blkid;
			pvet.Add(pdet);
			prf.ParameterFieldName = NC("@InventoryBlockId_p");
			prf.CurrentValues = pvet;
			rrpFields.Add(prf);  

			int langid = theCache.LanguageId;

			pdet = new CrystalDecisions.Shared.ParameterDiscreteValue();
			prf = new CrystalDecisions.Shared.ParameterField();
			pvet = new CrystalDecisions.Shared.ParameterValues();

			pdet.Value = langid;
			pvet.Add(pdet);
			prf.ParameterFieldName = NC("@LanguageId_p");
			prf.CurrentValues = pvet;
			rrpFields.Add(prf);

			pdet = new CrystalDecisions.Shared.ParameterDiscreteValue();
			prf = new CrystalDecisions.Shared.ParameterField();
			pvet = new CrystalDecisions.Shared.ParameterValues();

			pdet.Value = nFilter;
			pvet.Add(pdet);
			prf.ParameterFieldName = NC("@Filter_p");
			prf.CurrentValues = pvet;
			rrpFields.Add(prf); 
            
			pdet = new CrystalDecisions.Shared.ParameterDiscreteValue();
			prf = new CrystalDecisions.Shared.ParameterField();
			pvet = new CrystalDecisions.Shared.ParameterValues();

			pdet.Value = bIncl0Rows;
			pvet.Add(pdet);
			prf.ParameterFieldName = NC("@Incl0Rows_p");
			prf.CurrentValues = pvet;
			rrpFields.Add(prf); 

			// @Top_p is always sent as 0 from here.
			int nTop = 0;
			
			pdet = new CrystalDecisions.Shared.ParameterDiscreteValue();
			prf = new CrystalDecisions.Shared.ParameterField();
			pvet = new CrystalDecisions.Shared.ParameterValues();

			pdet.Value = nTop;
			pvet.Add(pdet);
			prf.ParameterFieldName = NC("@Top_p");
			prf.CurrentValues = pvet;
			rrpFields.Add(prf); 
			
			pdet = new CrystalDecisions.Shared.ParameterDiscreteValue();
			prf = new CrystalDecisions.Shared.ParameterField();
			pvet = new CrystalDecisions.Shared.ParameterValues();

			pdet.Value = type;
			pvet.Add(pdet);
			prf.ParameterFieldName = NC("@Type_p");
			prf.CurrentValues = pvet;
			rrpFields.Add(prf);

			rapport.ParameterFields = rrpFields;

            
			if (brsc != null)
			{
				selectionFormula = new StringBuilder(brsc.GetSelectionFormula());
				rapport.SelectionFormula = brsc.GetSelectionFormula();
			}

			// Without an MDI parent the report is shown with ShowReport(true); otherwise the
			// parameterless overload is used.
			if (mdiParent == null)
				rapport.ShowReport(true);
			else
				rapport.ShowReport();             


		}

		/// <summary>
		/// Adds one status transaction for the current inventory and refreshes the status list and
		/// the window title. It does nothing for a missing or unsaved inventory (id -1), or while
		/// bVolgendeWijzigingenOpslaan is false.
		/// </summary>
		private void IetsGewijzigd(string sStatusSystemCode )
		{
   
			if (currentInventory != null && currentInventory.InventoryId != -1 && bVolgendeWijzigingenOpslaan  )
			{  
				// The already-added flag is cleared only when the requested code differs from the
				// inventory's current code. Repeated calls with the current code therefore add no
				// further transaction lines.
				if (currentInventory.StatusSystemCode != sStatusSystemCode)
				{
					bStatusRegelAlToegevoegd = false;
				}

				if (!bStatusRegelAlToegevoegd )
				{
					switch (sStatusSystemCode)
					{
						case "Changed": 
							// Als de status nog op nieuw stond zet hem dan op gewijzigd
							if(currentInventory.StatusId == newStatus.StatusId)
							{
								currentInventory.UpdateStatus(NC("Changed"));
							}
							BlTransactionStatus.AddTransactionChangedStatus(currentInventory.InventoryId, theCache.EmployeeId, NC("Inventory"), "");

							break;
						case "New":
							BlTransactionStatus.AddTransactionNewStatus(currentInventory.InventoryId, theCache.EmployeeId, NC("Inventory"), GetString("AANGEMAAKT"));
							break;
						case "Cancelled":
							BlTransactionStatus.AddTransactionCancelledStatus(currentInventory.InventoryId, theCache.EmployeeId, NC("Inventory"), GetString("VERVALLEN"));
							break;
						case "Completed":
							BlTransactionStatus.AddTransactionCompletedStatus(currentInventory.InventoryId, theCache.EmployeeId, NC("Inventory"),  GetString("VOLLEDIG"));
							break;

						// Codes without their own case are logged as a change, and the code itself
						// is passed as the description text.
						default: 
							BlTransactionStatus.AddTransactionChangedStatus(currentInventory.InventoryId, theCache.EmployeeId, NC("Inventory"), sStatusSystemCode);
							break;
					}

					RefreshStatusList(currentInventory);
					// The flag is set after logging so that later calls with the same code skip
					// the block.
					bStatusRegelAlToegevoegd = true;
					Text = String.Format(GetString("DETAILSINVENTARISATIE{0}STATUS{1}"), currentInventory.InventoryNrCooked, currentInventory.StatusDesc);
				}
			}
		}


        
		public override void RefreshScreen()
		{
			// The current inventory is reloaded into the controls before the base refresh runs.
			ShowInventory( currentInventory);
			base.RefreshScreen ();
		}

		/// <summary>
		/// Each menu item handler passes straight to its button handler, so the menu and the button
		/// share one code path. miBlockCancelled goes to butBlockExpired_Click.
		/// </summary>
		private void miBlockReady_Click(object sender, EventArgs e)
		{
			butBlockReady_Click (sender, e);
		}

		private void miBlockCancelled_Click(object sender, EventArgs e)
		{
			butBlockExpired_Click (sender, e);
		}

		private void miBlockAdd_Click(object sender, EventArgs e)
		{
			butAddBlock_Click (sender, e);
		}

		private void miBlockPark_Click(object sender, EventArgs e)
		{
			butParkBlock_Click (sender, e);
		}

		private void miBlockSkuList_Click(object sender, EventArgs e)
		{
			butBlockDetails_Click(sender, e);
		}

		private void miSkuListPrint_Click(object sender, EventArgs e)
		{
			butSkuListPrint_Click (sender, e);
		}

		private void miSelectionsDetails_Click(object sender, EventArgs e)
		{
			butDetailsSelection_Click (sender, e);
		}

		private void miSelectionsAdd_Click(object sender, EventArgs e)
		{
			butAddSelection_Click (sender, e);
		}

		private void miSelectionsDelete_Click(object sender, EventArgs e)
		{
			butRemoveSelection_Click (sender, e);
		}

		private void miSelectionsSkuList_Click(object sender, EventArgs e)
		{
			butSkuListOfSelection_Click (sender, e);
		}

		private void miParkedKoppelen_Click(object sender, EventArgs e)
		{
			butConnectParkedBlock_Click (sender, e);
		}

		private void miParkedVerwijderen_Click(object sender, EventArgs e)
		{
			butDeleteParkedBlock_Click (sender, e);
		}

		private void miParkedSkuList_Click(object sender, EventArgs e)
		{
			ButDetailsParkedBlock_Click (sender, e);
		}
		private void grdBlockCount_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		} 

		/// <summary>
		/// Shows only a message text and does nothing else.
		/// </summary>
		private void butResult_Click(object sender, EventArgs e)
		{
			MessageBox.Show(GetString("UitslagNotYet"));   
		}

		/// <summary>
		/// Asks for an output format. The Windows printer produces a Crystal report with inventory
		/// and language parameters. The receipt printer produces a line-printer report fed with
		/// typed SQL parameters. Cancelling or any other choice shows nothing, and the dialog is
		/// disposed in every case.
		/// </summary>
		private void butInfo_Click(object sender, EventArgs e)
		{
			StringBuilder selectionFormula = new StringBuilder();
			
			string reportname = String.Empty;

			FormSelectOutputFormat printeropties = new FormSelectOutputFormat();
			if (printeropties.ShowDialog() == DialogResult.OK)
			{
				if (printeropties.PrinterType == FormSelectOutputFormat.PrinterTypes.WindowsPrinter)
				{
				
					reportname = NC("InventInfo");


					BlRepSelCrits brsc;

					AutoReportBase rapport;

					rapport = new AutoReportBase();
					rapport.ReportCode = reportname;

					rapport.MdiParent = MdiParent;
					rapport.ACARM = ACARM;

					brsc = rapport.SelCrits;

					if (brsc != null)
					{
						if (brsc.Contains(NC("LanguageId")))
						{
							BlRepSelCrit brscMenu = brsc["LanguageId"];
							brscMenu.Value = theCache.LanguageId.ToString();
						}

						if (brsc.Contains(NC("InventoryId")))
						{
							BlRepSelCrit brscSelectie = brsc["InventoryId"];
							brscSelectie.Value = currentInventory.InventoryId;
						}
					}

					CrystalDecisions.Shared.ParameterFields rrpFields = new CrystalDecisions.Shared.ParameterFields();

					CrystalDecisions.Shared.ParameterDiscreteValue pdet = new CrystalDecisions.Shared.ParameterDiscreteValue();
					CrystalDecisions.Shared.ParameterField prf = new CrystalDecisions.Shared.ParameterField();
					CrystalDecisions.Shared.ParameterValues pvet = new CrystalDecisions.Shared.ParameterValues();

					pdet.Value =currentInventory.InventoryId;
					pvet.Add(pdet);
					prf.ParameterFieldName = NC("@InventoryId");
					prf.CurrentValues = pvet;
					rrpFields.Add(prf);


					int langid = theCache.LanguageId;

					pdet = new CrystalDecisions.Shared.ParameterDiscreteValue();
					prf = new CrystalDecisions.Shared.ParameterField();
					pvet = new CrystalDecisions.Shared.ParameterValues();

					pdet.Value = langid;
					pvet.Add(pdet);
					prf.ParameterFieldName = NC("@languageid");
					prf.CurrentValues = pvet;
					rrpFields.Add(prf);

					rapport.ParameterFields = rrpFields;

					rapport.ShowReport();

				}
				else if (printeropties.PrinterType == FormSelectOutputFormat.PrinterTypes.ReceiptPrinter)
				{

					string sReportCode = NC("LPGtIPrt");
					// theCache is fetched again here before the language id is read.
					theCache = SecurityCache.GetInstance();
					int nLangCode = theCache.LanguageId;

					AutoReportLinePrinter rapport = new AutoReportLinePrinter();
					rapport.ReportCode = sReportCode;
					rapport.MdiParent = MdiParent;
					rapport.ACARM = ACARM;

					System.Collections.ArrayList sqlParams = new System.Collections.ArrayList();
					System.Data.SqlClient.SqlParameter p;

					p = new System.Data.SqlClient.SqlParameter();
					p.ParameterName = NC("@InventoryId"); p.SqlDbType = SqlDbType.Int;
					p.Value = currentInventory.InventoryId;
					sqlParams.Add(p);

					p = new System.Data.SqlClient.SqlParameter();
					p.ParameterName = NC("@LanguageId"); p.SqlDbType = SqlDbType.Int;
					p.Value = nLangCode;
					sqlParams.Add(p);

					rapport.ReportCode = sReportCode;

					rapport.Parameters = sqlParams;

					rapport.ShowReport();

				}
			}
			printeropties.Dispose();
		}

		/// <summary>
		/// Unsubscribes obj from SystemEvents.UserPreferenceChanged by rebuilding a matching
		/// delegate bound to obj. Because throwOnBindFailure is false, CreateDelegate gives null
		/// when no method matches, and removing null changes nothing.
		/// </summary>
		private void DisposeUpDown(System.Windows.Forms.UpDownBase obj)
		{
			SystemEvents.UserPreferenceChanged -= (UserPreferenceChangedEventHandler)Delegate.CreateDelegate(typeof(UserPreferenceChangedEventHandler), obj, NC("UserPreferenceChanged"), false, false); 

		}

		/// <summary>
		/// Reapplies the SKU filter from BepFilter and then recomputes the footer. Every row is
		/// first made visible again, so rows hidden by an earlier filter come back before the new
		/// filter is tested. The cells must hold ints, because the casts throw on DBNull.
		/// </summary>
		private void SkuListApplyRadioButtons()
		{
			int filter = BepFilter();

			Cursor = Cursors.WaitCursor;

			foreach (DataRow dr in grdSkuList.DataRows)
			{
				dr.Visible = true;
			}

			foreach (DataRow dr in grdSkuList.DataRows)
			{
				switch (filter)
				{
					// Differences = 2
					case 2: 
						// Filter 2 keeps only the differences. Stock 5 with 5 counted is hidden,
						// and stock 5 with 3 counted stays.
						if ((int)dr.Cells["InStockAmt"].Value == (int)dr.Cells["AmtCounted"].Value)
							dr.Visible = false;
						break;
					// Credit = 3
					case 3:
						// Filter 3 keeps only rows with zero stock and a nonzero count. Stock 0
						// with 2 counted stays, and stock 0 with 0 counted is hidden. Any other
						// filter value leaves every row visible.
						if ((int)dr.Cells["InStockAmt"].Value != 0 || (int)dr.Cells["AmtCounted"].Value == 0)
							dr.Visible = false;
						break;
					// Alles = 1
				}
			}
			SkuListFooter();
			Cursor = Cursors.Default;
		}

		/// <summary>
		/// Rebuilds the parked-blocks footer from all data rows, summing AmtCounted and NumRows. An
		/// empty grid is left with no footer rows at all.
		/// </summary>
		private void ParkedBlocksFooter()
		{
			int PBtotaalaantal_tld = 0;
			int PBtotaal_regels = 0;

			grdParkedBlocks.FooterRows.Clear();
			if (grdParkedBlocks.DataRows.Count > 0)
			{
				grdParkedBlocks.FooterRows.Add(PBLegeRegel);
				grdParkedBlocks.FooterRows.Add(PBTotaalRegel);

				PBTotaalRegel.Cells[NC("EntryDate")].Value = GetString("TOTAAL"); ;
				// The EntryDate cell gets a text viewer so that it can display the label string.
				PBTotaalRegel.Cells[NC("EntryDate")].CellViewerManager = new Xceed.Grid.Viewers.TextViewer();
				if (grdParkedBlocks.DataRows.Count > 0)
				{
					foreach (DataRow dr in grdParkedBlocks.DataRows)
					{
						PBtotaalaantal_tld = PBtotaalaantal_tld + (int)dr.Cells["AmtCounted"].Value;
						PBtotaal_regels = PBtotaal_regels + (int)dr.Cells["NumRows"].Value;
					}
				}
				PBTotaalRegel.Cells[NC("AmtCounted")].Value = PBtotaalaantal_tld;
				PBTotaalRegel.Cells[NC("NumRows")].Value = PBtotaal_regels;
			}
		}

		/// <summary>
		/// Rebuilds the block footer. Only blocks whose status is not null, Cancelled or Parked
		/// count toward the totals. For example, Completed 10/2, Cancelled 4/1 and Parked 3/1 give
		/// totals of AmtCounted 10 and NumRows 2.
		/// </summary>
		private void BlockCountFooter()
		{
			int BCtotaalaantal_tld = 0;
			int BCtotaal_regels = 0;
			grdBlockCount.FooterRows.Clear();
			if (grdBlockCount.DataRows.Count > 0)
			{
				grdBlockCount.FooterRows.Add(BCLegeRegel);
				grdBlockCount.FooterRows.Add(BCTotaalRegel);

				BCTotaalRegel.Cells[NC("EntryDate")].Value = GetString("TOTAAL");
				BCTotaalRegel.Cells[NC("EntryDate")].CellViewerManager = new Xceed.Grid.Viewers.TextViewer();
				if (grdBlockCount.DataRows.Count > 0)
				{
					foreach (DataRow dr in grdBlockCount.DataRows)
					{
						if ((dr.Cells["StatusSystemCode"].Value != DBNull.Value) && (!((string)dr.Cells["StatusSystemCode"].Value).Equals(NC("Cancelled"))) && (!((string)dr.Cells["StatusSystemCode"].Value).Equals(NC("Parked"))))
						{              
							BCtotaalaantal_tld = BCtotaalaantal_tld + (int)dr.Cells["AmtCounted"].Value;
							BCtotaal_regels = BCtotaal_regels + (int)dr.Cells["NumRows"].Value;
						}
					}
				}
				BCTotaalRegel.Cells[NC("AmtCounted")].Value = BCtotaalaantal_tld;
				BCTotaalRegel.Cells[NC("NumRows")].Value = BCtotaal_regels;
			}
		}
        
		/// <summary>
		/// Rebuilds the selections footer by summing six numeric columns over every data row,
		/// whether visible or not. The label goes in the Kenmerken column.
		/// </summary>
		private void SelectionsFooter()
		{
			int Stotaal = 0;
			int Stotaalnulvoorr = 0;
			int Stotaaltld = 0;
			int Stotaaltldaantallen = 0;
			int Stotaaladmvoorr = 0;
			int Stotaalverschil = 0;
   
			grdSelections.FooterRows.Clear();
   
			if (grdSelections.DataRows.Count > 0)
			{     
				grdSelections.FooterRows.Add(SLegeRegel);
				grdSelections.FooterRows.Add(STotaalRegel);
				STotaalRegel.Cells[NC("Kenmerken")].Value = GetString("TOTAAL");
				if (grdSelections.DataRows.Count > 0)
				{          
					foreach (DataRow dr in grdSelections.DataRows)
					{               
						Stotaal = Stotaal + (int)dr.Cells["Artikelen_In_Selectie"].Value;
						Stotaalnulvoorr = Stotaalnulvoorr + (int)dr.Cells["null_voorraad_artikelen"].Value;
						Stotaaltld = Stotaaltld + (int)dr.Cells["getelde_artikelen"].Value;
						Stotaaltldaantallen = Stotaaltldaantallen + (int)dr.Cells["getelde_aantallen"].Value;
						Stotaaladmvoorr = Stotaaladmvoorr + (int)dr.Cells["Administratieve_voorraad"].Value;
						Stotaalverschil = Stotaalverschil + (int)dr.Cells["Verschil"].Value;
					}
				}
				STotaalRegel.Cells["Artikelen_In_Selectie"].Value = Stotaal;
				STotaalRegel.Cells["null_voorraad_artikelen"].Value = Stotaalnulvoorr;
				STotaalRegel.Cells["getelde_artikelen"].Value = Stotaaltld;
				STotaalRegel.Cells["getelde_aantallen"].Value = Stotaaltldaantallen;
				STotaalRegel.Cells["Administratieve_voorraad"].Value = Stotaaladmvoorr;
				STotaalRegel.Cells["Verschil"].Value = Stotaalverschil;
			}
		}
		
		/// <summary>
		/// Rebuilds the SKU footer from visible rows only. A stock amount drawn in gray is left out
		/// of the stock total. For example, visible rows counted 2, 3 and 0 with stock 4 (gray), 1
		/// and 0 give AmtCounted 5 and InStockAmt 1.
		/// </summary>
		private void SkuListFooter()
		{
			int Atotaal = 0;
			int AtotTelling = 0;
			int AtotVoorraad = 0;    
			grdSkuList.FooterRows.Clear();
			if (grdSkuList.DataRows.Count > 0)
			{
				if (grdSkuList.DataRows.Count > 0)
				{
					foreach (DataRow dr in grdSkuList.DataRows)
					{
						if (dr.Visible == true)
						{
							Atotaal++;
							AtotTelling = AtotTelling + (int)dr.Cells["AmtCounted"].Value;
							if (dr.Cells["InStockAmt"].ForeColor != System.Drawing.Color.Gray)
							{
								AtotVoorraad = AtotVoorraad  + (int)dr.Cells["InStockAmt"].Value;
							}
						}
					}
				}
				// When filtering leaves no visible row, the footer stays cleared and no blank
				// total line is shown.
				if (Atotaal > 0)
				{
					grdSkuList.FooterRows.Add(ALegeRegel);
					grdSkuList.FooterRows.Add(ATotaalRegel);
					// The IsTrackable cell is hidden on the total row so that only the totals and
					// the label appear.
					ATotaalRegel.Cells[NC("IsTrackable")].Visible = false;
					ATotaalRegel.Cells[NC("AmtCounted")].Value = AtotTelling;
					ATotaalRegel.Cells[NC("InStockAmt")].Value = AtotVoorraad;
					ATotaalRegel.Cells[NC("KenmerkWaarden")].Value = GetString("TOTAAL");
				}
			}
		}
  
		/// <summary>
		/// Creates one blank row and one total row per grid. None of them can become current or
		/// selected, so selection and current-row moves pass over them. The same instances are
		/// cleared and re-added on every footer rebuild.
		/// </summary>
		private void MaakFooterRows()
		{
			BCLegeRegel = new TextRow();
			BCTotaalRegel = new ValueRow();
			BCLegeRegel.CanBeCurrent = false;
			BCLegeRegel.CanBeSelected = false;
			BCTotaalRegel.CanBeCurrent = false;
			BCTotaalRegel.CanBeSelected = false;

			SLegeRegel = new TextRow();
			STotaalRegel = new ValueRow();
			SLegeRegel.CanBeCurrent = false;
			SLegeRegel.CanBeSelected = false;
			STotaalRegel.CanBeCurrent = false;
			STotaalRegel.CanBeSelected = false;

			ALegeRegel = new TextRow();
			ATotaalRegel = new ValueRow(); 
			ALegeRegel.CanBeCurrent = false;
			ALegeRegel.CanBeSelected = false;
			ATotaalRegel.CanBeCurrent = false;
			ATotaalRegel.CanBeSelected = false;

			PBLegeRegel = new TextRow();
			PBTotaalRegel = new ValueRow();
			PBLegeRegel.CanBeCurrent = false;
			PBLegeRegel.CanBeSelected = false;
			PBTotaalRegel.CanBeCurrent = false;
			PBTotaalRegel.CanBeSelected = false; 
		}
					
		/// <summary>
		/// Details need exactly one selected parked block, while connect and delete need at least
		/// one. Connect is switched off again once the inventory is Cancelled or Completed, but
		/// delete stays available. SetAccessStatus runs last, so any Enabled value it sets is
		/// final.
		/// </summary>
		private void grdParkedBlocks_SelectedRowsChanged(object sender, EventArgs e)
		{
			if (grdParkedBlocks.SelectedRows.Count == 1)
			{
				ButDetailsParkedBlock.Enabled=true;
				miParkedSkuList.Enabled = true;
			}
			else
			{
				ButDetailsParkedBlock.Enabled=false;
				miParkedSkuList.Enabled = false;
			}
			if (grdParkedBlocks.SelectedRows.Count == 0)
			{
				butConnectParkedBlock.Enabled = false;
				butDeleteParkedBlock.Enabled = false;
				miParkedKoppelen.Enabled = false;
				miParkedVerwijderen.Enabled = false;
			}
			else
			{
				butConnectParkedBlock.Enabled = true;
				butDeleteParkedBlock.Enabled = true;
				miParkedKoppelen.Enabled = true;
				miParkedVerwijderen.Enabled = true;
			}                 
			if (InventoryStatusSystemCode.Equals(NC("Cancelled")) || InventoryStatusSystemCode.Equals(NC("Completed")))
			{
				butConnectParkedBlock.Enabled = false;
				miParkedKoppelen.Enabled = false;
			}
			SetAccessStatus();
		}
		
		/// <summary>
		/// Acts on the first selected selection row only. A volgorde above 1 disables details and
		/// delete and leaves the SKU-list controls as they were. Removal also requires an inventory
		/// that is neither Cancelled nor Completed. With no selection nothing changes and
		/// SetAccessStatus is not called.
		/// </summary>
		private void grdSelections_SelectedRowsChanged(object sender, EventArgs e)
		{
			if (grdSelections.SelectedRows.Count > 0)
			{
				DataRow dr = (DataRow)grdSelections.SelectedRows[0];
				
				// Verbied aanpassen / verwijderen
				if((int)dr.Cells["volgorde"].Value > 1)
				{
					butDetailsSelection.Enabled = false;
					miSelectionsDetails.Enabled = false;
					butRemoveSelection.Enabled = false;
					miSelectionsDelete.Enabled = false;
				}
				else
				{
					miSelectionsSkuList.Enabled = true;
					miSelectionsDetails.Enabled = true;
					butDetailsSelection.Enabled = true;
					butSkuListOfSelection.Enabled = true;
					if (!InventoryStatusSystemCode.Equals(NC("Cancelled")) && !InventoryStatusSystemCode.Equals(NC("Completed")))
					{
						butRemoveSelection.Enabled = true;
						miSelectionsDelete.Enabled = true;
					}
				}
                
				SetAccessStatus();
			}
		}

		private void grdBlockCount_SelectedRowsChanged(object sender, EventArgs e)
		{
			// Every action is disabled first, so each selection change starts from a known state.
			butBlockExpired.Enabled = false;  
			butBlockReady.Enabled = false; 
			butParkBlock.Enabled= false;
			butBlockDetails.Enabled = false;
		
			miBlockCancelled.Enabled = false;  
			miBlockPark.Enabled = false; 
			miBlockReady.Enabled = false;
			miBlockSkuList.Enabled = false;

			if (grdBlockCount.SelectedRows.Count == 1)
			{
				butBlockDetails.Enabled = true;
				miBlockSkuList.Enabled = true;
			}

			// State actions turn on when the inventory is still open and at least one selected
			// block is not Cancelled, Parked or Completed. Selecting only a Parked and a Completed
			// block leaves them off, and adding any other block turns them on.
			if (!InventoryStatusSystemCode.Equals(NC("Cancelled")) && !InventoryStatusSystemCode.Equals(NC("Completed")))
			{
				if (grdBlockCount.SelectedRows.Count > 0)
				{
					foreach (DataRow dr in grdBlockCount.SelectedRows)
					{            
						if (((string)dr.Cells["StatusSystemCode"].Value != NC("Cancelled")) && ((string)dr.Cells["StatusSystemCode"].Value != NC("Parked")) && ((string)dr.Cells["StatusSystemCode"].Value != NC("Completed")))
						{  
							butBlockExpired.Enabled = true;  
							butBlockReady.Enabled = true; 
							butParkBlock.Enabled= true;
							miBlockCancelled.Enabled = true;  
							miBlockPark.Enabled = true; 
							miBlockReady.Enabled= true;         
							break;
						}
					}
				}
			}

			SetAccessStatus();
		}

		/// <summary>
		/// Moves the FormInventorySkuList in sender to the grid row offset from the first selected
		/// row, for example -1 or +1. CurrentGrid must have at least one selected row. A target
		/// index outside the rows changes nothing. It returns false only when both specialid and
		/// spectype end up -1.
		/// </summary>
		private bool SkuList_NextPrevClick(object sender, int offset)
		{
			int specialid = -1;
			int spectype = 1;
			FormInventorySkuList sourceform;
			sourceform = (FormInventorySkuList)sender;

			GridControl grd = CurrentGrid();

			DataRow tmpRow = (DataRow)grd.SelectedRows[0];
			int i = tmpRow.Index;
			i = i + offset;
			if (i >= 0 && i < grd.DataRows.Count)
			{
				tmpRow = (DataRow)grd.DataRows[i];
				
				// On the Selections tab, a row with volgorde above 1 has no id; it is tracked by
				// its volgorde value in spectype instead.
				if (currentTabBlad == TabBladen.Selections && (int)tmpRow.Cells["volgorde"].Value > 1)
				{
					specialid = -1;
					spectype = (int)tmpRow.Cells["volgorde"].Value;
				}
				else
				{
					specialid = CurrentId(tmpRow);
					spectype = 1;
				}
				if (specialid != -1)
				{
					FocusRegel(grd, specialid);   
					sourceform.CurrentId = specialid;
					sourceform.SpecialType = spectype;
					sourceform.LabelText = CurrentInfo(tmpRow);
					// Prev and next follow the target index. With 5 rows and a target index of 4,
					// prev is enabled and next is disabled.
					sourceform.PrevEnabled = (i >= 1);
					if (i < (grd.DataRows.Count - 1))
						sourceform.NextEnabled = true;
					else sourceform.NextEnabled = false;
				}
				else if (spectype != -1) // Harde Regel
				{
					grd.SelectedRows.Clear();
					foreach (DataRow dr in grd.DataRows)
					{
						if ((int)dr.Cells["volgorde"].Value == spectype)
						{
							grd.SelectedRows.Add(dr);
							grd.CurrentRow = dr;
							grd.Focus();
							sourceform.CurrentId = -1;
							sourceform.SpecialType = spectype;
							sourceform.LabelText = dr.Cells["Kenmerken"].Value.ToString(); 
							sourceform.PrevEnabled = (i >= 1);
							if (i < (grd.DataRows.Count - 1))
							{
								sourceform.NextEnabled = true;
								break;
							}
							else
							{
								sourceform.NextEnabled = false;
								break;
							}
						}
					}
				}               
				// The tab's current id takes specialid, so it becomes -1 after moving to a row
				// without an id. The AllSkus tab keeps no id.
				if (currentTabBlad == TabBladen.AllSkus)
				{ 
				}
				else if (currentTabBlad == TabBladen.Selections)
				{
					currentSelectionId = specialid;
				}
				else if (currentTabBlad == TabBladen.ParkedBlocks)
				{
					currentBlockId = specialid;
				}
				else if (currentTabBlad == TabBladen.InventoryBlocks)
				{
					currentBlockId = specialid;
				}
			}
			return specialid != -1 || spectype != -1;
		} 
	}
}
