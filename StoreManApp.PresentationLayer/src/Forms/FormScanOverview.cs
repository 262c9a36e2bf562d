/*
 * Collects the filters for a scan-message report and passes them to a report viewer: a start date,
 * one message type, with or without details, and a set of statuses. On load the form restores the
 * user's saved detail choice and sets the date to a week back. Changing the detail radio saves
 * that choice again. The status checkboxes keep the Alle box in step with the four specific boxes.
 * The Overzicht button first asks for an output format, then builds the same filter values as
 * Crystal Reports parameter fields for a Windows printer or as SQL parameters for a receipt
 * printer.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using LORROLIO.Support.BusinessLayer;
using StoreManApp.BusinessLayer;

namespace StoreManApp.PresentationLayer.Forms
{
	public class FormScanOverview : StoreManBaseForm
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button button2;
		/// <summary>
		/// Default message-type choice. It has no branch of its own: the all-types code is used
		/// whenever none of the four specific radios is checked.
		/// </summary>
		private System.Windows.Forms.RadioButton rdAll;
		private System.Windows.Forms.RadioButton rdExtRecv;
		private System.Windows.Forms.RadioButton rdIntShip;
		private System.Windows.Forms.RadioButton rdIntRecv;
		private System.Windows.Forms.RadioButton rdInventory;
		private System.Windows.Forms.RadioButton rdWithDetails;
		private System.Windows.Forms.RadioButton rdNoDetails;
		private System.Windows.Forms.Button butOvz;
		private System.Windows.Forms.DateTimePicker dtVanaf;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.CheckBox cbRemoved;
		private System.Windows.Forms.CheckBox cbSaved;
		private System.Windows.Forms.CheckBox cbRejected;
		private System.Windows.Forms.CheckBox cbVerwerkt;
		/// <summary>
		/// Master status box. Checking it checks the four specific boxes, and unchecking any of
		/// those clears it, but unchecking it leaves the others as they are.
		/// </summary>
		private System.Windows.Forms.CheckBox cbAlle;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormScanOverview()
		{
			InitializeComponent();
			this.HasState = true;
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormScanOverview));
			this.label1 = new System.Windows.Forms.Label();
			this.dtVanaf = new System.Windows.Forms.DateTimePicker();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.rdInventory = new System.Windows.Forms.RadioButton();
			this.rdIntRecv = new System.Windows.Forms.RadioButton();
			this.rdIntShip = new System.Windows.Forms.RadioButton();
			this.rdExtRecv = new System.Windows.Forms.RadioButton();
			this.rdAll = new System.Windows.Forms.RadioButton();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.rdNoDetails = new System.Windows.Forms.RadioButton();
			this.rdWithDetails = new System.Windows.Forms.RadioButton();
			this.butOvz = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.cbRemoved = new System.Windows.Forms.CheckBox();
			this.cbSaved = new System.Windows.Forms.CheckBox();
			this.cbRejected = new System.Windows.Forms.CheckBox();
			this.cbVerwerkt = new System.Windows.Forms.CheckBox();
			this.cbAlle = new System.Windows.Forms.CheckBox();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label1.Location = new System.Drawing.Point(8, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(85, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Datum vanaf";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dtVanaf
			// 
			this.dtVanaf.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtVanaf.Location = new System.Drawing.Point(93, 8);
			this.dtVanaf.Name = "dtVanaf";
			this.dtVanaf.Size = new System.Drawing.Size(115, 20);
			this.dtVanaf.TabIndex = 1;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.rdInventory);
			this.groupBox1.Controls.Add(this.rdIntRecv);
			this.groupBox1.Controls.Add(this.rdIntShip);
			this.groupBox1.Controls.Add(this.rdExtRecv);
			this.groupBox1.Controls.Add(this.rdAll);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Location = new System.Drawing.Point(8, 40);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(200, 143);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Berichtensoort";
			// 
			// rdInventory
			// 
			this.rdInventory.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.rdInventory.Location = new System.Drawing.Point(8, 114);
			this.rdInventory.Name = "rdInventory";
			this.rdInventory.Size = new System.Drawing.Size(160, 24);
			this.rdInventory.TabIndex = 4;
			this.rdInventory.Text = "Inventarisatie";
			// 
			// rdIntRecv
			// 
			this.rdIntRecv.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.rdIntRecv.Location = new System.Drawing.Point(8, 90);
			this.rdIntRecv.Name = "rdIntRecv";
			this.rdIntRecv.Size = new System.Drawing.Size(160, 24);
			this.rdIntRecv.TabIndex = 3;
			this.rdIntRecv.Text = "Interne  ontvangsten";
			// 
			// rdIntShip
			// 
			this.rdIntShip.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.rdIntShip.Location = new System.Drawing.Point(8, 66);
			this.rdIntShip.Name = "rdIntShip";
			this.rdIntShip.Size = new System.Drawing.Size(160, 24);
			this.rdIntShip.TabIndex = 2;
			this.rdIntShip.Text = "Interne verzendingen";
			// 
			// rdExtRecv
			// 
			this.rdExtRecv.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.rdExtRecv.Location = new System.Drawing.Point(8, 42);
			this.rdExtRecv.Name = "rdExtRecv";
			this.rdExtRecv.Size = new System.Drawing.Size(160, 24);
			this.rdExtRecv.TabIndex = 1;
			this.rdExtRecv.Text = "Externe ontvangsten";
			// 
			// rdAll
			// 
			this.rdAll.Checked = true;
			this.rdAll.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.rdAll.Location = new System.Drawing.Point(8, 18);
			this.rdAll.Name = "rdAll";
			this.rdAll.Size = new System.Drawing.Size(160, 24);
			this.rdAll.TabIndex = 0;
			this.rdAll.TabStop = true;
			this.rdAll.Text = "Allemaal";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.rdNoDetails);
			this.groupBox2.Controls.Add(this.rdWithDetails);
			this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox2.Location = new System.Drawing.Point(8, 191);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(200, 72);
			this.groupBox2.TabIndex = 3;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Detaillering";
			// 
			// rdNoDetails
			// 
			this.rdNoDetails.Checked = true;
			this.rdNoDetails.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.rdNoDetails.Location = new System.Drawing.Point(8, 40);
			this.rdNoDetails.Name = "rdNoDetails";
			this.rdNoDetails.Size = new System.Drawing.Size(149, 24);
			this.rdNoDetails.TabIndex = 1;
			this.rdNoDetails.TabStop = true;
			this.rdNoDetails.Text = "Zonder details";
			this.rdNoDetails.CheckedChanged += new System.EventHandler(this.rdNoDetails_CheckedChanged);
			// 
			// rdWithDetails
			// 
			this.rdWithDetails.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.rdWithDetails.Location = new System.Drawing.Point(8, 16);
			this.rdWithDetails.Name = "rdWithDetails";
			this.rdWithDetails.Size = new System.Drawing.Size(149, 24);
			this.rdWithDetails.TabIndex = 0;
			this.rdWithDetails.Text = "Met details";
			// 
			// butOvz
			// 
			this.butOvz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butOvz.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butOvz.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.butOvz.Location = new System.Drawing.Point(53, 422);
			this.butOvz.Name = "butOvz";
			this.butOvz.Size = new System.Drawing.Size(75, 23);
			this.butOvz.TabIndex = 4;
			this.butOvz.Text = "&Overzicht";
			this.butOvz.Click += new System.EventHandler(this.butOvz_Click);
			// 
			// button2
			// 
			this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.button2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.button2.Location = new System.Drawing.Point(133, 422);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(75, 23);
			this.button2.TabIndex = 5;
			this.button2.Text = "&Sluiten";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.cbRemoved);
			this.groupBox3.Controls.Add(this.cbSaved);
			this.groupBox3.Controls.Add(this.cbRejected);
			this.groupBox3.Controls.Add(this.cbVerwerkt);
			this.groupBox3.Controls.Add(this.cbAlle);
			this.groupBox3.Location = new System.Drawing.Point(8, 271);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(200, 133);
			this.groupBox3.TabIndex = 6;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Status";
			// 
			// cbRemoved
			// 
			this.cbRemoved.AutoSize = true;
			this.cbRemoved.Checked = true;
			this.cbRemoved.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbRemoved.Location = new System.Drawing.Point(26, 106);
			this.cbRemoved.Name = "cbRemoved";
			this.cbRemoved.Size = new System.Drawing.Size(143, 17);
			this.cbRemoved.TabIndex = 4;
			this.cbRemoved.Text = "Niet verwerkt, verwijderd";
			this.cbRemoved.UseVisualStyleBackColor = true;
			this.cbRemoved.CheckedChanged += new System.EventHandler(this.cbStatus_CheckedChanged);
			// 
			// cbSaved
			// 
			this.cbSaved.AutoSize = true;
			this.cbSaved.Checked = true;
			this.cbSaved.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbSaved.Location = new System.Drawing.Point(26, 85);
			this.cbSaved.Name = "cbSaved";
			this.cbSaved.Size = new System.Drawing.Size(136, 17);
			this.cbSaved.TabIndex = 3;
			this.cbSaved.Text = "Niet verwerkt, bewaard";
			this.cbSaved.UseVisualStyleBackColor = true;
			this.cbSaved.CheckedChanged += new System.EventHandler(this.cbStatus_CheckedChanged);
			// 
			// cbRejected
			// 
			this.cbRejected.AutoSize = true;
			this.cbRejected.Checked = true;
			this.cbRejected.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbRejected.Location = new System.Drawing.Point(26, 64);
			this.cbRejected.Name = "cbRejected";
			this.cbRejected.Size = new System.Drawing.Size(143, 17);
			this.cbRejected.TabIndex = 2;
			this.cbRejected.Text = "Niet verwerkt, afgekeurd";
			this.cbRejected.UseVisualStyleBackColor = true;
			this.cbRejected.CheckedChanged += new System.EventHandler(this.cbStatus_CheckedChanged);
			// 
			// cbVerwerkt
			// 
			this.cbVerwerkt.AutoSize = true;
			this.cbVerwerkt.Checked = true;
			this.cbVerwerkt.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbVerwerkt.Location = new System.Drawing.Point(26, 43);
			this.cbVerwerkt.Name = "cbVerwerkt";
			this.cbVerwerkt.Size = new System.Drawing.Size(68, 17);
			this.cbVerwerkt.TabIndex = 1;
			this.cbVerwerkt.Text = "Verwerkt";
			this.cbVerwerkt.UseVisualStyleBackColor = true;
			this.cbVerwerkt.CheckedChanged += new System.EventHandler(this.cbStatus_CheckedChanged);
			// 
			// cbAlle
			// 
			this.cbAlle.AutoSize = true;
			this.cbAlle.Checked = true;
			this.cbAlle.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbAlle.Location = new System.Drawing.Point(8, 20);
			this.cbAlle.Name = "cbAlle";
			this.cbAlle.Size = new System.Drawing.Size(43, 17);
			this.cbAlle.TabIndex = 0;
			this.cbAlle.Text = "Alle";
			this.cbAlle.UseVisualStyleBackColor = true;
			this.cbAlle.CheckedChanged += new System.EventHandler(this.cbAlle_CheckedChanged);
			// 
			// FormScanOverview
			// 
			this.AcceptButton = this.butOvz;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(216, 452);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.butOvz);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.dtVanaf);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(226, 354);
			this.Name = "FormScanOverview";
			this.Text = "Scan overzichten";
			this.Load += new System.EventHandler(this.FormScanOverview_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

        private void button2_Click(object sender, System.EventArgs e)
        {
			this.Close();
        }

        public override void SetInitialState()
        {
            base.SetInitialState();
            // de maten van het ontwerp, geschaald zoals de lettertypes de knoppen schaalden (Overzicht is 75 x 23 in het ontwerp)
            float x = butOvz.Width / 75f, y = butOvz.Height / 23f;
            // The designed size is scaled by how much the Overzicht button grew. For example, if
            // the button is now 94 x 29, x = 94/75 and y = 29/23, so the form becomes 283 x 615,
            // each value truncated.
            this.Size = new Size((int)(226 * x), (int)(488 * y));
            this.Location = new System.Drawing.Point(10, 10);
        }

		/// <summary>
		/// The detail choice is restored before the texts are set and the date is defaulted.
		/// </summary>
		private void FormScanOverview_Load(object sender, System.EventArgs e)
		{
			SecurityCache oCache = SecurityCache.GetInstance();
			AppSettingsStoreMan appSets = new AppSettingsStoreMan();
			string strDetSel = appSets.GetValue(AppSettings.SettingType.User, oCache.EmployeeId, NC("Reports"), NC("ReportDetails"), NC("T")).ToString();// with or without details as a default
			// Checking rdWithDetails unchecks rdNoDetails in the same group, which raises
			// rdNoDetails_CheckedChanged and writes the same preference straight back. A stored
			// value other than the "with details" code selects Zonder details.
			this.rdWithDetails.Checked = (strDetSel==NC("T"));
            SetFormTeksten();
			DateTime dToday = DateTime.Now;
			// Dropping the time of day makes the start date fall on midnight. At 14:30 on the 10th
			// of a month the picker shows 00:00 on the 3rd, and AddDays carries the date back
			// across month and year boundaries.
			DateTime dWeekAgo = new DateTime(dToday.Year, dToday.Month, dToday.Day);
			dWeekAgo = dWeekAgo.AddDays(-7.0);
			this.dtVanaf.Value = dWeekAgo;
		}

		/// <summary>
		/// Nothing is gathered until the output format is chosen. After that, only the
		/// WindowsPrinter and ReceiptPrinter types produce a report; any other type just disposes
		/// the format dialog.
		/// </summary>
		private void butOvz_Click(object sender, System.EventArgs e)
		{
			FormSelectOutputFormat frm = new FormSelectOutputFormat();
			// Cancelling disposes the format dialog here, because the Dispose at the end of the
			// method is skipped by the return.
			if(frm.ShowDialog()!=DialogResult.OK)
			{
				frm.Dispose();
				return;
			}

			DateTime dDateFrom = this.dtVanaf.Value;
			string strScanMsgCod;
			// Each specific radio maps to one message code, which both branches below pass as
			// msgCod.
			if(this.rdExtRecv.Checked)
				strScanMsgCod = NC("O");
			else if(this.rdIntShip.Checked)
				strScanMsgCod = NC("F");
			else if(this.rdIntRecv.Checked)
				strScanMsgCod = NC("J");
			else if(this.rdInventory.Checked)
				strScanMsgCod = NC("I");
			else
				strScanMsgCod = NC("ALL");

			bool bWithDetails;
			if(this.rdWithDetails.Checked)
				bWithDetails = true;
			else
				bWithDetails = false;
			string strReportCode;
			// The detail choice only picks the report code here. The receipt-printer branch also
			// sends it as @Details.
			if (bWithDetails) 
				strReportCode = NC("ScanDetail");
			else
				strReportCode = NC("ScanNoDet");

			// Status selection
			string strSelStatus;
			// The status list is a comma-separated string of quoted names. With Alle checked, all
			// four names are used no matter how the other boxes stand.
			if( cbAlle.Checked )
				strSelStatus = NC("'Completed', 'Retry Later', 'Retry Never','Rejected'");
			else
			{
				// Each checked box appends its quoted name followed by a comma. With Verwerkt and
				// Afgekeurd checked this gives 'Completed','Rejected', and the final comma is then
				// removed. If no box is checked, the string stays empty and is passed on as such.
				strSelStatus = "";
				if( cbVerwerkt.Checked )
					strSelStatus += NC("'Completed',");
				if( cbSaved.Checked )
					strSelStatus += NC("'Retry Later',");
				if( cbRemoved.Checked )
					strSelStatus += NC("'Retry Never',");
				if( cbRejected.Checked )
					strSelStatus += NC("'Rejected',");
				if( strSelStatus.Length > 0 )
					strSelStatus = strSelStatus.Remove( strSelStatus.Length - 1, 1 );
			}

			if (frm.PrinterType == FormSelectOutputFormat.PrinterTypes.WindowsPrinter)
			{
				SecurityCache oCache = SecurityCache.GetInstance();
                int intLanguageId = oCache.LanguageId;

				// Print the report
				AutoReportBase rep = new AutoReportBase();
				rep.ReportCode = strReportCode;
				rep.MdiParent = this.MdiParent;
				rep.ACARM = this.ACARM;

				// set selection info
				BlRepSelCrits selCrits = rep.SelCrits;
				// A report may define only some of these criteria, so each one is filled in only
				// if a criterion with that name exists.
				if( selCrits != null )
				{
					if( selCrits.Contains(NC("LanguageId")) )
					{
						BlRepSelCrit blrsc = selCrits["LanguageId"]; 
						blrsc.Value = oCache.LanguageId.ToString();
					}
					if( selCrits.Contains(NC("DateFrom")) )
					{
						BlRepSelCrit blrsc = selCrits["DateFrom"]; 
						blrsc.Value = dDateFrom;
					}
					if( selCrits.Contains(NC("msgCod")) )
					{
						BlRepSelCrit blrsc = selCrits["msgCod"]; 
						blrsc.Value = strScanMsgCod;
					}
				}

				// Parameters
				CrystalDecisions.Shared.ParameterFields parameters = new CrystalDecisions.Shared.ParameterFields();
				// Query 1
				CrystalDecisions.Shared.ParameterDiscreteValue pDiscreteValue = null;
				CrystalDecisions.Shared.ParameterField pField = null;
				CrystalDecisions.Shared.ParameterValues pValues = null;
				// DateFrom
				pDiscreteValue = new CrystalDecisions.Shared.ParameterDiscreteValue();
				pDiscreteValue.Value = dDateFrom;
				pValues = new CrystalDecisions.Shared.ParameterValues();
				pValues.Add(pDiscreteValue);
				pField = new CrystalDecisions.Shared.ParameterField();
				pField.ParameterFieldName = NC("@DateFrom");
				pField.CurrentValues = pValues;
				parameters.Add(pField);
				// msgCod
				pDiscreteValue = new CrystalDecisions.Shared.ParameterDiscreteValue();
				pDiscreteValue.Value = strScanMsgCod;
				pValues = new CrystalDecisions.Shared.ParameterValues();
				pValues.Add(pDiscreteValue);
				pField = new CrystalDecisions.Shared.ParameterField();
				pField.ParameterFieldName = NC("@msgCod");
				pField.CurrentValues = pValues;
				parameters.Add(pField);
				// Selected Statusses
				pDiscreteValue = new CrystalDecisions.Shared.ParameterDiscreteValue();
				pDiscreteValue.Value = strSelStatus;
				pValues = new CrystalDecisions.Shared.ParameterValues();
				pValues.Add(pDiscreteValue);
				pField = new CrystalDecisions.Shared.ParameterField();
				pField.ParameterFieldName = NC("@SelStatus");
				pField.CurrentValues = pValues;
				parameters.Add(pField);

				// LanguageId
				pDiscreteValue = new CrystalDecisions.Shared.ParameterDiscreteValue();
				pDiscreteValue.Value = intLanguageId;
				pValues = new CrystalDecisions.Shared.ParameterValues();
				pValues.Add(pDiscreteValue);
				pField = new CrystalDecisions.Shared.ParameterField();
				pField.ParameterFieldName = NC("@LanguageId");
				pField.CurrentValues = pValues;
				parameters.Add(pField);

				rep.ParameterFields = parameters;
				
				// The selection formula is taken from the criteria after they were filled in
				// above, so it reflects this form's values.
				if(selCrits != null)
				{
					string selStr = selCrits.GetSelectionFormula();
					rep.SelectionFormula = selCrits.GetSelectionFormula();
				}
				rep.ShowReport();
			}
			else if (frm.PrinterType == FormSelectOutputFormat.PrinterTypes.ReceiptPrinter)
			{
				SecurityCache oCache = SecurityCache.GetInstance();
                int intLanguageId = oCache.LanguageId;
                
				// Print the report
				AutoReportLinePrinter rep = new AutoReportLinePrinter();
				rep.ReportCode = strReportCode;
				rep.MdiParent = this.MdiParent;
				rep.ACARM = this.ACARM;

				// Sql parameters for LP
				ArrayList arSqlParams = new ArrayList();
				// The line printer gets the same four filters as typed SqlParameters, plus
				// @Details as 1 or 0.
				SqlParameter spDateFrom = new SqlParameter();
				spDateFrom.ParameterName = NC("@DateFrom");
				spDateFrom.SqlDbType = SqlDbType.DateTime;
				spDateFrom.Value = dDateFrom;
				arSqlParams.Add(spDateFrom);
				// msgCod
				SqlParameter spmsgCod = new SqlParameter();
				spmsgCod.ParameterName = NC("@msgCod");
				spmsgCod.SqlDbType = SqlDbType.VarChar;
				spmsgCod.Value = strScanMsgCod;
				arSqlParams.Add(spmsgCod);
				// Status
				SqlParameter spSelStatus = new SqlParameter();
				spSelStatus.ParameterName = NC("@SelStatus");
				spSelStatus.SqlDbType = SqlDbType.VarChar;
				spSelStatus.Value = strSelStatus;
				arSqlParams.Add(spSelStatus);
				// LanguageId
				SqlParameter spLanguageId = new SqlParameter();
				spLanguageId.ParameterName = NC("@LanguageId");
				spLanguageId.SqlDbType = SqlDbType.Int;
				spLanguageId.Value = oCache.LanguageId;
				arSqlParams.Add(spLanguageId);

                int intDet = (bWithDetails) ? 1 : 0;
                
                SqlParameter spDet = new SqlParameter();
                spDet.ParameterName = NC("@Details");
                spDet.SqlDbType = SqlDbType.Int;
                spDet.Value = intDet;
                arSqlParams.Add(spDet);

				// This replaces the report code set above. The detail level reaches this report
				// only through @Details.
				rep.ReportCode = NC("LPRep2");
				rep.Parameters = arSqlParams;
				rep.ShowReport();
			}
			// Reached after either printer branch, or when no branch matched, so the format dialog
			// is disposed on every path that did not return early.
			frm.Dispose();
		}

        /// <summary>
        /// Replaces each designer text with the value GetString returns for its key. It is called
        /// once from the Load handler.
        /// </summary>
        private void SetFormTeksten() 
		{
			this.label1.Text = GetString("DATUMVANAF");
			this.groupBox1.Text = GetString("BERICHTENSOORT");
			this.rdInventory.Text = GetString("INVENTARISATIE");
			this.rdIntRecv.Text = GetString("INTERNEONTVANGSTEN1");
			this.rdIntShip.Text = GetString("INTERNEVERZENDINGEN");
			this.rdExtRecv.Text = GetString("EXTERNEONTVANGSTEN");
			this.rdAll.Text = GetString("ALLEMAAL");
			this.groupBox2.Text = GetString("DETAILLERING");
			this.rdNoDetails.Text = GetString("ZONDERDETAILS");
			this.rdWithDetails.Text = GetString("METDETAILS");
			this.butOvz.Text = GetString("&OVERZICHT");
			this.button2.Text = GetString("&SLUITEN");
			this.Text = GetString("SCANOVERZICHTEN");
			this.groupBox3.Text = GetString("STATUS");
			this.cbVerwerkt.Text = GetString("VERWERKT1");
			this.cbRemoved.Text = GetString("NIETVERWERKTVERWIJDERD");
			this.cbSaved.Text = GetString("NIETVERWERKTBEWAARD");
			this.cbRejected.Text = GetString("NIETVERWERKTAFGEKEURD");
			this.cbAlle.Text = GetString("ALLE");
		}

		/// <summary>
		/// This handler is attached only to rdNoDetails, but it fires both when rdNoDetails is
		/// checked and when it is unchecked, so every switch between the two detail radios is
		/// saved. The value written is the code that the Load handler compares against.
		/// </summary>
		private void rdNoDetails_CheckedChanged(object sender, System.EventArgs e)
		{
			// user setting
			AppSettingsStoreMan appSets = new AppSettingsStoreMan();
			string strDetSel;
			SecurityCache oCache = SecurityCache.GetInstance();
			if( this.rdWithDetails.Checked )
				strDetSel =  NC("T") ; // with or without details as a default
			else
				strDetSel =  NC("F") ;
			appSets.SetValue( AppSettings.SettingType.User,
				oCache.EmployeeId,
				NC("Reports"),
				NC("ReportDetails"),
				strDetSel);
		}

		/// <summary>
		/// Only the checked state propagates. Checking the four boxes one by one does not re-check
		/// Alle.
		/// </summary>
		private void cbAlle_CheckedChanged(object sender, System.EventArgs e)
		{
			if( this.cbAlle.Checked )
			{
				this.cbVerwerkt.Checked = true;
				this.cbSaved.Checked = true;
				this.cbRemoved.Checked = true;
				this.cbRejected.Checked = true;
			}
		}

		/// <summary>
		/// Shared by the four specific status boxes. Checking a box has no effect here, which is
		/// why Alle's cascade does not loop back.
		/// </summary>
		private void cbStatus_CheckedChanged(object sender, System.EventArgs e)
		{
			CheckBox cbCurrChecked = (CheckBox)sender;
			if( cbCurrChecked.Checked == false )
				this.cbAlle.Checked = false;
		}

	}
}
