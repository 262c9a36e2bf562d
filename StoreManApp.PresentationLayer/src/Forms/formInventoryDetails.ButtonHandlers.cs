/*
 * Event handlers for the inventory detail form. They create a new inventory, move through the ids
 * in idsArray, park, connect or delete blocks, manage selections, and save description, info-only
 * and reason edits right away. They also change the inventory status and handle edits to grid
 * cells. Most handlers work on currentInventory, which ShowInventory sets, so one must be shown
 * before block, selection or reason actions run. Handlers that change data clear entries in
 * isTabLoaded so those tabs reload later, and report the change through IetsGewijzigd.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

using LORROLIO.Support.PresentationLayer;
using LORROLIO.Support.BusinessLayer;
using StoreManApp.BusinessLayer;

namespace StoreManApp.PresentationLayer.Forms
{
	public partial class formInventoryDetails : StoreManBaseForm
	{

		/// <summary>
		/// Converts the screen mouse position to grid coordinates to find the cell under the
		/// pointer. For the three listed columns the tooltip shows the value of a companion cell in
		/// the same row; for example, hovering a KenmerkMain1 cell shows that row's KenmerkDesc1.
		/// </summary>
		private void Kenmerkcel_MouseEnter(object sender, EventArgs e)
		{
			Point mousePos = grdSkuList.PointToClient(System.Windows.Forms.Control.MousePosition);
			Xceed.Grid.VisualGridElement cell = grdSkuList.GetVisualGridElementAtPoint(mousePos);
			if(cell is Xceed.Grid.DataCell)
			{
				Xceed.Grid.DataCell c = ((Xceed.Grid.DataCell)cell);
				Xceed.Grid.CellRow r = c.ParentRow;
				Xceed.Grid.Column cc = c.ParentColumn;
				// Any other data column leaves ss empty, so the tooltip is set to empty text
				// rather than left over from a previous cell.
				string ss="";
				switch (cc.FieldName)
				{
					case "KenmerkWaarden": 	ss=Convert.ToString(r.Cells["Kenmerken"].Value);break;
					case "KenmerkMain1": 	ss=Convert.ToString(r.Cells["KenmerkDesc1"].Value);break;
					case "KenmerkMain2": 	ss=Convert.ToString(r.Cells["KenmerkDesc2"].Value);break;
				}
				ttKenmerk.SetToolTip(grdSkuList, ss);
			}
		}

		private void Kenmerkcel_MouseLeave(object sender, EventArgs e)
		{
			// Clears every tooltip on ttKenmerk, so nothing stays visible once the pointer leaves
			// the cell.
			ttKenmerk.RemoveAll();
		}

		/// <summary>
		/// First makes every row visible so a previous filter does not carry over, then hides rows
		/// in a second pass. Both cells must hold int values for the casts to succeed.
		/// </summary>
		private void SkuListApplyCheckboxFilter(bool onlyDifferences, bool show0Voorraad)
		{
			foreach (Xceed.Grid.DataRow d in grdSkuList.DataRows)
			{
				d.Visible = true;
			}
			foreach (Xceed.Grid.DataRow d in grdSkuList.DataRows)
			{
				// Example: InStockAmt 5 and AmtCounted 5 gives a difference of 0, so the row is
				// hidden when onlyDifferences is set.
				if (onlyDifferences && ((int)d.Cells["InStockAmt"].Value - (int)d.Cells["AmtCounted"].Value ) == 0)
				{
					d.Visible = false;
				}
				// This test is independent of the first, so a row with InStockAmt 0 is hidden
				// whenever show0Voorraad is false, whatever its counted amount.
				if (!show0Voorraad && (int)d.Cells["InStockAmt"].Value == 0)
				{
					d.Visible = false;
				}
			}
 			// The footer is recomputed after visibility changes, so it reflects the rows the
 			// filter leaves shown.
 			SkuListFooter();
		}

		private void tabSkuList_Leave(object sender, EventArgs e)
		{
		}

		private void tabSkuList_Enter(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Only acts in AddMode. It builds a BlInventory from the form fields and passes the block
		/// count by ref, so CreateInventory can return a different count that is then shown.
		/// </summary>
		private void butOK_Click(object sender, EventArgs e)
		{
			if (this.FormStatus != FormStatuses.AddMode) return;
			Cursor = Cursors.WaitCursor;
			BlInventory nieuwInv = new BlInventory();
			nieuwInv.LanguageId = theCache.LanguageId;
			nieuwInv.CreationDate = dtInvent.Value;
			if (chkInfo.Checked)
				nieuwInv.IsForInfoOnly = NC("T");
			else
				nieuwInv.IsForInfoOnly = NC("F");
			nieuwInv.InventoryDesc = txtDescription.Text;
			nieuwInv.InventoryReasonId = inventoryReasonId;
			nieuwInv.UserIdManager = theCache.EmployeeId;
			int nrBlocks = (int)udBlocks.Value;
			if (nieuwInv.CreateInventory(ref nrBlocks))
			{

				this.FormStatus= formInventoryDetails.FormStatuses.Normal;
				// NumericUpDown throws when Value exceeds Maximum, so the maximum is raised before
				// the returned count is assigned.
				if (nrBlocks > udBlocks.Maximum)
				{
					 udBlocks.Maximum = nrBlocks ;
					 udBlocks.Value = nrBlocks;
				}
				ShowInventory(nieuwInv);
				IetsGewijzigd(NC("New"));
				inventoryId = nieuwInv.InventoryId;

				// The new id goes in at index 0 and becomes the selection. Next moves toward index
				// 0, so it is disabled; Previous stays enabled only if older entries exist.
				idsArray.Insert(0, inventoryId);
				this.idsArraySelIx = 0;
				butNextInventory.Enabled=false;
				if (idsArray.Count <= 1)
					butPreviousInventory.Enabled = false;
			}
			else
				MessageBox.Show(GetString("InvNotCreated"));
			Cursor = Cursors.Default;
		}

		/// <summary>
		/// Sets currentInventory, which the other handlers rely on, then refreshes the data, status
		/// list and block counts. It resets the tabs before applying edit options for the status
		/// and filling the active tab.
		/// </summary>
		private void ShowInventory(BlInventory inventory)
		{
			currentInventory = inventory;

			ShowData(inventory);
			RefreshStatusList(inventory);
			UpdateBlockCount(inventory);

			ResetAllTabs();
			SetEditOptionsForStatus(inventory.StatusSystemCode);
			FillActiveTab(inventory);
			// Both flags return to their starting values each time an inventory is shown.
			bVolgendeWijzigingenOpslaan = true;
			bStatusRegelAlToegevoegd = false;
		}

		/// <summary>
		/// With an inventory, the counts start at 1 and 0 and GetBlockCount fills them. The
		/// up-down's Maximum and Minimum are widened first, so assigning the count as Value stays
		/// in range.
		/// </summary>
		private void UpdateBlockCount(BlInventory theInventory)
		{
			int nofBlocks,  nofParked;
			if (theInventory != null)
			{
				nofBlocks=1; nofParked=0;
				theInventory.GetBlockCount(ref nofBlocks, ref nofParked);
				txtParked.Text = nofParked.ToString();
				if (udBlocks.Maximum < nofBlocks)
					udBlocks.Maximum = nofBlocks;
				if (udBlocks.Minimum > nofBlocks)
					udBlocks.Minimum = nofBlocks;
				udBlocks.Value = nofBlocks;
			}
			else
			{
				// Without an inventory, a temporary BlInventory supplies the parked count, and the
				// maximum is fixed at 999.
				BlInventory tmpInv = new BlInventory();
				nofBlocks=0; nofParked=0;
				tmpInv.GetBlockCount(ref nofBlocks, ref nofParked);
				txtParked.Text = nofParked.ToString();
				udBlocks.Maximum = (decimal)999;
				// Example: Minimum 1, Value 1, parked 3 gives Value 3 and then Minimum 3. Value is
				// raised before Minimum so it never sits below the new minimum.
				if (udBlocks.Minimum < nofParked)
				{
					if (udBlocks.Value < nofParked)
						udBlocks.Value = nofParked;
					udBlocks.Minimum = nofParked;

				}
				// In this branch the value always ends at the minimum, whatever it was before.
				udBlocks.Value = udBlocks.Minimum;
			}
		}

		/// <summary>
		/// Opens the reason browse form with the current reason id preset. On OK it parses the
		/// chosen id, loads that reason's description in the cached language and shows it. It also
		/// saves the id on currentInventory at once, so currentInventory must be set.
		/// </summary>
		private void butReden_Click(object sender, EventArgs e)
		{
			Cursor = Cursors.WaitCursor;
			BlInventoryReason tmpReason = new BlInventoryReason();
			tmpReason.LanguageId = theCache.LanguageId;

			FormGeneralDescriptionBrowseForm frm = new FormGeneralDescriptionBrowseForm();
			frm.BusinessObject = tmpReason;
			frm.Properties["InventoryReasonId"] = inventoryReasonId.ToString();
			frm.InitialFilter = string.Empty;
			frm.IncludeDeleteds = false;
			frm.LoadMethod = new FormGeneralDescriptionBrowseForm.DataLoader(tmpReason.GetReasonDS);
			frm.Text = GetString("SELECTEEREENREDEN");
			frm.Tag = GetString("REDENEN");
			frm.DisplayMember["InventoryReasonDesc"] = null;
			frm.FieldHeaders["InventoryReasonDesc"] = GetString("Reden");
			if (frm.ShowDialog() == DialogResult.OK)
			{
				inventoryReasonId = int.Parse(frm.Properties["InventoryReasonId"].ToString());
				BlInventoryReasonDesc reasonDesc = new BlInventoryReasonDesc();
				reasonDesc.LanguageId = theCache.LanguageId;
				reasonDesc.InventoryReasonId = inventoryReasonId;
				reasonDesc.LoadById();
				txtReason.Text=reasonDesc.InventoryReasonDesc;
				currentInventory.InventoryReasonId = inventoryReasonId;
				currentInventory.UpdateInventoryReasonId();
				IetsGewijzigd(NC("Changed"));
			}
			// The dialog is disposed whether or not a reason was picked.
			frm.Dispose();
			Cursor = Cursors.Default;
		}

		private void butAddBlock_Click(object sender, EventArgs e)
		{
			// Blocks cannot be added in AddMode because there is no stored inventory to add them
			// to yet.
			if (this.FormStatus == formInventoryDetails.FormStatuses.AddMode) return;
			FormInventoryAddBlocks frmAdd = new FormInventoryAddBlocks();
			frmAdd.CurrentBlocks = (int)udBlocks.Value;
			if (frmAdd.ShowDialog() == DialogResult.OK)
			{
				int nNewBlocks = frmAdd.NewBlocks;
				currentInventory.AddInventoryBlocks(nNewBlocks,theCache.EmployeeId);
				// The block tab flag is cleared before LoadBlockGrid so the grid is rebuilt with
				// the added blocks, not kept as loaded.
				isTabLoaded[tabIndexBlokTel] = false;
				LoadBlockGrid(currentInventory);
				UpdateBlockCount(currentInventory);
				IetsGewijzigd(NC("Changed"));
			}
			frmAdd.Dispose();
		}

		/// <summary>
		/// Parks every selected block after one confirmation. A Cancelled or Completed block gets
		/// its own message instead and is left unchanged.
		/// </summary>
		private void butParkBlock_Click(object sender, EventArgs e)
		{
			if (grdBlockCount.SelectedRows.Count > 0 )
			{
				string s;
				if( grdBlockCount.SelectedRows.Count == 1)
					s = GetString("GESELECTEERDBLOKPARKEREN");
				else
					s = GetString("GESELECTEERDEBLOKKENPARKEREN");
				if (MessageBox.Show(s + "\n" + GetString("ParkBlockQuestionR2") , GetString("Vraag"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
				{
					foreach (Xceed.Grid.DataRow d in  grdBlockCount.SelectedRows)
					{
						int nId = (int)d.Cells["InventoryBlockId"].Value;
						string s1 = d.Cells["StatusSystemCode"].Value.ToString();
						if (!s1.Equals(NC("Cancelled")) && !s1.Equals(NC("Completed")))
						{
							BlInventoryBlock bb = new BlInventoryBlock();
							bb.InventoryId = currentInventory.InventoryId;
							bb.InventoryBlockId = nId;
							// The grid cell shows Parked only if StatusChange succeeds. The tab
							// flags, the change notice and the disabled buttons and menu items
							// below are applied even when it fails.
							if ( bb.StatusChange(NC("Parked")) )
								d.Cells["StatusSystemCode"].Value = NC("Parked");

							isTabLoaded[tabIndexParked] = false ;
							isTabLoaded[tabIndexBlokTel] = false ;
							isTabLoaded[tabIndexSelecties] = false ;
							isTabLoaded[tabIndexArticle] = false ;
							IetsGewijzigd(NC("Changed"));
							butBlockExpired.Enabled = false;
							butBlockReady.Enabled = false;
							butParkBlock.Enabled = false;
							miBlockCancelled.Enabled = false;
							miBlockPark.Enabled = false;
							miBlockReady.Enabled = false;
						}
						else
						{
							MessageBox.Show ( GetString("CompleteNoCancel"));
						}

					}
					// Icons, per-row protection, footer and block counts are refreshed once, after
					// all selected rows are handled.
					ReassignIcons();
					ProtectBlockGridPerRow();
					BlockCountFooter();
					UpdateBlockCount(this.currentInventory);
				}
			}
		}

		/// <summary>
		/// Sets each selected parked block's status and removes from the parked grid only the rows
		/// whose change succeeded. Rows whose change failed stay visible.
		/// </summary>
		private void butConnectParkedBlock_Click(object sender, EventArgs e)
		{
			string s;
			Stack records = new Stack();
			if (this.grdParkedBlocks.SelectedRows.Count > 0 )
			{
				if( this.grdParkedBlocks.SelectedRows.Count == 1)
					s = GetString("ConnectBlock");
				else
					s = GetString("ConnectBlocks");
				if (MessageBox.Show(s, GetString("Vraag"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
				{
					// Rows are gathered in a stack and removed after this loop, so the
					// selected-rows collection is not changed while it is being enumerated.
					foreach (Xceed.Grid.DataRow d in  this.grdParkedBlocks.SelectedRows)
					{
						int nId = (int)d.Cells["InventoryBlockId"].Value;
						BlInventoryBlock bb = new BlInventoryBlock();
						bb.InventoryId = currentInventory.InventoryId;
						bb.InventoryBlockId = nId;
						if (bb.StatusChange(NC("Changed")))
							records.Push(d);		// Grid echt bijwerken vanuit lege DataRow!
						// The four tab flags and the change notice are set for every row,
						// including rows whose status change failed.
						isTabLoaded[tabIndexParked] = false ;
						isTabLoaded[tabIndexBlokTel] = false ;
						isTabLoaded[tabIndexSelecties] = false ;
						isTabLoaded[tabIndexArticle] = false ;
						IetsGewijzigd(NC("Changed"));
					}
					foreach (object o in records)
					{
						this.grdParkedBlocks.DataRows.Remove((Xceed.Grid.DataRow)o);
					}
					ParkedBlocksFooter();
					UpdateBlockCount(this.currentInventory);
				}
			}
		}

		/// <summary>
		/// Works like connecting, but only the parked tab is marked for reload and the block counts
		/// are not refreshed afterwards.
		/// </summary>
		private void butDeleteParkedBlock_Click(object sender, EventArgs e)
		{
			string s;
			Stack records = new Stack();
			if (this.grdParkedBlocks.SelectedRows.Count > 0 )
			{
				if( this.grdParkedBlocks.SelectedRows.Count == 1)
					s = GetString("RemoveBlockR1") + "\n" + GetString("RemoveBlockR2");
				else
					s = GetString("RemoveBlockR1b") + "\n" + GetString("RemoveBlockR2b");
				if (MessageBox.Show(s, GetString("Vraag"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
				{
					foreach (Xceed.Grid.DataRow d in  this.grdParkedBlocks.SelectedRows)
					{
						int nId = (int)d.Cells["InventoryBlockId"].Value;
						BlInventoryBlock bb = new BlInventoryBlock();
						bb.InventoryId = currentInventory.InventoryId;
						bb.InventoryBlockId = nId;
						if (bb.StatusChange(NC("Deleted")))
							records.Push(d);		// Grid echt bijwerken vanuit lege DataRow!
						isTabLoaded[tabIndexParked] = false ;
					}
					foreach (object o in records)
					{
						this.grdParkedBlocks.DataRows.Remove((Xceed.Grid.DataRow)o);
					}
					ParkedBlocksFooter();
				}
			}
		}

		/// <summary>
		/// GetCurrentParkedBlockId stores the chosen id in currentBlockId as a side effect, and
		/// that field is then passed to the detail form.
		/// </summary>
		private void ButDetailsParkedBlock_Click(object sender, EventArgs e)
		{
			currentTabBlad = TabBladen.ParkedBlocks;
			if (GetCurrentParkedBlockId() != -1)
			{
				FormInventoryBlockDetail frm = new FormInventoryBlockDetail();
				frm.BlockId = currentBlockId;
				frm.ShowDialog();
				frm.Dispose();
			}
		}

		/// <summary>
		/// Returns the id of the first selected parked row, or -1 when the grid is null or nothing
		/// is selected. The result is also written to the shared currentBlockId.
		/// </summary>
		private int GetCurrentParkedBlockId()
		{
			if (grdParkedBlocks == null)
				currentBlockId = -1;
			else if (grdParkedBlocks.SelectedRows.Count > 0)
			{
				Xceed.Grid.DataRow drs = (Xceed.Grid.DataRow)grdParkedBlocks.SelectedRows[0];
				currentBlockId = (int)drs.Cells["InventoryBlockId"].Value ;
			}
			else
				currentBlockId = -1;
			return currentBlockId;
		}

		/// <summary>
		/// Same as GetCurrentParkedBlockId but reads grdBlockCount. It writes the same
		/// currentBlockId field, so whichever runs last decides its value.
		/// </summary>
		private int GetCurrentBlockId()
		{
			if (grdBlockCount == null)
				currentBlockId = -1;
			else if (grdBlockCount.SelectedRows.Count > 0)
			{
				Xceed.Grid.DataRow drs = (Xceed.Grid.DataRow)grdBlockCount.SelectedRows[0];
				currentBlockId = (int)drs.Cells["InventoryBlockId"].Value ;
			}
			else
				currentBlockId = -1;
			return currentBlockId;
		}

		/// <summary>
		/// Uses the grid's current row rather than its selection. It returns -1 when the grid is
		/// null or has no current row, and keeps the result in currentSelectionId.
		/// </summary>
		private int GetCurrentSelectionId()
		{
			if (grdSelections == null)
				currentSelectionId = -1;
			else if (grdSelections.CurrentRow != null)
			{
				Xceed.Grid.DataRow dr =  (Xceed.Grid.DataRow)grdSelections.CurrentRow;
				currentSelectionId = (int)dr.Cells["InventorySelectionId"].Value ;
			}
			else
				currentSelectionId = -1;
			return currentSelectionId;
		}

		/// <summary>
		/// When volgorde is 1, the list is shown by selection id. Otherwise it is shown by volgorde
		/// and the row's Kenmerken text, which must be non-null for ToString.
		/// </summary>
		private void butSkuListOfSelection_Click(object sender, EventArgs e)
		{
			currentTabBlad = TabBladen.Selections;
			if (grdSelections == null) return;
			if (grdSelections.CurrentRow != null)
			{
				int volgorde;
				string kenmerkdesc1;
				Xceed.Grid.DataRow dr =  (Xceed.Grid.DataRow)grdSelections.CurrentRow;
				volgorde = (int)dr.Cells["volgorde"].Value ;
				kenmerkdesc1 = dr.Cells["Kenmerken"].Value.ToString();
				if(volgorde == 1)
				{
					currentSelectionId = (int)dr.Cells["InventorySelectionId"].Value ;

					// GetCurrentSelectionId reads the same current row again, and the list is
					// shown only when it yields an id other than -1.
					if (GetCurrentSelectionId() != -1)
						ShowArtikelLijst(grdSelections);
				}
				else
					ShowArtikelLijst(grdSelections, volgorde, kenmerkdesc1);
			}
		}

		/// <summary>
		/// Opens the main inventory form at this form's size and position. It passes returnstatus
		/// with the shown id, plus idsArray and its index, so the selection and navigation state
		/// carry over before this form closes.
		/// </summary>
		private void butCloseScreen_Click(object sender, EventArgs e)
		{
			FormInventoryMain inventoryMain = new FormInventoryMain();
			inventoryMain.MdiParent = this.MdiParent;
			this.returnstatus.WindowSize = this.Size;
			this.returnstatus.WindowLocation = this.Location;
			this.returnstatus.SelectedValue = inventoryId;
			inventoryMain.Size = this.returnstatus.WindowSize;
			inventoryMain.Location = this.returnstatus.WindowLocation;
			inventoryMain.AutoFill = true;
			inventoryMain.EntryStatus = this.returnstatus;
			inventoryMain.IdsArray = idsArray;
			inventoryMain.IdsArraySelIx = idsArraySelIx;
			inventoryMain.Show();
			this.Close();
		}

		/// <summary>
		/// The selection grid is reloaded and a change is reported after the dialog closes,
		/// whatever the dialog's result.
		/// </summary>
		private void butAddSelection_Click(object sender, EventArgs e)
		{
			FormInventorySelectionDetails frm = new FormInventorySelectionDetails();
			frm.InventoryId = currentInventory.InventoryId;
			frm.ScreenMode = FormInventorySelectionDetails.ScreenModes.Add;
			frm.ShowDialog();
			isTabLoaded[tabIndexSelecties] = false ;
			LoadSelectionGrid(currentInventory);
			frm.Dispose();
			IetsGewijzigd(NC("Changed"));
		}

		private void butRemoveSelection_Click(object sender, EventArgs e)
		{
			Cursor = Cursors.WaitCursor;
			int id;
			BlInventorySelection sel = new BlInventorySelection();
			// The grid's SelectedValue must be an int; the cast requires a selected row.
			id =(int)grdSelections.SelectedValue;
			sel.InventoryId = InventoryId;
			sel.InventorySelectionId = id;
			// If Delete fails, only a message is shown and the grid is left unchanged.
			if (!sel.Delete())
				MessageBox.Show(GetString("SelCannotBeRemvoed"));
			else
			{
				LoadSelectionGrid(currentInventory);
				IetsGewijzigd(NC("Changed"));
			}
			Cursor = Cursors.Default;
		}

		private void butDetailsSelection_Click(object sender, System.EventArgs e)
		{
			int id;
			FormInventorySelectionDetails frm;
			id =(int)grdSelections.SelectedValue;
			frm = new FormInventorySelectionDetails();
			frm.ScreenMode = FormInventorySelectionDetails.ScreenModes.Review;
			frm.InventoryId = InventoryId;
			frm.InventorySelectionId = id;
			frm.ShowDialog();
			frm.Dispose();
		}

		/// <summary>
		/// Previous moves to higher indexes in idsArray and Next to lower ones. Example: Count 3 at
		/// index 1 moves to index 2, and since 2 &gt;= 2 Previous is disabled while Next is
		/// enabled.
		/// </summary>
		private void butPreviousInventory_Click(object sender, System.EventArgs e)
		{
			if (idsArraySelIx < idsArray.Count -1)
			{
				InventoryId= (int)idsArray[++idsArraySelIx];
				BlInventory tmpInv= new BlInventory();
				tmpInv.InventoryId = InventoryId;
				tmpInv.LanguageId = theCache.LanguageId;
				ResetAllTabs();
				// The index and InventoryId have already advanced and the tabs are reset before
				// loading. If LoadById fails, the inventory shown before stays in
				// currentInventory.
				if (tmpInv.LoadById())
				{
					ShowInventory(tmpInv);
				}
			}
			if (idsArraySelIx >= idsArray.Count -1)
				butPreviousInventory.Enabled=false;
			butNextInventory.Enabled=true;
		}

		/// <summary>
		/// Mirror of Previous: it steps toward index 0, and reaching 0 disables Next.
		/// </summary>
		private void butNextInventory_Click(object sender, System.EventArgs e)
		{
			if (idsArraySelIx > 0)
			{
				InventoryId= (int)idsArray[--idsArraySelIx];
				BlInventory tmpInv= new BlInventory();
				tmpInv.InventoryId = InventoryId;
				tmpInv.LanguageId = theCache.LanguageId;
				ResetAllTabs();
				if (tmpInv.LoadById())
				{
					ShowInventory(tmpInv);
				}
			}
			if (idsArraySelIx <= 0)
				butNextInventory.Enabled=false;
			butPreviousInventory.Enabled=true;
		}

		/// <summary>
		/// Saves the description when focus leaves the box, except in AddMode, where butOK_Click
		/// saves it. A null stored description counts as changed only if the box has text, so null
		/// against an empty box writes nothing.
		/// </summary>
		private void txtDescription_Leave(object sender, System.EventArgs e)
		{
			bool bDataChanged=false;
			if (txtDescription.Enabled && FormStatus != formInventoryDetails.FormStatuses.AddMode )
			{
				if (currentInventory.InventoryDesc == null)
				{
					if (txtDescription.Text.Length > 0 )
						bDataChanged = true;
				}
				else if (!currentInventory.InventoryDesc.Equals(txtDescription.Text))
					bDataChanged = true;
				if (bDataChanged)
				{
					currentInventory.InventoryDesc = txtDescription.Text;
					this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
					currentInventory.UpdateDescription();
					IetsGewijzigd(NC("Changed"));
					this.Cursor = System.Windows.Forms.Cursors.Default;
				}
			}
		}

		/// <summary>
		/// Saves the info-only flag on leave, in both its bool form and its NC("T") or NC("F")
		/// form, and only when it differs from the stored value.
		/// </summary>
		private void chkInfo_Leave(object sender, System.EventArgs e)
		{
			if (chkInfo.Enabled && FormStatus != formInventoryDetails.FormStatuses.AddMode )
			{
				if (currentInventory.IsForInfoOnlyBool != chkInfo.Checked)
				{
					this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
					currentInventory.IsForInfoOnlyBool = chkInfo.Checked;
					currentInventory.IsForInfoOnly = chkInfo.Checked ?  NC("T") : NC("F");
					currentInventory.UpdateForInfoOnly();
					IetsGewijzigd(NC("Changed"));
					this.Cursor = System.Windows.Forms.Cursors.Default;
				}
				// For a Completed inventory, once the box is unchecked it is disabled so it cannot
				// be rechecked.
				if (InventoryStatusSystemCode.Equals(NC("Completed")) && !chkInfo.Checked )
					chkInfo.Enabled = false;
			}
		}

		/// <summary>
		/// The user confirms before the null check, so with no inventory the answer has no effect.
		/// On success the inventory is shown again to reflect the Cancelled status.
		/// </summary>
		private void butInventoryExpired_Click(object sender, System.EventArgs e)
		{
			if ( MessageBox.Show (this, GetString("WILTUDEZEINVENTARISATIEANNULEREN") + "\n" + GetString("ALLEGEGEVENSWORDENVERWIJDERD") , GetString("WAARSCHUWING") , MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes )
			{
				if (currentInventory == null) return;
				this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
				if (!currentInventory.UpdateStatus(NC("Cancelled")))
				{
					this.Cursor = System.Windows.Forms.Cursors.Default;
					MessageBox.Show(GetString("StatusChangeNOK"));
				}
				else
				{
					ShowInventory(currentInventory);
					IetsGewijzigd(NC("Cancelled"));
				}
				this.Cursor = System.Windows.Forms.Cursors.Default;
			}
		}

		private void butInventoryReady_Click(object sender, System.EventArgs e)
		{
			if (currentInventory == null) return;
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			// Completion is refused while HasBlocksOpen reports open blocks; the cursor is reset
			// before the early return.
			if (currentInventory.HasBlocksOpen())
			{
				MessageBox.Show(GetString("InvHasOpenBlocks"), GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.Cursor = System.Windows.Forms.Cursors.Default;
				return;
			}
			else
			{
				if (!currentInventory.UpdateStatus(NC("Completed")))
				{
					this.Cursor = System.Windows.Forms.Cursors.Default;
					MessageBox.Show(GetString("StatusChangeNOK"));
				}
				else
				{
					// When several block rows are selected, the selection is reduced to the first
					// data row before the inventory is shown again.
					if (grdBlockCount.SelectedRows.Count >1)
					{
						grdBlockCount.SelectedRows.Clear();
						if (grdBlockCount.DataRows.Count > 0)
						{
							grdBlockCount.CurrentRow = (Xceed.Grid.Row)grdBlockCount.DataRows[0];
							grdBlockCount.SelectedRows.Add(grdBlockCount.CurrentRow);
						}
					}
					ShowInventory(currentInventory);
					IetsGewijzigd(NC("Completed"));
				}
			}
			this.Cursor = System.Windows.Forms.Cursors.Default;
		}

		/// <summary>
		/// Each radio button shows one of the two SKU columns and hides the other. Only the handler
		/// whose button became checked acts, so the two do not undo each other.
		/// </summary>
		private void rbCharactiristics_CheckedChanged(object sender, System.EventArgs e)
		{
			if(rbCharactiristics.Checked)
			{
				grdSkuList.Columns["KenmerkWaarden"].Visible=true;
				grdSkuList.Columns["SkuDesc"].Visible=false;
			}
		}

		private void rbDescription_CheckedChanged(object sender, System.EventArgs e)
		{
			if(rbDescription.Checked)
			{
				grdSkuList.Columns["KenmerkWaarden"].Visible=false;
				grdSkuList.Columns["SkuDesc"].Visible=true;
			}
		}

		/// <summary>
		/// The sender is the edited cell. A null value is saved as an empty string, and the block
		/// id comes from the same row, so each edit is written at once.
		/// </summary>
		private void InventoryBlockDesc_ValueChanged(object sender, System.EventArgs e)
		{
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			Xceed.Grid.Cell ObjCel = (Xceed.Grid.Cell)sender;
			int nId;
			string sDescr;
			if (ObjCel.Value != null)
				sDescr = ObjCel.Value.ToString();
			else
				sDescr = string.Empty;
			nId = (int)ObjCel.ParentRow.Cells["InventoryBlockId"].Value;
			BlInventoryBlock bb = new BlInventoryBlock();
			bb.InventoryBlockId = nId;
			bb.InventoryBlockDesc = sDescr;
			if (bb.UpdateDescription() )
				IetsGewijzigd(NC("Changed"));
			else
				MessageBox.Show(GetString("DescrNotChanged"));
			this.Cursor = System.Windows.Forms.Cursors.Default;
		}

		/// <summary>
		/// The combo's key is the name, so the employee id is taken from the selected DataRowView
		/// and written to the row's EmployeeId cell.
		/// </summary>
		private void LogName_ValueChanged(object sender, System.EventArgs e)
		{
			int nIdNew=0;
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			Xceed.Grid.Cell ObjCel = (Xceed.Grid.Cell)sender;
			Xceed.Grid.Editors.GridComboBox ObjCombo = (Xceed.Grid.Editors.GridComboBox)ObjCel.CellEditorControl;

			System.Data.DataRowView item = (System.Data.DataRowView) ObjCombo.SelectedItem;
			int nId= (int)ObjCel.ParentRow.Cells["EmployeeId"].Value;

			// An empty or DBNull entry is rejected: the name saved by LogName_ValueChanging is put
			// back, and the old id is kept.
			if ( (ObjCel.Value != System.DBNull.Value) && ( (string)ObjCel.Value != "" ) )
			{				// Zoek de bijbehorende orginal employeeId (deze wordt bij select op naam niet teruggegeven, want de key is de naam)
				if (item != null)
				{
					nIdNew = (int)item.Row["EmployeeId"];
					ObjCel.ParentRow.Cells["EmployeeId"].Value = nIdNew;
				}
			}
			else
			{
				// Both handlers are detached while the old name is restored, so this assignment
				// does not run LogName_ValueChanged again.
				ObjCel.ValueChanged -= new EventHandler(LogName_ValueChanged);
				ObjCel.ValueChanging -= new Xceed.Grid.ValueChangingEventHandler(LogName_ValueChanging);
				ObjCel.Value = SavLogName;
				nIdNew = nId;
				ObjCel.ValueChanged += new EventHandler(LogName_ValueChanged);
				ObjCel.ValueChanging += new Xceed.Grid.ValueChangingEventHandler(LogName_ValueChanging);
			}
			// The block's user is updated only when a new, non-zero id was found that differs from
			// the row's previous EmployeeId.
			if (nIdNew != 0 && nIdNew != nId)
			{				// Als hierboven de nieuwe employeeId kon worden opgezocht, dan updaten, anders returnen met oude waarde
				int nIdBlock = (int)ObjCel.ParentRow.Cells["InventoryBlockId"].Value;
				BlInventoryBlock bb = new BlInventoryBlock();
				bb.InventoryBlockId = nIdBlock;
				bb.UserId = nIdNew;
				if ( bb.UpdateUserid() )
					IetsGewijzigd(NC("Changed"));
				else
					MessageBox.Show(GetString("EmplNotChanged"));
			}
			this.Cursor = System.Windows.Forms.Cursors.Default;
		}

		/// <summary>
		/// Stores the cell's value before it changes, so LogName_ValueChanged can restore it when
		/// the new entry is empty.
		/// </summary>
		private void LogName_ValueChanging(object sender, Xceed.Grid.ValueChangingEventArgs e)
		{
			Xceed.Grid.Cell ObjCel = (Xceed.Grid.Cell)sender;
			SavLogName = (string)ObjCel.Value;
		}

		/// <summary>
		/// Prints with the filter from BepFilter and leaves out zero rows by passing false.
		/// </summary>
		private void butSkuListPrint_Click(object sender, System.EventArgs e)
		{
			int      nFilter = BepFilter();
			SkuListPrint(this.MdiParent, nFilter, false);
		}
		/// <summary>
		/// Forwards to the four-argument overload with 1 as the last argument.
		/// </summary>
		public void SkuListPrint(System.Windows.Forms.Form mdiParent, int nFilter, bool bIncl0Rows)
		{
			SkuListPrint ( mdiParent, nFilter, bIncl0Rows, 1);
		}

	}
}
