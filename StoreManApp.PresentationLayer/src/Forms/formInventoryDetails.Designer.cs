using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Xceed.Grid;

using LORROLIO.Support.PresentationLayer;



namespace StoreManApp.PresentationLayer.Forms
{
	public partial class formInventoryDetails : StoreManBaseForm
	{
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(formInventoryDetails));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.udBlocks = new System.Windows.Forms.NumericUpDown();
            this.butReden = new System.Windows.Forms.Button();
            this.txtReason = new LORROLIO.Support.PresentationLayer.RdOnlyTextBox();
            this.lblReden = new System.Windows.Forms.Label();
            this.txtParked = new LORROLIO.Support.PresentationLayer.RdOnlyTextBox();
            this.lblParked = new System.Windows.Forms.Label();
            this.dtInvent = new System.Windows.Forms.DateTimePicker();
            this.chkInfo = new System.Windows.Forms.CheckBox();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.lblAantalBlokken = new System.Windows.Forms.Label();
            this.lblDatum = new System.Windows.Forms.Label();
            this.lblAlleenInfo = new System.Windows.Forms.Label();
            this.lblDescr = new System.Windows.Forms.Label();
            this.butResult = new System.Windows.Forms.Button();
            this.butInfo = new System.Windows.Forms.Button();
            this.grpStatus = new System.Windows.Forms.GroupBox();
            this.grdStatusChanges = new Xceed.Grid.GridControl();
            this.dataRowTemplate4 = new Xceed.Grid.DataRow();
            this.groupByRow4 = new Xceed.Grid.GroupByRow();
            this.columnManagerRow4 = new Xceed.Grid.ColumnManagerRow();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.ctxSelections = new System.Windows.Forms.ContextMenu();
            this.miSelectionsAdd = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.miSelectionsDelete = new System.Windows.Forms.MenuItem();
            this.miSelectionsDetails = new System.Windows.Forms.MenuItem();
            this.menuItem17 = new System.Windows.Forms.MenuItem();
            this.miSelectionsSkuList = new System.Windows.Forms.MenuItem();
            this.tabBlockCount = new System.Windows.Forms.TabPage();
            this.grdBlockCount = new Xceed.Grid.GridControl();
            this.ctxBlockCount = new System.Windows.Forms.ContextMenu();
            this.miBlockAdd = new System.Windows.Forms.MenuItem();
            this.menuItem20 = new System.Windows.Forms.MenuItem();
            this.miBlockReady = new System.Windows.Forms.MenuItem();
            this.miBlockCancelled = new System.Windows.Forms.MenuItem();
            this.miBlockPark = new System.Windows.Forms.MenuItem();
            this.menuItem19 = new System.Windows.Forms.MenuItem();
            this.miBlockSkuList = new System.Windows.Forms.MenuItem();
            this.dataRowTemplate1 = new Xceed.Grid.DataRow();
            this.groupByRow1 = new Xceed.Grid.GroupByRow();
            this.columnManagerRowTel = new Xceed.Grid.ColumnManagerRow();
            this.butParkBlock = new System.Windows.Forms.Button();
            this.lblBlokken = new System.Windows.Forms.Label();
            this.butBlockDetails = new System.Windows.Forms.Button();
            this.butBlockReady = new System.Windows.Forms.Button();
            this.butBlockExpired = new System.Windows.Forms.Button();
            this.butAddBlock = new System.Windows.Forms.Button();
            this.tabSkuList = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rbVersch0Voorraad = new System.Windows.Forms.RadioButton();
            this.rbAlleVerschillen = new System.Windows.Forms.RadioButton();
            this.rbAlleArtikelen = new System.Windows.Forms.RadioButton();
            this.grdSkuList = new Xceed.Grid.GridControl();
            this.ctxSkuList = new System.Windows.Forms.ContextMenu();
            this.miSkuListPrint = new System.Windows.Forms.MenuItem();
            this.dataRowTemplate3 = new Xceed.Grid.DataRow();
            this.groupByRow3 = new Xceed.Grid.GroupByRow();
            this.columnManagerRowArt = new Xceed.Grid.ColumnManagerRow();
            this.lblArtList = new System.Windows.Forms.Label();
            this.grpShow = new System.Windows.Forms.GroupBox();
            this.rbDescription = new System.Windows.Forms.RadioButton();
            this.rbCharactiristics = new System.Windows.Forms.RadioButton();
            this.butSkuListPrint = new System.Windows.Forms.Button();
            this.tabSelections = new System.Windows.Forms.TabPage();
            this.butDetailsSelection = new System.Windows.Forms.Button();
            this.butRemoveSelection = new System.Windows.Forms.Button();
            this.butAddSelection = new System.Windows.Forms.Button();
            this.lblSelSel = new System.Windows.Forms.Label();
            this.butSkuListOfSelection = new System.Windows.Forms.Button();
            this.grdSelections = new Xceed.Grid.GridControl();
            this.dataRowTemplate2 = new Xceed.Grid.DataRow();
            this.groupByRow2 = new Xceed.Grid.GroupByRow();
            this.columnManagerRowSel = new Xceed.Grid.ColumnManagerRow();
            this.tabParkedBlocks = new System.Windows.Forms.TabPage();
            this.lblInvPark = new System.Windows.Forms.Label();
            this.ButDetailsParkedBlock = new System.Windows.Forms.Button();
            this.butDeleteParkedBlock = new System.Windows.Forms.Button();
            this.butConnectParkedBlock = new System.Windows.Forms.Button();
            this.grdParkedBlocks = new Xceed.Grid.GridControl();
            this.ctxParked = new System.Windows.Forms.ContextMenu();
            this.miParkedKoppelen = new System.Windows.Forms.MenuItem();
            this.miParkedVerwijderen = new System.Windows.Forms.MenuItem();
            this.menuItem16 = new System.Windows.Forms.MenuItem();
            this.miParkedSkuList = new System.Windows.Forms.MenuItem();
            this.dataRowTemplate5 = new Xceed.Grid.DataRow();
            this.groupByRow5 = new Xceed.Grid.GroupByRow();
            this.columnManagerRowParked = new Xceed.Grid.ColumnManagerRow();
            this.butNextInventory = new System.Windows.Forms.Button();
            this.butPreviousInventory = new System.Windows.Forms.Button();
            this.butInventoryReady = new System.Windows.Forms.Button();
            this.butInventoryExpired = new System.Windows.Forms.Button();
            this.butCloseScreen = new System.Windows.Forms.Button();
            this.ttButtons = new System.Windows.Forms.ToolTip(this.components);
            this.lblSelection = new System.Windows.Forms.Label();
            this.butOK = new System.Windows.Forms.Button();
            this.ttStatus = new System.Windows.Forms.ToolTip(this.components);
            this.ttKenmerk = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udBlocks)).BeginInit();
            this.grpStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdStatusChanges)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow4)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabBlockCount.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdBlockCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRowTel)).BeginInit();
            this.tabSkuList.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdSkuList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRowArt)).BeginInit();
            this.grpShow.SuspendLayout();
            this.tabSelections.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdSelections)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRowSel)).BeginInit();
            this.tabParkedBlocks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdParkedBlocks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRowParked)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.udBlocks);
            this.groupBox1.Controls.Add(this.butReden);
            this.groupBox1.Controls.Add(this.txtReason);
            this.groupBox1.Controls.Add(this.lblReden);
            this.groupBox1.Controls.Add(this.txtParked);
            this.groupBox1.Controls.Add(this.lblParked);
            this.groupBox1.Controls.Add(this.dtInvent);
            this.groupBox1.Controls.Add(this.chkInfo);
            this.groupBox1.Controls.Add(this.txtDescription);
            this.groupBox1.Controls.Add(this.lblAantalBlokken);
            this.groupBox1.Controls.Add(this.lblDatum);
            this.groupBox1.Controls.Add(this.lblAlleenInfo);
            this.groupBox1.Controls.Add(this.lblDescr);
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox1.Location = new System.Drawing.Point(8, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(352, 144);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Gegevens inventarisatie";
            // 
            // udBlocks
            // 
            this.udBlocks.Location = new System.Drawing.Point(112, 89);
            this.udBlocks.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.udBlocks.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.udBlocks.Name = "udBlocks";
            this.udBlocks.Size = new System.Drawing.Size(48, 20);
            this.udBlocks.TabIndex = 3;
            this.udBlocks.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // butReden
            // 
            this.butReden.Enabled = false;
            this.butReden.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butReden.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.butReden.Location = new System.Drawing.Point(312, 112);
            this.butReden.Name = "butReden";
            this.butReden.Size = new System.Drawing.Size(24, 20);
            this.butReden.TabIndex = 6;
            this.butReden.Text = "...";
            this.butReden.Click += new System.EventHandler(this.butReden_Click);
            // 
            // txtReason
            // 
            this.txtReason.BackColor = System.Drawing.SystemColors.Control;
            this.txtReason.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.txtReason.Location = new System.Drawing.Point(112, 112);
            this.txtReason.Name = "txtReason";
            this.txtReason.ReadOnly = true;
            this.txtReason.Size = new System.Drawing.Size(200, 20);
            this.txtReason.TabIndex = 5;
            this.txtReason.TabStop = false;
            // 
            // lblReden
            // 
            this.lblReden.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblReden.Location = new System.Drawing.Point(8, 114);
            this.lblReden.Name = "lblReden";
            this.lblReden.Size = new System.Drawing.Size(56, 16);
            this.lblReden.TabIndex = 11;
            this.lblReden.Text = "Reden";
            // 
            // txtParked
            // 
            this.txtParked.BackColor = System.Drawing.SystemColors.Control;
            this.txtParked.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.txtParked.Location = new System.Drawing.Point(288, 89);
            this.txtParked.Name = "txtParked";
            this.txtParked.ReadOnly = true;
            this.txtParked.Size = new System.Drawing.Size(48, 20);
            this.txtParked.TabIndex = 4;
            this.txtParked.TabStop = false;
            this.txtParked.Text = "0";
            // 
            // lblParked
            // 
            this.lblParked.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblParked.Location = new System.Drawing.Point(204, 91);
            this.lblParked.Name = "lblParked";
            this.lblParked.Size = new System.Drawing.Size(81, 16);
            this.lblParked.TabIndex = 12;
            this.lblParked.Text = "Geparkeerd";
            this.lblParked.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // dtInvent
            // 
            this.dtInvent.Enabled = false;
            this.dtInvent.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtInvent.Location = new System.Drawing.Point(112, 66);
            this.dtInvent.Name = "dtInvent";
            this.dtInvent.Size = new System.Drawing.Size(104, 20);
            this.dtInvent.TabIndex = 2;
            // 
            // chkInfo
            // 
            this.chkInfo.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkInfo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkInfo.Location = new System.Drawing.Point(112, 39);
            this.chkInfo.Name = "chkInfo";
            this.chkInfo.Size = new System.Drawing.Size(16, 24);
            this.chkInfo.TabIndex = 1;
            this.chkInfo.Leave += new System.EventHandler(this.chkInfo_Leave);
            // 
            // txtDescription
            // 
            this.txtDescription.Location = new System.Drawing.Point(112, 16);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(232, 20);
            this.txtDescription.TabIndex = 0;
            this.txtDescription.Leave += new System.EventHandler(this.txtDescription_Leave);
            // 
            // lblAantalBlokken
            // 
            this.lblAantalBlokken.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblAantalBlokken.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAantalBlokken.Location = new System.Drawing.Point(8, 91);
            this.lblAantalBlokken.Name = "lblAantalBlokken";
            this.lblAantalBlokken.Size = new System.Drawing.Size(100, 16);
            this.lblAantalBlokken.TabIndex = 10;
            this.lblAantalBlokken.Text = "Aantal blokken";
            // 
            // lblDatum
            // 
            this.lblDatum.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblDatum.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDatum.Location = new System.Drawing.Point(8, 68);
            this.lblDatum.Name = "lblDatum";
            this.lblDatum.Size = new System.Drawing.Size(100, 16);
            this.lblDatum.TabIndex = 9;
            this.lblDatum.Text = "Datum";
            // 
            // lblAlleenInfo
            // 
            this.lblAlleenInfo.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblAlleenInfo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAlleenInfo.Location = new System.Drawing.Point(8, 43);
            this.lblAlleenInfo.Name = "lblAlleenInfo";
            this.lblAlleenInfo.Size = new System.Drawing.Size(100, 16);
            this.lblAlleenInfo.TabIndex = 8;
            this.lblAlleenInfo.Text = "Alleen info";
            // 
            // lblDescr
            // 
            this.lblDescr.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblDescr.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDescr.Location = new System.Drawing.Point(8, 18);
            this.lblDescr.Name = "lblDescr";
            this.lblDescr.Size = new System.Drawing.Size(100, 16);
            this.lblDescr.TabIndex = 7;
            this.lblDescr.Text = "Omschrijving";
            // 
            // butResult
            // 
            this.butResult.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.butResult.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butResult.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.butResult.Location = new System.Drawing.Point(274, 459);
            this.butResult.Name = "butResult";
            this.butResult.Size = new System.Drawing.Size(75, 23);
            this.butResult.TabIndex = 6;
            this.butResult.Text = "Uitslag";
            this.butResult.Visible = false;
            this.butResult.Click += new System.EventHandler(this.butResult_Click);
            // 
            // butInfo
            // 
            this.butInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.butInfo.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butInfo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.butInfo.Location = new System.Drawing.Point(193, 459);
            this.butInfo.Name = "butInfo";
            this.butInfo.Size = new System.Drawing.Size(75, 23);
            this.butInfo.TabIndex = 5;
            this.butInfo.Text = "Info";
            this.butInfo.Click += new System.EventHandler(this.butInfo_Click);
            // 
            // grpStatus
            // 
            this.grpStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpStatus.Controls.Add(this.grdStatusChanges);
            this.grpStatus.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpStatus.Location = new System.Drawing.Point(376, 0);
            this.grpStatus.Name = "grpStatus";
            this.grpStatus.Size = new System.Drawing.Size(286, 144);
            this.grpStatus.TabIndex = 1;
            this.grpStatus.TabStop = false;
            this.grpStatus.Text = "Lijst van statuswijzigingen";
            // 
            // grdStatusChanges
            // 
            this.grdStatusChanges.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdStatusChanges.DataRowTemplate = this.dataRowTemplate4;
            this.grdStatusChanges.FixedHeaderRows.Add(this.groupByRow4);
            this.grdStatusChanges.FixedHeaderRows.Add(this.columnManagerRow4);
            this.grdStatusChanges.Location = new System.Drawing.Point(8, 16);
            this.grdStatusChanges.Name = "grdStatusChanges";
            this.grdStatusChanges.SelectionMode = System.Windows.Forms.SelectionMode.One;
            this.grdStatusChanges.Size = new System.Drawing.Size(272, 120);
            this.grdStatusChanges.TabIndex = 0;
            this.grdStatusChanges.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            this.groupByRow4.Visible = false;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.ContextMenu = this.ctxSelections;
            this.tabControl1.Controls.Add(this.tabBlockCount);
            this.tabControl1.Controls.Add(this.tabSkuList);
            this.tabControl1.Controls.Add(this.tabSelections);
            this.tabControl1.Controls.Add(this.tabParkedBlocks);
            this.tabControl1.ItemSize = new System.Drawing.Size(72, 18);
            this.tabControl1.Location = new System.Drawing.Point(8, 152);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(654, 304);
            this.tabControl1.TabIndex = 2;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // ctxSelections
            // 
            this.ctxSelections.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miSelectionsAdd,
            this.menuItem1,
            this.miSelectionsDelete,
            this.miSelectionsDetails,
            this.menuItem17,
            this.miSelectionsSkuList});
            // 
            // miSelectionsAdd
            // 
            this.miSelectionsAdd.Index = 0;
            EnheritedSecurityDescriptor.SetSecurityDescriptor(this.miSelectionsAdd, TestSecuritySingleAccess.ReadWrite);
            this.miSelectionsAdd.Text = "Toevoegen";
            this.miSelectionsAdd.Click += new System.EventHandler(this.miSelectionsAdd_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 1;
            EnheritedSecurityDescriptor.SetSecurityDescriptor(this.menuItem1, TestSecuritySingleAccess.ReadWrite);
            this.menuItem1.Text = "-";
            // 
            // miSelectionsDelete
            // 
            this.miSelectionsDelete.Index = 2;
            EnheritedSecurityDescriptor.SetSecurityDescriptor(this.miSelectionsDelete, TestSecuritySingleAccess.ReadWrite);
            this.miSelectionsDelete.Text = "Verwijderen";
            this.miSelectionsDelete.Click += new System.EventHandler(this.miSelectionsDelete_Click);
            // 
            // miSelectionsDetails
            // 
            this.miSelectionsDetails.Index = 3;
            EnheritedSecurityDescriptor.SetSecurityDescriptor(this.miSelectionsDetails, TestSecuritySingleAccess.ReadWrite);
            this.miSelectionsDetails.Text = "Details";
            this.miSelectionsDetails.Click += new System.EventHandler(this.miSelectionsDetails_Click);
            // 
            // menuItem17
            // 
            this.menuItem17.Index = 4;
            EnheritedSecurityDescriptor.SetSecurityDescriptor(this.menuItem17, TestSecuritySingleAccess.ReadWrite);
            this.menuItem17.Text = "-";
            // 
            // miSelectionsSkuList
            // 
            this.miSelectionsSkuList.Index = 5;
            EnheritedSecurityDescriptor.SetSecurityDescriptor(this.miSelectionsSkuList, TestSecuritySingleAccess.ReadWrite);
            this.miSelectionsSkuList.Text = "Artikellijst";
            this.miSelectionsSkuList.Click += new System.EventHandler(this.miSelectionsSkuList_Click);
            // 
            // tabBlockCount
            // 
            this.tabBlockCount.Controls.Add(this.grdBlockCount);
            this.tabBlockCount.Controls.Add(this.butParkBlock);
            this.tabBlockCount.Controls.Add(this.lblBlokken);
            this.tabBlockCount.Controls.Add(this.butBlockDetails);
            this.tabBlockCount.Controls.Add(this.butBlockReady);
            this.tabBlockCount.Controls.Add(this.butBlockExpired);
            this.tabBlockCount.Controls.Add(this.butAddBlock);
            this.tabBlockCount.Location = new System.Drawing.Point(4, 22);
            this.tabBlockCount.Name = "tabBlockCount";
            this.tabBlockCount.Size = new System.Drawing.Size(646, 278);
            this.tabBlockCount.TabIndex = 0;
            this.tabBlockCount.Text = "Bloktellingen";
            // 
            // grdBlockCount
            // 
            this.grdBlockCount.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdBlockCount.ContextMenu = this.ctxBlockCount;
            this.grdBlockCount.DataRowTemplate = this.dataRowTemplate1;
            this.grdBlockCount.FixedHeaderRows.Add(this.groupByRow1);
            this.grdBlockCount.FixedHeaderRows.Add(this.columnManagerRowTel);
            this.grdBlockCount.Location = new System.Drawing.Point(8, 8);
            this.grdBlockCount.Name = "grdBlockCount";
            this.grdBlockCount.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.grdBlockCount.Size = new System.Drawing.Size(518, 264);
            this.grdBlockCount.TabIndex = 0;
            this.grdBlockCount.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            this.grdBlockCount.MouseDown += new System.Windows.Forms.MouseEventHandler(this.grdBlockCount_MouseDown);
            this.grdBlockCount.SelectedRowsChanged += new System.EventHandler(this.grdBlockCount_SelectedRowsChanged);
            // 
            // ctxBlockCount
            // 
            this.ctxBlockCount.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miBlockAdd,
            this.menuItem20,
            this.miBlockReady,
            this.miBlockCancelled,
            this.miBlockPark,
            this.menuItem19,
            this.miBlockSkuList});
            // 
            // miBlockAdd
            // 
            this.miBlockAdd.Index = 0;
            EnheritedSecurityDescriptor.SetSecurityDescriptor(this.miBlockAdd, TestSecuritySingleAccess.ReadWrite);
            this.miBlockAdd.Text = "Toevoegen";
            this.miBlockAdd.Click += new System.EventHandler(this.miBlockAdd_Click);
            // 
            // menuItem20
            // 
            this.menuItem20.Index = 1;
            EnheritedSecurityDescriptor.SetSecurityDescriptor(this.menuItem20, TestSecuritySingleAccess.ReadWrite);
            this.menuItem20.Text = "-";
            // 
            // miBlockReady
            // 
            this.miBlockReady.Index = 2;
            EnheritedSecurityDescriptor.SetSecurityDescriptor(this.miBlockReady, TestSecuritySingleAccess.ReadWrite);
            this.miBlockReady.Text = "Gereed";
            this.miBlockReady.Click += new System.EventHandler(this.miBlockReady_Click);
            // 
            // miBlockCancelled
            // 
            this.miBlockCancelled.Index = 3;
            EnheritedSecurityDescriptor.SetSecurityDescriptor(this.miBlockCancelled, TestSecuritySingleAccess.ReadWrite);
            this.miBlockCancelled.Text = "Vervallen";
            this.miBlockCancelled.Click += new System.EventHandler(this.miBlockCancelled_Click);
            // 
            // miBlockPark
            // 
            this.miBlockPark.Index = 4;
            EnheritedSecurityDescriptor.SetSecurityDescriptor(this.miBlockPark, TestSecuritySingleAccess.ReadWrite);
            this.miBlockPark.Text = "Parkeren";
            this.miBlockPark.Click += new System.EventHandler(this.miBlockPark_Click);
            // 
            // menuItem19
            // 
            this.menuItem19.Index = 5;
            EnheritedSecurityDescriptor.SetSecurityDescriptor(this.menuItem19, TestSecuritySingleAccess.ReadWrite);
            this.menuItem19.Text = "-";
            // 
            // miBlockSkuList
            // 
            this.miBlockSkuList.Index = 6;
            EnheritedSecurityDescriptor.SetSecurityDescriptor(this.miBlockSkuList, TestSecuritySingleAccess.ReadWrite);
            this.miBlockSkuList.Text = "Artikellijst";
            this.miBlockSkuList.Click += new System.EventHandler(this.miBlockSkuList_Click);
            // 
            // groupByRow1
            // 
            this.groupByRow1.Visible = false;
            // 
            // butParkBlock
            // 
            this.butParkBlock.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.butParkBlock.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butParkBlock.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.butParkBlock.Location = new System.Drawing.Point(536, 112);
            this.butParkBlock.Name = "butParkBlock";
            this.butParkBlock.Size = new System.Drawing.Size(104, 23);
            this.butParkBlock.TabIndex = 5;
            this.butParkBlock.Text = "Parkeren";
            this.butParkBlock.Click += new System.EventHandler(this.butParkBlock_Click);
            // 
            // lblBlokken
            // 
            this.lblBlokken.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblBlokken.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblBlokken.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblBlokken.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblBlokken.Location = new System.Drawing.Point(536, 8);
            this.lblBlokken.Name = "lblBlokken";
            this.lblBlokken.Size = new System.Drawing.Size(103, 16);
            this.lblBlokken.TabIndex = 1;
            this.lblBlokken.Text = "Blokken";
            this.lblBlokken.Click += new System.EventHandler(this.lblBlokken_Click);
            // 
            // butBlockDetails
            // 
            this.butBlockDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.butBlockDetails.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butBlockDetails.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.butBlockDetails.Location = new System.Drawing.Point(536, 152);
            this.butBlockDetails.Name = "butBlockDetails";
            this.butBlockDetails.Size = new System.Drawing.Size(104, 23);
            this.butBlockDetails.TabIndex = 6;
            this.butBlockDetails.Text = "&Artikellijst";
            this.butBlockDetails.Click += new System.EventHandler(this.butBlockDetails_Click);
            // 
            // butBlockReady
            // 
            this.butBlockReady.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.butBlockReady.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butBlockReady.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.butBlockReady.Location = new System.Drawing.Point(536, 64);
            this.butBlockReady.Name = "butBlockReady";
            this.butBlockReady.Size = new System.Drawing.Size(104, 23);
            this.butBlockReady.TabIndex = 3;
            this.butBlockReady.Text = "Gereed";
            this.butBlockReady.Click += new System.EventHandler(this.butBlockReady_Click);
            // 
            // butBlockExpired
            // 
            this.butBlockExpired.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.butBlockExpired.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butBlockExpired.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.butBlockExpired.Location = new System.Drawing.Point(536, 88);
            this.butBlockExpired.Name = "butBlockExpired";
            this.butBlockExpired.Size = new System.Drawing.Size(104, 23);
            this.butBlockExpired.TabIndex = 4;
            this.butBlockExpired.Text = "Annuleren";
            this.butBlockExpired.Click += new System.EventHandler(this.butBlockExpired_Click);
            // 
            // butAddBlock
            // 
            this.butAddBlock.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.butAddBlock.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butAddBlock.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.butAddBlock.Location = new System.Drawing.Point(536, 24);
            this.butAddBlock.Name = "butAddBlock";
            this.butAddBlock.Size = new System.Drawing.Size(104, 23);
            this.butAddBlock.TabIndex = 2;
            this.butAddBlock.Text = "&Toevoegen";
            this.butAddBlock.Click += new System.EventHandler(this.butAddBlock_Click);
            // 
            // tabSkuList
            // 
            this.tabSkuList.Controls.Add(this.groupBox2);
            this.tabSkuList.Controls.Add(this.grdSkuList);
            this.tabSkuList.Controls.Add(this.lblArtList);
            this.tabSkuList.Controls.Add(this.grpShow);
            this.tabSkuList.Controls.Add(this.butSkuListPrint);
            this.tabSkuList.Location = new System.Drawing.Point(4, 22);
            this.tabSkuList.Name = "tabSkuList";
            this.tabSkuList.Size = new System.Drawing.Size(646, 278);
            this.tabSkuList.TabIndex = 1;
            this.tabSkuList.Text = "Alle getelde artikelen";
            this.tabSkuList.Leave += new System.EventHandler(this.tabSkuList_Leave);
            this.tabSkuList.Enter += new System.EventHandler(this.tabSkuList_Enter);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.rbVersch0Voorraad);
            this.groupBox2.Controls.Add(this.rbAlleVerschillen);
            this.groupBox2.Controls.Add(this.rbAlleArtikelen);
            this.groupBox2.Location = new System.Drawing.Point(536, 54);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(104, 93);
            this.groupBox2.TabIndex = 6;
            this.groupBox2.TabStop = false;
            // 
            // rbVersch0Voorraad
            // 
            this.rbVersch0Voorraad.Location = new System.Drawing.Point(5, 55);
            this.rbVersch0Voorraad.Name = "rbVersch0Voorraad";
            this.rbVersch0Voorraad.Size = new System.Drawing.Size(98, 30);
            this.rbVersch0Voorraad.TabIndex = 2;
            this.rbVersch0Voorraad.Text = "Verschillen met 0-voorraad";
            this.rbVersch0Voorraad.UseVisualStyleBackColor = true;
            this.rbVersch0Voorraad.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // rbAlleVerschillen
            // 
            this.rbAlleVerschillen.AutoSize = true;
            this.rbAlleVerschillen.Location = new System.Drawing.Point(5, 33);
            this.rbAlleVerschillen.Name = "rbAlleVerschillen";
            this.rbAlleVerschillen.Size = new System.Drawing.Size(95, 17);
            this.rbAlleVerschillen.TabIndex = 1;
            this.rbAlleVerschillen.Text = "Alle verschillen";
            this.rbAlleVerschillen.UseVisualStyleBackColor = true;
            this.rbAlleVerschillen.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // rbAlleArtikelen
            // 
            this.rbAlleArtikelen.AutoSize = true;
            this.rbAlleArtikelen.Checked = true;
            this.rbAlleArtikelen.Location = new System.Drawing.Point(5, 11);
            this.rbAlleArtikelen.Name = "rbAlleArtikelen";
            this.rbAlleArtikelen.Size = new System.Drawing.Size(85, 17);
            this.rbAlleArtikelen.TabIndex = 0;
            this.rbAlleArtikelen.TabStop = true;
            this.rbAlleArtikelen.Text = "Alle artikelen";
            this.rbAlleArtikelen.UseVisualStyleBackColor = true;
            this.rbAlleArtikelen.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // grdSkuList
            // 
            this.grdSkuList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdSkuList.ContextMenu = this.ctxSkuList;
            this.grdSkuList.DataRowTemplate = this.dataRowTemplate3;
            this.grdSkuList.FixedHeaderRows.Add(this.groupByRow3);
            this.grdSkuList.FixedHeaderRows.Add(this.columnManagerRowArt);
            this.grdSkuList.Location = new System.Drawing.Point(8, 8);
            this.grdSkuList.Name = "grdSkuList";
            this.grdSkuList.SelectionMode = System.Windows.Forms.SelectionMode.One;
            this.grdSkuList.Size = new System.Drawing.Size(518, 264);
            this.grdSkuList.TabIndex = 0;
            this.grdSkuList.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            // 
            // ctxSkuList
            // 
            this.ctxSkuList.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miSkuListPrint});
            // 
            // miSkuListPrint
            // 
            this.miSkuListPrint.Index = 0;
            EnheritedSecurityDescriptor.SetSecurityDescriptor(this.miSkuListPrint, TestSecuritySingleAccess.ReadWrite);
            this.miSkuListPrint.Text = "Afdrukken";
            this.miSkuListPrint.Click += new System.EventHandler(this.miSkuListPrint_Click);
            // 
            // dataRowTemplate3
            // 
            this.dataRowTemplate3.AllowCellNavigation = false;
            // 
            // groupByRow3
            // 
            this.groupByRow3.Visible = false;
            // 
            // lblArtList
            // 
            this.lblArtList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblArtList.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblArtList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblArtList.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblArtList.Location = new System.Drawing.Point(536, 8);
            this.lblArtList.Name = "lblArtList";
            this.lblArtList.Size = new System.Drawing.Size(101, 16);
            this.lblArtList.TabIndex = 1;
            this.lblArtList.Text = "Artikellijst";
            // 
            // grpShow
            // 
            this.grpShow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.grpShow.Controls.Add(this.rbDescription);
            this.grpShow.Controls.Add(this.rbCharactiristics);
            this.grpShow.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpShow.Location = new System.Drawing.Point(536, 213);
            this.grpShow.Name = "grpShow";
            this.grpShow.Size = new System.Drawing.Size(104, 56);
            this.grpShow.TabIndex = 5;
            this.grpShow.TabStop = false;
            this.grpShow.Text = "Tonen";
            // 
            // rbDescription
            // 
            this.rbDescription.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rbDescription.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbDescription.Location = new System.Drawing.Point(5, 32);
            this.rbDescription.Name = "rbDescription";
            this.rbDescription.Size = new System.Drawing.Size(88, 16);
            this.rbDescription.TabIndex = 1;
            this.rbDescription.Text = "Omschrijving";
            this.rbDescription.CheckedChanged += new System.EventHandler(this.rbDescription_CheckedChanged);
            // 
            // rbCharactiristics
            // 
            this.rbCharactiristics.Checked = true;
            this.rbCharactiristics.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rbCharactiristics.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbCharactiristics.Location = new System.Drawing.Point(5, 16);
            this.rbCharactiristics.Name = "rbCharactiristics";
            this.rbCharactiristics.Size = new System.Drawing.Size(93, 16);
            this.rbCharactiristics.TabIndex = 0;
            this.rbCharactiristics.TabStop = true;
            this.rbCharactiristics.Text = "Kenmerken";
            this.rbCharactiristics.CheckedChanged += new System.EventHandler(this.rbCharactiristics_CheckedChanged);
            // 
            // butSkuListPrint
            // 
            this.butSkuListPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.butSkuListPrint.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butSkuListPrint.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.butSkuListPrint.Location = new System.Drawing.Point(536, 24);
            this.butSkuListPrint.Name = "butSkuListPrint";
            this.butSkuListPrint.Size = new System.Drawing.Size(104, 23);
            this.butSkuListPrint.TabIndex = 2;
            this.butSkuListPrint.Text = "Afdrukken";
            this.butSkuListPrint.Click += new System.EventHandler(this.butSkuListPrint_Click);
            // 
            // tabSelections
            // 
            this.tabSelections.Controls.Add(this.butDetailsSelection);
            this.tabSelections.Controls.Add(this.butRemoveSelection);
            this.tabSelections.Controls.Add(this.butAddSelection);
            this.tabSelections.Controls.Add(this.lblSelSel);
            this.tabSelections.Controls.Add(this.butSkuListOfSelection);
            this.tabSelections.Controls.Add(this.grdSelections);
            this.tabSelections.Location = new System.Drawing.Point(4, 22);
            this.tabSelections.Name = "tabSelections";
            this.tabSelections.Size = new System.Drawing.Size(646, 278);
            this.tabSelections.TabIndex = 2;
            this.tabSelections.Text = "Selecties";
            // 
            // butDetailsSelection
            // 
            this.butDetailsSelection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.butDetailsSelection.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butDetailsSelection.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.butDetailsSelection.Location = new System.Drawing.Point(536, 88);
            this.butDetailsSelection.Name = "butDetailsSelection";
            this.butDetailsSelection.Size = new System.Drawing.Size(104, 23);
            this.butDetailsSelection.TabIndex = 4;
            this.butDetailsSelection.Text = "&Details";
            this.butDetailsSelection.Click += new System.EventHandler(this.butDetailsSelection_Click);
            // 
            // butRemoveSelection
            // 
            this.butRemoveSelection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.butRemoveSelection.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butRemoveSelection.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.butRemoveSelection.Location = new System.Drawing.Point(536, 64);
            this.butRemoveSelection.Name = "butRemoveSelection";
            this.butRemoveSelection.Size = new System.Drawing.Size(104, 23);
            this.butRemoveSelection.TabIndex = 3;
            this.butRemoveSelection.Text = "&Verwijderen";
            this.butRemoveSelection.Click += new System.EventHandler(this.butRemoveSelection_Click);
            // 
            // butAddSelection
            // 
            this.butAddSelection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.butAddSelection.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butAddSelection.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.butAddSelection.Location = new System.Drawing.Point(536, 24);
            this.butAddSelection.Name = "butAddSelection";
            this.butAddSelection.Size = new System.Drawing.Size(104, 23);
            this.butAddSelection.TabIndex = 2;
            this.butAddSelection.Text = "&Toevoegen";
            this.butAddSelection.Click += new System.EventHandler(this.butAddSelection_Click);
            // 
            // lblSelSel
            // 
            this.lblSelSel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSelSel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblSelSel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblSelSel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSelSel.Location = new System.Drawing.Point(536, 8);
            this.lblSelSel.Name = "lblSelSel";
            this.lblSelSel.Size = new System.Drawing.Size(102, 16);
            this.lblSelSel.TabIndex = 1;
            this.lblSelSel.Text = "Selecties";
            // 
            // butSkuListOfSelection
            // 
            this.butSkuListOfSelection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.butSkuListOfSelection.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butSkuListOfSelection.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.butSkuListOfSelection.Location = new System.Drawing.Point(536, 128);
            this.butSkuListOfSelection.Name = "butSkuListOfSelection";
            this.butSkuListOfSelection.Size = new System.Drawing.Size(104, 23);
            this.butSkuListOfSelection.TabIndex = 5;
            this.butSkuListOfSelection.Text = "&Artikellijst";
            this.butSkuListOfSelection.Click += new System.EventHandler(this.butSkuListOfSelection_Click);
            // 
            // grdSelections
            // 
            this.grdSelections.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdSelections.DataRowTemplate = this.dataRowTemplate2;
            this.grdSelections.FixedHeaderRows.Add(this.groupByRow2);
            this.grdSelections.FixedHeaderRows.Add(this.columnManagerRowSel);
            this.grdSelections.Location = new System.Drawing.Point(8, 8);
            this.grdSelections.Name = "grdSelections";
            this.grdSelections.SelectionMode = System.Windows.Forms.SelectionMode.One;
            this.grdSelections.Size = new System.Drawing.Size(518, 264);
            this.grdSelections.TabIndex = 0;
            this.grdSelections.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            this.grdSelections.SelectedRowsChanged += new System.EventHandler(this.grdSelections_SelectedRowsChanged);
            // 
            // dataRowTemplate2
            // 
            this.dataRowTemplate2.AllowCellNavigation = false;
            // 
            // groupByRow2
            // 
            this.groupByRow2.Visible = false;
            // 
            // tabParkedBlocks
            // 
            this.tabParkedBlocks.Controls.Add(this.lblInvPark);
            this.tabParkedBlocks.Controls.Add(this.ButDetailsParkedBlock);
            this.tabParkedBlocks.Controls.Add(this.butDeleteParkedBlock);
            this.tabParkedBlocks.Controls.Add(this.butConnectParkedBlock);
            this.tabParkedBlocks.Controls.Add(this.grdParkedBlocks);
            this.tabParkedBlocks.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tabParkedBlocks.Location = new System.Drawing.Point(4, 22);
            this.tabParkedBlocks.Name = "tabParkedBlocks";
            this.tabParkedBlocks.Size = new System.Drawing.Size(646, 278);
            this.tabParkedBlocks.TabIndex = 3;
            this.tabParkedBlocks.Text = "Geparkeerde blokken";
            // 
            // lblInvPark
            // 
            this.lblInvPark.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblInvPark.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblInvPark.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblInvPark.Location = new System.Drawing.Point(536, 8);
            this.lblInvPark.Name = "lblInvPark";
            this.lblInvPark.Size = new System.Drawing.Size(100, 16);
            this.lblInvPark.TabIndex = 1;
            this.lblInvPark.Text = "Geparkeerd";
            // 
            // ButDetailsParkedBlock
            // 
            this.ButDetailsParkedBlock.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ButDetailsParkedBlock.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ButDetailsParkedBlock.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ButDetailsParkedBlock.Location = new System.Drawing.Point(536, 88);
            this.ButDetailsParkedBlock.Name = "ButDetailsParkedBlock";
            this.ButDetailsParkedBlock.Size = new System.Drawing.Size(104, 23);
            this.ButDetailsParkedBlock.TabIndex = 4;
            this.ButDetailsParkedBlock.Text = "Artikellijst";
            this.ButDetailsParkedBlock.Click += new System.EventHandler(this.ButDetailsParkedBlock_Click);
            // 
            // butDeleteParkedBlock
            // 
            this.butDeleteParkedBlock.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.butDeleteParkedBlock.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butDeleteParkedBlock.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.butDeleteParkedBlock.Location = new System.Drawing.Point(536, 48);
            this.butDeleteParkedBlock.Name = "butDeleteParkedBlock";
            this.butDeleteParkedBlock.Size = new System.Drawing.Size(104, 23);
            this.butDeleteParkedBlock.TabIndex = 3;
            this.butDeleteParkedBlock.Text = "Verwijderen";
            this.butDeleteParkedBlock.Click += new System.EventHandler(this.butDeleteParkedBlock_Click);
            // 
            // butConnectParkedBlock
            // 
            this.butConnectParkedBlock.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.butConnectParkedBlock.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butConnectParkedBlock.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.butConnectParkedBlock.Location = new System.Drawing.Point(536, 24);
            this.butConnectParkedBlock.Name = "butConnectParkedBlock";
            this.butConnectParkedBlock.Size = new System.Drawing.Size(104, 23);
            this.butConnectParkedBlock.TabIndex = 2;
            this.butConnectParkedBlock.Text = "Koppelen";
            this.butConnectParkedBlock.Click += new System.EventHandler(this.butConnectParkedBlock_Click);
            // 
            // grdParkedBlocks
            // 
            this.grdParkedBlocks.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdParkedBlocks.ContextMenu = this.ctxParked;
            this.grdParkedBlocks.DataRowTemplate = this.dataRowTemplate5;
            this.grdParkedBlocks.FixedHeaderRows.Add(this.groupByRow5);
            this.grdParkedBlocks.FixedHeaderRows.Add(this.columnManagerRowParked);
            this.grdParkedBlocks.Location = new System.Drawing.Point(8, 8);
            this.grdParkedBlocks.Name = "grdParkedBlocks";
            this.grdParkedBlocks.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.grdParkedBlocks.Size = new System.Drawing.Size(518, 264);
            this.grdParkedBlocks.TabIndex = 0;
            this.grdParkedBlocks.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            this.grdParkedBlocks.SelectedRowsChanged += new System.EventHandler(this.grdParkedBlocks_SelectedRowsChanged);
            // 
            // ctxParked
            // 
            this.ctxParked.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miParkedKoppelen,
            this.miParkedVerwijderen,
            this.menuItem16,
            this.miParkedSkuList});
            // 
            // miParkedKoppelen
            // 
            this.miParkedKoppelen.Index = 0;
            EnheritedSecurityDescriptor.SetSecurityDescriptor(this.miParkedKoppelen, TestSecuritySingleAccess.ReadWrite);
            this.miParkedKoppelen.Text = "Koppelen";
            this.miParkedKoppelen.Click += new System.EventHandler(this.miParkedKoppelen_Click);
            // 
            // miParkedVerwijderen
            // 
            this.miParkedVerwijderen.Index = 1;
            EnheritedSecurityDescriptor.SetSecurityDescriptor(this.miParkedVerwijderen, TestSecuritySingleAccess.ReadWrite);
            this.miParkedVerwijderen.Text = "Verwijderen";
            this.miParkedVerwijderen.Click += new System.EventHandler(this.miParkedVerwijderen_Click);
            // 
            // menuItem16
            // 
            this.menuItem16.Index = 2;
            EnheritedSecurityDescriptor.SetSecurityDescriptor(this.menuItem16, TestSecuritySingleAccess.ReadWrite);
            this.menuItem16.Text = "-";
            // 
            // miParkedSkuList
            // 
            this.miParkedSkuList.Index = 3;
            EnheritedSecurityDescriptor.SetSecurityDescriptor(this.miParkedSkuList, TestSecuritySingleAccess.ReadWrite);
            this.miParkedSkuList.Text = "Artikellijst";
            this.miParkedSkuList.Click += new System.EventHandler(this.miParkedSkuList_Click);
            // 
            // groupByRow5
            // 
            this.groupByRow5.Visible = false;
            // 
            // butNextInventory
            // 
            this.butNextInventory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butNextInventory.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butNextInventory.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.butNextInventory.Location = new System.Drawing.Point(504, 459);
            this.butNextInventory.Name = "butNextInventory";
            this.butNextInventory.Size = new System.Drawing.Size(75, 23);
            this.butNextInventory.TabIndex = 3;
            this.butNextInventory.Text = "Volgende";
            this.butNextInventory.Click += new System.EventHandler(this.butNextInventory_Click);
            // 
            // butPreviousInventory
            // 
            this.butPreviousInventory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butPreviousInventory.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butPreviousInventory.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.butPreviousInventory.Location = new System.Drawing.Point(424, 459);
            this.butPreviousInventory.Name = "butPreviousInventory";
            this.butPreviousInventory.Size = new System.Drawing.Size(75, 23);
            this.butPreviousInventory.TabIndex = 7;
            this.butPreviousInventory.Text = "Vorige";
            this.butPreviousInventory.Click += new System.EventHandler(this.butPreviousInventory_Click);
            // 
            // butInventoryReady
            // 
            this.butInventoryReady.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.butInventoryReady.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butInventoryReady.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.butInventoryReady.Location = new System.Drawing.Point(16, 459);
            this.butInventoryReady.Name = "butInventoryReady";
            this.butInventoryReady.Size = new System.Drawing.Size(75, 23);
            this.butInventoryReady.TabIndex = 3;
            this.butInventoryReady.Text = "Gereed";
            this.butInventoryReady.Click += new System.EventHandler(this.butInventoryReady_Click);
            // 
            // butInventoryExpired
            // 
            this.butInventoryExpired.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.butInventoryExpired.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butInventoryExpired.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.butInventoryExpired.Location = new System.Drawing.Point(96, 459);
            this.butInventoryExpired.Name = "butInventoryExpired";
            this.butInventoryExpired.Size = new System.Drawing.Size(75, 23);
            this.butInventoryExpired.TabIndex = 4;
            this.butInventoryExpired.Text = "Annuleren";
            this.butInventoryExpired.Click += new System.EventHandler(this.butInventoryExpired_Click);
            // 
            // butCloseScreen
            // 
            this.butCloseScreen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butCloseScreen.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butCloseScreen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.butCloseScreen.Location = new System.Drawing.Point(592, 459);
            this.butCloseScreen.Name = "butCloseScreen";
            this.butCloseScreen.Size = new System.Drawing.Size(75, 23);
            this.butCloseScreen.TabIndex = 9;
            this.butCloseScreen.Text = "T&erug";
            this.butCloseScreen.Click += new System.EventHandler(this.butCloseScreen_Click);
            // 
            // lblSelection
            // 
            this.lblSelection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSelection.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblSelection.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSelection.Location = new System.Drawing.Point(527, 152);
            this.lblSelection.Name = "lblSelection";
            this.lblSelection.Size = new System.Drawing.Size(135, 16);
            this.lblSelection.TabIndex = 10;
            // 
            // butOK
            // 
            this.butOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.butOK.Location = new System.Drawing.Point(504, 459);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(75, 23);
            this.butOK.TabIndex = 8;
            this.butOK.Text = "&Aanmaken";
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            // 
            // formInventoryDetails
            // 
            this.AcceptButton = this.butCloseScreen;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(670, 493);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.lblSelection);
            this.Controls.Add(this.butCloseScreen);
            this.Controls.Add(this.butInventoryExpired);
            this.Controls.Add(this.butInventoryReady);
            this.Controls.Add(this.butPreviousInventory);
            this.Controls.Add(this.butNextInventory);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.grpStatus);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.butResult);
            this.Controls.Add(this.butInfo);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(678, 520);
            this.Name = "formInventoryDetails";
            this.Text = "Details Inventarisatie";
            this.Load += new System.EventHandler(this.FormInventoryDetails_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udBlocks)).EndInit();
            this.grpStatus.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdStatusChanges)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow4)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabBlockCount.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdBlockCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRowTel)).EndInit();
            this.tabSkuList.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdSkuList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRowArt)).EndInit();
            this.grpShow.ResumeLayout(false);
            this.tabSelections.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdSelections)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRowSel)).EndInit();
            this.tabParkedBlocks.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdParkedBlocks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRowParked)).EndInit();
            this.ResumeLayout(false);

		}
	}
}
