/*
 * Shows one internal shipment order in a dialog: its stores and dates, its article grid, and
 * buttons to print, remove the remainder or accept. Load reads the order row by internal number
 * and language, fills the store fields through BlStore lookups, and docks a GrdShipmentOrderRows
 * grid in groupBox2. MetVraag then selects question mode (Vragen) or info mode (AlleenInfo). On
 * accept in question mode, the store values passed in through the write-only Cur properties are
 * compared with the stores shown. The details checkbox mirrors a per-employee database setting,
 * and removing the remainder closes the order and refreshes the caption.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using LORROLIO.Support.PresentationLayer;
using StoreManApp.BusinessLayer;
using StoreManApp.PresentationLayer.Forms;
using System.Data;

namespace StoreManApp
{ 
	/// <summary>
	/// Summary description for FormInternalShipmentOrderInfo.
	/// </summary>
	public class FormInternalShipmentOrderInfo : StoreManBaseForm
	{
		/// <summary>
		/// Passed to GetShipmentOrderInfo on Load and after closing; the parameterless constructor
		/// leaves it at -1.
		/// </summary>
		private int languageId;
		private string internalOrderNr;
        private int shipmentOrderId;
		/// <summary>
		/// Decides on Load between question mode and info mode, and on accept whether the store
		/// check runs.
		/// </summary>
		private bool metVraag;
        private bool showViaStoreOption;
        private string curVoorFiliaal;
        private string curVoorFiliaalNaam;
        private string curViaFiliaal;
		/// <summary>
		/// Null until Load runs, which is why SetInitialState checks it before resetting columns.
		/// </summary>
		private GrdShipmentOrderRows GRor;
		/// <summary>
		/// Form location captured on Load and put back by SetInitialState for modal dialogs
		/// centered on their parent.
		/// </summary>
		int StartPosX;
		int StartPosY;

        /// <summary>
        /// Copied from the order row; passed to the grid and used to decide whether the remainder
        /// may be removed.
        /// </summary>
        string statusGroupCode;

		private Button btnClose;
		private GroupBox groupBox1;
		private GroupBox groupBox2;
		private Label label1;
		private Label label2;
		private Label label5;
		private RdOnlyTextBox rotbTargetStore;
		private RdOnlyTextBox rotbTargetStoreName;
		private RdOnlyTextBox rotbReceivingStore;
		private RdOnlyTextBox rotbReceivingStoreName;
		private Button btnAccept;
		private CheckBox cbDetails;
		private Button btnPrint;
		private RdOnlyTextBox rotbPlannedShipmentDate;
		private Label label3;
		private RdOnlyTextBox rotbOrderDate;
		private Button btnRestVerwijderen;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		//Constructors
		public FormInternalShipmentOrderInfo()
		{
			// Required for Windows Form Designer support
			InitializeComponent();
			// With an empty order number, Load still queries the order using that empty value.
			internalOrderNr  = "";
			languageId  = -1;
			metVraag  = false;
            showViaStoreOption = true;
            if (!this.DesignMode)
			{
				HasState  = true;        
			}            
		}
		public FormInternalShipmentOrderInfo(string InternalNr, int LanguageId)
		{
			// Required for Windows Form Designer support
			InitializeComponent();
			internalOrderNr  = InternalNr;
			languageId  = LanguageId;
			metVraag  = false;
            showViaStoreOption = true;
            if (!this.DesignMode)
			{
				HasState  = true;        
			}            
		}

		/// <summary>
		/// Write-only and false by default, so callers that never set it get the info-only layout.
		/// </summary>
		public bool MetVraag
		{
			set
			{
				metVraag  = value;
			}
		}

        /// <summary>
        /// When false, Load disables the receiving store fields and their label rather than hiding
        /// them.
        /// </summary>
        public bool ShowViaStoreOption
        {
          set
          {
            showViaStoreOption  = value;
          }
        }

        /// <summary>
        /// Store number that StoresAanpassen compares with the target store number shown; an empty
        /// value skips that comparison.
        /// </summary>
        public string CurVoorFiliaal
        {
          set
          {
            curVoorFiliaal = value;
          }
        }

        public string CurVoorFiliaalNaam
        {
          set
          {
            curVoorFiliaalNaam = value;
          }
        }

        /// <summary>
        /// Compared with the receiving store number shown; an empty value skips the check.
        /// </summary>
        public string CurViaFiliaal
        {
          set
          {
            curViaFiliaal = value;
          }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnClose = new Button();
			this.groupBox1 = new GroupBox();
			this.rotbPlannedShipmentDate = new LORROLIO.Support.PresentationLayer.RdOnlyTextBox();
			this.label3 = new Label();
			this.rotbTargetStoreName = new LORROLIO.Support.PresentationLayer.RdOnlyTextBox();
			this.rotbReceivingStoreName = new LORROLIO.Support.PresentationLayer.RdOnlyTextBox();
			this.rotbOrderDate = new LORROLIO.Support.PresentationLayer.RdOnlyTextBox();
			this.rotbTargetStore = new LORROLIO.Support.PresentationLayer.RdOnlyTextBox();
			this.rotbReceivingStore = new LORROLIO.Support.PresentationLayer.RdOnlyTextBox();
			this.label5 = new Label();
			this.label2 = new Label();
			this.label1 = new Label();
			this.groupBox2 = new GroupBox();
			this.btnAccept = new Button();
			this.cbDetails = new CheckBox();
			this.btnPrint = new Button();
			this.btnRestVerwijderen = new Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Right));
			this.btnClose.DialogResult = DialogResult.Cancel;
			this.btnClose.FlatStyle = FlatStyle.System;
			this.btnClose.ImeMode = ImeMode.NoControl;
			this.btnClose.Location = new Point(355, 408);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new Size(103, 23);
			this.btnClose.TabIndex = 6;
			this.btnClose.Text = "Scherm sluiten";
			// 
			// groupBox1
			// 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.rotbPlannedShipmentDate);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.rotbTargetStoreName);
			this.groupBox1.Controls.Add(this.rotbReceivingStoreName);
			this.groupBox1.Controls.Add(this.rotbOrderDate);
			this.groupBox1.Controls.Add(this.rotbTargetStore);
			this.groupBox1.Controls.Add(this.rotbReceivingStore);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.FlatStyle = FlatStyle.System;
			this.groupBox1.Location = new Point(8, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new Size(617, 131);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			// 
			// rotbPlannedShipmentDate
			// 
			this.rotbPlannedShipmentDate.BackColor = SystemColors.Control;
			this.rotbPlannedShipmentDate.Cursor = Cursors.Arrow;
			this.rotbPlannedShipmentDate.Location = new Point(373, 63);
			this.rotbPlannedShipmentDate.Name = "rotbPlannedShipmentDate";
			this.rotbPlannedShipmentDate.ReadOnly = true;
			this.rotbPlannedShipmentDate.Size = new Size(100, 20);
			this.rotbPlannedShipmentDate.TabIndex = 9;
			this.rotbPlannedShipmentDate.TabStop = false;
			// 
			// label3
			// 
			this.label3.ImeMode = ImeMode.NoControl;
			this.label3.Location = new Point(235, 59);
			this.label3.Name = "label3";
			this.label3.Size = new Size(133, 23);
			this.label3.TabIndex = 7;
			this.label3.Text = "Geplande verzenddatum";
			this.label3.TextAlign = ContentAlignment.MiddleRight;
			// 
			// rotbTargetStoreName
			// 
			this.rotbTargetStoreName.BackColor = SystemColors.Control;
			this.rotbTargetStoreName.Cursor = Cursors.Arrow;
			this.rotbTargetStoreName.Location = new Point(233, 28);
			this.rotbTargetStoreName.Name = "rotbTargetStoreName";
			this.rotbTargetStoreName.ReadOnly = true;
			this.rotbTargetStoreName.Size = new Size(240, 20);
			this.rotbTargetStoreName.TabIndex = 6;
			this.rotbTargetStoreName.TabStop = false;
			// 
			// rotbReceivingStoreName
			// 
			this.rotbReceivingStoreName.BackColor = SystemColors.Control;
			this.rotbReceivingStoreName.Cursor = Cursors.Arrow;
			this.rotbReceivingStoreName.Location = new Point(233, 98);
			this.rotbReceivingStoreName.Name = "rotbReceivingStoreName";
			this.rotbReceivingStoreName.ReadOnly = true;
			this.rotbReceivingStoreName.Size = new Size(240, 20);
			this.rotbReceivingStoreName.TabIndex = 8;
			this.rotbReceivingStoreName.TabStop = false;
			// 
			// rotbOrderDate
			// 
			this.rotbOrderDate.BackColor = SystemColors.Control;
			this.rotbOrderDate.Cursor = Cursors.Arrow;
			this.rotbOrderDate.Location = new Point(121, 63);
			this.rotbOrderDate.Name = "rotbOrderDate";
			this.rotbOrderDate.ReadOnly = true;
			this.rotbOrderDate.Size = new Size(100, 20);
			this.rotbOrderDate.TabIndex = 4;
			this.rotbOrderDate.TabStop = false;
			// 
			// rotbTargetStore
			// 
			this.rotbTargetStore.BackColor = SystemColors.Control;
			this.rotbTargetStore.Cursor = Cursors.Arrow;
			this.rotbTargetStore.Location = new Point(121, 28);
			this.rotbTargetStore.Name = "rotbTargetStore";
			this.rotbTargetStore.ReadOnly = true;
			this.rotbTargetStore.Size = new Size(100, 20);
			this.rotbTargetStore.TabIndex = 3;
			this.rotbTargetStore.TabStop = false;
			// 
			// rotbReceivingStore
			// 
			this.rotbReceivingStore.BackColor = SystemColors.Control;
			this.rotbReceivingStore.Cursor = Cursors.Arrow;
			this.rotbReceivingStore.Location = new Point(121, 98);
			this.rotbReceivingStore.Name = "rotbReceivingStore";
			this.rotbReceivingStore.ReadOnly = true;
			this.rotbReceivingStore.Size = new Size(100, 20);
			this.rotbReceivingStore.TabIndex = 5;
			this.rotbReceivingStore.TabStop = false;
			// 
			// label5
			// 
			this.label5.ImeMode = ImeMode.NoControl;
			this.label5.Location = new Point(8, 59);
			this.label5.Name = "label5";
			this.label5.Size = new Size(114, 23);
			this.label5.TabIndex = 1;
			this.label5.Text = "Opdrachtdatum";
			this.label5.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.ImeMode = ImeMode.NoControl;
			this.label2.Location = new Point(8, 94);
			this.label2.Name = "label2";
			this.label2.Size = new Size(114, 23);
			this.label2.TabIndex = 2;
			this.label2.Text = "Versturen via filiaal";
			this.label2.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.ImeMode = ImeMode.NoControl;
			this.label1.Location = new Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new Size(114, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Voor filiaal";
			this.label1.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// groupBox2
			// 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.FlatStyle = FlatStyle.System;
			this.groupBox2.Location = new Point(8, 137);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new Size(617, 255);
			this.groupBox2.TabIndex = 2;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Artikellijst";
			// 
			// btnAccept
			// 
			this.btnAccept.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Right));
			this.btnAccept.FlatStyle = FlatStyle.System;
			this.btnAccept.ImeMode = ImeMode.NoControl;
			this.btnAccept.Location = new Point(424, 408);
			this.btnAccept.Name = "btnAccept";
			this.btnAccept.Size = new Size(201, 23);
			this.btnAccept.TabIndex = 0;
			this.btnAccept.Text = "Gegevens verzendopdracht overnemen";
			this.btnAccept.Click += new EventHandler(this.btnAccept_Click);
			// 
			// cbDetails
			// 
			this.cbDetails.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left));
			this.cbDetails.FlatStyle = FlatStyle.System;
			this.cbDetails.ImeMode = ImeMode.NoControl;
			this.cbDetails.Location = new Point(91, 407);
			this.cbDetails.Name = "cbDetails";
			this.cbDetails.Size = new Size(104, 24);
			this.cbDetails.TabIndex = 4;
			this.cbDetails.Text = "Met artikelinfo";
			this.cbDetails.CheckedChanged += new EventHandler(this.cbDetails_CheckedChanged);
			// 
			// btnPrint
			// 
			this.btnPrint.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left));
			this.btnPrint.FlatStyle = FlatStyle.System;
			this.btnPrint.ImeMode = ImeMode.NoControl;
			this.btnPrint.Location = new Point(10, 408);
			this.btnPrint.Name = "btnPrint";
			this.btnPrint.Size = new Size(75, 23);
			this.btnPrint.TabIndex = 3;
			this.btnPrint.Text = "Afdrukken";
			this.btnPrint.Click += new EventHandler(this.btnPrint_Click);
			// 
			// btnRestVerwijderen
			// 
			this.btnRestVerwijderen.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Right));
			this.btnRestVerwijderen.FlatStyle = FlatStyle.System;
			this.btnRestVerwijderen.ImeMode = ImeMode.NoControl;
			this.btnRestVerwijderen.Location = new Point(199, 408);
			this.btnRestVerwijderen.Name = "btnRestVerwijderen";
			this.btnRestVerwijderen.Size = new Size(152, 23);
			this.btnRestVerwijderen.TabIndex = 5;
			this.btnRestVerwijderen.Text = "Restant opdracht verwijderen";
			this.btnRestVerwijderen.Click += new EventHandler(this.btnRestVerwijderen_Click);
			// 
			// FormInternalShipmentOrderInfo
			// 
			this.AutoScaleBaseSize = new Size(5, 13);
			this.CancelButton = this.btnClose;
			this.ClientSize = new Size(633, 438);
			this.Controls.Add(this.btnRestVerwijderen);
			this.Controls.Add(this.cbDetails);
			this.Controls.Add(this.btnPrint);
			this.Controls.Add(this.btnAccept);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btnClose);
			this.MinimizeBox = false;
			this.Name = "FormInternalShipmentOrderInfo";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "";
			this.Load += new EventHandler(this.FormInternalShipmentOrderInfo_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		private void FormInternalShipmentOrderInfo_Load(object sender, EventArgs e)
		{
			StartPosX  = this.Location.X;
			StartPosY  = this.Location.Y;
			SetFormTeksten();
			BlStore Filiaal  = new BlStore();
			// Every later step depends on this row, so it is read before any field or the grid is
			// filled.
			DataRow drIoi  = BlShipmentOrder.GetShipmentOrderInfo(internalOrderNr,languageId);
            ToonCaptionText(drIoi);
            // Kept for printing, which identifies the order by this id rather than by its internal
            // number.
            shipmentOrderId = (int) drIoi["ShipmentOrderId"];
            statusGroupCode = (string) drIoi["StatusGroupCode"];
            // One BlStore object is reused for both lookups; if a lookup returns false, its two
            // text boxes stay empty.
            if (Filiaal.LoadById((int) drIoi["ReceivingStoreId"]))
			{
				rotbReceivingStore.Text  = Filiaal.StoreNumber;
				rotbReceivingStoreName.Text  = Filiaal.StoreName;
			}
			if (Filiaal.LoadById((int) drIoi["TargetStoreId"]))
			{
				rotbTargetStore.Text  = Filiaal.StoreNumber;
				rotbTargetStoreName.Text  = Filiaal.StoreName;
			}
            if (!showViaStoreOption)
            {
              rotbReceivingStore.Enabled = false;
              rotbReceivingStoreName.Enabled = false;
              this.label2.Enabled = false;
            }
			if (drIoi["OrderDate"] != System.DBNull.Value)
			{
				rotbOrderDate.Text  = ((DateTime) drIoi["OrderDate"]).ToShortDateString();
			}
			if (drIoi["PlannedShipmentDate"] != System.DBNull.Value)
			{
				rotbPlannedShipmentDate.Text  = ((DateTime) drIoi["PlannedShipmentDate"]).ToShortDateString();
			}
			GRor = new GrdShipmentOrderRows();
			GRor.InternalNr  = internalOrderNr;
			GRor.StatusGroupCode  = statusGroupCode;
			GRor.ACARM  = rcManager;
			GRor.StateSVC  = stateSVC;
			int AmtOrd  = (int) drIoi["AmtOrdered"];
			// The grid is filled from the internal number and status group set just above, then
			// added and docked to fill groupBox2.
			GRor.VulGrdArtikellijst();
			groupBox2.Controls.Add(GRor);
			GRor.Dock = DockStyle.Fill;
			// Hidden first; only Vragen makes it visible again.
			btnAccept.Visible = false;
			if (metVraag)
			{
				Vragen();
			}
			else
			{
				AlleenInfo();
			}
			// op basis van print details wel/niet
			LORROLIO.Support.BusinessLayer.SecurityCache SC  = LORROLIO.Support.BusinessLayer.SecurityCache.GetInstance();
			AppSettingsStoreMan Ss  = new AppSettingsStoreMan();
			string DetailsSetting  = Ss.GetValue(LORROLIO.Support.BusinessLayer.AppSettings.SettingType.DatabaseSetting, SC.EmployeeId, NC("Reports"), NC("ReportDetails"), NC("T")).ToString();
			// Checked only when the stored value equals T; changing Checked here fires
			// cbDetails_CheckedChanged, which writes the same value back.
			cbDetails.Checked = (DetailsSetting == NC("T"));
		}

		/// <summary>
		/// With the design positions, the X value works out as 424 - 103 - (355 - 351) = 317, the
		/// same 4-pixel gap that separates the remainder button from Close.
		/// </summary>
		private void Vragen()
		{
			btnAccept.Visible = true;
			btnClose.Text = GetString("ANNULEREN");
			// Annuleren links naast de overnameknop (in het ontwerp lag die over de rechterkant van Annuleren)
			btnClose.Location = new Point(btnAccept.Left - btnClose.Width - (btnClose.Left - btnRestVerwijderen.Right), btnClose.Top);
			btnRestVerwijderen.Visible = false;
		}

		/// <summary>
		/// Close is right-aligned under the hidden accept button: 424 + 201 - 103 = 522 with the
		/// design sizes.
		/// </summary>
		private void AlleenInfo()
		{
			LORROLIO.Support.BusinessLayer.SecurityCache SC  = LORROLIO.Support.BusinessLayer.SecurityCache.GetInstance();
			btnAccept.Visible = false;
			btnClose.Text = GetString("SCHERMSLUITEN");
			btnClose.Location = new Point(btnAccept.Right - btnClose.Width, btnClose.Top);
			btnRestVerwijderen.Visible = true;
			// The remainder button stays enabled only for an order in the OpenShipmentOrder status
			// group when the employee also has the remove-remaining right.
			if ((statusGroupCode != NC("OpenShipmentOrder")) || (! SC.HasAccess2((int)LORROLIO.Support.BusinessLayer.SecurityCache.SecurityFunctions.FILTRAN_SHIP_REMOVEREMAINING)))
			{
				btnRestVerwijderen.Enabled = false;
			}
		}


		private void SetFormTeksten()
		{
			btnClose.Text = this.GetString("SCHERMSLUITEN");
			label5.Text = this.GetString("OPDRACHTDATUM");
			label3.Text = this.GetString("GEPLANDEVERZENDDATUM");
			label2.Text = this.GetString("VERSTURENVIAFILIAAL");
			label1.Text = this.GetString("VOORFILIAAL");
			groupBox2.Text = this.GetString("ARTIKELLIJST");
			btnAccept.Text = this.GetString("GEGEVENSVERZENDOPDRACHTOVERNEMEN");
			btnRestVerwijderen.Text = this.GetString("RESTANTOPDRACHTVERWIJDEREN");
			cbDetails.Text = this.GetString("METARTIKELINFO");
			btnPrint.Text = this.GetString("AFDRUKKEN");
		}

		/// <summary>
		/// The result defaults to OK; in question mode it becomes Cancel when the user declines the
		/// store changes, and the form closes either way.
		/// </summary>
		private void btnAccept_Click(object sender, EventArgs e)
		{
			DialogResult  = DialogResult.OK;
			if (metVraag)
			{
				if (! StoresAanpassen())
				{
					DialogResult  = DialogResult.Cancel;
				}
			}
			Close();
		}

		#region Bijwerken store characteristics

		/// <summary>
		/// Adds one message part per store that differs from the value passed in. With no
		/// differences it returns true without asking; otherwise it returns true only when the user
		/// clicks OK.
		/// </summary>
		private bool StoresAanpassen()
		{
			string MsgTekst  = "";
			DialogResult DialRes  = DialogResult.OK;
            if ((curVoorFiliaal != "") && (curVoorFiliaal != rotbTargetStore.Text))
            {
              MsgTekst += GetString("INGEGEVENBESTEMMINGSFILIAAL") + curVoorFiliaalNaam.Trim();
				      MsgTekst += GetString("KOMTNIETOVEREENMETHETBESTEMMINGSFILIAALVANDEINTERNEORDER");
				      MsgTekst += rotbTargetStoreName.Text.Trim();
				      MsgTekst += NC(").\n");
				      MsgTekst += GetString("BESTEMMINGSFILIAALWORDTAANGEPAST") + "\n";
			}
            if ((curViaFiliaal != "") && (curViaFiliaal != rotbReceivingStore.Text))
			{
				MsgTekst  += GetString("INGEGEVENONTVANGENDFILIAAL") + curViaFiliaal;
				MsgTekst  += GetString("KOMTNIETOVEREENMETHETONTVANGENDFILIAALVANDEINTERNEORDER");
				MsgTekst  += rotbReceivingStore.Text;
				MsgTekst  += NC(").\n");
				MsgTekst  += GetString("ONTVANGENDFILIAALWORDTAANGEPAST");
			}
			if (MsgTekst.Length > 0)
			{
				DialRes  = MessageBox.Show(MsgTekst, "", MessageBoxButtons.OKCancel);
			}
			if (DialRes == DialogResult.OK)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		#endregion

		public override void SetInitialState()
		{
			base.SetInitialState();
			// de maten van het ontwerp, geschaald zoals de lettertypes de knoppen schaalden (Afdrukken is 75 x 23 in het ontwerp)
			float x = btnPrint.Width / 75f, y = btnPrint.Height / 23f;
			this.Size = new System.Drawing.Size((int)(641 * x), (int)(472 * y));
			// Puts a modal, parent-centered dialog back at the location captured on Load.
			if (Modal && (StartPosition == FormStartPosition.CenterParent))
			{
				Location = new Point(StartPosX, StartPosY);
			}
			if (GRor != null)
			{
				GRor.ResetKolommen();
			}
		}

		#region Print

		/// <summary>
		/// Prints the order by shipmentOrderId, with article details when the checkbox is checked.
		/// </summary>
		private void btnPrint_Click(object sender, EventArgs e)
		{
			PrintStockMan Pr  = new PrintStockMan();
			Pr.PrintType = PrintStockMan.PrintTypes.IntShipmentOrder;
            Pr.ParmId = shipmentOrderId;
			Pr.WithDetails = cbDetails.Checked;
			Pr.FMdiParent = MdiParent;
			Pr.ACARM = ACARM;
			Pr.Print();
		}

		#endregion

		#region Restant verwijderen

		/// <summary>
		/// If the order can be closed, an OK/Cancel prompt decides. If not, a reported shipment
		/// blocks the close: X gives an unknown-order error, and any other value names the shipment
		/// that is still open. If no shipment is reported and a back shipment is not allowed, a Yes
		/// answer first creates a correction shipment and then closes. In the remaining case
		/// nothing happens.
		/// </summary>
		private void btnRestVerwijderen_Click(object sender, EventArgs e)
		{
			string OngeldigeBackOrderShipment;
			string OngeldigeStapelShipment;
			bool BackShipmentIsToegestaan = true;
			bool DoeHetMaar = false;
			if (BlShipmentOrder.CanShipmentOrderBeClosed(internalOrderNr,out OngeldigeBackOrderShipment,out OngeldigeStapelShipment,out BackShipmentIsToegestaan))
			{
				if (MessageBox.Show(GetString("DEOPDRACHTWORDTGESLOTEN"), "", MessageBoxButtons.OKCancel, MessageBoxIcon.None) == DialogResult.OK)
				{
					DoeHetMaar = true;
				}
			}
			else
			{
				if (OngeldigeBackOrderShipment != "")
				{
					if (OngeldigeBackOrderShipment == NC("X"))
					{
						MessageBox.Show(GetString("ONBEKENDEVERZENDOPDRACHT1") + internalOrderNr + ")",GetString("FOUT"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else
					{
						string Msg;
						Msg  = this.GetString("VERZENDING1") + OngeldigeBackOrderShipment + this.GetString("ISNOGNIETAFGESLOTEN");
						MessageBox.Show(Msg, this.GetString("FOUT"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
				else
				{
					if (! BackShipmentIsToegestaan)
					{
						if (MessageBox.Show(GetString("RESTANTOPDRACHTVERWIJDEREN1"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
						{
							DoeHetMaar = true;
							MaakCorrectieShipment(internalOrderNr);
						}
					}
				}
			}
			if (DoeHetMaar)
			{
				// BackShipmentIsToegestaan is passed on, so the close follows the same
				// back-shipment decision that was made above.
				BlShipmentOrder.CloseShipmentOrder(internalOrderNr, true, BackShipmentIsToegestaan);
				btnRestVerwijderen.Enabled = false;
				// The order is read again so the caption shows the new status and shipment count.
				DataRow drIoi  = BlShipmentOrder.GetShipmentOrderInfo(internalOrderNr,languageId);
                ToonCaptionText(drIoi);
			}
		}


		/// <summary>
		/// Creates the correction shipment and records a corrected status for it, under the current
		/// employee id.
		/// </summary>
		private void MaakCorrectieShipment(string IntOrdernr)
		{
			LORROLIO.Support.BusinessLayer.SecurityCache SC  = LORROLIO.Support.BusinessLayer.SecurityCache.GetInstance();
			int EmployeeId  = SC.EmployeeId;
			int ShipmentId  = BlShipment.MakeCorrectionShipment(IntOrdernr);
			BlTransactionStatus.AddTransactionCorrectedStatus(ShipmentId, EmployeeId, NC("Shipment"), "");
		}

		#endregion

		private void ToonCaptionText(DataRow drIoi)
		{
			// Caption built from the localized labels, the internal number, the status description
			// and the number of counted shipments.
			this.Text = GetString("VERZENDOPDRACHT") + " " + internalOrderNr + GetString("STATUS:") + " " + drIoi["StatusDesc"] + GetString("AANTALVERZENDINGEN:") + drIoi["CountedShipments"];
		}

		/// <summary>
		/// Stores T or F for the current employee on every change, including the change made
		/// programmatically during Load.
		/// </summary>
		private void cbDetails_CheckedChanged(object sender, EventArgs e)
		{
			AppSettingsStoreMan Ss  = new AppSettingsStoreMan();
			string DetailsSetting;
			if (cbDetails.Checked)
			{
				DetailsSetting = NC("T");
			}
			else
			{
				DetailsSetting = NC("F");
			}
			LORROLIO.Support.BusinessLayer.SecurityCache SC  = LORROLIO.Support.BusinessLayer.SecurityCache.GetInstance();
			Ss.SetValue(LORROLIO.Support.BusinessLayer.AppSettings.SettingType.DatabaseSetting, SC.EmployeeId, NC("Reports"), NC("ReportDetails"), DetailsSetting);
		}
	}
}
