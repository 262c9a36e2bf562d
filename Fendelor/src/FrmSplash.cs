/*
 * Runs the startup checks behind a borderless, fading splash window. It closes with DialogResult
 * OK when all checks pass, or Abort when the database cannot be reached or the version is
 * incompatible. timer1 drives a step machine in nKlaar: open the database, check compatibility,
 * preload referenced assemblies and the Crystal Reports viewer, then close. timer2 raises Opacity
 * from 0 to 1 in the meantime. Both timers deliver their ticks on the form's thread through
 * SynchronizingObject, so the handlers can touch controls. FrmSpash2 is a separate window that
 * shows an embedded picture and closes itself after three seconds.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Reflection;
using System.ComponentModel;
using LORROLIO.Support.PresentationLayer;
using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.Tools;
using System.Windows.Forms;
using System.Text;
using LORROLIO.Support.DataLayer.QueryManager;
using CrystalDecisions.Windows.Forms;
using CrystalDecisions.Shared;
using System.Resources;
using System.Data.SqlClient; 

namespace StoreManApp
{
	/// <summary>
	/// Splash screen shennanigans done here
	/// </summary>
	public class FrmSplash : LORROLIOFormDialogBase 
	{
		private System.Windows.Forms.Label lblActie;
		private System.Timers.Timer timer1;
		/// <summary>
		/// Set only by CheckCompatibility and exposed through IsCompatible.
		/// </summary>
		private bool bIsCompatible;
		private static System.Drawing.Color m_transColor;
		private System.Drawing.Bitmap m_bmp;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Tick counter; once it exceeds 100, timer1 closes the form.
		/// </summary>
		private int nTeller;
		private System.Timers.Timer timer2;
		/// <summary>
		/// Current step of timer1: 0 open database, 1 waiting, 2 connected, 3 compatibility, 4
		/// preload, 5 done, 999 abort.
		/// </summary>
		private int nKlaar;
		/// <summary>
		/// Assemblies already visited by LoadDependencies, keyed and valued by simple name.
		/// </summary>
		private System.Collections.Hashtable loadedAssemplies;
		/// <summary>
		/// Simple names of assemblies that failed to load, mapped to their AssemblyName for the
		/// warning.
		/// </summary>
		private System.Collections.Hashtable missingAssemblies;
		/// <summary>
		/// Get the version compatibility status
		/// </summary>
		public bool IsCompatible
		{
			get {return bIsCompatible;}
		}

		/// <summary>
		/// Constructor of the splash screen.
		/// </summary>
		public FrmSplash() : base()
		{
			missingAssemblies = new Hashtable();
			nKlaar = 0;
			nTeller = 0;
			bIsCompatible = false;

			// Required for Windows.Forms Class Composition Designer support
			InitializeComponent();
			
			this.FormBorderStyle = FormBorderStyle.None;
			this.ShowInTaskbar = false;
			// Form pixels in the back color are not drawn, so only the picture appears on screen.
			this.TransparencyKey = BackColor;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ControlBox = false;
			string sBitmapName = NC("StoreMan.TalteRia.bmp");

			// Kleuren in bitmap zijn verschoven. Kan eigenlijk niet meer gerecreerd worden.
			System.IO.Stream s = null;
			try
			{
				s = this.GetType().Assembly.GetManifestResourceStream
					(sBitmapName);
				Bitmap tempImage = new Bitmap(s);

				m_transColor = Color.FromArgb(255, 255, 255);
				// White bitmap pixels become transparent; there the form's back color shows, which
				// is the TransparencyKey, so the desktop shows through.
				tempImage.MakeTransparent(m_transColor);
				m_bmp = tempImage; 
			}
			catch (Exception ex) 
			{ 
				// On failure m_bmp stays null and the Paint handler draws nothing.
				MessageBox.Show(ex.Message.ToString()); 
			} 
			finally 
			{  
				if (s != null) s.Close(); 
			} 
			
			// Starts the step machine; the first tick comes after the designer's 500 ms.
			timer1.Start();
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				timer1.Stop();
				timer2.Stop();
				// Handlers are detached and the synchronizing form cleared before the timers are
				// disposed, so no further tick reaches this form.
				timer1.Elapsed -=new System.Timers.ElapsedEventHandler(timer1_Elapsed);
				timer1.SynchronizingObject = null;
				timer2.Elapsed -=new System.Timers.ElapsedEventHandler(timer2_Elapsed);
				timer2.SynchronizingObject = null;
				timer1.Dispose();
				timer2.Dispose();
			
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSplash));
			this.lblActie = new System.Windows.Forms.Label();
			this.timer1 = new System.Timers.Timer();
			this.timer2 = new System.Timers.Timer();
			((System.ComponentModel.ISupportInitialize)(this.timer1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.timer2)).BeginInit();
			this.SuspendLayout();
			// 
			// lblActie
			// 
			this.lblActie.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			resources.ApplyResources(this.lblActie, "lblActie");
			this.lblActie.Name = "lblActie";
			// 
			// timer1
			// 
			this.timer1.Interval = 500;
			this.timer1.SynchronizingObject = this;
			this.timer1.Elapsed += new System.Timers.ElapsedEventHandler(this.timer1_Elapsed);
			// 
			// timer2
			// 
			this.timer2.Enabled = true;
			this.timer2.Interval = 200;
			this.timer2.SynchronizingObject = this;
			this.timer2.Elapsed += new System.Timers.ElapsedEventHandler(this.timer2_Elapsed);
			// 
			// FrmSplash
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.lblActie);
			this.Name = "FrmSplash";
			this.Opacity = 0;
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.FrmSplash_Paint);
			this.Load += new System.EventHandler(this.FrmSplash_Load);
			((System.ComponentModel.ISupportInitialize)(this.timer1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.timer2)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void OpenDb()
		{
			System.Resources.ResourceManager ACARM = new System.Resources.ResourceManager(NC("StoreMan.strings"), System.Reflection.Assembly.GetExecutingAssembly());
			
			Cursor = System.Windows.Forms.Cursors.WaitCursor;
			// Connect with db
			XQueryManagerFormsDirect qm = new XQueryManagerFormsDirect();
			XQueryManagerFormsDirect qm2 = new XQueryManagerFormsDirect();
	
		
			lblActie.Text	 = ACARM.GetString("DBVerbOpen");
			lblActie.Update();
			try
			{
				// Only this first query is guarded: a SqlException shows the message and sets step
				// 999, so the next tick aborts.
				qm.GetString(1000);
			}
			catch(SqlException e)		// WordtNietVertaald
			{
                MessageBox.Show(
                    ACARM.GetString("DBVerbindingFout") + e.Message);
				Cursor = System.Windows.Forms.Cursors.Default;
				nKlaar = 999;
				qm.Dispose();
				qm2.Dispose();
				return;
			}
			qm2.GetString(1000);
			qm.Dispose();
			qm2.Dispose();
			lblActie.Text	 = ACARM.GetString("DBVerbinding");
			Cursor = System.Windows.Forms.Cursors.Default;
			// Step 2 tells timer1 that the connection succeeded.
			nKlaar = 2;
		}

		private void FrmSplash_Load(object sender, System.EventArgs e)
		{
			Color cl = lblActie.BackColor;
			// Alpha 0 keeps the colour but makes the label background transparent, so the picture
			// shows behind the text.
			lblActie.BackColor = Color.FromArgb(0,cl);

		}

		private void CheckCompatibility()
		{
			BlProgramCompatibility Version = new BlProgramCompatibility();
			// Passes the form's inherited resource manager to the check.
			Version.ACARM = ACARM;
			lblActie.Text	 = GetString("VERSIECONTR");
			lblActie.Update();
			
			// On failure the message comes from the check itself and bIsCompatible stays false,
			// which timer1 turns into step 999.
			if (!Version.IsCompatible)
			{
				MessageBox.Show(Version.GetErrorMessage(), NC("Error"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				bIsCompatible = false;
				return;
			}
			else
			{
				bIsCompatible = true;
			}
		}

		private void PreloadAssemblies()
		{
			loadedAssemplies = new Hashtable();
			lblActie.Text = NC("Preloading...");
			lblActie.Update();

			// this call will check recursively ALL assemblies needed to run this assembly(it can take some time!)
			LoadDependencies(Assembly.GetExecutingAssembly().GetName());
			// Missing assemblies lead to a question: Cancel exits the application, OK continues.
			// The Crystal preload runs only when nothing is missing.
			if(missingAssemblies.Count > 0) 
			{
				// build a list of the missing assemblies for error msg.
				StringBuilder sbMissing = new StringBuilder();
				foreach (AssemblyName a in missingAssemblies.Values)
				{
					sbMissing.Append(a.ToString());
					// Each name is followed by " , ", so two missing assemblies A and B read "A ,
					// B , ".
					sbMissing.Append(" , ");
				}
				
				string msg = NC("Following assemblies are missing: ") + sbMissing.ToString();                 
				msg += NC("\nContinue anyway?");
				if (MessageBox.Show(msg, NC("Warning"), MessageBoxButtons.OKCancel,  MessageBoxIcon.Exclamation) == 
					DialogResult.Cancel)
				{
					Application.Exit();
					return;
				}
			}
			else
			{
				lblActie.Text = NC("Preloading CR");
				lblActie.Update();
				// if no assemblies are missing --> preload crystal report's forms and statics                        
				string preloadCrystal =string.Empty;
				try 
				{
					preloadCrystal = GlobalSettings.GetAppSetting("PreloadCrystal") + string.Empty;
				} 
				catch(Exception)
				{
					// A failing lookup counts as an empty setting.
					preloadCrystal=string.Empty;
				}

				// Any value except FALSE, in any letter case and including empty, enables the
				// preload.
				if (!preloadCrystal.ToUpper().Equals(NC("FALSE")))
				{                                        
					// Creating a viewer and a ParameterFields object loads the Crystal Reports
					// assemblies here, behind the splash; the viewer is disposed at once.
					CrystalReportViewer rv = new CrystalReportViewer();
					ParameterFields pfds = new ParameterFields();
					rv.Dispose();
				}

			}
		}

		
		private void LoadDependencies (AssemblyName name)
		{
			// Load all dependency assemblies as well
			try
			{
				Assembly asm = Assembly.Load(name); 
				// The name is recorded before its references are visited, so a cycle of references
				// ends instead of recursing forever.
				loadedAssemplies.Add(name.Name, name.Name);
				foreach (AssemblyName name2 in asm.GetReferencedAssemblies())
				{
					// Skips mscorlib, stdole, nunit.framework and any name containing System
					// anywhere, matched case-sensitively by IndexOf.
					if ((name2.Name!=NC("mscorlib"))
						&&(name2.Name!=NC("stdole"))
						&&(name2.Name!=NC("nunit.framework"))
						&&(name2.Name.IndexOf(NC("System"))==-1)
						&&(!loadedAssemplies.ContainsKey(name2.Name)))
					{
						LoadDependencies(name2);
					}
				}
			} 
			catch(Exception)
			{ // there are missing assemblies!
				// A failed name never enters loadedAssemplies, so another referrer can try it
				// again; this check keeps it in the missing list only once.
				if(!missingAssemblies.ContainsKey(name.Name))
				{ // only add to complete list of missing assemblies once!
					missingAssemblies.Add(name.Name, name);
				}
			}
		}


		private void timer1_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			timer1.Stop();
			// Limits the run to about 100 counted ticks.
			if (nTeller > 100) this.Close();
			switch(nKlaar)
			{
				case 0:
					// Step 1 is set before OpenDb, which replaces it with 2 on success or with 999
					// on a SqlException.
					nKlaar = 1;
					OpenDb();
					timer1.Interval = 200;
					timer1.Start();
					break;
				
				// Step 1 only counts the tick and re-arms the timer.
				case 1:
					nTeller++;
					timer1.Interval = 500;
					timer1.Start();
					break;
				
				case 2:
					nTeller++;
					nKlaar = 3;
					timer1.Interval = 100;
					timer1.Start();
					break;

				case 3:		// Check compatibility
					CheckCompatibility();
					if (!bIsCompatible)
					{
						nKlaar = 999;
					}
					else
					{
						nKlaar = 4;
					}
					nTeller++;
					timer1.Interval = 300;
					timer1.Start();
					break;

				case 4:		// Preload assemblies
					PreloadAssemblies();
					nKlaar = 5;
					nTeller ++;
					timer1.Interval = 300;
					timer1.Start();
					break;

				case 5:
					// OK tells the caller that every check passed.
					DialogResult = DialogResult.OK;
					this.Close();
					break;
				
				// Reached after a failed connection or an incompatible version.
				case 999:
					DialogResult = DialogResult.Abort;
					this.Close();
					break;
				default:
					// Any other step closes without setting a DialogResult.
					this.Close();
					break;
			}					
		}

		private void timer2_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			// The first tick comes after the designer's 200 ms; after that each 10 ms tick adds
			// 0.05, so the fade-in takes 20 ticks.
			if (this.Opacity == 0) timer2.Interval = 10;
			this.Opacity = this.Opacity + 0.05;
			if (this.Opacity >= 1)
			{
				timer2.Stop();
			}
		}
		private void FrmSplash_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Draws the bitmap at the top-left corner; nothing is drawn if loading failed in the
			// constructor.
			if (m_bmp != null)
				e.Graphics.DrawImage(m_bmp, 0, 0);				
		}

	}

	/// <summary>
	/// Toont het logo bij het opstarten
	/// </summary>
	/// <remarks>
	/// Vereist: bitmap in resource files opnemen
	/// </remarks>
	public class FrmSpash2 : LORROLIOFormDialogBase 
	{
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Timers.Timer timer1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.ComponentModel.IContainer components;
		
		/// <summary>
		/// Constructor of the splash screen.
		/// </summary>
		public FrmSpash2() : base()
		{
			// Required for Windows.Forms Class Composition Designer support
			InitializeComponent();
			
			this.FormBorderStyle = FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ControlBox = false;
			string sBitmapName = NC("StoreMan.plaatjes.program1.jpg");
			
			System.IO.Stream s = null;
			try
			{
				s = this.GetType().Assembly.GetManifestResourceStream
					(sBitmapName);

				using (Bitmap tempImage = new Bitmap(s))
					pictureBox1.Image = new Bitmap(tempImage);
			}
			catch (Exception ex) 
			{ 
				// A failed load is reported, and the window then shows without a picture.
				MessageBox.Show(ex.Message.ToString()); 
			} 
			finally 
			{  
				if (s != null) s.Close(); 
			} 

			// Overrides the designer's 500 ms; counting starts at construction, not when the
			// window is shown.
			timer1.Interval = 3000;
			timer1.Start();
			
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				timer1.Stop();
				timer1.Dispose();
				if(components != null)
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
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.timer1 = new System.Timers.Timer();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.timer1)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(168, 208);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// timer1
			// 
			this.timer1.Interval = 500;
			this.timer1.SynchronizingObject = this;
			this.timer1.Elapsed += new System.Timers.ElapsedEventHandler(this.timer1_Elapsed);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(176, 8);
			this.label1.Name = "label1";
			this.label1.TabIndex = 1;
			this.label1.Text = "Credentials";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(176, 40);
			this.label2.Name = "label2";
			this.label2.TabIndex = 2;
			this.label2.Text = "Kees Hendriks";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(176, 64);
			this.label3.Name = "label3";
			this.label3.TabIndex = 3;
			this.label3.Text = "Ria Smit";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(176, 88);
			this.label4.Name = "label4";
			this.label4.TabIndex = 4;
			this.label4.Text = "Joop Mulder";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(0, 0);
			this.label5.Name = "label5";
			this.label5.TabIndex = 0;
			// 
			// FrmSpash2
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(304, 206);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.pictureBox1);
			this.Name = "FrmSpash2";
			this.Text = "Credentials";
			((System.ComponentModel.ISupportInitialize)(this.timer1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void timer1_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			// Stopped before Close so the tick does not repeat.
			timer1.Stop();
			this.Close();
		}
	}
}
