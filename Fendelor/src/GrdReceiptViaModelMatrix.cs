/*
 * A WinForms control that shows one model's receipt header (brand, merchandise group, model, and
 * ordered, received and corrected totals) and hosts an EnterByMatrixWithTab matrix where
 * quantities are entered. The host form first sets the write-only properties, the state service
 * and the resource manager, then calls Tonen, which pushes them into the labels and the matrix.
 * When the matrix reports new totals, the control shifts its running amounts by the difference and
 * notifies the external or internal parent form through Wijziging. Terug saves the state service,
 * closes the matrix and raises ModelMatrixKlaar with the item id.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using LORROLIO.Support.Tools;
using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.DataLayer;


namespace StoreManApp
{
	public class GrdReceiptViaModelMatrix : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Chooses which parent form, hoofdExt or hoofdInt, receives Wijziging calls, and which
		/// label4 text is shown in read-only mode. The matching parent must be set before any
		/// totals change.
		/// </summary>
		private bool	externeOntvangst;
		private FormReceiveExternDetail hoofdExt;
		private FormReceiveInternDetail hoofdInt;
		/// <summary>
		/// Both ids start at -1 in the constructor. While itemId is -1,
		/// rbTotaalModel_CheckedChanged does not rebuild the matrix tabs.
		/// </summary>
		private int		receiptId;
		private int		itemId;
		private int		languageId;
		private string	logName;
		private string	brandName;
		private string	mdseNumber;
		private string	modelName;
		private int		amtOrdered;
		private int		amtReceived;
		private int		amtCorrected;
		private bool	readOnly;
		/// <summary>
		/// Set to !rbAlle.Checked in rbAlle_CheckedChanged and passed to the matrix in Tonen. The
		/// Geen0Regels property reads the radio button instead of this field.
		/// </summary>
		private bool	geen0Regels;

		public LORROLIO.Support.Tools.LORROLIOWinStateSVC StateSVC
		{
			set { stateSVC = value; }
		}
		public LORROLIO.Support.Tools.LORROLIOResourceManager ACARM
		{
			get
			{
				return rcManager;
			}
			set { rcManager = value; }
		}
		public string GetString(string sName)
		{
			return rcManager.GetString(sName);
		}
		/// <summary>
		/// Returns its argument unchanged. It marks literal system codes that are not resource
		/// keys.
		/// </summary>
		public string NC(string sName)
		{
			return sName;
		}

		public delegate void ModelMatrixKlaarHandler(int SelItemId);
		/// <summary>
		/// Handlers are kept in modelMatrixKlaarHandlers, and add/remove are synchronized on the
		/// instance. btnClose_Click invokes the delegate directly, so a handler must be subscribed
		/// before Terug is pressed.
		/// </summary>
		public event ModelMatrixKlaarHandler ModelMatrixKlaar
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { modelMatrixKlaarHandlers += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { modelMatrixKlaarHandlers -= value; }
		}

		public bool TestVersie = true;

		public GrdReceiptViaModelMatrix()
		{
			InitializeComponent();
			
			receiptId		= -1;
			itemId			= -1;
		}

		#region Properties

		public int ReceiptId
		{
			set { receiptId = value; }
		}
		public int ItemId
		{
			set { itemId = value; }
		}
		public bool ExterneOntvangst
		{
			set { externeOntvangst = value; }
		}
		public FormReceiveExternDetail HoofdExt
		{
			set { hoofdExt = value; }
		}
		public FormReceiveInternDetail HoofdInt
		{
			set { hoofdInt = value; }
		}
		public int LanguageId
		{
			set { languageId = value; }
		}
		public string LogName
		{
			set { logName = value; }
		}
		public string BrandName
		{
			set { brandName = value; }
		}
		public string MdseNumber
		{
			set { mdseNumber = value; }
		}
		public string ModelName
		{
			set { modelName = value; }
		}
		public int AmtOrdered
		{
			set { amtOrdered = value; }
		}
		public int AmtReceived
		{
			set { amtReceived = value; }
		}
		public int AmtCorrected
		{
			set { amtCorrected = value; }
		}
		public bool ReadOnly
		{
			get
			{
				return readOnly;
			}
			set
			{
				// The value is forwarded to the matrix when it exists, so ReadOnly can be set
				// before or after Tonen.
				readOnly = value;
				if (enterByMatrixWithTab != null)
				{
					enterByMatrixWithTab.ReadOnly = ReadOnly;
				}
			}
		}
		public bool GeenTabbladen
		{
			get { return rbTotaalModel.Checked; }
			// Both buttons are set explicitly to keep them opposite. A changed value raises
			// rbTotaalModel_CheckedChanged, unless Tonen has detached that handler.
			set { rbTotaalModel.Checked = value; rbPerKleur.Checked = !value; }
		}
		public bool Geen0Regels
		{
			get { return rbMetAantallen.Checked; }
			// Setting rbAlle raises rbAlle_CheckedChanged, which updates the geen0Regels field to
			// match.
			set { rbMetAantallen.Checked = value; rbAlle.Checked = !value; }
		}

		#endregion Properties

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Drops the references to the parent forms so the disposed control no longer holds
				// them.
				hoofdExt = null;
				hoofdInt = null;

				// Deze regel moet*) vóór "components.Dispose()" staan, want "enterByMatrixWithTab" zit in "components".
				// *) Het Dispose-proces van "enterByMatrixWithTab" leidt tot "OnSizeChanged()" van deze class,
				//    waarbij de DataGrids in "enterByMatrixWithTab" opnieuw worden toegevoegd (na AddFixedControls()).
				//    Hierdoor worden de DataGrids niet opgeruimd, met een Cannot access a disposed object-exception tot gevolg.
				if (enterByMatrixWithTab != null)
				{
					enterByMatrixWithTab.Dispose();
				}

				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion Dispose
		
		#region Component Designer generated code
		
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button btnCompleetOntvangen;
		private System.Windows.Forms.Button btnAantallenWissen;
		private System.Windows.Forms.TextBox tbMdseDesc;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton rbTotaalModel;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.RadioButton rbMetAantallen;
		private System.Windows.Forms.RadioButton rbAlle;
		private System.Windows.Forms.RadioButton rbPerKleur;
		private LORROLIO.Support.Tools.LORROLIOWinStateSVC stateSVC;
		private System.Windows.Forms.ToolTip toolTip1;
		private LORROLIO.Support.Tools.LORROLIOResourceManager	rcManager;
		private ModelMatrixKlaarHandler modelMatrixKlaarHandlers;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private LORROLIO.Support.PresentationLayer.RdOnlyTextBox rotbBrand;
		private LORROLIO.Support.PresentationLayer.RdOnlyTextBox rotbMdseNumber;
		private LORROLIO.Support.PresentationLayer.RdOnlyTextBox rotbModel;
		private LORROLIO.Support.PresentationLayer.RdOnlyTextBox rotbAmtOrdered;
		private LORROLIO.Support.PresentationLayer.RdOnlyTextBox rotbAmtReceived;
		private LORROLIO.Support.PresentationLayer.RdOnlyTextBox rotbAmtCorrected;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Panel panel1;
		private StoreManApp.PresentationLayer.EnterByMatrixWithTab enterByMatrixWithTab;
		
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.btnClose = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.rotbBrand = new LORROLIO.Support.PresentationLayer.RdOnlyTextBox();
			this.rotbMdseNumber = new LORROLIO.Support.PresentationLayer.RdOnlyTextBox();
			this.rotbModel = new LORROLIO.Support.PresentationLayer.RdOnlyTextBox();
			this.rotbAmtOrdered = new LORROLIO.Support.PresentationLayer.RdOnlyTextBox();
			this.rotbAmtReceived = new LORROLIO.Support.PresentationLayer.RdOnlyTextBox();
			this.rotbAmtCorrected = new LORROLIO.Support.PresentationLayer.RdOnlyTextBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.enterByMatrixWithTab = new StoreManApp.PresentationLayer.EnterByMatrixWithTab();
			this.btnCompleetOntvangen = new System.Windows.Forms.Button();
			this.btnAantallenWissen = new System.Windows.Forms.Button();
			this.tbMdseDesc = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.rbPerKleur = new System.Windows.Forms.RadioButton();
			this.rbTotaalModel = new System.Windows.Forms.RadioButton();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.rbMetAantallen = new System.Windows.Forms.RadioButton();
			this.rbAlle = new System.Windows.Forms.RadioButton();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.panel1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
			this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnClose.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnClose.Location = new System.Drawing.Point(752, 256);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(120, 23);
			this.btnClose.TabIndex = 4;
			this.btnClose.Text = "Terug";
			this.toolTip1.SetToolTip(this.btnClose, "Terug naar modeloverzicht");
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// label1
			// 
			this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label1.Location = new System.Drawing.Point(0, -3);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(39, 28);
			this.label1.TabIndex = 5;
			this.label1.Text = "Merk";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label2
			// 
			this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label2.Location = new System.Drawing.Point(112, -3);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 28);
			this.label2.TabIndex = 7;
			this.label2.Text = "Artikelgroep";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label3
			// 
			this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label3.Location = new System.Drawing.Point(344, -3);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(46, 28);
			this.label3.TabIndex = 10;
			this.label3.Text = "Model";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label4
			// 
			this.label4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label4.Location = new System.Drawing.Point(472, -3);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(104, 28);
			this.label4.TabIndex = 12;
			this.label4.Text = "Totaal pakbon";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label5
			// 
			this.label5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label5.Location = new System.Drawing.Point(624, -3);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(96, 28);
			this.label5.TabIndex = 14;
			this.label5.Text = "Totaal ontvangen";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label6
			// 
			this.label6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label6.Location = new System.Drawing.Point(752, -3);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(88, 28);
			this.label6.TabIndex = 16;
			this.label6.Text = "Totaal correctie";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// rotbBrand
			// 
			this.rotbBrand.BackColor = System.Drawing.SystemColors.Control;
			this.rotbBrand.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.rotbBrand.Location = new System.Drawing.Point(40, 2);
			this.rotbBrand.Name = "rotbBrand";
			this.rotbBrand.ReadOnly = true;
			this.rotbBrand.Size = new System.Drawing.Size(72, 20);
			this.rotbBrand.TabIndex = 6;
			this.rotbBrand.TabStop = false;
			this.rotbBrand.Text = "";
			// 
			// rotbMdseNumber
			// 
			this.rotbMdseNumber.BackColor = System.Drawing.SystemColors.Control;
			this.rotbMdseNumber.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.rotbMdseNumber.Location = new System.Drawing.Point(184, 2);
			this.rotbMdseNumber.Name = "rotbMdseNumber";
			this.rotbMdseNumber.ReadOnly = true;
			this.rotbMdseNumber.Size = new System.Drawing.Size(48, 20);
			this.rotbMdseNumber.TabIndex = 8;
			this.rotbMdseNumber.TabStop = false;
			this.rotbMdseNumber.Text = "";
			// 
			// rotbModel
			// 
			this.rotbModel.BackColor = System.Drawing.SystemColors.Control;
			this.rotbModel.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.rotbModel.Location = new System.Drawing.Point(390, 2);
			this.rotbModel.Name = "rotbModel";
			this.rotbModel.ReadOnly = true;
			this.rotbModel.Size = new System.Drawing.Size(80, 20);
			this.rotbModel.TabIndex = 11;
			this.rotbModel.TabStop = false;
			this.rotbModel.Text = "";
			// 
			// rotbAmtOrdered
			// 
			this.rotbAmtOrdered.BackColor = System.Drawing.SystemColors.Control;
			this.rotbAmtOrdered.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.rotbAmtOrdered.Location = new System.Drawing.Point(576, 2);
			this.rotbAmtOrdered.Name = "rotbAmtOrdered";
			this.rotbAmtOrdered.ReadOnly = true;
			this.rotbAmtOrdered.Size = new System.Drawing.Size(40, 20);
			this.rotbAmtOrdered.TabIndex = 13;
			this.rotbAmtOrdered.TabStop = false;
			this.rotbAmtOrdered.Text = "";
			// 
			// rotbAmtReceived
			// 
			this.rotbAmtReceived.BackColor = System.Drawing.SystemColors.Control;
			this.rotbAmtReceived.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.rotbAmtReceived.Location = new System.Drawing.Point(720, 2);
			this.rotbAmtReceived.Name = "rotbAmtReceived";
			this.rotbAmtReceived.ReadOnly = true;
			this.rotbAmtReceived.Size = new System.Drawing.Size(40, 20);
			this.rotbAmtReceived.TabIndex = 15;
			this.rotbAmtReceived.TabStop = false;
			this.rotbAmtReceived.Text = "";
			// 
			// rotbAmtCorrected
			// 
			this.rotbAmtCorrected.BackColor = System.Drawing.SystemColors.Control;
			this.rotbAmtCorrected.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.rotbAmtCorrected.Location = new System.Drawing.Point(840, 2);
			this.rotbAmtCorrected.Name = "rotbAmtCorrected";
			this.rotbAmtCorrected.ReadOnly = true;
			this.rotbAmtCorrected.Size = new System.Drawing.Size(32, 20);
			this.rotbAmtCorrected.TabIndex = 17;
			this.rotbAmtCorrected.TabStop = false;
			this.rotbAmtCorrected.Text = "";
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.Controls.Add(this.enterByMatrixWithTab);
			this.panel1.Location = new System.Drawing.Point(0, 24);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(735, 212);
			this.panel1.TabIndex = 18;
			// 
			// enterByMatrixWithTab
			// 
			this.enterByMatrixWithTab.Dock = System.Windows.Forms.DockStyle.Fill;
			this.enterByMatrixWithTab.ItemId = -1;
			this.enterByMatrixWithTab.LanguageId = 1043;
			this.enterByMatrixWithTab.Location = new System.Drawing.Point(0, 0);
			this.enterByMatrixWithTab.Name = "enterByMatrixWithTab";
			this.enterByMatrixWithTab.ReadOnly = false;
			this.enterByMatrixWithTab.ReceiptId = -1;
			this.enterByMatrixWithTab.ResourceManager = null;
			this.enterByMatrixWithTab.ShipmentId = -1;
			this.enterByMatrixWithTab.Size = new System.Drawing.Size(735, 212);
			this.enterByMatrixWithTab.TabIndex = 0;
			this.enterByMatrixWithTab.OnTabBladIndexChanged += new StoreManApp.PresentationLayer.EnterByMatrixWithTab.TabBladIndexChanged(this.enterByMatrixWithTab_OnTabBladIndexChanged);
			this.enterByMatrixWithTab.OnTotalsChanged += new StoreManApp.PresentationLayer.EnterByMatrixWithTab.TotalsChanged(this.enterByMatrixWithTab_OnTotalsChanged);
			// 
			// btnCompleetOntvangen
			// 
			this.btnCompleetOntvangen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
			this.btnCompleetOntvangen.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCompleetOntvangen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnCompleetOntvangen.Location = new System.Drawing.Point(752, 144);
			this.btnCompleetOntvangen.Name = "btnCompleetOntvangen";
			this.btnCompleetOntvangen.Size = new System.Drawing.Size(120, 23);
			this.btnCompleetOntvangen.TabIndex = 2;
			this.btnCompleetOntvangen.Text = "Aantallen overnemen";
			this.btnCompleetOntvangen.Click += new System.EventHandler(this.btnCompleetOntvangen_Click);
			// 
			// btnAantallenWissen
			// 
			this.btnAantallenWissen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
			this.btnAantallenWissen.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAantallenWissen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnAantallenWissen.Location = new System.Drawing.Point(752, 176);
			this.btnAantallenWissen.Name = "btnAantallenWissen";
			this.btnAantallenWissen.Size = new System.Drawing.Size(120, 23);
			this.btnAantallenWissen.TabIndex = 3;
			this.btnAantallenWissen.Text = "Aantallen wissen";
			this.btnAantallenWissen.Click += new System.EventHandler(this.btnAantallenWissen_Click);
			// 
			// tbMdseDesc
			// 
			this.tbMdseDesc.Location = new System.Drawing.Point(232, 2);
			this.tbMdseDesc.Name = "tbMdseDesc";
			this.tbMdseDesc.ReadOnly = true;
			this.tbMdseDesc.Size = new System.Drawing.Size(112, 20);
			this.tbMdseDesc.TabIndex = 9;
			this.tbMdseDesc.TabStop = false;
			this.tbMdseDesc.Text = "";
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.groupBox1.Controls.Add(this.rbPerKleur);
			this.groupBox1.Controls.Add(this.rbTotaalModel);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Location = new System.Drawing.Point(1, 236);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(120, 49);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// rbPerKleur
			// 
			this.rbPerKleur.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.rbPerKleur.Checked = true;
			this.rbPerKleur.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.rbPerKleur.Location = new System.Drawing.Point(6, 26);
			this.rbPerKleur.Name = "rbPerKleur";
			this.rbPerKleur.Size = new System.Drawing.Size(110, 21);
			this.rbPerKleur.TabIndex = 1;
			this.rbPerKleur.TabStop = true;
			this.rbPerKleur.Text = "Per kleur";
			// 
			// rbTotaalModel
			// 
			this.rbTotaalModel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.rbTotaalModel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.rbTotaalModel.Location = new System.Drawing.Point(6, 8);
			this.rbTotaalModel.Name = "rbTotaalModel";
			this.rbTotaalModel.Size = new System.Drawing.Size(110, 21);
			this.rbTotaalModel.TabIndex = 0;
			this.rbTotaalModel.Text = "Totaal model";
			this.rbTotaalModel.CheckedChanged += new System.EventHandler(this.rbTotaalModel_CheckedChanged);
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.groupBox2.Controls.Add(this.rbMetAantallen);
			this.groupBox2.Controls.Add(this.rbAlle);
			this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox2.Location = new System.Drawing.Point(138, 236);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(139, 49);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			// 
			// rbMetAantallen
			// 
			this.rbMetAantallen.Enabled = false;
			this.rbMetAantallen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.rbMetAantallen.Location = new System.Drawing.Point(6, 26);
			this.rbMetAantallen.Name = "rbMetAantallen";
			this.rbMetAantallen.Size = new System.Drawing.Size(130, 21);
			this.rbMetAantallen.TabIndex = 1;
			this.rbMetAantallen.Text = "Alleen met aantallen";
			// 
			// rbAlle
			// 
			this.rbAlle.Checked = true;
			this.rbAlle.Enabled = false;
			this.rbAlle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.rbAlle.Location = new System.Drawing.Point(6, 8);
			this.rbAlle.Name = "rbAlle";
			this.rbAlle.Size = new System.Drawing.Size(98, 21);
			this.rbAlle.TabIndex = 0;
			this.rbAlle.TabStop = true;
			this.rbAlle.Text = "Alle";
			this.rbAlle.CheckedChanged += new System.EventHandler(this.rbAlle_CheckedChanged);
			// 
			// GrdReceiptViaModelMatrix
			// 
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.tbMdseDesc);
			this.Controls.Add(this.btnAantallenWissen);
			this.Controls.Add(this.btnCompleetOntvangen);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.rotbAmtCorrected);
			this.Controls.Add(this.rotbAmtReceived);
			this.Controls.Add(this.rotbAmtOrdered);
			this.Controls.Add(this.rotbModel);
			this.Controls.Add(this.rotbMdseNumber);
			this.Controls.Add(this.rotbBrand);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.groupBox2);
			this.Name = "GrdReceiptViaModelMatrix";
			this.Size = new System.Drawing.Size(880, 288);
			this.Load += new System.EventHandler(this.GrdReceiptViaModelMatrix_Load);
			this.panel1.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		
		/// <summary>
		/// Texts are set once here and again in Tonen, because label4 depends on readOnly and
		/// externeOntvangst, which the host may set after loading.
		/// </summary>
		private void GrdReceiptViaModelMatrix_Load(object sender, System.EventArgs e)
		{
			SetFormTeksten();
			
			BusinessLayer.BlBusOption blBusOption = new BusinessLayer.BlBusOption();
			blBusOption.BusOptionSystemCode = NC("RecvShipCorrAllowed");
			blBusOption.LoadBySystemCode();
			// Only a trimmed option value equal to "T" allows corrections. Any other value hides
			// the correction label and total.
			bool bRecvShipCorrAllowed = (blBusOption.BusOptionValue.Trim() == NC("T"));
			
			if (!bRecvShipCorrAllowed)
			{
				label6.Visible = false;
				rotbAmtCorrected.Visible = false;
			}
		}
		
		#region Public

		/// <summary>
		/// Requires the resource manager to be set, because SetFormTeksten uses it. Looks up the
		/// item's characteristic type at sequence 2. If there is none, the model has only one
		/// dimension: total-model mode is forced and both mode buttons are disabled.
		/// </summary>
		public void Tonen()
		{
			int charTypeIdLast = -1;
			BusinessLayer.BlItemCharType blItemCharType = new BusinessLayer.BlItemCharType();
			blItemCharType.Sequence	= 2;
			blItemCharType.ItemId	= itemId;
			if (blItemCharType.GetCharTypeOfSequence())
			{
				charTypeIdLast = blItemCharType.CharTypeId;
			}
			
			if (charTypeIdLast == -1)
			{
				// Detaching the handler keeps the forced switch from running
				// rbTotaalModel_CheckedChanged. As a result, CreateTabs is not called and the
				// filter buttons keep their current enabled state.
				rbTotaalModel.CheckedChanged -= new EventHandler(rbTotaalModel_CheckedChanged);
				GeenTabbladen = true;
				rbPerKleur.Enabled		= false;
				rbTotaalModel.Enabled	= false;
				rbTotaalModel.CheckedChanged		+= new EventHandler(rbTotaalModel_CheckedChanged);
			}
			else
			{
				rbPerKleur.Enabled		= true;
				rbTotaalModel.Enabled	= true;
			}
			
			enterByMatrixWithTab.ReadOnly		= ReadOnly;
			enterByMatrixWithTab.GeenTabbladen	= GeenTabbladen;
			enterByMatrixWithTab.Geen0Regels	= geen0Regels;

			SecurityCache scUser	= SecurityCache.GetInstance();

			rotbBrand.Text = brandName;
			rotbMdseNumber.Text = mdseNumber;
			BusinessLayer.BlMdseStructure blMdseStructure = new BusinessLayer.BlMdseStructure();
			// The description comes from the merchandise structure, in the logged-in user's
			// language taken from SecurityCache.
			tbMdseDesc.Text = blMdseStructure.GetMdseDesc(mdseNumber, scUser.LanguageId);
			rotbModel.Text = modelName;
			rotbAmtOrdered.Text = amtOrdered.ToString();
			rotbAmtReceived.Text = amtReceived.ToString();
			rotbAmtCorrected.Text = amtCorrected.ToString();

			enterByMatrixWithTab.LanguageId		= scUser.LanguageId;
			enterByMatrixWithTab.ResourceManager= rcManager;
			enterByMatrixWithTab.StateSVC		= stateSVC;
			enterByMatrixWithTab.ReceiptId		= receiptId;
			enterByMatrixWithTab.ItemId			= itemId;
			enterByMatrixWithTab.ReadOnly		= ReadOnly;

			// Repeated so that the labels reflect the readOnly and externeOntvangst values set by
			// the host.
			SetFormTeksten();
		}

		/// <summary>
		/// Rewrites all three header totals from the fields. The fields are only adjusted in
		/// enterByMatrixWithTab_OnTotalsChanged.
		/// </summary>
		private void TotalsTonen()
		{
			rotbAmtOrdered.Text = amtOrdered.ToString();
			rotbAmtReceived.Text = amtReceived.ToString();
			rotbAmtCorrected.Text = amtCorrected.ToString();
		}

		#endregion Public

		#region Eventhandlers

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			// Saves state and closes the matrix before the subscribers are told the item is
			// finished.
			Sluiten();
			modelMatrixKlaarHandlers(itemId);
		}
		
		public void Sluiten()
		{
			//die code staat hier om ervoor te zorgen dat de grids de focus pakken
			//toen ik dat in EnterByMatrixWithTab.Dispose() deed, ging referentie ContextId naar het contextmenu 
			//verloren, waardoor de designer niet meer wou laden.
			stateSVC.Save();
			enterByMatrixWithTab.Sluiten();
		}

		#endregion Eventhandlers

		/// <summary>
		/// Applies only the difference to the running totals. Example: amtReceived is 10, and the
		/// matrix reports TotalsReceived 7 with OldTotalsReceived 4, so amtReceived becomes 13.
		/// </summary>
		private void enterByMatrixWithTab_OnTotalsChanged(object sender, PresentationLayer.EnterByMatrixEventArgs e)
		{
			amtReceived += (e.TotalsReceived - e.OldTotalsReceived);
			amtCorrected += (e.TotalsCorrected - e.OldTotalsCorrected);
			TotalsTonen();
			Wijziging(9, false);
			SetbtnCompleetOntvangen();
		}
		
		/// <summary>
		/// Routes the change notification to whichever parent form matches externeOntvangst.
		/// </summary>
		private void Wijziging(int nr, bool bChgReceipt)
		{
			if (externeOntvangst)
			{
				hoofdExt.Wijziging(nr, bChgReceipt);
			}
			else
			{
				hoofdInt.Wijziging(nr, bChgReceipt);
			}
		}
		
		private void SetFormTeksten()
		{
			btnClose.Text = GetString("TERUG");
			toolTip1.SetToolTip(this.btnClose, GetString("TERUGNAARMODELOVERZICHT"));
			label1.Text = GetString("MERKshort");
			label2.Text = GetString("ARTIKELGROEPshort");
			label3.Text = GetString("MODEL");
			// Label4 shows NOGTEONTVANGEN when editable, TOTAALORDER when read-only and external,
			// and TOTAALPAKBON when read-only and internal.
			if (readOnly)
			{
				if (externeOntvangst)
				{
					label4.Text = GetString("TOTAALORDER");
				}
				else
				{
					label4.Text = GetString("TOTAALPAKBON");
				}
			}
			else
			{
				label4.Text = GetString("NOGTEONTVANGEN");
			}
			// The per-colour caption combines the PER text with the matrix's TabTypeDesc.
			rbPerKleur.Text = GetString("PER") + " " + enterByMatrixWithTab.TabTypeDesc;
			label5.Text = GetString("TOTAALONTVANGEN");
			label6.Text = GetString("TOTAALCORRECTIE");
			btnCompleetOntvangen.Text = GetString("AANTALLENOVERNEMEN");
			btnAantallenWissen.Text = GetString("AANTALLENWISSEN");
			rbTotaalModel.Text = GetString("TOTAALMODEL");
			rbMetAantallen.Text = GetString("ALLEENMETAANTALLEN");
			rbAlle.Text = GetString("ALLE");
		}

		private void btnCompleetOntvangen_Click(object sender, System.EventArgs e)
		{
			enterByMatrixWithTab.TabCompleetOntvangen();
			// The received total is redrawn from amtReceived, which only changes through
			// OnTotalsChanged. The button stays disabled until SetbtnCompleetOntvangen enables it
			// again.
			rotbAmtReceived.Text = amtReceived.ToString();
			Wijziging(9, false);
			btnCompleetOntvangen.Enabled = false;
		}

		private void SetbtnCompleetOntvangen()
		{
			// Enabled only when the control is editable and the matrix allows the quantities to be
			// taken over.
			btnCompleetOntvangen.Enabled = !ReadOnly && enterByMatrixWithTab.MagCompleetOntvangen;
		}

		/// <summary>
		/// Re-evaluates both quantity buttons whenever the matrix switches tabs.
		/// </summary>
		private void enterByMatrixWithTab_OnTabBladIndexChanged()
		{
			SetbtnCompleetOntvangen();
			btnAantallenWissen.Enabled = !ReadOnly;
		}

		/// <summary>
		/// The received total is redrawn from amtReceived, which only changes through
		/// OnTotalsChanged.
		/// </summary>
		private void btnAantallenWissen_Click(object sender, System.EventArgs e)
		{
			enterByMatrixWithTab.TabAantallenWissen();
			rotbAmtReceived.Text = amtReceived.ToString();
			Wijziging(9, false);
		}

		/// <summary>
		/// Switches between one total grid and per-colour tabs. Tabs are rebuilt only once an item
		/// is set. In per-colour mode, "Alle" is forced and the filter is disabled, so hiding zero
		/// lines is only possible in total mode.
		/// </summary>
		private void rbTotaalModel_CheckedChanged(object sender, System.EventArgs e)
		{
			GeenTabbladen = rbTotaalModel.Checked;
			enterByMatrixWithTab.GeenTabbladen = rbTotaalModel.Checked;
			if (itemId != -1)
			{
				enterByMatrixWithTab.CreateTabs();
			}
			
			if (!rbTotaalModel.Checked)
			{
				// Checking rbAlle raises rbAlle_CheckedChanged, which resets geen0Regels to false.
				rbAlle.Checked = true;
				rbAlle.Enabled = false;
				rbMetAantallen.Enabled = false;
			}
			else
			{
				rbAlle.Enabled = true;
				rbMetAantallen.Enabled = true;
			}
		}

		private void rbAlle_CheckedChanged(object sender, System.EventArgs e)
		{
			geen0Regels = !rbAlle.Checked;
			enterByMatrixWithTab.Geen0Regels = !rbAlle.Checked;
		}

		/// <summary>
		/// Passes the grid on to the matrix, and does nothing once the matrix is gone.
		/// </summary>
		public void ResetKolommen(Xceed.Grid.GridControl grd)
		{
			if(enterByMatrixWithTab!=null)
			{
				enterByMatrixWithTab.ResetKolommen(grd);
			}
		}
	}
}
