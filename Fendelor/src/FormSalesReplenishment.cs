/*
 * Lets the user print the sales replenishment report, either as a Crystal report on a Windows
 * printer or as a line-printer report, after picking the output format in a dialog. On load it
 * checks BlGeneral.IsOstDatabaseAvailable: if that fails, a red message takes the details
 * checkbox's place and the report button is disabled. The details checkbox starts from a
 * per-employee user setting, and every change is saved back. Whichever report runs gets its state
 * as the @Details parameter.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace StoreManApp
{
	/// <summary>
	/// Report Verkoop Aanvulling (alleen t.b.v. openstore)
	/// </summary>
	public class FormSalesReplenishment : StoreManApp.PresentationLayer.Forms.StoreManBaseForm
	{
		private System.Windows.Forms.Button btnKnop;
		private System.Windows.Forms.CheckBox cbDetails;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Label lblMelding;
		private System.Windows.Forms.Button btnSortering;
		private System.ComponentModel.Container components = null;

		public FormSalesReplenishment()
		{
			InitializeComponent();
			
			// Outside design mode the form is flagged as having state to restore, which
			// SetInitialState below works with.
			if (!DesignMode)
				
			{
				// To restore state
				HasState = true;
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

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.btnKnop = new System.Windows.Forms.Button();
            this.cbDetails = new System.Windows.Forms.CheckBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblMelding = new System.Windows.Forms.Label();
            this.btnSortering = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnKnop
            // 
            this.btnKnop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnKnop.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnKnop.Location = new System.Drawing.Point(95, 55);
            this.btnKnop.Name = "btnKnop";
            this.btnKnop.Size = new System.Drawing.Size(75, 24);
            this.btnKnop.TabIndex = 0;
            this.btnKnop.Text = "Overzicht";
            this.btnKnop.Click += new System.EventHandler(this.btnKnop_Click);
            // 
            // cbDetails
            // 
            this.cbDetails.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbDetails.Location = new System.Drawing.Point(12, 16);
            this.cbDetails.Name = "cbDetails";
            this.cbDetails.Size = new System.Drawing.Size(236, 24);
            this.cbDetails.TabIndex = 1;
            this.cbDetails.Text = "Afdrukken met artikelinformatie";
            this.cbDetails.CheckedChanged += new System.EventHandler(this.cbDetails_CheckedChanged);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnClose.Location = new System.Drawing.Point(179, 56);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Sluiten";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblMelding
            // 
            this.lblMelding.ForeColor = System.Drawing.Color.Red;
            this.lblMelding.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblMelding.Location = new System.Drawing.Point(11, 17);
            this.lblMelding.Name = "lblMelding";
            this.lblMelding.Size = new System.Drawing.Size(237, 23);
            this.lblMelding.TabIndex = 3;
            // 
            // btnSortering
            // 
            this.btnSortering.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSortering.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnSortering.Location = new System.Drawing.Point(11, 55);
            this.btnSortering.Name = "btnSortering";
            this.btnSortering.Size = new System.Drawing.Size(75, 24);
            this.btnSortering.TabIndex = 4;
            this.btnSortering.Text = "Sortering...";
            this.btnSortering.Click += new System.EventHandler(this.btnSortering_Click);
            // 
            // FormSalesReplenishment
            // 
            this.AcceptButton = this.btnClose;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(264, 86);
            this.Controls.Add(this.btnSortering);
            this.Controls.Add(this.lblMelding);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.cbDetails);
            this.Controls.Add(this.btnKnop);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(272, 120);
            this.Name = "FormSalesReplenishment";
            this.Text = "Aanvuloverzicht verkopen";
            this.Load += new System.EventHandler(this.FormSalesReplenishment_Load);
            this.ResumeLayout(false);

		}

		#region Event Handlers

		/// <summary>
		/// Load disables this button when the Ost database is unavailable, so Print is normally
		/// reached only when it is available.
		/// </summary>
		private void btnKnop_Click(object sender, System.EventArgs e)
		{
			Print();

		}

		#endregion

		#region Methods
		/// <summary>
		/// Builds a report only when the output-format dialog returns OK. A Windows printer gets
		/// report code CRSalesRpl with Crystal parameter fields, and any other printer type gets
		/// LPSalesRpl with SQL parameters. Both receive the same two values: the current user's
		/// language id and the details flag. The dialog is disposed in both cases.
		/// </summary>
		private void Print()
		{
			string reportCode = NC("Unknown");

			int languageId = (int)LORROLIO.Support.BusinessLayer.BlLanguage.LanguageIds.Dutch;
			
			PresentationLayer.Forms.FormSelectOutputFormat printerTypeForm = new PresentationLayer.Forms.FormSelectOutputFormat();
			LORROLIO.Support.BusinessLayer.SecurityCache aSecCache = LORROLIO.Support.BusinessLayer.SecurityCache.GetInstance();
			// The Dutch default set above is replaced by the security cache's language before
			// either branch reads languageId.
			languageId = aSecCache.LanguageId;
			if (printerTypeForm.ShowDialog() == DialogResult.OK)
			{
				if (printerTypeForm.PrinterType == PresentationLayer.Forms.FormSelectOutputFormat.PrinterTypes.WindowsPrinter)
				{
					reportCode = NC("CRSalesRpl");
					PresentationLayer.AutoReportBase report  = new PresentationLayer.AutoReportBase();
					report.ReportCode = reportCode;
					report.MdiParent = MdiParent;
					report.ACARM = ACARM;
					BusinessLayer.BlRepSelCrits selCrits = report.SelCrits;
					// A LanguageId selection criterion is updated only when the report defines
					// one; otherwise only the @LanguageId parameter field carries the language.
					if (selCrits != null && selCrits.Contains(NC("LanguageId")))
					{
						BusinessLayer.BlRepSelCrit selCrit = selCrits["LanguageId"];
						selCrit.Value = aSecCache.LanguageId.ToString();
					}
					// Each Crystal parameter needs its own ParameterField, ParameterDiscreteValue
					// and ParameterValues, so new objects are created for @Details rather than
					// changing the ones already added for @LanguageId.
					CrystalDecisions.Shared.ParameterFields paramFields = new CrystalDecisions.Shared.ParameterFields();
					CrystalDecisions.Shared.ParameterDiscreteValue paramDiscreteValue = new CrystalDecisions.Shared.ParameterDiscreteValue();
					CrystalDecisions.Shared.ParameterField paramField = new CrystalDecisions.Shared.ParameterField();
					CrystalDecisions.Shared.ParameterValues currentValues = new CrystalDecisions.Shared.ParameterValues();
					paramDiscreteValue.Value = languageId;
					currentValues.Add(paramDiscreteValue);
					paramField.ParameterFieldName = NC("@LanguageId");
					paramField.CurrentValues = currentValues;
					paramFields.Add(paramField);

					paramDiscreteValue = new CrystalDecisions.Shared.ParameterDiscreteValue();
					paramField = new CrystalDecisions.Shared.ParameterField();

					currentValues = new CrystalDecisions.Shared.ParameterValues();

					// Crystal receives the details flag as a bool, while the line-printer branch
					// converts it to an int.
					paramDiscreteValue.Value = cbDetails.Checked;
					currentValues.Add(paramDiscreteValue);
					paramField.ParameterFieldName = NC("@Details");
					paramField.CurrentValues = currentValues;
					paramFields.Add(paramField);

					report.ParameterFields = paramFields;
					// The selection formula is taken only after the LanguageId criterion above has
					// been updated, so it reflects the user's language.
					if (selCrits != null)
					{
						report.SelectionFormula = selCrits.GetSelectionFormula();
					}
					report.ShowReport();
				}
				else
			 {
				 reportCode = NC("LPSalesRpl");
				 languageId = aSecCache.LanguageId;

				 PresentationLayer.AutoReportLinePrinter arlp = new PresentationLayer.AutoReportLinePrinter();
				 arlp.ReportCode = reportCode;
				 arlp.MdiParent = MdiParent;
				 arlp.ACARM = ACARM;
				 System.Data.SqlClient.SqlParameter _sqlParamDescr;

				 ArrayList _pars = new ArrayList();
				 _sqlParamDescr = new System.Data.SqlClient.SqlParameter();
				 _sqlParamDescr.ParameterName = NC("@languageId");
				 _sqlParamDescr.SqlDbType = System.Data.SqlDbType.Int;
				 _sqlParamDescr.Value = languageId;
				 _pars.Add(_sqlParamDescr);
				
				 // The SQL parameter is typed Int, so a checked box becomes 1 and an unchecked one
				 // 0.
				 int details = cbDetails.Checked ? 1 : 0;
				 _sqlParamDescr = new System.Data.SqlClient.SqlParameter();
				 _sqlParamDescr.ParameterName = NC("@Details");
				 _sqlParamDescr.SqlDbType = System.Data.SqlDbType.Int;
				 _sqlParamDescr.Value = details;
				 _pars.Add(_sqlParamDescr);

				 arlp.ReportCode = reportCode;
				 arlp.Parameters = _pars;
				 arlp.ShowReport();
			 }
			}
			printerTypeForm.Dispose();

		}
		
		#endregion

		#region Vertaaltekens
		private void FormSalesReplenishment_Load(object sender, 
			System.EventArgs e)
		{
			SetFormTeksten();
			// lblMelding and cbDetails occupy almost the same spot, so each branch shows exactly
			// one of them.
			if (BusinessLayer.BlGeneral.IsOstDatabaseAvailable())
			{
				lblMelding.Visible = false;
				cbDetails.Visible = true;
				cbDetails.Enabled = true;
				
				LORROLIO.Support.BusinessLayer.SecurityCache aSecCache = LORROLIO.Support.BusinessLayer.SecurityCache.GetInstance();
				BusinessLayer.AppSettingsStoreMan settings = new BusinessLayer.AppSettingsStoreMan();
				// The box is checked only when the stored Reports/ReportDetails value equals the T
				// marker; any other value leaves it unchecked. If this changes Checked,
				// cbDetails_CheckedChanged fires and writes the same value back.
				string details = settings.GetValue((int)LORROLIO.Support.BusinessLayer.AppSettings.SettingType.User, aSecCache.EmployeeId, NC("Reports"), NC("ReportDetails"), NC("T")).ToString();
				cbDetails.Checked = details == NC("T");
			}
			else
			{
				lblMelding.Visible = true;
				cbDetails.Visible = false;
				cbDetails.Enabled = false;
				lblMelding.Text = GetString("OPENSTOREGEGEVENSNIETBESCHIKBAAR"); 
				btnKnop.Enabled = false;
			}

		}
		#endregion

		#region State*
		/// <summary>
		/// For example, a width of 260 becomes 272 and a width of 300 stays 300, while the height
		/// is always forced to 120, which matches MinimumSize.
		/// </summary>
		public override void SetInitialState()
			{
				// not narrower than the buttons' row as the form scaled it to its font (Mono's is wider)
				Size = new System.Drawing.Size(Math.Max(272, Width), 120);

				// Always call the State Machine after setting 
				// Initial State
				base.SetInitialState();
			}
		#endregion

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}

        private void SetFormTeksten()
        {
            btnKnop.Text = GetString("OVERZICHT");
            cbDetails.Text = GetString("AFDRUKKENMETARTIKELINFORMATIE");
            btnClose.Text = GetString("SLUITEN");
            this.Text = GetString("AANVULOVERZICHTVERKOPEN");
            btnSortering.Text = GetString("SORTERING") + "...";
        }

		/// <summary>
		/// Saves T or F under the current employee's Reports/ReportDetails user setting, the same
		/// key Load reads, so the choice is restored the next time the form opens.
		/// </summary>
		private void cbDetails_CheckedChanged(object sender, System.EventArgs e)
		{
			BusinessLayer.AppSettingsStoreMan settings = new BusinessLayer.AppSettingsStoreMan();
			string details;
			if (cbDetails.Checked)
			{
				details = NC("T");
			}
			else

			{
				details = NC("F");
			}
			LORROLIO.Support.BusinessLayer.SecurityCache aSecCache = LORROLIO.Support.BusinessLayer.SecurityCache.GetInstance();
			settings.SetValue((int)LORROLIO.Support.BusinessLayer.AppSettings.SettingType.User, aSecCache.EmployeeId, NC("Reports"), NC("ReportDetails"), details);
		}

		/// <summary>
		/// The sort dialog runs modally, nothing is read back from it here, and it is disposed as
		/// soon as it closes.
		/// </summary>
		private void btnSortering_Click(object sender, System.EventArgs e)
		{
		 PresentationLayer.Forms.FormSalesReplSort frm = new PresentationLayer.Forms.FormSalesReplSort(); 
			frm.ShowDialog();
			frm.Dispose();

		}
	}
}
