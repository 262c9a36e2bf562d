/*
 * Shows a stored report in a Crystal Reports viewer. A caller sets Report, and optionally
 * ParameterFields, before the form loads. The Load handler sets the caption and then loads the
 * report file from the configured report directory. It logs on every table of the main report and
 * of each subreport with one set of connection details. Only when all of that succeeds does it
 * hand the document to the viewer, together with the selection formula, parameters and drill-down
 * setting. The loaded document is kept in a field so Dispose can detach, close and release it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using LORROLIO.Support.Tools;
using LORROLIO.Support.Tools.Licensing;
using LORROLIO.Support.BusinessLayer;

using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Windows.Forms;

using StoreManApp.BusinessLayer;

namespace StoreManApp.PresentationLayer.Forms
{
	public class FormShowReport : StoreManBaseForm
	{
		private CrystalReportViewer crystalReportViewer1;
		private System.ComponentModel.Container components = null;
		private StoreManApp.BusinessLayer.BlReport theReport;
		private CrystalDecisions.Shared.ParameterFields parameterFields;
		private CrystalDecisions.CrystalReports.Engine.ReportDocument reportDocument;
		private int		nStatus;

		/// <summary>
		/// Must be assigned before the form loads, because ShowReport reads its file name,
		/// selection formula and criteria option.
		/// </summary>
		public StoreManApp.BusinessLayer.BlReport Report
		{
			get { return theReport; }
			set { theReport = value; }
		}

		public int Status
		{
			get { return nStatus; }
			set { nStatus = value; }
		}

		public void Start()
		{
		}

		public FormShowReport()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			theReport = null;
			parameterFields = null;
			nStatus = 0;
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
				if (reportDocument != null)
				{
					// The viewer's source is cleared first so it no longer points at the document
					// being closed.
					crystalReportViewer1.ReportSource = null;
					reportDocument.Close();
					reportDocument.Dispose();
					reportDocument = null;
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormShowReport));
			this.crystalReportViewer1 = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
			this.SuspendLayout();
			// 
			// crystalReportViewer1
			// 
			this.crystalReportViewer1.AccessibleDescription = resources.GetString("crystalReportViewer1.AccessibleDescription");
			this.crystalReportViewer1.AccessibleName = resources.GetString("crystalReportViewer1.AccessibleName");
			this.crystalReportViewer1.ActiveViewIndex = -1;
			this.crystalReportViewer1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("crystalReportViewer1.Anchor")));
			this.crystalReportViewer1.AutoScroll = ((bool)(resources.GetObject("crystalReportViewer1.AutoScroll")));
			this.crystalReportViewer1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("crystalReportViewer1.AutoScrollMargin")));
			this.crystalReportViewer1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("crystalReportViewer1.AutoScrollMinSize")));
			this.crystalReportViewer1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("crystalReportViewer1.BackgroundImage")));
			this.crystalReportViewer1.DisplayBackgroundEdge = ((bool)(resources.GetObject("crystalReportViewer1.DisplayBackgroundEdge")));
			this.crystalReportViewer1.DisplayGroupTree = ((bool)(resources.GetObject("crystalReportViewer1.DisplayGroupTree")));
			this.crystalReportViewer1.DisplayToolbar = ((bool)(resources.GetObject("crystalReportViewer1.DisplayToolbar")));
			this.crystalReportViewer1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("crystalReportViewer1.Dock")));
			this.crystalReportViewer1.Enabled = ((bool)(resources.GetObject("crystalReportViewer1.Enabled")));
			this.crystalReportViewer1.EnableDrillDown = ((bool)(resources.GetObject("crystalReportViewer1.EnableDrillDown")));
			this.crystalReportViewer1.Font = ((System.Drawing.Font)(resources.GetObject("crystalReportViewer1.Font")));
			this.crystalReportViewer1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("crystalReportViewer1.ImeMode")));
			this.crystalReportViewer1.Location = ((System.Drawing.Point)(resources.GetObject("crystalReportViewer1.Location")));
			this.crystalReportViewer1.Name = "crystalReportViewer1";
			this.crystalReportViewer1.ReportSource = null;
			this.crystalReportViewer1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("crystalReportViewer1.RightToLeft")));
			this.crystalReportViewer1.ShowCloseButton = ((bool)(resources.GetObject("crystalReportViewer1.ShowCloseButton")));
			this.crystalReportViewer1.ShowExportButton = ((bool)(resources.GetObject("crystalReportViewer1.ShowExportButton")));
			this.crystalReportViewer1.ShowGotoPageButton = ((bool)(resources.GetObject("crystalReportViewer1.ShowGotoPageButton")));
			this.crystalReportViewer1.ShowGroupTreeButton = ((bool)(resources.GetObject("crystalReportViewer1.ShowGroupTreeButton")));
			this.crystalReportViewer1.ShowPageNavigateButtons = ((bool)(resources.GetObject("crystalReportViewer1.ShowPageNavigateButtons")));
			this.crystalReportViewer1.ShowPrintButton = ((bool)(resources.GetObject("crystalReportViewer1.ShowPrintButton")));
			this.crystalReportViewer1.ShowRefreshButton = ((bool)(resources.GetObject("crystalReportViewer1.ShowRefreshButton")));
			this.crystalReportViewer1.ShowTextSearchButton = ((bool)(resources.GetObject("crystalReportViewer1.ShowTextSearchButton")));
			this.crystalReportViewer1.ShowZoomButton = ((bool)(resources.GetObject("crystalReportViewer1.ShowZoomButton")));
			this.crystalReportViewer1.Size = ((System.Drawing.Size)(resources.GetObject("crystalReportViewer1.Size")));
			this.crystalReportViewer1.TabIndex = ((int)(resources.GetObject("crystalReportViewer1.TabIndex")));
			this.crystalReportViewer1.Visible = ((bool)(resources.GetObject("crystalReportViewer1.Visible")));
			// 
			// FormShowReport
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.crystalReportViewer1);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "FormShowReport";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Load += new System.EventHandler(this.FormShowReport_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void FormShowReport_Load(object sender, System.EventArgs e)
		{
			SetFormTeksten();

			try
			{
				ShowReport();
			}
			catch(Exception ex)
			{
				// Any exception from loading or logon is reported here, and the form stays open
				// with an empty viewer because ReportSource is only set at the end of ShowReport.
				MessageBox.Show(ex.Message);
			}
		}
		#region Instellingen

		private void ShowReport()
		{
			// The cursor is restored in the finally block, so it resets even when loading throws.
			this.Cursor = Cursors.WaitCursor;

			try
			{
				//Haal logon info uit de ingebouwde gegevens
				string sServer;
				string sDB;
				string sID;
				string sPass;
				string sReportDir = GlobalSettings.GetAppSetting("ReportDir");
				SecurityCache.GetInstance();
				CrystalDecisions.CrystalReports.Engine.ReportDocument cr = new ReportDocument();
				// The document is stored in the field before Load runs, so Dispose still closes it
				// if Load or logon fails.
				reportDocument = cr;

				//Only for 1 report
				cr.Load(sReportDir + "\\" + theReport.ReportFileName);

				sServer = EmbeddedCredentials.ServerName;
				sDB = EmbeddedCredentials.Database;
				sID = EmbeddedCredentials.UserId;
				sPass = EmbeddedCredentials.Password;

				if (Logon(cr, sServer, sDB, sID, sPass))
				{
					crystalReportViewer1.SelectionFormula = theReport.SelectionFormula;

					// The viewer's parameter info is replaced only when the caller supplied
					// fields.
					if(parameterFields != null)
					{
						crystalReportViewer1.ParameterFieldInfo = parameterFields;
					}

					// Drill-down is enabled only when the criteria option equals NC("EDD"); any
					// other value disables it.
					if (theReport.ReportSelCritOptie.Equals(NC("EDD")))
					{
						crystalReportViewer1.EnableDrillDown = true;
					}
					else
					{
						crystalReportViewer1.EnableDrillDown = false;
					}

					crystalReportViewer1.ReportSource = cr;
				}
				else
				{
					MessageBox.Show(NC("Report cannot be shown due to logon failure..."));
				}
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		private bool ApplyLogon(CrystalDecisions.CrystalReports.Engine.ReportDocument cr,
			CrystalDecisions.Shared.ConnectionInfo ci)
		{
			CrystalDecisions.Shared.TableLogOnInfo logoninfo = new CrystalDecisions.Shared.TableLogOnInfo();

			//loop de tafels af van het report met alle nieuwe connection info
			foreach(CrystalDecisions.CrystalReports.Engine.Table crt in cr.Database.Tables)
			{
				// The table's existing logon info is reused, so only its connection info changes.
				logoninfo = crt.LogOnInfo;
				logoninfo.ConnectionInfo = ci;
				crt.ApplyLogOnInfo(logoninfo);

				// The loop stops at the first table that fails the connectivity test, so later
				// tables keep their old logon.
				if (crt.TestConnectivity())
				{
					// The part before the last dot is dropped; for example, "db.dbo.Items" becomes
					// "Items". A location with no dot, or whose first dot is at position 0, is
					// left unchanged.
					if (crt.Location.IndexOf(".")>0)
						crt.Location = crt.Location.Substring(crt.Location.LastIndexOf(".") + 1);
					else
						crt.Location = crt.Location;
				}
				else
					return false;
			}
			return true;
		}


		private bool Logon(CrystalDecisions.CrystalReports.Engine.ReportDocument cr, string server, string db, 
			string id, string pass)
		{
			CrystalDecisions.Shared.ConnectionInfo ci = new CrystalDecisions.Shared.ConnectionInfo();
			ci.ServerName = server;
			ci.DatabaseName = db;
			ci.UserID = id;
			ci.Password = pass;
      
			//log het hoofdreport aan
			if(!ApplyLogon(cr, ci))
				return false;

			//loop alle objecten af van het report en check op subreports
			foreach(CrystalDecisions.CrystalReports.Engine.ReportObject crmainreport in cr.ReportDefinition.ReportObjects)
			{
				//if subreport 
				if(crmainreport.Kind == CrystalDecisions.Shared.ReportObjectKind.SubreportObject)
				{
					CrystalDecisions.CrystalReports.Engine.SubreportObject crSubreport = 
						(CrystalDecisions.CrystalReports.Engine.SubreportObject)crmainreport;

					//log het subreport aan
					if(!ApplyLogon(cr.OpenSubreport(crSubreport.SubreportName), ci))
						return false;
				}
			}
			return true;
		}

		#endregion

		#region Set Teksten

		private void SetFormTeksten()
		{
			this.Text = GetString ("OVERZICHT");
		}

		/// <summary>
		/// This is optional and is read only inside ShowReport, so it must be set before the form
		/// loads.
		/// </summary>
		public CrystalDecisions.Shared.ParameterFields ParameterFields
		{
			get { return parameterFields; }
			set { parameterFields = value; }
		}
		#endregion
	}
}
