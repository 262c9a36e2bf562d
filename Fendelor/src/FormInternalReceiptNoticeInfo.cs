/*
 * Shows one receipt notice: its header (sender, dates, external number, target store) and a grid
 * of its article rows. Load fetches the notice by internal number and sets IntExt to 'E' when the
 * row has no SourceStoreId and to 'I' otherwise. The captions, texts, print type, security check
 * and correction receipt all branch on IntExt. MetVraag and ShowToStoreOption are read in Load, so
 * a caller must set them before the form is shown. With MetVraag set, the form asks for acceptance
 * and compares the caller's CurOntvVan and CurVoorFiliaal values with the loaded ones; without it,
 * the form is information only and offers removal of the remaining quantity.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LORROLIO.Support.BusinessLayer;
using System.Data;
using LORROLIO.Support.PresentationLayer;
using StoreManApp.BusinessLayer;
using StoreManApp.PresentationLayer.Forms;

namespace StoreManApp
{
	/// <summary>
	/// Summary description for FormInternalReceiptNoticeInfo.
	/// </summary>
	public class FormInternalReceiptNoticeInfo : StoreManApp.PresentationLayer.Forms.StoreManBaseForm
	{
    private System.Windows.Forms.Button btnClose;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.GroupBox groupBox2;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label label5;
    private LORROLIO.Support.PresentationLayer.RdOnlyTextBox rotbTargetStore;
    private LORROLIO.Support.PresentationLayer.RdOnlyTextBox rotbExternalOrder;
    private LORROLIO.Support.PresentationLayer.RdOnlyTextBox rotbLeverDatum;
    private LORROLIO.Support.PresentationLayer.RdOnlyTextBox rotbTargetStoreName;
    private LORROLIO.Support.PresentationLayer.RdOnlyTextBox rotbOntvangenVanName;
    private LORROLIO.Support.PresentationLayer.RdOnlyTextBox rotbOntvangenVan;
    private System.Windows.Forms.Button btnAccept;
    private LORROLIO.Support.PresentationLayer.RdOnlyTextBox rotbOrderDatum;
		/// <summary>
		/// Holds 'E' when the notice has no source store and 'I' when it has one. It is set in Load
		/// and stays at the default char until then, so every method that branches on it depends on
		/// Load having run.
		/// </summary>
		private char IntExt;

		private int languageId;
		private string internalOrderNr;
		private int receiptNoticeId;
		private bool metVraag;
		private bool showToStoreOption;
		/// <summary>
		/// CurOntvVan, CurOntvVanNaam and CurVoorFiliaal come only from the caller's setters and
		/// are read only in StoresAanpassen, where they are compared with the loaded sender and
		/// target store.
		/// </summary>
		private string curOntvVan; // curent ontvangen van
		private string curOntvVanNaam; // curent ontvangen van
		private string curVoorFiliaal; // curent voor filiaal

		private GrdReceiptNoticeRows GRor; //grid
		/// <summary>
		/// StartPosX and StartPosY hold the form location captured in Load; SetInitialState puts
		/// the form back there when it is shown modally with CenterParent.
		/// </summary>
		private int StartPosX;
		private int StartPosY;
    private string statusGroupCode;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Button btnPrint;
    private System.Windows.Forms.CheckBox cbDetails;
    private System.Windows.Forms.Button btnRestVerwijderen;
    private System.ComponentModel.IContainer components;

		public FormInternalReceiptNoticeInfo()
		{
			InitializeComponent();
			internalOrderNr = "";
			languageId = -1;
			ShowToStoreOption = true;
			metVraag = false;
			if(!DesignMode)
			{
				HasState = true;
			}
		}

		public FormInternalReceiptNoticeInfo(string InternalNr, int LanguageId)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			internalOrderNr = InternalNr;
			languageId = LanguageId;
			ShowToStoreOption = true;
			metVraag = false;
			if(!DesignMode)
			{
				HasState = true;
			}
		}
		/// <summary>
		/// Write-only. True puts the form in accept mode (see Vragen); false gives the info-only
		/// mode (see AlleenInfo).
		/// </summary>
		public bool MetVraag{
			set{
				metVraag = value;
			}
		}
		/// <summary>
		/// When false, Load disables the target store fields and their label. The constructors set
		/// it to true.
		/// </summary>
		public bool ShowToStoreOption{
			set{
				showToStoreOption = value;
			}
		}
		public string CurOntvVan{
			set{
				curOntvVan = value;
			}
		}
		public string CurOntvVanNaam{
			set{
				curOntvVanNaam = value;
			}
		}
		public string CurVoorFiliaal{
			set{
				curVoorFiliaal = value;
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
		/// Required method for Windows Form Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      this.btnClose = new System.Windows.Forms.Button();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.rotbOrderDatum = new LORROLIO.Support.PresentationLayer.RdOnlyTextBox();
      this.label4 = new System.Windows.Forms.Label();
      this.rotbTargetStoreName = new LORROLIO.Support.PresentationLayer.RdOnlyTextBox();
      this.rotbOntvangenVanName = new LORROLIO.Support.PresentationLayer.RdOnlyTextBox();
      this.rotbLeverDatum = new LORROLIO.Support.PresentationLayer.RdOnlyTextBox();
      this.rotbExternalOrder = new LORROLIO.Support.PresentationLayer.RdOnlyTextBox();
      this.rotbTargetStore = new LORROLIO.Support.PresentationLayer.RdOnlyTextBox();
      this.rotbOntvangenVan = new LORROLIO.Support.PresentationLayer.RdOnlyTextBox();
      this.label5 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.btnAccept = new System.Windows.Forms.Button();
      this.btnPrint = new System.Windows.Forms.Button();
      this.cbDetails = new System.Windows.Forms.CheckBox();
      this.btnRestVerwijderen = new System.Windows.Forms.Button();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // btnClose
      // 
      this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.btnClose.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.btnClose.Location = new System.Drawing.Point(373, 408);
      this.btnClose.Name = "btnClose";
      this.btnClose.Size = new System.Drawing.Size(112, 23);
      this.btnClose.TabIndex = 6;
      this.btnClose.Text = "Scherm sluiten";
      // 
      // groupBox1
      // 
      this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBox1.Controls.Add(this.rotbOrderDatum);
      this.groupBox1.Controls.Add(this.label4);
      this.groupBox1.Controls.Add(this.rotbTargetStoreName);
      this.groupBox1.Controls.Add(this.rotbOntvangenVanName);
      this.groupBox1.Controls.Add(this.rotbLeverDatum);
      this.groupBox1.Controls.Add(this.rotbExternalOrder);
      this.groupBox1.Controls.Add(this.rotbTargetStore);
      this.groupBox1.Controls.Add(this.rotbOntvangenVan);
      this.groupBox1.Controls.Add(this.label5);
      this.groupBox1.Controls.Add(this.label3);
      this.groupBox1.Controls.Add(this.label2);
      this.groupBox1.Controls.Add(this.label1);
      this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.groupBox1.Location = new System.Drawing.Point(8, 0);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(617, 131);
      this.groupBox1.TabIndex = 1;
      this.groupBox1.TabStop = false;
      // 
      // rotbOrderDatum
      // 
      this.rotbOrderDatum.BackColor = System.Drawing.SystemColors.Control;
      this.rotbOrderDatum.Cursor = System.Windows.Forms.Cursors.Arrow;
      this.rotbOrderDatum.Location = new System.Drawing.Point(107, 46);
      this.rotbOrderDatum.Name = "rotbOrderDatum";
      this.rotbOrderDatum.ReadOnly = true;
      this.rotbOrderDatum.TabIndex = 5;
      this.rotbOrderDatum.TabStop = false;
      this.rotbOrderDatum.Text = "";
      // 
      // label4
      // 
      this.label4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.label4.Location = new System.Drawing.Point(8, 45);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(97, 23);
      this.label4.TabIndex = 1;
      this.label4.Text = "Orderdatum";
      this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // rotbTargetStoreName
      // 
      this.rotbTargetStoreName.BackColor = System.Drawing.SystemColors.Control;
      this.rotbTargetStoreName.Cursor = System.Windows.Forms.Cursors.Arrow;
      this.rotbTargetStoreName.Location = new System.Drawing.Point(220, 98);
      this.rotbTargetStoreName.Name = "rotbTargetStoreName";
      this.rotbTargetStoreName.ReadOnly = true;
      this.rotbTargetStoreName.Size = new System.Drawing.Size(255, 20);
      this.rotbTargetStoreName.TabIndex = 10;
      this.rotbTargetStoreName.TabStop = false;
      this.rotbTargetStoreName.Text = "";
      // 
      // rotbOntvangenVanName
      // 
      this.rotbOntvangenVanName.BackColor = System.Drawing.SystemColors.Control;
      this.rotbOntvangenVanName.Cursor = System.Windows.Forms.Cursors.Arrow;
      this.rotbOntvangenVanName.Location = new System.Drawing.Point(220, 20);
      this.rotbOntvangenVanName.Name = "rotbOntvangenVanName";
      this.rotbOntvangenVanName.ReadOnly = true;
      this.rotbOntvangenVanName.Size = new System.Drawing.Size(255, 20);
      this.rotbOntvangenVanName.TabIndex = 8;
      this.rotbOntvangenVanName.TabStop = false;
      this.rotbOntvangenVanName.Text = "";
      // 
      // rotbLeverDatum
      // 
      this.rotbLeverDatum.BackColor = System.Drawing.SystemColors.Control;
      this.rotbLeverDatum.Cursor = System.Windows.Forms.Cursors.Arrow;
      this.rotbLeverDatum.Location = new System.Drawing.Point(375, 46);
      this.rotbLeverDatum.Name = "rotbLeverDatum";
      this.rotbLeverDatum.ReadOnly = true;
      this.rotbLeverDatum.TabIndex = 11;
      this.rotbLeverDatum.TabStop = false;
      this.rotbLeverDatum.Text = "";
      // 
      // rotbExternalOrder
      // 
      this.rotbExternalOrder.BackColor = System.Drawing.SystemColors.Control;
      this.rotbExternalOrder.Cursor = System.Windows.Forms.Cursors.Arrow;
      this.rotbExternalOrder.Location = new System.Drawing.Point(107, 72);
      this.rotbExternalOrder.Name = "rotbExternalOrder";
      this.rotbExternalOrder.ReadOnly = true;
      this.rotbExternalOrder.TabIndex = 6;
      this.rotbExternalOrder.TabStop = false;
      this.rotbExternalOrder.Text = "";
      // 
      // rotbTargetStore
      // 
      this.rotbTargetStore.BackColor = System.Drawing.SystemColors.Control;
      this.rotbTargetStore.Cursor = System.Windows.Forms.Cursors.Arrow;
      this.rotbTargetStore.Location = new System.Drawing.Point(107, 98);
      this.rotbTargetStore.Name = "rotbTargetStore";
      this.rotbTargetStore.ReadOnly = true;
      this.rotbTargetStore.TabIndex = 7;
      this.rotbTargetStore.TabStop = false;
      this.rotbTargetStore.Text = "";
      // 
      // rotbOntvangenVan
      // 
      this.rotbOntvangenVan.BackColor = System.Drawing.SystemColors.Control;
      this.rotbOntvangenVan.Cursor = System.Windows.Forms.Cursors.Arrow;
      this.rotbOntvangenVan.Location = new System.Drawing.Point(107, 20);
      this.rotbOntvangenVan.Name = "rotbOntvangenVan";
      this.rotbOntvangenVan.ReadOnly = true;
      this.rotbOntvangenVan.TabIndex = 4;
      this.rotbOntvangenVan.TabStop = false;
      this.rotbOntvangenVan.Text = "";
      // 
      // label5
      // 
      this.label5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.label5.Location = new System.Drawing.Point(220, 45);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(152, 23);
      this.label5.TabIndex = 9;
      this.label5.Text = "Geplande ontvangstdatum";
      this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // label3
      // 
      this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.label3.Location = new System.Drawing.Point(8, 71);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(97, 23);
      this.label3.TabIndex = 2;
      this.label3.Text = "Extern nummer";
      this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label2
      // 
      this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.label2.Location = new System.Drawing.Point(8, 97);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(92, 23);
      this.label2.TabIndex = 3;
      this.label2.Text = "Voor filiaal";
      this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label1
      // 
      this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.label1.Location = new System.Drawing.Point(8, 19);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(97, 23);
      this.label1.TabIndex = 0;
      this.label1.Text = "Leverancier";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // groupBox2
      // 
      this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.groupBox2.Location = new System.Drawing.Point(8, 137);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Size = new System.Drawing.Size(617, 262);
      this.groupBox2.TabIndex = 2;
      this.groupBox2.TabStop = false;
      this.groupBox2.Text = "Artikellijst";
      // 
      // btnAccept
      // 
      this.btnAccept.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnAccept.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.btnAccept.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.btnAccept.Location = new System.Drawing.Point(485, 408);
      this.btnAccept.Name = "btnAccept";
      this.btnAccept.Size = new System.Drawing.Size(140, 23);
      this.btnAccept.TabIndex = 0;
      this.btnAccept.Text = "Ordergegevens overnemen";
      this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
      // 
      // btnPrint
      // 
      this.btnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.btnPrint.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.btnPrint.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.btnPrint.Location = new System.Drawing.Point(10, 407);
      this.btnPrint.Name = "btnPrint";
      this.btnPrint.TabIndex = 3;
      this.btnPrint.Text = "Afdrukken";
      this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
      // 
      // cbDetails
      // 
      this.cbDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.cbDetails.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.cbDetails.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.cbDetails.Location = new System.Drawing.Point(91, 407);
      this.cbDetails.Name = "cbDetails";
      this.cbDetails.TabIndex = 4;
      this.cbDetails.Text = "Met artikelinfo";
      this.cbDetails.CheckedChanged += new System.EventHandler(this.cbDetails_CheckedChanged);
      // 
      // btnRestVerwijderen
      // 
      this.btnRestVerwijderen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnRestVerwijderen.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.btnRestVerwijderen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.btnRestVerwijderen.Location = new System.Drawing.Point(201, 408);
      this.btnRestVerwijderen.Name = "btnRestVerwijderen";
      this.btnRestVerwijderen.Size = new System.Drawing.Size(171, 23);
      this.btnRestVerwijderen.TabIndex = 5;
      this.btnRestVerwijderen.Text = "Restant pakbon verwijderen";
      this.btnRestVerwijderen.Click += new System.EventHandler(this.btnRestVerwijderen_Click);
      // 
      // FormInternalReceiptNoticeInfo
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.btnClose;
      this.ClientSize = new System.Drawing.Size(633, 438);
      this.Controls.Add(this.btnRestVerwijderen);
      this.Controls.Add(this.cbDetails);
      this.Controls.Add(this.btnPrint);
      this.Controls.Add(this.btnAccept);
      this.Controls.Add(this.groupBox2);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.btnClose);
      this.MinimizeBox = false;
      this.Name = "FormInternalReceiptNoticeInfo";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "";
      this.Load += new System.EventHandler(this.FormInternalReceiptNoticeInfo_Load);
      this.groupBox1.ResumeLayout(false);
      this.ResumeLayout(false);

    }
		#endregion

		/// <summary>
		/// The order of steps matters. IntExt must be set before ToonCaptionText and
		/// SetFormTeksten, because both branch on it. Vragen and AlleenInfo run after
		/// SetFormTeksten because they overwrite the btnClose text that it sets.
		/// </summary>
		private void FormInternalReceiptNoticeInfo_Load(object sender, System.EventArgs e)
		{
      BlStore blS = new BlStore();
      StartPosX = this.Location.X;
			StartPosY = this.Location.Y;

      DataRow drIoi = BlReceiptNotice.GetReceiptNoticeInfo(internalOrderNr, languageId);
      // Direct casts: a DBNull in ReceiptNoticeId or StatusGroupCode throws InvalidCastException
      // here.
      receiptNoticeId = (int)drIoi["ReceiptNoticeId"];
      statusGroupCode = (string)drIoi["StatusGroupCode"];

      // With no source store, the sender is a third party: its code and name come from the
      // ThirdParty columns, and the external order number is optional.
      if (drIoi["SourceStoreId"] == System.DBNull.Value)
      {
        IntExt = 'E';
        rotbOntvangenVan.Text = (string)drIoi["ThirdPartyCode"];
        rotbOntvangenVanName.Text = (string)drIoi["ThirdPartyName"];
        if (drIoi["ExternalOrderNr"] != System.DBNull.Value) rotbExternalOrder.Text = (string)drIoi["ExternalOrderNr"];
      }
      else
      {
        IntExt = 'I';
        rotbExternalOrder.Visible = false;
        label3.Visible = false;
        // blS is reused for the target store below. If LoadById returns false, the sender fields
        // stay empty.
        if (blS.LoadById((int)drIoi["SourceStoreId"]))
        {
          rotbOntvangenVan.Text = blS.StoreNumber;
          rotbOntvangenVanName.Text = blS.StoreName;
        }
      }

      ToonCaptionText(drIoi);
      SetFormTeksten();

      if (blS.LoadById((int)drIoi["TargetStoreId"]))
      {
        rotbTargetStore.Text = blS.StoreNumber;
        rotbTargetStoreName.Text = blS.StoreName;
      }
      if (!showToStoreOption)
      {
        rotbTargetStore.Enabled = false;
        rotbTargetStoreName.Enabled = false;
        this.label2.Enabled = false;
      }

      if (drIoi["PlannedReceivingDate"] != System.DBNull.Value)
      {
        DateTime datum = (DateTime)drIoi["PlannedReceivingDate"];
        rotbLeverDatum.Text = datum.ToShortDateString();
      }
      if (drIoi["OrderDate"] != System.DBNull.Value)
      {
        DateTime datum = (DateTime)drIoi["OrderDate"];
        rotbOrderDatum.Text = datum.ToShortDateString();
      }
      // The grid is created only here. SetInitialState therefore checks GRor for null before it
      // resets the columns.
      GRor = new GrdReceiptNoticeRows();
      GRor.InternalNr = internalOrderNr;
      GRor.ACARM = this.rcManager;
      GRor.StateSVC = stateSVC;
      GRor.VulGrdArtikellijst();
      groupBox2.Controls.Add(GRor);
      GRor.Dock = DockStyle.Fill;
			// Hidden by default; only Vragen makes it visible again.
			btnAccept.Visible = false;

      if (metVraag)
        Vragen();
      else
        AlleenInfo();

      // Controleer op "Met artikelinfo"
      SecurityCache sc = SecurityCache.GetInstance();
      AppSettingsStoreMan apStoreMan = new AppSettingsStoreMan();
      // The checkbox is checked when the stored value equals the token that
      // cbDetails_CheckedChanged writes for a checked box. Setting Checked raises that handler,
      // which writes the value back when it changes.
      String settingWithDetail = apStoreMan.GetValue(AppSettings.SettingType.Default, sc.EmployeeId,
        NC("Reports"), NC("ReportDetails"), NC("T")).ToString();
      cbDetails.Checked = (settingWithDetail == NC("T"));
    }
    private void Vragen()
		{
			btnAccept.Visible = true;
			btnClose.Text = GetString("ANNULEREN");
		  btnRestVerwijderen.Visible = false;
    }
		private void AlleenInfo()
		{
			btnAccept.Visible = false;
			btnClose.Text = GetString("SCHERMSLUITEN");

      // Moves Close so that its right edge lines up with the hidden accept button's right edge.
      // For example, 485 + 140 − 112 gives x = 513 with the designer sizes.
      btnClose.Location = new Point(btnAccept.Right - btnClose.Width, btnClose.Top);

      btnRestVerwijderen.Visible = true;
      SecurityCache sc = SecurityCache.GetInstance();
      int sec;
		  if(IntExt == 'E')
        sec = (int)SecurityCache.SecurityFunctions.LEVTRAN_RECEIPT_REMOVEREMAINING;
		  else
        sec = (int)SecurityCache.SecurityFunctions.FILTRAN_RECEIPT_REMOVEREMAINING;
		  // The remove button stays enabled only while the status group is OpenReceiptNotice and
		  // the employee has the remove function for this kind (supplier order versus branch
		  // packing slip).
		  if(statusGroupCode != NC("OpenReceiptNotice") || (!sc.HasAccess2(sec)))
        btnRestVerwijderen.Enabled = false;
		}
		private void SetFormTeksten()
		{
			//Buttons
			btnClose.Text = GetString("SCHERMSLUITEN");
			//Labels
			label5.Text = GetString("GEPLANDEONTVANGSTDATUM");
			label3.Text = GetString("EXTERNORDERNR");
			label2.Text = GetString("VOORFILIAAL");
			// External notices use the order and supplier texts; internal notices use the packing
			// slip and source branch texts.
			if(IntExt == 'E') {
				label1.Text = GetString("LEVERANCIER");
				label4.Text = GetString("ORDERDATUM");
        btnAccept.Text = GetString("ORDERGEGEVENSOVERNEMEN");
        btnRestVerwijderen.Text = GetString("RESTANTORDERVERWIJDEREN");
      }
			else {
				label1.Text = GetString("VANFILIAAL");
				label4.Text = GetString("PAKBONDATUM");
				btnAccept.Text = GetString("PAKBONGEGEVENSOVERNEMEN");
        btnRestVerwijderen.Text = GetString("RESTANTPAKBONVERWIJDEREN");
			}
			groupBox2.Text = GetString("ARTIKELLIJST");
			btnPrint.Text = GetString("AFDRUKKEN");
      cbDetails.Text = GetString("METARTIKELINFO");
		}
		//Events

		private void btnAccept_Click(object sender, System.EventArgs e)
		{
      // OK is set first. It becomes Cancel only in accept mode, when the user cancels the mismatch
      // dialog.
      DialogResult = DialogResult.OK;
			if(metVraag && !StoresAanpassen())
        DialogResult = DialogResult.Cancel;
			Close();
		}
		//Overslaande procedures
		private bool StoresAanpassen()
		{
			// Builds one message covering both mismatches (sender and target store) and shows it
			// only if the message is not empty. It returns true when there is no mismatch or when
			// the user presses OK.
			DialogResult dr = DialogResult.OK;
			string tekst = "";
      // An empty curOntvVan skips the sender comparison. The target store comparison below has no
      // such guard, so a caller who never sets CurVoorFiliaal leaves it null, which differs from
      // any text and always raises that part of the message.
      if (curOntvVan != "" && curOntvVan != rotbOntvangenVan.Text)
      {
        if (IntExt == 'E')
        {
          tekst += GetString("INGEGEVENLEVERANCIER") + curOntvVanNaam;
          tekst += GetString("KOMTNIETOVEREENMETHETVERZENDFILIAALVANDEORDER");
          tekst += rotbOntvangenVanName.Text;
          tekst += NC("),\n");
          tekst += GetString("LEVERANCIERWORDTAANGEPAST") + NC(".\n");
        }
        else
        {
          tekst += GetString("INGEGEVENVERZENDFILIAAL") + curOntvVanNaam.Trim();
          tekst += GetString("KOMTNIETOVEREENMETHETVERZENDFILIAALVANDEPAKBON");
          tekst += rotbOntvangenVanName.Text.Trim();
          tekst += NC(").\n");
          tekst += GetString("VERZENDFILIAALWORDTAANGEPAST") + "\n";
        }
      }
      if (curVoorFiliaal != rotbTargetStore.Text)
      {
        tekst += GetString("INGEGEVENBESTEMMINGSFILIAAL") + curVoorFiliaal;
        if (IntExt == 'E')
        {
          tekst += GetString("KOMTNIETOVEREENMETHETBESTEMMINGSFILIAALVANDEORDER");
        }
        else
        {
          tekst += GetString("KOMTNIETOVEREENMETHETBESTEMMINGSFILIAALVANDEPAKBON");
        }
        tekst += rotbTargetStore.Text;
        tekst += NC(").\n");
        tekst += GetString("BESTEMMINGSFILIAALWORDTAANGEPAST");
      }
			if(tekst.Length > 0) dr = MessageBox.Show( tekst,"", MessageBoxButtons.OKCancel);
			if(dr == DialogResult.OK)	return true;
			else return false;
		}

    public override void SetInitialState()
    {
      base.SetInitialState();
      // De volgende twee properties moeten als eerste worden gezet in deze volgorde, anders doet het resizen niet goed
      // de maten van het ontwerp, geschaald zoals de lettertypes de knoppen schaalden (Afdrukken is 75 x 23 in het ontwerp)
      float x = btnPrint.Width / 75f, y = btnPrint.Height / 23f;
      // Scales the designer size by the font scaling of the 75 x 23 print button. For example, a
      // 90 x 26 button gives x = 1.2 and y ≈ 1.13, so the size is 769 x 533.
      this.Size = new Size((int)(641 * x), (int)(472 * y));
      // Restores the location captured in Load, because the resize above would otherwise shift a
      // form centred on its parent.
      if (this.Modal == true && this.StartPosition == FormStartPosition.CenterParent)
        this.Location = new Point(StartPosX, StartPosY);
      if (GRor != null)
        GRor.ResetKolommen();
    }
		private void btnPrint_Click(object sender, System.EventArgs e)
		{
      PrintStockMan printing = new PrintStockMan();
      // The print type follows IntExt. ParmId is the numeric receipt notice id, not the internal
      // number.
      if (IntExt == 'E')
        printing.PrintType = PrintStockMan.PrintTypes.ExtReceiptNotice;
      else
        printing.PrintType = PrintStockMan.PrintTypes.IntReceiptNotice;
      printing.ParmId = receiptNoticeId;
      printing.WithDetails = cbDetails.Checked;
      printing.FMdiParent = this.MdiParent;
      printing.ACARM = this.ACARM;
      printing.Print();
    }
    private void btnRestVerwijderen_Click(object sender, EventArgs e)
    {
			// There are three outcomes. If the notice can be closed, the user confirms a plain
			// close. If IntOrdernr is returned non-empty, an error is shown: the unknown-notice
			// message when it matches the NC("X") token, otherwise the not-yet-closed message.
			// Otherwise, only when BrekenBijKorteOntvangst is false, the user confirms, and a
			// correction receipt is made before closing.
			bool Sluiten = false;
			string tekst;

			string IntOrdernr;
			string ExtOrdernr;
			bool BrekenBijKorteOntvangst;
      if (BlReceiptNotice.CanReceiptNoticeBeClosed(internalOrderNr, out IntOrdernr, out ExtOrdernr, out BrekenBijKorteOntvangst))
      {
        if (IntExt == 'E')
          tekst = GetString("DEORDERWORDTGESLOTEN");
        else
          tekst = GetString("DEPAKBONWORDTGESLOTEN");

        if (MessageBox.Show(tekst, "", MessageBoxButtons.OKCancel, MessageBoxIcon.None) == DialogResult.OK)
          Sluiten = true;
      }
      else if (IntOrdernr != "")
      {
        if (IntOrdernr == NC("X"))
          MessageBox.Show(GetString("ONBEKENDONTVANGSTBERICHT") + internalOrderNr + ")",
              GetString("FOUT"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        else
        {
          tekst = GetString("ONTVANGST2") + IntOrdernr + GetString("ISNOGNIETAFGESLOTEN");
          MessageBox.Show(tekst, GetString("FOUT"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
      }
      else
      {
        if (!BrekenBijKorteOntvangst)
        {
          if (IntExt == 'E')
            tekst = GetString("RESTANTORDERVERWIJDEREN1");
          else
            tekst = GetString("RESTANTPAKBONVERWIJDEREN1");
          if (MessageBox.Show(tekst, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
          {
            Sluiten = true;
            MaakCorrectieReceipt(internalOrderNr);
          }
        }
      }
      // After closing, the button is disabled and the notice is read again only to refresh the
      // caption. The header fields and the grid are not reloaded.
      if (Sluiten)
      {
        BlReceiptNotice.CloseReceiptNotice(internalOrderNr, true, BrekenBijKorteOntvangst);
			
        btnRestVerwijderen.Enabled = false;

			  DataRow drIoi = BlReceiptNotice.GetReceiptNoticeInfo(internalOrderNr, languageId);
			  ToonCaptionText(drIoi); // intern extern
      }

    }
    /// <summary>
    /// Creates the correction receipt with IntExt passed as "E" or "I", then records a corrected
    /// status on it for the current employee.
    /// </summary>
    private void MaakCorrectieReceipt(string IntOrdernr)
    {
      SecurityCache sc = SecurityCache.GetInstance();
      int employeeId = sc.EmployeeId;
      int receiptId = BlReceipt.MakeCorrectionReceipt(IntOrdernr, IntExt.ToString());
      BlTransactionStatus.AddTransactionCorrectedStatus(receiptId, employeeId, NC("Receipt"), "");
    }

    private void ToonCaptionText(DataRow drIoi)
    {
      // Only the prefix differs by kind. StatusDesc and CountedReceipts are appended as they are;
      // a DBNull value appears as an empty string.
      if (IntExt == 'E')
        Text = GetString("ORDER") + " " + internalOrderNr + GetString("STATUS:") + " " + drIoi["StatusDesc"] +
          GetString("AANTALONTVANGSTEN:") + " " + drIoi["CountedReceipts"];
      else
        Text = GetString("PAKBON") + " " + internalOrderNr + GetString("STATUS:") + " " + drIoi["StatusDesc"] +
          GetString("AANTALONTVANGSTEN:") + " " + drIoi["CountedReceipts"];
    }

    /// <summary>
    /// Saves every toggle straight away for the current employee, including the one raised when
    /// Load sets Checked. The saved value is what Load reads the next time the form opens.
    /// </summary>
    private void cbDetails_CheckedChanged(object sender, System.EventArgs e)
    {
      AppSettingsStoreMan apStoreMan = new AppSettingsStoreMan();
      String strDetails;
      if (cbDetails.Checked)
        strDetails = NC("T");
      else
        strDetails = NC("F");
      SecurityCache sc = SecurityCache.GetInstance();

      apStoreMan.SetValue(AppSettings.SettingType.Default, sc.EmployeeId,
        NC("Reports"), NC("ReportDetails"), strDetails );
    }
  }
}
