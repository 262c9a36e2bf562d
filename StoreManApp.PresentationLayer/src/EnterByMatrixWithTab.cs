/*
 * Shows one item's quantity matrix across tab pages, with one page per value of the item's
 * sequence-2 characteristic, or a single fallback page when the item has none. Setting ItemId, or
 * loading with one already set, runs CreateTabs. CreateTabs rebuilds the pages, stars those with
 * order amounts and selects the first such page. Every selection then goes through
 * tab_SelectedIndexChanged, which builds a page's EnterByMatrix on its first visit and reuses it
 * afterwards. The grid column template and the state service are shared across pages, so the
 * column layout carries from tab to tab. Receipt, shipment and transfer request ids belong before
 * ItemId, and StateSVC must be set before any page is selected.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using StoreManApp.BusinessLayer;
using Xceed.Grid;
using Xceed.Grid.Editors;
using System.Data;
using LORROLIO.Support.Tools;
using System.Resources;
using DataRow = System.Data.DataRow;

namespace StoreManApp.PresentationLayer
{
	public class EnterByMatrixWithTab : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components = null;
		public delegate void TotalsChanged(object sender, EnterByMatrixEventArgs e);
		public event TotalsChanged OnTotalsChanged;

		public delegate void TabBladIndexChanged();
		public event TabBladIndexChanged OnTabBladIndexChanged;
		/// <summary>
		/// Matrix on the selected page. It is null before the first selection, and briefly while
		/// one page is torn down and the next is built.
		/// </summary>
		private EnterByMatrix curTabMatrix;
		private bool isShipAllOrder;
		private int curTabAmtTotal;
		private int itemId;
		private int receiptId;
		private int shipmentId;
		private int transferRequestId;
		/// <summary>
		/// Characteristic type ids for sequence 2 (this field) and sequence 1 (maatCharTypeId), or
		/// -1 when the item has none. CreateTabs fills both and every new matrix receives them.
		/// </summary>
		private int kleurCharTypeId;

		private LORROLIO.Support.Tools.LORROLIOWinStateSVC stateSVC;

		private System.Windows.Forms.TabControl tabControl;
		private int maatCharTypeId;
		/// <summary>
		/// Characteristic value of the selected page, which limits the bulk business-layer actions
		/// to that page. It is null when tabs are turned off and empty during a switch.
		/// </summary>
		private string currentTabValue;
		private string tabTypeDesc;

		private int languageId;
		private bool readOnly;
		/// <summary>
		/// Set when a receipt, shipment or transfer request id changes, so the next ItemId
		/// assignment rebuilds the tabs even for the same item.
		/// </summary>
		private bool NweReceipt;
		private bool geenTabbladen;
		private bool geen0Regels;

		/// <summary>
		/// Column layout taken from the matrix being left and applied to the next one, so switching
		/// pages keeps the column layout.
		/// </summary>
		private LORROLIO.Support.Tools.LORROLIOGrdColumnCollection grdColTemplate;		
		private LORROLIO.Support.Tools.LORROLIOResourceManager rcManager;

		public LORROLIO.Support.Tools.LORROLIOWinStateSVC StateSVC
		{
			set{this.stateSVC = value;}
		}

		public LORROLIO.Support.Tools.LORROLIOResourceManager ResourceManager
		{
		    get
		    {
		      return this.rcManager;
		    }

			set
			{
				this.rcManager = value;
			}
		}

		// manage resources

		public String GetString(String sName)
		{
			return this.rcManager.GetString(sName);
		}

		/// <summary>
		/// Returns its argument unchanged, so literals such as "Item" and "EnterByMatrix" pass
		/// through as they are.
		/// </summary>
		public String NC(String sName)
		{
			return (sName);
		}

		public int LanguageId
		{
			get
			{
				// A zero or negative value is replaced by 1043, and that fallback is stored.
				if (this.languageId <= 0) this.languageId = 1043;
				return this.languageId;
			}

			set
			{
				this.languageId=value;
			}

		}

		public int ItemId
		{
			get
			{
				return this.itemId;
			}
			set
			{
				// Rebuilds only when the item really changes or a document id changed since the
				// last build. Assigning -1 stores it but leaves the existing pages in place.
				if (this.itemId != value || this.NweReceipt == true)
				{
					this.itemId = value;

					if (this.itemId != -1)
					{
						this.CreateTabs();
						this.NweReceipt = false;
					}					
				}
			}

		}

		public int ReceiptId
		{
			get
			{
				return this.receiptId;
			}
			set
			{
				if (this.receiptId != value)
				{
					this.NweReceipt = true;
					this.receiptId = value;
				}
			}

		}

		public int ShipmentId
		{
			get
			{
				return this.shipmentId;
			}
			set
			{
				if (this.shipmentId != value)
				{
					this.NweReceipt = true;
					this.shipmentId = value;
				}
			}

		}

		public int TransferRequestId
		{
			get
			{
				return this.transferRequestId;
			}
			set
			{
				if (this.transferRequestId != value)
				{
					this.NweReceipt = true;
					this.transferRequestId = value;
				}
			}

		}
		public bool ReadOnly 
		{
			get
			{
				return this.readOnly;			
			}

			set
			{
				this.readOnly = value;
			}
		}
		
		public bool MagCompleetOntvangen
		{
			get
			{
				if (this.curTabMatrix == null) return false;
				// True only when the current page has an order amount and TabRecCorAmt is 0, e.g.
				// ordered 5 with TabRecCorAmt 0 gives true, while ordered 0 gives false.
				return ((this.curTabMatrix.TabRecCorAmt == 0) && (this.curTabMatrix.TabOrdAmt > 0));
			}
		}


		public bool GeenTabbladen
		{
			set
			{
				if (geenTabbladen != value)
				{
					this.geenTabbladen = value;
				}

			}
		}

		public bool Geen0Regels
		{
			set
			{
				this.geen0Regels = value;
				// Also pushes the flag to the live matrix. Pages built later get it through
				// CreateTabContent and tab_SelectedIndexChanged.
				if (this.ItemId != -1 && this.curTabMatrix != null) this.curTabMatrix.Geen0Regels = this.geen0Regels;
			}
		}

		public bool IsShipAllOrder
		{
			set
			{
				isShipAllOrder = value;
			}
		}

		public string TabTypeDesc
		{
			get { return tabTypeDesc; }
		}

		public EnterByMatrixWithTab()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			this.itemId = -1;
			this.receiptId = -1;
			this.shipmentId = -1;
			this.transferRequestId = -1;
			this.kleurCharTypeId = -1;
			this.maatCharTypeId = -1;
			this.rcManager = null;
			this.currentTabValue = string.Empty;
			this.NweReceipt=false;
			this.geenTabbladen=false;
			this.geen0Regels=false;
			this.tabTypeDesc = string.Empty;
			this.isShipAllOrder = false;
		}

		/// <summary>
		/// Rebuilds all pages for ItemId, selects one and returns the number of pages created,
		/// which is at least 1 whenever it returns.
		/// </summary>
		public int CreateTabs()
		{
			// Starts as a single zero, so the selection loop below has a slot to read when only
			// the fallback page exists.
			int[] totalsMatrix = new int[1]{0};
			int tabNumber=0;
			  
			BlItemCharType bicTmp=new BlItemCharType();

			bicTmp.Sequence=2;
			bicTmp.ItemId=this.ItemId;
			kleurCharTypeId=-1;
			// Sequence 2 supplies the tab values, and sequence 1 is only passed on to each matrix.
			// Each id stays -1 when GetCharTypeOfSequence fails.
			if(bicTmp.GetCharTypeOfSequence() ) 
			{
				kleurCharTypeId=bicTmp.CharTypeId;
			}

			bicTmp.Sequence=1;
			bicTmp.ItemId=this.ItemId;
			maatCharTypeId=-1;
			if(bicTmp.GetCharTypeOfSequence() ) 
			{
				maatCharTypeId=bicTmp.CharTypeId;
			}

			// Detached while the pages are cleared, so removing them does not fire the handler on
			// each index change.
			this.tabControl.SelectedIndexChanged -=new System.EventHandler(this.tab_SelectedIndexChanged);
			foreach (TabPage theTab in this.tabControl.TabPages)
			{
				foreach (Control theControl in theTab.Controls)
				{
					if (theControl is EnterByMatrix)
					{
						EnterByMatrix matrix = (EnterByMatrix)theControl;
						// The current matrix is taken out of its page before the page is disposed,
						// so it survives. tab_SelectedIndexChanged later reads its grid template
						// and, finding it on no page, disposes it.
						if (matrix == this.curTabMatrix)
						{
							theTab.Controls.Remove(theControl);
						}
					}
				}
				theTab.Dispose();
			}
			this.tabControl.TabPages.Clear();
			this.tabControl.SelectedIndexChanged +=new System.EventHandler(this.tab_SelectedIndexChanged);

			
			
			if (this.kleurCharTypeId != -1)
			{
				System.Data.DataSet ds = BlSkuCharValue.GetAllChar(this.ItemId, this.kleurCharTypeId, this.languageId);
				// The first CharOfItem row gives the tab type description. With zero rows, Rows[0]
				// throws.
				DataRow drTypeRecord = (DataRow)ds.Tables["CharOfItem"].Rows[0];
				this.tabTypeDesc = (string)drTypeRecord["CharTypeDesc"];

				//al het aantal bestelde artikelen ophalen;
				totalsMatrix = new int[ds.Tables[0].Rows.Count];

				for (int p = 0; p < totalsMatrix.Length; p ++)
				{
					totalsMatrix[p] = 0;

				}

				
				#region Logic with Tabs
			if (!this.geenTabbladen)
			{
				this.tabControl.Appearance=System.Windows.Forms.TabAppearance.Normal;
				foreach(DataRow charOfItemRecord in ds.Tables["CharOfItem"].Rows)
				{
					BlSkuCharValue skuCharValue = new BlSkuCharValue();
					skuCharValue.CharValue = (string)charOfItemRecord["CharValue"];
					skuCharValue.CharRefValueId = (int)charOfItemRecord["CharRefValueId"];
					skuCharValue.CharTypeId = (int)charOfItemRecord["CharTypeId"];
					skuCharValue.Sequence = (int)charOfItemRecord["Sequence"];
					TabPage tp = new TabPage(skuCharValue.CharValue);
					tp.Tag = skuCharValue;

					//Met een * de tabbladen markeren die amounts bevatten
					if (this.receiptId !=-1)
					{
						// Amounts come from the receipt when one is set, otherwise from the
						// shipment. For a transfer request the slot stays 0 and no page gets a
						// star; e.g. totals {0, 4} give pages "A" and "B*".
						totalsMatrix[tabNumber] = BlReceipt.GetReceiptMatrixTabOrderAmt(ItemId, ReceiptId, skuCharValue.CharTypeId, skuCharValue.CharRefValueId);
					}
					else if (this.shipmentId !=-1)
					{
						totalsMatrix[tabNumber] = BlShipment.GetShipmentMatrixTabOrderAmt(ItemId, ShipmentId, skuCharValue.CharTypeId, skuCharValue.CharRefValueId);
					}

					if (totalsMatrix[tabNumber] >0)
					{
						tp.Text += "*";
					}

					this.tabControl.TabPages.Add(tp);
					tabNumber ++;
				}
			}
			else
			{
				// With tabs turned off, one button-style page with empty text stands for the first
				// characteristic value. Its totals slot stays 0, so that page is selected.
				DataRow charOfItemRecord = ds.Tables["CharOfItem"].Rows[0];
				BlSkuCharValue skuCharValue = new BlSkuCharValue();
				skuCharValue.CharValue = (string)charOfItemRecord["CharValue"];
				skuCharValue.CharRefValueId = (int)charOfItemRecord["CharRefValueId"];
				skuCharValue.CharTypeId = (int)charOfItemRecord["CharTypeId"];
				skuCharValue.Sequence = (int)charOfItemRecord["Sequence"];

				String tpText = "";
				TabPage tp = new TabPage(tpText);
				tp.Tag = skuCharValue;
				this.tabControl.Appearance=System.Windows.Forms.TabAppearance.Buttons;
				this.tabControl.TabPages.Add(tp);
				tabNumber=1;
			}
			#endregion				
			}

			// Reached when the item has no sequence-2 characteristic: a single page named "Item"
			// with CharRefValueId -1.
			if (tabNumber == 0)
			{
				//geen kleurachtige char type: bij 0 starten.

				BlSkuCharValue skuCharValue = new BlSkuCharValue();
				skuCharValue.CharValue = NC("Item");
				skuCharValue.CharRefValueId = -1;
				skuCharValue.Sequence = 1;
				
				TabPage tp = new TabPage(skuCharValue.CharValue);
				tp.Tag = skuCharValue;
				this.tabControl.TabPages.Add(tp);
				tabNumber ++;
			}

			if (tabNumber > 0)
			{

				//Selecteer het eerste tabblad met aantallen
				int tabIndex = 0;
				// Walks to the first non-zero total and stops at the last slot, e.g. {0, 0, 3, 1}
				// selects index 2. If every total is zero, index 0 is used.
				while (totalsMatrix[tabIndex] == 0 && tabIndex < (totalsMatrix.Length - 1))
				{
					tabIndex ++;
				}

				//Geen tabblad met aantallen: selecteer het eerste tabblad
				if (totalsMatrix[tabIndex] == 0) tabIndex = 0;

				// The handler is detached while SelectedIndex is set and then called once by hand.
				// It therefore runs exactly once, even when the index did not change and the event
				// would not fire.
				this.tabControl.SelectedIndexChanged -=new System.EventHandler(this.tab_SelectedIndexChanged);
				this.tabControl.SelectedIndex = tabIndex;
				this.tab_SelectedIndexChanged(this, null);
				this.tabControl.SelectedIndexChanged +=new System.EventHandler(this.tab_SelectedIndexChanged);
			}
			return tabNumber;
		}


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				this.rcManager = null;
				// Disposes the current matrix, which may already have been taken out of its page
				// by CreateTabs.
				if (this.curTabMatrix != null) this.curTabMatrix.Dispose();
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabControl = new System.Windows.Forms.TabControl();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.Location = new System.Drawing.Point(0, 0);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(584, 368);
			this.tabControl.TabIndex = 0;
			// 
			// EnterByMatrixWithTab
			// 
			this.Controls.Add(this.tabControl);
			this.Name = "EnterByMatrixWithTab";
			this.Size = new System.Drawing.Size(584, 368);
			this.Load += new System.EventHandler(this.EnterByMatrixWithTab_Load);
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// Swaps the live matrix. It saves the old matrix's column template and unregisters its
		/// grid, then finds or builds the selected page's matrix. It then applies the template or
		/// restores saved state, registers the new grid and raises OnTabBladIndexChanged.
		/// </summary>
		private void tab_SelectedIndexChanged(object sender, System.EventArgs e)
		{

			int selectedTab = this.tabControl.SelectedIndex;

			if (this.curTabMatrix != null)
			{
				this.grdColTemplate = curTabMatrix.GetGridTemplate();
				this.stateSVC.RemoveManagedGrid(this.curTabMatrix.InnerGrid);
			}
			this.currentTabValue = String.Empty;

			if (this.curTabMatrix != null)
			{
				// The old matrix is disposed only when no page holds it any more, as after
				// CreateTabs detached it. Otherwise it stays on its page for reuse.
				bool dispose = true;
				foreach (TabPage theTab in this.tabControl.TabPages)
				{
					if (theTab.Controls.Contains(this.curTabMatrix))
					{
						dispose = false;
						break;
					}
				}
				if (dispose) curTabMatrix.Dispose();
				this.curTabMatrix = null;
			}

			if (selectedTab >= 0)
			{
				BlSkuCharValue skuCharValue = (BlSkuCharValue)tabControl.TabPages[selectedTab].Tag;

				if (tabControl.SelectedTab != null)
				{
					if (geenTabbladen == true)
					{
						currentTabValue = null;
					}
					else
					{
						currentTabValue = skuCharValue.CharValue;
					}
				}

				// A page's Tag receives ItemId only after its matrix is built, so a mismatch means
				// this page has no matrix for the current item yet.
				if (skuCharValue.ItemId != this.ItemId)
				{
					curTabMatrix = CreateTabContent(selectedTab);
				}
				else
				{
					//huidige tab bestaat wel, zoek de bestaande matrix op
					for (int i = 0 ; i < tabControl.TabPages[selectedTab].Controls.Count ; i++)
					{
						// Finds the existing matrix by control name. curTabMatrix stays null if no
						// child matches.
						if (tabControl.TabPages[selectedTab].Controls[i].Name == this.NC("EnterByMatrix"))
						{
							curTabMatrix = (EnterByMatrix)tabControl.TabPages[selectedTab].Controls[i];
							break;
						}
					}
				}
				if (curTabMatrix != null)
				{
					curTabAmtTotal = curTabMatrix.TabRecCorAmt + curTabMatrix.TabOrdAmt;
					curTabMatrix.Geen0Regels = this.geen0Regels;
				}
				// Later pages reuse the template of the page just left. The first page has none,
				// so its columns are reset and restored from stateSVC with the column-count check
				// off, then captured as the template.
				if (grdColTemplate != null)
				{
					this.curTabMatrix.GridColumnTemplate = this.grdColTemplate;
					this.curTabMatrix.ApplyGridTemplate();
				}
				else
				{
					this.ResetKolommen(curTabMatrix.InnerGrid);
					this.stateSVC.CheckGridColumnCount=false;
					stateSVC.RestoreGridState(this.curTabMatrix.InnerGrid);
					this.stateSVC.CheckGridColumnCount=true;
					this.grdColTemplate = this.curTabMatrix.GetGridTemplate();
					this.curTabMatrix.GridColumnTemplate = this.grdColTemplate;
				}
				// Registered only after the layout is applied. The next page switch unregisters it
				// again.
				this.stateSVC.AddManagedGrid(curTabMatrix.InnerGrid);
			}
			if (this.OnTabBladIndexChanged != null)
			{
				this.OnTabBladIndexChanged();
			}

		}

		//Event handler for window which houses this user control
		public void MatrixTotalsChanged(object sender, EnterByMatrixEventArgs e)
		{
			// Relays a matrix's totals event to this control's subscribers, keeping the matrix as
			// sender.
			if (OnTotalsChanged != null)
			{
				OnTotalsChanged(sender, e);
			}
		}

		/// <summary>
		/// Builds a matrix for one page from this control's ids, flags and currentTabValue, so
		/// currentTabValue must already be set. The matrix joins the page before ConstructMatrix
		/// runs, and the page's Tag is then stamped with ItemId to mark the page as built.
		/// </summary>
		private EnterByMatrix CreateTabContent(int nTabPageIndex)
		{
			EnterByMatrix newTabMatrix = new EnterByMatrix();
			newTabMatrix.ItemId = this.ItemId;
			newTabMatrix.ReceiptId = this.ReceiptId;
			newTabMatrix.ShipmentId = this.ShipmentId;
			newTabMatrix.TransferRequestId = this.TransferRequestId;
			newTabMatrix.KleurCharTypeId = kleurCharTypeId;
			newTabMatrix.KleurCharValue = currentTabValue;
			newTabMatrix.MaatCharTypeId = maatCharTypeId;
			newTabMatrix.LanguageId = LanguageId;
			newTabMatrix.ResourceManager = ResourceManager;
			newTabMatrix.StateSVC = this.stateSVC;
			newTabMatrix.Dock = System.Windows.Forms.DockStyle.Fill;
			newTabMatrix.MatrixReadOnly = ReadOnly;
			newTabMatrix.GeenTabbladen = this.geenTabbladen;
			newTabMatrix.Geen0Regels = this.geen0Regels;
			newTabMatrix.IsShipAllOrder = this.isShipAllOrder;

			newTabMatrix.OnTotalsChanged += new EnterByMatrix.TotalsChanged(this.MatrixTotalsChanged);

			tabControl.TabPages[nTabPageIndex].Controls.Add(newTabMatrix);

			newTabMatrix.ConstructMatrix();

			//Bewaar hier in het skuCharValue object van het tabblad het ItemId
			BlSkuCharValue skuCharValue = (BlSkuCharValue)tabControl.TabPages[nTabPageIndex].Tag;
			skuCharValue.ItemId = this.ItemId;

			return newTabMatrix;

		}

		/// <summary>
		/// Builds tabs on load only outside design mode, and only if ItemId was set before the
		/// control loaded.
		/// </summary>
		private void EnterByMatrixWithTab_Load(object sender, System.EventArgs e)
		{
			if (!this.DesignMode)
			{
				if (this.ItemId != -1)
				{
					int tabBladen = this.CreateTabs();
					if (tabBladen>0)
					{
						this.tab_SelectedIndexChanged(this, e);
					}
				}
			}
		}


		/// <summary>
		/// Receives everything for the receipt, item and current tab value through the business
		/// layer, then reloads the matrix. It expects a selected page, so that curTabMatrix is set.
		/// </summary>
		public void TabCompleetOntvangen()
		{
			//Alles wordt via de business layer gedaan
			BlReceipt.ReceiptReceiveAll(this.receiptId, this.ItemId, kleurCharTypeId, currentTabValue);
			this.curTabMatrix.Verversen();
		}

		/// <summary>
		/// Clears amounts for the document that is set, checking receipt, then shipment, otherwise
		/// the transfer request, limited to the current tab value. It then reloads the matrix.
		/// </summary>
		public void TabAantallenWissen()
		{
			if (this.receiptId != -1)
			{
				BlReceipt.ReceiptDeleteAmounts(this.receiptId, this.ItemId, kleurCharTypeId, currentTabValue);
			}
			else if (this.shipmentId != -1)
			{
				BlShipment.ShipmentDeleteAmounts(this.shipmentId, this.ItemId, kleurCharTypeId, currentTabValue);
			}
			else
			{
				BlTransferRequest.TransferRequestDeleteAmounts(this.transferRequestId, this.ItemId, kleurCharTypeId, currentTabValue);
			}
			this.curTabMatrix.Verversen();
		}

		/// <summary>
		/// Forwards to the current matrix and does nothing while no page is selected.
		/// </summary>
		public void ResetKolommen(Xceed.Grid.GridControl grd)
		{
			if (curTabMatrix != null)
			{
				this.curTabMatrix.ResetKolommen(grd);
			}
		}

		/// <summary>
		/// Unregisters the current grid from the state service and needs a current matrix.
		/// </summary>
		public void Sluiten()
		{
			this.stateSVC.RemoveManagedGrid(this.curTabMatrix.InnerGrid);
		}
	}
}
