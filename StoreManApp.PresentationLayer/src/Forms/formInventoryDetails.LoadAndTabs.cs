/*
 * Loads and drives the inventory detail form. On load it reads the security cache, caches status
 * descriptions and records each tab's index. It then either reads an existing inventory (view or
 * edit mode) or prepares a blank one with the default reason (add mode), and localizes every
 * caption and tooltip. Tabs are filled lazily: changing the selected tab maps its index to a
 * TabBladen value and loads that tab's grid only while its isTabLoaded flag is false, and
 * ResetAllTabs clears those flags. The status history grid gets an icon column, tooltips and
 * per-row remark editing. The block buttons change the status of the selected blocks, and the two
 * ShowArtikelLijst overloads open a modal SKU list for the selected row, using currentTabBlad to
 * pick its id and label.
 */
#region Using
using System;
using System.Windows.Forms;
using System.Drawing;
using LORROLIO.Support.PresentationLayer;
using StoreManApp.BusinessLayer;
#endregion

namespace StoreManApp.PresentationLayer.Forms
{
    public partial class formInventoryDetails : StoreManBaseForm
    {
        /// <summary>
        /// Runs when the form loads, and the order of its steps matters. theCache must be set
        /// before anything reads LanguageId or EmployeeId, and the four tab indices must be stored
        /// before SetCurrentTabBlad compares the selected index against them.
        /// </summary>
        private void FormInventoryDetails_Load(Object sender, EventArgs e)
        {

            try
            {
                // Every later step reads LanguageId or EmployeeId from this instance, so it is
                // fetched first.
                theCache = LORROLIO.Support.BusinessLayer.SecurityCache.GetInstance();

                // Load the status descriptions
                //
                gblStatus = new BlStatus();
                // gblStatus keeps these descriptions for the life of the form; cel_MouseEnter asks
                // it for the long text of an icon code whenever the mouse enters a status icon
                // cell.
                gblStatus.LoadStatusDescs(theCache.LanguageId,NC("SelectInventory"));

                // The four grids that offer a context menu all show the same cursor as a hint.
                grdBlockCount.Cursor = LORROLIOCursors.ContextMenuCursor;
                grdParkedBlocks.Cursor = LORROLIOCursors.ContextMenuCursor;
                grdSelections.Cursor = LORROLIOCursors.ContextMenuCursor;
                grdSkuList.Cursor = LORROLIOCursors.ContextMenuCursor;

                // Fill the footers of the grids.
                //
                MaakFooterRows();


                // FIll the indices:
                tabIndexBlokTel =  tabControl1.TabPages.IndexOf(tabBlockCount);
                // These positions let SetCurrentTabBlad and the isTabLoaded array map a tab page
                // position to its grid; IndexOf returns -1 for a page that is not in the control.
                tabIndexSelecties = tabControl1.TabPages.IndexOf(tabSelections);
                tabIndexParked = tabControl1.TabPages.IndexOf(tabParkedBlocks);
                tabIndexArticle = tabControl1.TabPages.IndexOf(tabSkuList);
                 


                // Show the grids with its current (default) presentations.
                //
                this.Cursor = Cursors.WaitCursor;

                // Get the New (starting) state of a Block
                newStatus = new BlStatus();
                // newStatus holds the starting status of a block. Its id is looked up by condition
                // first and the full record is then loaded by that id, so LoadById must follow the
                // id assignment.
                newStatus.StatusId = newStatus.GetConditionStatusId(NC("New"));
                newStatus.LoadById();

                
                // View and edit modes read an existing inventory; the else branch, add mode,
                // builds a blank one instead.
                if (FormStatus != FormStatuses.AddMode) // the form is loaded in view or edit mode.
                {
                    // With inventoryId -1 no header is loaded, the description fields stay empty
                    // and the current tab is not resolved here.
                    if (inventoryId != -1)  // the form has a valid inventoryId as argument
                    {
                        // Load the inventory-header
                        BlInventory theInventory = new BlInventory();
                        theInventory.InventoryId = inventoryId;
                        theInventory.LanguageId = theCache.LanguageId;
                        // LoadById reports whether the row exists; on false nothing is shown and
                        // InventoryStatusSystemCode keeps its earlier value.
                        bool isFound = theInventory.LoadById();
                        if (isFound)
                        {
                            // InventoryStatusSystemCode is read later, for example by
                            // LoadParkedGrid, to decide whether parked blocks may still be
                            // connected.
                            InventoryStatusSystemCode = theInventory.StatusSystemCode;
                            // show the inventory-header
                            ShowInventory(theInventory);
                            // Get the current active tab
                            SetCurrentTabBlad();
                        }
                    }

                    // Disable browsing past the ends of the list
                    if (idsArraySelIx >= idsArray.Count - 1)
                    {
                        // idsArraySelIx is this inventory's position in idsArray. With five ids,
                        // position 4 disables the previous button and position 0 disables the next
                        // one, while positions 1 to 3 leave both enabled. With a single id,
                        // position 0 disables both.
                        butPreviousInventory.Enabled = false;
                    }
                    if (idsArraySelIx <= 0)
                    {
                        butNextInventory.Enabled = false;
                    }
                }
                else // FormStatus == Newmode 
                {
                    // in Add-mode set some inventory fields   
                    currentInventory = new BlInventory();
                    currentInventory.LanguageId = theCache.LanguageId;
                    // InventoryId -1 marks an inventory that has no stored row yet.
                    currentInventory.InventoryId = -1;
                    InventoryStatusSystemCode = NC("New");

                    // Find the default reason
                    BlInventoryReason defaultReason = new BlInventoryReason();
                    defaultReason.LanguageId = theCache.LanguageId;
                    // If no default reason is found, inventoryReasonId and txtReason keep their
                    // earlier values.
                    bool found = defaultReason.LoadDefaultInventoryReason();
                    if (found)
                    {
                        inventoryReasonId = defaultReason.InventoryReasonId;
                        txtReason.Text = defaultReason.InventoryReasonDesc;
                    }
                    // Called with null because the blank inventory has no blocks yet.
                    UpdateBlockCount(null);
                }

                // returnstatus carries the caller's window size and location so this form opens
                // over it; when it is null the form keeps its designer size and position.
                if (returnstatus != null) // Position the screen in the size and position of the caller
                {
                    this.Size = returnstatus.WindowSize;
                    this.Location = returnstatus.WindowLocation;
                }

                //------------------------------------------
                // Give all controls meaningful label
                //------------------------------------------
                // show / edit
                lblDescr.Text = GetString("Omschrijving"); 
                // The same ANNULEREN key is used for the block cancel button, the inventory cancel
                // button and the block cancel menu item, so all three always show the same text.
                lblAlleenInfo.Text = GetString("AleenInfo"); 
                lblDatum.Text = GetString("Datum"); 
                lblAantalBlokken.Text = GetString("AantalBlokken"); 
                lblReden.Text = GetString("Reden"); 
                lblParked.Text = GetString("Geparkeerd"); 
                lblBlokken.Text = GetString("lblBlokken");

                // buttons
                // InventoryBlock screen
                butAddBlock.Text = GetString("butAddBlock"); 
                butBlockExpired.Text = GetString("ANNULEREN"); 
                butBlockReady.Text = GetString("butBlockReady"); 
                butParkBlock.Text = GetString("butParkBlock"); 
                butBlockDetails.Text = GetString("butBlockDetails"); 

                // sku-list screen   
                lblArtList.Text = GetString("lblArtList");
                grpShow.Text = GetString("grpShow");
                            
                // buttons for both screens 
                butInventoryReady.Text = GetString("butInventoryReady"); 
                butInventoryExpired.Text = GetString("ANNULEREN"); 
                butResult.Text = GetString("butResult"); 
                butInfo.Text = GetString("butInfo"); 
                butPreviousInventory.Text = GetString("butPreviousInventory"); 
                butNextInventory.Text = GetString("butNextInventory");
                butOK.Text = GetString("butOKAanmaken");
                butCloseScreen.Text = GetString("butCloseScreen");

                // tabbladen
                tabBlockCount.Text = GetString("tabBlockCount"); 
                tabParkedBlocks.Text = GetString("tabParkedBlocks"); 
                tabSelections.Text = GetString("tabSelections"); 
                // The SKU list tab takes its caption from the AllCounted key rather than a key
                // named after the tab.
                tabSkuList.Text = GetString("AllCounted");                
                
                // groupboxen on inventory screen
                groupBox1.Text = GetString("groupBox1"); 
                grpStatus.Text = GetString("grpStatus");

                // tabbladen inventoryBlok Selections
                lblSelSel.Text = GetString("lblSelSel"); 
                butAddSelection.Text = GetString("butAddSelection"); 
                butRemoveSelection.Text = GetString("butRemoveSelection"); 
                butDetailsSelection.Text = GetString("butDetailsSelection"); 
                butSkuListOfSelection.Text = GetString("butSkuListOfSelection"); 

                // tabbladen inventoryBlok Parked
                lblInvPark.Text = GetString("lblInvPark"); 
                butConnectParkedBlock.Text = GetString("butConnectParkedBlock"); 
                butDeleteParkedBlock.Text = GetString("butDeleteParkedBlock"); 
                ButDetailsParkedBlock.Text = GetString("ButDetailsParkedBlock");    
            
                // Context menu tab Selections
                miSelectionsDetails.Text = GetString("FIDmiSelectionsDetails");
                miSelectionsAdd.Text = GetString("FIDmiSelectionsAdd");
                miSelectionsDelete.Text = GetString("FIDmiSelectionsDelete");
                miSelectionsSkuList.Text = GetString("FIDmiSelectionsSkuList");
             
                // Context menu tab BlockCount
                miBlockReady.Text = GetString("FIDmiBlockReady");
                miBlockCancelled.Text = GetString("ANNULEREN");
                miBlockAdd.Text = GetString("FIDmiBlockAdd");
                miBlockPark.Text = GetString("FIDmiBlockPark");
                miBlockSkuList.Text = GetString("FIDmiBlockSkuList");

                // Context menu tab SkUlist
                butSkuListPrint.Text = GetString("FIDmiSkuListPrint");
                miSkuListPrint.Text = GetString("FIDmiSkuListPrint");

                // Context menu tab Parked Blocks
                miParkedKoppelen.Text = GetString("FIDmiParkedKoppelen");
                miParkedVerwijderen.Text = GetString("FIDmiParkedVerwijderen");
                miParkedSkuList.Text = GetString("FIDmiParkedSkuList");

                // The two radiobuttons
                rbCharactiristics.Text = GetString("FIDrbCharactiristics");
                rbDescription.Text = GetString("FIDrbDescription");

                // The three radiobuttons on tab sku list of inventoryblock
                rbVersch0Voorraad.Text = GetString("VERSCHILLENMET0VOORRAAD");
                rbAlleVerschillen.Text = GetString("ALLEVERSCHILLEN");
                rbAlleArtikelen.Text = GetString("ALLEARTIKELEN");

                // Tool tip teksten
                ttButtons.SetToolTip(butResult, GetString("ttUitslagInv"));
                ttButtons.SetToolTip(butInfo, GetString("ttDetailInfo"));
                ttButtons.SetToolTip(butParkBlock, GetString("ttParksel")); 
                ttButtons.SetToolTip(butBlockDetails, GetString("ttDetSelBlock"));
                ttButtons.SetToolTip(butBlockReady, GetString("ttSelBlockReady"));				
                ttButtons.SetToolTip(butBlockExpired, GetString("ttSelBLockCancel")); 
                ttButtons.SetToolTip(butAddBlock, GetString("ttAddBlocks"));             
                ttButtons.SetToolTip(rbDescription, GetString("ttShowDescr"));
                ttButtons.SetToolTip(rbCharactiristics, GetString("ttShowChatics"));
                ttButtons.SetToolTip(butSkuListPrint, GetString("ttPrintlist"));
                ttButtons.SetToolTip(butSkuListOfSelection, GetString("ttShowList"));
                ttButtons.SetToolTip(butNextInventory, GetString("ttShowNext"));
                ttButtons.SetToolTip(butPreviousInventory, GetString("ttShowPrevious"));
                ttButtons.SetToolTip(butInventoryReady, GetString("ttInvReady"));				
                ttButtons.SetToolTip(butInventoryExpired, GetString("ttInvCancelled")); 
                ttButtons.SetToolTip(butCloseScreen, GetString("ttCloseWindow"));
                  
                this.Cursor = Cursors.Default;
              
            }
            catch(Exception ec)
            {
                // After the message is shown, the exception is rethrown to the code that raised
                // Load.
                MessageBox.Show(ec.Message);
                throw(ec);
            }
        }


        /// <summary>
        /// Show the inventory-data
        /// </summary>
        /// <param name="theInventory">Object with the Inventory data</param>
        private void ShowData(BlInventory theInventory)
        {
            txtDescription.Text = theInventory.InventoryDesc;
            chkInfo.Checked = theInventory.IsForInfoOnlyBool;
            dtInvent.Value = theInventory.CreationDate;
            txtReason.Text = theInventory.InventoryReasonDesc;
            // The reason id is kept next to the shown text because txtReason shows only the
            // description.
            inventoryReasonId = theInventory.InventoryReasonId;
            // The window title is the localized DetailInvent format string, filled with the cooked
            // inventory number as argument 0 and the status description as argument 1.
            this.Text = String.Format(GetString("DetailInvent"), theInventory.InventoryNrCooked, theInventory.StatusDesc);
        }

        /// <summary>
        /// Request a list of changes of the status and show it, together with the icon without a header in the first column
        /// </summary>
        /// <param name="theInventory">The object with the inventoryid</param>
        private void RefreshStatusList(BlInventory theInventory)
        {
            // Every column of the InventoryStatus table used below is addressed by name:
            // TransactionStatusId, IconCode, EmployeeId, TransactionDate, LogName and Remark.
            System.Data.DataSet newDataSet = theInventory.GetStatusList();
  
            System.Data.DataView dv = new System.Data.DataView(newDataSet.Tables["InventoryStatus"]);
            // The view is sorted on the transaction date, and the grid column for that date is
            // also given a descending sort direction further down.
            dv.Sort = NC( "TransactionDate");
            grdStatusChanges.ReadOnly = true;
            grdStatusChanges.DataSource = dv;
            // ValueMember makes SelectedValue return the TransactionStatusId of the selected row,
            // which GrdStatusCellRemark_ValueChanged casts to int.
            grdStatusChanges.ValueMember = NC("TransactionStatusId");
            grdStatusChanges.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;

            //Fill the right column with an icon, corresponding with the code
            if (grdStatusChanges.Columns["StatusIcon"] == null)
            {
                // The unbound icon column is added only when it is absent, so a repeated refresh
                // does not add a second one. VisibleIndex 0 puts it first, and the empty title
                // leaves its header blank.
                Xceed.Grid.Column column2 = new Xceed.Grid.Column(NC("StatusIcon"),typeof( Bitmap ) );
                column2.Title = "";
                column2.Width = 16;
                grdStatusChanges.Columns.Add(column2);
                grdStatusChanges.Columns["StatusIcon"].VisibleIndex = 0;
            }   

            // The id, icon code and employee id stay in the grid but hidden, because the loop
            // below reads them from each row.
            grdStatusChanges.Columns[NC( "TransactionStatusId")].Width = 20;
            grdStatusChanges.Columns["TransactionStatusId"].Visible = false;

            grdStatusChanges.Columns[NC( "IconCode")].Width = 20;
            grdStatusChanges.Columns["IconCode"].Visible = false;

            grdStatusChanges.Columns[NC( "EmployeeId")].Visible = false;

            grdStatusChanges.Columns[NC( "TransactionDate")].SortDirection = Xceed.Grid.SortDirection.Descending;
            grdStatusChanges.Columns[NC( "TransactionDate")].Title = GetString ("Boekdatum");
            // Format g shows the date with a short time.
            grdStatusChanges.Columns[NC( "TransactionDate")].FormatSpecifier = NC("g");
            grdStatusChanges.Columns["TransactionDate"].HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
            grdStatusChanges.Columns[NC( "TransactionDate")].Width = 90;

            grdStatusChanges.Columns[NC( "LogName")].Title = GetString ("Medewerker");
            grdStatusChanges.Columns[NC( "LogName")].Width = 90;

            grdStatusChanges.Columns[NC( "Remark")].Title = GetString ("Opmerking");
            grdStatusChanges.Columns[NC( "Remark")].Width = 300;

            // To make the cells with the images in column status olny visible (and not readonly)
            foreach(Xceed.Grid.DataRow dr in grdStatusChanges.DataRows)
            {
                // Each row's bitmap comes from BlStatus.StatusBitmap applied to the row's IconCode
                // cell and is written into the unbound icon cell.
                dr.Cells["StatusIcon"].Value = BlStatus.StatusBitmap((string) dr.Cells ["IconCode"].Value) ;

                // show the long version of status in a tooltip
                dr.Cells["StatusIcon"].MouseEnter  += new System.EventHandler(cel_MouseEnter);
                // The enter and leave handlers on each icon cell set and clear the grid-wide
                // status tooltip.
                dr.Cells["StatusIcon"].MouseLeave  += new System.EventHandler(cel_MouseLeave);

                //  if the status is transferable then allow to change the remark. But only of the user is the creator of the status
                if ((int) dr.Cells["EmployeeId"].Value == theCache.EmployeeId && 
                    theInventory.StatusSystemCode != NC("Completed") && 
                    theInventory.StatusSystemCode != NC("Cancelled"))
                {               
                    // A remark becomes editable only when the logged-in employee created that
                    // status entry and the inventory is neither Completed nor Cancelled. Every
                    // other cell keeps the grid's read-only setting.
                    dr.Cells["Remark"].ReadOnly = false;
                    // Each edit to an unlocked remark is written back at once through this
                    // handler.
                    dr.Cells["Remark"].ValueChanged += new EventHandler(GrdStatusCellRemark_ValueChanged);
                }
            }           
        }

        /// <summary>
        /// Saves an edited remark. The row and its id are taken from the grid's selection rather
        /// than from sender, so the edited cell is assumed to be in the first selected row. The
        /// handler is detached while the update runs and reattached afterwards, so the two lines
        /// around the update must stay paired.
        /// </summary>
        private void GrdStatusCellRemark_ValueChanged(object sender, EventArgs e)
        {
            int transactionStatusId = (int) grdStatusChanges.SelectedValue;
            Xceed.Grid.DataRow dr = (Xceed.Grid.DataRow) grdStatusChanges.SelectedRows[0];
            dr.Cells["Remark"].ValueChanged -= new EventHandler(GrdStatusCellRemark_ValueChanged);

            string newRemark = (string)dr.Cells["Remark"].Value;
            BlTransactionStatus.UpdTransactionStatusRemark(transactionStatusId, newRemark);
            dr.Cells["Remark"].ValueChanged += new EventHandler(GrdStatusCellRemark_ValueChanged);
        }

        /// <summary>
        /// Opens the SKU list dialog with a special type and label supplied by the caller instead
        /// of values read from the row, and does nothing when no row is selected. The selected row
        /// only decides the browse buttons: in a three-row grid, row 0 enables only Next, row 1
        /// enables both, and row 2 enables only Prev.
        /// </summary>
        private void ShowArtikelLijst(Xceed.Grid.GridControl grd, int nSpecialType, string sLabel)
        {
            if (grd.SelectedRows.Count > 0)
            {
                Xceed.Grid.DataRow dr = (Xceed.Grid.DataRow)grd.SelectedRows[0];
                FormInventorySkuList temp = new FormInventorySkuList();
                temp.Hoofd = this;
                temp.InventoryId = inventoryId;
                temp.InventoryNr = currentInventory.InventoryNrCooked;
                temp.LanguageId = theCache.LanguageId;
                temp.VanTabBlad = currentTabBlad;
                temp.SpecialType = nSpecialType;
                temp.LabelText = sLabel;
                // The subscription lets this form handle the dialog's NextPrevClick event in
                // SkuList_NextPrevClick while the dialog is open.
                temp.NextPrevClick  += new FormInventorySkuList.NextPrevClickHandler(this.SkuList_NextPrevClick);
                temp.PrevEnabled = dr.Index >= 1;

                if (dr.Index < grd.DataRows.Count - 1)
                {
                    temp.NextEnabled = true;
                }
                else
                {  temp.NextEnabled =  false;}

                // ShowDialog blocks until the dialog closes; a form shown modally is not disposed
                // on close, so it is disposed here.
                temp.ShowDialog();
                temp.Dispose();
            }
        }

        /// <summary>
        /// Works like the overload above, except that the id and label come from the selected row
        /// through CurrentId and CurrentInfo. Both of those switch on currentTabBlad, so callers
        /// must set it to match the grid passed in, as butBlockDetails_Click does.
        /// </summary>
        private void ShowArtikelLijst(Xceed.Grid.GridControl grd)
        {
            if (grd.SelectedRows.Count > 0)
            {
                Xceed.Grid.DataRow dr = (Xceed.Grid.DataRow) grd.SelectedRows[0];
                FormInventorySkuList temp = new FormInventorySkuList();
                temp.Hoofd = this;
                temp.InventoryId = inventoryId;
                temp.InventoryNr = currentInventory.InventoryNrCooked;
                temp.LanguageId = theCache.LanguageId;
                temp.VanTabBlad = currentTabBlad;
                temp.CurrentId = CurrentId(dr);
                temp.LabelText = CurrentInfo(dr);
                temp.NextPrevClick += new FormInventorySkuList.NextPrevClickHandler(SkuList_NextPrevClick);
                temp.PrevEnabled = dr.Index >= 1;
                if (dr.Index < grd.DataRows.Count - 1)
                { temp.NextEnabled = true;}
                else
                { temp.NextEnabled = false;}
                temp.ShowDialog();
                temp.Dispose();
            }
        }

        /// <summary>
        /// Reads the selection id on the Selections tab and the block id on both block tabs; on
        /// AllSkus, or any unlisted value, it returns -1.
        /// </summary>
        private int CurrentId(Xceed.Grid.DataRow rij)
        {
            int InventoryBlockOrSelectionId = -1;
            switch (currentTabBlad)
            {
                case TabBladen.Selections: 
                    InventoryBlockOrSelectionId  =  (int) rij.Cells ["InventorySelectionId"].Value;
                    break;
                case TabBladen.ParkedBlocks:
                    InventoryBlockOrSelectionId =  (int) rij.Cells ["InventoryBlockId"].Value;
                    break;
                case TabBladen.InventoryBlocks:
                    InventoryBlockOrSelectionId =  (int) rij.Cells ["InventoryBlockId"].Value;
                    break;
                case TabBladen.AllSkus:
                    break;
            }
            return InventoryBlockOrSelectionId;
        }

        /// <summary>
        /// Builds the dialog label from localized format strings. Selections show their number,
        /// parked blocks their original number and description, and inventory blocks their number
        /// and description. An inventory block also gets a suffix when it is Cancelled or Parked; a
        /// status matches at most one check, so at most one suffix is added. AllSkus gives an empty
        /// string.
        /// </summary>
        private string CurrentInfo(Xceed.Grid.DataRow rij)
        {
            string info = "";
            switch (currentTabBlad)
            {               
                case TabBladen.Selections: 
                    info = String.Format(GetString("SelectieAant"),(int) rij.Cells ["InventorySelectionNr"].Value);
                    break;
                case TabBladen.ParkedBlocks:
                    info = String.Format(GetString("GEPARKEERDBLOK01"),
                                        (int) rij.Cells ["OriginalBlockNr"].Value,
                                        (string) rij.Cells ["InventoryBlockDesc"].Value);
                    break;
                case TabBladen.InventoryBlocks:
                    info = String.Format(GetString("BLOK01"),
                                        (int) rij.Cells ["InventoryBlockNr"].Value,
                                        (string) rij.Cells ["InventoryBlockDesc"].Value);
                    if ((string) rij.Cells ["StatusSystemCode"].Value == NC("Cancelled"))
                    {
                        info = info + " - " + GetString("VERVALLEN");
                    }
                    if ((string) rij.Cells ["StatusSystemCode"].Value == NC("Parked"))
                    {
                        info = info + " - " + GetString("GEPARKEERD"); 
                    }
                    break;
                case TabBladen.AllSkus:
                    break;
            }
            return info;
        }

        /// <summary>
        /// Forces currentTabBlad to InventoryBlocks so CurrentId and CurrentInfo read the block
        /// grid's columns, whichever tab set it last. The list opens only when GetCurrentBlockId
        /// does not return -1.
        /// </summary>
        private void butBlockDetails_Click(object sender, EventArgs e)
        {
            currentTabBlad = TabBladen.InventoryBlocks;
            if (GetCurrentBlockId() != -1)
            {
                ShowArtikelLijst(grdBlockCount);
            }
        }

        /// <summary>
        /// Cancels the selected blocks after a yes/no confirmation, skipping rows that are already
        /// Cancelled or Completed. The status cell is updated and the count cell greyed only when
        /// StatusChange succeeds. The change notification and the disabling of the block buttons
        /// and menu items happen for every eligible row either way.
        /// </summary>
        private void butBlockExpired_Click(object sender, EventArgs e)
        {
            DialogResult r = MessageBox.Show(GetString("WILTUDITBLOKANNULEREN") + "\n" + 
                                    GetString("GEGEVENSWORDENVERWIJDERD"),
                                    GetString("Vraag"),
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            // Answering No, or having no row selected, leaves everything unchanged.
            if (r == DialogResult.Yes && grdBlockCount.SelectedRows.Count > 0)
            {
                int inventoryBlockId;
                string StatusSystemCode;
                foreach (Xceed.Grid.DataRow dr in grdBlockCount.SelectedRows)
                {
                    inventoryBlockId  = (int) dr.Cells["InventoryBlockId"].Value;
                    StatusSystemCode = dr.Cells["StatusSystemCode"].Value.ToString();
                    if (!StatusSystemCode.Equals(NC("Cancelled")) && !StatusSystemCode.Equals(NC("Completed")))
                    {
                        // A new business object is built for each row and given the inventory and
                        // block ids before StatusChange is called.
                        BlInventoryBlock temp = new BlInventoryBlock();
                        temp.InventoryId = currentInventory.InventoryId;
                        temp.InventoryBlockId = inventoryBlockId;
                        if (temp.StatusChange(NC("Cancelled")))
                        {
                            dr.Cells["StatusSystemCode"].Value = NC("Cancelled");
                            dr.Cells["AmtCounted"].BackColor = Color.LightGray;
                        }
                        // To get the inform buttons back
                        IetsGewijzigd(NC("Changed"));
                        butBlockExpired.Enabled = false;
                        butBlockReady.Enabled = false;
                        butParkBlock.Enabled = false;
                        miBlockCancelled.Enabled = false;
                        miBlockPark.Enabled = false;
                        miBlockReady.Enabled = false;
                    }
                }
                // Icons, per-row edit protection and footer totals are rebuilt once after the
                // loop, from the status cells written inside it.
                ReassignIcons();
                ProtectBlockGridPerRow();
                BlockCountFooter();
            }
        }

        /// <summary>
        /// Marks the selected blocks Completed, skipping rows that are already Cancelled or
        /// Completed and handling the buttons the same way as butBlockExpired_Click. There is no
        /// confirmation here, the count cell gets a transparent back colour instead of grey, and
        /// the footer is not recomputed.
        /// </summary>
        private void butBlockReady_Click(object sender, EventArgs e)
        {
            if (grdBlockCount.SelectedRows.Count > 0)
            {
                int inventoryBlockId;
                string StatusSystemCode;
                foreach (Xceed.Grid.DataRow dr in grdBlockCount.SelectedRows)
                {
                    inventoryBlockId  = (int) dr.Cells   ["InventoryBlockId"].Value;
                    StatusSystemCode  = dr.Cells["StatusSystemCode"].Value.ToString();
                    if (!StatusSystemCode.Equals(NC("Cancelled")) &&
                        !StatusSystemCode.Equals(NC("Completed")))
                    {
                        BlInventoryBlock temp = new BlInventoryBlock();
                        temp.InventoryId = currentInventory.InventoryId;
                        temp.InventoryBlockId = inventoryBlockId;
                        if (temp.StatusChange(NC("Completed")))
                        {
                            dr.Cells["StatusSystemCode"].Value = NC("Completed");
                            dr.Cells ["AmtCounted"].BackColor = Color.Transparent;
                        }
                        // To get the inform buttons back
                            
                        IetsGewijzigd(NC("Changed"));
                        butBlockExpired.Enabled = false;
                        butBlockReady.Enabled = false;
                        butParkBlock.Enabled = false;
                        miBlockCancelled.Enabled = false;
                        miBlockPark.Enabled = false;
                        miBlockReady.Enabled = false;                        
                    }
                }
                // Rebuilt after the loop so icons and row protection reflect every status written
                // above.
                ReassignIcons();
                ProtectBlockGridPerRow();
            }
        }

        private void lblBlokken_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shows the long status text for the icon cell under the mouse. The cell is found from the
        /// mouse position, converted to grid coordinates, rather than from sender. The element
        /// found there is used only when its full type name matches a data cell, and that cell's
        /// row's IconCode selects the text. Outside the control no element is found and nothing is
        /// set.
        /// </summary>
        private void cel_MouseEnter(object sender, EventArgs e)
        {
            // grid and mouse
            Point pt = grdStatusChanges.PointToClient(Control.MousePosition);
            Xceed.Grid.VisualGridElement ve = grdStatusChanges.GetVisualGridElementAtPoint(pt);
            
            // If you move outside of te control, the event is renabled  an null is returned from the ve variable
            if (ve != null)
                if (ve.GetType().ToString() ==  NC("Xceed.Grid.DataCell"))
                {
                    // a cell in the grid
                    Xceed.Grid.DataCell cel = (Xceed.Grid.DataCell) ve;
                    // get the row inside the cell
                    Xceed.Grid.CellRow row = cel.ParentRow;
                    // get the longdescription base don the iconcode inside the row
                    string longDescr = gblStatus.StatusLongText((string) row.Cells ["IconCode"].Value);
                    // Show the longdescription as a tooltip.
                    ttStatus.SetToolTip(grdStatusChanges, longDescr);
                }
         }

        /// <summary>
        /// Removes every tooltip from ttStatus, so the text set by cel_MouseEnter disappears when
        /// the mouse leaves the icon cell.
        /// </summary>
        private void cel_MouseLeave(object sender, EventArgs e)
        {
            ttStatus.RemoveAll();
        }

        /// <summary>
        /// Marks every tab as not loaded, so each grid is read again the next time its tab is
        /// selected. GetLength(0) gives the length of the one-dimensional flag array.
        /// </summary>
        private void ResetAllTabs()
        {
            for (int i= 0; i < isTabLoaded.GetLength(0); i++)
            {
                isTabLoaded[i] = false;
            }
        }

        /// <summary>
        /// Loads the grid for the tab named by currentTabBlad; any other value loads nothing. The
        /// parked grid takes no inventory because its blocks come from a static call.
        /// </summary>
        private void FillActiveTab(BlInventory currentInventory)
        {          
            switch (currentTabBlad)
            {
                case TabBladen.InventoryBlocks:
                    LoadBlockGrid(currentInventory);
                    break;
                case TabBladen.Selections:
                    LoadSelectionGrid(currentInventory);
                    break;
                case TabBladen.AllSkus:  
                    LoadSkuGrid(currentInventory);
                    break;
                case TabBladen.ParkedBlocks:  
                    LoadParkedGrid();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Maps the selected tab position to a TabBladen value using the indices stored at load. If
        /// the position matches none of them, currentTabBlad keeps its previous value.
        /// </summary>
        private void SetCurrentTabBlad()
        {
            int index = tabControl1.SelectedIndex;
            if (index == tabIndexBlokTel) { currentTabBlad = TabBladen.InventoryBlocks;}
            else if (index == tabIndexSelecties) {currentTabBlad = TabBladen.Selections;}
            else if (index == tabIndexArticle) { currentTabBlad = TabBladen.AllSkus;}
            else if (index == tabIndexParked) { currentTabBlad = TabBladen.ParkedBlocks;}
        }

        /// <summary>
        /// isTabLoaded is indexed by tab position, so a grid is loaded on the first selection of
        /// its tab and skipped afterwards, until ResetAllTabs clears the flags.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // show the correct frame with the datagrid for the selected tab
            // this routine will be excute dat startup of the form and when changing the tab
            // It fills tabBlad: the currently visible tab     
            SetCurrentTabBlad();
            int index = tabControl1.SelectedIndex;
            if (!isTabLoaded[index])
            {
                FillActiveTab(currentInventory);
            }
        }

        /// <summary>
        /// Binds the parked blocks, sorted by original block number, to the parked grid and styles
        /// its columns. Only the description column is editable; the others are read-only and grey.
        /// Every call returns true.
        /// </summary>
        private bool LoadParkedGrid()
        {
            this.Cursor = Cursors.WaitCursor;
            System.Data.DataSet newDataSet = BlInventoryBlock.GetParkedBlocks();
            System.Data.DataView dv = new System.Data.DataView(newDataSet.Tables["Parked"]);
            dv.Sort = NC( "OriginalBlockNr");
            grdParkedBlocks.DataSource = dv;
            // SelectedValue of this grid is the InventoryBlockId of the selected row.
            grdParkedBlocks.ValueMember = NC( "InventoryBlockId");
            grdParkedBlocks.Columns["InventoryBlockId"].Visible = false;

            // Two-line titles join two resource strings with a line break; the column header row
            // is set to a height of 30 below to fit them.
            grdParkedBlocks.Columns["OriginalStoreCode"].Title = GetString ("FiliaalnropnameR1") + "\n" + GetString ("FiliaalnropnameR2");
            grdParkedBlocks.Columns["OriginalStoreCode"].Width = 40;
            grdParkedBlocks.Columns["OriginalStoreCode"].ReadOnly = true;
            grdParkedBlocks.Columns["OriginalStoreCode"].BackColor = Color.LightGray;

            grdParkedBlocks.Columns["OriginalBlockNr"].Title = GetString ("BloknrnopnameR1") + "\n" + GetString ("BloknrnopnameR2");
            grdParkedBlocks.Columns["OriginalBlockNr"].Width = 55;
            grdParkedBlocks.Columns["OriginalBlockNr"].ReadOnly = true;
            grdParkedBlocks.Columns["OriginalBlockNr"].BackColor = Color.LightGray;
          
            grdParkedBlocks.Columns["InventoryBlockDesc"].Title = GetString ("Omschrijving");
            grdParkedBlocks.Columns["InventoryBlockDesc"].Width = 140;
            grdParkedBlocks.Columns["InventoryBlockDesc"].ReadOnly = false;

            // Show buttons when inventory is changed (before or after saving
            foreach (Xceed.Grid.DataRow dr in grdParkedBlocks.DataRows)
            {
                // Handlers are attached to each row of the new data source: description edits go
                // to InventoryBlockDesc_ValueChanged, and a mouse press on any cell goes to
                // cellGrd_MouseDown.
                dr.Cells["InventoryBlockDesc"].ValueChanged += new System.EventHandler(InventoryBlockDesc_ValueChanged);
                foreach (Xceed.Grid.DataCell cell in dr.Cells)
                {
                    cell.MouseDown += new System.Windows.Forms.MouseEventHandler(cellGrd_MouseDown );
                }
            }
          
            grdParkedBlocks.Columns["EmployeeId"].Visible = false;

            grdParkedBlocks.Columns["LogName"].Title = GetString ("Medew");
            grdParkedBlocks.Columns["LogName"].Width = 50;
            grdParkedBlocks.Columns["LogName"].ReadOnly = true;
            grdParkedBlocks.Columns["LogName"].BackColor = Color.LightGray;


            grdParkedBlocks.Columns["EntryDate"].Title = GetString ("Opnamedatum");
            grdParkedBlocks.Columns["EntryDate"].Width = 130;
            grdParkedBlocks.Columns["EntryDate"].ReadOnly = true;
            grdParkedBlocks.Columns["EntryDate"].BackColor = Color.LightGray;
            

            grdParkedBlocks.Columns["AmtCounted"].Title = GetString ("AantalgeteldR1")+ "\n" + GetString ("AantalgeteldR2");
            grdParkedBlocks.Columns["AmtCounted"].ReadOnly = true;
            grdParkedBlocks.Columns["AmtCounted"].BackColor = Color.LightGray;
            grdParkedBlocks.Columns["AmtCounted"].Width = 50;

            grdParkedBlocks.Columns["NumRows"].Title = GetString ("GeteldeartikelenR1")+ "\n" + GetString ("GeteldeartikelenR2");
            grdParkedBlocks.Columns["NumRows"].Width = 50;
            grdParkedBlocks.Columns["NumRows"].ReadOnly = true;
            grdParkedBlocks.Columns["NumRows"].BackColor = Color.LightGray;

            // Delete, details and their menu items need at least one parked block; connect also
            // needs the inventory to be neither Cancelled nor Completed. With an empty grid, every
            // button and menu item handled here is disabled.
            if (grdParkedBlocks.DataRows.Count > 0)
            {
                // Don't allow to connect when inventory is completed or cancelled
                if (InventoryStatusSystemCode.Equals(NC("Cancelled")) || InventoryStatusSystemCode.Equals(NC("Completed")))
                {
                    butConnectParkedBlock.Enabled = false;
                    miParkedKoppelen.Enabled = false;
                }
                else
                {
                    butConnectParkedBlock.Enabled = true;
                    miParkedKoppelen.Enabled = true;
                }

                butDeleteParkedBlock.Enabled = true;
                ButDetailsParkedBlock.Enabled = true;
                miParkedVerwijderen.Enabled = true;
                miParkedSkuList.Enabled = true;
            }
            else
            {
                butConnectParkedBlock.Enabled = false;
                butDeleteParkedBlock.Enabled = false;
                ButDetailsParkedBlock.Enabled = false;

                miParkedKoppelen.Enabled = false;
                miParkedVerwijderen.Enabled = false;
                miParkedSkuList.Enabled = false;
            }
            columnManagerRowParked.Height = 30;

            // The footer, the loaded flag and the saved layout come after the column setup, so the
            // restored layout is applied on top of the defaults above.
            ParkedBlocksFooter();
            // Because the flag is set only after the grid is filled, an exception above leaves the
            // tab to be loaded again the next time it is selected.
            isTabLoaded[tabIndexParked] = true;

            // Load grid states from database
            stateSVC.RestoreGridState(grdParkedBlocks);
            this.Cursor = Cursors.Default;
            // Runs last, after the button states above have been set.
            SetAccessStatus();
            return true;
        }
    }
}
