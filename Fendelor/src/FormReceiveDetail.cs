/*
 * The receipt entry screens that host GrdReceiptViaModelMatrix (external: from a supplier;
 * internal: from another store), opened from FormReceiptExtMain / FormReceiptIntMain with a
 * StatusReceiptMain that brings the main screen back. Header (receipt number, supplier or sending
 * store, target store, internal number, external order and packing numbers), taking over an open
 * receipt notice through FormInternalReceiptNoticeInfo, the model overview (one row per model)
 * that opens the matrix of a model, complete (a receipt without a notice is first spread over the
 * open notices by FIFO), cancel, print and labels. The matrix reports each change through
 * Wijziging(nr, bChgReceipt).
 */
namespace StoreManApp
{
	using System;
	using System.Collections;
	using System.Data;
	using System.Drawing;
	using System.Windows.Forms;
	using LORROLIO.Support.BusinessLayer;
	using LORROLIO.Support.PresentationLayer;
	using StoreManApp.BusinessLayer;
	using StoreManApp.PresentationLayer;
	using StoreManApp.PresentationLayer.Forms;

	public class FormReceiveDetail : StoreManBaseForm
	{
		/// <summary>
		/// Set only by the two subclass constructors. It is read from OnLoad onwards to pick
		/// labels, visible controls, business calls and the main screen to return to.
		/// </summary>
		protected bool externeOntvangst;
		private StatusReceiptMain returnStatus;
		private int receiptId;
		/// <summary>
		/// Handed back unchanged to the main screen in TerugNaarHoofdscherm, together with
		/// IdsArraySelIx.
		/// </summary>
		private ArrayList idsArray;
		private int idsArraySelIx;

		/// <summary>
		/// -1 while no receipt notice is taken over. ToonStatus enables butOrderKiezen only while
		/// it is -1, and butGereed_Click runs the FIFO spread only while it is -1.
		/// </summary>
		private int receiptNoticeId;
		/// <summary>
		/// Internal receipts only: -1 until txtVanFiliaal resolves to a known store, or while the
		/// database row has no source store.
		/// </summary>
		private int sourceStoreId;
		private string statusSystemCode;
		/// <summary>
		/// Recomputed by ToonStatus from statusSystemCode. When true, BewaarKop saves nothing and
		/// the matrix opens read-only.
		/// </summary>
		private bool readOnly;
		/// <summary>
		/// Log name of the logged-in employee, or "" when that employee does not load. It is passed
		/// to the matrix and to the complete and cancel calls.
		/// </summary>
		private string logName;
		/// <summary>
		/// Filled only for external receipts. Row i belongs to combo item i + 1, because item 0 is
		/// an empty entry.
		/// </summary>
		private DataTable suppliers;
		/// <summary>
		/// Non-null only while a model matrix covers the model overview. SluitMatrix resets it to
		/// null.
		/// </summary>
		private GrdReceiptViaModelMatrix matrix;

		private Panel pnlHeader;
		private Label lblNummer;
		private TextBox rotbNummer;
		private Label lblStatus;
		private TextBox rotbStatus;
		private Label lblDatum;
		private DateTimePicker dtOntvangen;
		private Label lblOntvangenVan;
		private ComboBox cmbLeverancier;
		private TextBox txtVanFiliaal;
		private Button butVanFiliaal;
		private TextBox rotbOntvangenVanNaam;
		private Label lblVoorFiliaal;
		private TextBox txtVoorFiliaal;
		private Label lblInternNr;
		private TextBox rotbInternNr;
		private Button butOrderKiezen;
		private Button butOrderInfo;
		private Label lblExternOrder;
		private TextBox txtExternOrder;
		private Label lblExternPakbon;
		private TextBox txtExternPakbon;
		private Panel pnlModellen;
		private Xceed.Grid.GridControl grdModellen;
		private Button butMatrix;
		private Button butModelToevoegen;
		private Button butModelVanMerk;
		private Panel pnlKnoppen;
		private Button butGereed;
		private Button butAnnuleren;
		private Button butAfdrukken;
		private Button butEtiketten;
		private CheckBox cbArtikelInfo;
		private Button butTerug;
		private ContextMenuStrip cmOrders;

		public FormReceiveDetail()
		{
			// -1 throughout means "none yet": no saved receipt, no notice and no source store.
			receiptId = -1;
			receiptNoticeId = -1;
			sourceStoreId = -1;
			statusSystemCode = "New";
			idsArray = new ArrayList();
			InitializeComponent();
			// The grid is registered with the state service so that VulModellen can restore its
			// saved layout.
			if (!DesignMode)
			{
				HasState = true;
				stateSVC.AddManagedGrid(grdModellen);
			}
		}

		#region Properties
		public StatusReceiptMain ReturnStatus
		{
			get { return returnStatus; }
			set { returnStatus = value; }
		}

		/// <summary>De ontvangst; -1 = een nieuwe (die wordt aangemaakt zodra er iets op komt).</summary>
		public int ReceiptId
		{
			get { return receiptId; }
			set { receiptId = value; }
		}

		public ArrayList IdsArray
		{
			get { return idsArray; }
			// The setter copies the elements into a new list, so later changes to the caller's
			// list do not reach this form. A null value throws.
			set { idsArray = new ArrayList(value); }
		}

		public int IdsArraySelIx
		{
			get { return idsArraySelIx; }
			set { idsArraySelIx = value; }
		}
		#endregion

		/// <summary>
		/// Gemeld door de matrix na elke wijziging van de aantallen (nr 9): status en
		/// modeloverzicht bijwerken; bChgReceipt: de ontvangst zelf is gewijzigd.
		/// </summary>
		public void Wijziging(int nr, bool bChgReceipt)
		{
			// The " *" marker is added at most once, however many changes are reported.
			if (bChgReceipt && !Text.EndsWith(" *"))
			{
				Text += " *";
			}
			// Rereading the header refreshes the status, the number and the enabled state after
			// the matrix has written to the database.
			LeesKop();
		}

		public override void SetInitialState()
		{
			base.SetInitialState();
			this.Size = new Size(780, 580);
		}

		protected override void OnLoad(EventArgs e)
		{
			SecurityCache sc = SecurityCache.GetInstance();
			BlEmployee employee = new BlEmployee();
			employee.EmployeeId = sc.EmployeeId;
			// An employee that does not load leaves logName empty rather than null.
			logName = employee.LoadById() ? employee.LogName : "";

			Text = GetString(externeOntvangst ? "EXTERNEONTVANGST" : "INTERNEONTVANGST");
			lblNummer.Text = GetString("ONTVANGSTNR1");
			lblStatus.Text = GetString("STATUS");
			lblDatum.Text = GetString("DATUM1");
			lblOntvangenVan.Text = GetString(externeOntvangst ? "LEVERANCIER" : "VANFILIAAL");
			lblVoorFiliaal.Text = GetString("VOORFILIAAL");
			lblInternNr.Text = GetString(externeOntvangst ? "ORDER" : "PAKBON");
			butOrderKiezen.Text = GetString(externeOntvangst ? "ORDERKIEZEN" : "PAKBONKIEZEN");
			butOrderInfo.Text = GetString("INFO");
			lblExternOrder.Text = GetString("EXTERNORDERNR");
			lblExternPakbon.Text = GetString("EXTERNPAKBONNR");
			butMatrix.Text = GetString("AANTALLEN");
			butModelToevoegen.Text = GetString("MODELTOEVOEGEN");
			butModelVanMerk.Text = GetString("ANDERMODELVANDITMERK");
			butGereed.Text = GetString("VOLTOOIEN");
			butAnnuleren.Text = GetString("ONTVANGSTANNULEREN1");
			butAfdrukken.Text = GetString("AFDRUKKEN");
			butEtiketten.Text = GetString("ETIKETTEN");
			cbArtikelInfo.Text = GetString("METARTIKELINFO");
			butTerug.Text = GetString("TERUG");

			cmbLeverancier.Visible = externeOntvangst;
			txtVanFiliaal.Visible = !externeOntvangst;
			butVanFiliaal.Visible = !externeOntvangst;
			lblExternOrder.Visible = externeOntvangst;
			txtExternOrder.Visible = externeOntvangst;
			lblExternPakbon.Visible = externeOntvangst;
			txtExternPakbon.Visible = externeOntvangst;
			// Item 0 is an empty entry, so choosing it means "no supplier". Supplier row i
			// therefore sits at combo index i + 1, and LeverancierId and
			// cmbLeverancier_SelectedIndexChanged subtract 1.
			if (externeOntvangst)
			{
				suppliers = new BlThirdParty().GetThirdPartyCodes(false).Tables[0];
				cmbLeverancier.Items.Add("");
				foreach (DataRow row in suppliers.Rows)
					cmbLeverancier.Items.Add(row["ThirdPartyCode"].ToString());
			}

			// Met artikelinfo afdrukken: de instelling van de werknemer
			AppSettingsStoreMan apStoreMan = new AppSettingsStoreMan();
			// The stored per-employee setting decides the initial check. Changing Checked here
			// raises cbArtikelInfo_CheckedChanged, which writes the same value back.
			cbArtikelInfo.Checked = apStoreMan.GetValue(AppSettings.SettingType.Default, sc.EmployeeId,
				NC("Reports"), NC("ReportDetails"), NC("T")).ToString() == NC("T");

			// A new receipt is not written to the database yet. Only defaults are shown: the
			// current store as the target, today as the date, and the status text for the initial
			// code "New".
			if (receiptId == -1)
			{
				BlStore store = new BlStore();
				if (store.LoadById(BlStore.GetCurrentStoreId()))
					txtVoorFiliaal.Text = store.StoreNumber;
				dtOntvangen.Value = DateTime.Today;
				BlStatus blStatus = new BlStatus();
				blStatus.LoadStatusDescs(sc.LanguageId, NC("SelectReceipt"));
				rotbStatus.Text = blStatus.StatusLongText(statusSystemCode);
				ToonStatus();
			}
			else
			{
				// An existing receipt gets its header and its model overview from the database.
				LeesKop();
				VulModellen();
			}
			base.OnLoad(e);
		}

		#region Kop
		/// <summary>De kop van de ontvangst uit de database (1095 / 1231).</summary>
		private void LeesKop()
		{
			// A new receipt, or an id without a row, leaves the header exactly as it is.
			if (receiptId == -1)
				return;
			DataSet ds = externeOntvangst ? BlReceipt.GetExtReceiptByReceiptId(receiptId) : BlReceipt.GetIntReceiptByReceiptId(receiptId);
			if (ds.Tables[0].Rows.Count == 0)
				return;
			DataRow row = ds.Tables[0].Rows[0];
			rotbNummer.Text = row["UIReceiptNr"].ToString();
			statusSystemCode = row["StatusSystemCode"].ToString();
			BlStatus blStatus = new BlStatus();
			blStatus.LoadStatusDescs(SecurityCache.GetInstance().LanguageId, NC("SelectReceipt"));
			rotbStatus.Text = blStatus.StatusLongText(statusSystemCode);
			dtOntvangen.Value = (DateTime)row["ReceivedDate"];
			// A null ReceiptNoticeId maps to -1, which re-enables butOrderKiezen through
			// ToonStatus.
			receiptNoticeId = row["ReceiptNoticeId"] == DBNull.Value ? -1 : (int)row["ReceiptNoticeId"];
			rotbInternNr.Text = row["InternalNr"].ToString();
			txtVoorFiliaal.Text = row["TargetStoreNr"].ToString();
			if (externeOntvangst)
			{
				// Selecting the code raises cmbLeverancier_SelectedIndexChanged. The next line
				// then sets the name from the receipt row itself.
				cmbLeverancier.SelectedItem = row["ThirdPartyCode"].ToString();
				rotbOntvangenVanNaam.Text = row["ThirdPartyName"].ToString();
				txtExternOrder.Text = row["ExternalOrderNr"].ToString();
				txtExternPakbon.Text = row["ExternalPackingNr"].ToString();
			}
			else
			{
				sourceStoreId = row["SourceStoreId"] == DBNull.Value ? -1 : (int)row["SourceStoreId"];
				txtVanFiliaal.Text = row["SourceStoreNr"].ToString();
				rotbOntvangenVanNaam.Text = row["SourceStoreName"].ToString();
			}
			ToonStatus();
		}

		/// <summary>Alleen een nieuwe of gewijzigde ontvangst is te bewerken.</summary>
		private void ToonStatus()
		{
			// Every status other than New and Changed makes the receipt read-only. For example, a
			// completed receipt disables every edit control in the list below.
			readOnly = statusSystemCode != NC("New") && statusSystemCode != NC("Changed");
			pnlHeader.Enabled = true;
			foreach (Control c in new Control[] { dtOntvangen, cmbLeverancier, txtVanFiliaal, butVanFiliaal, txtVoorFiliaal,
				butOrderKiezen, txtExternOrder, txtExternPakbon, butModelToevoegen, butModelVanMerk, butGereed, butAnnuleren })
			{
				c.Enabled = !readOnly;
			}
			// A notice can be taken over only once, and only while the receipt is still editable.
			butOrderKiezen.Enabled = !readOnly && receiptNoticeId == -1;
			butOrderInfo.Enabled = rotbInternNr.Text != "";
			// Printing and labels need a receipt id, so they stay off for a receipt that has not
			// been saved.
			butAfdrukken.Enabled = receiptId != -1;
			butEtiketten.Enabled = receiptId != -1;
		}

		/// <summary>
		/// Leverancier (extern) of verzendfiliaal (intern) moet zijn ingevuld; anders een melding.
		/// </summary>
		private bool KopIsVolledig()
		{
			// External receipts need a supplier other than the empty entry. Internal receipts need
			// a resolved source store.
			if (externeOntvangst ? LeverancierId() == -1 : sourceStoreId == -1)
			{
				MessageBox.Show(GetString(externeOntvangst ? "LEVERANCIERISVERPLICHT" : "VERZENDFILIAALISVERPLICHT"),
					GetString("FOUT"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			BlStore store = new BlStore();
			// The target store number is checked against the store table, not only for being
			// non-empty.
			if (!store.GetStoreByNumber(txtVoorFiliaal.Text.Trim(), false))
			{
				MessageBox.Show(GetString("BESTEMMINGSFILIAALISVERPLICHT"), GetString("FOUT"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			return true;
		}

		private int LeverancierId()
		{
			int ix = cmbLeverancier.SelectedIndex;
			// Index 0 (the empty entry) and -1 (nothing selected) both give -1. For example, index
			// 3 reads supplier row 2.
			if (ix < 1)
				return -1;
			return (int)suppliers.Rows[ix - 1]["ThirdPartyId"];
		}

		private int VoorFiliaalId()
		{
			BlStore store = new BlStore();
			// Returns -1 when the typed target store number does not resolve.
			return store.GetStoreByNumber(txtVoorFiliaal.Text.Trim(), false) ? store.StoreId : -1;
		}

		/// <summary>Een nieuwe ontvangst aanmaken (met een nieuw nummer), of de kop bewaren.</summary>
		private bool BewaarKop()
		{
			// Returning true for a read-only receipt lets the callers continue without saving
			// anything.
			if (readOnly)
				return true;
			if (!KopIsVolledig())
				return false;
			if (receiptId == -1)
			{
				string uiReceiptNr;
				int receiptNr = BlReceipt.MakeReceiptNr(externeOntvangst ? NC("E") : NC("I"), out uiReceiptNr);
				if (externeOntvangst)
					receiptId = BlReceipt.AddExtReceipt(receiptNr, rotbInternNr.Text, LeverancierId(), txtExternOrder.Text.Trim(),
						txtExternPakbon.Text.Trim(), dtOntvangen.Value, txtVoorFiliaal.Text.Trim());
				else
					receiptId = BlReceipt.AddIntReceipt(receiptNr, rotbInternNr.Text, sourceStoreId, dtOntvangen.Value, VoorFiliaalId());
			}
			if (externeOntvangst)
				BlReceipt.ChgExtReceipt(receiptId, receiptNoticeId, LeverancierId(), rotbInternNr.Text, txtExternOrder.Text.Trim(),
					txtExternPakbon.Text.Trim(), dtOntvangen.Value, txtVoorFiliaal.Text.Trim());
			else
				BlReceipt.ChgIntReceipt(receiptId, receiptNoticeId, sourceStoreId, rotbInternNr.Text, dtOntvangen.Value, VoorFiliaalId());
			// Rereading the header shows the number and status the database assigned, and updates
			// readOnly.
			LeesKop();
			return true;
		}

		private void cmbLeverancier_SelectedIndexChanged(object sender, EventArgs e)
		{
			int ix = cmbLeverancier.SelectedIndex;
			// Index 0 or -1 clears the name. Other indexes read row ix - 1 (see LeverancierId).
			rotbOntvangenVanNaam.Text = ix < 1 ? "" : suppliers.Rows[ix - 1]["ThirdPartyName"].ToString();
		}

		private void butVanFiliaal_Click(object sender, EventArgs e)
		{
			FormStoreSelBrowse browse = new FormStoreSelBrowse();
			if (browse.ShowDialog(this) == DialogResult.OK)
				txtVanFiliaal.Text = browse.StoreNumber;
			browse.Dispose();
			// Setting Text in code does not raise Validated, so the handler is called directly.
			// That keeps sourceStoreId in line with the box, even after Cancel.
			txtVanFiliaal_Validated(sender, e);
		}

		private void txtVanFiliaal_Validated(object sender, EventArgs e)
		{
			BlStore store = new BlStore();
			// An empty or unknown store number resets sourceStoreId to -1, so KopIsVolledig
			// rejects the header.
			if (txtVanFiliaal.Text.Trim() != "" && store.GetStoreByNumber(txtVanFiliaal.Text.Trim(), false))
			{
				sourceStoreId = store.StoreId;
				rotbOntvangenVanNaam.Text = store.StoreName;
			}
			else
			{
				sourceStoreId = -1;
				rotbOntvangenVanNaam.Text = "";
			}
		}
		#endregion

		#region Ontvangstbericht (order / pakbon)
		/// <summary>De openstaande orders van de leverancier / pakbonnen van het filiaal voor dit filiaal.</summary>
		private void butOrderKiezen_Click(object sender, EventArgs e)
		{
			// The notice list is filtered on the supplier or source store, so that must be valid
			// first.
			if (!KopIsVolledig())
				return;
			// ontvangenVan is a supplier id for external receipts and a store id for internal
			// ones. The E/I code tells the list which kind it is.
			int ontvangenVan = externeOntvangst ? LeverancierId() : sourceStoreId;
			DataTable notices = BlReceipt.GetReceiptNoticeListByOntvangenVan(ontvangenVan, externeOntvangst ? NC("E") : NC("I")).Tables[0];
			if (notices.Rows.Count == 0)
			{
				MessageBox.Show(GetString(externeOntvangst ? "GEENOPENSTAANDEORDERS" : "GEENOPENSTAANDEPAKBONNEN"));
				return;
			}
			// The menu is rebuilt on every click. Each item is new and gets its own click handler.
			cmOrders.Items.Clear();
			foreach (DataRow row in notices.Rows)
			{
				string internalNr = row["InternalNr"].ToString();
				// The menu text is the internal number, plus the order date and the external order
				// number when present. The Tag keeps only the internal number for NeemOrderOver.
				string text = internalNr;
				if (row["OrderDate"] != DBNull.Value)
					text += "  " + ((DateTime)row["OrderDate"]).ToShortDateString();
				if (row["ExternalOrderNr"] != DBNull.Value)
					text += "  " + row["ExternalOrderNr"];
				ToolStripItem item = cmOrders.Items.Add(text);
				item.Tag = internalNr;
				item.Click += new EventHandler(cmOrdersItem_Click);
			}
			cmOrders.Show(butOrderKiezen, new Point(0, butOrderKiezen.Height));
		}

		private void cmOrdersItem_Click(object sender, EventArgs e)
		{
			NeemOrderOver((string)((ToolStripItem)sender).Tag);
		}

		/// <summary>
		/// Het bericht tonen met de vraag het over te nemen; bij OK krijgt de kop de gegevens van het
		/// bericht en de ontvangst zijn regels.
		/// </summary>
		private void NeemOrderOver(string internalNr)
		{
			BlBusOption showToStore = new BlBusOption();
			showToStore.BusOptionSystemCode = NC("ShowToStore");
			// The business option counts as set only when its value, trimmed, equals the "T" code.
			// Null counts as not set.
			showToStore.LoadBySystemCode();

			FormInternalReceiptNoticeInfo info = new FormInternalReceiptNoticeInfo(internalNr, SecurityCache.GetInstance().LanguageId);
			info.MetVraag = true;
			info.ShowToStoreOption = showToStore.BusOptionValue != null && showToStore.BusOptionValue.Trim() == NC("T");
			// The current header values are passed to the dialog, which shows them with the
			// notice's data.
			info.CurOntvVan = externeOntvangst ? (string)cmbLeverancier.SelectedItem ?? "" : txtVanFiliaal.Text.Trim();
			info.CurOntvVanNaam = rotbOntvangenVanNaam.Text;
			info.CurVoorFiliaal = txtVoorFiliaal.Text.Trim();
			DialogResult result = info.ShowDialog(this);
			// The result is stored before Dispose, so it can be checked afterwards.
			info.Dispose();
			if (result != DialogResult.OK)
				return;

			DataRow notice = BlReceiptNotice.GetReceiptNoticeInfo(internalNr, SecurityCache.GetInstance().LanguageId);
			// The notice's data overwrite the header: notice id, internal number, target store,
			// and the supplier (with the external order number) or the source store.
			receiptNoticeId = (int)notice["ReceiptNoticeId"];
			rotbInternNr.Text = internalNr;
			BlStore store = new BlStore();
			if (store.LoadById((int)notice["TargetStoreId"]))
				txtVoorFiliaal.Text = store.StoreNumber;
			if (externeOntvangst)
			{
				cmbLeverancier.SelectedItem = notice["ThirdPartyCode"].ToString();
				if (notice["ExternalOrderNr"] != DBNull.Value)
					txtExternOrder.Text = notice["ExternalOrderNr"].ToString();
			}
			else if (store.LoadById((int)notice["SourceStoreId"]))
			{
				txtVanFiliaal.Text = store.StoreNumber;
				// Called directly so that sourceStoreId and the name follow the new store number.
				txtVanFiliaal_Validated(this, EventArgs.Empty);
			}
			// Saving also creates the receipt when it is new, so receiptId is valid before the
			// notice's lines are added.
			if (!BewaarKop())
				return;
			BlReceipt.InsReceiptDetail(receiptId, receiptNoticeId);
			Wijziging(1, true);
			VulModellen();
		}

		private void butOrderInfo_Click(object sender, EventArgs e)
		{
			FormInternalReceiptNoticeInfo info = new FormInternalReceiptNoticeInfo(rotbInternNr.Text, SecurityCache.GetInstance().LanguageId);
			info.MetVraag = false;
			info.ShowDialog(this);
			info.Dispose();
			// The overview is refilled after the notice dialog closes.
			VulModellen();
		}
		#endregion

		#region Modeloverzicht en matrix
		private void VulModellen()
		{
			if (receiptId == -1)
				return;
			// Each row is one model of the receipt with its ordered, to-receive, received and
			// corrected totals.
			DataSet ds = BlReceipt.GetReceiptRowsPerItem(receiptId, true);
			grdModellen.DataSource = new DataView(ds.Tables[0]);
			// The id columns stay in the data for butMatrix_Click and butModelVanMerk_Click but
			// are hidden from the user.
			grdModellen.Columns["ItemId"].Visible = false;
			grdModellen.Columns["BrandId"].Visible = false;
			grdModellen.Columns["ModelId"].Visible = false;
			grdModellen.Columns["BrandName"].Title = GetString("MERK");
			grdModellen.Columns["MdseNumber"].Title = GetString("ArtikelGroepR1") + "\n" + GetString("ArtikelGroepR2");
			grdModellen.Columns["ModelName"].Title = GetString("MODEL");
			grdModellen.Columns["AmtOrdered"].Title = GetString(externeOntvangst ? "TOTAALORDER" : "TOTAALPAKBON");
			grdModellen.Columns["AmtToReceive"].Title = GetString("NOGTEONTVANGEN");
			grdModellen.Columns["AmtReceived"].Title = GetString("ONTVANGEN");
			grdModellen.Columns["AmtCorrected"].Title = GetString("GECORRIGEERD");
			// The saved layout is restored only after the columns and titles are set.
			stateSVC.RestoreGridState(grdModellen);
		}

		private void butMatrix_Click(object sender, EventArgs e)
		{
			Xceed.Grid.DataRow row = grdModellen.CurrentRow as Xceed.Grid.DataRow;
			// CurrentRow can be null or a non-data row, such as the column header.
			if (row == null)
			{
				MessageBox.Show(GetString("SELECTEEREERSTEENRIJ"));
				return;
			}
			ToonMatrix((int)row.Cells["ItemId"].Value, row.Cells["BrandName"].Value.ToString(), row.Cells["MdseNumber"].Value.ToString(),
				row.Cells["ModelName"].Value.ToString(), (int)row.Cells["AmtOrdered"].Value, (int)row.Cells["AmtToReceive"].Value,
				(int)row.Cells["AmtReceived"].Value, (int)row.Cells["AmtCorrected"].Value);
		}

		/// <summary>
		/// De matrix van een model in plaats van het modeloverzicht; besteld is het ordertotaal bij
		/// een afgesloten ontvangst, anders wat nog te ontvangen is.
		/// </summary>
		private void ToonMatrix(int itemId, string brandName, string mdseNumber, string modelName, int amtOrdered, int amtToReceive,
			int amtReceived, int amtCorrected)
		{
			matrix = new GrdReceiptViaModelMatrix();
			matrix.StateSVC = stateSVC;
			matrix.ACARM = rcManager;
			matrix.ReceiptId = receiptId;
			matrix.ItemId = itemId;
			matrix.ExterneOntvangst = externeOntvangst;
			if (externeOntvangst)
				matrix.HoofdExt = (FormReceiveExternDetail)this;
			else
				matrix.HoofdInt = (FormReceiveInternDetail)this;
			matrix.LanguageId = SecurityCache.GetInstance().LanguageId;
			matrix.LogName = logName;
			matrix.BrandName = brandName;
			matrix.MdseNumber = mdseNumber;
			matrix.ModelName = modelName;
			// Example: a read-only receipt with 10 ordered and 4 still to receive gets 10. An
			// editable one gets 4.
			matrix.AmtOrdered = readOnly ? amtOrdered : amtToReceive;
			matrix.AmtReceived = amtReceived;
			matrix.AmtCorrected = amtCorrected;
			matrix.ReadOnly = readOnly;
			// When the matrix reports it is done, matrix_ModelMatrixKlaar closes it and refreshes
			// the overview.
			matrix.ModelMatrixKlaar += new GrdReceiptViaModelMatrix.ModelMatrixKlaarHandler(matrix_ModelMatrixKlaar);
			matrix.Dock = DockStyle.Fill;
			pnlModellen.Visible = false;
			Controls.Add(matrix);
			// The matrix is added to Controls while the overview panel is hidden. BringToFront
			// makes it dock last, so it fills the space left between the header and button panels.
			matrix.BringToFront();
			matrix.Tonen();
		}

		private void matrix_ModelMatrixKlaar(int SelItemId)
		{
			// SelItemId is not used here. Closing and refilling shows the updated totals.
			SluitMatrix();
			VulModellen();
		}

		private void SluitMatrix()
		{
			// Safe to call when no matrix is open. Several actions and OnClosed call it first.
			if (matrix == null)
				return;
			Controls.Remove(matrix);
			matrix.Dispose();
			matrix = null;
			pnlModellen.Visible = true;
		}

		/// <summary>Een model toevoegen dat niet op het bericht staat: zoeken via artikel.</summary>
		private void butModelToevoegen_Click(object sender, EventArgs e)
		{
			// The header is saved first, which creates a new receipt, so the matrix always gets a
			// real receiptId.
			if (!BewaarKop())
				return;
			FormZoekViaArtikel zoek = new FormZoekViaArtikel();
			if (zoek.ShowDialog(this) == DialogResult.OK && zoek.ItemId != -1)
				ToonMatrix(zoek.ItemId, zoek.BrandName, zoek.MdseNumber, zoek.ModelName, 0, 0, 0, 0);
			zoek.Dispose();
		}

		/// <summary>Een ander model van het merk van de gekozen regel: model, dan artikelgroep.</summary>
		private void butModelVanMerk_Click(object sender, EventArgs e)
		{
			Xceed.Grid.DataRow row = grdModellen.CurrentRow as Xceed.Grid.DataRow;
			if (row == null)
			{
				MessageBox.Show(GetString("SELECTEEREERSTEENRIJ"));
				return;
			}
			if (!BewaarKop())
				return;
			string brandName = row.Cells["BrandName"].Value.ToString();
			// The browse shows only models of the brand of the current row.
			FormModelSelBrowse models = new FormModelSelBrowse((int)row.Cells["BrandId"].Value);
			if (models.ShowDialog(this) == DialogResult.OK)
			{
				FormArtgrSel artgr = new FormArtgrSel(models.ModelId);
				// The item group dialog counts when it returns OK or reports GeenKeus. The matrix
				// opens only for a real ItemId whose item and item group both load, which supplies
				// MdseNumber.
				if (artgr.ShowDialog(this) == DialogResult.OK || artgr.GeenKeus)
				{
					BlItem item = new BlItem();
					BlMdseStructure mdse = new BlMdseStructure();
					if (artgr.ItemId != -1 && item.LoadById(artgr.ItemId) && mdse.LoadById(item.MdseId))
						ToonMatrix(artgr.ItemId, brandName, mdse.MdseNumber, models.ModelName, 0, 0, 0, 0);
				}
				artgr.Dispose();
			}
			models.Dispose();
		}

		private void grdModellen_DoubleClick(object sender, EventArgs e)
		{
			// A double-click on a data row acts like the quantities button.
			butMatrix_Click(sender, e);
		}
		#endregion

		#region Voltooien, annuleren, afdrukken, etiketten, terug
		/// <summary>
		/// Voltooien; een ontvangst zonder bericht wordt eerst FIFO over de openstaande berichten
		/// verdeeld: de zo gemaakte ontvangsten worden getoond en voltooid.
		/// </summary>
		private void butGereed_Click(object sender, EventArgs e)
		{
			// Any open matrix is closed first, and a receipt that was never saved has nothing to
			// complete.
			SluitMatrix();
			if (receiptId == -1 || !BewaarKop())
				return;
			if (receiptNoticeId == -1)
			{
				// Filled by the FIFO call. A non-empty value is the internal number that still has
				// an open receipt, and then nothing is completed.
				string internNrMetOpenReceipt;
				int targetStoreId = VoorFiliaalId();
				DataSet fifo = externeOntvangst
					? BlReceiptNotice.FIFOExtReceipt(receiptId, LeverancierId(), targetStoreId, out internNrMetOpenReceipt)
					: BlReceiptNotice.FIFOIntReceipt(receiptId, sourceStoreId, targetStoreId, out internNrMetOpenReceipt);
				if (internNrMetOpenReceipt != "")
				{
					MessageBox.Show(GetString(externeOntvangst ? "ERISNOGEENOPENSTAANDEEXTERNEONTVANGST" : "ERISNOGEENOPENSTAANDEINTERNEONTVANGST")
						+ " (" + internNrMetOpenReceipt + ")", GetString("FOUT"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				if (fifo.Tables[0].Rows.Count > 0)
				{
					// The receipts made by the spread are shown first. Then each is completed with
					// false, before this receipt is completed with true below.
					ReceiptsGrid grid = new ReceiptsGrid();
					grid.DsReceipts = fifo;
					grid.ShowDialog(this);
					grid.Dispose();
					foreach (DataRow row in fifo.Tables[0].Rows)
						PlReceipt.Gereed((int)row["ReceiptId"], logName, false, ACARM);
				}
			}
			// A non-empty result marks the receipt as changed. The header and overview are reread
			// in every case to show the new status and totals.
			if (PlReceipt.Gereed(receiptId, logName, true, ACARM) != "")
				Wijziging(1, true);
			LeesKop();
			VulModellen();
		}

		private void butAnnuleren_Click(object sender, EventArgs e)
		{
			SluitMatrix();
			// A receipt that was never saved is simply left.
			if (receiptId == -1)
			{
				TerugNaarHoofdscherm();
				return;
			}
			// A true result marks the form as changed. LeesKop then shows the new status, which
			// normally makes the form read-only.
			if (PlReceipt.Vervallen(receiptId, logName, ACARM))
				Wijziging(1, true);
			LeesKop();
		}

		private void butAfdrukken_Click(object sender, EventArgs e)
		{
			PrintStockMan printing = new PrintStockMan();
			printing.PrintType = externeOntvangst ? PrintStockMan.PrintTypes.ExtReceipt : PrintStockMan.PrintTypes.IntReceipt;
			printing.ParmId = receiptId;
			// The checkbox decides whether the printout includes item details.
			printing.WithDetails = cbArtikelInfo.Checked;
			printing.FMdiParent = this.MdiParent;
			printing.ACARM = this.ACARM;
			printing.Print();
		}

		/// <summary>
		/// Etiketten van de ontvangst: welke regels (alle of de geselecteerde modellen) en welke aantallen,
		/// dan etiketsoorten, aantal per etiket en printer; de printopdracht komt als XML in de spoolmap.
		/// </summary>
		private void butEtiketten_Click(object sender, EventArgs e)
		{
			FormLabelPrintReceiptOptions receiptOptions = new FormLabelPrintReceiptOptions();
			DialogResult result = receiptOptions.ShowDialog(this);
			receiptOptions.Dispose();
			if (result != DialogResult.OK)
				return;
			string itemIds = "";
			// For selected lines, the ItemIds of the selected data rows are joined with commas,
			// for example "12,57". An empty string stands for all lines.
			if (receiptOptions.PrintSelection == PrintSelections.PrintSelectedLines)
			{
				foreach (Xceed.Grid.Row row in grdModellen.SelectedRows)
				{
					if (row is Xceed.Grid.DataRow)
						itemIds += (itemIds == "" ? "" : ",") + ((Xceed.Grid.DataRow)row).Cells["ItemId"].Value;
				}
				if (itemIds == "")
				{
					MessageBox.Show(GetString("SELECTEEREERSTEENRIJ"));
					return;
				}
			}
			using (FormLabelPrintOptions options = new FormLabelPrintOptions())
			{
				// The label dialog is left on anything but OK, or when no print group is chosen.
				if (options.ShowDialog(this) != DialogResult.OK || options.PrintGroupId == -1)
					return;
				BlPrintJob job = new BlPrintJob();
				job.PrintJobEmployee = SecurityCache.GetInstance().EmployeeId;
				job.PrintJobDesc = job.Description = options.PrintDescription;
				job.PrintJobAutorelease = options.PrintAutoRelease ? NC("T") : NC("F");
				job.PrintGroupId = options.PrintGroupId;
				job.GenerateFromReceipt(receiptId, options.PrintsPerLabel, ((int)receiptOptions.PrintAmountSelection).ToString(), itemIds);
				// A PrintJobId of -1 after generating means no labels were produced for this
				// selection.
				if (job.PrintJobId == -1)
				{
					MessageBox.Show(GetString("GEENETIKETTEN"));
					return;
				}
				int[] labelTypes = options.GetSelectedLabelTypeIds();
				// The filter keeps only the label types ticked in the dialog. labelCode is
				// ignored.
				job.LabelTypeFilter = delegate(int labelTypeId, string labelCode) { return Array.IndexOf(labelTypes, labelTypeId) >= 0; };
				using (FormPrintLabelsWithProgress progress = new FormPrintLabelsWithProgress())
				{
					progress.PrintJob = job;
					progress.ShowDialog(this);
				}
			}
		}

		private void cbArtikelInfo_CheckedChanged(object sender, EventArgs e)
		{
			AppSettingsStoreMan apStoreMan = new AppSettingsStoreMan();
			// Every change of the checkbox is stored per employee and read again in OnLoad.
			apStoreMan.SetValue(AppSettings.SettingType.Default, SecurityCache.GetInstance().EmployeeId,
				NC("Reports"), NC("ReportDetails"), cbArtikelInfo.Checked ? NC("T") : NC("F"));
		}

		private void butTerug_Click(object sender, EventArgs e)
		{
			SluitMatrix();
			// An existing receipt must save its header before leaving. If validation fails, the
			// form stays open.
			if (receiptId != -1 && !BewaarKop())
				return;
			TerugNaarHoofdscherm();
		}

		/// <summary>Het hoofdscherm weer openen met de criteria en de regel van ReturnStatus.</summary>
		protected void TerugNaarHoofdscherm()
		{
			// A new main screen of the matching kind is opened each time. This form then closes
			// itself.
			FormReceiptMain main;
			if (externeOntvangst)
				main = new FormReceiptExtMain();
			else
				main = new FormReceiptIntMain();
			main.MdiParent = this.MdiParent;
			if (returnStatus != null)
			{
				// The receipt id, or -1 when none was saved, becomes the row to select again, and
				// AutoFill lets the main screen rerun the stored criteria.
				returnStatus.SelectedId = receiptId;
				main.AutoFill = true;
				main.EntryStatus = returnStatus;
			}
			main.IdsArray = idsArray;
			main.IdsArraySelIx = idsArraySelIx;
			main.Show();
			this.Close();
		}

		protected override void OnClosed(EventArgs e)
		{
			// An open matrix is removed and disposed together with the form.
			SluitMatrix();
			base.OnClosed(e);
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Controls.Add order matters for docking: the controls added last dock first. So pnlHeader
		/// takes the top, pnlKnoppen the bottom, and pnlModellen fills the rest.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlHeader = new Panel();
			this.lblNummer = new Label();
			this.rotbNummer = new TextBox();
			this.lblStatus = new Label();
			this.rotbStatus = new TextBox();
			this.lblDatum = new Label();
			this.dtOntvangen = new DateTimePicker();
			this.lblOntvangenVan = new Label();
			this.cmbLeverancier = new ComboBox();
			this.txtVanFiliaal = new TextBox();
			this.butVanFiliaal = new Button();
			this.rotbOntvangenVanNaam = new TextBox();
			this.lblVoorFiliaal = new Label();
			this.txtVoorFiliaal = new TextBox();
			this.lblInternNr = new Label();
			this.rotbInternNr = new TextBox();
			this.butOrderKiezen = new Button();
			this.butOrderInfo = new Button();
			this.lblExternOrder = new Label();
			this.txtExternOrder = new TextBox();
			this.lblExternPakbon = new Label();
			this.txtExternPakbon = new TextBox();
			this.pnlModellen = new Panel();
			this.grdModellen = new Xceed.Grid.GridControl();
			this.butMatrix = new Button();
			this.butModelToevoegen = new Button();
			this.butModelVanMerk = new Button();
			this.pnlKnoppen = new Panel();
			this.butGereed = new Button();
			this.butAnnuleren = new Button();
			this.butAfdrukken = new Button();
			this.butEtiketten = new Button();
			this.cbArtikelInfo = new CheckBox();
			this.butTerug = new Button();
			this.cmOrders = new ContextMenuStrip();
			((System.ComponentModel.ISupportInitialize)(this.grdModellen)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlHeader
			// 
			this.pnlHeader.Dock = DockStyle.Top;
			this.pnlHeader.Size = new Size(764, 112);
			this.pnlHeader.Name = "pnlHeader";
			Place(lblNummer, 8, 10, 100); Place(rotbNummer, 110, 6, 90);
			Place(lblStatus, 216, 10, 60); Place(rotbStatus, 280, 6, 110);
			Place(lblDatum, 408, 10, 100); Place(dtOntvangen, 510, 6, 110);
			Place(lblOntvangenVan, 8, 36, 100); Place(cmbLeverancier, 110, 32, 110); Place(txtVanFiliaal, 110, 32, 80);
			Place(butVanFiliaal, 194, 31, 24); Place(rotbOntvangenVanNaam, 224, 32, 180);
			Place(lblVoorFiliaal, 408, 36, 100); Place(txtVoorFiliaal, 510, 32, 60);
			Place(lblInternNr, 8, 62, 100); Place(rotbInternNr, 110, 58, 110);
			Place(butOrderKiezen, 224, 57, 120); Place(butOrderInfo, 348, 57, 56);
			Place(lblExternOrder, 8, 88, 100); Place(txtExternOrder, 110, 84, 110);
			Place(lblExternPakbon, 408, 62, 100); Place(txtExternPakbon, 510, 58, 110);
			this.rotbNummer.ReadOnly = true;
			this.rotbStatus.ReadOnly = true;
			this.rotbOntvangenVanNaam.ReadOnly = true;
			this.rotbInternNr.ReadOnly = true;
			this.dtOntvangen.Format = DateTimePickerFormat.Short;
			this.cmbLeverancier.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbLeverancier.Name = "cmbLeverancier";
			this.cmbLeverancier.SelectedIndexChanged += new EventHandler(this.cmbLeverancier_SelectedIndexChanged);
			this.txtVanFiliaal.Name = "txtVanFiliaal";
			this.txtVanFiliaal.Validated += new EventHandler(this.txtVanFiliaal_Validated);
			this.butVanFiliaal.Text = "...";
			this.butVanFiliaal.Click += new EventHandler(this.butVanFiliaal_Click);
			this.txtVoorFiliaal.Name = "txtVoorFiliaal";
			this.butOrderKiezen.Name = "butOrderKiezen";
			this.butOrderKiezen.Click += new EventHandler(this.butOrderKiezen_Click);
			this.butOrderInfo.Name = "butOrderInfo";
			this.butOrderInfo.Click += new EventHandler(this.butOrderInfo_Click);
			this.pnlHeader.Controls.AddRange(new Control[] { lblNummer, rotbNummer, lblStatus, rotbStatus, lblDatum, dtOntvangen,
				lblOntvangenVan, cmbLeverancier, txtVanFiliaal, butVanFiliaal, rotbOntvangenVanNaam, lblVoorFiliaal, txtVoorFiliaal,
				lblInternNr, rotbInternNr, butOrderKiezen, butOrderInfo, lblExternOrder, txtExternOrder, lblExternPakbon, txtExternPakbon });
			// 
			// pnlModellen: het modeloverzicht
			// 
			this.pnlModellen.Size = new Size(764, 392);
			this.pnlModellen.Dock = DockStyle.Fill;
			this.pnlModellen.Name = "pnlModellen";
			this.grdModellen.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.grdModellen.Location = new Point(8, 4);
			this.grdModellen.Size = new Size(748, 352);
			this.grdModellen.Name = "grdModellen";
			this.grdModellen.FixedHeaderRows.Add(new Xceed.Grid.ColumnManagerRow());
			this.grdModellen.ReadOnly = true;
			this.grdModellen.DataRowTemplate = new Xceed.Grid.DataRow();
			this.grdModellen.DataRowTemplate.DoubleClick += new EventHandler(this.grdModellen_DoubleClick);
			this.butMatrix.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.butMatrix.Location = new Point(8, 362);
			this.butMatrix.Size = new Size(110, 23);
			this.butMatrix.Name = "butMatrix";
			this.butMatrix.Click += new EventHandler(this.butMatrix_Click);
			this.butModelToevoegen.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.butModelToevoegen.Location = new Point(124, 362);
			this.butModelToevoegen.Size = new Size(130, 23);
			this.butModelToevoegen.Name = "butModelToevoegen";
			this.butModelToevoegen.Click += new EventHandler(this.butModelToevoegen_Click);
			this.butModelVanMerk.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.butModelVanMerk.Location = new Point(260, 362);
			this.butModelVanMerk.Size = new Size(160, 23);
			this.butModelVanMerk.Name = "butModelVanMerk";
			this.butModelVanMerk.Click += new EventHandler(this.butModelVanMerk_Click);
			this.pnlModellen.Controls.AddRange(new Control[] { grdModellen, butMatrix, butModelToevoegen, butModelVanMerk });
			// 
			// pnlKnoppen
			// 
			this.pnlKnoppen.Dock = DockStyle.Bottom;
			this.pnlKnoppen.Size = new Size(764, 36);
			this.pnlKnoppen.Name = "pnlKnoppen";
			Place(butGereed, 8, 6, 90); Place(butAnnuleren, 104, 6, 130); Place(butAfdrukken, 240, 6, 90);
			Place(cbArtikelInfo, 336, 8, 120); Place(butEtiketten, 462, 6, 90); Place(butTerug, 672, 6, 90);
			this.butTerug.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.butGereed.Name = "butGereed";
			this.butGereed.Click += new EventHandler(this.butGereed_Click);
			this.butAnnuleren.Name = "butAnnuleren";
			this.butAnnuleren.Click += new EventHandler(this.butAnnuleren_Click);
			this.butAfdrukken.Name = "butAfdrukken";
			this.butAfdrukken.Click += new EventHandler(this.butAfdrukken_Click);
			this.butEtiketten.Name = "butEtiketten";
			this.butEtiketten.Click += new EventHandler(this.butEtiketten_Click);
			this.cbArtikelInfo.Name = "cbArtikelInfo";
			this.cbArtikelInfo.CheckedChanged += new EventHandler(this.cbArtikelInfo_CheckedChanged);
			this.butTerug.Name = "butTerug";
			this.butTerug.Click += new EventHandler(this.butTerug_Click);
			this.pnlKnoppen.Controls.AddRange(new Control[] { butGereed, butAnnuleren, butAfdrukken, cbArtikelInfo, butEtiketten, butTerug });
			// 
			// FormReceiveDetail
			// 
			this.ClientSize = new Size(764, 540);
			this.Controls.Add(this.pnlModellen);
			this.Controls.Add(this.pnlKnoppen);
			this.Controls.Add(this.pnlHeader);
			((System.ComponentModel.ISupportInitialize)(this.grdModellen)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Only buttons get the fixed height of 23. Other controls keep their default height.
		/// </summary>
		private static void Place(Control control, int x, int y, int width)
		{
			control.Location = new Point(x, y);
			control.Width = width;
			if (control is Button)
				control.Height = 23;
		}
		#endregion
	}

	public class FormReceiveExternDetail : FormReceiveDetail
	{
		public FormReceiveExternDetail()
		{
			// This runs after the base constructor, so the flag is first used in OnLoad, not
			// during InitializeComponent.
			externeOntvangst = true;
			Name = "FormReceiveExternDetail";
		}
	}

	public class FormReceiveInternDetail : FormReceiveDetail
	{
		public FormReceiveInternDetail()
		{
			// false is also the field's default. Setting it spells out the internal kind.
			externeOntvangst = false;
			Name = "FormReceiveInternDetail";
		}
	}
}
