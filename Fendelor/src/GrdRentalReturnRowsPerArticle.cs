/*
 * Shows the rows of one rental return in an Xceed grid and lets the user scan SKU numbers to
 * record how many items came back, writing each change straight to the database. The host sets the
 * ids, status, language, parent form, state service and resource manager through write-only
 * properties; the Load handler then caches the fine price and rental types, and Tonen fills the
 * grid. VulGrdArticles reloads the data, adds client-side columns, builds the footer rows
 * (insertion row, blank row, totals row) and hooks per-cell handlers. A SKU typed into the
 * insertion row goes to SkuNumberIngegeven, which adds the quantity to a matching existing row and
 * then drops the typed row. The AmtReturnedHandm flag stops the quantity handler from reacting
 * while code writes quantities itself. The status string decides which cells can be edited and
 * which buttons are enabled.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Utils;
using Xceed.Grid.Collections;
using System.Data;

using LORROLIO.Support;

using DataRow = Xceed.Grid.DataRow;

namespace StoreManApp
{
	/// <summary>
	/// Hoofd, StateSVC and ACARM must be assigned before the control loads and before Tonen,
	/// because Load calls GetString, and Tonen reads hoofd and registers the grid with stateSVC.
	/// </summary>
	public class GrdRentalReturnRowsPerArticle : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Parent detail form. It receives change notifications through Wijziging, supplies the
		/// close button tooltip and is closed after a cancel.
		/// </summary>
		private FormRentalReturnDetail hoofd;

		/// <summary>
		/// The identifiers start at -1 in the constructor and are only settable. The host must set
		/// rentalReturnId and languageId before Tonen, because VulGrdArticles queries with them.
		/// </summary>
		private int rentalReturnId;
		private string uiRentalReturnNr;
		private int languageId;
		private int targetStoreId;
		private int receivingStoreId;
		/// <summary>
		/// Compared against literal strings such as "New", "Changed", "Completed", "Cancelled" and
		/// "Sent" to decide editability, button state and overdue colouring.
		/// </summary>
		private string status;
		private string logName;
		private bool klantbestelling;

		/// <summary>
		/// Rental type descriptions and prices are indexed directly by RentalTypeId. The arrays are
		/// sized to the largest id plus one, so ids that are missing leave a null or zero slot.
		/// </summary>
		private System.Data.DataSet RentalTypeDs;
		private string[] RentalTypeDescs;
		private decimal[] RentalTypePrices;
		/// <summary>
		/// Fine charged per returned item per overdue day. Fine = AmtReturned * DaysOverdue *
		/// FinePrice, so 2 items that are 3 days late at 0.50 give 3.00.
		/// </summary>
		private decimal FinePrice;
		/// <summary>
		/// True while quantity edits come from the user. Code sets it to false around its own
		/// writes to AmtReturned, so AmtCellChanged returns early and writes nothing to the
		/// database.
		/// </summary>
		private bool AmtReturnedHandm = true;
		/// <summary>
		/// Readonly and set to true here, so the guards in the value-changed handlers that test it
		/// let every call through.
		/// </summary>
		private readonly bool Valuechanged_Enabled = true;
		private string OnbekendArtikelDesc;
	
		/// <summary>
		/// Counts ticks of the 1000 ms message timer. The message is cleared once the count passes
		/// 10.
		/// </summary>
		private int TimerTikken;
		/// <summary>
		/// Makes the grid register with stateSVC and take its default-then-restored layout only on
		/// the first Tonen call.
		/// </summary>
		private bool ManagedGridAdded;

		private readonly Color TrackableFoutKleur = System.Drawing.Color.Yellow;
		private readonly Color UnknownSkuKleur = System.Drawing.Color.LightSalmon;
		/// <summary>
		/// Colour that highlighted cells and the footer rows are reset to.
		/// </summary>
		private readonly Color DefaultCellColor = SystemColors.Window;

		#region Events
		public delegate void PerArticleKlaarHandler();
		/// <summary>
		/// Raised by btnClose_Click after the grid layout has been saved and the grid unregistered.
		/// </summary>
		public event PerArticleKlaarHandler PerArticleKlaar;

		public delegate void PerArticleStatusChangedHandler(string StatusNw);
		/// <summary>
		/// Raised with the new status string after the return is completed or cancelled.
		/// </summary>
		public event PerArticleStatusChangedHandler PerArticleStatusChanged;

		public delegate void PrintRentalReturn(bool bWithDetails);
		/// <summary>
		/// Raised with the state of chkDetails to ask the host to print the return.
		/// </summary>
		public event PrintRentalReturn OnPrintRentalReturn;
		#endregion events

		/// <summary>
		/// Footer row that holds the sums of rented, returned and fine. MaakFooter creates it once,
		/// and Tonen(true) clears it so it is rebuilt.
		/// </summary>
		private ValueRow TotaalRegel;

		/// <summary>
		/// Exists only while the status is open. In closed statuses it stays null, which is why
		/// code checks it for null before use.
		/// </summary>
		private InsertionRow theInsertionRow;
		private DataSet ArticleDs;
		/// <summary>
		/// When set, the AmtReturned background of this row is reset at the start of
		/// SkuNumberIngegeven, and its index is copied into the article record.
		/// </summary>
		private DataRow DrSameSku;
		private ColumnManagerRow columnManagerRow1;
		private DataRow dataRowTemplate1;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.ToolTip ttKenmerk;
		private System.Windows.Forms.Label lblMelding;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.Windows.Forms.Timer timerMelding;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnAantallenWissen;
		private Xceed.Grid.GridControl grdA;
		private LORROLIO.Support.Tools.LORROLIOWinStateSVC stateSVC;

		/// <summary>
		/// Grid layout service. Tonen registers grdA with it once, and Sluiten saves the layout and
		/// unregisters the grid.
		/// </summary>
		public LORROLIO.Support.Tools.LORROLIOWinStateSVC StateSVC
		{
			set { this.stateSVC = value; }
		}
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.CheckBox chkDetails;
		private System.Windows.Forms.Button btnPrintVerhuurbon;
		private System.Windows.Forms.Button btnRetourAnnuleren;
		private System.Windows.Forms.Button btnRetourGereed;
		private System.Windows.Forms.NumericUpDown nudAantalAfdrukken;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Value of an AmtReturned cell captured in ValueChanging, just before the edit, so that
		/// AmtCellChanged can put back a rejected negative entry.
		/// </summary>
		private int AmtSav;

		/*
		 * 
		 * Resource management
		 * 
		 * */
		private LORROLIO.Support.Tools.LORROLIOResourceManager rcManager;
		/// <summary>
		/// Resource manager behind GetString. It is also handed to the line printer and to the
		/// PlRental calls.
		/// </summary>
		public  LORROLIO.Support.Tools.LORROLIOResourceManager ACARM
		{
			get{if (DesignMode){}; return rcManager;}
			set { rcManager = value; }
		}
		/// <summary>
		/// Throws if rcManager has not been assigned, and the Load handler already depends on it.
		/// </summary>
		public string GetString(string sName)
		{
			return rcManager.GetString(sName);
		}
		// gebruikt in embedded sql stmts, om de source file te kunnen 
		// zien mogen geb niet verwerkt worden.
		public string NC(string sName)
		{
			return sName;
		}

		/// <summary>
		/// Sets sentinel defaults of -1 and "". The properties are write-only, so these values
		/// cannot be read back by the host.
		/// </summary>
		public GrdRentalReturnRowsPerArticle()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			rentalReturnId = -1;
			uiRentalReturnNr = "";
			languageId = -1;
			targetStoreId = -1;
			receivingStoreId = -1;
			status = "";
			klantbestelling = false;
			ManagedGridAdded = false;
		}

		public int RentalReturnId { set { rentalReturnId = value; } }
		public string UIRentalReturnNr { set { uiRentalReturnNr = value; } }
		public FormRentalReturnDetail Hoofd { set { hoofd = value; } }
		public int LanguageId { set { languageId = value; } }
		public int TargetStoreId { set { targetStoreId = value; } }
		public int ReceivingStoreId { set { receivingStoreId = value; } }
		public string Status { set { status = value; } }
		public string LogName { set { logName = value; } }
		public bool Klantbestelling { set { klantbestelling = value; } }

		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				// Drops the parent form reference before the tooltip and grid are disposed.
				hoofd = null;
				ttKenmerk.RemoveAll();
				ttKenmerk.Dispose();

				// This code is needed to let the designer run the GridControl properly; 
				// always point the DataSource to null before calling the Component's Dispose method 
				// from the container's Dispose method.
				if(grdA != null)
				{
					grdA.DataSource = null;
				}

				grdA.Dispose();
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
			this.components = new System.ComponentModel.Container();
			this.grdA = new Xceed.Grid.GridControl();
			this.dataRowTemplate1 = new Xceed.Grid.DataRow();
			this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
			this.btnClose = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.ttKenmerk = new System.Windows.Forms.ToolTip(this.components);
			this.lblMelding = new System.Windows.Forms.Label();
			this.btnAantallenWissen = new System.Windows.Forms.Button();
			this.timerMelding = new System.Windows.Forms.Timer(this.components);
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.chkDetails = new System.Windows.Forms.CheckBox();
			this.btnPrintVerhuurbon = new System.Windows.Forms.Button();
			this.btnRetourAnnuleren = new System.Windows.Forms.Button();
			this.btnRetourGereed = new System.Windows.Forms.Button();
			this.nudAantalAfdrukken = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.grdA)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudAantalAfdrukken)).BeginInit();
			this.SuspendLayout();
			// 
			// grdA
			// 
			this.grdA.DataRowTemplate = this.dataRowTemplate1;
			this.grdA.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdA.FixedHeaderRows.Add(this.columnManagerRow1);
			this.grdA.Location = new System.Drawing.Point(3, 16);
			this.grdA.Name = "grdA";
			this.grdA.Size = new System.Drawing.Size(614, 225);
			this.grdA.TabIndex = 0;
			this.grdA.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
			this.grdA.SelectedRowsChanged += new System.EventHandler(this.grd_SelectedRowsChanged);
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
			// columnManagerRow1
			// 
			this.columnManagerRow1.AccessibleDefaultActionDescription = "Double Click";
			this.columnManagerRow1.AccessibleDescription = "";
			this.columnManagerRow1.AccessibleName = "Column manager row 1 in fixed header";
			this.columnManagerRow1.RowSelector.AccessibleDefaultActionDescription = "Double Click";
			this.columnManagerRow1.RowSelector.AccessibleDescription = "";
			this.columnManagerRow1.RowSelector.AccessibleName = "Row selector";
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
			this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnClose.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnClose.Location = new System.Drawing.Point(626, 255);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(121, 40);
			this.btnClose.TabIndex = 9;
			this.btnClose.Text = "Terug";
			this.toolTip1.SetToolTip(this.btnClose, "Terug naar modeloverzicht");
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Controls.Add(this.grdA);
			this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox2.Location = new System.Drawing.Point(0, 0);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(620, 244);
			this.groupBox2.TabIndex = 0;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Bestelde artikelen";
			// 
			// lblMelding
			// 
			this.lblMelding.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblMelding.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.lblMelding.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblMelding.Location = new System.Drawing.Point(3, 295);
			this.lblMelding.Name = "lblMelding";
			this.lblMelding.Size = new System.Drawing.Size(470, 23);
			this.lblMelding.TabIndex = 1;
			// 
			// btnAantallenWissen
			// 
			this.btnAantallenWissen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
			this.btnAantallenWissen.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAantallenWissen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnAantallenWissen.Location = new System.Drawing.Point(626, 132);
			this.btnAantallenWissen.Name = "btnAantallenWissen";
			this.btnAantallenWissen.Size = new System.Drawing.Size(121, 23);
			this.btnAantallenWissen.TabIndex = 6;
			this.btnAantallenWissen.Text = "Aantallen wissen";
			this.btnAantallenWissen.Click += new System.EventHandler(this.btnAantallenWissen_Click);
			// 
			// timerMelding
			// 
			this.timerMelding.Interval = 1000;
			this.timerMelding.Tick += new System.EventHandler(this.timerMelding_Tick);
			// 
			// chkDetails
			// 
			this.chkDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.chkDetails.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkDetails.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.chkDetails.Location = new System.Drawing.Point(232, 256);
			this.chkDetails.Name = "chkDetails";
			this.chkDetails.Size = new System.Drawing.Size(85, 30);
			this.chkDetails.TabIndex = 11;
			this.chkDetails.Text = "afdrukken met artikelinfo";
			this.chkDetails.Visible = false;
			// 
			// btnPrintVerhuurbon
			// 
			this.btnPrintVerhuurbon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnPrintVerhuurbon.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnPrintVerhuurbon.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnPrintVerhuurbon.Location = new System.Drawing.Point(11, 255);
			this.btnPrintVerhuurbon.Name = "btnPrintVerhuurbon";
			this.btnPrintVerhuurbon.Size = new System.Drawing.Size(79, 40);
			this.btnPrintVerhuurbon.TabIndex = 12;
			this.btnPrintVerhuurbon.Text = "Retourbon afdrukken";
			this.btnPrintVerhuurbon.Click += new System.EventHandler(this.btnPrintVerhuurbon_Click);
			// 
			// btnRetourAnnuleren
			// 
			this.btnRetourAnnuleren.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnRetourAnnuleren.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnRetourAnnuleren.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnRetourAnnuleren.Location = new System.Drawing.Point(545, 255);
			this.btnRetourAnnuleren.Name = "btnRetourAnnuleren";
			this.btnRetourAnnuleren.Size = new System.Drawing.Size(69, 40);
			this.btnRetourAnnuleren.TabIndex = 14;
			this.btnRetourAnnuleren.Text = "Retour annuleren";
			this.btnRetourAnnuleren.Click += new System.EventHandler(this.btnRetourAnnuleren_Click);
			// 
			// btnRetourGereed
			// 
			this.btnRetourGereed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnRetourGereed.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnRetourGereed.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnRetourGereed.Location = new System.Drawing.Point(463, 255);
			this.btnRetourGereed.Name = "btnRetourGereed";
			this.btnRetourGereed.Size = new System.Drawing.Size(69, 40);
			this.btnRetourGereed.TabIndex = 13;
			this.btnRetourGereed.Text = "Retour gereed";
			this.btnRetourGereed.Click += new System.EventHandler(this.btnRetourGereed_Click);
			// 
			// nudAantalAfdrukken
			// 
			this.nudAantalAfdrukken.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.nudAantalAfdrukken.Location = new System.Drawing.Point(96, 261);
			this.nudAantalAfdrukken.Maximum = new System.Decimal(new int[] {
																			   5,
																			   0,
																			   0,
																			   0});
			this.nudAantalAfdrukken.Minimum = new System.Decimal(new int[] {
																			   1,
																			   0,
																			   0,
																			   0});
			this.nudAantalAfdrukken.Name = "nudAantalAfdrukken";
			this.nudAantalAfdrukken.Size = new System.Drawing.Size(40, 20);
			this.nudAantalAfdrukken.TabIndex = 15;
			this.nudAantalAfdrukken.Value = new System.Decimal(new int[] {
																			 1,
																			 0,
																			 0,
																			 0});
			this.nudAantalAfdrukken.Visible = false;
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(138, 264);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 13);
			this.label1.TabIndex = 16;
			this.label1.Text = "Aantal afdrukken";
			this.label1.Visible = false;
			// 
			// GrdRentalReturnRowsPerArticle
			// 
			this.Controls.Add(this.label1);
			this.Controls.Add(this.nudAantalAfdrukken);
			this.Controls.Add(this.chkDetails);
			this.Controls.Add(this.btnPrintVerhuurbon);
			this.Controls.Add(this.btnRetourAnnuleren);
			this.Controls.Add(this.btnRetourGereed);
			this.Controls.Add(this.btnAantallenWissen);
			this.Controls.Add(this.lblMelding);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.btnClose);
			this.Name = "GrdRentalReturnRowsPerArticle";
			this.Size = new System.Drawing.Size(752, 308);
			this.Load += new System.EventHandler(this.GrdRentalReturnRowsPerArticle_Load);
			((System.ComponentModel.ISupportInitialize)(this.grdA)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
			this.groupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.nudAantalAfdrukken)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Runs once on Load. It caches the localized unknown-article text, the fine price and
		/// lookup arrays of rental types for the current languageId.
		/// </summary>
		private void GrdRentalReturnRowsPerArticle_Load(object sender, System.EventArgs e)
		{
			OnbekendArtikelDesc = GetString("<ONBEKENDARTIKEL>");

			FinePrice = BusinessLayer.BlRental.GetRentalFinePrice();

			this.RentalTypeDs = BusinessLayer.BlRental.GetRentalTypes(this.languageId);
			// The first pass finds the largest RentalTypeId, and the second fills the slots. For
			// ids 1 and 3 the arrays have length 4, and slots 0 and 2 stay empty.
			int maxId = 0;
			int rentalTypeId;

			foreach (System.Data.DataRow drRec in this.RentalTypeDs.Tables[0].Rows)
			{
				// The cast needs a non-null int column, and a DBNull value would throw
				// InvalidCastException.
				rentalTypeId = (int)drRec[NC("RentalTypeId")];
				if (rentalTypeId > maxId) maxId = rentalTypeId;
			}
			this.RentalTypeDescs = new string[maxId + 1];
			this.RentalTypePrices = new decimal[maxId + 1];
			int index;
			foreach (System.Data.DataRow drRec in this.RentalTypeDs.Tables[0].Rows)
			{
				index  = (int)drRec[NC("RentalTypeId")];
				RentalTypeDescs[index] = (string)drRec[NC("RentalTypeDesc")];
				RentalTypePrices[index] = (decimal)drRec[NC("Price")];
			}
		}

		/// <summary>
		/// Public entry point for showing or refreshing the grid.
		/// </summary>
		public void Tonen(bool AndereRequest)
		{
			SetFormTeksten();

			// When switching to another request, the footer rows and both row references are
			// dropped so that MaakFooter builds them again for the new data.
			if (AndereRequest)
			{
				this.grdA.FooterRows.Clear();
				theInsertionRow = null;
				TotaalRegel = null;

			}

			decimal TotaalVerwijling = new decimal(0.0);
			
			// Completed, Cancelled and Sent count as closed here. Only open statuses get an
			// insertion row for scanning.
			if ((this.status != NC("Completed")) && (this.status != NC("Cancelled")) && (this.status != NC("Sent")))
			{
				// The insertion row and its handlers are created once and reused on later calls,
				// unless AndereRequest has cleared the reference.
				if (theInsertionRow == null)
				{
					theInsertionRow = new InsertionRow();
					this.theInsertionRow.RowInserted += new RowInsertedEventHandler(this.theInsertionRow_RowInserted);
					this.theInsertionRow.IsSelectedChanged += new EventHandler(theInsertionRow_IsSelectedChanged);
					this.theInsertionRow.MouseLeave += new EventHandler(theInsertionRow_MouseLeave);
					this.theInsertionRow.EditEnded += new EventHandler(theInsertionRow_EditEnded);
				}
				this.btnPrintVerhuurbon.Visible = false;
				VulGrdArticles();
			}
			else
			{
				TotaalVerwijling = VulGrdArticles();
				// The print button appears only when the total fine is above 0.01, so a total of
				// 0.01 hides it and 0.02 shows it.
				if (TotaalVerwijling > new decimal(0.01))
					this.btnPrintVerhuurbon.Visible = true;
				else
					this.btnPrintVerhuurbon.Visible = false;
			}

			grdA.Focus();

			// Order matters here. The default widths and order are applied first, then the saved
			// layout is restored over them, so a saved layout wins.
			if (!ManagedGridAdded)
			{
				this.stateSVC.AddManagedGrid(this.grdA);
				this.ResetKolommenGrdArticles();
				this.stateSVC.RestoreGridState(this.grdA);
				ManagedGridAdded = true;
			}
			// Clears the selection and puts the caret in the SKU cell of the insertion row, so the
			// next scan lands there.
			if (theInsertionRow != null)
			{
				grdA.SelectedRows.Clear();
				theInsertionRow.Cells[NC("SkuNumber")].EnterEdit();
			}
		}

		/// <summary>
		/// Makes the description column visible and puts the total label in it. It is called after
		/// TelTotaalRegel has filled the footer.
		/// </summary>
		private void WisselKolom()
		{
			grdA.Columns[NC("SkuDesc")].Visible = true;
			((CellRow)TotaalRegel).Cells[NC("SkuDesc")].Value = GetString("TOTAAL");
		}	

		/// <summary>
		/// Reloads the rows from the database and rebuilds all column and cell settings, then
		/// returns the total fine. The selection and row-inserted handlers are detached and
		/// AmtReturnedHandm is turned off for the duration, so the rebinding triggers no handler
		/// logic.
		/// </summary>
		private decimal VulGrdArticles()
		{
			AmtReturnedHandm = false;
			this.grdA.SelectedRowsChanged -= new EventHandler(this.grd_SelectedRowsChanged);
			if (this.theInsertionRow != null) this.theInsertionRow.RowInserted -= new RowInsertedEventHandler(this.theInsertionRow_RowInserted);

			ArticleDs = BusinessLayer.BlRentalReturn.GetRentalReturnRowsPerArticle(this.rentalReturnId, this.languageId);
			// Adds client-side columns that the query does not return: sequence number, info
			// marker, computed fine, error flag and a boolean copy of IsTrackable.
			// SetCellProperties fills them.
			ArticleDs.Tables[0].Columns.Add(NC("SeqNr"), typeof(int));
			ArticleDs.Tables[0].Columns.Add(NC("Info"), typeof(string));
			ArticleDs.Tables[0].Columns.Add(NC("Fine"), typeof(decimal));
			ArticleDs.Tables[0].Columns.Add(NC("Fout"), typeof(int));
			ArticleDs.Tables[0].Columns.Add(NC("bTrackable"), typeof(bool));

			// The view is built on the table named "RentalReturnRows", while the extra columns
			// were added to Tables[0]. The two must be the same table for those columns to appear
			// in the grid.
			DataView dv = new System.Data.DataView(ArticleDs.Tables["RentalReturnRows"]);
			grdA.DataSource = dv;

			columnManagerRow1.Height = 30;
			grdA.Columns[NC("SeqNr")].Title = GetString("VOLGNRa") + "\n" + GetString("VOLGNRb");
			grdA.Columns[NC("SeqNr")].ReadOnly = true;
			grdA.Columns[NC("SeqNr")].BackColor = Color.LightGray;
			grdA.Columns[NC("Info")].Title = "";
			grdA.Columns[NC("Info")].BackColor = Color.LightGray;
			grdA.Columns[NC("Info")].HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
			grdA.Columns[NC("Info")].ReadOnly = true;
			grdA.Columns[NC("Fine")].Title = GetString("BEDRAG");
			grdA.Columns[NC("Fine")].BackColor = Color.LightGray;
			// Three format sections, for positive, negative and zero values. Only the positive
			// section forces two decimals.
			grdA.Columns[NC("Fine")].FormatSpecifier = "####0.00;####.##;#####.##";
			grdA.Columns[NC("Fine")].ReadOnly = true;
			grdA.Columns[NC("SkuNumber")].Title = GetString("ARTIKELNUMMERa") + "\n" + GetString("ARTIKELNUMMERb");
			grdA.Columns[NC("SkuDesc")].Title = GetString("TITEL");
			grdA.Columns[NC("SkuDesc")].ReadOnly = true;
			grdA.Columns[NC("SkuDesc")].BackColor = Color.LightGray;
			grdA.Columns[NC("AmtReturned")].Title = GetString("AANTAL") + "\n" + GetString("RETOUR");
			// Uses only optional digit placeholders, so under .NET custom formatting a quantity of
			// 0 is shown as an empty cell.
			grdA.Columns[NC("AmtReturned")].FormatSpecifier = "#####";
			grdA.Columns[NC("AmtRented")].Title = GetString("AANTAL") + "\n" + GetString("GEHUURD");
			grdA.Columns[NC("AmtRented")].FormatSpecifier = "#####";

			grdA.Columns[NC("AmtRented")].ReadOnly = true;
			grdA.Columns[NC("AmtRented")].BackColor = Color.LightGray;
			grdA.Columns[NC("AmtRented")].FormatSpecifier = "#####";
			grdA.Columns[NC("bTrackable")].Title = GetString("EXEM") + "\n" + GetString("PLAAR");
			grdA.Columns[NC("bTrackable")].ReadOnly = true;
			grdA.Columns[NC("bTrackable")].BackColor = Color.LightGray;
			grdA.Columns[NC("UIRentalNr")].Title = GetString("VERHUUR") + "\n" + GetString("NR1");
			grdA.Columns[NC("UIRentalNr")].ReadOnly = true;
			grdA.Columns[NC("UIRentalNr")].BackColor = Color.LightGray;
			grdA.Columns[NC("ExpReturnDate")].Title = GetString("RETOUR1") + "\n" + GetString("DATUM1");
			grdA.Columns[NC("ExpReturnDate")].ReadOnly = true;
			grdA.Columns[NC("ExpReturnDate")].BackColor = Color.LightGray;
			grdA.Columns[NC("Remark")].Title = GetString("OPMERKING");
			grdA.Columns[NC("RentalTypeDesc")].Title = GetString("VERHUURTYPE");
			grdA.Columns[NC("RentalTypeDesc")].ReadOnly = true;
			grdA.Columns[NC("RentalTypeDesc")].BackColor = Color.LightGray;
			grdA.Columns[NC("RemarkOnRental")].Title = GetString("OPMERKINGVERHUUR");
			grdA.Columns[NC("RemarkOnRental")].ReadOnly = true;
			grdA.Columns[NC("RemarkOnRental")].BackColor = Color.LightGray;
			grdA.Columns[NC("DaysOverdue")].Title = GetString("DAGENTELAAT");
			grdA.Columns[NC("DaysOverdue")].ReadOnly = true;
			grdA.Columns[NC("DaysOverdue")].BackColor = Color.LightGray;

			// These key and flag columns stay in the data because code reads them, but they are
			// hidden from the user.
			grdA.Columns[NC("RentalReturnRowId")].Visible = false;
			grdA.Columns[NC("IsTrackable")].Visible = false;
			grdA.Columns[NC("RentalTypeId")].Visible = false;
			grdA.Columns[NC("Fout")].Visible = false;
			grdA.Columns[NC("SkuSerialId")].Visible = false;
			grdA.Columns[NC("UnknownSkuId")].Visible = false;

			// The footer is built only when no totals row exists yet, which is on the first fill
			// or after Tonen(true).
			if (TotaalRegel == null)
			{
				MaakFooter();
			}

			// SetCellProperties computes the fine for each row before TelTotaalRegel sums them, so
			// this order must stay.
			SetCellProperties();
			decimal TotaalDue = TelTotaalRegel();
			WisselKolom();

			SetKnoppen_en_Menukeuzes();
			grdA.SelectedRowsChanged += new System.EventHandler(this.grd_SelectedRowsChanged);
			TotaalRegel.BringIntoView();

			if (this.theInsertionRow != null) theInsertionRow.RowInserted += new RowInsertedEventHandler(this.theInsertionRow_RowInserted);

			// Turns user-edit detection back on only after every programmatic write to AmtReturned
			// has been made.
			AmtReturnedHandm = true;
			MarkOverdue();

			return TotaalDue;
		}

		/// <summary>
		/// Colours the expected return date orange when it is already past DateTime.Now, time of
		/// day included, and the status is New or Changed. Otherwise the cell is set to white. A
		/// null date would make the cast throw.
		/// </summary>
		private void MarkOverdue()
		{
			foreach (DataRow dr in grdA.DataRows)
			{
				if(((DateTime) dr.Cells[NC("ExpReturnDate")].Value < DateTime.Now) &&
					((this.status == NC("New")) || (this.status == NC("Changed"))) )
					dr.Cells[NC("ExpReturnDate")].BackColor = Color.Orange;
				else
					dr.Cells[NC("ExpReturnDate")].BackColor = Color.White;
			}
		}

	
		/// <summary>
		/// Applies the default column order by incrementing nr for each column in turn, sets fixed
		/// widths, and sorts on the rental number.
		/// </summary>
		private void ResetKolommenGrdArticles()
		{
			int nr=0;
			grdA.Columns[NC("SeqNr")].Width = 35;
			grdA.Columns[NC("SeqNr")].VisibleIndex = nr++;
			grdA.Columns[NC("Info")].VisibleIndex = nr++;
			grdA.Columns[NC("Info")].Width = 12;
			grdA.Columns[NC("SkuNumber")].VisibleIndex = nr++;
			grdA.Columns[NC("SkuNumber")].Width = 93;
			grdA.Columns[NC("SkuDesc")].VisibleIndex = nr++;
			grdA.Columns[NC("SkuDesc")].Width = 200;
			grdA.Columns[NC("AmtRented")].VisibleIndex = nr++;
			grdA.Columns[NC("AmtRented")].Width = 50;
			grdA.Columns[NC("AmtReturned")].VisibleIndex = nr++;
			grdA.Columns[NC("AmtReturned")].Width = 40;
			grdA.Columns[NC("UIRentalNr")].VisibleIndex = nr++;
			grdA.Columns[NC("UIRentalNr")].Width = 50;
			grdA.Columns[NC("ExpReturnDate")].VisibleIndex = nr++;
			grdA.Columns[NC("ExpReturnDate")].Width = 55;
			grdA.Columns[NC("Fine")].VisibleIndex = nr++;
			grdA.Columns[NC("Fine")].Width = 45;
			grdA.Columns[NC("RentalTypeDesc")].VisibleIndex = nr++;
			grdA.Columns[NC("RentalTypeDesc")].Width = 70;
			grdA.Columns[NC("DaysOverdue")].VisibleIndex = nr++;
			grdA.Columns[NC("DaysOverdue")].Width = 50;
			grdA.Columns[NC("RemarkOnRental")].VisibleIndex = nr++;
			grdA.Columns[NC("RemarkOnRental")].Width = 80;
			grdA.Columns[NC("bTrackable")].VisibleIndex = nr++;
			grdA.Columns[NC("bTrackable")].Width = 45;
			grdA.Columns[NC("Remark")].VisibleIndex = nr++;
			grdA.Columns[NC("Remark")].Width = 80;

			grdA.SortedColumns.Clear();
			grdA.SortedColumns.Add(NC("UIRentalNr"), true);
		}
	
		/// <summary>
		/// Footer order is the insertion row (only when it exists), a blank spacer row, then the
		/// totals row. The spacer and totals rows cannot be selected or become current.
		/// </summary>
		private void MaakFooter()
		{
			TextRow br = new TextRow();	// lege regel
			TotaalRegel = new ValueRow();		// totaalregel

			if (this.theInsertionRow != null)
			{
				this.grdA.FooterRows.Add(this.theInsertionRow);
				((CellRow)theInsertionRow).Cells[NC("RentalReturnRowId")].ReadOnly  = true;
				((CellRow)theInsertionRow).Cells[NC("AmtReturned")].ReadOnly = false;
				((CellRow)theInsertionRow).Cells[NC("AmtRented")].ReadOnly = false;

				theInsertionRow.EndingEdit += new System.ComponentModel.CancelEventHandler(this.theInsertionRow_EndingEdit);

			}
			br.BackColor = DefaultCellColor;
			TotaalRegel.BackColor = DefaultCellColor;
			br.CanBeCurrent = false;
			br.CanBeSelected = false;
			TotaalRegel.CanBeCurrent = false;
			TotaalRegel.CanBeSelected = false;
			this.grdA.FooterRows.Add(br);
			this.grdA.FooterRows.Add(TotaalRegel);

			((CellRow)TotaalRegel).Cells[NC("SkuDesc")].Value = GetString("TOTAAL");
			((CellRow)TotaalRegel).Cells[NC("AmtRented")].BackColor = Color.Gray;
			((CellRow)TotaalRegel).Cells[NC("AmtReturned")].BackColor = Color.Gray;
			((CellRow)TotaalRegel).Cells[NC("AmtRented")].ForeColor = Color.White;
			((CellRow)TotaalRegel).Cells[NC("AmtReturned")].ForeColor = Color.White;
			((CellRow)TotaalRegel).Cells[NC("bTrackable")].Visible = false;

		}

		/// <summary>
		/// Renumbers only rows whose RentalReturnRowId is not -1, so temporary rows from the
		/// insertion row are skipped. Ids 10, -1 and 12 become sequence numbers 1, unchanged and 2.
		/// </summary>
		private void VulVolgnrKolom()
		{
			int volgnr = 0;
			int GrdRegels = this.GrdCount();

			for ( int index = 0 ; index < GrdRegels ; index++ )
			{
				DataRow dr = grdA.DataRows[index];
				if ((int)dr.Cells[NC("RentalReturnRowId")].Value != -1)
				{
					dr.Cells[NC("SeqNr")].Value = ++volgnr;
					dr.Cells[NC("SeqNr")].CanBeCurrent = false;
				}
			}
		}

		/// <summary>
		/// Per-row setup. It numbers every row, computes the fine, sets the trackable checkbox, and
		/// attaches edit handlers or applies read-only colouring depending on the status.
		/// </summary>
		private void SetCellProperties()
		{
			int volgnr = 0;
			if (grdA.DataRows.Count > 0)
			{
				foreach (DataRow dr in grdA.DataRows)
				{
					dr.Cells[NC("SeqNr")].Value = ++volgnr;
					dr.Cells[NC("SeqNr")].CanBeCurrent = false;
					dr.Cells[NC("AmtRented")].NullValue = 0;
					dr.Cells[NC("AmtReturned")].NullValue = 0;
					// For example, AmtReturned 2, DaysOverdue 3 and FinePrice 0.50 give a fine of
					// 3.00. Both int casts need non-null values.
					if (dr.Cells[NC("DaysOverdue")] != null)
						dr.Cells[NC("Fine")].Value = (decimal)((int) dr.Cells[NC("AmtReturned")].Value * (int) dr.Cells[NC("DaysOverdue")].Value) * FinePrice;
					else
						dr.Cells[NC("Fine")].Value = 0;

					// Completed and Cancelled rows get a locked Remark cell. Other statuses get
					// the handlers that save remark edits.
					if ((this.status == NC("Completed")) || (this.status == NC("Cancelled")))
						dr.Cells[NC("Remark")].ReadOnly = true;
					else
					{
						dr.Cells[NC("Remark")].ValueChanged += new EventHandler(this.RemarkCell_ValueChanged);
						dr.Cells[NC("Remark")].EnteringEdit += new EnteringEditEventHandler(RemarkCell_EnteringEdit);
					}
					dr.Cells[NC("Fout")].Value = 0;
					// The flag "T" turns the visible checkbox on, and any other value turns it
					// off.
					if ((string) dr.Cells[NC("IsTrackable")].Value == NC("T"))
						dr.Cells[NC("bTrackable")].Value = true;
					else
						dr.Cells[NC("bTrackable")].Value = false;

					// Loaded rows never allow the SKU to be edited. New SKUs enter only through
					// the insertion row.
					dr.Cells[NC("SkuNumber")].ReadOnly = true;

					if ((this.status == NC("Completed")) || (this.status == NC("Cancelled")))
					{
						dr.Cells[NC("SkuDesc")].BackColor = System.Drawing.Color.LightGray;
						CellReadOnly(dr.Cells[NC("AmtRented")], true);
						CellReadOnly(dr.Cells[NC("AmtReturned")], true);
					}
					else
					{
						// A value other than -1 in UnknownSkuId marks the row as an unknown
						// article and colours it salmon.
						if((int)dr.Cells[NC("UnknownSkuId")].Value != -1)
							SetUnknownSkuRegel(dr);
						else
							dr.Cells[NC("SkuDesc")].BackColor = System.Drawing.Color.LightGray;

						SetAmtCellProperties(dr);

						// The quantity handlers are attached only in editable statuses.
						// ValueChanging records the old value that ValueChanged may need to
						// restore.
						dr.Cells[NC("AmtReturned")].ValueChanged += new EventHandler(AmtReturnCell_ValueChanged);
						dr.Cells[NC("AmtReturned")].ValueChanging += new Xceed.Grid.ValueChangingEventHandler(AmtCell_ValueChanging);
					}
				}
			}
		}

		private void UnknownSkuCel_MouseEnter(object sender, System.EventArgs e)
		{
			ttKenmerk.SetToolTip ( this.grdA, GetString("ONBEKENDARTIKELNUMMER") ) ;
		}

		/// <summary>
		/// Making a cell editable resets the background only if it is still the read-only gray.
		/// Other highlights, such as LightCyan or Salmon, are kept.
		/// </summary>
		private void CellReadOnly(Xceed.Grid.Cell cel, bool rdonly)
		{
			System.Drawing.Color gray = System.Drawing.Color.Gainsboro;
			cel.ReadOnly = rdonly;
			if (rdonly) 
				cel.BackColor = gray;
			else
			{
				if (cel.BackColor == gray) 
					cel.BackColor = DefaultCellColor;
			}
		}

		private void Exempl_cel_MouseEnter(object sender, System.EventArgs e)
		{
			ttKenmerk.SetToolTip ( this.grdA, GetString("FOUTIVMEXEMPLAARREGISTRATIE") ) ;
		}

		/// <summary>
		/// Shows the RemarkOnNotice value of the hovered row as the grid tooltip.
		/// </summary>
		private void InfoCel_MouseEnter(object sender, System.EventArgs e)
		{
			DataCell cel = ((DataCell)sender);
			CellRow dr = cel.ParentRow;
			string rem = (string)dr.Cells[NC("RemarkOnNotice")].Value;
			ttKenmerk.SetToolTip ( this.grdA, rem) ;
		}

		private void cel_MouseLeave(object sender, System.EventArgs e)
		{
			ttKenmerk.RemoveAll();
		}

	
		/// <summary>
		/// Recomputes the footer sums from the data rows, leaving out rows with id -1 and empty
		/// values, then updates the buttons and returns the total fine. Rows (2 rented, 1 returned,
		/// 1.50) and (3, 3, 0) give totals of 5, 4 and 1.50.
		/// </summary>
		private decimal TelTotaalRegel()
		{
			int TotAantalBesteld = 0;
			int TotAantalGeretourneerd = 0;
			decimal TotBedrag = new decimal(0.0);
			TotaalRegel.Cells[NC("AmtRented")].Value = 0;
			TotaalRegel.Cells[NC("AmtReturned")].Value = 0;
			TotaalRegel.Cells[NC("Fine")].Value = 0;
			int GrdRegels = this.GrdCount();
			for ( int index = 0 ; index < GrdRegels ; index++ )
			{
				DataRow dr = grdA.DataRows[index];
				if ((int)dr.Cells[NC("RentalReturnRowId")].Value != -1)
				{
					if (dr.Cells[NC("AmtRented")].Value.ToString().Length > 0)
						TotAantalBesteld += (int)dr.Cells[NC("AmtRented")].Value;
					if (dr.Cells[NC("AmtReturned")].Value.ToString().Length > 0)
						TotAantalGeretourneerd += (int)dr.Cells[NC("AmtReturned")].Value;
					if (dr.Cells[NC("Fine")].Value.ToString().Length > 0)
						TotBedrag += (decimal) dr.Cells[NC("Fine")].Value;
				}
			}
			TotaalRegel.Cells[NC("AmtRented")].Value = TotAantalBesteld;
			TotaalRegel.Cells[NC("AmtReturned")].Value = TotAantalGeretourneerd;
			TotaalRegel.Cells[NC("Fine")].Value = TotBedrag;
			SetKnoppen_en_Menukeuzes();
			return TotBedrag;
		}

		/// <summary>
		/// While the insertion row is being edited, the last data row is left out of the count, so
		/// loops do not reach the pending row.
		/// </summary>
		private int GrdCount ()
		{
			int grdRows;
			
			if (this.theInsertionRow != null)
			{
				if (this.theInsertionRow.IsBeingEdited)
					grdRows = this.grdA.DataRows.Count - 1;
				else
					grdRows = this.grdA.DataRows.Count;
			}
			else
				grdRows = this.grdA.DataRows.Count;

			return grdRows;
		}

		/// <summary>
		/// Returns the grid index of the first row from vanaf on whose SKU equals zoekSku, or -1.
		/// CurIndex is skipped, and when alleRegels is false the search stops there, so only
		/// earlier rows are searched. For rows A, B, A, searching A with CurIndex 2 returns 0.
		/// </summary>
		private int SkuReedsInGrid(string zoekSku, int CurIndex, int vanaf, bool alleRegels)
		{
			int RetIndex = -1;
			int count = GrdCount();
			for (int i = vanaf; i < count; i++)
			{
				if (i != CurIndex)
				{
					DataRow dr = grdA.DataRows[i];
					string SkuNr = "";
					if(dr.Cells[NC("SkuNumber")].Value != null)
						SkuNr = (string) dr.Cells[NC("SkuNumber")].Value;
					if(SkuNr == zoekSku)
					{
						RetIndex = dr.Index;
						break;
					}
				}
				else
				{
					if(!alleRegels) break;
				}
			}
			return RetIndex;
		}
		
		private void theInsertionRow_EndingEdit(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		/// <summary>
		/// Handles a row committed from the insertion row. A DBNull SKU removes the row, a blank
		/// SKU removes it and refocuses the SKU cell, and anything else goes on to matching.
		/// </summary>
		private void theInsertionRow_RowInserted(object sender, Xceed.Grid.RowInsertedEventArgs e)
		{
				DataRow dr = (DataRow) e.DataRow;
			if (dr.Cells[NC("SkuNumber")].Value == DBNull.Value) 
			{
				dr.Remove();
				return;
			}

			string SkuNumber = (string) dr.Cells[NC("SkuNumber")].Value;

			if (SkuNumber == null)
				return;

			SkuNumber = SkuNumber.Trim();

			if (SkuNumber.Length == 0)
			{
				dr.Remove();
				theInsertionRow.Cells[NC("SkuNumber")].EnterEdit();
				return;
			}

			SkuNumberIngegeven(ref dr);
		}

		/// <summary>
		/// Matches a scanned SKU against the existing return rows and moves the scanned quantity
		/// onto the first row that still has unreturned items, saving that row immediately. The
		/// typed row itself is always removed when an existing row takes the quantity or when the
		/// SKU cannot be accepted.
		/// </summary>
		private void SkuNumberIngegeven(ref DataRow dr)
		{
			int GridRegelnr;

			int Tot;
			bool InvoerFout = false;
			if (DrSameSku != null)
			{
				DrSameSku.Cells[NC("AmtReturned")].BackColor = DefaultCellColor;
				DrSameSku = null;
			}
			string PendingSkuNumber = (string) dr.Cells[NC("SkuNumber")].Value;

			BusinessLayer.BlSku zSku = new BusinessLayer.BlSku();
			// The raw input is normalized through BlSku before comparison, so matching uses the
			// normalized number rather than what was typed.
			string SkuNumber = zSku.GetDefaultSkuNumber(PendingSkuNumber);

			// DefWaarden instellen
			
			AmtReturnedHandm = false;
			// A scan without a quantity counts as 1. The flag is turned off so that this write
			// does not run AmtCellChanged.
			if(dr.Cells[NC("AmtReturned")].Value.ToString().Length == 0)
				dr.Cells[NC("AmtReturned")].Value = 1;
			AmtReturnedHandm = true;
			// Provisionally adds the scanned quantity to the footer total. TelTotaalRegel later
			// recomputes the total from the rows.
			Tot = (int) this.TotaalRegel.Cells[NC("AmtReturned")].Value + (int) dr.Cells[NC("AmtReturned")].Value;
			this.TotaalRegel.Cells[NC("AmtReturned")].Value = Tot;
			dr.Cells[NC("Remark")].Value = "";

			// Gridregel een rijnr meegeven, zodat de te vinden regel aangegeven kan
			// worden mocht het de juiste rentalreturn hebben, maar de verkeerde sku's
			GridRegelnr = this.grdA.DataRows.Count-1;
			// The new row is expected to be the last data row.
			if (GridRegelnr != dr.Index)
			{
				MessageBox.Show(NC("DEBUG: regelnr ongelijk aan count-1 !"), GetString("FOUT"));
			}
			int Ret = (int) dr.Cells[NC("AmtReturned")].Value;
			int GevondenIndex = -1;

			bool artikelGehuurdDoorDezeKlant = false;

			int grdCount = GrdCount();
			// Stops before grdCount-1, so the newly inserted row is not compared against itself.
			for ( int index = 0 ; index < grdCount-1 ; index++ )
			{
				DataRow drRec = this.grdA.DataRows[index];
				string SkuNr = "";
				if(drRec.Cells[NC("SkuNumber")].Value != null)
					SkuNr = (string) drRec.Cells[NC("SkuNumber")].Value;
				if(SkuNr == SkuNumber)
				{
					artikelGehuurdDoorDezeKlant = true;
					int gRented = (int) drRec.Cells[NC("AmtRented")].Value;
					int gReturned = (int) drRec.Cells[NC("AmtReturned")].Value;
					// Only a row with unreturned items takes the quantity. With 3 rented and 2
					// returned, a scan of 1 brings AmtReturned to 3 and highlights the cell
					// LightCyan.
					if (gReturned < gRented)
					{
						GevondenIndex = drRec.Index;
						this.AmtReturnedHandm = false;
						Tot = (int) drRec.Cells[NC("AmtReturned")].Value + (int) dr.Cells[NC("AmtReturned")].Value;
						drRec.Cells[NC("AmtReturned")].Value = Tot;
						drRec.Cells[NC("AmtReturned")].BackColor = System.Drawing.Color.LightCyan;
						drRec.BringIntoView();
						if (dr.Cells[NC("DaysOverdue")] != null)
							drRec.Cells[NC("Fine")].Value = (decimal)((int) drRec.Cells[NC("AmtReturned")].Value * (int) drRec.Cells[NC("DaysOverdue")].Value) * FinePrice;
						else
							drRec.Cells[NC("Fine")].Value = 0;

						//UPdate
						BusinessLayer.BlRentalReturn.UpdRentalReturnRow((int) drRec.Cells[NC("RentalReturnRowId")].Value, 
																		(int) drRec.Cells[NC("AmtReturned")].Value,
																		(decimal) drRec.Cells[NC("Fine")].Value,
																		(string) drRec.Cells[NC("Remark")].Value);
						this.Wijziging(9);

						// Set even on success, because the quantity now lives on the matched row
						// and the temporary row must be removed below.
						InvoerFout = true;
						AmtReturnedHandm = true;
						break;
					}
				}
			}

			// The SKU matched, but every matching row was already fully returned, so the user is
			// told and the entry is rejected.
			if (GevondenIndex == -1) //niet gevonden of alle mogelijke sku's al geteld
			{
				if(artikelGehuurdDoorDezeKlant)
				{
					MessageBox.Show(GetString("DITARTIKELISREEDSRETOUR"));
					InvoerFout = true;
				}
			}
			// No row has this SKU at all, so the user is told and the entry is rejected.
			if(!artikelGehuurdDoorDezeKlant)
			{
				MessageBox.Show(GetString("DITARTIKELISNIETGEHUURDDOORDEZEKLANT"));
				InvoerFout = true;
			}


			dr.Cells[NC("RentalReturnRowId")].Value = -1;
			dr.Cells[NC("Fout")].Value = 0;

			BusinessLayer.ArticleRow_rec arRec = new BusinessLayer.ArticleRow_rec();
			arRec.GrdRegelnr = GridRegelnr;
			arRec.SkuNumber = SkuNumber;
			arRec.AmtProcessed = Ret;			
			arRec.RowId = -1;
			arRec.Remark = (string)dr.Cells[NC("Remark")].Value;

			if (DrSameSku != null)
				arRec.SameSkuGrdRegelnr = DrSameSku.Index;
			else
				arRec.SameSkuGrdRegelnr = -1;

			// Recomputes the footer from the rows, which replaces the provisional total set
			// earlier.
			TelTotaalRegel();
			TotaalRegel.BringIntoView();

			// Rejected or already absorbed entries are removed. Otherwise the sequence numbers are
			// refreshed to include the kept row.
			if ( InvoerFout )
			{
				dr.Remove();
				dr = null;
			}
			else
				VulVolgnrKolom();

			SetKnoppen_en_Menukeuzes();
			// Returns the caret to the SKU cell so the next scan can follow straight away.
			theInsertionRow.Cells[NC("SkuNumber")].EnterEdit();
		}

		/// <summary>
		/// Locks or unlocks the Remark and AmtReturned cells of every counted row. Completion calls
		/// it with true.
		/// </summary>
		private void RowsReadOnly(bool rdonly)
		{
			int GrdRegels = this.GrdCount();
			for ( int index = 0 ; index < GrdRegels ; index++ )
			{
				DataRow drRec = this.grdA.DataRows[index];
				drRec.Cells[NC("Remark")].ReadOnly = rdonly;
				drRec.Cells[NC("AmtReturned")].ReadOnly = rdonly;
			}
		}

		private void RemarkCell_EnteringEdit(object sender, EnteringEditEventArgs e)
		{

		}

		/// <summary>
		/// Trims and saves a remark. The handler is detached while it writes the trimmed value, so
		/// it does not re-enter itself. The database write is skipped while the insertion row is
		/// being edited.
		/// </summary>
		private void RemarkCell_ValueChanged(object sender, System.EventArgs e)
		{
			if (!this.Valuechanged_Enabled) return;
			Cell cel = (Cell) sender;
			DataRow dr = (DataRow)cel.ParentRow;

			dr.Cells[NC("Remark")].ValueChanged -= new EventHandler(this.RemarkCell_ValueChanged);
			cel.Value = cel.Value.ToString().Trim();
			dr.Cells[NC("Remark")].ValueChanged += new EventHandler(this.RemarkCell_ValueChanged);
			if (theInsertionRow != null)
				if (theInsertionRow.IsBeingEdited) return;
			//UPdate
			BusinessLayer.BlRentalReturn.UpdRentalReturnRow((int) dr.Cells[NC("RentalReturnRowId")].Value, 
															(int) dr.Cells[NC("AmtReturned")].Value,
															(decimal) dr.Cells[NC("Fine")].Value,
															(string) dr.Cells[NC("Remark")].Value);
			this.Wijziging(7);
		}

		/// <summary>
		/// Direct array lookup. An id above the largest loaded RentalTypeId, or a negative id,
		/// throws IndexOutOfRangeException.
		/// </summary>
		private object GetRentalTypeDesc(int id)
		{
			return this.RentalTypeDescs[id];

		}

		private decimal GetRentalTypePrice(int id)
		{
			return this.RentalTypePrices[id];

		}



		/// <summary>
		/// Notifies the parent form through StatusWijziging with an empty string.
		/// </summary>
		private void Wijziging(int nr)
		{
			hoofd.StatusWijziging("");
		}

		/// <summary>
		/// Removing the handlers before adding them keeps repeated calls from stacking duplicate
		/// tooltip handlers. Removing a handler that is not attached has no effect.
		/// </summary>
		private void SetUnknownSkuRegel(DataRow dr)
		{
			dr.Cells[NC("SkuNumber")].BackColor = System.Drawing.Color.Salmon;
			dr.Cells[NC("SkuDesc")].BackColor = System.Drawing.Color.Salmon;
			dr.Cells[NC("SkuNumber")].MouseEnter -= new EventHandler(UnknownSkuCel_MouseEnter);
			dr.Cells[NC("SkuNumber")].MouseLeave -= new EventHandler(cel_MouseLeave);
			dr.Cells[NC("SkuNumber")].MouseEnter += new EventHandler(UnknownSkuCel_MouseEnter);
			dr.Cells[NC("SkuNumber")].MouseLeave += new EventHandler(cel_MouseLeave);
		}

		private void EnableKnoppen()
		{
			this.btnClose.Enabled = true;
		}

		private void DisableKnoppen()
		{
			this.btnClose.Enabled = false;
		}

		private void grd_SelectedRowsChanged(object sender, System.EventArgs e)
		{
			if ((this.status != NC("Completed")) && (this.status != NC("Cancelled")) && (this.status != NC("Corrected")))
			{
			}
		}

		/// <summary>
		/// Runs before the new value is stored, so cel.Value still holds the old quantity here.
		/// </summary>
		private void AmtCell_ValueChanging(object sender, Xceed.Grid.ValueChangingEventArgs e)
		{
			
			Cell cel = (Cell) sender;
			this.AmtSav = (int) cel.Value;
		}

		private void AmtReturnCell_ValueChanged(object sender, System.EventArgs e)
		{
			Cell cel = (Cell) sender;
			AmtCellChanged(cel);
		}


		/// <summary>
		/// Validates a quantity typed by the user, recomputes the fine, saves the row unless the
		/// insertion row is being edited, and refreshes the totals.
		/// </summary>
		private void AmtCellChanged(Cell cel)
		{
			int OudeAantal = this.AmtSav;
			if (!this.Valuechanged_Enabled) return;
			if (!this.AmtReturnedHandm) return;


			DataRow dr = (DataRow) cel.ParentRow;
            int Aantal = (int) cel.Value;
			AmtReturnedHandm = false;
			// A negative entry is reverted to the value captured in AmtCell_ValueChanging.
			if (Aantal < 0)
			{
				MessageBox.Show("<" + Aantal + "> " + GetString("AANTALMAGNIETNEGATIEFZIJN"));
				cel.Value = this.AmtSav;
				AmtReturnedHandm = true;
				return;
			}
			int AantalBesteld = (int) dr.Cells[NC("AmtRented")].Value;
			// An entry above the rented quantity is clamped to it, so 5 typed against 2 rented
			// becomes 2.
			if (Aantal > AantalBesteld)
			{
				MessageBox.Show(GetString("AANTALRETOURMAGNIETGROTERZIJNDANAANTALGEHUURD"));
				// Writing the cell raises ValueChanged again, and AmtReturnedHandm being false
				// makes that nested call return at once.
				cel.Value = AantalBesteld;
				Aantal = AantalBesteld;
			}
			dr.Cells[NC("Fine")].Value = (decimal)((int) dr.Cells[NC("AmtReturned")].Value * (int) dr.Cells[NC("DaysOverdue")].Value) * FinePrice;
			
			//UPdate
			if(this.theInsertionRow == null || !this.theInsertionRow.IsBeingEdited)
			{
				BusinessLayer.BlRentalReturn.UpdRentalReturnRow((int) dr.Cells[NC("RentalReturnRowId")].Value, 
																(int) dr.Cells[NC("AmtReturned")].Value,
																(decimal) dr.Cells[NC("Fine")].Value,
																(string) dr.Cells[NC("Remark")].Value);
				this.Wijziging(9);
				this.grdA.Focus();
			}
			SetAmtCellProperties(dr);
			AmtReturnedHandm = true;
			this.TelTotaalRegel();

		}

		/// <summary>
		/// Makes the returned-quantity cell editable, which resets its gray background.
		/// </summary>
		private void SetAmtCellProperties(DataRow dr)
		{
			this.CellReadOnly(dr.Cells[NC("AmtReturned")], false);
		}


		/// <summary>
		/// Detaches the selection handler, saves and unregisters the grid layout, then raises
		/// PerArticleKlaar.
		/// </summary>
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.grdA.SelectedRowsChanged -= new EventHandler(this.grd_SelectedRowsChanged);
			Sluiten();
			this.PerArticleKlaar();
		}

		/// <summary>
		/// Saves the grid layout before removing the grid from the state service, so the current
		/// layout is kept.
		/// </summary>
		public void Sluiten()
		{
			this.stateSVC.Save();
			this.stateSVC.RemoveManagedGrid(this.grdA);
		}

		private void theInsertionRow_IsSelectedChanged(object sender, System.EventArgs e)
		{
		}

		private void theInsertionRow_MouseLeave(object sender, System.EventArgs e)
		{
		}

		private void theInsertionRow_EditEnded(object sender, System.EventArgs e)
		{
		}


		/// <summary>
		/// In New or Changed status the clear, complete and cancel buttons are enabled only when
		/// the returned total is above 0. With a total of 0, Changed still allows cancelling. All
		/// other statuses disable all three.
		/// </summary>
		private void SetKnoppen_en_Menukeuzes()
		{
			if (this.status == NC("New") 
				|| this.status == NC("Changed"))
			{
				// TotaalRegel can be null before the footer exists, so it is checked before the
				// cell is read.
				if (TotaalRegel != null && (int) TotaalRegel.Cells[NC("AmtReturned")].Value > 0)
				{
					this.btnAantallenWissen.Enabled = true;
					this.btnRetourGereed.Enabled = true;
					this.btnRetourAnnuleren.Enabled = true;
					this.btnClose.Text = GetString("RETOURINDEWACHT");
				}
				else
				{
					this.btnClose.Text = GetString("TERUG");
					this.btnAantallenWissen.Enabled = false;
					this.btnRetourGereed.Enabled = false;
					this.btnRetourAnnuleren.Enabled = false;
					if (this.status == NC("Changed"))
						this.btnRetourAnnuleren.Enabled = true;
				}
			}
			else // completed, cancelled, corrected
			{
				this.btnAantallenWissen.Enabled = false;
				this.btnRetourGereed.Enabled = false;
				this.btnRetourAnnuleren.Enabled = false;
				this.btnClose.Text = GetString("TERUG");
			}
		}


		private void StartTimerMelding()
		{
			this.TimerTikken = 0;
			this.timerMelding.Start();
		}
		
		private void StopTimerMelding()
		{
			this.timerMelding.Stop();
		}

		/// <summary>
		/// At the 1000 ms interval the message is cleared on the 11th tick.
		/// </summary>
		private void timerMelding_Tick(object sender, System.EventArgs e)
		{
			this.TimerTikken ++;
			if (this.TimerTikken > 10)
			{
				this.lblMelding.Text = "";
				this.lblMelding.Tag = null;
				StopTimerMelding();
			}
		}


		/// <summary>
		/// Loads the localized button and label texts. The tooltip comes from hoofd, so the parent
		/// form must already be set.
		/// </summary>
		private void SetFormTeksten()
		{
			this.btnClose.Text = GetString("RETOURINDEWACHT");
			this.toolTip1.SetToolTip(this.btnClose, hoofd.TerugToolTip());
			this.groupBox2.Text = GetString("GEHUURDEARTIKELEN");
			this.btnAantallenWissen.Text = GetString("AANTALLENWISSEN");
			this.btnRetourGereed.Text = GetString("RETOURGEREED");
			this.btnRetourAnnuleren.Text = GetString("RETOURANNULEREN");
			this.btnRetourAnnuleren.Text = GetString("RETOURANNULEREN");
			this.btnPrintVerhuurbon.Text = GetString("RETOURBONAFDRUKKEN");
			this.label1.Text = GetString("AANTALAFDRUKKEN");
			this.chkDetails.Text = GetString("AFDRUKKENMETARTIKELINFO");
		}

		/// <summary>
		/// Deletes the stored returned amounts on the server, notifies the parent form and reloads
		/// the grid from the database.
		/// </summary>
		private void btnAantallenWissen_Click(object sender, System.EventArgs e)
		{
			BusinessLayer.BlRentalReturn.RentalReturnDeleteAmounts(rentalReturnId);
			Wijziging(9);
			VulGrdArticles();
		}

		/// <summary>
		/// Dispatches on the name of grdA. The designer name "grdA" restores the default column
		/// layout.
		/// </summary>
		public void ResetKolommen(GridControl grd)
		{
			string naam = this.grdA.Name;
			switch (naam)
			{
				case "grdA": 
					ResetKolommenGrdArticles();
					break;
				default:
					MessageBox.Show(NC("grd=")+this.grdA.Name+NC(" cols=")+grdA.Columns.Count+NC("\nParent=")+this.grdA.Parent.Name+NC("\nParent.parent=")+this.grdA.Parent.Parent.Name, NC("nog maken!"));
					break;
			}
		}

		/// <summary>
		/// Gereed returns the new status, or "" when completion did not happen, in which case
		/// nothing changes. On success the insertion row is removed (any open edit is cancelled
		/// first), the rows are locked and receipts are printed if there is a fine. The first print
		/// is the Original and the rest are Copies, so a count of 3 prints Original, Copy, Copy.
		/// </summary>
		private void btnRetourGereed_Click(object sender, System.EventArgs e)
		{
			string StatusNw = PresentationLayer.PlRental.Gereed(rentalReturnId, this.logName, false, rcManager, 2);
			if (StatusNw != "")
			{
				this.status = StatusNw;
				this.PerArticleStatusChanged(StatusNw);
				SetKnoppen_en_Menukeuzes();

				//	InsertionRow weg
				if (this.theInsertionRow != null)
				{
					//	zo nodig de row eerst uitschakelen
					if (theInsertionRow.IsBeingEdited)
						theInsertionRow.CancelEdit();
					theInsertionRow.Remove();

				}

				this.RowsReadOnly(true);
				this.Wijziging(1);

				this.btnPrintVerhuurbon.Visible = true;
				// Receipts print only when the total fine is at least 0.01, and the count comes
				// from nudAantalAfdrukken, whose designer default is 1.
				decimal TotalFine = this.TelTotaalRegel();
				if (TotalFine >= (decimal)0.01) 
				{
					for (int i= 0; i < this.nudAantalAfdrukken.Value; i++)
					{
						if (i == 0) 
							this.PrintRentalReturnReceipt(BusinessLayer.BlPrintedReceipt.ReceiptType.Original); 
						else
							this.PrintRentalReturnReceipt(BusinessLayer.BlPrintedReceipt.ReceiptType.Copy); 
					}
				}
				this.btnClose_Click(sender, e);
			}
		}

		/// <summary>
		/// When Vervallen succeeds, the status becomes Cancelled, the host is told and the parent
		/// form is closed.
		/// </summary>
		private void btnRetourAnnuleren_Click(object sender, System.EventArgs e)
		{
			if (PresentationLayer.PlRental.Vervallen(this.rentalReturnId, this.logName, rcManager, 2))
			{
				this.status = NC("Cancelled");
				this.PerArticleStatusChanged(this.status);
				this.hoofd.Sluiten(true);
			}

		}

		private void btnPrintBestelling_Click(object sender, System.EventArgs e)
		{ 
			this.OnPrintRentalReturn(this.chkDetails.Checked);
		}

		/// <summary>
		/// Prints nudAantalAfdrukken receipts, all marked as Copy.
		/// </summary>
		private void btnPrintVerhuurbon_Click(object sender, System.EventArgs e)
		{
			for (int i= 0; i < this.nudAantalAfdrukken.Value; i++)
			{
				PrintRentalReturnReceipt(BusinessLayer.BlPrintedReceipt.ReceiptType.Copy); 
			}
		}

		/// <summary>
		/// Runs the "LPRtRecpt" line report with four SQL parameters: the return id, the employee
		/// and language from SecurityCache (not this control's languageId), and Original or Copy.
		/// ParentForm must be non-null because its MdiParent is passed to the printer.
		/// </summary>
		private void PrintRentalReturnReceipt(BusinessLayer.BlPrintedReceipt.ReceiptType theType)
		{
			LORROLIO.Support.BusinessLayer.SecurityCache sc = LORROLIO.Support.BusinessLayer.SecurityCache.GetInstance();
			PresentationLayer.AutoReportLinePrinter linePrinter = new PresentationLayer.AutoReportLinePrinter();
			
			int RentalReturnId = this.rentalReturnId;
			int EmployeeId = sc.EmployeeId;
			int LanguageId = sc.LanguageId;

			linePrinter.MdiParent = this.ParentForm.MdiParent;
			linePrinter.ACARM =  ACARM;
			System.Data.SqlClient.SqlParameter parm;
			ArrayList parms = new ArrayList();

			parm = new System.Data.SqlClient.SqlParameter();
			parm.ParameterName = NC("@RentalReturnId");
			parm.SqlDbType = SqlDbType.Int;
			parm.Value = RentalReturnId;
			parms.Add(parm);

			parm = new System.Data.SqlClient.SqlParameter();
			parm.ParameterName = NC("@EmployeeId");
			parm.SqlDbType = SqlDbType.Int;
			parm.Value = EmployeeId;
			parms.Add(parm);

			parm = new System.Data.SqlClient.SqlParameter();
			parm.ParameterName = NC("@LanguageId");
			parm.SqlDbType = SqlDbType.Int;
			parm.Value = LanguageId;
			parms.Add(parm);
			
			parm = new System.Data.SqlClient.SqlParameter();
			parm.ParameterName = NC("@Type");
			parm.SqlDbType = SqlDbType.VarChar;
			if (theType == BusinessLayer.BlPrintedReceipt.ReceiptType.Original)
				parm.Value = NC("Original");
			else
				parm.Value = NC("Copy");
			parms.Add(parm);

			linePrinter.ReportCode = NC("LPRtRecpt");
			linePrinter.Parameters = parms;
			linePrinter.PrintReport();

		}

		/// <summary>
		/// Resets the grid to its default column layout when the grid exists.
		/// </summary>
		internal void SetInitialState()
		{
			//gridstate instellen
			if (grdA != null) ResetKolommen(grdA);

		}

	}
}
