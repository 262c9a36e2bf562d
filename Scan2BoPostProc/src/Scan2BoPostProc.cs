/*
 * Runs a one-shot post-processing pass for scanner sessions and shows the result in a Windows
 * Forms window. Main starts the form, and a 500 ms timer then fires once. The timer checks program
 * and SQL Server compatibility and calls Naverwerking, which builds the grid columns, loads the
 * session table through BlScan2BoPostProc and shows the sessions that have counted lines.
 * CheckResult then scans the filled grid and sets bFouten. The timer handler uses that flag with
 * the two auto-close settings to either exit after two seconds or enable the close button.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.Common;
using System.Data.SqlClient;
using Xceed.Grid;
using LORROLIO.Support.BusinessLayer;
//from Business package
using System.Data;
//from Dataset 
using LORROLIO.Support.PresentationLayer;
//from Businessobjecten->Presentationlayer
using LORROLIO.Support.DataLayer.QueryManager;
//from QueryManager -> Dataobjects
using LORROLIO.Support.Tools;
using System.Threading;


namespace Scan2BoPostProc
{
	public class Scan2BoPostProc : LORROLIOFormBase
	{
		private static System.Collections.ArrayList SessionsToProcess;
		private System.Data.DataSet SessionDs;
		private System.Windows.Forms.Label lblMelding;
		private System.Windows.Forms.Timer timer1;
		private Xceed.Grid.GridControl gridControl1;
		private Xceed.Grid.ColumnManagerRow columnManagerRow1;
		private Xceed.Grid.DataRow dataRowTemplate1;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.PictureBox pbError;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Both flags come from app settings in the constructor and are read only in timer1_Tick.
		/// </summary>
		private bool bAutoCloseOnError, bAutoCloseOnSuccess;
		/// <summary>
		/// Set by CheckResult when any grid row has rejected lines, and read by timer1_Tick after
		/// Naverwerking returns.
		/// </summary>
		private bool bFouten;

		public Scan2BoPostProc()
		{
			bFouten = false;
			// autoclose bij succes
			string AutoCloseOnSuccessOption = GlobalSettings.GetAppSetting("AutoCloseOnSuccess");
			bAutoCloseOnSuccess = false;

			// A missing setting returns null and leaves the flag false; a present value is
			// uppercased, so "yes" and "Yes" both match what NC returns for "YES".
			if (AutoCloseOnSuccessOption != null)
				if (AutoCloseOnSuccessOption.ToUpper().Equals(NC("YES")))
					bAutoCloseOnSuccess = true;

			// autoclose bij fouten
			string AutoCloseOnErrorOption = GlobalSettings.GetAppSetting("AutoCloseOnError");
			bAutoCloseOnError = false;

			if (AutoCloseOnErrorOption != null)
				if (AutoCloseOnErrorOption.ToUpper().Equals(NC("YES")))
					bAutoCloseOnError = true;

			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if(disposing)
				if (components != null)
					components.Dispose();

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Scan2BoPostProc));
            this.lblMelding = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.gridControl1 = new Xceed.Grid.GridControl();
            this.dataRowTemplate1 = new Xceed.Grid.DataRow();
            this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
            this.btnClose = new System.Windows.Forms.Button();
            this.pbError = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbError)).BeginInit();
            this.SuspendLayout();
            // 
            // lblMelding
            // 
            this.lblMelding.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMelding.BackColor = System.Drawing.Color.Transparent;
            this.lblMelding.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblMelding.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblMelding.Location = new System.Drawing.Point(45, 186);
            this.lblMelding.Name = "lblMelding";
            this.lblMelding.Size = new System.Drawing.Size(497, 36);
            this.lblMelding.TabIndex = 3;
            this.lblMelding.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // gridControl1
            // 
            this.gridControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridControl1.BackgroundImageStyle = Xceed.Grid.ImageStyle.NoScaling;
            this.gridControl1.DataRowTemplate = this.dataRowTemplate1;
            this.gridControl1.FixedHeaderRows.Add(this.columnManagerRow1);
            this.gridControl1.Location = new System.Drawing.Point(0, -1);
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.ReadOnly = true;
            this.gridControl1.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.gridControl1.Size = new System.Drawing.Size(542, 182);
            this.gridControl1.TabIndex = 4;
            this.gridControl1.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            // 
            // dataRowTemplate1
            // 
            this.dataRowTemplate1.BackColor = System.Drawing.Color.Transparent;
            this.dataRowTemplate1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            // 
            // columnManagerRow1
            // 
            this.columnManagerRow1.BackColor = System.Drawing.Color.Transparent;
            this.columnManagerRow1.Height = 30;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Enabled = false;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Location = new System.Drawing.Point(478, 223);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(64, 23);
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = "Sluiten";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // pbError
            // 
            this.pbError.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pbError.Image = ((System.Drawing.Image)(resources.GetObject("pbError.Image")));
            this.pbError.Location = new System.Drawing.Point(12, 191);
            this.pbError.Name = "pbError";
            this.pbError.Size = new System.Drawing.Size(27, 27);
            this.pbError.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbError.TabIndex = 7;
            this.pbError.TabStop = false;
            this.pbError.Visible = false;
            // 
            // Scan2BoPostProc
            // 
            this.AcceptButton = this.btnClose;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(545, 251);
            this.ControlBox = false;
            this.Controls.Add(this.pbError);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.lblMelding);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Scan2BoPostProc";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Verwerking ingelezen handterminalgegevens";
            this.Load += new System.EventHandler(this.Scan2BoPostProc_Load);
            this.Closing += new CancelEventHandler(this.Scan2BoPostProc_Closing);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbError)).EndInit();
            this.ResumeLayout(false);

        }

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		public static void Main(string[] args)
		{
			LORROLIO.Support.Tools.LORROLIOException.UnhandledExceptionManager.AddHandler();
			Application.EnableVisualStyles();
			Application.DoEvents();
			Xceed.Grid.Licenser.LicenseKey = "XCEED-GRID-LICENSE-KEY";

			SessionsToProcess = new System.Collections.ArrayList();

			// Each command-line argument is added in order as one string entry.
			foreach (string sSessionArg in args)
			{
				SessionsToProcess.Add(sSessionArg);
			}

			Application.Run(new Scan2BoPostProc());
			
		}



		//#region Init
		//-------------------------------------------------------------------
		private void timer1_Tick(object sender, System.EventArgs e)
		//-------------------------------------------------------------------
		{
			// The timer is enabled in InitializeComponent, so this handler first runs 500 ms after
			// the message loop starts, once the form is on screen; stopping it first keeps the
			// work from repeating on later ticks.
			timer1.Stop();	// one time only !

			//check vereiste sqlserver
			BlProgramCompatibility Bl = new BlProgramCompatibility();
			Bl.ACARM = base.ACARM;
			Bl.ProgramName = NC("Scan2BoPostProc");
			// An incompatible program version shows the business object's message and leaves the
			// handler before any processing.
			if (Bl.IsCompatibleSpecific == false)
			{
				MessageBox.Show(Bl.GetErrorMessage());
				Application.Exit();
				return;
			}

			if(Bl.IsSqlVersionOK == false)
			{
				System.Text.StringBuilder message= new System.Text.StringBuilder(GetString("s2bppReq1"));
				message.Append(Bl.MinVersion);
				message.Append(GetString("s2bppUwVersie"));
				message.Append(Bl.CurrentVersion);
				message.Append(" ");
				message.Append(Bl.CurrentSP);
				message.Append(GetString("s2bppWarnSysb"));
				MessageBox.Show(message.ToString());
				Application.Exit();
				return;
			}

			Naverwerking();

			if (bFouten) // er waren fouten
			{
				if (bAutoCloseOnError) // bij fouten automatisch afsluiten
				{
					// Sleep blocks the UI thread, so the filled grid and message stay visible for
					// two seconds before the application exits.
					System.Threading.Thread.Sleep(2000);
					Application.Exit();
				}
				else // fouten, maar autoclose bij fouten uitgezet
				{
					// The button starts disabled in the designer; it is also the form's Accept and
					// Cancel button, so Enter or Escape closes the window once it is enabled.
					btnClose.Enabled = true;
					btnClose.Select();
				}
			}
			else // hier is geen enkele fout gemeld
			{
				if (bAutoCloseOnSuccess) // direct afsluiten bij succes
				{
					System.Threading.Thread.Sleep(2000);
					Application.Exit();
				}
				else // wel succes, maar autoclose bij succes is uit
				{
					btnClose.Enabled = true;
					btnClose.Select();
				}
			}
		}
		//#endregion Init

		//#region NaverwerkingScannen
		//----------------------------------------------------------
		private void Naverwerking()
		//----------------------------------------------------------
		{
			//#region init
			SessionDs = new DataSet();

			// The sound plays before the query runs, then InitGrid must create the columns before
			// vwAlleSessies adds rows keyed by those column names.
			PlSounds.Play(PlSounds.LORROLIOSoundEvents.TransferComplete);
			InitGrid();

			// Paints the empty grid now, because the query that follows blocks the UI thread.
			gridControl1.Update();
			// get sessies
			vwAlleSessies();

			CheckResult();

		}
		//#endregion NaverwerkingScannen

		//#region vwAlleSessies
		//----------------------------------------------------------
		private void vwAlleSessies()
		//----------------------------------------------------------
		{

			// Toon bezig met verwerken
			lblMelding.Text = GetString("BEZIGMETVERWERKEN");
			// Forces the busy text to paint before the blocking database call.
			lblMelding.Update();

			Cursor = System.Windows.Forms.Cursors.WaitCursor;



			SecurityCache PacaSecurity = SecurityCache.GetInstance();
			int iLangId = PacaSecurity.LanguageId;

			BlScan2BoPostProc blc = new BlScan2BoPostProc();
			// Passes -1 as the session id and the user's language id from the security cache.
			SessionDs = blc.Naverwerking (-1, iLangId);
	
			// Only the last result table the procedure returns is shown; earlier result sets are
			// ignored.
			int iIndex = SessionDs.Tables.Count-1;

			Application.DoEvents();
			Cursor = System.Windows.Forms.Cursors.Default;

			Thread.Sleep(300);
			Application.DoEvents();

			int iCount;
			Xceed.Grid.DataRow dr;
			int iRetval;

			foreach (System.Data.DataRow d in SessionDs.Tables[iIndex].Rows)
			{
				 // Sessions with no lines are skipped: AmountOK 3 and AmountNOK 0 gives 3 and a
				 // row is shown, while 0 and 0 shows nothing.
				 iCount= (int)d["AmountNOK"] + (int)d["AmountOK"];
				 if (iCount>0)
				 {
					dr = gridControl1.DataRows.AddNew();
					dr.Cells ["SessionId"].Value = (int)d["SessionId"];
					dr.Cells ["Scan2BoId"].Value = (int)d["Scan2BoId"];
					dr.Cells ["AmountOK"].Value = (int)d["AmountOK"];
					dr.Cells ["AmountNOK"].Value = (int)d["AmountNOK"];
				    dr.Cells ["ScanMessageCodeDesc"].Value = d["ScanMessageCodeDesc"];
					dr.Cells ["InsertionDate"].Value = d["InsertionDate"];
					// A numeric Result maps to text: "0" shows OK1 and any other number such as
					// "2" shows AFGEKEURD, while non-numeric text is shown as it is.
					if (Int32.TryParse(d["Result"].ToString(), out iRetval))
					{
						if (iRetval == 0)
						{
							dr.Cells ["Result"].Value = GetString("OK1");
						}
						else
						{
							dr.Cells ["Result"].Value = GetString("AFGEKEURD");
						}
					}
					else
					{
						dr.Cells ["Result"].Value = d["Result"];
					}
					dr.EndEdit();
					dr.BringIntoView();
				 }
			}

			// This tests the source table's row count, not the rows added, so a table holding only
			// zero-count sessions still appends KLAAR1 to the busy text.
			if (SessionDs.Tables[iIndex].Rows.Count>0)
			{
				lblMelding.Text += GetString("KLAAR1");
				lblMelding.Update();
				Thread.Sleep(200);
			}
			else
			{
				lblMelding.Text = string.Empty;
				lblMelding.Update();
			}

		}
		//#endregion vwAlleSessies

		//----------------------------------------------------------
		private void CheckResult()
		//----------------------------------------------------------
		{
			int count = 0;
			string ids = "";
			int sessionid;
			// Reads the grid rather than the dataset, so only sessions with counted lines are
			// checked.
			foreach(Xceed.Grid.DataRow dr in gridControl1.DataRows)
			{
				if ((int)dr.Cells ["AmountNOK"].Value >0)
				{
					count ++;
					sessionid = (int)dr.Cells ["SessionId"].Value;
					ids += sessionid.ToString();
					ids += ", ";
				}
			}
			if (count> 0)
			{
				// The error icon, the error sound and the review message replace the busy text
				// when at least one session has rejected lines.
				bFouten = true;
				string msg = string.Empty;
				msg= GetString("BEKIJKDEAFGEKEURDEGEGEVENSINFENDELOR");
				PlSounds.Play(PlSounds.LORROLIOSoundEvents.MobileXError);
				lblMelding.Text = msg;
				pbError.Visible =true;
			}
			else
			{
				PlSounds.Play(PlSounds.LORROLIOSoundEvents.MobileXOK);
			}

		}

		private void InitGrid()
		{
			// Column names are the cell keys used in vwAlleSessies and CheckResult; the "\n" in
			// the count titles splits them over the 30-pixel header row.
			Xceed.Grid.Column column = new Xceed.Grid.Column(NC("ScanMessageCodeDesc"), typeof(System.String));
			column.Title= GetString("TRANSACTIE1");
			column.Width = 120;
			gridControl1.Columns.Add(column);

			column = new Xceed.Grid.Column(NC("SessionId"), typeof(System.Int32));
			column.Title= GetString("SESSIE");
			column.Width = 50;
			gridControl1.Columns.Add(column);

			column = new Xceed.Grid.Column(NC("Scan2BoId"), typeof(System.Int32));
			column.Title= GetString("REGEL4");
			column.Width = 50;
			gridControl1.Columns.Add(column);

			column = new Xceed.Grid.Column(NC("AmountOK"), typeof(System.Int32));
			column.Title= GetString("AANTAL1") + "\n" + GetString("VERWERKT2");
			column.Width = 60;
			gridControl1.Columns.Add(column);

			column = new Xceed.Grid.Column(NC("AmountNOK"), typeof(System.Int32));
			column.Title= GetString("AANTAL1") + "\n" + GetString("AFGEKEURD1");
			column.Width = 60;
			gridControl1.Columns.Add(column);

			column = new Xceed.Grid.Column(NC("InsertionDate"), typeof(System.DateTime));
			column.Title= GetString("INLEESDATUM1");
			column.Width = 75;
			gridControl1.Columns.Add(column);

			column = new Xceed.Grid.Column(NC("Result"), typeof(System.String));
			column.Title= GetString("STATUS1");
			column.Width = 100;
			gridControl1.Columns.Add(column);
		}

		//#region general

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			//close dialog
		Application.Exit();
		}

		private void Scan2BoPostProc_Load(object sender, System.EventArgs e)
		{
			// Replaces the designer texts with localized strings at load time.
			Text =GetString("VERWERKINGINGELEZENHANDTERMINALGEGEVENS");
			btnClose.Text = GetString("s2bppSluiten");
		}


		

		private void Scan2BoPostProc_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{

		}
		//#endregion
	}
}
