/*
 * Either creates a new inventory selection from the criteria in the item selector or shows the
 * criteria of an existing selection read-only. The caller sets InventoryId, InventorySelectionId
 * and ScreenMode before showing the dialog, because Load and the OK handler read them. In Review
 * mode, Load fetches the selection by id, writes its criteria into a label and swaps that label in
 * for the selector. In Add mode, OK turns the typed article group number and brand code into an id
 * and a name and calls CreateNew. On success it stores the new id in InventorySelectionId and
 * closes with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LORROLIO.Support.BusinessLayer;
using StoreManApp.BusinessLayer;

namespace StoreManApp.PresentationLayer.Forms
{
	/// <summary>
	/// Een selectie van een inventarisatie: aanmaken (merk, model, artikelgroep, kenmerk) of
	/// de criteria van een bestaande selectie bekijken.
	/// </summary>
	public class FormInventorySelectionDetails : StoreManFormDialogBase
	{
		/// <summary>
		/// Add shows the item selector and the OK button. Review hides both and disables the
		/// zero-stock checkbox.
		/// </summary>
		public enum ScreenModes
		{
			Add,
			Review
		}

		private System.ComponentModel.IContainer components = null;
		private StoreManApp.PresentationLayer.ItemSelector itemSelector;
		private System.Windows.Forms.CheckBox chkOok0;
		private System.Windows.Forms.Label lblSelectie;
		private System.Windows.Forms.Button butOK;
		private System.Windows.Forms.Button butCancel;

		/// <summary>
		/// -1 means the caller has not set a value.
		/// </summary>
		private int inventoryId;
		/// <summary>
		/// Read by Load in Review mode. After a successful Add it holds the id of the newly created
		/// selection.
		/// </summary>
		private int inventorySelectionId;
		private ScreenModes screenMode;

		public FormInventorySelectionDetails()
		{
			InitializeComponent();
			inventoryId = -1;
			inventorySelectionId = -1;
			screenMode = ScreenModes.Add;
			// The selector gets this form's resource manager, so both use the same one.
			itemSelector.ACARM = ACARM;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		public int InventoryId
		{
			get { return inventoryId; }
			set { inventoryId = value; }
		}

		public int InventorySelectionId
		{
			get { return inventorySelectionId; }
			set { inventorySelectionId = value; }
		}

		public ScreenModes ScreenMode
		{
			get { return screenMode; }
			set { screenMode = value; }
		}

		private void FormInventorySelectionDetails_Load(object sender, EventArgs e)
		{
			// Localised texts replace the designer's default captions.
			Text = GetString("SELECTIES");
			chkOok0.Text = GetString("OOK0REGELS");
			butOK.Text = GetString("OK");
			butCancel.Text = GetString("ANNULEREN");

			if (screenMode == ScreenModes.Review)
			{
				BlInventorySelection sel = new BlInventorySelection();
				BlMdseStructure mdse = new BlMdseStructure();
				// If the load fails, the label stays empty, but the screen still switches to the
				// review layout below.
				if (sel.LoadById(inventorySelectionId))
				{
					// The four characteristic values follow the KENMERKEN caption, separated by
					// spaces. The article group number appears only when MdseId is not -1 and that
					// structure loads; otherwise it shows as empty.
					lblSelectie.Text = string.Format("{0} {1}\n{2}: {3}\n{4}: {5}\n{6}: {7}\n{8}: {9} {10} {11} {12}",
						GetString("SELECTIE1"), sel.InventorySelectionNr,
						GetString("MERK"), sel.BrandName,
						GetString("MODEL"), sel.ModelName,
						GetString("ARTIKELGROEP"), sel.MdseId == -1 || !mdse.LoadById(sel.MdseId) ? string.Empty : mdse.MdseNumber,
						GetString("KENMERKEN"), sel.CharRefValue1, sel.CharRefValue2, sel.CharRefValue3, sel.CharRefValue4);
					chkOok0.Checked = sel.Include0Stock;
				}
				// The label has the same location and size as the selector, so exactly one of them
				// is shown.
				itemSelector.Visible = false;
				lblSelectie.Visible = true;
				chkOok0.Enabled = false;
				butOK.Visible = false;
				butCancel.Text = GetString("SLUITEN");
			}
		}

		private void butOK_Click(object sender, EventArgs e)
		{
			// The finally block restores the cursor even when a business-layer call throws.
			Cursor = Cursors.WaitCursor;
			try
			{
				BlInventorySelection sel = new BlInventorySelection();
				sel.InventoryId = inventoryId;
				int skuCount = 0;
				// the article group and brand as typed or chosen (ItemSelector fills MdseId only with an item)
				int mdseId = -1;
				// LoadByCodePart may return more rows than the exact number, so only a trimmed,
				// exact match counts. If several rows match, the last one wins.
				if (itemSelector.MdseNumber.Length > 0)
					foreach (System.Data.DataRow row in new BlMdseStructure().LoadByCodePart(itemSelector.MdseNumber, SecurityCache.GetInstance().LanguageId).Tables[0].Rows)
						if (row["MdseNumber"].ToString().Trim() == itemSelector.MdseNumber)
							mdseId = (int)row["MdseId"];
				// An empty string means no brand filter. Null marks a typed code that has not been
				// found yet and stays null when no brand row matches. For example, code "XY" with
				// no matching row keeps null and leads to the message below.
				string brandName = itemSelector.BrandCode.Length > 0 ? null : string.Empty;
				if (brandName == null)
					foreach (System.Data.DataRow row in new BlBrand().GetBrandsDs(false).Tables[0].Rows)
						if (row["BrandCode"].ToString().Trim() == itemSelector.BrandCode)
							brandName = row["BrandName"].ToString().Trim();
				// an unknown article group or brand selects nothing, never every article
				if ((itemSelector.MdseNumber.Length > 0 && mdseId == -1) || brandName == null)
					MessageBox.Show(GetString("GEENGEGEVENSBESCHIKBAAR"));
				else if (sel.CreateNew(brandName, itemSelector.ModelName, mdseId,
					itemSelector.CharTypeId, itemSelector.CharValue, -1, null, -1, null, -1, null,
					chkOok0.Checked, ref skuCount))
				{
					// The caller reads the new id through InventorySelectionId after the dialog
					// returns OK.
					inventorySelectionId = sel.InventorySelectionId;
					DialogResult = DialogResult.OK;
					Close();
				}
				else
				{
					// A failed CreateNew shows the same message as unknown criteria, and the
					// dialog stays open.
					MessageBox.Show(GetString("GEENGEGEVENSBESCHIKBAAR"));
				}
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.itemSelector = new StoreManApp.PresentationLayer.ItemSelector();
			this.chkOok0 = new System.Windows.Forms.CheckBox();
			this.lblSelectie = new System.Windows.Forms.Label();
			this.butOK = new System.Windows.Forms.Button();
			this.butCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// itemSelector
			// 
			this.itemSelector.Location = new System.Drawing.Point(8, 8);
			this.itemSelector.Name = "itemSelector";
			this.itemSelector.Size = new System.Drawing.Size(420, 150);
			this.itemSelector.TabIndex = 0;
			// 
			// lblSelectie
			// 
			this.lblSelectie.Location = new System.Drawing.Point(8, 8);
			this.lblSelectie.Name = "lblSelectie";
			this.lblSelectie.Size = new System.Drawing.Size(420, 150);
			this.lblSelectie.Visible = false;
			// 
			// chkOok0
			// 
			this.chkOok0.Location = new System.Drawing.Point(8, 166);
			this.chkOok0.Name = "chkOok0";
			this.chkOok0.Size = new System.Drawing.Size(250, 20);
			this.chkOok0.TabIndex = 1;
			this.chkOok0.Text = "Ook 0-regels";
			// 
			// butOK
			// 
			this.butOK.Location = new System.Drawing.Point(272, 196);
			this.butOK.Name = "butOK";
			this.butOK.Size = new System.Drawing.Size(75, 23);
			this.butOK.TabIndex = 2;
			this.butOK.Text = "OK";
			this.butOK.Click += new System.EventHandler(this.butOK_Click);
			// 
			// butCancel
			// 
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.Location = new System.Drawing.Point(353, 196);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(75, 23);
			this.butCancel.TabIndex = 3;
			this.butCancel.Text = "Annuleren";
			// 
			// FormInventorySelectionDetails
			// 
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size(436, 228);
			this.Controls.Add(this.itemSelector);
			this.Controls.Add(this.lblSelectie);
			this.Controls.Add(this.chkOok0);
			this.Controls.Add(this.butOK);
			this.Controls.Add(this.butCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormInventorySelectionDetails";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Selectie";
			this.Load += new System.EventHandler(this.FormInventorySelectionDetails_Load);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
