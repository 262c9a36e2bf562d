/*
 * Lets the user look up SKU numbers for an item, either by picking the item in the embedded
 * ItemSelector or by typing part of an SKU number or description, where * is a wildcard. Both
 * routes end in RefreshScreen, which loads the item's SKU rows into gridSku, sets up the columns,
 * and attaches a MouseDown handler to every cell. Clicking a cell copies its SKU number to the
 * clipboard and stores it in selSkuNumber and selSkuId. In DialogMode, a double click, the Select
 * button, or the copy menu item closes the form with OK, so the caller can read SkuNumber, SkuId
 * and the item, brand, model and mdse properties. The bHandleEvents flag keeps the two search
 * boxes clearing each other without looping, and selSerieNummer carries the selector's value into
 * grid positioning.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using StoreManApp.BusinessLayer;
using LORROLIO.Support.PresentationLayer;
using LORROLIO.Support.BusinessLayer;
using DataRow = Xceed.Grid.DataRow;
using CellRow = Xceed.Grid.CellRow;

namespace StoreManApp.PresentationLayer.Forms
{
    /// <summary>
    /// Summary description for FormSearchSku.
    /// </summary>
    public class FormSearchSku : StoreManBaseForm
    {
        /// <summary>
        /// Re-entrancy guard for the two TextChanged handlers: while false, a text change made by
        /// code in one handler is not acted on by the other.
        /// </summary>
        private bool bHandleEvents;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private StoreManApp.PresentationLayer.ItemSelector itemSelector1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtSkuNumber;
        private System.Windows.Forms.TextBox txtDescr;
        private Xceed.Grid.GroupByRow groupByRow1;
        private Xceed.Grid.ColumnManagerRow columnManagerRow1;
        private Xceed.Grid.DataRow dataRowTemplate1;
        private Xceed.Grid.GridControl gridSku;
        private System.Windows.Forms.Button butResetFuzzy;
        private System.Windows.Forms.Button butSelFuzzy;
        private System.Windows.Forms.ContextMenu cmenuGrid;
        private System.Windows.Forms.MenuItem menuCopyNr;
        private System.Windows.Forms.Button butSchermSluiten;
        private System.Windows.Forms.Button butSelBarcode;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Selected item, brand, model and mdse values. A -1 id or empty string means nothing is
        /// selected; SetItemFromSelector or SetItem fill them in, and the public getters report
        /// them.
        /// </summary>
        private int itemid;
        private int brandid;
        private int modelid;
        private int mdseid;
        private string brandname;
        private string brandCode;
        private string modelname;
        private string mdsenumber;
        /// <summary>
        /// Only changed through the DialogMode property, which also shows or hides butSelBarcode.
        /// </summary>
        private bool bDialogMode;
        /// <summary>
        /// Set by CopyToClipboard and butSelBarcode_Click from the first selected grid row, and
        /// read back by the caller through SkuNumber.
        /// </summary>
        private string selSkuNumber;
        /// <summary>
        /// Value taken from the selector's CharValue in OnSelectItem. When not empty,
        /// SetSkuGridInitial selects the first row whose CharValue3 equals it.
        /// </summary>
        private string selSerieNummer = "";
        private System.Windows.Forms.MenuItem cmnuMeerInfo;
        /// <summary>
        /// SkuId of the row last copied or selected. OnSelectItem sets it to -1 after a
        /// selector-driven reload.
        /// </summary>
        private int selSkuId;
                 
        /// <summary>
        /// Constructor
        /// </summary>
        /// <remarks>
        /// Doet InitializeComponent en zet eigenschappen<br/>
        ///</remarks>
        public FormSearchSku()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Runtime setup only, so the designer host does not need ACARM or the business state.
            if (!DesignMode)
            {
                // The selector receives this form's ACARM value, because the designer code sets it
                // to null.
                itemSelector1.ACARM = ACARM;
                bHandleEvents = true;
                bDialogMode = false;
                // These -1 and empty values are the "no selection" state that the public getters
                // return until an item is chosen.
                itemid = -1;
                brandid = -1;
                modelid = -1;
                mdseid = -1;
                brandname = string.Empty;
                modelname = string.Empty;
                mdsenumber = string.Empty;
                brandCode = string.Empty;
                HasState = true;
            }
        }

        /// <summary>
        /// Geselecteerd ItemId
        /// </summary>
        public int ItemId { get { return itemid; } }

        /// <summary>
        /// Geselecteerd BrandId
        /// </summary>
        public int BrandId { get { return brandid; } }

        /// <summary>
        /// Geselecteer ModelId
        /// </summary>
        public int ModelId { get { return modelid; } }

        /// <summary>
        /// Geselecteerd MdseId
        /// </summary>
        public int MdseId { get { return mdseid; } }

        /// <summary>
        /// Geselecteerd BrandName
        /// </summary>
        public string BrandName { get { return brandname; } }

        /// <summary>
        /// Geselecteerd BrandCode
        /// </summary>
        public string BrandCode { get { return brandCode; } }

        /// <summary>
        /// Geselecteerd ModelName
        /// </summary>
        public string ModelName { get { return modelname; } }

        /// <summary>
        /// Geselecteerd MdseNumber
        /// </summary>
        public string MdseNumber { get { return mdsenumber; } }

        /// <summary>
        /// DialogMode Get/Set
        /// </summary>
        public bool DialogMode 
        { 
            get { return bDialogMode; } 
            set 
            { 
                bDialogMode = value;
                // When the form is not a dialog, the Select button is hidden and there is no way
                // to confirm a choice with OK except by double-click, which also checks
                // DialogMode.
                if (!bDialogMode)
                {
                    butSelBarcode.Visible = false;
                }
                else
                {
                    butSelBarcode.Visible = true; 
                    // Enter triggers Select. Typing in either search box later switches
                    // AcceptButton to butSelFuzzy.
                    AcceptButton = butSelBarcode;
                }
            } 
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The callback is cleared before the selector is disposed, so the selector no
                // longer holds a delegate to this form's OnSelectItem.
                if (itemSelector1 != null)
                {
                    itemSelector1.SelectionCallback = null;
                    itemSelector1.Dispose();
                }

                // The context menu is assigned to gridSku only, so it is disposed here explicitly.
                if (gridSku != null)
                {
                    if (gridSku.ContextMenu != null)
                    {
                        gridSku.ContextMenu.Dispose();
                    }
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSearchSku));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.itemSelector1 = new StoreManApp.PresentationLayer.ItemSelector();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.butResetFuzzy = new System.Windows.Forms.Button();
            this.butSelFuzzy = new System.Windows.Forms.Button();
            this.txtDescr = new System.Windows.Forms.TextBox();
            this.txtSkuNumber = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.gridSku = new Xceed.Grid.GridControl();
            this.cmenuGrid = new System.Windows.Forms.ContextMenu();
            this.menuCopyNr = new System.Windows.Forms.MenuItem();
            this.cmnuMeerInfo = new System.Windows.Forms.MenuItem();
            this.dataRowTemplate1 = new Xceed.Grid.DataRow();
            this.groupByRow1 = new Xceed.Grid.GroupByRow();
            this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
            this.butSchermSluiten = new System.Windows.Forms.Button();
            this.butSelBarcode = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSku)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.itemSelector1);
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox1.Location = new System.Drawing.Point(400, 16);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(328, 160);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Via Selectie";
            // 
            // itemSelector1
            // 
            this.itemSelector1.ACARM = null;
            this.itemSelector1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.itemSelector1.BrandCode = "";
            this.itemSelector1.BrandId = -1;
            this.itemSelector1.BrandName = "";
            this.itemSelector1.CharValue = "";
            this.itemSelector1.IsTrackable = "F";
            this.itemSelector1.ItemId = -1;
            this.itemSelector1.Location = new System.Drawing.Point(8, 16);
            this.itemSelector1.MdseDesc = "";
            this.itemSelector1.MdseId = -1;
            this.itemSelector1.MdseNumber = "";
            this.itemSelector1.ModelId = -1;
            this.itemSelector1.ModelName = "";
            this.itemSelector1.Name = "itemSelector1";
            this.itemSelector1.SelectionCallback = null;
            this.itemSelector1.Size = new System.Drawing.Size(312, 128);
            this.itemSelector1.TabIndex = 0;
            this.itemSelector1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.itemSelector1_MouseDown);
            this.itemSelector1.OnReset += new StoreManApp.PresentationLayer.ItemSelector.Reset(this.itemSelector1_OnReset);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.butResetFuzzy);
            this.groupBox2.Controls.Add(this.butSelFuzzy);
            this.groupBox2.Controls.Add(this.txtDescr);
            this.groupBox2.Controls.Add(this.txtSkuNumber);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox2.Location = new System.Drawing.Point(8, 16);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(384, 160);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Via artikelnummer (gebruik * waar nodig)";
            // 
            // butResetFuzzy
            // 
            this.butResetFuzzy.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butResetFuzzy.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.butResetFuzzy.Location = new System.Drawing.Point(112, 120);
            this.butResetFuzzy.Name = "butResetFuzzy";
            this.butResetFuzzy.Size = new System.Drawing.Size(96, 23);
            this.butResetFuzzy.TabIndex = 5;
            this.butResetFuzzy.Text = "Nieuwe selectie";
            this.butResetFuzzy.Click += new System.EventHandler(this.butResetFuzzy_Click);
            // 
            // butSelFuzzy
            // 
            this.butSelFuzzy.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butSelFuzzy.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.butSelFuzzy.Location = new System.Drawing.Point(8, 120);
            this.butSelFuzzy.Name = "butSelFuzzy";
            this.butSelFuzzy.Size = new System.Drawing.Size(96, 23);
            this.butSelFuzzy.TabIndex = 4;
            this.butSelFuzzy.Text = "Selecteer";
            this.butSelFuzzy.Click += new System.EventHandler(this.butSelFuzzy_Click);
            // 
            // txtDescr
            // 
            this.txtDescr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDescr.Location = new System.Drawing.Point(8, 80);
            this.txtDescr.Name = "txtDescr";
            this.txtDescr.Size = new System.Drawing.Size(360, 20);
            this.txtDescr.TabIndex = 3;
            this.txtDescr.TextChanged += new System.EventHandler(this.txtDescr_TextChanged);
            // 
            // txtSkuNumber
            // 
            this.txtSkuNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSkuNumber.Location = new System.Drawing.Point(8, 40);
            this.txtSkuNumber.Name = "txtSkuNumber";
            this.txtSkuNumber.Size = new System.Drawing.Size(360, 20);
            this.txtSkuNumber.TabIndex = 1;
            this.txtSkuNumber.TextChanged += new System.EventHandler(this.txtSkuNumber_TextChanged);
            // 
            // label2
            // 
            this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label2.Location = new System.Drawing.Point(8, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(368, 23);
            this.label2.TabIndex = 2;
            this.label2.Text = "Omschrijving";
            // 
            // label1
            // 
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(176, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "Artikelnummer";
            // 
            // gridSku
            // 
            this.gridSku.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gridSku.ContextMenu = this.cmenuGrid;
            this.gridSku.DataRowTemplate = this.dataRowTemplate1;
            this.gridSku.FixedHeaderRows.AddRange(new Xceed.Grid.Row[] {
                                                                           this.groupByRow1,
                                                                           this.columnManagerRow1});
            this.gridSku.Location = new System.Drawing.Point(8, 184);
            this.gridSku.Name = "gridSku";
            this.gridSku.ReadOnly = true;
            this.gridSku.Size = new System.Drawing.Size(720, 224);
            this.gridSku.TabIndex = 2;
            this.gridSku.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            // 
            // cmenuGrid
            // 
            this.cmenuGrid.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                      this.menuCopyNr,
                                                                                      this.cmnuMeerInfo});
            this.cmenuGrid.Popup += new System.EventHandler(this.cmenuGrid_Popup);
            // 
            // menuCopyNr
            // 
            this.menuCopyNr.Index = 0;
            EnheritedSecurityDescriptor.SetSecurityDescriptor(this.menuCopyNr, 0);
            this.menuCopyNr.Text = "Kopieer Artikelnummer";
            this.menuCopyNr.Click += new System.EventHandler(this.menuCopyNr_Click);
            // 
            // cmnuMeerInfo
            // 
            this.cmnuMeerInfo.Index = 1;
            EnheritedSecurityDescriptor.SetSecurityDescriptor(this.cmnuMeerInfo, 0);
            this.cmnuMeerInfo.Text = "Meer informatie";
            this.cmnuMeerInfo.Click += new System.EventHandler(this.cmnuMeerInfo_Click);
            // 
            // dataRowTemplate1
            // 
            this.dataRowTemplate1.AccessibleDefaultActionDescription = "Double Click";
            this.dataRowTemplate1.AccessibleDescription = "";
            this.dataRowTemplate1.AccessibleName = "Data row 1 in data row template";
            this.dataRowTemplate1.RowSelector.AccessibleDefaultActionDescription = "Double Click";
            this.dataRowTemplate1.RowSelector.AccessibleDescription = "";
            this.dataRowTemplate1.RowSelector.AccessibleName = "Row selector";
            // 
            // groupByRow1
            // 
            this.groupByRow1.AccessibleDefaultActionDescription = "Double Click";
            this.groupByRow1.AccessibleDescription = "";
            this.groupByRow1.AccessibleName = "Group by row 1 in fixed header";
            this.groupByRow1.RowSelector.AccessibleDefaultActionDescription = "Double Click";
            this.groupByRow1.RowSelector.AccessibleDescription = "";
            this.groupByRow1.RowSelector.AccessibleName = "Row selector";
            this.groupByRow1.Visible = false;
            // 
            // columnManagerRow1
            // 
            this.columnManagerRow1.AccessibleDefaultActionDescription = "Double Click";
            this.columnManagerRow1.AccessibleDescription = "";
            this.columnManagerRow1.AccessibleName = "Column manager row 2 in fixed header";
            this.columnManagerRow1.RowSelector.AccessibleDefaultActionDescription = "Double Click";
            this.columnManagerRow1.RowSelector.AccessibleDescription = "";
            this.columnManagerRow1.RowSelector.AccessibleName = "Row selector";
            // 
            // butSchermSluiten
            // 
            this.butSchermSluiten.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butSchermSluiten.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butSchermSluiten.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.butSchermSluiten.Location = new System.Drawing.Point(616, 416);
            this.butSchermSluiten.Name = "butSchermSluiten";
            this.butSchermSluiten.Size = new System.Drawing.Size(112, 23);
            this.butSchermSluiten.TabIndex = 4;
            this.butSchermSluiten.Text = "Scherm sluiten";
            this.butSchermSluiten.Click += new System.EventHandler(this.butSchermSluiten_Click);
            // 
            // butSelBarcode
            // 
            this.butSelBarcode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butSelBarcode.Enabled = false;
            this.butSelBarcode.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butSelBarcode.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.butSelBarcode.Location = new System.Drawing.Point(520, 416);
            this.butSelBarcode.Name = "butSelBarcode";
            this.butSelBarcode.Size = new System.Drawing.Size(88, 23);
            this.butSelBarcode.TabIndex = 3;
            this.butSelBarcode.Text = "Selecteren";
            this.butSelBarcode.Visible = false;
            this.butSelBarcode.Click += new System.EventHandler(this.butSelBarcode_Click);
            // 
            // FormSearchSku
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(736, 446);
            this.Controls.Add(this.butSelBarcode);
            this.Controls.Add(this.butSchermSluiten);
            this.Controls.Add(this.gridSku);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormSearchSku";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Opzoeken artikelnummers";
            this.Load += new System.EventHandler(this.FormSearchSku_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSku)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private void FormSearchSku_Load(object sender, System.EventArgs e)
        {
            // Captions come from GetString by key and replace the designer texts before any other
            // setup.
            SetFormTeksten();

            // From here on, a choice made in the selector reaches OnSelectItem, which reloads the
            // grid.
            itemSelector1.SelectionCallback = new ItemSelector.SelectByItem(OnSelectItem);
            gridSku.Cursor = LORROLIOCursors.ContextMenuCursor;
            // Registers the grid with stateSVC so that the Save and RestoreGridState calls in
            // RefreshScreen apply to it.
            stateSVC.AddManagedGrid(gridSku);

            // Pending window messages are processed first, so the focus call below lands on a form
            // that has finished loading.
            System.Windows.Forms.Application.DoEvents();
            txtSkuNumber.Focus();

        }

        /// <summary>
        /// Callback voor selecteren item
        /// </summary>
        /// <param name="itemid">
        /// Het geslecteerde ItemId
        /// </param>
        private void OnSelectItem(int itemid)
        {
            // This must be captured before RefreshScreen, because SetSkuGridInitial reads
            // selSerieNummer to position the grid on the matching row.
            selSerieNummer = this.itemSelector1.CharValue;
            // The itemid parameter shadows the field. The parameter drives the reload, and the
            // field is then filled from the selector by SetItemFromSelector.
            RefreshScreen(itemid);
            this.SetItemFromSelector();

            /// Velden voor fuzzy leeg maken
            this.txtSkuNumber.Text = "";
            // Clearing the text boxes fires their TextChanged handlers, which only clear the other
            // box and reset AcceptButton.
            this.selSkuId = -1;
            this.txtDescr.Text = "";
        }

        /// <summary>
        /// Callback voor selecteren Fuzzy item
        /// </summary>
        /// <param name="itemid">
        /// Het geslecteerde ItemId
        /// </param>
        private void OnSelectItemFuzzy(int itemid)
        {
            // Unlike OnSelectItem, this neither reads the selector's CharValue nor clears the
            // search boxes, so the typed search text stays visible.
            RefreshScreen(itemid);
            this.SetItemFromSelector();
        }

        /// <summary>
        /// Vult selectie obv van de ItemSelector
        /// </summary>
        /// <remarks>
        /// Voor het bepalen van alle onderdelen van de selector
        /// zoals BrandName, ModelName etc. die kunnen niet uit
        /// de ItemSelector zelf gelezen worden.
        /// </remarks>
        private void SetItemFromSelector()
        {
            // Copies the selector's eight public values into the fields. In the fuzzy path,
            // SetItem runs afterwards and overwrites them with freshly loaded values.
            itemid = itemSelector1.ItemId;
            brandid = itemSelector1.BrandId;
            brandname = itemSelector1.BrandName;
            brandCode = itemSelector1.BrandCode;
            modelid = itemSelector1.ModelId;
            modelname = itemSelector1.ModelName;
            mdseid = itemSelector1.MdseId;
            mdsenumber = itemSelector1.MdseNumber;
        }

        /// <summary>
        /// Refresh scherm obv itemid
        /// </summary>
        /// <param name="nItemId">
        /// Het te tonen itemid
        /// </param>
        /// <remarks>
        /// Wordt aangeroepen vanuit de callback van de ItemSelector<br/>
        /// Wordt aangeroepen vanuit de fuzzy selectie en vanuit niet
        /// geslaagde inlees van een SKUNumber naar objecten op het scherm
        /// </remarks>
        ///
        private void RefreshScreen(int nItemId)
        {
            // The wait cursor covers the load. The default cursor is restored at the end, and any
            // exception in between leaves the wait cursor in place.
            this.Cursor = Cursors.WaitCursor;
            // Layout is only saved when the grid was bound before; on the first load there are no
            // columns to save.
            if (gridSku.Columns.Count > 0)
            {
                stateSVC.Save();
            }

            DataSet ds;
            SecurityCache conf = SecurityCache.GetInstance();
            // The dataset is fetched in the current user's language from SecurityCache and
            // contains a table bound as the "Sku" member.
            ds = BlSku.DataSetGetSkuNumbersByItem(nItemId, conf.LanguageId);

            this.gridSku.DataSource = ds;
            this.gridSku.DataMember = NC("Sku");

            //// Bepalen initiele positie grijd en properties
            this.SetSkuGridInitial();

            // Cell handlers are only attached when there are rows. cell_MouseDown reads
            // DataRows[0], which is therefore always present while the handlers exist.
            if (gridSku.DataRows.Count > 0)
            {
                this.ConnectHandlers();
            }
            else
            {
                // SetSkuGridInitial has already run on the empty result and disabled the menu
                // items and Select button. The message is then shown and the data source is
                // dropped.
                MessageBox.Show(GetString("NIETSGEVONDEN"));
                this.ResetGridToEmpty();
            }
            // Restores the column layout saved before rebinding, or the layout registered for the
            // grid if none was saved.
            stateSVC.RestoreGridState(gridSku);
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Initiele positionering van de SKU-grid
        /// </summary>
        /// <remarks>
        /// Wordt aangeroepen vanuit de RefreshSreen</br>
        /// en vanuit het initiele opbouwen van het scherm<br/>
        /// Kijkt naar de aangetroffen records om de layout te bepalen</br>
        /// m.n. het tonen van de diverse labels en aanvullende eigenschappen</br>
        /// </remarks>
        private void SetSkuGridInitial()
        {
            /// bepalen of de column met artikelnummers* bezet is of niet
            /// zo ja dan eerste cel zoeken en alle overige zetten op NVT
            string sIsTrackable = NC("F");
            // The trackable flag is read from the first row only and treated as valid for every
            // row of the item. With no rows it stays NC("F").
            if (gridSku.DataRows.Count > 0)
            {
                sIsTrackable = (string)((Xceed.Grid.CellRow)gridSku.DataRows[0])
                    .Cells["IsTrackable"].Value;
            }

            // The id, label and flag columns stay bound so the code can read them per row, but
            // they are hidden from the user.
            gridSku.Columns["SkuId"].Visible = false;
            gridSku.Columns["ItemId"].Visible = false;
            gridSku.Columns["ModelId"].Visible = false;
            gridSku.Columns["BrandId"].Visible = false;
            gridSku.Columns["BrandName"].Visible = false;
            gridSku.Columns["ModelName"].Visible = false;
            gridSku.Columns["MdseNumber"].Visible = false;
            gridSku.Columns["MdseDesc"].Visible = false;
            gridSku.Columns["CharTypeLabel1"].Visible = false;
            gridSku.Columns["CharTypeLabel2"].Visible = false;
            gridSku.Columns["CharTypeLabel3"].Visible = false;
            gridSku.Columns["CharTypeLabelList"].Visible = false;
            gridSku.Columns["IsTrackable"].Visible = false;


            // SKUNumber is fitted to its content. SkuDesc gets a fixed width of 100 so that long
            // descriptions are trimmed with an ellipsis instead of widening the grid.
            gridSku.Columns["SKUNumber"].Title = GetString("ARTIKELNUMMER1");
            gridSku.Columns["SKUNumber"].Width = gridSku.Columns["SKUNumber"].GetFittedWidth();

            gridSku.Columns["SkuDesc"].Title = GetString("OMSCHRIJVING");
            gridSku.Columns["SkuDesc"].Width = 100;


            gridSku.Columns["CharValue1"].Title = GetString("KENMERK11");
            gridSku.Columns["CharValue2"].Title = GetString("KENMERK21");
            gridSku.Columns["CharValue3"].Title = NC("Lookup"); ;
            gridSku.Columns["CharValueList"].Title = GetString("ANDEREKENMERKEN");
            // These default titles are used only when there are no rows. Otherwise, each CharValue
            // column takes its title from the first row's matching CharTypeLabel cell.
            if (gridSku.DataRows.Count > 0)
            {
                gridSku.Columns["CharValue1"].Title =
                    ((CellRow)gridSku.DataRows[0]).Cells["CharTypeLabel1"].Value.ToString();
                gridSku.Columns["CharValue1"].Width = gridSku.Columns["CharValue1"].GetFittedWidth();
                
                gridSku.Columns["CharValue2"].Title =
                    ((CellRow)gridSku.DataRows[0]).Cells["CharTypeLabel2"].Value.ToString();
                    gridSku.Columns["CharValue2"].Width = gridSku.Columns["CharValue2"].GetFittedWidth();

                gridSku.Columns["CharValue3"].Title = 
                    ((CellRow)gridSku.DataRows[0]).Cells["CharTypeLabel3"].Value.ToString();
                    gridSku.Columns["CharValue3"].Width = gridSku.Columns["CharValue3"].GetFittedWidth();

                gridSku.Columns["CharValueList"].Title = 
                    ((CellRow)gridSku.DataRows[0]).Cells["CharTypeLabelList"].Value.ToString();
                    gridSku.Columns["CharValueList"].Width = gridSku.Columns["CharValueList"].GetFittedWidth();

                // The real SKU number is stored in each cell's Tag before the trackable branch
                // below may overwrite the displayed value. TryGridPosition matches against the
                // Tag, so this loop must stay first.
                foreach (DataRow row in gridSku.DataRows)
                {
                    ((Xceed.Grid.GridElement)((Xceed.Grid.CellRow)row).Cells["SKUNumber"]).Tag = (string)((Xceed.Grid.CellRow)row).Cells["SKUNumber"].Value;
                }
                /// Als er een serienummer was geinput dan positioneren op
                /// de eerste rij met dat serienummer
                if (this.selSerieNummer != "")
                {
                    // Only the first matching row is selected. If no CharValue3 matches, the
                    // selection is left as the grid has it.
                    foreach (DataRow row in gridSku.DataRows)
                    {
                     // Exact, case-sensitive comparison with the value captured from the selector.
                     if ((string)((Xceed.Grid.CellRow)row).Cells["CharValue3"].Value == this.selSerieNummer)
                        {
                            gridSku.SelectedRows.Clear();
                            gridSku.SelectedRows.Add(row);
                            gridSku.CurrentRow = row;
                            row.BringIntoView();
                            break;
                        }


                    }
                }
                //// als het een trackable item is, dan zijn alle artikelnummers N.V.T.
                if (sIsTrackable == NC("T"))
                {
                    // For trackable items, every SKUNumber cell shows the NVT text instead of a
                    // number, so copying and selecting make no sense and are disabled.
                    foreach (DataRow row in gridSku.DataRows)
                    {
                        ((CellRow)row).Cells["SKUNumber"].Value = GetString("NVT");
                    }

                    this.menuCopyNr.Enabled = false;
                    this.butSelBarcode.Enabled = false;
                }
                else
                {
                    this.menuCopyNr.Enabled = true;
                    this.butSelBarcode.Enabled = true;
                }

                // More information needs only a row and a SkuId, so it is offered for trackable
                // items too.
                this.cmnuMeerInfo.Enabled = true;
            }
            else
            {
                // With no rows, all three row actions are disabled.
                this.cmnuMeerInfo.Enabled = false;
                this.menuCopyNr.Enabled = false;
                this.butSelBarcode.Enabled = false;
            }
        }

        public override void SetInitialState()
        {
            // The grid columns are only set up again if a data source has been bound, because
            // SetSkuGridInitial indexes columns by name.
            if (this.gridSku != null)
            {
                if (gridSku.Columns.Count > 0)
                {
                    this.SetSkuGridInitial();
                }
            }

            // de maten van het ontwerp, geschaald zoals de lettertypes de knoppen schaalden (Selecteer is 96 x 23 in het ontwerp)
            float x = butSelFuzzy.Width / 96f, y = butSelFuzzy.Height / 23f;
            // Design size 744 x 480 is scaled by the button's scaling. For example, a Select
            // button rendered at 120 x 29 gives x = 1.25 and y = 1.2609, so the form becomes 930 x
            // 605.
            Size = new Size((int)(744 * x), (int)(480 * y));
            base.SetInitialState();
        }

        private void ConnectHandlers() 
        {
            // A handler is attached to every data cell. RefreshScreen calls this on each reload
            // and attaches to the cells of the newly bound rows.
            foreach (Xceed.Grid.DataRow row in gridSku.DataRows)
            {
                foreach (Xceed.Grid.DataCell cell in row.Cells)
                {
                    // Cell MouseDown is the single entry point for copying on click and closing on
                    // double click.
                    cell.MouseDown += new MouseEventHandler(cell_MouseDown);
                }
            }
        }
        private void DisconnectHandlers() 
        {
            foreach (Xceed.Grid.DataRow row in gridSku.DataRows)
            {
                foreach (Xceed.Grid.DataCell cell in row.Cells)
                {
                    cell.MouseDown -= new MouseEventHandler(cell_MouseDown);
                }
            }
        }

        private void cell_MouseDown(object sender, MouseEventArgs e) 
        {
            int nRow;
            int nCol;
            string sIsTrackable = NC("F");

            // The sender is always one of the DataCells wired up in ConnectHandlers.
            Xceed.Grid.Cell cell = (Xceed.Grid.Cell) sender;

            nCol = cell.ParentColumn.Index;
            nRow = ((Xceed.Grid.DataRow)cell.ParentRow).Index;
            // The clicked cell becomes the current cell and its row the only selected row.
            // CopyToClipboard, cmenuGrid_Popup and cmnuMeerInfo_Click all read this state.
            gridSku.CurrentCell = (Xceed.Grid.Cell) sender;
            gridSku.SelectedRows.Clear();
            if ((nRow >= 0) && (nRow <= gridSku.DataRows.Count))
            {
                gridSku.SelectedRows.Add(gridSku.DataRows[nRow]);
            }
            // Trackability is read from the first row, as in SetSkuGridInitial. Trackable rows
            // show NVT, so nothing is copied.
            sIsTrackable = (string)((Xceed.Grid.CellRow)gridSku.DataRows[0])
                .Cells["IsTrackable"].Value;
            // Any click, including a right-click that opens the context menu, copies the row's SKU
            // number to the clipboard.
            if (sIsTrackable == NC("F"))
            {
                this.CopyToClipboard();

                // Only a left double click in DialogMode closes the form with OK. selSkuNumber and
                // selSkuId were just set by CopyToClipboard.
                if (DialogMode 
                    && e.Button == MouseButtons.Left
                    && e.Clicks >= 2)
                {
                    DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
        }


        /// <summary>
        /// Zet mdse obv ItemId
        /// </summary>
        /// <param name="nItemId">
        /// Het ItemId waarbij de onderliggende goederen moeten worden opgehaald
        /// </param>
        /// <param name="bSetSelector">
        /// Geeft aan met de Selector ook gezet moet worden of niet <b>true</b> betekent; ook zetten
        /// </param>
        /// <remarks>
        /// Wordt aangeroepen vanuit de fuzzy selectie<br/>
        /// Haalt alle gegevens op obv BlItem
        /// </remarks>
        ///
        private void SetItem(int nItemId, bool bSetSelector)
        {
            // When bSetSelector is true, each loaded part is also pushed into the selector so that
            // its display matches the item found by text search.
            if (bSetSelector)
            {
                this.itemSelector1.ItemId = nItemId;
            }

            BlItem myItem = new BlItem();
            myItem.ItemId = nItemId;

            // Every field is reset first, so a failed load leaves -1 or empty values instead of
            // values from a previous item.
            this.brandid = -1;
            this.modelid = -1;
            this.mdseid = -1;
            this.brandname = string.Empty;
            this.modelname = string.Empty;
            this.mdsenumber = string.Empty;
            this.brandCode = string.Empty;

            // itemid is kept even if LoadById fails below.
            this.itemid = nItemId;

            // The model is loaded from the item and the brand from the model, so a failed model
            // load also leaves the brand fields empty. The mdse lookup depends only on the item.
            if (myItem.LoadById())
            {
                BlModel myModel = new BlModel();
                myModel.ModelId = myItem.ModelId;
                if (myModel.LoadById())
                {
                    if (bSetSelector)
                    {
                        this.itemSelector1.ModelId = myItem.ModelId;
                        this.itemSelector1.ModelName = myModel.ModelName;
                    }

                    this.modelid = myItem.ModelId;
                    this.modelname = myModel.ModelName;

                    BlBrand myBrand = new BlBrand();
                    myBrand.BrandId = myModel.BrandId;
                    // The brand is looked up from the model's BrandId, not from the item.
                    if (myBrand.LoadById())
                    {
                        this.brandid = myBrand.BrandId;
                        this.brandname = myBrand.BrandName;
                        this.brandCode = myBrand.BrandCode;
                        if (bSetSelector)
                        {
                            this.itemSelector1.BrandId = myBrand.BrandId;
                            this.itemSelector1.BrandName = myBrand.BrandName;
                            this.itemSelector1.BrandCode = myBrand.BrandCode;
                        }
                    }
                }

                // The mdse structure is loaded in the user's language. mdseid is set from the item
                // even if that load fails.
                BlMdseStructure myStruct = new BlMdseStructure();
                myStruct.MdseId = myItem.MdseId;
                SecurityCache conf = SecurityCache.GetInstance();
                myStruct.LanguageId = conf.LanguageId;
                this.mdseid = myItem.MdseId;
                if (myStruct.LoadById())
                {
                    if (bSetSelector)
                    {
                        this.itemSelector1.MdseNumber = myStruct.MdseNumber;
                        this.itemSelector1.MdseDesc = myStruct.MdseDesc;
                    }
                    this.mdsenumber = myStruct.MdseNumber;
                    if (bSetSelector)
                    {
                        this.itemSelector1.MdseId = myStruct.MdseId;
                    }
                }
                // The selector's CharValue is cleared and the selector is re-evaluated whenever
                // the item loads, even when bSetSelector is false.
                this.itemSelector1.CharValue = "";
                this.itemSelector1.ReEvaluate();
            }
        }


        /// <summary>
        /// Fuzzy selectie handeler, aangeroepen vanuit de selectie knop
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        /// <remarks>
        /// Eerst wordt bepaald of een deel van het artikelnummer OR een deel van de
        /// omschrijving is ingevuld. Als beiden leeg zijn dan wordt een waarschuwing getoond</br>
        /// Daarna wordt het bijbehorende FormItemSelByDS aangeroepen waarin alle matches staan<br/>
        /// Het gevonden artikelnummer wordt daarna gezocht in de SKU-grid
        /// </remarks>
        private void butSelFuzzy_Click(object sender, System.EventArgs e)
        {
            // Each exit path sets the cursor back to Default before showing a message or dialog.
            this.Cursor = Cursors.WaitCursor;
            int nItemId = -1;
            bool bSkuNumberPart;
            
            SecurityCache conf = SecurityCache.GetInstance();

            // The trimmed SKU-number text takes precedence. The description is only used when the
            // SKU box is empty; for example, "  AB12 " searches SKU numbers for "AB12" and ignores
            // the description.
            string sSkuNumberPart = txtSkuNumber.Text;
            sSkuNumberPart = sSkuNumberPart.Trim();
            bSkuNumberPart = true;
            // Both boxes empty or whitespace-only: a warning is shown and nothing is searched.
            if (sSkuNumberPart.Length == 0)
            {
                sSkuNumberPart = this.txtDescr.Text;
                sSkuNumberPart = sSkuNumberPart.Trim();
                if (sSkuNumberPart.Length > 0)
                {
                    bSkuNumberPart = false;
                }
                else
                {
                    this.Cursor = Cursors.Default;
                    MessageBox.Show(GetString("EENDEELVANARTIKELNUMMEROFOMSCHRIJVINGMOETZIJNINGEVULD"),
                        GetString("WAARSCHUWING")); 
                    return;
                }
            }

            BlItem myItem = new BlItem();
            DataSet ds;

            // bSkuNumberPart chooses the search and also decides, further down, whether the grid
            // is positioned on a matching SKU number.
            if (bSkuNumberPart)
            {
                ds = BlItem.LoadBySkuNumberPart(sSkuNumberPart, conf.LanguageId);
            }
            else
            {
                ds = BlItem.LoadBySkuDescriptionPart(sSkuNumberPart, conf.LanguageId);
            }

            this.Cursor = Cursors.Default;
            // Exactly one match is used directly. Zero matches gives a warning and nItemId stays
            // -1. More than one opens a picker.
            if (ds.Tables[0].Rows.Count == 1)
            {
                nItemId = (int)ds.Tables[0].Rows[0]["ItemId"];
            }
            else if (ds.Tables[0].Rows.Count == 0)
            {
                MessageBox.Show(ACARM.GetString("SPNoItemSel"),
                    ACARM.GetString("Warning"));
            }
            else
            {
                // FormItemSelByDS lists every match in ds. Closing it without OK leaves nItemId at
                // -1, so nothing changes.
                FormItemSelByDS frmItemSel = new FormItemSelByDS();
                frmItemSel.ItemDataSet = ds;
                this.Cursor = Cursors.Default;
                if (frmItemSel.ShowDialog() == DialogResult.OK)
                {
                    nItemId = frmItemSel.ItemId;
                }
                frmItemSel.Dispose();
            }

            // -1 is the "no item chosen" marker.
            if (nItemId != -1)
            {
                /// Selecteer item ook in grid
                OnSelectItemFuzzy(nItemId);
                // SetItem runs after the grid reload and overwrites the fields that
                // OnSelectItemFuzzy copied from the selector, then updates the selector itself.
                SetItem(nItemId, true);

                // A description search has no SKU number to look for, so the grid keeps its
                // default position.
                if (bSkuNumberPart)
                {
                    /// probeer het geselecteerde Artikelnummer ook te zoeken in de SKU-grid
                    /// Als dit niet lukt geen probleem
                    TryGridPosition(sSkuNumberPart);
                } 
            }
        }

        /// <summary>
        /// Probeert via sZoek het artikelnummer in de grid te zoeken
        /// </summary>
        /// <param name="sZoek">
        /// Het artikelnummer die via fuzzy gevonden is
        /// </param>
        /// <returns>
        /// <b>true</b> item gezocht gevonden<br/>
        /// <b>false</b> niets gevonden
        /// </returns>
        private bool TryGridPosition(string sZoek)
        {
            bool bAllemaal;
            bool bGevonden;
            string sPattern;
            Regex re = null;

            bGevonden = false;


            // A * anywhere switches to wildcard matching against every row's SKU number. Without
            // one, the text is normalized and compared exactly.
            if (sZoek.IndexOf("*", 0) > -1)
            {
                bAllemaal = true;
                // Escape turns each * into \*, which is then replaced by .*; for example, "AB*12"
                // becomes "AB.*12".
                sPattern = Regex.Escape(sZoek).Replace(@"\*", ".*");
                if (!sZoek.StartsWith("*"))
                {
                    // Anchors are added only on sides without a leading or trailing *: "AB*12"
                    // becomes "^AB.*12$" and "*12" becomes ".*12$", so "*12" matches "X12" but not
                    // "X123".
                    sPattern = "^" + sPattern;
                }
                if (!sZoek.EndsWith("*"))
                {
                    sPattern = sPattern + "$";
                }

                // Case-insensitive, matching the upper-casing used in the exact branch.
                re = new Regex(sPattern, RegexOptions.IgnoreCase);
            }
            else
            {
                bAllemaal = false;
            }
            int nSkuId;
            string sSkuNumber;
            bool bIsTrackable;
            BlSku mySku;
            if (!bAllemaal)
            {
                // GetSkuInfo returns the normalized SKU number in sSkuNumber, and that value
                // replaces the typed text for the comparison. nSkuId and bIsTrackable are not used
                // here.
                mySku = new BlSku();
                /// Normaliseren SKUNumber tbv bepalen IsTrackable
                mySku.GetSkuInfo(sZoek, out nSkuId, out sSkuNumber, out bIsTrackable);
                sZoek = sSkuNumber;
            }
            foreach (DataRow row in gridSku.DataRows)
            {
                // The Tag holds the real SKU number stored by SetSkuGridInitial, so trackable rows
                // that display NVT can still be matched.
                string myskunr = (string)((Xceed.Grid.GridElement)((Xceed.Grid.CellRow)row).Cells["SKUNumber"]).Tag;
                if (!bAllemaal)
                {
                    // Exact comparison after upper-casing both sides, so "ab12" matches "AB12".
                    if (myskunr.ToUpper().Equals(sZoek.ToUpper()))
                    {
                        bGevonden = true;
                    }
                }
                else
                {
                    if (re.IsMatch(myskunr))
                    {
                        bGevonden = true;
                    }
                }
                if (bGevonden)
                {
                    gridSku.SelectedRows.Clear();
                    gridSku.SelectedRows.Add(row);
                    gridSku.CurrentRow = row;
                    row.BringIntoView();
                    // The selector's CharValue is synced with the matched row's CharValue3 cell.
                    this.itemSelector1.CharValue =
                        (string)((Xceed.Grid.CellRow)row).Cells["CharValue3"].Value;
                    break;
                }
            }


            // Only the first matching row is selected. False leaves the grid selection unchanged.
            return bGevonden;
        }

        /// <summary>
        /// handeler voor het opnieuw selecteren van fuzzy input waardes uitvoert
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void butResetFuzzy_Click(object sender, System.EventArgs e)
        {
            // Clearing the boxes fires their TextChanged handlers, which only clear the other box
            // and set AcceptButton.
            this.txtSkuNumber.Text = "";
            this.txtDescr.Text = "";
            // The selector is emptied as well, so neither search route holds a previous item.
            this.itemSelector1.ResetContent();
            this.ResetGridToEmpty();
            txtSkuNumber.Focus();
        }

        /// <summary>
        /// Copieert het geselecteerde artikelnummer naar het klembord
        /// </summary>
        /// <remarks>
        /// Wordt aangeroepen vanuit het menu copieer<br/>
        /// Wordt aangeroepen bij klikken op een cel</br>
        /// Haalt het geselecteerde artikelnummer op, neemt deze over naar het</br>
        /// klembord en onthoudt het geselecteerde SKUNumber en SkuId<br/>
        /// </remarks>
        private void CopyToClipboard()
        {
            // Uses the first selected row. With no selection, nothing is copied and selSkuNumber
            // and selSkuId keep their previous values.
            if (gridSku.SelectedRows.Count > 0)
            {
                string sMySku;

                DataRow row = (DataRow) gridSku.SelectedRows[0];
                // This is the displayed value, which for trackable rows is the NVT text. The
                // callers only reach this code for non-trackable rows.
                sMySku = ((CellRow)row).Cells["SKUNumber"].Value.ToString();
                Clipboard.SetDataObject(sMySku);
                this.selSkuNumber = sMySku;
                // The SkuId cell is cast straight to int, so the dataset must supply it as an int.
                this.selSkuId = (int) ((CellRow)row).Cells["SkuId"].Value;
            }
        }


        /// <summary>
        /// Kopieert en/of selecteert geselecteerde artikelnummer
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void menuCopyNr_Click(object sender, System.EventArgs e)
        {
            if (this.gridSku.SelectedRows.Count > 0)
            {
                // In DialogMode the menu item confirms the choice and closes the form instead of
                // only copying.
                if (DialogMode)
                {
                    butSelBarcode_Click(sender, e);
                }
                else
                {
                    this.CopyToClipboard();
                }
            }
            else
            {
                // Shown both in dialog and non-dialog mode when no row is selected.
                MessageBox.Show(GetString("SELECTEEREERSTEENRIJ"),
                    GetString("FOUT1"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Aanroepen fuzzy selecteren als er ean wijziging is in txtSkuNumber
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void txtSkuNumber_TextChanged(object sender, System.EventArgs e)
        {
            if (bHandleEvents)
            {
                // The flag stops txtDescr_TextChanged from reacting when the description is
                // cleared here; otherwise it would clear the SKU number that was just typed.
                bHandleEvents = false;
                // The two search boxes are mutually exclusive, matching butSelFuzzy_Click, which
                // searches by only one of them.
                if (this.txtDescr.Text.Length != 0)
                {
                    this.txtDescr.Text = string.Empty;
                }
                // Once the user types, Enter starts the text search instead of Select, even in
                // DialogMode.
                if (AcceptButton != butSelFuzzy)
                {
                    AcceptButton = butSelFuzzy;
                }
                // Restored so that the next user edit in either box is handled again.
                bHandleEvents = true;
            }
        }

        /// <summary>
        /// Aanroepen fuzzy selecteren als er ean wijziging is in txtDescription
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void txtDescr_TextChanged(object sender, System.EventArgs e)
        {
            if (bHandleEvents)
            {
                // Mirror of txtSkuNumber_TextChanged: clears the SKU box without letting its
                // handler clear this one.
                bHandleEvents = false;
                if (this.txtSkuNumber.Text.Length != 0)
                {
                    this.txtSkuNumber.Text = string.Empty;
                }
                if (AcceptButton != butSelFuzzy)
                {
                    AcceptButton = butSelFuzzy;
                }
                bHandleEvents = true;
            }
        }

        /// <summary>
        /// Selecteren Barcode
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        /// <remarks>
        /// Door het bijbehorende scherm wordt het geselecteerde artikelnummer
        /// bij het aanroepende scherm terug geplaatst
        /// </remarks>
        private void butSelBarcode_Click(object sender, System.EventArgs e)
        {
            // Does what CopyToClipboard does, then closes with OK so the caller can read SkuNumber
            // and SkuId.
            if (gridSku.SelectedRows.Count > 0)
            {
                string sMySku;

                DataRow row = (DataRow) gridSku.SelectedRows[0];
                sMySku = ((CellRow)row).Cells["SKUNumber"].Value.ToString();
                Clipboard.SetDataObject(sMySku);
                this.selSkuNumber = sMySku;
                this.selSkuId = (int) ((CellRow)row).Cells["SkuId"].Value;
                // DialogResult is set before Close so that ShowDialog returns OK.
                base.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                MessageBox.Show(GetString("SELECTEEREERSTEENRIJ"),
                    GetString("FOUT1"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// SL schermsluiten
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void butSchermSluiten_Click(object sender, System.EventArgs e)
        {
            // Cancel tells a dialog caller that nothing was chosen. The Sku and item values stay
            // as they were and are not cleared.
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Start ItemDrag
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void itemSelector1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Dragging from the selector carries a BlItem with only its ItemId set. The drop
            // target must load the rest itself.
            BlItem myItem = new BlItem();
            myItem.ItemId =itemSelector1.ItemId;
            // Copy is the only drag effect offered.
            this.DoDragDrop(myItem, DragDropEffects.Copy);
        }

        /// <summary>
        /// Resets de Grid en texboxen
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void itemSelector1_OnReset(object sender, System.EventArgs e)
        {
            // Raised when the selector is reset; the search boxes and grid are cleared to match.
            this.txtSkuNumber.Text = string.Empty;
            this.txtDescr.Text = string.Empty;
            ResetGridToEmpty();
            this.txtSkuNumber.Focus();
        }

        /// <summary>
        /// Zet Grid in initiele goede "virgine" positie
        /// </summary>
        /// <remarks>
        /// Wordt aangeroepen bij opnieuw selecteren en bij het reseten van
        /// het scherm
        /// </remarks>
        private void ResetGridToEmpty()
        {
            // Unbinding removes every row. The per-cell MouseDown handlers go with those cells,
            // and SetInitialState skips column setup while no columns exist.
            this.gridSku.DataSource = null;
        }

        /// <summary>
        /// Geselecteerde artikelnummer
        /// </summary>
        public string SkuNumber { get { return selSkuNumber; } }

        /// <summary>
        /// SkuId van geselecteerde artikelnummer
        /// </summary>
        public int SkuId { get { return selSkuId; } }

        /// <summary>
        /// Aanroepen verdere informatie
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void cmnuMeerInfo_Click(object sender, System.EventArgs e)
        {
            int nRow;
            int nCol;

            // The store id is fetched before the current cell is checked, because FormSkuInfo
            // needs both the SKU and the store.
            int nStoreId = BlStore.GetCurrentStoreId();

            // CurrentCell is set by cell_MouseDown, so the info refers to the last clicked row.
            if (gridSku.CurrentCell != null)
            {
                Xceed.Grid.Cell cell = gridSku.CurrentCell;

                nCol = cell.ParentColumn.Index;
                nRow = ((Xceed.Grid.DataRow)cell.ParentRow).Index;
                Xceed.Grid.DataRow row = (Xceed.Grid.DataRow)cell.ParentRow;

                // The SkuId is read from the current cell's row, not from the selected row.
                int nSkuId = (int)((Xceed.Grid.CellRow)row).Cells["SkuId"].Value;
                // Only a positive SkuId opens FormSkuInfo. Zero or negative gives a warning.
                if (nSkuId > 0)
                {
                    this.Cursor = Cursors.WaitCursor;
                    FormSkuInfo frmInfo = new FormSkuInfo(nSkuId, nStoreId);
                    frmInfo.ShowDialog();
                    frmInfo.Dispose();
                    this.Cursor = Cursors.Default;
                }
                else
                {
                    // Message text comes from ACARM by key, as do the other warnings that do not
                    // use GetString.
                    MessageBox.Show(ACARM.GetString("VrdChooseCel"),
                        ACARM.GetString("Warning"));
                }


            }
            else
            {
                // No current cell: a message is shown and nothing is opened.
                MessageBox.Show(ACARM.GetString("VrdSkuAgain"));
                return;
            }
        }

        /// <summary>
        /// Zet de (verplaatsbare) teksten op het scherm vanuit
        /// de database
        /// </summary>
        private void SetFormTeksten()
        {
            // Every visible caption, including the form title, is replaced by a GetString lookup
            // by key. The designer texts only show when these calls do not run.
            this.groupBox1.Text = GetString("VIASELECTIE");
            this.groupBox2.Text = GetString("VIAARTIKELNUMMERGEBRUIKWAARNODIG");
            this.butResetFuzzy.Text = GetString("NIEUWESELECTIE");
            this.butSelFuzzy.Text = GetString("SELECTEER");
            this.label2.Text = GetString("OMSCHRIJVING");
            this.label1.Text = GetString("ARTIKELNUMMER");
            this.menuCopyNr.Text = GetString("KOPIEERARTIKELNUMMER");
            this.cmnuMeerInfo.Text = GetString("MEERINFORMATIE");
            this.butSchermSluiten.Text = GetString("SCHERMSLUITEN");
            this.butSelBarcode.Text = GetString("SELECTEREN");
            this.Text = GetString("OPZOEKENARTIKELNUMMERS");
        }

        /// <summary>
        /// Enabled menu items obv geselecteerde cell het contextmenu raakt
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void cmenuGrid_Popup(object sender, System.EventArgs e)
        {
            // With no current cell, both items are disabled, overriding what SetSkuGridInitial
            // set.
            if (this.gridSku.CurrentCell == null)
            {
                this.cmnuMeerInfo.Enabled = false;
                this.menuCopyNr.Enabled = false;
                return;
            }

            Xceed.Grid.Cell cell = gridSku.CurrentCell;
            int nRow = ((Xceed.Grid.DataRow)cell.ParentRow).Index;
            string isTrackable = NC("F");

            // The flag comes from the current cell's own row. More information stays enabled, and
            // copying is only enabled for non-trackable rows.
            isTrackable = (string)cell.ParentRow.Cells["IsTrackable"].Value;
            this.cmnuMeerInfo.Enabled = true;

            // als artikelnummer nog niet bekend is dan kopieer knop uitzetten
            this.menuCopyNr.Enabled = isTrackable == NC("F");
        }
    }
}
