/*
 * Shows the SKU list for one inventory block, one parked block or one inventory selection in a
 * read-only Xceed grid, with per-SKU count totals, a difference filter and a totals footer. Load
 * localizes the texts, builds the footer rows and starts a one-shot timer. Its tick calls
 * FormRefresh, which picks a loader from VanTabBlad and then rebinds the grid through ShowSkuGrid.
 * ShowSkuGrid groups rows by SKU, writes the group sums into TotCounted and greys out repeated
 * stock values, then applies the radio-button filter and rebuilds the footer from the visible
 * rows. The Next and Previous buttons hand navigation to the NextPrevClick subscriber and reload
 * only when it returns true.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Utils.Collections;
using StoreManApp.BusinessLayer;

namespace StoreManApp.PresentationLayer.Forms
{
	public class FormInventorySkuList : StoreManFormDialogBase
	{

		/// <summary>
		/// Signature of the NextPrevClick handlers: offset is +1 for Next and -1 for Previous, and
		/// a true result makes the form reload its list.
		/// </summary>
		public delegate bool NextPrevClickHandler(object sender, int offset);

      /// <summary>
      /// Chooses which loader FormRefresh calls. On ParkedBlocks it also drops the inventory number
      /// from the title and hides the selection, block and stock columns.
      /// </summary>
      private formInventoryDetails.TabBladen vanTabBlad;
      private int currentId;			// Current Inventory No or Inventory BlockNo or Selection No.
      private string inventoryNr;
      private string labelText;
      private int inventoryId;
      private int languageId;
      private TextRow ALegeRegel;
      private ValueRow ATotaalRegel;
      /// <summary>
      /// The last data set returned by the business layer. A null value makes ShowSkuGrid unbind
      /// and hide the grid.
      /// </summary>
      private DataSet DsSelections;
      /// <summary>
      /// Receives the print request. It must be set through Hoofd before the print button is used.
      /// </summary>
      private formInventoryDetails hoofd;
      /// <summary>
      /// These two flags only reach the buttons when FormRefresh runs, so setting them afterwards
      /// has no effect until the next refresh.
      /// </summary>
      private bool nextEnabled;
      private bool prevEnabled;
      private int nSpecialType;		// 1 = Current inventory data (default value) , 2 = material list of blocks, 3 = skus not appearing on any block

      /// <summary>
      /// Raised directly by both navigation buttons with no null check, so at least one handler
      /// must be subscribed before they are clicked. With several handlers, the last one's return
      /// value decides whether the form reloads.
      /// </summary>
      private event NextPrevClickHandler nextPrevClick;
      public event NextPrevClickHandler NextPrevClick
      {
         add
         {
            nextPrevClick += value;
         }
         remove
         {
            nextPrevClick -= value;
         }
      }
      private System.Windows.Forms.Label lblSkuListMove;
      private System.Windows.Forms.Button butSelectionsPrevious;
      private System.Windows.Forms.Button butSelectionsNext;
      private Xceed.Grid.GridControl grdSkuList;
      private Xceed.Grid.DataRow dataRowTemplate3;
      private Xceed.Grid.GroupByRow groupByRow3;
      private Xceed.Grid.ColumnManagerRow columnManagerRowArt;
      private System.Windows.Forms.Label lblArtList;
      private System.Windows.Forms.GroupBox grpShow;
      private System.Windows.Forms.RadioButton rbDescription;
      private System.Windows.Forms.RadioButton rbCharactiristics;
      private System.Windows.Forms.Button butSkuListPrint;
      private System.Windows.Forms.Label label1;
      private System.Windows.Forms.ToolTip ttKenmerk;
      private System.Windows.Forms.ToolTip ttButtons;
      private System.Windows.Forms.Button btnClose;
      private System.Windows.Forms.Timer timer1;
      private System.Windows.Forms.GroupBox groupBox1;
      private System.Windows.Forms.CheckBox cbOok0Regels;
      private System.Windows.Forms.RadioButton rbVersch0Geteld;
      private System.Windows.Forms.RadioButton rbVersch0Voorraad;
      private System.Windows.Forms.RadioButton rbAlleVerschillen;
      private System.Windows.Forms.RadioButton rbAlleArtikelen;
		private IContainer components;

      /// <summary>
      /// The defaults give no selected id and the "current inventory" mode. Outside the designer,
      /// the grid is registered with the state service so its saved layout can be restored in
      /// ShowSkuGrid.
      /// </summary>
      public FormInventorySkuList() : base() 
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
         currentId = -1;
         this.nSpecialType = 1;

         if (!this.DesignMode)
         {
            this.HasState = true; // To enable state service for this form.
            this.stateSVC.AddManagedGrid(this.grdSkuList);
         }
		}

      /// <summary>
      /// Only 1, 2 or 3 are accepted, and any other value throws. ShowGrdSelectionSkus reads this
      /// value to choose between the single-selection query and the whole-inventory list types.
      /// </summary>
      public int SpecialType
      {
         get { return this.nSpecialType; }
         set
         {
            if(value != 1 && value != 2 && value != 3)
               throw new ArgumentOutOfRangeException(NC("SpecualType"), value, NC("Must be 1,2 or 3"));
            this.nSpecialType = value;
         }
      }

      public formInventoryDetails Hoofd
      {
         set { hoofd = value; }
      }

      public int InventoryId
      {
         get { return inventoryId; }
         set { inventoryId = value; }
      }

      public int LanguageId
      {
         get { return languageId; }
         set { languageId = value; }
      }

      public formInventoryDetails.TabBladen VanTabBlad
      {
         get { return vanTabBlad; }
         set { vanTabBlad = value; }
      }

      public int CurrentId
      {
         get { return currentId; }
         set { currentId = value; }
      }

      public string InventoryNr
      {
         get { return inventoryNr; }
         set { inventoryNr = value; }
      }

      public string LabelText
      {
         get { return labelText; }
         set { labelText = value; }
      }

      public bool NextEnabled
      {
         set
         {
            nextEnabled = value;
         }
      }

      public bool PrevEnabled
      {
         set
         {
            prevEnabled = value;
         }
      }

		// Clean up any resources being used.
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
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
			this.components = new System.ComponentModel.Container();
			this.lblSkuListMove = new System.Windows.Forms.Label();
			this.butSelectionsPrevious = new System.Windows.Forms.Button();
			this.butSelectionsNext = new System.Windows.Forms.Button();
			this.grdSkuList = new Xceed.Grid.GridControl();
			this.dataRowTemplate3 = new Xceed.Grid.DataRow();
			this.groupByRow3 = new Xceed.Grid.GroupByRow();
			this.columnManagerRowArt = new Xceed.Grid.ColumnManagerRow();
			this.lblArtList = new System.Windows.Forms.Label();
			this.grpShow = new System.Windows.Forms.GroupBox();
			this.rbDescription = new System.Windows.Forms.RadioButton();
			this.rbCharactiristics = new System.Windows.Forms.RadioButton();
			this.butSkuListPrint = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.ttKenmerk = new System.Windows.Forms.ToolTip(this.components);
			this.ttButtons = new System.Windows.Forms.ToolTip(this.components);
			this.btnClose = new System.Windows.Forms.Button();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cbOok0Regels = new System.Windows.Forms.CheckBox();
			this.rbVersch0Geteld = new System.Windows.Forms.RadioButton();
			this.rbVersch0Voorraad = new System.Windows.Forms.RadioButton();
			this.rbAlleVerschillen = new System.Windows.Forms.RadioButton();
			this.rbAlleArtikelen = new System.Windows.Forms.RadioButton();
			((System.ComponentModel.ISupportInitialize)(this.grdSkuList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRowArt)).BeginInit();
			this.grpShow.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblSkuListMove
			// 
			this.lblSkuListMove.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
			this.lblSkuListMove.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblSkuListMove.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblSkuListMove.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblSkuListMove.Location = new System.Drawing.Point(824, 256);
			this.lblSkuListMove.Name = "lblSkuListMove";
			this.lblSkuListMove.Size = new System.Drawing.Size(106, 27);
			this.lblSkuListMove.TabIndex = 10;
			this.lblSkuListMove.Text = "Selecties";
			this.lblSkuListMove.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// butSelectionsPrevious
			// 
			this.butSelectionsPrevious.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
			this.butSelectionsPrevious.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butSelectionsPrevious.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.butSelectionsPrevious.Location = new System.Drawing.Point(824, 306);
			this.butSelectionsPrevious.Name = "butSelectionsPrevious";
			this.butSelectionsPrevious.Size = new System.Drawing.Size(104, 23);
			this.butSelectionsPrevious.TabIndex = 6;
			this.butSelectionsPrevious.Text = "Vorige";
			this.butSelectionsPrevious.Click += new System.EventHandler(this.butSelectionsPrevious_Click);
			// 
			// butSelectionsNext
			// 
			this.butSelectionsNext.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
			this.butSelectionsNext.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butSelectionsNext.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.butSelectionsNext.Location = new System.Drawing.Point(824, 282);
			this.butSelectionsNext.Name = "butSelectionsNext";
			this.butSelectionsNext.Size = new System.Drawing.Size(104, 23);
			this.butSelectionsNext.TabIndex = 5;
			this.butSelectionsNext.Text = "Volgende";
			this.butSelectionsNext.Click += new System.EventHandler(this.butSelectionsNext_Click);
			// 
			// grdSkuList
			// 
			this.grdSkuList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.grdSkuList.DataRowTemplate = this.dataRowTemplate3;
			this.grdSkuList.FixedHeaderRows.AddRange(new Xceed.Grid.Row[] {
																				this.groupByRow3,
																				this.columnManagerRowArt});
			this.grdSkuList.Location = new System.Drawing.Point(8, 24);
			this.grdSkuList.Name = "grdSkuList";
			this.grdSkuList.SelectionMode = System.Windows.Forms.SelectionMode.One;
			this.grdSkuList.Size = new System.Drawing.Size(808, 334);
			this.grdSkuList.TabIndex = 8;
			this.grdSkuList.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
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
			this.lblArtList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))));
			this.lblArtList.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblArtList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblArtList.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblArtList.Location = new System.Drawing.Point(824, 24);
			this.lblArtList.Name = "lblArtList";
			this.lblArtList.Size = new System.Drawing.Size(104, 16);
			this.lblArtList.TabIndex = 9;
			this.lblArtList.Text = "Artikellijst";
			// 
			// grpShow
			// 
			this.grpShow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))));
			this.grpShow.Controls.Add(this.rbDescription);
			this.grpShow.Controls.Add(this.rbCharactiristics);
			this.grpShow.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpShow.Location = new System.Drawing.Point(824, 196);
			this.grpShow.Name = "grpShow";
			this.grpShow.Size = new System.Drawing.Size(106, 56);
			this.grpShow.TabIndex = 4;
			this.grpShow.TabStop = false;
			this.grpShow.Text = "Tonen";
			// 
			// rbDescription
			// 
			this.rbDescription.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rbDescription.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.rbDescription.Location = new System.Drawing.Point(4, 32);
			this.rbDescription.Name = "rbDescription";
			this.rbDescription.Size = new System.Drawing.Size(88, 16);
			this.rbDescription.TabIndex = 1;
			this.rbDescription.Text = "Omschrijving";
			// 
			// rbCharactiristics
			// 
			this.rbCharactiristics.Checked = true;
			this.rbCharactiristics.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rbCharactiristics.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.rbCharactiristics.Location = new System.Drawing.Point(4, 16);
			this.rbCharactiristics.Name = "rbCharactiristics";
			this.rbCharactiristics.Size = new System.Drawing.Size(93, 16);
			this.rbCharactiristics.TabIndex = 0;
			this.rbCharactiristics.TabStop = true;
			this.rbCharactiristics.Text = "Kenmerken";
			this.rbCharactiristics.CheckedChanged += new System.EventHandler(this.rbCharactiristics_CheckedChanged);
			// 
			// butSkuListPrint
			// 
			this.butSkuListPrint.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))));
			this.butSkuListPrint.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butSkuListPrint.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.butSkuListPrint.Location = new System.Drawing.Point(824, 40);
			this.butSkuListPrint.Name = "butSkuListPrint";
			this.butSkuListPrint.Size = new System.Drawing.Size(104, 23);
			this.butSkuListPrint.TabIndex = 1;
			this.butSkuListPrint.Text = "Afdrukken";
			this.butSkuListPrint.Click += new System.EventHandler(this.butSkuListPrint_Click);
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.label1.Location = new System.Drawing.Point(8, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(920, 23);
			this.label1.TabIndex = 7;
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnClose.Location = new System.Drawing.Point(824, 335);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(104, 23);
			this.btnClose.TabIndex = 0;
			this.btnClose.Text = "Scherm sluiten";
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))));
			this.groupBox1.Controls.Add(this.cbOok0Regels);
			this.groupBox1.Controls.Add(this.rbVersch0Geteld);
			this.groupBox1.Controls.Add(this.rbVersch0Voorraad);
			this.groupBox1.Controls.Add(this.rbAlleVerschillen);
			this.groupBox1.Controls.Add(this.rbAlleArtikelen);
			this.groupBox1.Location = new System.Drawing.Point(824, 62);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(106, 131);
			this.groupBox1.TabIndex = 11;
			this.groupBox1.TabStop = false;
			// 
			// cbOok0Regels
			// 
			this.cbOok0Regels.AutoSize = true;
			this.cbOok0Regels.Location = new System.Drawing.Point(17, 25);
			this.cbOok0Regels.Name = "cbOok0Regels";
			this.cbOok0Regels.Size = new System.Drawing.Size(86, 17);
			this.cbOok0Regels.TabIndex = 4;
			this.cbOok0Regels.Text = "Ook 0-regels";
			this.cbOok0Regels.UseVisualStyleBackColor = true;
			this.cbOok0Regels.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
			// 
			// rbVersch0Geteld
			// 
			this.rbVersch0Geteld.Location = new System.Drawing.Point(4, 93);
			this.rbVersch0Geteld.Name = "rbVersch0Geteld";
			this.rbVersch0Geteld.Size = new System.Drawing.Size(100, 32);
			this.rbVersch0Geteld.TabIndex = 3;
			this.rbVersch0Geteld.TabStop = true;
			this.rbVersch0Geteld.Text = "Verschillen met 0 geteld";
			this.rbVersch0Geteld.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.rbVersch0Geteld.UseVisualStyleBackColor = true;
			this.rbVersch0Geteld.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
			// 
			// rbVersch0Voorraad
			// 
			this.rbVersch0Voorraad.Location = new System.Drawing.Point(4, 64);
			this.rbVersch0Voorraad.Name = "rbVersch0Voorraad";
			this.rbVersch0Voorraad.Size = new System.Drawing.Size(100, 34);
			this.rbVersch0Voorraad.TabIndex = 2;
			this.rbVersch0Voorraad.TabStop = true;
			this.rbVersch0Voorraad.Text = "Verschillen met 0-voorraad";
			this.rbVersch0Voorraad.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.rbVersch0Voorraad.UseVisualStyleBackColor = true;
			this.rbVersch0Voorraad.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
			// 
			// rbAlleVerschillen
			// 
			this.rbAlleVerschillen.Location = new System.Drawing.Point(4, 46);
			this.rbAlleVerschillen.Name = "rbAlleVerschillen";
			this.rbAlleVerschillen.Size = new System.Drawing.Size(100, 17);
			this.rbAlleVerschillen.TabIndex = 1;
			this.rbAlleVerschillen.TabStop = true;
			this.rbAlleVerschillen.Text = "Alle verschillen";
			this.rbAlleVerschillen.UseVisualStyleBackColor = true;
			this.rbAlleVerschillen.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
			// 
			// rbAlleArtikelen
			// 
			this.rbAlleArtikelen.Checked = true;
			this.rbAlleArtikelen.Location = new System.Drawing.Point(4, 8);
			this.rbAlleArtikelen.Name = "rbAlleArtikelen";
			this.rbAlleArtikelen.Size = new System.Drawing.Size(97, 17);
			this.rbAlleArtikelen.TabIndex = 0;
			this.rbAlleArtikelen.TabStop = true;
			this.rbAlleArtikelen.Text = "Alle artikelen";
			this.rbAlleArtikelen.UseVisualStyleBackColor = true;
			this.rbAlleArtikelen.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
			// 
			// FormInventorySkuList
			// 
			this.AcceptButton = this.btnClose;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(936, 365);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lblSkuListMove);
			this.Controls.Add(this.butSelectionsPrevious);
			this.Controls.Add(this.butSelectionsNext);
			this.Controls.Add(this.grdSkuList);
			this.Controls.Add(this.lblArtList);
			this.Controls.Add(this.grpShow);
			this.Controls.Add(this.butSkuListPrint);
			this.MinimumSize = new System.Drawing.Size(0, 399);
			this.Name = "FormInventorySkuList";
			this.Text = "";
			this.Load += new System.EventHandler(this.FormInventorySkuList_Load);
			((System.ComponentModel.ISupportInitialize)(this.grdSkuList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRowArt)).EndInit();
			this.grpShow.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

      /// <summary>
      /// The window title includes the inventory number on every tab except ParkedBlocks. The data
      /// itself is not loaded here: the timer started at the end defers FormRefresh until after
      /// Load returns.
      /// </summary>
      private void FormInventorySkuList_Load(object sender, System.EventArgs e)
      {
			
         if (vanTabBlad != formInventoryDetails.TabBladen.ParkedBlocks)
            Text = GetString("ARTIKELLIJST") + " " + GetString("INVENTARISATIE") + " " + inventoryNr;
         else
            Text = GetString("ARTIKELLIJST") + " " + GetString("INVENTARISATIE");


         lblSkuListMove.Text = GetString("SELECTIES");
         butSelectionsPrevious.Text = GetString("VORIGE");
         butSelectionsNext.Text = GetString("VOLGENDE");
         lblArtList.Text = GetString("ARTIKELLIJST");
         grpShow.Text = GetString("TONEN");
         rbDescription.Text = GetString("OMSCHRIJVING");
         rbCharactiristics.Text = GetString("KENMERKEN");
         butSkuListPrint.Text = GetString("AFDRUKKEN");
         btnClose.Text = GetString("SCHERMSLUITEN");
         rbVersch0Voorraad.Text = GetString("VERSCHILLENMET0VOORRAAD");
         rbAlleVerschillen.Text = GetString("ALLEVERSCHILLEN");
         rbAlleArtikelen.Text = GetString("ALLEARTIKELEN");
         rbVersch0Geteld.Text = GetString("VERSCHILLENMET0GETELD");
         cbOok0Regels.Text = GetString("OOK0REGELS");

         ttButtons.SetToolTip(butSkuListPrint, GetString("ttPrintlist"));
         ttButtons.SetToolTip(btnClose, GetString("SCHERMSLUITEN"));
         ttButtons.SetToolTip(rbDescription, GetString("ttShowDescr"));
         ttButtons.SetToolTip(rbCharactiristics, GetString("ttShowChatics"));

         // The footer rows must exist before SkuListFooter adds them to the grid, so this runs
         // ahead of any data load.
         MaakFooterRows();
         this.timer1.Start();
      }

      private void timer1_Tick(object sender, System.EventArgs e)
      {
         // Stopping first makes the timer fire only once per Start, so the list is loaded once.
         this.timer1.Stop();
         this.FormRefresh();
      }

      /// <summary>
      /// Reloads the data for the current tab and id, then sets the move label and the button
      /// tooltips to match block or selection navigation. A tab value outside the three cases
      /// leaves the grid unchanged, but the button states are still updated.
      /// </summary>
      public void FormRefresh()
      {
         label1.Text = labelText;
         switch (vanTabBlad)
         {
            case formInventoryDetails.TabBladen.InventoryBlocks:
               ShowGrdInventoryBlockSkus();
               lblSkuListMove.Text = GetString("Bloktellingen");
               ttButtons.SetToolTip(butSelectionsPrevious, GetString("VORIGEBLOK"));
               ttButtons.SetToolTip(butSelectionsNext, GetString("VOLGENDEBLOK"));
               break;
            case formInventoryDetails.TabBladen.ParkedBlocks:
               ShowGrdParkedBlockSkus();
               lblSkuListMove.Text = GetString("BlocksParked");
               ttButtons.SetToolTip(butSelectionsPrevious, GetString("VORIGEBLOK"));
               ttButtons.SetToolTip(butSelectionsNext, GetString("VOLGENDEBLOK"));
               break;
            case formInventoryDetails.TabBladen.Selections:
               ShowGrdSelectionSkus();
               lblSkuListMove.Text = GetString("Selecties");
               ttButtons.SetToolTip(butSelectionsPrevious, GetString("ttArtlistPrev"));
               ttButtons.SetToolTip(butSelectionsNext, GetString("ttArtlistNext"));
               break;
         }

         butSelectionsNext.Enabled = (nextEnabled);
         butSelectionsPrevious.Enabled = (prevEnabled);
      }

      private void ShowGrdInventoryBlockSkus()
      {
         this.Cursor = Cursors.WaitCursor;

         // currentId goes in the third argument for blocks and in the second for selections, with
         // -1 in the positions that are not used. For parked blocks the inventory id is also
         // passed as -1.
         DsSelections = BusinessLayer.BlInventorySelectionSku.GetInventorySkuSelection(inventoryId, -1, currentId, languageId);
         ShowSkuGrid();

         this.Cursor = Cursors.Default;
      }

      private void ShowGrdParkedBlockSkus()
      {
         this.Cursor = Cursors.WaitCursor;

         DsSelections = BusinessLayer.BlInventorySelectionSku.GetInventorySkuSelection(-1, -1, currentId, languageId);
         ShowSkuGrid();

         this.Cursor = Cursors.Default;
      }

      private void ShowGrdSelectionSkus()
      {
         this.Cursor = Cursors.WaitCursor;

         // Mode 1 lists one selection, identified by currentId. Modes 2 and 3 ignore currentId and
         // pass the mode itself as an extra argument for the whole inventory.
         switch(SpecialType)
         {
            case 1: //current
               DsSelections = BusinessLayer.BlInventorySelectionSku.GetInventorySkuSelection(inventoryId, currentId, -1, languageId);
               break;
            case 2://blocklist
            case 3://notonblocklist
               DsSelections = BusinessLayer.BlInventorySelectionSku.GetInventorySkuSelection(inventoryId, -1, -1, languageId, SpecialType);
               break;
            default:
               throw new ArgumentOutOfRangeException(NC("SpecialType"),SpecialType, NC("Must be 1,2 or 3"));
         }

         ShowSkuGrid();

         this.Cursor = Cursors.Default;
      }

      private void ShowSkuGrid()
      {
         ShowSkuGrid(true);
      }

      /// <summary>
      /// Binds the loaded data and configures the grid in a fixed order: columns, SKU grouping and
      /// totals, filter, and then footer. The filter and footer both read the TotCounted values and
      /// the grey colouring set here, so those must come first. bWithLoadState controls whether the
      /// saved grid layout is reapplied at the end.
      /// </summary>
      private void ShowSkuGrid(bool bWithLoadState)
      {
         if (DsSelections != null)
         {
            // The business layer does not have to supply TotCounted, so an Int32 column is added
            // when it is missing. This gives every row a cell to hold its SKU group total.
            if (!DsSelections.Tables[0].Columns.Contains(NC("TotCounted")))
            {
               DsSelections.Tables[0].Columns.Add(NC("TotCounted"), typeof(Int32));
            }

            System.Data.DataView dvGrid = new DataView(DsSelections.Tables["InvSkuSelList"]);
            grdSkuList.DataSource = dvGrid;
            grdSkuList.Visible = true; // the initial state, set before the articles were read, hid it
            grdSkuList.Columns["InventoryId"].Visible = false;
            grdSkuList.Columns["InventorySelectionId"].Visible = false;
            grdSkuList.Columns["InventoryBlockId"].Visible = false;
            grdSkuList.Columns["InventoryBlockNr"].Visible = false;
            grdSkuList.Columns["KenmerkDesc1"].Visible = false;
            grdSkuList.Columns["KenmerkDesc2"].Visible = false;

            // Runs after binding because it reads the descriptions from the bound rows to title
            // the KenmerkMain columns.
            SetKenmerkTitles();

            grdSkuList.Columns["Kenmerken"].Visible = false;
            grdSkuList.Columns["InventorySelectionNr"].Title = GetString("Selectie");
            grdSkuList.Columns["InventorySelectionNr"].Width = 50;

            grdSkuList.Columns["BrandName"].Title = GetString("Brand");
            grdSkuList.Columns["BrandName"].Width = grdSkuList.Columns["BrandName"].GetFittedWidth();
            grdSkuList.Columns["ModelName"].Title = GetString("Model");
            grdSkuList.Columns["ModelName"].Width = grdSkuList.Columns["ModelName"].GetFittedWidth();

            grdSkuList.Columns["SkuDesc"].Title = GetString("Omschrijving");
            // The radio buttons pick which column is shown, KenmerkWaarden or SkuDesc. The same
            // switch is made later, without rebinding, in rbCharactiristics_CheckedChanged.
            if (rbCharactiristics.Checked)
            {
               grdSkuList.Columns["SkuDesc"].Visible = false;
               grdSkuList.Columns["KenmerkWaarden"].Width = 50;
            }
            else
            {
               grdSkuList.Columns["KenmerkWaarden"].Visible = false;
               grdSkuList.Columns["SkuDesc"].Width = 50;
            }
            grdSkuList.Columns["MdseNumber"].Title = GetString("Artikelgroep");
            grdSkuList.Columns["MdseNumber"].Width = grdSkuList.Columns["MdseNumber"].GetFittedWidth();

            grdSkuList.Columns["KenmerkWaarden"].Title = GetString("Kenmerken");
            grdSkuList.Columns["InStockAmt"].Title =   GetString("AdmVoorraadR1")
               + "\n" + GetString("AdmVoorraadR2");
            
            grdSkuList.Columns["InStockAmt"].Width = 40;
            grdSkuList.Columns["AmtCounted"].Title =   GetString("AantalgeteldR1")
               + "\n" + GetString("AantalgeteldR2");
            grdSkuList.Columns["AmtCounted"].Width = 40;
            grdSkuList.Columns["AmtCounted"].FormatSpecifier = "#####";
            grdSkuList.Columns["DateCounted"].Title = GetString("Opnamedatum");
            grdSkuList.Columns["BlockString"].Title = GetString("BlockString");

            grdSkuList.Columns["IsTrackable"].Title = GetString("EXEMPLAAR");
            grdSkuList.Columns["IsTrackable"].Width = 40;

            grdSkuList.Columns["InventorySelectionNr"].Visible = true;
            grdSkuList.Columns["BlockString"].Visible = true;
            grdSkuList.Columns["InStockAmt"].Visible = true;
            grdSkuList.Columns["InStockAmt"].FormatSpecifier = "#####";
            grdSkuList.Columns["SkuId"].Visible = false;
            grdSkuList.Columns["SkuId"].Width = 50;
            grdSkuList.Columns["SkuSerialId"].Visible = false;
            grdSkuList.Columns["SkuSerialId"].Width = 50;
            grdSkuList.Columns["MdseId"].Visible = false;
            grdSkuList.Columns["UnknownSkuId"].Visible = false;
            grdSkuList.Columns["SkuNumber"].Title = GetString("Artikelnummer");
            grdSkuList.Columns["SkuNumber"].Width = grdSkuList.Columns["SkuNumber"].GetFittedWidth();
            grdSkuList.Columns["TotCounted"].Visible = false;
            grdSkuList.Columns["TotCounted"].Width = 40;

            // Only ParkedBlocks changes the layout. Its rows have no selection number, block
            // string or stock column to show.
            switch (vanTabBlad)
            {
               case formInventoryDetails.TabBladen.InventoryBlocks:
                  break;

               case formInventoryDetails.TabBladen.ParkedBlocks:
                  grdSkuList.Columns["InventorySelectionNr"].Visible = false;
                  grdSkuList.Columns["BlockString"].Visible = false;
                  grdSkuList.Columns["InStockAmt"].Visible = false;
                  break;

               case formInventoryDetails.TabBladen.Selections:
                  break;
            }

            grdSkuList.ReadOnly = true;

            // Zet kleur op lichtgrijs
            foreach (Xceed.Grid.Column I in grdSkuList.Columns)
            {
               I.BackColor = Color.LightGray;
            }

            // Both dictionaries map an id to an ArrayList of the grid rows that carry it. A row
            // with a SkuId is grouped under it; only when SkuId is DBNull is UnknownSkuId used. A
            // row with neither id joins no group.
            HybridDictionary htSkuWithSerialNo = new HybridDictionary();
            HybridDictionary htSkuWithoutSerialNo = new HybridDictionary();

            // Zet totaal neer
            foreach (Xceed.Grid.DataRow myRow in grdSkuList.DataRows)
            {
               // Resetting to 0 leaves rows that join no group with a total of 0 for the filter.
               // The tooltip handlers are attached on every rebind because the rows are new grid
               // rows each time.
               myRow.Cells["TotCounted"].Value = 0;
               ((Xceed.Grid.Cell)myRow.Cells["KenmerkWaarden"]).MouseEnter += new EventHandler(Kenmerkcel_MouseEnter);
               ((Xceed.Grid.Cell)myRow.Cells["KenmerkWaarden"]).MouseLeave += new EventHandler(Kenmerkcel_MouseLeave);
               ((Xceed.Grid.Cell)myRow.Cells["KenmerkMain1"]).MouseEnter += new EventHandler(Kenmerkcel_MouseEnter);
               ((Xceed.Grid.Cell)myRow.Cells["KenmerkMain1"]).MouseLeave += new EventHandler(Kenmerkcel_MouseLeave);
               ((Xceed.Grid.Cell)myRow.Cells["KenmerkMain2"]).MouseEnter += new EventHandler(Kenmerkcel_MouseEnter);
               ((Xceed.Grid.Cell)myRow.Cells["KenmerkMain2"]).MouseLeave += new EventHandler(Kenmerkcel_MouseLeave);
            }

            foreach (Xceed.Grid.DataRow myRow in grdSkuList.DataRows)
            {
               // Vulling header-array met records die hierin horen
               if (myRow.Cells["SkuId"].Value != System.DBNull.Value)
               {
                  if (htSkuWithSerialNo.Contains(myRow.Cells["SkuId"].Value))
                  {
                     ArrayList actkey = (ArrayList)htSkuWithSerialNo[myRow.Cells["SkuId"].Value];
                     actkey.Add(myRow);
                  }
                  else
                  {
                     ArrayList newkey = new ArrayList();
                     newkey.Add(myRow);
                     htSkuWithSerialNo.Add(myRow.Cells["SkuId"].Value, newkey);
                  }
               }
               else if (myRow.Cells["UnknownSkuId"].Value != System.DBNull.Value)
               {
                  if (htSkuWithoutSerialNo.Contains(myRow.Cells["UnknownSkuId"].Value))
                  {
                     ArrayList actkey = (ArrayList)htSkuWithoutSerialNo[myRow.Cells["UnknownSkuId"].Value];
                     actkey.Add(myRow);
                  }
                  else
                  {
                     ArrayList newkey = new ArrayList();
                     newkey.Add(myRow);
                     htSkuWithoutSerialNo.Add(myRow.Cells["UnknownSkuId"].Value, newkey);
                  }
               }
            }

            //Tellen van artikelen met serienummer
            foreach(DictionaryEntry de in htSkuWithSerialNo)
            {
               // Sums AmtCounted over every row of the SKU and writes the sum into each row. For
               // example, rows counting 2 and 3 of SKU 7 both get TotCounted 5. Only the first
               // row's stock stays black, and the rest turn grey so SkuListFooter counts that
               // SKU's stock once. The (int) casts need an Int32 in AmtCounted, since a DBNull
               // there would throw.
               int iTotCounted = 0;
               bool bFirst = true;
               ArrayList myArr = (ArrayList)de.Value;
               foreach(object rowObject in myArr)
               {
                  Xceed.Grid.DataRow row = (Xceed.Grid.DataRow)rowObject;
                  iTotCounted += (int)row.Cells["AmtCounted"].Value;
               }
               foreach(object rowObject in myArr)
               {
                  Xceed.Grid.DataRow row = (Xceed.Grid.DataRow)rowObject;
                  row.Cells["TotCounted"].Value = iTotCounted;
                  if(bFirst)
                  {
                     bFirst = false;
                     row.Cells["InStockAmt"].ForeColor = Color.Black;
                  }
                  else
                     row.Cells["InStockAmt"].ForeColor = Color.Gray;
               }
               myArr.Clear();
            }

            htSkuWithSerialNo.Clear();

            //Tellen van artikelen zonder serienummer
            foreach(DictionaryEntry de in htSkuWithoutSerialNo)
            {
               // Same totalling as for known SKUs, applied to rows identified only by
               // UnknownSkuId.
               int iTotCounted = 0;
               bool bFirst = true;
               ArrayList myArr = (ArrayList)de.Value;
               foreach(object rowObject in myArr)
               {
                  Xceed.Grid.DataRow row = (Xceed.Grid.DataRow)rowObject;
                  iTotCounted += (int)row.Cells["AmtCounted"].Value;
               }
               foreach(object rowObject in myArr)
               {
                  Xceed.Grid.DataRow row = (Xceed.Grid.DataRow)rowObject;
                  row.Cells["TotCounted"].Value = iTotCounted;
                  if(bFirst)
                  {
                     bFirst = false;
                     row.Cells["InStockAmt"].ForeColor = Color.Black;
                  }
                  else
                     row.Cells["InStockAmt"].ForeColor = Color.Gray;
               }
               myArr.Clear();
            }

            htSkuWithSerialNo.Clear();
            SkuListApplyRadioButtons();

         }
         else
         {
            grdSkuList.DataSource = null;
            grdSkuList.Visible = false;
         }
         
         // Gives the header room for the two-line titles built with "\n" for the stock and counted
         // columns.
         columnManagerRowArt.Height = 30;

         if (bWithLoadState)
         {
            // SetInitialState passes false so the grid is laid out again without reapplying the
            // saved state.
            stateSVC.RestoreGridState(grdSkuList);
         }
      }

      /// <summary>
      /// Titles each KenmerkMain column with the first non-empty description found in its
      /// KenmerkDesc column. If any later row has a different description, the generic localized
      /// title is used instead. For example, "Kleur", "Kleur" gives the title "Kleur", while
      /// "Kleur", "Maat" gives the KENMERK1 text. The scan stops early once both titles have fallen
      /// back. With no rows both titles are generic, but if rows exist and none has a description
      /// the title stays empty.
      /// </summary>
      private void SetKenmerkTitles()
      {
         bool bKenmerk1Main = true;
         bool bKenmerk2Main = true;
         string currKenm1 = "";
         string currKenm2 = "";
         string defaultKenm1 = GetString("KENMERK1");
         string defaultKenm2 = GetString("KENMERK2");

         int iRiji = grdSkuList.DataRows.Count;
         if (iRiji > 0)
         {
             for (int i = 0; i < iRiji; i++)
             {
                Xceed.Grid.DataRow myRow = ((Xceed.Grid.Collections.ReadOnlyDataRowList)grdSkuList.DataRows)[i];
                if (myRow.Cells["KenmerkDesc1"].Value != System.DBNull.Value 
                       && (string)myRow.Cells["KenmerkDesc1"].Value != "")
                {
                    if (bKenmerk1Main)
                    {
                        bKenmerk1Main = false;
                        currKenm1 = (string)myRow.Cells["KenmerkDesc1"].Value;
                    }
                   else
                   {
                      if (currKenm1 != (string)myRow.Cells["KenmerkDesc1"].Value)
                      {
                         currKenm1 = defaultKenm1;
                      }
                   }
                }

                if (myRow.Cells["KenmerkDesc2"].Value != System.DBNull.Value 
                    && (string)myRow.Cells["KenmerkDesc2"].Value != "")
                {
                   if (bKenmerk2Main)
                   {
                      bKenmerk2Main = false;
                      currKenm2 = (string)myRow.Cells["KenmerkDesc2"].Value;
                   }
                   else
                   {
                      if (currKenm2 != (string)myRow.Cells["KenmerkDesc2"].Value)
                      {
                         currKenm2 = defaultKenm2;
                      }
                   }
                }
                if ((currKenm1 == defaultKenm1) && (currKenm2 == defaultKenm2)) break;
             }
         }
         else
         {
             currKenm1 = defaultKenm1;
             currKenm2 = defaultKenm2;
         }

         grdSkuList.Columns["KenmerkMain1"].Title = currKenm1;
         grdSkuList.Columns["KenmerkMain2"].Title = currKenm2;
         
      }

      /// <summary>
      /// The cell is found from the current mouse position rather than from sender. The tooltip
      /// text comes from the hidden companion column: Kenmerken for KenmerkWaarden, and
      /// KenmerkDesc1 or KenmerkDesc2 for the main columns. A cell in any other column gets an
      /// empty tooltip.
      /// </summary>
      private void Kenmerkcel_MouseEnter(object sender, System.EventArgs e)
      {
         Point mousePos = grdSkuList.PointToClient(Control.MousePosition);
         Xceed.Grid.VisualGridElement currElem = grdSkuList.GetVisualGridElementAtPoint(mousePos);
         if (!(currElem is Xceed.Grid.DataCell)) return;
         Xceed.Grid.DataCell myCell = (Xceed.Grid.DataCell)currElem;
         
         Xceed.Grid.CellRow currRow = myCell.ParentRow;
         Xceed.Grid.Column currCol = myCell.ParentColumn;
         string Tootltip = "";
         switch (currCol.FieldName)
         {
            case "KenmerkWaarden":
               Tootltip = Convert.ToString(currRow.Cells["Kenmerken"].Value);
               break;
            case "KenmerkMain1":
               Tootltip = Convert.ToString(currRow.Cells["KenmerkDesc1"].Value);
               break;
            case "KenmerkMain2":
               Tootltip = Convert.ToString(currRow.Cells["KenmerkDesc2"].Value);
               break;
         }

         this.ttKenmerk.SetToolTip(grdSkuList, Tootltip);
      }

      private void Kenmerkcel_MouseLeave(object sender, System.EventArgs e)
      {
         this.ttKenmerk.RemoveAll();
      }

      /// <summary>
      /// Makes every row visible first, so each filter starts from the full list. It then hides
      /// rows by comparing the row's own InStockAmt with its SKU's group total, TotCounted. For
      /// example, a row with stock 5 and a total of 0 shows under filters 2 and 4 and is hidden
      /// under 3. The footer is rebuilt at the end because its totals depend on visibility.
      /// </summary>
      private void SkuListApplyRadioButtons()
      {
         int iBep = BepFilter();
         this.Cursor = Cursors.WaitCursor;
         foreach (Xceed.Grid.DataRow myRow in grdSkuList.DataRows)
         {
            myRow.Visible = true;
         }
         foreach (Xceed.Grid.DataRow myRow in grdSkuList.DataRows)
         {
            switch (iBep)
            {
               case 1: // alle ( Options: 0 regels / niet 0 regels )
                  // Filter 1 hides only rows where both stock and count are 0, and only while the
                  // zero-lines box is unchecked.
                  if (!cbOok0Regels.Checked && (int)myRow.Cells["InStockAmt"].Value == 0 && (int)myRow.Cells["TotCounted"].Value == 0)
                  {
                     myRow.Visible = false;
                  }
                  break;

               case 2: //alle verschillen
                  // Filter 2 keeps only rows whose stock differs from the SKU's counted total.
                  if ((int)myRow.Cells["InStockAmt"].Value == (int)myRow.Cells["TotCounted"].Value)
                     myRow.Visible = false;
                  break;

               case 3: //verschillen met 0 voorraad
                  // Filter 3 keeps rows with no stock that were counted anyway.
                  if ((int)myRow.Cells["InStockAmt"].Value != 0 
                     || (int)myRow.Cells["TotCounted"].Value == 0 )
                     myRow.Visible = false;
                  break;

               case 4: // verschillen met 0 geteld
                  // Filter 4 keeps rows that have stock but were counted as 0.
                  if ((int)myRow.Cells["TotCounted"].Value != 0 
                     || (int)myRow.Cells["InStockAmt"].Value == 0)
                     myRow.Visible = false;
                  break;
            }
         }
         SkuListFooter();
         this.Cursor = Cursors.Default;

       }

      /// <summary>
      /// Totals the visible rows only. The counted total adds AmtCounted per row, while the stock
      /// total skips grey rows. For example, a SKU shown on three rows each with stock 10 adds 10,
      /// not 30. Rows outside any SKU group are never greyed, so their stock is always added. The
      /// footer stays empty when no row is visible.
      /// </summary>
      private void SkuListFooter()
      {
         Int32 iRiji, iTotaalAantal,iAdminTotaalAantal;
         iRiji = 0;
         iTotaalAantal = 0;
         iAdminTotaalAantal = 0;
         grdSkuList.FooterRows.Clear();
         if (grdSkuList.DataRows.Count > 0)
         {
            if (grdSkuList.DataRows.Count > 0)
            {
               foreach (Xceed.Grid.DataRow myRow in grdSkuList.DataRows)
               {
                  if (myRow.Visible)
                  {
                        iRiji++;
                        iTotaalAantal += (int)myRow.Cells["AmtCounted"].Value;
                        if (myRow.Cells["InStockAmt"].ForeColor != Color.Gray)
                           iAdminTotaalAantal += (int)myRow.Cells["InStockAmt"].Value;
                  }
               }
            }
            if (iRiji > 0)
            {
               // Reuses the rows built by MaakFooterRows, which must have run before this point.
               // The blank row separates the data rows from the totals row.
               grdSkuList.FooterRows.Add(ALegeRegel);
               grdSkuList.FooterRows.Add(ATotaalRegel);
               ATotaalRegel.Cells[NC("IsTrackable")].Visible = false;
               ATotaalRegel.Cells[NC("AmtCounted")].Value = iTotaalAantal;
               ATotaalRegel.Cells[NC("InStockAmt")].Value = iAdminTotaalAantal;
               // The localized total label goes in the KenmerkWaarden cell of the totals row.
               ATotaalRegel.Cells[NC("KenmerkWaarden")].Value = GetString("TOTAAL");
            }
         }

      }


      /// <summary>
      /// Creates the blank and totals footer rows once per form. Neither row can become current or
      /// be selected, so the grid cursor stays on data rows.
      /// </summary>
      private void MaakFooterRows()
      {
         ALegeRegel = new TextRow();
         ATotaalRegel = new ValueRow();
         ALegeRegel.CanBeCurrent = false;
         ALegeRegel.CanBeSelected = false;
         ATotaalRegel.CanBeCurrent = false;
         ATotaalRegel.CanBeSelected = false;

      }

      private void butSelectionsNext_Click(object sender, System.EventArgs e)
      {
         this.Cursor = Cursors.WaitCursor;
         // Unbinding and calling Update repaints the form empty before the handler does its work.
         // The list is only reloaded if the handler returns true.
         grdSkuList.DataSource = null;
         Update();
         if (this.nextPrevClick(this, 1))
         {
            FormRefresh();
         }
         this.Cursor = Cursors.Default;
      }

      private void butSelectionsPrevious_Click(object sender, System.EventArgs e)
      {
         this.Cursor = Cursors.WaitCursor;
         grdSkuList.DataSource = null;
         Update();
         if (this.nextPrevClick(this, -1))
         {
            FormRefresh();
         }
         this.Cursor = Cursors.Default;
      }

      /// <summary>
      /// Because rbDescription is in the same group, this handler also runs when that button is
      /// picked, and the else branch covers that case. Only visibility changes here, with no
      /// rebind.
      /// </summary>
      private void rbCharactiristics_CheckedChanged(object sender, System.EventArgs e)
      {
         if (rbCharactiristics.Checked)
         {
            grdSkuList.Columns["KenmerkWaarden"].Visible = true;
            grdSkuList.Columns["SkuDesc"].Visible = false;
         }
         else
         {
            grdSkuList.Columns["KenmerkWaarden"].Visible = false;
            grdSkuList.Columns["SkuDesc"].Visible = true;
         }

      }

      /// <summary>
      /// Passes the active filter code (1 to 4), the zero-lines flag and SpecialType so the print
      /// matches the filter shown on screen.
      /// </summary>
      private void butSkuListPrint_Click(object sender, System.EventArgs e)
      {
         bool bOok0Regels = cbOok0Regels.Checked;
         int iBep = BepFilter();
         hoofd.SkuListPrint(this.MdiParent, iBep, bOok0Regels,this.nSpecialType);
      }
        /// <summary>
        /// Scales the design size of 944 x 360 by how much the print button grew from its design
        /// size of 104 x 23. For example, a button of 130 x 29 gives 1180 x 453. The height is kept
        /// at least MinimumSize.Height, which is 399. The form opens at its owner's position and
        /// the grid is laid out again without restoring the saved state.
        /// </summary>
        public override void SetInitialState()
        {
            base.SetInitialState();
            // de maten van het ontwerp, geschaald zoals de lettertypes de knoppen schaalden (Afdrukken is 104 x 23 in het ontwerp);
            // niet lager dan MinimumSize, waar Mono een gezette Size niet aan houdt
            float x = butSkuListPrint.Width / 104f, y = butSkuListPrint.Height / 23f;
            this.Size = new Size((int)(944 * x), Math.Max((int)(360 * y), MinimumSize.Height));

            if (Owner != null)
                this.Location = Owner.Location;

            this.ShowSkuGrid(false);

        }

        /// <summary>
        /// Returns the filter code used by SkuListApplyRadioButtons and the print call: 1 for all
        /// articles, 2 for all differences, 3 for differences with zero stock, and 4 as the
        /// fallback, meaning differences counted as 0.
        /// </summary>
        private int BepFilter()
      {
         int iBep;
         if (rbAlleArtikelen.Checked)
            iBep = 1;
         else
            if (rbAlleVerschillen.Checked)
               iBep = 2;
            else
               if (rbVersch0Voorraad.Checked)
                  iBep = 3;
               else
                  iBep = 4;
         return iBep;
      }


      /// <summary>
      /// Handles all four filter radio buttons and the zero-lines checkbox. The checkbox is enabled
      /// only under "all articles" because only filter 1 reads it.
      /// </summary>
      private void rb_CheckedChanged(object sender, System.EventArgs e)
      {
         cbOok0Regels.Enabled = rbAlleArtikelen.Checked;
         SkuListApplyRadioButtons();
      }

   }
}
