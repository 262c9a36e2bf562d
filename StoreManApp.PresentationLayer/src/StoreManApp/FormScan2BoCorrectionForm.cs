/*
 * Corrects a rejected scan message shown in a grid row. The caller sets CurDataRow before showing
 * the dialog. Load fills the labels from the row's cells and uses ErrorNumber to decide whether
 * the edited value is the order number or a store number. In the store case, the value can only be
 * chosen through FormStoreSelBrowse. OK writes only the values that differ from the row through
 * BlScan2Bo and reports through OpdrachtGewijzigd whether an update call returned true.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using StoreManApp.BusinessLayer;
using StoreManApp.PresentationLayer.Forms;
using DataRow = Xceed.Grid.DataRow;

namespace StoreManApp
{
	/// <summary>
	/// Corrigeert het opdrachtnummer (en de opmerking) van een afgekeurd scanbericht; bij een onbekend of
	/// afwijkend filiaal (5014, 5017, 5128, 5129) het filiaal, gekozen met FormStoreSelBrowse.
	/// </summary>
	public class FormScan2BoCorrectionForm : StoreManFormDialogBase
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label lblFout;
		private System.Windows.Forms.Label lblHuidig;
		private System.Windows.Forms.Label lblHuidigNr;
		private System.Windows.Forms.Label lblNieuw;
		private System.Windows.Forms.TextBox tbNieuwNr;
		private System.Windows.Forms.Label lblOpmerking;
		private System.Windows.Forms.TextBox tbOpmerking;
		private System.Windows.Forms.Button butOK;
		private System.Windows.Forms.Button butCancel;
		private System.Windows.Forms.Button butFiliaal;

		/// <summary>
		/// Must be set before Load. The code reads its cells ErrDescr, M_ScanCode, Remark,
		/// ErrorNumber, Scan2BoId and the store fields.
		/// </summary>
		private DataRow curDataRow;
		private bool opdrachtGewijzigd;
		/// <summary>
		/// Null means the order number is edited. Otherwise it holds the name of the store cell
		/// being corrected.
		/// </summary>
		private string storeField;

		public FormScan2BoCorrectionForm()
		{
			InitializeComponent();
			curDataRow = null;
			opdrachtGewijzigd = false;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		public DataRow CurDataRow
		{
			get { return curDataRow; }
			set { curDataRow = value; }
		}

		public bool OpdrachtGewijzigd
		{
			get { return opdrachtGewijzigd; }
		}

		/// <summary>
		/// Null and DBNull both become an empty string, so the later comparisons with text box
		/// contents work.
		/// </summary>
		private string CellText(string fieldName)
		{
			object value = curDataRow.Cells[fieldName].Value;
			return (value == null || value == DBNull.Value) ? string.Empty : value.ToString();
		}

		private void FormScan2BoCorrectionForm_Load(object sender, EventArgs e)
		{
			Text = GetString("AFGEKEURDEOPDRACHTENCORRIGEREN");
			lblHuidig.Text = GetString("HUIDIG") + " " + GetString("OPDRACHTNR1");
			lblNieuw.Text = GetString("OPDRACHTNR1");
			lblOpmerking.Text = GetString("OPMERKING");
			butOK.Text = GetString("OPSLAAN");
			butCancel.Text = GetString("ANNULEREN");

			lblFout.Text = CellText("ErrDescr");
			lblHuidigNr.Text = CellText("M_ScanCode");
			// The box starts with the current value, so leaving it untouched skips the update.
			tbNieuwNr.Text = lblHuidigNr.Text;
			tbOpmerking.Text = CellText("Remark");

			int errorNumber = (int)curDataRow.Cells["ErrorNumber"].Value;
			// 5014 and 5128 select the target store, 5017 and 5129 select the source store, and
			// any other number keeps the order-number mode.
			storeField = (errorNumber == 5014 || errorNumber == 5128) ? "M_TargetStoreNr"
				: (errorNumber == 5017 || errorNumber == 5129) ? "M_SourceStoreNr" : null;
			if (storeField != null)
			{
				lblHuidig.Text = GetString("HUIDIG") + " " + GetString("FILIAALNR");
				lblNieuw.Text = GetString("FILIAALNR");
				lblHuidigNr.Text = CellText(storeField);
				tbNieuwNr.Text = lblHuidigNr.Text;
				// Read-only, so a store number can only come from the browse button.
				tbNieuwNr.ReadOnly = true;
				butFiliaal.Visible = true;
			}
		}

		private void butFiliaal_Click(object sender, EventArgs e)
		{
			using (FormStoreSelBrowse browse = new FormStoreSelBrowse())
			{
				// A store is taken only when the browse dialog returns OK with a non-empty number.
				// The using block disposes the browse form.
				if (browse.ShowDialog(this) == DialogResult.OK && browse.StoreNumber.Length > 0)
					tbNieuwNr.Text = browse.StoreNumber;
			}
		}

		private void butOK_Click(object sender, EventArgs e)
		{
			// A blank value is refused and the dialog stays open.
			string nieuwNr = tbNieuwNr.Text.Trim();
			if (nieuwNr.Length == 0)
			{
				MessageBox.Show(GetString("GEENOPDRACHTNUMMERINGEGEVEN"));
				return;
			}
			int scan2BoId = (int)curDataRow.Cells["Scan2BoId"].Value;
			BlScan2Bo blScan2Bo = new BlScan2Bo();
			// The comparison is against the displayed current value. An unchanged value makes no
			// update call, and storeField decides which update runs.
			if (nieuwNr != lblHuidigNr.Text)
			{
				if (storeField == "M_TargetStoreNr")
					opdrachtGewijzigd = blScan2Bo.UpdateTargetStore(scan2BoId, nieuwNr);
				else if (storeField == "M_SourceStoreNr")
					opdrachtGewijzigd = blScan2Bo.UpdateSourceStore(scan2BoId, nieuwNr);
				else
					opdrachtGewijzigd = blScan2Bo.UpdateHeaderDocNo(scan2BoId, nieuwNr);
			}
			// The update call comes first in the expression, so it always runs. An earlier true
			// result is still kept.
			if (tbOpmerking.Text != CellText("Remark"))
				opdrachtGewijzigd = blScan2Bo.UpdateHeaderRemark(scan2BoId, tbOpmerking.Text) || opdrachtGewijzigd;
			// The dialog returns OK even when nothing changed or an update failed. The caller
			// tells these apart through OpdrachtGewijzigd.
			DialogResult = DialogResult.OK;
			Close();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblFout = new System.Windows.Forms.Label();
			this.lblHuidig = new System.Windows.Forms.Label();
			this.lblHuidigNr = new System.Windows.Forms.Label();
			this.lblNieuw = new System.Windows.Forms.Label();
			this.tbNieuwNr = new System.Windows.Forms.TextBox();
			this.lblOpmerking = new System.Windows.Forms.Label();
			this.tbOpmerking = new System.Windows.Forms.TextBox();
			this.butOK = new System.Windows.Forms.Button();
			this.butCancel = new System.Windows.Forms.Button();
			this.butFiliaal = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblFout
			// 
			this.lblFout.Location = new System.Drawing.Point(8, 8);
			this.lblFout.Name = "lblFout";
			this.lblFout.Size = new System.Drawing.Size(360, 32);
			// 
			// lblHuidig
			// 
			this.lblHuidig.Location = new System.Drawing.Point(8, 48);
			this.lblHuidig.Name = "lblHuidig";
			this.lblHuidig.Size = new System.Drawing.Size(130, 16);
			this.lblHuidig.Text = "Huidig opdrachtnr";
			// 
			// lblHuidigNr
			// 
			this.lblHuidigNr.Location = new System.Drawing.Point(144, 48);
			this.lblHuidigNr.Name = "lblHuidigNr";
			this.lblHuidigNr.Size = new System.Drawing.Size(220, 16);
			// 
			// lblNieuw
			// 
			this.lblNieuw.Location = new System.Drawing.Point(8, 76);
			this.lblNieuw.Name = "lblNieuw";
			this.lblNieuw.Size = new System.Drawing.Size(130, 16);
			this.lblNieuw.Text = "Opdrachtnr";
			// 
			// tbNieuwNr
			// 
			this.tbNieuwNr.Location = new System.Drawing.Point(144, 72);
			this.tbNieuwNr.Name = "tbNieuwNr";
			this.tbNieuwNr.Size = new System.Drawing.Size(120, 20);
			this.tbNieuwNr.TabIndex = 0;
			// 
			// lblOpmerking
			// 
			this.lblOpmerking.Location = new System.Drawing.Point(8, 104);
			this.lblOpmerking.Name = "lblOpmerking";
			this.lblOpmerking.Size = new System.Drawing.Size(130, 16);
			this.lblOpmerking.Text = "Opmerking";
			// 
			// tbOpmerking
			// 
			this.tbOpmerking.Location = new System.Drawing.Point(144, 100);
			this.tbOpmerking.Name = "tbOpmerking";
			this.tbOpmerking.Size = new System.Drawing.Size(220, 20);
			this.tbOpmerking.TabIndex = 1;
			// 
			// butOK
			// 
			this.butOK.Location = new System.Drawing.Point(208, 136);
			this.butOK.Name = "butOK";
			this.butOK.Size = new System.Drawing.Size(75, 23);
			this.butOK.TabIndex = 2;
			this.butOK.Text = "Opslaan";
			this.butOK.Click += new System.EventHandler(this.butOK_Click);
			// 
			// butCancel
			// 
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.Location = new System.Drawing.Point(289, 136);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(75, 23);
			this.butCancel.TabIndex = 3;
			this.butCancel.Text = "Annuleren";
			// 
			// butFiliaal
			// 
			this.butFiliaal.Location = new System.Drawing.Point(270, 71);
			this.butFiliaal.Name = "butFiliaal";
			this.butFiliaal.Size = new System.Drawing.Size(26, 22);
			this.butFiliaal.TabIndex = 4;
			this.butFiliaal.Text = "...";
			this.butFiliaal.Visible = false;
			this.butFiliaal.Click += new System.EventHandler(this.butFiliaal_Click);
			// 
			// FormScan2BoCorrectionForm
			// 
			this.AcceptButton = this.butOK;
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size(376, 168);
			this.Controls.Add(this.lblFout);
			this.Controls.Add(this.lblHuidig);
			this.Controls.Add(this.lblHuidigNr);
			this.Controls.Add(this.lblNieuw);
			this.Controls.Add(this.tbNieuwNr);
			this.Controls.Add(this.lblOpmerking);
			this.Controls.Add(this.tbOpmerking);
			this.Controls.Add(this.butOK);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.butFiliaal);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormScan2BoCorrectionForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Afgekeurde opdrachten corrigeren";
			this.Load += new System.EventHandler(this.FormScan2BoCorrectionForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
