namespace StoreManApp.PresentationLayer.Forms
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data.OleDb;
	using System.Data.SqlClient;
	using System.IO;
	using System.Timers;
	using System.Text;
	using LORROLIO.Support.DataLayer;
	using LORROLIO.Support.DataLayer.QueryManager;
	using LORROLIO.Support.Tools;
	using LORROLIO.Support.BusinessLayer;
	using BusinessLayer;

	/// <summary>
	/// Voorbeeld print op POS-printer
	/// </summary>
	public class FormLinePrintPreview : StoreManBaseForm
	{
		#region Members

		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.RichTextBox richTextBox1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Timers.Timer AutoStartTimer;
		private LORROLIO.Support.DataLayer.QueryManager.XQueryManagerFormsDirect myDirectQM;
		private System.Collections.ArrayList paramList;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ImageList toolbarIcons;
		private System.Windows.Forms.ToolBarButton toolBarButtonSave;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label lblMeter;
		private System.Windows.Forms.Label lblLines;
		private StoreManApp.BusinessLayer.BlReport theReport;

		#endregion

		#region Contructors and destructors
		public FormLinePrintPreview()
		{
			InitializeComponent(); 
			base.HasState = true;

			theReport = null;
			// Creating the instance of the direct query manager
			myDirectQM = new XQueryManagerFormsDirect();

			// initializing parameter list
			paramList = new ArrayList();
		}

		#endregion

		#region Properties / accessors
		public BlReport Report
		{
			get
			{
				return theReport;
			}
			set
			{
				if (value.ReportType != BlReport.ReportTypes.ReportTypeLinePrinterReport)
					throw new ArgumentException(NC("ReportType must be of type ReportTypeLinePrinter"), NC("Report"));
				theReport = value;
			}
		}
		public ArrayList Parameters
		{
			set
			{
				if (value != null)
				{
					foreach (Object para in value)
					{
						if (!(para is SqlParameter))
							throw new ArgumentException(NC("All elements in the Parameterlist must be SqlParameters"), NC("Parameters"));
					}
				}
				
				this.paramList = value;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormLinePrintPreview));
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.toolBarButtonSave = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.toolbarIcons = new System.Windows.Forms.ImageList(this.components);
			this.richTextBox1 = new System.Windows.Forms.RichTextBox();
			this.AutoStartTimer = new System.Timers.Timer();
			this.button1 = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.lblMeter = new System.Windows.Forms.Label();
			this.lblLines = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.AutoStartTimer)).BeginInit();
			this.SuspendLayout();
			// 
			// toolBar1
			// 
			this.toolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.toolBarButtonSave,
																						this.toolBarButton2,
																						this.toolBarButton1});
			this.toolBar1.ButtonSize = new System.Drawing.Size(39, 39);
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.ImageList = this.toolbarIcons;
			this.toolBar1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.toolBar1.Location = new System.Drawing.Point(0, 0);
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size(432, 28);
			this.toolBar1.TabIndex = 0;
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// toolBarButtonSave
			// 
			this.toolBarButtonSave.ImageIndex = 3;
			this.toolBarButtonSave.ToolTipText = "Bewaren als bestand";
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.ImageIndex = 1;
			this.toolBarButton1.ToolTipText = "Printen op bonprinter";
			// 
			// toolbarIcons
			// 
			this.toolbarIcons.ImageSize = new System.Drawing.Size(16, 16);
			this.toolbarIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("toolbarIcons.ImageStream")));
			this.toolbarIcons.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// richTextBox1
			// 
			this.richTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.richTextBox1.Font = new System.Drawing.Font("Courier New", 12F);
			this.richTextBox1.Location = new System.Drawing.Point(0, 28);
			this.richTextBox1.Name = "richTextBox1";
			this.richTextBox1.ReadOnly = true;
			this.richTextBox1.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedVertical;
			this.richTextBox1.ShowSelectionMargin = true;
			this.richTextBox1.Size = new System.Drawing.Size(432, 498);
			this.richTextBox1.TabIndex = 1;
			this.richTextBox1.Text = "Een ogenblik geduld aub...";
			// 
			// AutoStartTimer
			// 
			this.AutoStartTimer.AutoReset = false;
			this.AutoStartTimer.SynchronizingObject = this;
			this.AutoStartTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.AutoStartTimer_Elapsed);
			// 
			// button1
			// 
			this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.button1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.button1.Location = new System.Drawing.Point(336, 536);
			this.button1.Name = "button1";
			this.button1.TabIndex = 2;
			this.button1.Text = "Sluiten";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label1.Location = new System.Drawing.Point(8, 536);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 23);
			this.label1.TabIndex = 3;
			this.label1.Text = "Regels:";
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label2.Location = new System.Drawing.Point(168, 536);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(40, 23);
			this.label2.TabIndex = 4;
			this.label2.Text = "Meter:";
			// 
			// lblMeter
			// 
			this.lblMeter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblMeter.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblMeter.Location = new System.Drawing.Point(208, 536);
			this.lblMeter.Name = "lblMeter";
			this.lblMeter.TabIndex = 5;
			// 
			// lblLines
			// 
			this.lblLines.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblLines.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblLines.Location = new System.Drawing.Point(56, 536);
			this.lblLines.Name = "lblLines";
			this.lblLines.Size = new System.Drawing.Size(88, 23);
			this.lblLines.TabIndex = 6;
			// 
			// FormLinePrintPreview
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(432, 566);
			this.Controls.Add(this.lblLines);
			this.Controls.Add(this.lblMeter);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.richTextBox1);
			this.Controls.Add(this.toolBar1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.Name = "FormLinePrintPreview";
			this.Text = "POS Printer Preview";
			this.Load += new System.EventHandler(this.FormLinePrintPreview_Load);
			((System.ComponentModel.ISupportInitialize)(this.AutoStartTimer)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void PrintToScreen()
		{
#if !NOSQL
			if (theReport != null)
			{
				this.Cursor = Cursors.WaitCursor;

				// Creating the initial security object
				SecurityCache securityCache = SecurityCache.GetInstance();

				int iQueryId = int.Parse(theReport.ReportFileName);
				// Creating the Query command
				XQueryManager.XQueryStatement XQS = myDirectQM.GetStatement(iQueryId);

				// Setting the parameters
				if (paramList != null)
				{
					foreach (Object param in paramList)
					{
						SqlParameter sqpara = (SqlParameter)param;
						XQS.m_XQueryCommand.Parameters.Add(sqpara);
					}
				}

				// Executing the query command
				SqlDataReader rs = XQS.m_XQueryCommand.ExecuteReader();

				// Handling the resultset
				StringBuilder sk = new StringBuilder();
				while(rs.Read())
				{
					// Getting the data
					String record = rs[0].ToString();

					// Displaying the record
					sk.Append(record);
					sk.Append("\n");
				}
				rs.Close();
				richTextBox1.Text = sk.ToString();
				this.Cursor = Cursors.Default;
			}
#endif
		}
		public bool PrintDirect()
		{
			bool result = true;
#if !NOSQL
			if (theReport != null)
			{
				StreamWriter objFileStream;
				string record;
				string sFile;
				string sFileFinal;
				string sLPDir;

				int iTickCount = Environment.TickCount;

				string s1 = iTickCount.ToString("000000000000");
				string s2 = "@";
				System.Guid guid = System.Guid.NewGuid();
				string s3 = guid.ToString();
				string sFileRandom = s1+s2+s3;
				sLPDir = LORROLIO.Support.Tools.GlobalSettings.GetAppSetting("LPDir");
				if ( sLPDir == null )
				{
					MessageBox.Show(NC("Configuration error: LPDir not set in .config file"));
					return false;
				}
				sFile = Path.Combine(sLPDir, NC("New")+sFileRandom+NC(".txt"));
				sFileFinal = Path.Combine(sLPDir, NC("TR")+sFileRandom+NC(".txt"));

				this.Cursor = Cursors.WaitCursor;

				// Creating the initial security object
				SecurityCache securityCache = SecurityCache.GetInstance();

				int iQueryId = int.Parse(theReport.ReportFileName);
				// Creating the Query command
				XQueryManager.XQueryStatement XQS = myDirectQM.GetStatement(iQueryId);

				// Setting the parameters
				if (paramList != null)
				{
					foreach (Object param in paramList)
					{
						SqlParameter sqpara = (SqlParameter)param;
						XQS.m_XQueryCommand.Parameters.Add(sqpara);
					}
				}

				// Executing the query command
				SqlDataReader rs = XQS.m_XQueryCommand.ExecuteReader();

				// Handling the resultset
				try
				{
					Encoding encoding = Encoding.GetEncoding(850);
					objFileStream = new StreamWriter(sFile, false, encoding);
					while(rs.Read())
					{
						// Getting the data
						record = rs[0].ToString();
						objFileStream.WriteLine(record);
					}
					objFileStream.Close();
					File.Move(sFile, sFileFinal);
				}
				catch(Exception ex)
				{
					MessageBox.Show(ex.Message);
					result = false;
				}
				rs.Close();
				this.Cursor = Cursors.Default;
			}
#endif
			return result;
		}

		private void AutoStartTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
#if !NOSQL
			if (theReport != null)
			{
				this.Cursor = Cursors.WaitCursor;

				int iRegel = 0;
				double dMeter = 0.0;

				// Creating the initial security object
				SecurityCache securityCache = SecurityCache.GetInstance();

				int iQueryId = int.Parse(theReport.ReportFileName);
				
				// Creating the Query command
				XQueryManager.XQueryStatement XQS = myDirectQM.GetStatement(iQueryId);

				// Setting the parameters
				if (paramList != null)
				{
					foreach (Object param in paramList)
					{
						SqlParameter sqpara = (SqlParameter)param;
						XQS.m_XQueryCommand.Parameters.Add(sqpara);
					}
				}

				// Executing the query command
				SqlDataReader rs = XQS.m_XQueryCommand.ExecuteReader();

				// Handling the resultset
				StringBuilder sk = new StringBuilder();
				while(rs.Read())
				{
					// Getting the data
					String record = rs[0].ToString();

					// Displaying the record
					sk.Append(record);
					sk.Append("\n");
					iRegel++;
				}

				rs.Close();

				if (iRegel == 0)
				{
					richTextBox1.Text = GetString("GEENGEGEVENSBESCHIKBAAR");
				}
				else
				{
					richTextBox1.Text = sk.ToString();
				}

				dMeter = ((double)iRegel * 4.33)/1000.0;

				lblLines.Text = iRegel.ToString();
				lblMeter.Text = dMeter.ToString("##0.##");

				this.Cursor = Cursors.Default;
			}
#endif
		}

		private void SetFormTeksten()
		{
			richTextBox1.Text = GetString("EenOgenblik");
			this.toolBarButton1.ToolTipText = GetString("PrintOpBon");
			this.toolBarButtonSave.ToolTipText = GetString("BewarenBestand");
			this.Text = GetString("PosPrintPreview");
			this.button1.Text = GetString("SLUITEN");
			this.label1.Text = GetString("REGELS");
			this.label2.Text = GetString("METER");
		}
		private void FormLinePrintPreview_Load(object sender, System.EventArgs e)
		{
			SetFormTeksten();
			
			string strResult = LORROLIO.Support.Tools.GlobalSettings.GetAppSetting("PosReceiptPrinter");
			if (strResult != null && strResult.ToUpper().Equals(NC("TRUE")))
			{
				this.toolBarButton1.Enabled = true;
			}
			else
			{
				this.toolBarButton1.Enabled = false;
			}
		}

		public void Start()
		{
			AutoStartTimer.Start();
		}

		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if (e.Button == toolBarButton1)
			{
				Print();
				return;
			}
			if (e.Button == toolBarButtonSave)
			{
				SaveToFile();
				return;
			}
				
		}
		private bool SaveToFile()
		{
			string s;
			bool result = true;
			SaveFileDialog myDialog = new SaveFileDialog();

			myDialog.Filter = NC("txt files (*.txt)|*.txt|All files (*.*)|*.*");
			myDialog.FilterIndex = 1 ;
			myDialog.RestoreDirectory = true ;

			try 
			{
				if(myDialog.ShowDialog() == DialogResult.OK)
				{
			        Stream myStream;
					if((myStream = myDialog.OpenFile()) != null)
					{
						StreamWriter myWriter = new StreamWriter(myStream, Encoding.Unicode);
						s = richTextBox1.Text;
						string[] myArray = s.Split("\n".ToCharArray());
						for (int i = 0; i < myArray.GetLength(0); i++)
						{
							myWriter.WriteLine(myArray[i]);
						}
						myWriter.Close();
					}
					myStream.Close();
				}
			} 
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
				result = false;
			}
			myDialog.Dispose();
			return result;
		}
		private bool Print()
		{
			string s1 , sFile, sFileFinal, sLPDir;
			bool result = true;

			System.Guid guid = System.Guid.NewGuid();
			s1 = guid.ToString();
			sLPDir = LORROLIO.Support.Tools.GlobalSettings.GetAppSetting("LPDir");
			sFile = Path.Combine(sLPDir, NC("New")+s1+NC(".txt"));
			sFileFinal = Path.Combine(sLPDir, NC("TR")+s1+NC(".txt"));
			try
			{
				Encoding encoding = Encoding.GetEncoding(850);
				StreamWriter afile=new StreamWriter(sFile, false, encoding);

				string s = richTextBox1.Text;
				string[] myArray = s.Split("\n".ToCharArray());
				for (int i = 0; i < myArray.GetLength(0); i++)
				{
					afile.WriteLine(myArray[i]);
				}
				afile.Close();
				File.Move(sFile, sFileFinal);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
				result = false;
			}
			return result;
		}
		private void button1_Click(object sender, System.EventArgs e)
		{
			this.Close();	
		}
		#endregion
	}
}
