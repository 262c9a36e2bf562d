/*
 * Holds access and layout code for the inventory details form. CurrentGrid maps the active tab in
 * currentTabBlad to its grid, and FocusRegel moves a grid's selection to a row id and focuses it.
 * SetAccessStatus checks each security function in turn and disables the buttons and menu items
 * tied to any function the user lacks; it never re-enables anything. SetInitialState runs the base
 * setup, sets the form size and restores each existing grid to design column order, no sort and
 * fixed or fitted widths. BepFilter turns the radio buttons into a filter code, and
 * rb_CheckedChanged passes radio changes on to SkuListApplyRadioButtons.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LORROLIO.Support.PresentationLayer;

namespace StoreManApp.PresentationLayer.Forms
{
	public partial class formInventoryDetails : StoreManBaseForm
	{
		#region Inner Items

		/// <summary>
		/// Tabs of the form; CurrentGrid switches on these values to find the grid for the active
		/// tab.
		/// </summary>
		public enum TabBladen
		{
			AllSkus,
			InventoryBlocks,
			ParkedBlocks,
			Selections,
			x
		}

		#endregion

		#region Helper functions

		/// <summary>
		/// Only Selections, ParkedBlocks and InventoryBlocks yield a grid; AllSkus, x and any other
		/// value return null, so callers must handle a null result.
		/// </summary>
		private Xceed.Grid.GridControl CurrentGrid()
		{
			Xceed.Grid.GridControl result = null;

			switch (currentTabBlad)
			{
				case TabBladen.AllSkus:
					result = null;
					break;

				case TabBladen.Selections:
					result = this.grdSelections;
					break;

				case TabBladen.ParkedBlocks:
					result = this.grdParkedBlocks;
					break;

				case TabBladen.InventoryBlocks:
					result = this.grdBlockCount;
					break;
			}

			return result;
		}

		// Workaround for the fact that the row does not become current when the selection is already on it.
        private void FocusRegel(Xceed.Grid.GridControl grd, int currentId)
        {
            // An id of -1 means no row to select: the selection is left as it is and only focus
            // moves to the grid.
            if (currentId != -1)
            {
                grd.SelectedRows.Clear();
                grd.SelectedValue = currentId;
            }
            grd.Focus();
        }

		/// <summary>
		/// Each right is checked on its own, so a user lacking several rights gets each matching
		/// group of controls disabled.
		/// </summary>
		public void SetAccessStatus()
		{
			LORROLIO.Support.BusinessLayer.SecurityCache securityCache = LORROLIO.Support.BusinessLayer.SecurityCache.GetInstance();

			// Selections
			if (!securityCache.HasAccess2((int)LORROLIO.Support.BusinessLayer.SecurityCache.SecurityFunctions.CREATE_NEW_SELECTION))
			{
				butAddSelection.Enabled = false;
				miSelectionsAdd.Enabled = false;
				butRemoveSelection.Enabled = false;
				miSelectionsDelete.Enabled = false;
			}

			// Blocks
			if (!securityCache.HasAccess2((int)LORROLIO.Support.BusinessLayer.SecurityCache.SecurityFunctions.DEFINE_BLOCKS))
			{
				// butOK belongs to the DEFINE_BLOCKS right, so without it the form's OK button is
				// disabled along with block creation.
				butOK.Enabled = false;
				butAddBlock.Enabled = false;
				miBlockAdd.Enabled = false;
			}

			if (!securityCache.HasAccess2((int)LORROLIO.Support.BusinessLayer.SecurityCache.SecurityFunctions.PARK_BLOCKS))
			{
				butParkBlock.Enabled = false;
				miBlockPark.Enabled = false;
				butConnectParkedBlock.Enabled = false;
				miParkedKoppelen.Enabled = false;
			}

			// Parked Blocks
			if (!securityCache.HasAccess2((int)LORROLIO.Support.BusinessLayer.SecurityCache.SecurityFunctions.CANCEL_BLOCKS))
			{
				butDeleteParkedBlock.Enabled = false;
				miParkedVerwijderen.Enabled = false;
                butBlockExpired.Enabled = false;
                miBlockCancelled.Enabled = false;
			}

			// Inventory
			if (!securityCache.HasAccess2((int)LORROLIO.Support.BusinessLayer.SecurityCache.SecurityFunctions.CANCEL_INVENTORY))
			{
				butInventoryExpired.Enabled = false;
			}

			if (!securityCache.HasAccess2((int)LORROLIO.Support.BusinessLayer.SecurityCache.SecurityFunctions.INVENTORY_READY))
			{
				butInventoryReady.Enabled = false;
			}
		}

		//---------------------
		public override void SetInitialState()
		{
			// The base runs first so that the size and grid layout set below win over whatever it
			// sets.
			base.SetInitialState();

			// Just an initial value
			this.Size = new System.Drawing.Size(678, 520);
            
			// Inventories
			if (this.grdBlockCount != null)
			{
				// Every column gets its design order, no sort and its default width before the
				// specific widths below, so the result does not depend on earlier user changes.
				foreach (Xceed.Grid.Column col in this.grdBlockCount.Columns)
				{
					col.VisibleIndex = col.Index;
					col.ResetSortDirection();
					col.ResetWidth();
				}

				// Each named column is looked up with IndexOf first, so a column absent from the
				// grid is skipped instead of being indexed by name.
				if (this.grdBlockCount.Columns.IndexOf(this.NC("InventoryBlockNr")) >= 0)
				{
					this.grdBlockCount.Columns["InventoryBlockNr"].Width = 70;
				}
				if (this.grdBlockCount.Columns.IndexOf(this.NC("InventoryBlockDesc")) >= 0)
				{
					this.grdBlockCount.Columns["InventoryBlockDesc"].Width = 120;
				}
				if (this.grdBlockCount.Columns.IndexOf(this.NC("OriginalBlockNr")) >= 0)
				{
					this.grdBlockCount.Columns["OriginalBlockNr"].Width = 60;
				}
				if (this.grdBlockCount.Columns.IndexOf(this.NC("StatusIcon")) >= 0)
				{
					// StatusIcon is moved to the first visible position after the reset loop, so
					// it overrides the index that loop gave it.
					this.grdBlockCount.Columns["StatusIcon"].VisibleIndex = 0;
					this.grdBlockCount.Columns["StatusIcon"].Width = 16;
				}
			}

			// Parked Blocks
			if (this.grdParkedBlocks != null)
			{
				foreach (Xceed.Grid.Column col in this.grdParkedBlocks.Columns)
				{
					col.VisibleIndex = col.Index;
					col.ResetSortDirection();
					col.ResetWidth();
				}
				if (this.grdParkedBlocks.Columns.IndexOf(this.NC("OriginalStoreCode")) >= 0)
				{
					this.grdParkedBlocks.Columns["OriginalStoreCode"].Width = 40;
				}
				if (this.grdParkedBlocks.Columns.IndexOf(this.NC("OriginalBlockNr")) >= 0)
				{
					this.grdParkedBlocks.Columns["OriginalBlockNr"].Width = 55;
				}
				if (this.grdParkedBlocks.Columns.IndexOf(this.NC("InventoryBlockDesc")) >= 0)
				{
					this.grdParkedBlocks.Columns["InventoryBlockDesc"].Width = 140;
				}
				if (this.grdParkedBlocks.Columns.IndexOf(this.NC("LogName")) >= 0)
				{
					this.grdParkedBlocks.Columns["LogName"].Width = 50;
				}
				if (this.grdParkedBlocks.Columns.IndexOf(this.NC("EntryDate")) >= 0)
				{
					this.grdParkedBlocks.Columns["EntryDate"].Width = 130;
				}
				if (this.grdParkedBlocks.Columns.IndexOf(this.NC("AmtCounted")) >= 0)
				{
					this.grdParkedBlocks.Columns["AmtCounted"].Width = 50;
				}
				if (this.grdParkedBlocks.Columns.IndexOf(this.NC("NumRows")) >= 0)
				{
					this.grdParkedBlocks.Columns["NumRows"].Width = 50;
				}
			}

			// Selections
			if (this.grdSelections != null)
			{
				int wid;
				foreach (Xceed.Grid.Column col in this.grdSelections.Columns)
				{
					col.VisibleIndex = col.Index;
					col.ResetSortDirection();
					col.ResetWidth();
					// Only visible columns are fitted to their content, capped at 150: a fitted
					// width of 220 becomes 150, while 90 stays 90.
					if (col.Visible)
					{
						wid = col.GetFittedWidth();
						if (wid > 150) { wid = 150; };
						col.Width = wid;
					}
				}
			}

			// Sku list
			if (this.grdSkuList != null)
			{
				foreach (Xceed.Grid.Column col in this.grdSkuList.Columns)
				{
					col.VisibleIndex = col.Index;
					col.ResetSortDirection();
					col.ResetWidth();
				}
				if (this.grdSkuList.Columns.IndexOf(this.NC("InventorySelectionNr")) >= 0)
				{
					this.grdSkuList.Columns["InventorySelectionNr"].Width = 58;
				}
				if (this.grdSkuList.Columns.IndexOf(this.NC("InStockAmt")) >= 0)
				{
					this.grdSkuList.Columns["InStockAmt"].Width = 40;
				}
				if (this.grdSkuList.Columns.IndexOf(this.NC("AmtCounted")) >= 0)
				{
					this.grdSkuList.Columns["AmtCounted"].Width = 40;
				}
			}
		}

		/// <summary>
		/// Returns 1 when rbAlleArtikelen is checked and 2 for rbAlleVerschillen. Any other state,
		/// including neither being checked, gives 3.
		/// </summary>
		private int BepFilter()
		{
			int result;
			if (this.rbAlleArtikelen.Checked)
			{
				result = 1;
			}
			else if (this.rbAlleVerschillen.Checked)
			{
				result = 2;
			}
			else
			{
				result = 3;
			}
			return result;
		}
		#endregion

		/// <summary>
		/// A shared handler for the radio buttons. Any change to their state reapplies the
		/// radio-based filtering of the sku list.
		/// </summary>
		private void rb_CheckedChanged(object sender, System.EventArgs e)
		{
			this.SkuListApplyRadioButtons();
		}
	}
}
