/*
 * Holds the state of an inventory details screen and sets which of its controls can be used, based
 * on a form mode and on the inventory's status code. The mode goes through FormStatus, whose
 * setter reapplies the layout only when the mode changes, while SetEditOptionsForStatus stores a
 * new status code and always reapplies the current mode. SwitchFormStatus reads
 * InventoryStatusSystemCode, chkInfo and the id list with its selected index, so these should be
 * set before the mode is switched to Normal. The constructor registers five grids with stateSVC
 * once the controls exist, and every layout switch ends with SetAccessStatus.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

using StoreManApp.BusinessLayer;
using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.PresentationLayer;
using Xceed.Grid;

namespace StoreManApp.PresentationLayer.Forms
{
	public partial class formInventoryDetails : StoreManBaseForm
	{
		#region Designer generated code
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox txtDescription;
		private System.Windows.Forms.CheckBox chkInfo;
		private System.Windows.Forms.Button butResult;
		private System.Windows.Forms.Button butInfo;
		private System.Windows.Forms.GroupBox grpStatus;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabBlockCount;
		private System.Windows.Forms.Button butAddBlock;
		private System.Windows.Forms.Button butBlockExpired;
		private System.Windows.Forms.Button butBlockReady;
		private System.Windows.Forms.Button butBlockDetails;

		private System.Windows.Forms.TabPage tabSkuList;
		private System.Windows.Forms.TabPage tabSelections;
		private System.Windows.Forms.Button butNextInventory;
		private System.Windows.Forms.Button butPreviousInventory;
		private System.Windows.Forms.Button butInventoryReady;
		private System.Windows.Forms.Button butInventoryExpired;
		private System.Windows.Forms.Button butCloseScreen;
		private System.Windows.Forms.Button butSkuListPrint;
		private System.Windows.Forms.GroupBox grpShow;
		private System.Windows.Forms.RadioButton rbCharactiristics;
		private System.Windows.Forms.RadioButton rbDescription;
		private System.Windows.Forms.Label lblParked;
		private RdOnlyTextBox txtParked;
		private System.Windows.Forms.Button butReden;
		private System.Windows.Forms.Button butParkBlock;
		private Xceed.Grid.GridControl grdBlockCount;
		private Xceed.Grid.GroupByRow groupByRow1;
		private Xceed.Grid.DataRow dataRowTemplate1;

		private Xceed.Grid.GridControl grdSelections;
		private Xceed.Grid.GroupByRow groupByRow2;
		private Xceed.Grid.DataRow dataRowTemplate2;
		
		private Xceed.Grid.GridControl grdSkuList;
		private Xceed.Grid.GroupByRow groupByRow3;
		private Xceed.Grid.DataRow dataRowTemplate3;
		
		private Xceed.Grid.GridControl grdStatusChanges;
		private Xceed.Grid.GroupByRow groupByRow4;
		private Xceed.Grid.ColumnManagerRow columnManagerRow4;
		private Xceed.Grid.DataRow dataRowTemplate4;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.DateTimePicker dtInvent;
		private RdOnlyTextBox txtReason;
		private Button butSkuListOfSelection;

		#endregion //Designer generated Code

		#region Class members

		private int inventoryId = -1;
		private string sCurrentStatus ="";
		private string SavLogName;

		#endregion // Class members

		#region Controls
		private System.Windows.Forms.ToolTip ttButtons;
		private System.Windows.Forms.ToolTip ttStatus;
		
		#endregion // Controls

		#region Business layer
		private BlStatus gblStatus;
		/// <summary>
		/// Four flags, one per entry; the constructor sets each to false before the controls are
		/// built.
		/// </summary>
		private bool[] isTabLoaded = new bool[4];
		private BlInventory currentInventory = null;

		public enum FormStatuses 
		{
			AddMode,
			Normal,
			UFO
		}
		/// <summary>
		/// Starts as UFO, a mode in which SwitchFormStatus changes no control, so the first
		/// assignment of AddMode or Normal through FormStatus differs from it and applies a layout.
		/// </summary>
		private FormStatuses formstatus = FormStatuses.UFO;
		
		#endregion // Business layer

		private System.Windows.Forms.Label lblSelection;
		private SecurityCache theCache;

		private string inventoryStatusSystemCode = string.Empty;
		private System.Windows.Forms.Label lblReden;
		private System.Windows.Forms.Button butOK;
		private System.Windows.Forms.NumericUpDown udBlocks;


		/// <summary>
		/// Ids the screen can step through; null until IdsArray is set, and while null the previous
		/// and next buttons are left enabled in Normal mode.
		/// </summary>
		private ArrayList idsArray = null;
		/// <summary>
		/// Position in idsArray that SwitchFormStatus compares with the list's bounds to enable or
		/// disable the previous and next buttons.
		/// </summary>
		private int idsArraySelIx = 0;

		private Xceed.Grid.TextRow BCLegeRegel, PBLegeRegel, SLegeRegel, ALegeRegel;
		private Xceed.Grid.ValueRow BCTotaalRegel, PBTotaalRegel, STotaalRegel, ATotaalRegel;
		private TabBladen currentTabBlad = TabBladen.InventoryBlocks;
		private System.Windows.Forms.TabPage tabParkedBlocks;
		private Xceed.Grid.GridControl grdParkedBlocks;
		private Xceed.Grid.GroupByRow groupByRow5;
		private Xceed.Grid.DataRow dataRowTemplate5;
		private System.Windows.Forms.Button butConnectParkedBlock;
		private System.Windows.Forms.Button butDeleteParkedBlock;
		private System.Windows.Forms.Button ButDetailsParkedBlock;
		private Xceed.Grid.ColumnManagerRow columnManagerRowTel;
		private Xceed.Grid.ColumnManagerRow columnManagerRowSel;
		private Xceed.Grid.ColumnManagerRow columnManagerRowArt;
		private Xceed.Grid.ColumnManagerRow columnManagerRowParked;

		private int inventoryReasonId = -1;
		private int currentBlockId = -1;
		private int currentSelectionId = -1;
		private string currentBlockMessage = string.Empty;
		private StoreManApp.BusinessLayer.BlStatus newStatus;
		private StatusInventoryMain returnstatus;

		private int tabIndexBlokTel;
		private int tabIndexSelecties;
		private int tabIndexArticle;
		private int tabIndexParked;

		private bool bStatusRegelAlToegevoegd = false;
		private bool bVolgendeWijzigingenOpslaan;
		private System.Windows.Forms.Button butAddSelection;
		private System.Windows.Forms.Button butRemoveSelection;
		private System.Windows.Forms.ContextMenu ctxBlockCount;
		private System.Windows.Forms.ContextMenu ctxSkuList;
		private System.Windows.Forms.ContextMenu ctxSelections;
		private System.Windows.Forms.ContextMenu ctxParked;
		private System.Windows.Forms.MenuItem menuItem16;
		private System.Windows.Forms.MenuItem menuItem17;
		private System.Windows.Forms.MenuItem menuItem19;
		private System.Windows.Forms.MenuItem menuItem20;
		private System.Windows.Forms.MenuItem miParkedKoppelen;
		private System.Windows.Forms.MenuItem miParkedVerwijderen;
		private System.Windows.Forms.MenuItem miParkedSkuList;
		private System.Windows.Forms.MenuItem miSelectionsDetails;
		private System.Windows.Forms.MenuItem miSelectionsAdd;
		private System.Windows.Forms.MenuItem miSelectionsDelete;
		private System.Windows.Forms.MenuItem miSelectionsSkuList;
		private System.Windows.Forms.MenuItem miBlockReady;
		private System.Windows.Forms.MenuItem miBlockCancelled;
		private System.Windows.Forms.MenuItem miBlockAdd;
		private System.Windows.Forms.MenuItem miBlockPark;
		private System.Windows.Forms.MenuItem miBlockSkuList;
		private System.Windows.Forms.MenuItem miSkuListPrint;
		private System.Windows.Forms.Label lblDescr;
		private System.Windows.Forms.Label lblAlleenInfo;
		private System.Windows.Forms.Label lblDatum;
		private System.Windows.Forms.Label lblAantalBlokken;
		private System.Windows.Forms.Label lblBlokken;
		private System.Windows.Forms.Label lblArtList;
		private System.Windows.Forms.Label lblSelSel;
		private System.Windows.Forms.Label lblInvPark;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.ToolTip ttKenmerk;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.RadioButton rbVersch0Voorraad;
		private System.Windows.Forms.RadioButton rbAlleVerschillen;
		private System.Windows.Forms.RadioButton rbAlleArtikelen;
		private System.Windows.Forms.Button butDetailsSelection;
		
		#region SET methods

		/// <summary>
		/// Copies the given elements into the form's own list, creating it on first use and
		/// clearing it otherwise, so later changes to the caller's list don't reach the form. The
		/// value must not be null, since its Count is read first. The navigation buttons only
		/// reflect the new list on the next SwitchFormStatus.
		/// </summary>
		public ArrayList IdsArray
		{
			set 
			{
				int i = value.Count;
				if (idsArray == null)
				{
					idsArray = new ArrayList();
				}
				else
				{
					idsArray.Clear();
				}
				idsArray.InsertRange(0, value);
			}
		}

		/// <summary>
		/// No range check is made here; an index outside the list just disables the matching button
		/// in SwitchFormStatus, e.g. 7 with a list of 5 disables Previous and leaves Next enabled.
		/// </summary>
		public int IdsArraySelIx
		{
			set 
			{
				idsArraySelIx = value;
			}
		}

		public StatusInventoryMain ReturnStatus
		{
			get {
				return returnstatus;
			}
			set {
				returnstatus = value;
			}
		}

		/// <summary>
		/// Setting the mode it already has does nothing; use SetEditOptionsForStatus to reapply the
		/// layout after the status code changes.
		/// </summary>
		public FormStatuses FormStatus
		{
			get
			{
				return formstatus;
			}
			set
			{
				if (formstatus != value)
				{
					formstatus = value;
					SwitchFormStatus(formstatus);
				}
			}
		}

		/// <summary>
		/// SwitchFormStatus calls Equals on this value in Normal mode, so it must not be null when
		/// that mode is applied.
		/// </summary>
		public string InventoryStatusSystemCode
		{
			get
			{
				return inventoryStatusSystemCode;
			}
			set
			{
				inventoryStatusSystemCode = value;
			}
		}

		public int InventoryId
		{
			set
			{
				inventoryId = value;
			}
			get
			{
				return inventoryId;
			}
		}						
		#endregion 

		/// <summary>
		/// All tab flags are cleared and the id list reset before InitializeComponent; the grids
		/// are registered with stateSVC only afterwards, so the fields refer to the built controls,
		/// and only outside the designer.
		/// </summary>
		public formInventoryDetails()
		{
			for (int i = 0; i < isTabLoaded.GetLength(0); i++)
			{
				isTabLoaded[i] = false;
			}

			idsArray = null;
			idsArraySelIx = 0;

			InitializeComponent();

			if (!DesignMode)
			{
				HasState = true;
				stateSVC.AddManagedGrid(grdBlockCount);
				stateSVC.AddManagedGrid(grdParkedBlocks);
				stateSVC.AddManagedGrid(grdSelections);
				stateSVC.AddManagedGrid(grdSkuList);
				stateSVC.AddManagedGrid(grdStatusChanges);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Contained components and the block-count spinner are released only on an explicit
			// dispose; base.Dispose runs in both cases.
			if( disposing )
			{
				if( components != null )
					components.Dispose();

				DisposeUpDown(udBlocks);
			}
			base.Dispose( disposing );
		}
				
		/// <summary>
		/// Applies one of three layouts: AddMode, Normal for a Cancelled or Completed code, or
		/// Normal for any other code, while UFO changes no control. The three layouts set the same
		/// properties on the same controls, so none depends on the layout applied before it; only
		/// Normal also moves the navigation buttons.
		/// </summary>
		private void SwitchFormStatus(FormStatuses newStatus)
		{
			switch(newStatus)
			{
				// New inventory: header fields and the block count are editable and OK is shown,
				// while the tab control, Close, Ready, Expired and printing are disabled and Info
				// and the navigation buttons are hidden.
				case FormStatuses.AddMode:

					txtDescription.Enabled = true;
					chkInfo.Enabled = true;
					dtInvent.Enabled = true;
					
					udBlocks.Enabled = true;
					// Enabled and ReadOnly are both set on the spinner; both Normal layouts lock
					// it, so the block count can only be entered in this mode.
					udBlocks.ReadOnly = false;
					
					lblParked.Visible = true;
					txtParked.Enabled = true;

					lblReden.Visible = true;
					txtReason.Visible = true;
					txtReason.Enabled = true;
					butReden.Visible = true;
					butReden.Enabled = true;
											
					butInventoryReady.Enabled = false;
					butInventoryReady.Visible = true;

					butInventoryExpired.Enabled = false;
					butInventoryExpired.Visible = true;

					butCloseScreen.Enabled = false;
					butCloseScreen.Visible  = true;

					butOK.Visible = true;
					butOK.Enabled = true;
					
					butInfo.Enabled = false;
					butInfo.Visible = false;

					butPreviousInventory.Enabled = false;
					butPreviousInventory.Visible = false;

					butNextInventory.Enabled = false;
					butNextInventory.Visible = false;
					
					butAddBlock.Enabled = true;
					butAddBlock.Visible = true;

					butBlockDetails.Enabled = true;
					butBlockDetails.Visible = true;
			
					butBlockExpired.Enabled = true;
					butBlockExpired.Visible = true;

					butBlockReady.Enabled = true;
					butBlockReady.Visible = true;

					butParkBlock.Enabled = true;
					butParkBlock.Visible = true;
					
					miBlockAdd.Enabled = true;
					miBlockCancelled.Enabled = true;
					miBlockPark.Enabled = true;
					miBlockReady.Enabled = true;
					miBlockSkuList.Enabled = true;

					butSkuListPrint.Enabled = false;
					butSkuListPrint.Visible = true;

					miSkuListPrint.Enabled = false;

					butAddSelection.Enabled = true;
					butAddSelection.Visible = true;
					butRemoveSelection.Enabled = true;
					butRemoveSelection.Visible = true;
					butDetailsSelection.Enabled = true;
					butDetailsSelection.Visible = true;
					butSkuListOfSelection.Enabled = true;
					butSkuListOfSelection.Visible = true;
					miSelectionsAdd.Enabled = true;
					miSelectionsDelete.Enabled = true;
					miSelectionsDetails.Enabled = true;
					miSelectionsSkuList.Enabled = true;
					
					butConnectParkedBlock.Enabled = true;
					butConnectParkedBlock.Visible = true;
					butDeleteParkedBlock.Enabled = true;
					butDeleteParkedBlock.Visible = true;
					ButDetailsParkedBlock.Enabled = true;
					ButDetailsParkedBlock.Visible = true;
					miParkedKoppelen.Enabled = true;
					miParkedVerwijderen.Enabled = true;
					miParkedSkuList.Enabled = true;

					tabControl1.Enabled = false;

					break;

				case FormStatuses.Normal:

					// Cancelled or Completed: everything is read-only except the viewing actions
					// (block, selection and parked-block details, SKU lists, printing), Info,
					// navigation and Close.
					if (InventoryStatusSystemCode.Equals(NC("Cancelled")) || InventoryStatusSystemCode.Equals(NC("Completed")))
					{
						txtDescription.Enabled = false;
						// chkInfo stays usable only for a Completed inventory whose box is already
						// checked at this moment; a Cancelled inventory, or an unchecked box,
						// leaves it locked.
						if (InventoryStatusSystemCode.Equals(NC("Completed")) && chkInfo.Checked)
						{
							chkInfo.Enabled = true;
						}
						else
						{
							chkInfo.Enabled = false;
						}
						dtInvent.Enabled = false;

						udBlocks.Enabled = false;
						udBlocks.ReadOnly = true;
					
						lblParked.Visible = true;
						txtParked.Enabled = false;

						lblReden.Visible = true;
						txtReason.Visible = true;
						txtReason.Enabled = false;
						butReden.Visible = true;
						butReden.Enabled = false;
											
						butInventoryReady.Enabled = false;
						butInventoryReady.Visible = true;

						butInventoryExpired.Enabled = false;
						butInventoryExpired.Visible = true;

						butCloseScreen.Enabled = true;
						butCloseScreen.Visible  = true;

						butOK.Visible = false;
						butOK.Enabled = false;
					
						butInfo.Enabled = true;
						butInfo.Visible = true;

						butPreviousInventory.Enabled = true;
						butPreviousInventory.Visible = true;

						butNextInventory.Enabled = true;
						butNextInventory.Visible = true;

						// With 5 ids, index 4 disables Previous and index 0 disables Next; with 1
						// id, or an empty list where Count-1 is -1, index 0 disables both.
						if (idsArray != null)
						{
							if (idsArraySelIx >= idsArray.Count-1) 
							{
								butPreviousInventory.Enabled = false;
							}
							if (idsArraySelIx <= 0)
							{
								butNextInventory.Enabled = false;
							}
						}
					
						butAddBlock.Enabled = false;
						butAddBlock.Visible = true;

						butBlockDetails.Enabled = true;
						butBlockDetails.Visible = true;
					
						butBlockExpired.Enabled = false;
						butBlockExpired.Visible = true;

						butBlockReady.Enabled = false;
						butBlockReady.Visible = true;

						butParkBlock.Enabled = false;
						butParkBlock.Visible = true;

						miBlockAdd.Enabled = false;
						miBlockCancelled.Enabled = false;
						miBlockPark.Enabled = false;
						miBlockReady.Enabled = false;
						miBlockSkuList.Enabled = true;

						butSkuListPrint.Enabled = true;
						butSkuListPrint.Visible = true;

						miSkuListPrint.Enabled = true;

						butAddSelection.Enabled = false;
						butAddSelection.Visible = true;
						butRemoveSelection.Enabled = false;
						butRemoveSelection.Visible = true;
						butDetailsSelection.Enabled = true;
						butDetailsSelection.Visible = true;
						butSkuListOfSelection.Enabled = true;
						butSkuListOfSelection.Visible = true;
						miSelectionsAdd.Enabled = false;
						miSelectionsDelete.Enabled = false;
						miSelectionsDetails.Enabled = true;
						miSelectionsSkuList.Enabled = true;
	
						butConnectParkedBlock.Enabled = false;
						butConnectParkedBlock.Visible = true;
						butDeleteParkedBlock.Enabled = false;
						butDeleteParkedBlock.Visible = true;
						ButDetailsParkedBlock.Enabled = true;
						ButDetailsParkedBlock.Visible = true;
						miParkedKoppelen.Enabled = false;
						miParkedVerwijderen.Enabled = false;
						miParkedSkuList.Enabled = true;
			
						tabControl1.Enabled = true;
					}
					else // not completed
					{
						// Any other code: description, info flag, parked text and reason stay
						// editable and every block, selection and parked-block action is enabled,
						// but, as in the closed layout, the date and block count are locked.
						txtDescription.Enabled = true;
						chkInfo.Enabled = true;
						dtInvent.Enabled = false;

						udBlocks.Enabled = false;
						udBlocks.ReadOnly = true;
					
						lblParked.Visible = true;
						txtParked.Enabled = true;

						lblReden.Visible = true;
						txtReason.Visible = true;
						txtReason.Enabled = true;
						butReden.Visible = true;
						butReden.Enabled = true;
											
						butInventoryReady.Enabled = true;
						butInventoryReady.Visible = true;

						butInventoryExpired.Enabled = true;
						butInventoryExpired.Visible = true;

						butCloseScreen.Enabled = true;
						butCloseScreen.Visible  = true;

						butOK.Visible = false;
						butOK.Enabled = false;
					
						butInfo.Enabled = true;
						butInfo.Visible = true;

						butPreviousInventory.Enabled = true;
						butPreviousInventory.Visible = true;

						butNextInventory.Enabled = true;
						butNextInventory.Visible = true;

						// Same index check as the closed layout, since both Normal layouts show
						// the navigation buttons.
						if (idsArray != null)
						{
							if (idsArraySelIx >= idsArray.Count-1) 
							{
								butPreviousInventory.Enabled = false;
							}
							if (idsArraySelIx <= 0)
							{
								butNextInventory.Enabled = false;
							}
						}
					
						butAddBlock.Enabled = true;
						butAddBlock.Visible = true;

						butBlockDetails.Enabled = true;
						butBlockDetails.Visible = true;
					
						butBlockExpired.Enabled = true;
						butBlockExpired.Visible = true;

						butBlockReady.Enabled = true;
						butBlockReady.Visible = true;

						butParkBlock.Enabled = true;
						butParkBlock.Visible = true;

						miBlockAdd.Enabled = true;
						miBlockCancelled.Enabled = true;
						miBlockPark.Enabled = true;
						miBlockReady.Enabled = true;
						miBlockSkuList.Enabled = true;

						butSkuListPrint.Enabled = true;
						butSkuListPrint.Visible = true;

						miSkuListPrint.Enabled = true;

						butAddSelection.Enabled = true;
						butAddSelection.Visible = true;
						butRemoveSelection.Enabled = true;
						butRemoveSelection.Visible = true;
						butDetailsSelection.Enabled = true;
						butDetailsSelection.Visible = true;
						butSkuListOfSelection.Enabled = true;
						butSkuListOfSelection.Visible = true;
						miSelectionsAdd.Enabled = true;
						miSelectionsDelete.Enabled = true;
						miSelectionsDetails.Enabled = true;
						miSelectionsSkuList.Enabled = true;
					
						butConnectParkedBlock.Enabled = true;
						butConnectParkedBlock.Visible = true;
						butDeleteParkedBlock.Enabled = true;
						butDeleteParkedBlock.Visible = true;
						ButDetailsParkedBlock.Enabled = true;
						ButDetailsParkedBlock.Visible = true;
						miParkedKoppelen.Enabled = true;
						miParkedVerwijderen.Enabled = true;
						miParkedSkuList.Enabled = true;
			
						tabControl1.Enabled = true;
					}
					// Vorige en Volgende, verborgen terwijl het scherm zijn maat kreeg, bleven op hun plaats: zet ze links van Terug zoals in het ontwerp
					butNextInventory.Location = new System.Drawing.Point(butCloseScreen.Left - (592 - 504) * butCloseScreen.Width / 75, butCloseScreen.Top);
					// Offsets are integer arithmetic with the multiplication first, scaled by the
					// Close button's width: with a width of 75, Next sits 88 and Previous 168
					// pixels left of Close; with 80 they become 7040/75 = 93 and 13440/75 = 179.
					butPreviousInventory.Location = new System.Drawing.Point(butCloseScreen.Left - (592 - 424) * butCloseScreen.Width / 75, butCloseScreen.Top);

					break;

				// UFO leaves every control as it is; only the SetAccessStatus call below runs.
				case FormStatuses.UFO:
					break;
			}

			// Called after every branch, UFO included, once the layout above is in place.
			SetAccessStatus();
		}

		/// <summary>
		/// Stores the new code and reapplies the current mode by calling SwitchFormStatus directly,
		/// since going through the FormStatus setter would do nothing when the mode is unchanged.
		/// Example: a Normal inventory whose code becomes the Completed code switches to the
		/// read-only layout.
		/// </summary>
		private void SetEditOptionsForStatus(string statusSystemCode)
		{
			InventoryStatusSystemCode = statusSystemCode;
			SwitchFormStatus(FormStatus);
		}

	}
}
