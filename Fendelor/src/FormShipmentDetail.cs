/*
 * Shows and edits one internal shipment. On Load a shipmentId of -1 first creates a new shipment
 * and its new-status record, and then the header and the model list are read. Header edits (date,
 * order, stores) are written back at once through KopOpslaan or ChgIntShipment. The matrix edits
 * the amounts of the model selected in grdModels, and each totals change reads the model list
 * again. isOpen, set by KopTonen from status New or Changed, decides what stays editable. Complete
 * and cancel go through PlShipment and refresh the screen, and Terug deletes an empty new shipment
 * before opening FormShipmentMain.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.PresentationLayer;
using LORROLIO.Support.Tools;
using StoreManApp.BusinessLayer;
using StoreManApp.PresentationLayer;
using StoreManApp.PresentationLayer.Forms;

namespace StoreManApp
{
	/// <summary>
	/// Een interne verzending: kop (nummer, verzendopdracht, voor- en via-filiaal, datum), het
	/// modeloverzicht en per model de aantallen in de matrix; voltooien, annuleren, afdrukken en
	/// terug naar het hoofdscherm (FormShipmentMain) met de bewaarde schermstatus.
	/// </summary>
	public class FormShipmentDetail : StoreManBaseForm
	{
		private System.ComponentModel.IContainer components = null;
		private GroupBox grpKop;
		private Label lblVerzending;
		private RdOnlyTextBox rotbShipmentNr;
		private RdOnlyTextBox rotbStatus;
		private Label lblDatum;
		private DateTimePicker dtDatum;
		private Label lblOpdracht;
		private RdOnlyTextBox rotbInternalNr;
		private Button btnOpdracht;
		private Button btnOpdrachtInfo;
		private Label lblVoor;
		private TextBox tbVoor;
		private Button btnVoor;
		private RdOnlyTextBox rotbVoorNaam;
		private Label lblVia;
		private TextBox tbVia;
		private Button btnVia;
		private RdOnlyTextBox rotbViaNaam;
		private Xceed.Grid.GridControl grdModels;
		private EnterByMatrixWithTab matrix;
		private Button btnVoltooien;
		private Button btnVervallen;
		private Button btnAfdrukken;
		private CheckBox cbDetails;
		private Button btnTerug;

		/// <summary>
		/// -1 only until Load creates the shipment.
		/// </summary>
		private int shipmentId;
		/// <summary>
		/// -1 while no shipment order is linked; btnTerug_Click uses this to recognise an empty new
		/// shipment.
		/// </summary>
		private int shipmentOrderId;
		/// <summary>
		/// -1 means no store; FiliaalOvernemen compares the new store id with this one and skips
		/// saving when they are equal.
		/// </summary>
		private int targetStoreId;
		private int receivingStoreId;
		/// <summary>
		/// Set by KopTonen: true for status New or Changed, and it decides which header fields,
		/// buttons and the matrix are editable.
		/// </summary>
		private bool isOpen;
		/// <summary>
		/// True while ModellenTonen rebinds grdModels, so that grdModels_SelectedRowsChanged does
		/// not switch the matrix to another model.
		/// </summary>
		private bool vullen;
		/// <summary>
		/// Last store number that was rejected, so the same unknown number is reported only once.
		/// </summary>
		private string geweigerdFiliaal = "";
		private StatusShipmentMain returnStatus;

		public FormShipmentDetail()
		{
			InitializeComponent();
			shipmentId = -1;
			shipmentOrderId = -1;
			targetStoreId = -1;
			receivingStoreId = -1;
			returnStatus = null;
			if (!DesignMode)
			{
				HasState = true;
				// Registered so that the column layout can be restored by RestoreGridState in
				// ModellenTonen.
				stateSVC.AddManagedGrid(grdModels);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Properties
		/// <summary>
		/// De verzending; -1 maakt bij het openen een nieuwe verzending aan.
		/// </summary>
		public int ShipmentId
		{
			get { return shipmentId; }
			set { shipmentId = value; }
		}

		/// <summary>
		/// De status van het hoofdscherm, om er bij Terug naar terug te keren.
		/// </summary>
		public StatusShipmentMain ReturnStatus
		{
			get { return returnStatus; }
			set { returnStatus = value; }
		}
		#endregion

		public override void SetInitialState()
		{
			base.SetInitialState();
			this.Size = new Size(780, 640);
		}

		private void FormShipmentDetail_Load(object sender, EventArgs e)
		{
			SetFormTeksten();
			SecurityCache sc = SecurityCache.GetInstance();
			if (shipmentId == -1)
			{
				string uiShipmentNr;
				int shipmentNr = BlShipment.MakeShipmentNr(NC("I"), out uiShipmentNr);
				// The new shipment gets an empty order number, the current store, today's date and
				// -1 for both stores.
				shipmentId = BlShipment.AddIntShipment(shipmentNr, "", BlStore.GetCurrentStoreId(), DateTime.Today, -1, -1);
				BlTransactionStatus.AddTransactionNewStatus(shipmentId, sc.EmployeeId, NC("Shipment"), "");
			}

			// De matrix haalt zijn teksten uit de tekstentabel van de presentatielaag
			LORROLIOResourceManager matrixTeksten = new LORROLIOResourceManager(typeof(EnterByMatrixWithTab).Assembly);
			matrixTeksten.IgnoreCase = true;
			matrix.LanguageId = sc.LanguageId;
			matrix.ResourceManager = matrixTeksten;
			matrix.StateSVC = stateSVC;
			// The matrix gets its settings and ShipmentId before KopTonen sets ReadOnly and
			// ModellenTonen picks a model.
			matrix.ShipmentId = shipmentId;

			KopTonen();
			ModellenTonen();
		}

		private void SetFormTeksten()
		{
			grpKop.Text = GetString("VERZENDING");
			lblVerzending.Text = GetString("VERZENDING");
			lblDatum.Text = GetString("DATUM1");
			lblOpdracht.Text = GetString("VERZENDOPDRACHT");
			btnOpdrachtInfo.Text = GetString("MEERINFORMATIE");
			lblVoor.Text = GetString("VOORFILIAAL");
			lblVia.Text = GetString("VERSTURENVIAFILIAAL");
			btnVoltooien.Text = GetString("VOLTOOIEN");
			btnVervallen.Text = GetString("ANNULEREN");
			btnAfdrukken.Text = GetString("AFDRUKKEN");
			cbDetails.Text = GetString("METARTIKELINFO");
			btnTerug.Text = GetString("TERUG");
		}

		#region Kop
		private void KopTonen()
		{
			DataSet ds = BlShipment.GetIntShipmentByShipmentId(shipmentId);
			// Expects the shipment row to exist, so an unknown shipmentId would fail here.
			DataRow dr = ds.Tables[NC("IntShipment")].Rows[0];
			rotbShipmentNr.Text = (string)dr["UIShipmentNr"];
			rotbStatus.Text = dr["StatusDesc"].ToString();
			rotbInternalNr.Text = dr["InternalNr"].ToString();
			// A DBNull id becomes -1, the value used for none everywhere on this form.
			shipmentOrderId = dr["ShipmentOrderId"] == DBNull.Value ? -1 : (int)dr["ShipmentOrderId"];
			targetStoreId = dr["TargetStoreId"] == DBNull.Value ? -1 : (int)dr["TargetStoreId"];
			receivingStoreId = dr["ReceivingStoreId"] == DBNull.Value ? -1 : (int)dr["ReceivingStoreId"];
			tbVoor.Text = dr["TargetStoreNumber"].ToString();
			rotbVoorNaam.Text = dr["TargetStoreName"].ToString();
			tbVia.Text = dr["ReceivingStoreNumber"].ToString();
			rotbViaNaam.Text = dr["ReceivingStoreName"].ToString();
			// The handler is detached while the stored date is loaded, so that loading does not
			// trigger a save.
			dtDatum.ValueChanged -= new EventHandler(this.dtDatum_ValueChanged);
			dtDatum.Value = (DateTime)dr["ShipmentDate"];
			dtDatum.ValueChanged += new EventHandler(this.dtDatum_ValueChanged);
			isOpen = (string)dr["StatusSystemCode"] == NC("New") || (string)dr["StatusSystemCode"] == NC("Changed");
			this.Text = GetString("VERZENDING") + " " + rotbShipmentNr.Text + GetString("STATUS:") + " " + rotbStatus.Text;

			SecurityCache sc = SecurityCache.GetInstance();
			dtDatum.Enabled = isOpen;
			btnOpdracht.Enabled = isOpen;
			tbVoor.ReadOnly = !isOpen;
			tbVia.ReadOnly = !isOpen;
			btnVoor.Enabled = isOpen;
			btnVia.Enabled = isOpen;
			// Order details can be looked at whenever an order number is set, also when the
			// shipment is closed.
			btnOpdrachtInfo.Enabled = rotbInternalNr.Text != "";
			// Completing and cancelling need an open shipment and the FILTRAN_SHIP_MANAGE right.
			btnVoltooien.Enabled = isOpen && sc.HasAccess2((int)SecurityCache.SecurityFunctions.FILTRAN_SHIP_MANAGE);
			btnVervallen.Enabled = isOpen && sc.HasAccess2((int)SecurityCache.SecurityFunctions.FILTRAN_SHIP_MANAGE);
			matrix.ReadOnly = !isOpen;
		}

		private void KopOpslaan()
		{
			// Saves the whole header from the current fields, using only the date part of the
			// picker.
			BlShipment.ChgIntShipment(shipmentId, shipmentOrderId, rotbInternalNr.Text, dtDatum.Value.Date, targetStoreId, receivingStoreId);
		}

		private void dtDatum_ValueChanged(object sender, EventArgs e)
		{
			KopOpslaan();
		}

		private void btnOpdracht_Click(object sender, EventArgs e)
		{
			FormInternalShipmentOrdersBrowse browse = new FormInternalShipmentOrdersBrowse();
			browse.IntExt = NC("I");
			browse.InternalNr = rotbInternalNr.Text;
			// Cancelling, or choosing no order, leaves the shipment unchanged.
			if (browse.ShowDialog(this) != DialogResult.OK || browse.InternalNr == "")
				return;
			string internalNr = browse.InternalNr;

			// Vragen of de gegevens van de opdracht overgenomen worden (filialen worden aangepast)
			FormInternalShipmentOrderInfo info = new FormInternalShipmentOrderInfo(internalNr, SecurityCache.GetInstance().LanguageId);
			info.MetVraag = true;
			info.ShowViaStoreOption = true;
			info.CurVoorFiliaal = tbVoor.Text.Trim();
			info.CurVoorFiliaalNaam = rotbVoorNaam.Text;
			info.CurViaFiliaal = tbVia.Text.Trim();
			// The second dialog confirms taking over the order, which changes the stores.
			if (info.ShowDialog(this) != DialogResult.OK)
				return;

			DataRow drIoi = BlShipmentOrder.GetShipmentOrderInfo(internalNr, SecurityCache.GetInstance().LanguageId);
			// The order's ids replace any stores chosen by hand; the header is saved, the order's
			// detail rows are added, and both views are read again.
			shipmentOrderId = (int)drIoi["ShipmentOrderId"];
			targetStoreId = (int)drIoi["TargetStoreId"];
			receivingStoreId = (int)drIoi["ReceivingStoreId"];
			BlShipment.ChgIntShipment(shipmentId, shipmentOrderId, internalNr, dtDatum.Value.Date, targetStoreId, receivingStoreId);
			BlShipment.InsShipmentDetail(shipmentId, shipmentOrderId);
			KopTonen();
			ModellenTonen();
		}

		private void btnOpdrachtInfo_Click(object sender, EventArgs e)
		{
			FormInternalShipmentOrderInfo info = new FormInternalShipmentOrderInfo(rotbInternalNr.Text, SecurityCache.GetInstance().LanguageId);
			info.ShowDialog(this);
			// The list is read again after the info dialog is closed.
			ModellenTonen();
		}

		private void btnVoor_Click(object sender, EventArgs e)
		{
			FiliaalKiezen(tbVoor);
		}

		private void btnVia_Click(object sender, EventArgs e)
		{
			FiliaalKiezen(tbVia);
		}

		private void FiliaalKiezen(TextBox tb)
		{
			FormStoreSelBrowse browse = new FormStoreSelBrowse();
			if (browse.ShowDialog(this) == DialogResult.OK)
			{
				// A chosen store is checked and saved the same way as a typed number; Cancel
				// leaves the box unchanged.
				tb.Text = browse.StoreNumber;
				FiliaalOvernemen(tb);
			}
		}

		private void tbFiliaal_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Cancelling validation keeps the focus in the box until the number is known or
			// cleared.
			if (!FiliaalOvernemen((TextBox)sender))
				e.Cancel = true;
		}

		/// <summary>
		/// Het ingegeven filiaalnummer opzoeken; een onbekend nummer wordt geweigerd.
		/// </summary>
		private bool FiliaalOvernemen(TextBox tb)
		{
			// A closed shipment accepts any text without looking it up or saving.
			if (!isOpen)
				return true;
			bool voor = (tb == tbVoor);
			int storeId = -1;
			string storeName = "";
			// An empty box clears the store, which gives id -1 and an empty name.
			if (tb.Text.Trim() != "")
			{
				BlStore store = new BlStore();
				if (!store.GetStoreByNumber(tb.Text.Trim(), false))
				{
					// het weer actief worden van het scherm na de melding valideert het vak opnieuw: een nummer wordt een keer gemeld
					if (tb.Text.Trim() != geweigerdFiliaal)
						MessageBox.Show(GetString("ONBEKENDFILIAALNUMMER") + tb.Text.Trim(), GetString("FOUT"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					// Remembered, so validating the box again with the same number does not show
					// the message a second time.
					geweigerdFiliaal = tb.Text.Trim();
					return false;
				}
				storeId = store.StoreId;
				storeName = store.StoreName;
			}
			geweigerdFiliaal = "";
			if (voor)
			{
				rotbVoorNaam.Text = storeName;
				// Nothing is saved when the store did not change, e.g. the same number typed again
				// gives storeId equal to targetStoreId.
				if (storeId == targetStoreId)
					return true;
				targetStoreId = storeId;
			}
			else
			{
				rotbViaNaam.Text = storeName;
				if (storeId == receivingStoreId)
					return true;
				receivingStoreId = storeId;
			}
			KopOpslaan();
			return true;
		}
		#endregion

		#region Modellen en matrix
		private void ModellenTonen()
		{
			// The selected model is remembered before rebinding and selected again afterwards.
			int itemId = GeselecteerdModel();
			vullen = true;
			DataSet ds = BlShipment.GetShipmentRowsPerItem(shipmentId, true);
			grdModels.DataSource = new DataView(ds.Tables[NC("ShipmentRows")]);
			grdModels.Columns[NC("ItemId")].Visible = false;
			grdModels.Columns[NC("BrandName")].Title = GetString("MERK");
			grdModels.Columns[NC("MdseNumber")].Title = GetString("ARTIKELGROEPshort");
			grdModels.Columns[NC("ModelName")].Title = GetString("MODEL");
			grdModels.Columns[NC("AmtOrdered")].Title = GetString("TEVERZENDEN");
			grdModels.Columns[NC("AmtShipped")].Title = GetString("VERZONDEN");
			grdModels.Columns[NC("AmtCorrected")].Title = GetString("GECORRIGEERD");
			// The saved layout is restored before the row is selected.
			stateSVC.RestoreGridState(grdModels);
			foreach (Xceed.Grid.DataRow row in grdModels.DataRows)
			{
				// If the model is no longer listed, CurrentRow stays where the grid put it after
				// binding.
				if ((int)row.Cells[NC("ItemId")].Value == itemId)
				{
					grdModels.CurrentRow = row;
					break;
				}
			}
			vullen = false;
			// Zonder gekozen model: de matrix van het model waarop de lijst staat
			if (matrix.ItemId == -1 && GeselecteerdModel() != -1)
				matrix.ItemId = GeselecteerdModel();
		}

		private int GeselecteerdModel()
		{
			Xceed.Grid.DataRow row = grdModels.CurrentRow as Xceed.Grid.DataRow;
			// The current row may be missing or not a data row, and both give -1.
			if (row == null)
				return -1;
			return (int)row.Cells[NC("ItemId")].Value;
		}

		private void grdModels_SelectedRowsChanged(object sender, EventArgs e)
		{
			// Ignored while ModellenTonen rebinds the grid.
			if (vullen)
				return;
			int itemId = GeselecteerdModel();
			if (itemId != -1)
				matrix.ItemId = itemId;
		}

		private void matrix_OnTotalsChanged(object sender, EnterByMatrixEventArgs e)
		{
			// A totals change reads the model list again and keeps the selected model.
			ModellenTonen();
		}
		#endregion

		#region Knoppen
		private string LogName()
		{
			BlEmployee employee = new BlEmployee();
			employee.EmployeeId = SecurityCache.GetInstance().EmployeeId;
			// Log name of the signed-in employee, passed to the PlShipment calls.
			employee.LoadById();
			return employee.LogName;
		}

		private void btnVoltooien_Click(object sender, EventArgs e)
		{
			// The screen is refreshed only when Gereed returns a non-empty string.
			if (PlShipment.Gereed(shipmentId, LogName(), true, ACARM) != "")
				Verversen();
		}

		private void btnVervallen_Click(object sender, EventArgs e)
		{
			// The screen is refreshed only when Vervallen returns true.
			if (PlShipment.Vervallen(shipmentId, LogName(), ACARM))
				Verversen();
		}

		/// <summary>
		/// Na voltooien of annuleren: kop, modellen en de matrix (nu alleen lezen) opnieuw.
		/// </summary>
		private void Verversen()
		{
			int itemId = GeselecteerdModel();
			KopTonen();
			ModellenTonen();
			// Reset to -1 first, so that the same model is assigned anew after KopTonen has
			// changed ReadOnly.
			matrix.ItemId = -1;
			if (itemId != -1)
				matrix.ItemId = itemId;
		}

		private void btnAfdrukken_Click(object sender, EventArgs e)
		{
			PrintStockMan print = new PrintStockMan();
			print.PrintType = PrintStockMan.PrintTypes.IntShipment;
			print.ParmId = shipmentId;
			// Prints this shipment, with item information when cbDetails is checked.
			print.WithDetails = cbDetails.Checked;
			print.FMdiParent = MdiParent;
			print.ACARM = ACARM;
			print.Print();
		}

		private void btnTerug_Click(object sender, EventArgs e)
		{
			// Een nieuwe verzending zonder opdracht en zonder aantallen blijft niet bestaan
			if (isOpen && shipmentOrderId == -1 && grdModels.DataRows.Count == 0)
				BlShipment.DeleteShipment(shipmentId);
			FormShipmentMain main = new FormShipmentMain();
			main.MdiParent = this.MdiParent;
			// Without a saved state the main screen opens without AutoFill.
			if (returnStatus != null)
			{
				returnStatus.SelectedId = shipmentId;
				main.AutoFill = true;
				main.EntryStatus = returnStatus;
			}
			main.Show();
			this.Close();
		}
		#endregion

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.grpKop = new GroupBox();
			this.lblVerzending = new Label();
			this.rotbShipmentNr = new RdOnlyTextBox();
			this.rotbStatus = new RdOnlyTextBox();
			this.lblDatum = new Label();
			this.dtDatum = new DateTimePicker();
			this.lblOpdracht = new Label();
			this.rotbInternalNr = new RdOnlyTextBox();
			this.btnOpdracht = new Button();
			this.btnOpdrachtInfo = new Button();
			this.lblVoor = new Label();
			this.tbVoor = new TextBox();
			this.btnVoor = new Button();
			this.rotbVoorNaam = new RdOnlyTextBox();
			this.lblVia = new Label();
			this.tbVia = new TextBox();
			this.btnVia = new Button();
			this.rotbViaNaam = new RdOnlyTextBox();
			this.grdModels = new Xceed.Grid.GridControl();
			this.matrix = new EnterByMatrixWithTab();
			this.btnVoltooien = new Button();
			this.btnVervallen = new Button();
			this.btnAfdrukken = new Button();
			this.cbDetails = new CheckBox();
			this.btnTerug = new Button();
			((System.ComponentModel.ISupportInitialize)(this.grdModels)).BeginInit();
			this.grpKop.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpKop
			// 
			this.grpKop.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
			this.grpKop.Controls.Add(this.lblVerzending);
			this.grpKop.Controls.Add(this.rotbShipmentNr);
			this.grpKop.Controls.Add(this.rotbStatus);
			this.grpKop.Controls.Add(this.lblDatum);
			this.grpKop.Controls.Add(this.dtDatum);
			this.grpKop.Controls.Add(this.lblOpdracht);
			this.grpKop.Controls.Add(this.rotbInternalNr);
			this.grpKop.Controls.Add(this.btnOpdracht);
			this.grpKop.Controls.Add(this.btnOpdrachtInfo);
			this.grpKop.Controls.Add(this.lblVoor);
			this.grpKop.Controls.Add(this.tbVoor);
			this.grpKop.Controls.Add(this.btnVoor);
			this.grpKop.Controls.Add(this.rotbVoorNaam);
			this.grpKop.Controls.Add(this.lblVia);
			this.grpKop.Controls.Add(this.tbVia);
			this.grpKop.Controls.Add(this.btnVia);
			this.grpKop.Controls.Add(this.rotbViaNaam);
			this.grpKop.Location = new Point(8, 4);
			this.grpKop.Name = "grpKop";
			this.grpKop.Size = new Size(748, 108);
			this.grpKop.TabIndex = 0;
			this.grpKop.TabStop = false;
			this.grpKop.Text = "Verzending";
			// 
			// lblVerzending
			// 
			this.lblVerzending.Location = new Point(8, 20);
			this.lblVerzending.Name = "lblVerzending";
			this.lblVerzending.Size = new Size(118, 20);
			this.lblVerzending.Text = "Verzending";
			// 
			// rotbShipmentNr
			// 
			this.rotbShipmentNr.Location = new Point(130, 18);
			this.rotbShipmentNr.Name = "rotbShipmentNr";
			this.rotbShipmentNr.ReadOnly = true;
			this.rotbShipmentNr.Size = new Size(80, 20);
			this.rotbShipmentNr.TabStop = false;
			// 
			// rotbStatus
			// 
			this.rotbStatus.Location = new Point(215, 18);
			this.rotbStatus.Name = "rotbStatus";
			this.rotbStatus.ReadOnly = true;
			this.rotbStatus.Size = new Size(110, 20);
			this.rotbStatus.TabStop = false;
			// 
			// lblDatum
			// 
			this.lblDatum.Location = new Point(370, 20);
			this.lblDatum.Name = "lblDatum";
			this.lblDatum.Size = new Size(114, 20);
			this.lblDatum.Text = "Datum";
			// 
			// dtDatum
			// 
			this.dtDatum.Format = DateTimePickerFormat.Short;
			this.dtDatum.Location = new Point(490, 18);
			this.dtDatum.Name = "dtDatum";
			this.dtDatum.Size = new Size(100, 20);
			this.dtDatum.TabIndex = 0;
			// 
			// lblOpdracht
			// 
			this.lblOpdracht.Location = new Point(8, 48);
			this.lblOpdracht.Name = "lblOpdracht";
			this.lblOpdracht.Size = new Size(118, 20);
			this.lblOpdracht.Text = "Verzendopdracht";
			// 
			// rotbInternalNr
			// 
			this.rotbInternalNr.Location = new Point(130, 46);
			this.rotbInternalNr.Name = "rotbInternalNr";
			this.rotbInternalNr.ReadOnly = true;
			this.rotbInternalNr.Size = new Size(110, 20);
			this.rotbInternalNr.TabStop = false;
			// 
			// btnOpdracht
			// 
			this.btnOpdracht.Location = new Point(245, 45);
			this.btnOpdracht.Name = "btnOpdracht";
			this.btnOpdracht.Size = new Size(26, 22);
			this.btnOpdracht.TabIndex = 1;
			this.btnOpdracht.Text = "...";
			this.btnOpdracht.Click += new EventHandler(this.btnOpdracht_Click);
			// 
			// btnOpdrachtInfo
			// 
			this.btnOpdrachtInfo.Location = new Point(276, 45);
			this.btnOpdrachtInfo.Name = "btnOpdrachtInfo";
			this.btnOpdrachtInfo.Size = new Size(120, 22);
			this.btnOpdrachtInfo.TabIndex = 2;
			this.btnOpdrachtInfo.Text = "Meer informatie";
			this.btnOpdrachtInfo.Click += new EventHandler(this.btnOpdrachtInfo_Click);
			// 
			// lblVoor
			// 
			this.lblVoor.Location = new Point(8, 78);
			this.lblVoor.Name = "lblVoor";
			this.lblVoor.Size = new Size(118, 20);
			this.lblVoor.Text = "Voor filiaal";
			// 
			// tbVoor
			// 
			this.tbVoor.Location = new Point(130, 76);
			this.tbVoor.Name = "tbVoor";
			this.tbVoor.Size = new Size(50, 20);
			this.tbVoor.TabIndex = 3;
			this.tbVoor.Validating += new System.ComponentModel.CancelEventHandler(this.tbFiliaal_Validating);
			// 
			// btnVoor
			// 
			this.btnVoor.Location = new Point(184, 75);
			this.btnVoor.Name = "btnVoor";
			this.btnVoor.Size = new Size(26, 22);
			this.btnVoor.TabIndex = 4;
			this.btnVoor.Text = "...";
			this.btnVoor.Click += new EventHandler(this.btnVoor_Click);
			// 
			// rotbVoorNaam
			// 
			this.rotbVoorNaam.Location = new Point(215, 76);
			this.rotbVoorNaam.Name = "rotbVoorNaam";
			this.rotbVoorNaam.ReadOnly = true;
			this.rotbVoorNaam.Size = new Size(140, 20);
			this.rotbVoorNaam.TabStop = false;
			// 
			// lblVia
			// 
			this.lblVia.Location = new Point(370, 78);
			this.lblVia.Name = "lblVia";
			this.lblVia.Size = new Size(118, 20);
			this.lblVia.Text = "Versturen via filiaal";
			// 
			// tbVia
			// 
			this.tbVia.Location = new Point(490, 76);
			this.tbVia.Name = "tbVia";
			this.tbVia.Size = new Size(50, 20);
			this.tbVia.TabIndex = 5;
			this.tbVia.Validating += new System.ComponentModel.CancelEventHandler(this.tbFiliaal_Validating);
			// 
			// btnVia
			// 
			this.btnVia.Location = new Point(544, 75);
			this.btnVia.Name = "btnVia";
			this.btnVia.Size = new Size(26, 22);
			this.btnVia.TabIndex = 6;
			this.btnVia.Text = "...";
			this.btnVia.Click += new EventHandler(this.btnVia_Click);
			// 
			// rotbViaNaam
			// 
			this.rotbViaNaam.Location = new Point(575, 76);
			this.rotbViaNaam.Name = "rotbViaNaam";
			this.rotbViaNaam.ReadOnly = true;
			this.rotbViaNaam.Size = new Size(160, 20);
			this.rotbViaNaam.TabStop = false;
			// 
			// grdModels
			// 
			this.grdModels.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
			this.grdModels.FixedHeaderRows.Add(new Xceed.Grid.ColumnManagerRow());
			this.grdModels.Location = new Point(8, 118);
			this.grdModels.Name = "grdModels";
			this.grdModels.ReadOnly = true;
			this.grdModels.Size = new Size(748, 140);
			this.grdModels.TabIndex = 7;
			this.grdModels.SelectedRowsChanged += new EventHandler(this.grdModels_SelectedRowsChanged);
			// 
			// matrix
			// 
			this.matrix.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.matrix.Location = new Point(8, 264);
			this.matrix.Name = "matrix";
			this.matrix.Size = new Size(748, 294);
			this.matrix.TabIndex = 8;
			this.matrix.OnTotalsChanged += new EnterByMatrixWithTab.TotalsChanged(this.matrix_OnTotalsChanged);
			// 
			// btnVoltooien
			// 
			this.btnVoltooien.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.btnVoltooien.Location = new Point(8, 566);
			this.btnVoltooien.Name = "btnVoltooien";
			this.btnVoltooien.Size = new Size(100, 24);
			this.btnVoltooien.TabIndex = 9;
			this.btnVoltooien.Text = "Voltooien";
			this.btnVoltooien.Click += new EventHandler(this.btnVoltooien_Click);
			// 
			// btnVervallen
			// 
			this.btnVervallen.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.btnVervallen.Location = new Point(114, 566);
			this.btnVervallen.Name = "btnVervallen";
			this.btnVervallen.Size = new Size(100, 24);
			this.btnVervallen.TabIndex = 10;
			this.btnVervallen.Text = "Annuleren";
			this.btnVervallen.Click += new EventHandler(this.btnVervallen_Click);
			// 
			// btnAfdrukken
			// 
			this.btnAfdrukken.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.btnAfdrukken.Location = new Point(240, 566);
			this.btnAfdrukken.Name = "btnAfdrukken";
			this.btnAfdrukken.Size = new Size(100, 24);
			this.btnAfdrukken.TabIndex = 11;
			this.btnAfdrukken.Text = "Afdrukken";
			this.btnAfdrukken.Click += new EventHandler(this.btnAfdrukken_Click);
			// 
			// cbDetails
			// 
			this.cbDetails.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.cbDetails.Location = new Point(348, 568);
			this.cbDetails.Name = "cbDetails";
			this.cbDetails.Size = new Size(140, 20);
			this.cbDetails.TabIndex = 12;
			this.cbDetails.Text = "Met artikelinfo";
			// 
			// btnTerug
			// 
			this.btnTerug.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.btnTerug.Location = new Point(656, 566);
			this.btnTerug.Name = "btnTerug";
			this.btnTerug.Size = new Size(100, 24);
			this.btnTerug.TabIndex = 13;
			this.btnTerug.Text = "Terug";
			this.btnTerug.Click += new EventHandler(this.btnTerug_Click);
			// 
			// FormShipmentDetail
			// 
			this.ClientSize = new Size(764, 600);
			this.Controls.Add(this.grpKop);
			this.Controls.Add(this.grdModels);
			this.Controls.Add(this.matrix);
			this.Controls.Add(this.btnVoltooien);
			this.Controls.Add(this.btnVervallen);
			this.Controls.Add(this.btnAfdrukken);
			this.Controls.Add(this.cbDetails);
			this.Controls.Add(this.btnTerug);
			this.Name = "FormShipmentDetail";
			this.Text = "Verzending";
			this.Load += new EventHandler(this.FormShipmentDetail_Load);
			((System.ComponentModel.ISupportInitialize)(this.grdModels)).EndInit();
			this.grpKop.ResumeLayout(false);
			this.grpKop.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
