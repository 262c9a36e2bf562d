/*
 * Shows Crystal Reports in an embedded viewer. A caller sets Report, and optionally
 * ParameterFields and a non-zero Status, then calls Start. The one-shot timer handler then loads
 * the report file from the ReportDir setting, logs every table of the report and its subreports on
 * to the database, and adds a logo parameter when the report declares one. Finally it hands the
 * document to the viewer. Two hidden buttons load fixed report files the same way, filtered on the
 * user's language. The one open ReportDocument is kept in mydoc and is closed before another is
 * loaded and when the form closes. IsBussy follows viewer rendering so closing can be refused.
 */
namespace StoreManApp
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using CrystalDecisions.CrystalReports.Engine;
	using CrystalDecisions.Shared;
	using CrystalDecisions.Windows.Forms;
	using LORROLIO.Support;
	using System.Text;  
	using LORROLIO.Support.DataLayer;
	using LORROLIO.Support.DataLayer.QueryManager;
	using LORROLIO.Support.LORROLIOSecurityExtenderInterface;
	using LORROLIO.Support.BusinessLayer;
	using LORROLIO.Support.Tools;
	using LORROLIO.Support.Tools.Licensing;
	using StoreManApp.PresentationLayer.Forms;
	using StoreManApp.BusinessLayer;

	/// <summary>
	/// Summary description for Overzichten.
	/// </summary>
	public class Overzichten : StoreManBaseForm
	{
		private System.Windows.Forms.Button butDesign;
		private System.ComponentModel.IContainer components = null;
		private bool bCheckBussy;
		/// <summary>
		/// Set true when a report is handed to the viewer or the viewer navigates, and set false on
		/// the viewer's next Paint. Read only by the Closing handler.
		/// </summary>
		private bool IsBussy;
		private System.Windows.Forms.Button butPrint;
		private CrystalDecisions.Windows.Forms.CrystalReportViewer crystalReportViewer1;
		private CrystalDecisions.Shared.ParameterFields parameterFields;
		private System.Windows.Forms.Button butSelRep;
		private System.Windows.Forms.Button button1;

		private LORROLIO.Support.LORROLIOSecurityExtenderInterface.SecurityDescriptor securityDescriptor1;
		private XQueryManagerFormsDirect myDirectQM;

		private CrystalDecisions.CrystalReports.Engine.ReportDocument mydoc;
		/// <summary>
		/// A non-zero value lets Start arm the timer. The timer handler resets it to 0 before
		/// loading, so each further load needs Status set again first.
		/// </summary>
		private int nStatus;
		private System.Timers.Timer AutoStartTimer;
		private BlReport theReport;
		private static BlReport staticReport;
		public int Status{ get { return nStatus; }	set	{	 nStatus = value;  }}
		
		public BlReport Report{ get { return theReport; }	set	{	 theReport = value;  }}
		

		public Overzichten()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			IsBussy = false;
			bCheckBussy = false;
			mydoc = null;
			nStatus = 0;
			theReport = null;
			parameterFields = null;

			//NC-settings:
			myDirectQM = new XQueryManagerFormsDirect();


		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// The timer and viewer are disposed directly because InitializeComponent never
				// adds them to components, which stays null.
				AutoStartTimer.Dispose();
				crystalReportViewer1.Dispose();
				if(components != null)
					components.Dispose();
				
				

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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Overzichten));
			this.butDesign = new System.Windows.Forms.Button();
			this.butPrint = new System.Windows.Forms.Button();
			this.crystalReportViewer1 = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
			this.butSelRep = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.securityDescriptor1 = new LORROLIO.Support.LORROLIOSecurityExtenderInterface.SecurityDescriptor();
			this.AutoStartTimer = new System.Timers.Timer();
			((System.ComponentModel.ISupportInitialize)(this.AutoStartTimer)).BeginInit();
			this.SuspendLayout();
			// 
			// butDesign
			// 
			this.butDesign.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.butDesign.Location = new System.Drawing.Point(16, 216);
			this.butDesign.Name = "butDesign";
			this.butDesign.TabIndex = 0;
			this.butDesign.Text = "Design";
			this.butDesign.Visible = false;
			this.butDesign.Click += new System.EventHandler(this.butDesign_Click);
			// 
			// butPrint
			// 
			this.butPrint.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.butPrint.Location = new System.Drawing.Point(104, 216);
			this.butPrint.Name = "butPrint";
			this.butPrint.TabIndex = 1;
			this.butPrint.Text = "Preview";
			this.butPrint.Visible = false;
			this.butPrint.Click += new System.EventHandler(this.butPrint_Click);
			// 
			// crystalReportViewer1
			// 
			this.crystalReportViewer1.ActiveViewIndex = -1;
			this.crystalReportViewer1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.crystalReportViewer1.DisplayGroupTree = false;
			this.crystalReportViewer1.Location = new System.Drawing.Point(8, 8);
			this.crystalReportViewer1.Name = "crystalReportViewer1";
			this.crystalReportViewer1.ReportSource = null;
			this.crystalReportViewer1.ShowRefreshButton = false;
			this.crystalReportViewer1.Size = new System.Drawing.Size(608, 296);
			this.crystalReportViewer1.TabIndex = 2;
			this.crystalReportViewer1.Load += new System.EventHandler(this.crystalReportViewer1_Load);
			this.crystalReportViewer1.Navigate += new CrystalDecisions.Windows.Forms.NavigateEventHandler(this.crystalReportViewer1_Navigate);
			this.crystalReportViewer1.Paint += new System.Windows.Forms.PaintEventHandler(this.crystalReportViewer1_Paint);
			this.crystalReportViewer1.HandleException += new CrystalDecisions.Windows.Forms.ExceptionEventHandler(this.crystalReportViewer1_HandleException);
			this.crystalReportViewer1.ReportRefresh += new CrystalDecisions.Windows.Forms.RefreshEventHandler(this.crystalReportViewer1_ReportRefresh);
			// 
			// butSelRep
			// 
			this.butSelRep.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.butSelRep.Location = new System.Drawing.Point(184, 216);
			this.butSelRep.Name = "butSelRep";
			this.butSelRep.Size = new System.Drawing.Size(88, 23);
			this.butSelRep.TabIndex = 3;
			this.butSelRep.Text = "Rollen";
			this.butSelRep.Visible = false;
			this.butSelRep.Click += new System.EventHandler(this.butSelRep_Click);
			// 
			// button1
			// 
			this.button1.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.button1.Location = new System.Drawing.Point(280, 216);
			this.button1.Name = "button1";
			this.button1.TabIndex = 4;
			this.button1.Text = "Werknr.";
			this.button1.Visible = false;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// AutoStartTimer
			// 
			this.AutoStartTimer.AutoReset = false;
			this.AutoStartTimer.SynchronizingObject = this;
			this.AutoStartTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.AutoStartTimer_Elapsed);
			// 
			// Overzichten
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(624, 310);
			this.Controls.Add(this.crystalReportViewer1);
			this.Controls.Add(this.butPrint);
			this.Controls.Add(this.butDesign);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.butSelRep);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Overzichten";
			this.Text = "Overzicht";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Overzichten_Closing);
			this.Load += new System.EventHandler(this.Overzichten_Load);
			((System.ComponentModel.ISupportInitialize)(this.AutoStartTimer)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void Overzichten_Load(object sender, System.EventArgs e)
		{
		
			SetFormTeksten();
		}
		
		/// <summary>
		/// With Status 0 nothing happens. AutoReset is false, so one Start gives one Elapsed after
		/// the default 100 ms interval. SynchronizingObject = this makes that handler run on the
		/// form's thread, where touching the viewer is allowed.
		/// </summary>
		public void Start()
		{
			if(nStatus != 0)
			{
				AutoStartTimer.Start();
			}
		}


		private void butDesign_Click(object sender, System.EventArgs e)
		{
			
		}

		private void butPrint_Click(object sender, System.EventArgs e)
		{
			

		}

		private void reportDocument1_InitReport(object sender, System.EventArgs e)
		{

		}

		private void crystalReportViewer1_Load(object sender, System.EventArgs e)
		{
		}

		private void butSelRep_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			
			string  reportsDir;
			reportsDir = GlobalSettings.GetAppSetting("ReportDir");
			LORROLIO.Support.BusinessLayer.SecurityCache securitycache = SecurityCache.GetInstance();
			// Closes the previous document before mydoc is pointed at the new one.
			CloseCurrentReport();
			ReportDocument newReportFile = new ReportDocument();
			mydoc = newReportFile;
			newReportFile.Load(reportsDir + "\\" + NC("GebrMetRol_nl.rpt"));

			// Each table gets the embedded server, database and login. Its location is then cut to
			// the text after the last dot, so db.dbo.Orders becomes Orders. With no dot,
			// LastIndexOf returns -1, +1 gives 0, and the whole name is kept.
			foreach(CrystalDecisions.CrystalReports.Engine.Table table in newReportFile.Database.Tables)
			{
					
				TableLogOnInfo logoninfo = table.LogOnInfo;
				logoninfo.ConnectionInfo.ServerName = EmbeddedCredentials.ServerName;
				logoninfo.ConnectionInfo.DatabaseName = EmbeddedCredentials.Database;
				logoninfo.ConnectionInfo.UserID = EmbeddedCredentials.UserId;
				logoninfo.ConnectionInfo.Password = EmbeddedCredentials.Password;
				table.ApplyLogOnInfo(logoninfo);

				//Er kan een fout optreden indien de prefix van de db-naam niet verwijderd wordt en het rapport snappt die prefix niet!
				table.Location = table.Location.Substring(table.Location.LastIndexOf(".")+1);
		
			}


			// Filters rows on the current user's language id from the security cache. The formula
			// is set on the viewer, not on the document.
			crystalReportViewer1.SelectionFormula = NC("{BoLanguageDesc.MsgLangIdDescr} = ") + securitycache.LanguageId.ToString();

			crystalReportViewer1.ReportSource = newReportFile;

			this.Cursor = Cursors.Default;
			


		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			
			string  reportsDir;
			
			reportsDir = GlobalSettings.GetAppSetting("ReportDir");
			LORROLIO.Support.BusinessLayer.SecurityCache securitycache = SecurityCache.GetInstance();
			CloseCurrentReport();
			ReportDocument newReportFile = new ReportDocument();
			mydoc = newReportFile;
			// Same steps as the roles report above, with a different report file.
			newReportFile.Load(reportsDir + "\\" + NC("EmpRep.rpt"));

			foreach(CrystalDecisions.CrystalReports.Engine.Table table in newReportFile.Database.Tables)
			{
					
				TableLogOnInfo logoninfo = table.LogOnInfo;
				logoninfo.ConnectionInfo.ServerName = EmbeddedCredentials.ServerName;
				logoninfo.ConnectionInfo.DatabaseName = EmbeddedCredentials.Database;
				logoninfo.ConnectionInfo.UserID = EmbeddedCredentials.UserId;
				logoninfo.ConnectionInfo.Password = EmbeddedCredentials.Password;
				table.ApplyLogOnInfo(logoninfo);

				//Er kan een fout optreden indien de prefix van de db-naam niet verwijderd wordt en het rapport snappt die prefix niet!
				table.Location = table.Location.Substring(table.Location.LastIndexOf(".")+1);
		
			}

			
			crystalReportViewer1.SelectionFormula = NC("{BoLanguageDesc.MsgLangIdDescr} = ") + securitycache.LanguageId.ToString();

			crystalReportViewer1.ReportSource = newReportFile;

			this.Cursor = Cursors.Default;
			
			
		}

		/// <summary>
		/// Applies ci to each table and tests it. Returns false at the first table that cannot
		/// connect; tables before it keep the new logon. A location whose first dot is at index 0
		/// or that has no dot stays unchanged.
		/// </summary>
		private bool ApplyLogon (ReportDocument cr, ConnectionInfo ci) 
		{ 
			TableLogOnInfo tli = new TableLogOnInfo(); 
			foreach(CrystalDecisions.CrystalReports.Engine.Table t in cr.Database.Tables) 
			{ 
				tli=t.LogOnInfo;
				tli.ConnectionInfo = ci;
				t.ApplyLogOnInfo(tli);
				if(t.TestConnectivity()) 
				{

					if (t.Location.IndexOf(".") > 0) 
					{
						t.Location = t.Location.Substring(t.Location.LastIndexOf(".")+1);
					}

					else
					{
						t.Location = t.Location;
					}
				} 
				else 
				{ 
					return false; 
				} 
			} 
			return true; 
		} 

		/// <summary>
		/// Builds one ConnectionInfo and applies it to the main report first, then to each
		/// subreport opened by name. It stops at the first failure, so true means every table in
		/// all of them connected.
		/// </summary>
		private bool Logon ( ReportDocument cr, string server, string db, string id, string pass) 
		{ 
			ConnectionInfo ci = new ConnectionInfo(); 
			ci.ServerName = server; 
			ci.DatabaseName = db; 
			ci.UserID = id; 
			ci.Password = pass; 
       
			if (ApplyLogon(cr, ci) == false)
			{
				return false;
			} 

			foreach (ReportObject ro in cr.ReportDefinition.ReportObjects) 
			{ 
				if (ro.Kind == ReportObjectKind.SubreportObject) 
				{ 
					SubreportObject so = (SubreportObject)ro; 
					if (ApplyLogon(cr.OpenSubreport(so.SubreportName),ci) == false) 
					{ 
						return false;
					} 
				}
			}
			return true;

		}

		private void AutoStartTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			bool land_present = false;
			if(nStatus != 0)
			{
				if(theReport != null)
				{
					// Cleared before any work so a repeated Start does not reload the report until
					// a caller sets Status again.
					Status = 0;
					this.Cursor = Cursors.WaitCursor;

					bool addParameter;
					string reportsDir, server, database, user, password;
					reportsDir = GlobalSettings.GetAppSetting("ReportDir");
					LORROLIO.Support.BusinessLayer.SecurityCache securitycache = SecurityCache.GetInstance();

					if(mydoc != null)
					{
						CloseCurrentReport();
					}
					mydoc = new ReportDocument();
					// ReportFileName is taken relative to the ReportDir setting.
					mydoc.Load(reportsDir + "\\" + theReport.ReportFileName);

					server = EmbeddedCredentials.ServerName;
					database = EmbeddedCredentials.Database;
					user = EmbeddedCredentials.UserId;
					password = EmbeddedCredentials.Password;
					// On logon failure only a message is shown; the viewer's ReportSource is not
					// reassigned.
					if (Logon(mydoc, server, database, user, password))
					{
						CrystalDecisions.CrystalReports.Engine.ParameterFieldDefinitions reportParameters = mydoc.DataDefinition.ParameterFields;
						crystalReportViewer1.SelectionFormula = theReport.SelectionFormula;
						
						// land_present records whether the report declares the logo parameter; the
						// loop stops at the first match.
						foreach (CrystalDecisions.CrystalReports.Engine.ParameterFieldDefinition rep in reportParameters)
						{
							
							if (rep.Name == NC("Logo"))
							{
								land_present = true;
								break;
							}
						}
						
						// With caller-supplied parameters, the logo value is added only when the
						// collection lacks it, so a logo the caller gave is kept. The collection
						// goes to the viewer even when the report has no logo parameter.
						if(parameterFields !=null)
						{
							if(land_present == true)
							{
								addParameter = true;
								foreach(CrystalDecisions.Shared.ParameterField pfields in parameterFields)
								{
									if(pfields.Name == NC("Logo"))
									{
										addParameter = false;
										break;
									}
								}

								if(addParameter)
								{
									ParameterDiscreteValue newParValue = new ParameterDiscreteValue();
									ParameterField newParField = new ParameterField();
									ParameterValues newParValues = new ParameterValues();
									// Uses the CrLogo setting when it exists; otherwise it uses
									// WhitePixel.jpg inside ReportDir.
									if(GlobalSettings.GetAppSetting("CrLogo") != null)
									{
										newParValue.Value = GlobalSettings.GetAppSetting("CrLogo");
									}
									else
									{
										newParValue.Value = GlobalSettings.GetAppSetting("ReportDir") + "\\" + "WhitePixel.jpg";
									}
									newParValues.Add(newParValue);
									newParField.ParameterFieldName = NC("Logo");
									newParField.CurrentValues = newParValues;
									parameterFields.Add(newParField);
								}
							}
							crystalReportViewer1.ParameterFieldInfo = parameterFields;
						
						}
						else
						{
							// With no caller parameters, a collection is built only when the
							// report needs the logo. Otherwise the viewer's ParameterFieldInfo is
							// left as it was.
							if(land_present == true)
							{
								// Kept in the field, so a later load on this form reuses it and
								// finds the logo already present.
								parameterFields = new ParameterFields();
								ParameterDiscreteValue newParValue = new ParameterDiscreteValue();
								ParameterField newParField = new ParameterField();
								ParameterValues newParValues = new ParameterValues();
								if(GlobalSettings.GetAppSetting("CrLogo") != null)
								{
									newParValue.Value = GlobalSettings.GetAppSetting("CrLogo");
								}
								else
								{
									newParValue.Value = GlobalSettings.GetAppSetting("ReportDir") + "\\" + "WhitePixel.jpg";
								}
								newParValues.Add(newParValue);
								newParField.ParameterFieldName = NC("Logo");
								newParField.CurrentValues = newParValues;
								parameterFields.Add(newParField);

								crystalReportViewer1.ParameterFieldInfo = parameterFields;
							}

						
						}

						// Marked busy before the viewer receives the report;
						// crystalReportViewer1_Paint clears it once the viewer draws.
						IsBussy = true;
						// Drill-down is turned on only for this selection option and explicitly
						// off for all others, so a previous report's setting does not carry over.
						if(theReport.ReportSelCritOptie.Equals(NC("EDD")))
						{
							crystalReportViewer1.EnableDrillDown = true;
						}
						else
						{
							crystalReportViewer1.EnableDrillDown = false;
						}
						
						// Shared across all instances of the form, and overwritten by whichever
						// form last showed a report.
						staticReport = theReport;
						crystalReportViewer1.ReportSource = mydoc;
					  
					}
					else
					{
						MessageBox.Show(NC("Report cannot be shown due to logon failure..."));
					}
				
				}
			}

		}

		private void Overzichten_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Closing is refused while busy only when bCheckBussy is true. In every other case
			// handlers are detached and the open report closed, and the close proceeds.
			if(bCheckBussy)
			{
				if(IsBussy)
				{
					e.Cancel = true;
					MessageBox.Show(GetString("WINDOWKANNIETGESLOTENWORDENVOORDATHETRAPPORTISAFGEWERKT"));	
				}
				else
				{
					MaakLos();
				}
			}
			else
			{
				MaakLos();
			}
		}

		private void crystalReportViewer1_ReportRefresh(object source, CrystalDecisions.Windows.Forms.ViewerEventArgs e)
		{

		}

		/// <summary>
		/// Collects report code, file name and selection formula, each skipped when Report is null,
		/// plus the viewer's user data and exception text, into one warning box. Handled = true
		/// tells the viewer the error is already dealt with.
		/// </summary>
		private void crystalReportViewer1_HandleException(object source, CrystalDecisions.Windows.Forms.ExceptionEventArgs e)
		{
			StringBuilder stbMessage = new StringBuilder();
			stbMessage.Append(GetString("ERISEENFOUTOPGETREDENINHETOVERZICHT") + "\n");
			stbMessage.Append(GetString("RAPORTCODE"));
			
			if(theReport != null)
				stbMessage.Append(theReport.ReportCode);
			stbMessage.Append("\n");
			stbMessage.Append(GetString("RAPORTFILE"));
				
			if(theReport != null)
				stbMessage.Append(theReport.ReportFileName);
			stbMessage.Append("\n");
			if(theReport != null && theReport.SelectionFormula != null)
			{
				stbMessage.Append(GetString("SELECTIE1"));
				stbMessage.Append(theReport.SelectionFormula);
				stbMessage.Append("\n");
			}
			if(e.UserData != null)
			{
				stbMessage.Append(NC("UserData: "));
				stbMessage.Append(e.UserData.ToString());
				stbMessage.Append("\n");

			}

			if(e.Exception != null)
			{
				stbMessage.Append(NC("Message: "));
				stbMessage.Append(e.Exception.Message);
				stbMessage.Append("\n");
			}
			e.Handled = true;
			MessageBox.Show(stbMessage.ToString(), GetString("FOUT1") , MessageBoxButtons.OK , MessageBoxIcon.Warning);

		}

		/// <summary>
		/// The viewer finishing a draw ends the busy state started by loading or navigating.
		/// </summary>
		private void crystalReportViewer1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			IsBussy = false;
			this.Cursor = Cursors.Default;
		}

		private void crystalReportViewer1_Navigate(object source, CrystalDecisions.Windows.Forms.NavigateEventArgs e)
		{
			// Page navigation counts as busy until the next Paint.
			this.Cursor = Cursors.AppStarting;
			IsBussy = true;
		}

		/// <summary>
		/// Set before Start to pass parameter values to the report. The timer handler may add the
		/// logo parameter to this same collection object.
		/// </summary>
		public CrystalDecisions.Shared.ParameterFields ParameterFields
		{
			get
			{
				return parameterFields;
			}
			set
			{
				parameterFields = value;

			}

		}


		#region Supporting funcs
		/// <summary>
		/// The title becomes the OVERZICHT text, followed by the report description when Report was
		/// set before the form loaded.
		/// </summary>
		private void SetFormTeksten()
		{
			butDesign.Text = NC("Design");
			butPrint.Text = NC("Preview");		
			butSelRep.Text = NC("Rollen");
			button1.Text = GetString("WERKNR");
			this.Text = GetString("OVERZICHT");
			if(theReport != null)
			{
				this.Text = this.Text + " - " + theReport.Description;
			}
		}

		
		#endregion

		/// <summary>
		/// Detaches the viewer and timer handlers so no event reaches the form as it closes, then
		/// closes the open report. Removing with a new delegate instance works because delegates
		/// compare by target and method.
		/// </summary>
		private void MaakLos()
		{
			
			crystalReportViewer1.Load -= new System.EventHandler(this.crystalReportViewer1_Load);
			crystalReportViewer1.Navigate -= new CrystalDecisions.Windows.Forms.NavigateEventHandler(this.crystalReportViewer1_Navigate);
			crystalReportViewer1.Paint -= new System.Windows.Forms.PaintEventHandler(this.crystalReportViewer1_Paint);
			crystalReportViewer1.HandleException -= new CrystalDecisions.Windows.Forms.ExceptionEventHandler(this.crystalReportViewer1_HandleException);
			crystalReportViewer1.ReportRefresh -= new CrystalDecisions.Windows.Forms.RefreshEventHandler(this.crystalReportViewer1_ReportRefresh);
			AutoStartTimer.Elapsed -= new System.Timers.ElapsedEventHandler(this.AutoStartTimer_Elapsed);
			CloseCurrentReport();
		}

		private void CloseCurrentReport()
		{
			if(mydoc != null)
			{
				mydoc.Close();
				// With mydoc null, a repeated call does nothing, so callers may invoke this freely
				// before loading another report.
				mydoc = null; // Make sure we release all resources
			}
		}
		

	}
}
