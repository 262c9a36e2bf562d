/*
 * One transfer request: its client (a central client by number, found through FormZoekOsClient and
 * edited in FormClientDetail, or a walk-in client made and edited in FormLocalClient), date,
 * client action and snooze days; its articles per article number and per model through
 * EnterByMatrixWithTab; complete and cancel through PlTransferRequest. Opened from
 * FormTransferReqMain with a StatusTransferReqMain, to which it returns.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using LORROLIO.Support.BusinessLayer;
using StoreManApp.BusinessLayer;

namespace StoreManApp.PresentationLayer.Forms
{
	/// <summary>
	/// Detail van een doorvoeropdracht
	/// </summary>
	public class FormTransferReqDetail : StoreManBaseForm
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label lblNummer;
		private System.Windows.Forms.TextBox txtNummer;
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.TextBox txtStatus;
		private System.Windows.Forms.RadioButton rbCentraal;
		private System.Windows.Forms.RadioButton rbIncidenteel;
		private System.Windows.Forms.Label lblKlantNr;
		private System.Windows.Forms.TextBox txtKlantNr;
		private System.Windows.Forms.Button butZoekKlant;
		private System.Windows.Forms.Button butKlantGegevens;
		private System.Windows.Forms.Label lblKlantNaam;
		private System.Windows.Forms.Label lblDatum;
		private System.Windows.Forms.DateTimePicker dtDatum;
		private System.Windows.Forms.Label lblActie;
		private System.Windows.Forms.ComboBox cbActie;
		private System.Windows.Forms.Label lblSnooze;
		private System.Windows.Forms.NumericUpDown numSnooze;
		private System.Windows.Forms.Button butOpslaan;
		private System.Windows.Forms.TabControl tabArtikelen;
		private System.Windows.Forms.TabPage tpArtikel;
		private System.Windows.Forms.TabPage tpModel;
		private System.Windows.Forms.Label lblArtikelNr;
		private System.Windows.Forms.TextBox txtArtikelNr;
		private System.Windows.Forms.Label lblAantal;
		private System.Windows.Forms.NumericUpDown numAantal;
		private System.Windows.Forms.Button butToevoegen;
		private System.Windows.Forms.Button butVerwijderen;
		private Xceed.Grid.GridControl grdRegels;
		private System.Windows.Forms.Label lblModelArtikelNr;
		private System.Windows.Forms.TextBox txtModelArtikelNr;
		private System.Windows.Forms.Button butModelTonen;
		private Xceed.Grid.GridControl grdModellen;
		private StoreManApp.PresentationLayer.EnterByMatrixWithTab matrix;
		private System.Windows.Forms.Button butGereed;
		private System.Windows.Forms.Button butVervallen;
		private System.Windows.Forms.Button butSluiten;

		/// <summary>
		/// Stays -1 until the first save. Opslaan sets it from AddTransferReq, and the SetReadOnly
		/// call that follows enables the buttons that need a saved request.
		/// </summary>
		private int transferRequestId;
		private StatusTransferReqMain returnStatus;
		/// <summary>
		/// SetClient always sets one of clientId and localClientId to -1; both at -1 means no
		/// client, which Opslaan refuses.
		/// </summary>
		private int clientId;
		private int localClientId;
		private string clientNumber;
		private string clientName;
		/// <summary>
		/// Set by SetClient and cleared by LoadRequest; for an existing request, Opslaan writes the
		/// client only while it is set.
		/// </summary>
		private bool clientChanged;
		/// <summary>
		/// Read with the request and passed back unchanged by Opslaan; -1 for a new request.
		/// </summary>
		private int statusIdClientAction;
		/// <summary>
		/// True when the loaded request's status is not Open; SetReadOnly derives every control's
		/// enabled state from it.
		/// </summary>
		private bool readOnly;
		/// <summary>
		/// True between ShowMatrix and SluitMatrix, so matrix.Sluiten is called only after a model
		/// was shown.
		/// </summary>
		private bool matrixShown;

		public FormTransferReqDetail()
		{
			InitializeComponent();
			transferRequestId = -1;
			returnStatus = null;
			clientId = -1;
			localClientId = -1;
			clientNumber = string.Empty;
			clientName = string.Empty;
			statusIdClientAction = -1;
			if (!DesignMode)
			{
				HasState = true;
				stateSVC.AddManagedGrid(grdRegels);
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
		/// De doorvoeropdracht; -1 is een nieuwe
		/// </summary>
		public int TransferRequestId
		{
			get { return transferRequestId; }
			set { transferRequestId = value; }
		}

		/// <summary>
		/// De stand van het hoofdscherm waar dit scherm naar terugkeert
		/// </summary>
		public StatusTransferReqMain ReturnStatus
		{
			get { return returnStatus; }
			set { returnStatus = value; }
		}
		#endregion

		public override void SetInitialState()
		{
			base.SetInitialState();
			this.Size = new Size(760, 600);
		}

		private int LanguageId
		{
			get { return SecurityCache.GetInstance().LanguageId; }
		}

		private void FormTransferReqDetail_Load(object sender, EventArgs e)
		{
			Text = GetString("DOORVOEROPDRACHT");
			lblNummer.Text = GetString("DOORVOEROPDRACHT");
			lblStatus.Text = GetString("STATUS");
			rbCentraal.Text = GetString("CENTRALEKLANT");
			rbIncidenteel.Text = GetString("INCIDENTELEKLANT");
			lblKlantNr.Text = GetString("KLANTNR");
			butZoekKlant.Text = GetString("ZOEKEN");
			butKlantGegevens.Text = GetString("KLANTGEGEVENS");
			lblDatum.Text = GetString("DATUM");
			lblActie.Text = GetString("KLANTACTIE");
			lblSnooze.Text = GetString("SNOOZEDAGEN");
			butOpslaan.Text = GetString("OPSLAAN");
			tpArtikel.Text = GetString("PERARTIKEL");
			tpModel.Text = GetString("PERMODEL");
			lblArtikelNr.Text = GetString("ARTIKELNUMMER");
			lblModelArtikelNr.Text = GetString("ARTIKELNUMMER");
			lblAantal.Text = GetString("AANTAL");
			butToevoegen.Text = GetString("TOEVOEGEN");
			butVerwijderen.Text = GetString("VERWIJDEREN");
			butModelTonen.Text = GetString("MATRIX");
			butGereed.Text = GetString("GEREED");
			butVervallen.Text = GetString("VERVALLEN");
			butSluiten.Text = GetString("SLUITEN");

			DataSet dsActies = new BlClientAction().GetClientActions(LanguageId);
			// SelectedValue is the SystemCode column; LoadRequest selects by it and Opslaan saves
			// it.
			cbActie.DataSource = dsActies.Tables[0];
			cbActie.DisplayMember = NC("OptionDesc");
			cbActie.ValueMember = NC("SystemCode");

			// The matrix needs language, resources and grid state before ShowMatrix gives it a
			// request and a model.
			matrix.LanguageId = LanguageId;
			matrix.ResourceManager = rcManager;
			matrix.StateSVC = stateSVC;

			if (transferRequestId == -1)
			{
				txtStatus.Text = GetString("NIEUW");
				dtDatum.Value = DateTime.Today;
				// Checking rbCentraal raises rbCentraal_CheckedChanged, which with no client yet
				// only calls SetReadOnly.
				rbCentraal.Checked = true;
				SetReadOnly(false);
			}
			else
			{
				LoadRequest();
			}
		}

		/// <summary>
		/// Kop en regels van de doorvoeropdracht opnieuw inlezen
		/// </summary>
		private void LoadRequest()
		{
			// Rereads the header and both row lists; if no header row is found, the fields keep
			// their current values.
			DataSet ds = BlTransferRequest.GetTransferReqByTransferReqId(transferRequestId);
			if (ds.Tables[0].Rows.Count == 0)
				return;
			System.Data.DataRow row = ds.Tables[0].Rows[0];
			txtNummer.Text = row["UITransferRequestNr"].ToString();
			txtStatus.Text = row["StatusDesc"].ToString();
			dtDatum.Value = (DateTime)row["TransferRequestDate"];
			clientId = (int)row["ClientId"];
			localClientId = (int)row["LocalClientId"];
			clientNumber = row["ClientNumber"].ToString();
			clientName = row["ClientName"].ToString();
			// A freshly loaded client counts as unchanged, so Opslaan does not rewrite it unless
			// SetClient runs later.
			clientChanged = false;
			statusIdClientAction = (int)row["StatusIdClientAction"];
			numSnooze.Value = (int)row["SnoozeDays"];
			cbActie.SelectedValue = row["ReceiptClientAction"].ToString();
			rbCentraal.Checked = localClientId == -1;
			rbIncidenteel.Checked = localClientId != -1;
			txtKlantNr.Text = clientNumber;
			lblKlantNaam.Text = clientName;
			// Only status Open, compared by system code, stays editable; any other status makes
			// the whole form read-only.
			SetReadOnly(row["StatusSystemCode"].ToString() != NC("Open"));
			FillRows();
		}

		/// <summary>
		/// Example: a new request (-1) in edit mode accepts a client and articles, but Verwijderen,
		/// Gereed and Vervallen stay off until the first save. The client number box is read-only
		/// for walk-in clients, who are only chosen through FormLocalClient, and Zoeken is enabled
		/// only for central clients.
		/// </summary>
		private void SetReadOnly(bool value)
		{
			readOnly = value;
			bool isNew = transferRequestId == -1;
			rbCentraal.Enabled = !readOnly;
			rbIncidenteel.Enabled = !readOnly;
			txtKlantNr.ReadOnly = readOnly || rbIncidenteel.Checked;
			butZoekKlant.Enabled = !readOnly && rbCentraal.Checked;
			butKlantGegevens.Enabled = !readOnly;
			dtDatum.Enabled = !readOnly;
			cbActie.Enabled = !readOnly;
			numSnooze.Enabled = !readOnly;
			butOpslaan.Enabled = !readOnly;
			txtArtikelNr.ReadOnly = readOnly;
			numAantal.Enabled = !readOnly;
			butToevoegen.Enabled = !readOnly;
			butVerwijderen.Enabled = !readOnly && !isNew;
			butGereed.Enabled = !readOnly && !isNew;
			butVervallen.Enabled = !readOnly && !isNew;
			matrix.ReadOnly = readOnly;
		}

		/// <summary>
		/// Rebinds both grids from the database; it runs after every row change and when the
		/// article tab is selected again.
		/// </summary>
		private void FillRows()
		{
			DataSet ds = BlTransferRequest.GetTransferRequestRowsPerArticle(transferRequestId, LanguageId);
			grdRegels.DataSource = new DataView(ds.Tables[0]);
			foreach (string col in new string[] { "TransferRequestRowId", "SkuId", "ItemId" })
				grdRegels.Columns[NC(col)].Visible = false;
			grdRegels.Columns[NC("SkuNumber")].Title = GetString("ARTIKELNUMMER");
			grdRegels.Columns[NC("SkuDesc")].Title = GetString("OMSCHRIJVING");
			grdRegels.Columns[NC("BrandName")].Title = GetString("MERK");
			grdRegels.Columns[NC("ModelName")].Title = GetString("MODEL");
			grdRegels.Columns[NC("CharValue1")].Title = GetString("MAAT");
			grdRegels.Columns[NC("CharValue2")].Title = GetString("KLEUR");
			grdRegels.Columns[NC("AmtRequested")].Title = GetString("AANTAL");
			grdRegels.Columns[NC("Remark")].Title = GetString("OPMERKING");

			DataSet dsModellen = BlTransferRequest.GetTransferRequestRowsPerItem(transferRequestId, true);
			grdModellen.DataSource = new DataView(dsModellen.Tables[0]);
			grdModellen.Columns[NC("ItemId")].Visible = false;
			grdModellen.Columns[NC("BrandName")].Title = GetString("MERK");
			grdModellen.Columns[NC("ModelName")].Title = GetString("MODEL");
			grdModellen.Columns[NC("ItemCode")].Title = GetString("ARTIKEL");
			grdModellen.Columns[NC("AmtRequested")].Title = GetString("AANTAL");
		}

		#region Client
		/// <summary>
		/// Shared by both radio buttons; only the button that becomes checked acts, so one switch
		/// runs this once. Example: a request with central client 12 switched to walk-in has
		/// clientId 12, so SetClient(-1, -1, "", "") clears it and marks the client changed.
		/// </summary>
		private void rbCentraal_CheckedChanged(object sender, EventArgs e)
		{
			if (readOnly || !((RadioButton)sender).Checked)
				return;
			// Another kind of client: the request has no client until one is chosen.
			if ((rbCentraal.Checked && localClientId != -1) || (rbIncidenteel.Checked && clientId != -1))
			{
				SetClient(-1, -1, string.Empty, string.Empty);
			}
			// Reruns SetReadOnly so the number box and Zoeken follow the newly chosen kind of
			// client.
			SetReadOnly(false);
		}

		private void SetClient(int newClientId, int newLocalClientId, string number, string name)
		{
			clientId = newClientId;
			localClientId = newLocalClientId;
			clientNumber = number;
			clientName = name;
			clientChanged = true;
			txtKlantNr.Text = number;
			lblKlantNaam.Text = name;
		}

		/// <summary>
		/// Centrale klant op nummer; een onbekend nummer wordt geweigerd
		/// </summary>
		private bool LoadCentralClient(string number, out BlClient blClient)
		{
			// blClient is always assigned, but it is loaded only when this returns true.
			blClient = new BlClient();
			if (number.Length == 0 || !blClient.ClientLoadByClientNo(number, LanguageId))
			{
				MessageBox.Show(GetString("ONGELDIGKLANTNUMMER"));
				// The box goes back to the last accepted number.
				txtKlantNr.Text = clientNumber;
				return false;
			}
			// The same client again changes nothing, so clientChanged keeps its value.
			if (blClient.ClientId != clientId)
			{
				SetClient(blClient.ClientId, -1, blClient.ClientNr, blClient.LastName + ", " + blClient.FirstName);
			}
			return true;
		}

		private void txtKlantNr_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter acts only for a central client in an editable box; Handled stops further
			// handling of the key.
			if (e.KeyCode == Keys.Enter && rbCentraal.Checked && !txtKlantNr.ReadOnly)
			{
				BlClient blClient;
				LoadCentralClient(txtKlantNr.Text.Trim(), out blClient);
				e.Handled = true;
			}
		}

		private void butZoekKlant_Click(object sender, EventArgs e)
		{
			FormZoekOsClient dlg = new FormZoekOsClient();
			// The search starts from the typed number; on OK the chosen number goes through the
			// same check as a typed one.
			dlg.ClientNr = txtKlantNr.Text.Trim();
			dlg.LanguageId = LanguageId;
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				BlClient blClient;
				LoadCentralClient(dlg.ClientNr, out blClient);
			}
			dlg.Dispose();
		}

		private void butKlantGegevens_Click(object sender, EventArgs e)
		{
			// Walk-in: FormLocalClient gets the current local client (-1 for none). On OK with an
			// id, that client is reloaded and shown as "LastName" or "LastName, FirstName".
			if (rbIncidenteel.Checked)
			{
				FormLocalClient dlg = new FormLocalClient();
				dlg.LocalClientId = localClientId;
				dlg.TransferRequestId = transferRequestId;
				dlg.ReadOnly = readOnly;
				if (dlg.ShowDialog(this) == DialogResult.OK && dlg.LocalClientId != -1)
				{
					BlLocalClient blLocalClient = new BlLocalClient();
					if (blLocalClient.LoadById(dlg.LocalClientId))
					{
						SetClient(-1, blLocalClient.LocalClientId, blLocalClient.UILocalClientNr,
							blLocalClient.LastName + (string.IsNullOrEmpty(blLocalClient.FirstName) ? "" : ", " + blLocalClient.FirstName));
					}
				}
				dlg.Dispose();
			}
			else
			{
				BlClient blClient;
				string number = txtKlantNr.Text.Trim();
				// A central client must be a valid number first; an invalid one has already shown
				// a message.
				if (!LoadCentralClient(number, out blClient))
					return;
				FormClientDetail dlg = new FormClientDetail();
				dlg.BlClientObject = blClient;
				dlg.TransferRequestId = transferRequestId;
				dlg.LanguageId = LanguageId;
				dlg.ReadOnly = readOnly;
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					// Name changes of the client show in the request's client name.
					if (blClient.ClientLoadByClientNo(number, LanguageId))
						SetClient(blClient.ClientId, -1, blClient.ClientNr, blClient.LastName + ", " + blClient.FirstName);
				}
				dlg.Dispose();
			}
		}
		#endregion

		#region Saving
		/// <summary>
		/// Nieuwe doorvoeropdracht aanmaken of de kop wijzigen
		/// </summary>
		private bool Opslaan()
		{
			// A central client number typed without Enter counts too; an unknown one is refused.
			BlClient typed;
			if (rbCentraal.Checked && txtKlantNr.Text.Trim().Length > 0 && txtKlantNr.Text.Trim() != clientNumber
				&& !LoadCentralClient(txtKlantNr.Text.Trim(), out typed))
				return false;
			if (clientId == -1 && localClientId == -1)
			{
				MessageBox.Show(GetString("KIESEERSTEENKLANT"));
				return false;
			}
			// Without a selection the action code is empty text.
			string action = cbActie.SelectedValue == null ? string.Empty : cbActie.SelectedValue.ToString();
			if (transferRequestId == -1)
			{
				string uiNr;
				// The new number comes from MakeTransferReqNr, and the insert returns the id that
				// every later call uses.
				int nr = BlTransferRequest.MakeTransferReqNr(out uiNr);
				transferRequestId = BlTransferRequest.AddTransferReq(nr, localClientId, clientId, clientNumber, clientName, action, dtDatum.Value);
			}
			else if (clientChanged)
			{
				BlTransferRequest.ChgTransferReqClient(transferRequestId, localClientId, clientId, clientNumber, clientName);
			}
			// The header fields are always written, also straight after an insert; snooze days are
			// read through Getal.
			BlTransferRequest.ChgTransferReq(transferRequestId, dtDatum.Value, action, statusIdClientAction, Getal(numSnooze));
			// Reloading refreshes number, status and client flag, and its SetReadOnly enables the
			// buttons that need a saved request.
			LoadRequest();
			return true;
		}

		private void butOpslaan_Click(object sender, EventArgs e)
		{
			Opslaan();
		}
		#endregion

		/// <summary>
		/// Het getal dat een NumericUpDown toont: onder Mono staat getypte tekst nog niet in Value
		/// wanneer daarna een knop geklikt wordt.
		/// </summary>
		private static int Getal(NumericUpDown box)
		{
			decimal typed;
			// Typed text wins over Value and is clamped to the box's range; a fraction is cut off.
			// Example for numSnooze (0 to 365): "400" gives 365, "-3" gives 0, and text that does
			// not parse falls back to Value.
			if (decimal.TryParse(box.Text, out typed))
				return (int)Math.Max(box.Minimum, Math.Min(box.Maximum, typed));
			return (int)box.Value;
		}

		#region Articles
		private void butToevoegen_Click(object sender, EventArgs e)
		{
			string number = txtArtikelNr.Text.Trim();
			if (number.Length == 0)
				return;
			BlSku blSku = new BlSku();
			blSku.LanguageId = LanguageId;
			ArticleRow_rec rec = new ArticleRow_rec();
			rec.SkuNumber = number;
			// The article number is checked before a new request is saved, so an unknown number
			// never creates a request.
			if (!blSku.GetTransferRequestDataBySkuNumber(ref rec, transferRequestId))
			{
				MessageBox.Show(GetString("ONBEKENDARTIKELNUMMER"));
				txtArtikelNr.SelectAll();
				return;
			}
			// A new request is saved with its first article.
			if (transferRequestId == -1 && !Opslaan())
				return;
			// Enter in the article box comes here too, through txtArtikelNr_KeyDown.
			BlTransferRequest.AddTransferRequestRow(transferRequestId, rec.SkuNumber, Getal(numAantal), string.Empty);
			txtArtikelNr.Clear();
			numAantal.Value = 1;
			// Text is reset as well, because Getal reads Text before Value.
			numAantal.Text = "1";
			FillRows();
			txtArtikelNr.Focus();
		}

		private void txtArtikelNr_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				butToevoegen_Click(sender, e);
				e.Handled = true;
			}
		}

		private void butVerwijderen_Click(object sender, EventArgs e)
		{
			Xceed.Grid.DataRow row = grdRegels.CurrentRow as Xceed.Grid.DataRow;
			if (row == null)
			{
				MessageBox.Show(GetString("SELECTEEREERSTEENRIJ"));
				return;
			}
			// Deletes by the hidden TransferRequestRowId of the current row in the article grid.
			BlTransferRequest.DelTransferRequestRow(Convert.ToInt32(row.Cells[NC("TransferRequestRowId")].Value));
			FillRows();
		}

		/// <summary>
		/// De matrix van een model (ItemId) tonen
		/// </summary>
		private void ShowMatrix(int itemId)
		{
			// The matrix needs a request id, so a new request is saved first; a refused save shows
			// nothing.
			if (transferRequestId == -1 && !Opslaan())
				return;
			// The previous model is closed before the new one is given to the matrix.
			SluitMatrix();
			matrix.TransferRequestId = transferRequestId;
			matrix.ReadOnly = readOnly;
			matrix.ItemId = itemId;
			matrixShown = true;
		}

		/// <summary>
		/// De matrix geeft zijn grid vrij voordat een ander model of de lijst getoond wordt
		/// </summary>
		private void SluitMatrix()
		{
			if (matrixShown)
				matrix.Sluiten();
			matrixShown = false;
		}

		private void grdModellen_SelectedRowsChanged(object sender, EventArgs e)
		{
			// Selecting a model row shows that model's matrix.
			Xceed.Grid.DataRow row = grdModellen.CurrentRow as Xceed.Grid.DataRow;
			if (row != null)
				ShowMatrix(Convert.ToInt32(row.Cells[NC("ItemId")].Value));
		}

		private void butModelTonen_Click(object sender, EventArgs e)
		{
			string number = txtModelArtikelNr.Text.Trim();
			BlSku blSku = new BlSku();
			blSku.LanguageId = LanguageId;
			ArticleRow_rec rec = new ArticleRow_rec();
			rec.SkuNumber = number;
			if (number.Length == 0 || !blSku.GetTransferRequestDataBySkuNumber(ref rec, transferRequestId))
			{
				MessageBox.Show(GetString("ONBEKENDARTIKELNUMMER"));
				return;
			}
			// The article number only serves to find its model (ItemId), and that model's whole
			// matrix is shown.
			blSku.SkuId = rec.SkuId;
			if (blSku.LoadById())
				ShowMatrix(blSku.ItemId);
		}

		private void tabArtikelen_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Amounts entered in the matrix show in the article list.
			if (tabArtikelen.SelectedTab == tpArtikel && transferRequestId != -1)
			{
				// The matrix is closed before the list is reread.
				SluitMatrix();
				FillRows();
			}
		}
		#endregion

		#region Complete, cancel, close
		/// <summary>
		/// Loads the current employee on each call; its LogName goes to PlTransferRequest.
		/// </summary>
		private string LogName()
		{
			BlEmployee employee = new BlEmployee();
			employee.EmployeeId = SecurityCache.GetInstance().EmployeeId;
			employee.LoadById();
			return employee.LogName;
		}

		private void butGereed_Click(object sender, EventArgs e)
		{
			SluitMatrix();
			// A non-empty result returns to the main screen; an empty one keeps this form open.
			if (PlTransferRequest.Gereed(transferRequestId, LogName(), rcManager) != "")
				TerugNaarHoofdscherm();
		}

		private void butVervallen_Click(object sender, EventArgs e)
		{
			SluitMatrix();
			// Only a true result returns to the main screen.
			if (PlTransferRequest.Vervallen(transferRequestId, LogName(), rcManager))
				TerugNaarHoofdscherm();
		}

		private void butSluiten_Click(object sender, EventArgs e)
		{
			SluitMatrix();
			TerugNaarHoofdscherm();
		}

		/// <summary>
		/// Het hoofdscherm weer openen in de stand waarin het werd verlaten
		/// </summary>
		private void TerugNaarHoofdscherm()
		{
			// SelectedId is set to this request so the main screen reselects it; if the request
			// was never saved it is -1. AutoFill makes the main screen restore its criteria and
			// fill its list.
			FormTransferReqMain main = new FormTransferReqMain();
			main.MdiParent = this.MdiParent;
			if (returnStatus != null)
				returnStatus.SelectedId = transferRequestId;
			main.EntryStatus = returnStatus;
			main.AutoFill = true;
			main.Show();
			this.Close();
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Both radio buttons share one CheckedChanged handler. The matrix starts with ItemId,
		/// ReceiptId and ShipmentId at -1, numAantal runs from 1 to 9999 and numSnooze goes up to
		/// 365.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblNummer = new System.Windows.Forms.Label();
			this.txtNummer = new System.Windows.Forms.TextBox();
			this.lblStatus = new System.Windows.Forms.Label();
			this.txtStatus = new System.Windows.Forms.TextBox();
			this.rbCentraal = new System.Windows.Forms.RadioButton();
			this.rbIncidenteel = new System.Windows.Forms.RadioButton();
			this.lblKlantNr = new System.Windows.Forms.Label();
			this.txtKlantNr = new System.Windows.Forms.TextBox();
			this.butZoekKlant = new System.Windows.Forms.Button();
			this.butKlantGegevens = new System.Windows.Forms.Button();
			this.lblKlantNaam = new System.Windows.Forms.Label();
			this.lblDatum = new System.Windows.Forms.Label();
			this.dtDatum = new System.Windows.Forms.DateTimePicker();
			this.lblActie = new System.Windows.Forms.Label();
			this.cbActie = new System.Windows.Forms.ComboBox();
			this.lblSnooze = new System.Windows.Forms.Label();
			this.numSnooze = new System.Windows.Forms.NumericUpDown();
			this.butOpslaan = new System.Windows.Forms.Button();
			this.tabArtikelen = new System.Windows.Forms.TabControl();
			this.tpArtikel = new System.Windows.Forms.TabPage();
			this.tpModel = new System.Windows.Forms.TabPage();
			this.lblArtikelNr = new System.Windows.Forms.Label();
			this.txtArtikelNr = new System.Windows.Forms.TextBox();
			this.lblAantal = new System.Windows.Forms.Label();
			this.numAantal = new System.Windows.Forms.NumericUpDown();
			this.butToevoegen = new System.Windows.Forms.Button();
			this.butVerwijderen = new System.Windows.Forms.Button();
			this.grdRegels = new Xceed.Grid.GridControl();
			this.lblModelArtikelNr = new System.Windows.Forms.Label();
			this.txtModelArtikelNr = new System.Windows.Forms.TextBox();
			this.butModelTonen = new System.Windows.Forms.Button();
			this.grdModellen = new Xceed.Grid.GridControl();
			this.matrix = new StoreManApp.PresentationLayer.EnterByMatrixWithTab();
			this.butGereed = new System.Windows.Forms.Button();
			this.butVervallen = new System.Windows.Forms.Button();
			this.butSluiten = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numSnooze)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numAantal)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdRegels)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdModellen)).BeginInit();
			this.tabArtikelen.SuspendLayout();
			this.tpArtikel.SuspendLayout();
			this.tpModel.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblNummer
			// 
			this.lblNummer.Location = new System.Drawing.Point(8, 12);
			this.lblNummer.Name = "lblNummer";
			this.lblNummer.Size = new System.Drawing.Size(110, 16);
			this.lblNummer.Text = "Doorvoeropdracht";
			// 
			// txtNummer
			// 
			this.txtNummer.Location = new System.Drawing.Point(120, 9);
			this.txtNummer.Name = "txtNummer";
			this.txtNummer.ReadOnly = true;
			this.txtNummer.Size = new System.Drawing.Size(90, 20);
			this.txtNummer.TabStop = false;
			// 
			// lblStatus
			// 
			this.lblStatus.Location = new System.Drawing.Point(230, 12);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(60, 16);
			this.lblStatus.Text = "Status";
			// 
			// txtStatus
			// 
			this.txtStatus.Location = new System.Drawing.Point(292, 9);
			this.txtStatus.Name = "txtStatus";
			this.txtStatus.ReadOnly = true;
			this.txtStatus.Size = new System.Drawing.Size(110, 20);
			this.txtStatus.TabStop = false;
			// 
			// rbCentraal
			// 
			this.rbCentraal.Location = new System.Drawing.Point(8, 38);
			this.rbCentraal.Name = "rbCentraal";
			this.rbCentraal.Size = new System.Drawing.Size(150, 20);
			this.rbCentraal.TabIndex = 0;
			this.rbCentraal.Text = "Centrale klant";
			this.rbCentraal.CheckedChanged += new System.EventHandler(this.rbCentraal_CheckedChanged);
			// 
			// rbIncidenteel
			// 
			this.rbIncidenteel.Location = new System.Drawing.Point(170, 38);
			this.rbIncidenteel.Name = "rbIncidenteel";
			this.rbIncidenteel.Size = new System.Drawing.Size(150, 20);
			this.rbIncidenteel.TabIndex = 1;
			this.rbIncidenteel.Text = "Incidentele klant";
			this.rbIncidenteel.CheckedChanged += new System.EventHandler(this.rbCentraal_CheckedChanged);
			// 
			// lblKlantNr
			// 
			this.lblKlantNr.Location = new System.Drawing.Point(8, 68);
			this.lblKlantNr.Name = "lblKlantNr";
			this.lblKlantNr.Size = new System.Drawing.Size(110, 16);
			this.lblKlantNr.Text = "Klantnummer";
			// 
			// txtKlantNr
			// 
			this.txtKlantNr.Location = new System.Drawing.Point(120, 65);
			this.txtKlantNr.Name = "txtKlantNr";
			this.txtKlantNr.Size = new System.Drawing.Size(90, 20);
			this.txtKlantNr.TabIndex = 2;
			this.txtKlantNr.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtKlantNr_KeyDown);
			// 
			// butZoekKlant
			// 
			this.butZoekKlant.Location = new System.Drawing.Point(216, 64);
			this.butZoekKlant.Name = "butZoekKlant";
			this.butZoekKlant.Size = new System.Drawing.Size(90, 23);
			this.butZoekKlant.TabIndex = 3;
			this.butZoekKlant.Text = "Zoeken";
			this.butZoekKlant.Click += new System.EventHandler(this.butZoekKlant_Click);
			// 
			// butKlantGegevens
			// 
			this.butKlantGegevens.Location = new System.Drawing.Point(312, 64);
			this.butKlantGegevens.Name = "butKlantGegevens";
			this.butKlantGegevens.Size = new System.Drawing.Size(110, 23);
			this.butKlantGegevens.TabIndex = 4;
			this.butKlantGegevens.Text = "Klantgegevens";
			this.butKlantGegevens.Click += new System.EventHandler(this.butKlantGegevens_Click);
			// 
			// lblKlantNaam
			// 
			this.lblKlantNaam.Location = new System.Drawing.Point(430, 68);
			this.lblKlantNaam.Name = "lblKlantNaam";
			this.lblKlantNaam.Size = new System.Drawing.Size(300, 16);
			// 
			// lblDatum
			// 
			this.lblDatum.Location = new System.Drawing.Point(8, 98);
			this.lblDatum.Name = "lblDatum";
			this.lblDatum.Size = new System.Drawing.Size(110, 16);
			this.lblDatum.Text = "Datum";
			// 
			// dtDatum
			// 
			this.dtDatum.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtDatum.Location = new System.Drawing.Point(120, 95);
			this.dtDatum.Name = "dtDatum";
			this.dtDatum.Size = new System.Drawing.Size(100, 20);
			this.dtDatum.TabIndex = 5;
			// 
			// lblActie
			// 
			this.lblActie.Location = new System.Drawing.Point(230, 98);
			this.lblActie.Name = "lblActie";
			this.lblActie.Size = new System.Drawing.Size(80, 16);
			this.lblActie.Text = "Klantactie";
			// 
			// cbActie
			// 
			this.cbActie.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbActie.Location = new System.Drawing.Point(312, 95);
			this.cbActie.Name = "cbActie";
			this.cbActie.Size = new System.Drawing.Size(150, 21);
			this.cbActie.TabIndex = 6;
			// 
			// lblSnooze
			// 
			this.lblSnooze.Location = new System.Drawing.Point(470, 98);
			this.lblSnooze.Name = "lblSnooze";
			this.lblSnooze.Size = new System.Drawing.Size(90, 16);
			this.lblSnooze.Text = "Snoozedagen";
			// 
			// numSnooze
			// 
			this.numSnooze.Location = new System.Drawing.Point(562, 95);
			this.numSnooze.Maximum = new decimal(new int[] { 365, 0, 0, 0 });
			this.numSnooze.Name = "numSnooze";
			this.numSnooze.Size = new System.Drawing.Size(60, 20);
			this.numSnooze.TabIndex = 7;
			// 
			// butOpslaan
			// 
			this.butOpslaan.Location = new System.Drawing.Point(632, 94);
			this.butOpslaan.Name = "butOpslaan";
			this.butOpslaan.Size = new System.Drawing.Size(90, 23);
			this.butOpslaan.TabIndex = 8;
			this.butOpslaan.Text = "Opslaan";
			this.butOpslaan.Click += new System.EventHandler(this.butOpslaan_Click);
			// 
			// tabArtikelen
			// 
			this.tabArtikelen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tabArtikelen.Controls.Add(this.tpArtikel);
			this.tabArtikelen.Controls.Add(this.tpModel);
			this.tabArtikelen.Location = new System.Drawing.Point(8, 126);
			this.tabArtikelen.Name = "tabArtikelen";
			this.tabArtikelen.Size = new System.Drawing.Size(728, 390);
			this.tabArtikelen.TabIndex = 9;
			this.tabArtikelen.SelectedIndexChanged += new System.EventHandler(this.tabArtikelen_SelectedIndexChanged);
			// 
			// tpArtikel
			// 
			this.tpArtikel.Controls.Add(this.lblArtikelNr);
			this.tpArtikel.Controls.Add(this.txtArtikelNr);
			this.tpArtikel.Controls.Add(this.lblAantal);
			this.tpArtikel.Controls.Add(this.numAantal);
			this.tpArtikel.Controls.Add(this.butToevoegen);
			this.tpArtikel.Controls.Add(this.butVerwijderen);
			this.tpArtikel.Controls.Add(this.grdRegels);
			this.tpArtikel.Name = "tpArtikel";
			this.tpArtikel.Text = "Per artikel";
			// 
			// lblArtikelNr
			// 
			this.lblArtikelNr.Location = new System.Drawing.Point(6, 10);
			this.lblArtikelNr.Name = "lblArtikelNr";
			this.lblArtikelNr.Size = new System.Drawing.Size(100, 16);
			this.lblArtikelNr.Text = "Artikelnummer";
			// 
			// txtArtikelNr
			// 
			this.txtArtikelNr.Location = new System.Drawing.Point(108, 7);
			this.txtArtikelNr.Name = "txtArtikelNr";
			this.txtArtikelNr.Size = new System.Drawing.Size(130, 20);
			this.txtArtikelNr.TabIndex = 0;
			this.txtArtikelNr.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtArtikelNr_KeyDown);
			// 
			// lblAantal
			// 
			this.lblAantal.Location = new System.Drawing.Point(248, 10);
			this.lblAantal.Name = "lblAantal";
			this.lblAantal.Size = new System.Drawing.Size(50, 16);
			this.lblAantal.Text = "Aantal";
			// 
			// numAantal
			// 
			this.numAantal.Location = new System.Drawing.Point(300, 7);
			this.numAantal.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
			this.numAantal.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numAantal.Name = "numAantal";
			this.numAantal.Size = new System.Drawing.Size(60, 20);
			this.numAantal.TabIndex = 1;
			this.numAantal.Value = new decimal(new int[] { 1, 0, 0, 0 });
			// 
			// butToevoegen
			// 
			this.butToevoegen.Location = new System.Drawing.Point(370, 6);
			this.butToevoegen.Name = "butToevoegen";
			this.butToevoegen.Size = new System.Drawing.Size(90, 23);
			this.butToevoegen.TabIndex = 2;
			this.butToevoegen.Text = "Toevoegen";
			this.butToevoegen.Click += new System.EventHandler(this.butToevoegen_Click);
			// 
			// butVerwijderen
			// 
			this.butVerwijderen.Location = new System.Drawing.Point(466, 6);
			this.butVerwijderen.Name = "butVerwijderen";
			this.butVerwijderen.Size = new System.Drawing.Size(90, 23);
			this.butVerwijderen.TabIndex = 3;
			this.butVerwijderen.Text = "Verwijderen";
			this.butVerwijderen.Click += new System.EventHandler(this.butVerwijderen_Click);
			// 
			// grdRegels
			// 
			this.grdRegels.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.grdRegels.FixedHeaderRows.Add(new Xceed.Grid.ColumnManagerRow());
			this.grdRegels.Location = new System.Drawing.Point(6, 36);
			this.grdRegels.Name = "grdRegels";
			this.grdRegels.ReadOnly = true;
			this.grdRegels.Size = new System.Drawing.Size(708, 320);
			this.grdRegels.TabIndex = 4;
			// 
			// tpModel
			// 
			this.tpModel.Controls.Add(this.lblModelArtikelNr);
			this.tpModel.Controls.Add(this.txtModelArtikelNr);
			this.tpModel.Controls.Add(this.butModelTonen);
			this.tpModel.Controls.Add(this.grdModellen);
			this.tpModel.Controls.Add(this.matrix);
			this.tpModel.Name = "tpModel";
			this.tpModel.Text = "Per model";
			// 
			// lblModelArtikelNr
			// 
			this.lblModelArtikelNr.Location = new System.Drawing.Point(6, 10);
			this.lblModelArtikelNr.Name = "lblModelArtikelNr";
			this.lblModelArtikelNr.Size = new System.Drawing.Size(100, 16);
			this.lblModelArtikelNr.Text = "Artikelnummer";
			// 
			// txtModelArtikelNr
			// 
			this.txtModelArtikelNr.Location = new System.Drawing.Point(108, 7);
			this.txtModelArtikelNr.Name = "txtModelArtikelNr";
			this.txtModelArtikelNr.Size = new System.Drawing.Size(130, 20);
			this.txtModelArtikelNr.TabIndex = 0;
			// 
			// butModelTonen
			// 
			this.butModelTonen.Location = new System.Drawing.Point(248, 6);
			this.butModelTonen.Name = "butModelTonen";
			this.butModelTonen.Size = new System.Drawing.Size(90, 23);
			this.butModelTonen.TabIndex = 1;
			this.butModelTonen.Text = "Matrix";
			this.butModelTonen.Click += new System.EventHandler(this.butModelTonen_Click);
			// 
			// grdModellen
			// 
			this.grdModellen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.grdModellen.FixedHeaderRows.Add(new Xceed.Grid.ColumnManagerRow());
			this.grdModellen.Location = new System.Drawing.Point(6, 36);
			this.grdModellen.Name = "grdModellen";
			this.grdModellen.ReadOnly = true;
			this.grdModellen.Size = new System.Drawing.Size(708, 100);
			this.grdModellen.TabIndex = 2;
			this.grdModellen.SelectedRowsChanged += new System.EventHandler(this.grdModellen_SelectedRowsChanged);
			// 
			// matrix
			// 
			this.matrix.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.matrix.ItemId = -1;
			this.matrix.Location = new System.Drawing.Point(6, 142);
			this.matrix.Name = "matrix";
			this.matrix.ReceiptId = -1;
			this.matrix.ShipmentId = -1;
			this.matrix.Size = new System.Drawing.Size(708, 214);
			this.matrix.TabIndex = 3;
			// 
			// butGereed
			// 
			this.butGereed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.butGereed.Location = new System.Drawing.Point(8, 526);
			this.butGereed.Name = "butGereed";
			this.butGereed.Size = new System.Drawing.Size(90, 23);
			this.butGereed.TabIndex = 10;
			this.butGereed.Text = "Gereed";
			this.butGereed.Click += new System.EventHandler(this.butGereed_Click);
			// 
			// butVervallen
			// 
			this.butVervallen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.butVervallen.Location = new System.Drawing.Point(104, 526);
			this.butVervallen.Name = "butVervallen";
			this.butVervallen.Size = new System.Drawing.Size(90, 23);
			this.butVervallen.TabIndex = 11;
			this.butVervallen.Text = "Vervallen";
			this.butVervallen.Click += new System.EventHandler(this.butVervallen_Click);
			// 
			// butSluiten
			// 
			this.butSluiten.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butSluiten.Location = new System.Drawing.Point(646, 526);
			this.butSluiten.Name = "butSluiten";
			this.butSluiten.Size = new System.Drawing.Size(90, 23);
			this.butSluiten.TabIndex = 12;
			this.butSluiten.Text = "Sluiten";
			this.butSluiten.Click += new System.EventHandler(this.butSluiten_Click);
			// 
			// FormTransferReqDetail
			// 
			this.ClientSize = new System.Drawing.Size(744, 560);
			this.Controls.Add(this.lblNummer);
			this.Controls.Add(this.txtNummer);
			this.Controls.Add(this.lblStatus);
			this.Controls.Add(this.txtStatus);
			this.Controls.Add(this.rbCentraal);
			this.Controls.Add(this.rbIncidenteel);
			this.Controls.Add(this.lblKlantNr);
			this.Controls.Add(this.txtKlantNr);
			this.Controls.Add(this.butZoekKlant);
			this.Controls.Add(this.butKlantGegevens);
			this.Controls.Add(this.lblKlantNaam);
			this.Controls.Add(this.lblDatum);
			this.Controls.Add(this.dtDatum);
			this.Controls.Add(this.lblActie);
			this.Controls.Add(this.cbActie);
			this.Controls.Add(this.lblSnooze);
			this.Controls.Add(this.numSnooze);
			this.Controls.Add(this.butOpslaan);
			this.Controls.Add(this.tabArtikelen);
			this.Controls.Add(this.butGereed);
			this.Controls.Add(this.butVervallen);
			this.Controls.Add(this.butSluiten);
			this.Name = "FormTransferReqDetail";
			this.Text = "Doorvoeropdracht";
			this.Load += new System.EventHandler(this.FormTransferReqDetail_Load);
			((System.ComponentModel.ISupportInitialize)(this.numSnooze)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numAantal)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdRegels)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdModellen)).EndInit();
			this.tabArtikelen.ResumeLayout(false);
			this.tpArtikel.ResumeLayout(false);
			this.tpArtikel.PerformLayout();
			this.tpModel.ResumeLayout(false);
			this.tpModel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
