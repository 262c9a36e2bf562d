/*
 * Shows a logon dialog that checks a user name and password with the business-layer Security
 * object. On success it fills the SecurityCache singleton and global settings with the employee's
 * id, password and language, and requires the logon-to-the-system permission before closing with
 * OK. The last accepted user name is kept under the current user's registry hive and prefilled on
 * the next load, with focus moved to the password box. A Caps Lock warning is checked on load and
 * on every key press in either text box. A timer then polls the key until Caps Lock is off and
 * clears the warning.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LORROLIO.Support.BusinessLayer;
using Microsoft.Win32;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;

namespace LORROLIO.Support.PresentationLayer
{
	/// <summary>
	/// Verzorgt authenticatie bij het opstarten van de applicatie.
	/// Voorziet het applicatie object van een proces context
	/// </summary>
	public class FormLogon : LORROLIOFormDialogBase
	{
		private PictureBox pictureBox1;
		private TextBox txtPassword;
		private TextBox txtUser;
		private Label label1;
		private Label label2;
		private Button butCancel;
		private Label lblMes;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolTip toolTip1;
		private Button btnOK;				
		private System.Timers.Timer timer1;	

		/// <summary>
		/// Stays null until OK succeeds; only then is Account meaningful.
		/// </summary>
		private String sAccount = null;

		/// <summary>
		/// Het account van de ingelogde gebruiker
		/// </summary>		
		public String Account
		{
			get
			{
				return sAccount;
			}
		}

		/// <summary>
		/// Constructor. Rendert de dialog en laadt de afbeelding
		/// </summary>		
		public FormLogon()
		{

			InitializeComponent();

			if( DesignMode == true)
				return;

			String strImageName = "VelriNix.Wachtwoord.jpg";

			System.IO.Stream resourceStream = null;

			try
			{
				// If the resource is missing, the stream is null and the Bitmap constructor
				// throws; the exception is shown in a message box and the dialog still opens
				// without an image.
				resourceStream = this.GetType().Assembly.GetManifestResourceStream(strImageName);
				// The image is copied into a new Bitmap because GDI+ needs a stream-backed
				// bitmap's stream to stay open, and this stream is closed in the finally block.
				using (System.Drawing.Bitmap streamBitmap = new System.Drawing.Bitmap(resourceStream))
					pictureBox1.Image = new System.Drawing.Bitmap(streamBitmap);
			}
			catch(Exception ex)
			{				
				MessageBox.Show(ex.Message.ToString());
			}
			finally
			{
				if( resourceStream != null)
					resourceStream.Close();
			}
			lblMes.Text = "";
		}
		/// <summary>
		/// Sluit de onderliggende dialog af en vernietigt de onderliggende class
		/// </summary>		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		private void InitializeComponent()
		{

			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = 
				new System.ComponentModel.ComponentResourceManager(typeof(LORROLIO.Support.PresentationLayer.FormLogon));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.txtUser = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.butCancel = new System.Windows.Forms.Button();
			this.lblMes = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.btnOK = new System.Windows.Forms.Button();
			this.timer1 = new System.Timers.Timer();
			this.components.Add(this.timer1);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.timer1)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(104, 136);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// txtPassword
			// 
			this.txtPassword.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.txtPassword.Location = new System.Drawing.Point(200, 72);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '●';
			this.txtPassword.Size = new System.Drawing.Size(144, 20);
			this.txtPassword.TabIndex = 2;
			this.txtPassword.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtUser_KeyPress);
			// 
			// txtUser
			// 
			this.txtUser.Location = new System.Drawing.Point(200, 32);
			this.txtUser.Name = "txtUser";
			this.txtUser.Size = new System.Drawing.Size(144, 20);
			this.txtUser.TabIndex = 1;
			this.txtUser.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtUser_KeyPress);
			// 
			// label1
			// 
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label1.Location = new System.Drawing.Point(110, 36);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(84, 16);
			this.label1.TabIndex = 30;
			this.label1.Text = "Gebruiker";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label2
			// 
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label2.Location = new System.Drawing.Point(110, 76);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(84, 16);
			this.label2.TabIndex = 40;
			this.label2.Text = "Wachtwoord";
			this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// butCancel
			// 
			this.butCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.butCancel.Location = new System.Drawing.Point(192, 104);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(75, 23);
			this.butCancel.TabIndex = 60;
			this.butCancel.Text = "Cancel";
			this.toolTip1.SetToolTip(this.butCancel, "Sluit de toepassing af.");
			// 
			// lblMes
			// 
			this.lblMes.ForeColor = System.Drawing.Color.Red;
			this.lblMes.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblMes.Location = new System.Drawing.Point(120, 8);
			this.lblMes.Name = "lblMes";
			this.lblMes.Size = new System.Drawing.Size(224, 16);
			this.lblMes.TabIndex = 70;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.BackColor = System.Drawing.SystemColors.Control;
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOK.Location = new System.Drawing.Point(272, 104);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 10000;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = false;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// timer1
			// 
			this.timer1.SynchronizingObject = this;
			this.timer1.Elapsed += new System.Timers.ElapsedEventHandler(this.timer1_Elapsed);
			// 
			// FormLogon
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size(354, 136);
			this.ControlBox = false;
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lblMes);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtUser);
			this.Controls.Add(this.txtPassword);
			this.Controls.Add(this.pictureBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormLogon";
			this.ShowInTaskbar = true;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Logon";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.FormLogon_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.timer1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		
		/// <summary>
		/// Only sets the warning; clearing it when Caps Lock is off is left to timer1_Elapsed.
		/// Update repaints at once, before any longer work that follows.
		/// </summary>
		private void SetCapsMessage(bool capsKeyON)
		{
			if (capsKeyON)
			{
				lblMes.Text = "CAPS is ON";
			}
			lblMes.Update();
		}

		private void FormLogon_Load(object sender, EventArgs e)
		{
			bool capsKeyIsOn;
			string lastUser;
			short iKeyState;

			iKeyState = NativeMethods.GetKeyState( (int)Keys.CapsLock );

			// Any nonzero low 16 bits count as on; outside Windows NativeMethods returns exactly 1
			// or 0.
			capsKeyIsOn = !(NativeMethods.LOWORD(iKeyState)==0);			
	
			SetCapsMessage(capsKeyIsOn);

			if( capsKeyIsOn == true )
			{
				// The timer runs only while the warning is shown; timer1_Elapsed disables it once
				// Caps Lock turns off.
				timer1.Enabled = true;
			}
			
			Text = "Logon " + Application.ProductName + " " + Application.ProductVersion;

			lastUser = RetrieveLastUser();

			// RetrieveLastUser returns an empty string when nothing is stored, so this branch runs
			// only for a remembered name.
			if( lastUser != String.Empty)
			{
				txtUser.Text = lastUser;
				// With the password box at TabIndex 2, this moves the prefilled user box after it
				// in the tab order.
				txtUser.TabIndex = 5;
				txtPassword.Focus();
			}																																			
			else																																			
				txtUser.Focus(); 

			PlSounds.Play(PlSounds.LORROLIOSoundEvents.Logon);

			// Taalondersteuning
			System.Resources.ResourceManager res_man;     // declare Resource manager to access to specific cultureinfo
			// ResourceManager picks the strings for the current UI culture and replaces the
			// designer texts.
			res_man = new System.Resources.ResourceManager("VelriNix.strings", System.Reflection.Assembly.GetExecutingAssembly());
			label1.Text = res_man.GetString("LGGebruiker");
			label2.Text = res_man.GetString("LGWachtW");
			btnOK.Text = res_man.GetString("LGOK");
			butCancel.Text = res_man.GetString("LGCancel");
			toolTip1.SetToolTip(butCancel, GetString("SLUITDETOEPASSINGAF"));
			// en naar voren

			this.BringToFront();
		}

		/// <summary>
		/// Virtual so a derived dialog can replace the check. Every failure path leaves its reason
		/// in lblMes and returns false; an empty name is rejected before Security is contacted.
		/// </summary>
		protected virtual bool CheckUserid(string sUserid, string sPassword)
		{
			System.Resources.ResourceManager resources;
			// get the strings from application culture info
			resources= 
				new System.Resources.ResourceManager("VelriNix.strings", System.Reflection.Assembly.GetExecutingAssembly());

			// Check of de gebruiker iets heeft ingevuld
			if (sUserid == "")
			{
				lblMes.Text = resources.GetString("GebNietIngegeven");
				return false;
			}

			LORROLIO.Support.BusinessLayer.Security sec = new Security();
			sec.Account = sUserid;
			sec.Password = sPassword;

			// Valideer de gebruiker 		
			Cursor = Cursors.WaitCursor;
			
			lblMes.Text = resources.GetString("Valideren");
			
			lblMes.Update();

			// Valideer de userid / wachtwoord combinatie van de medewerker
			if (sec.ValidateAccount())
			{
				lblMes.Text = resources.GetString("BevInlezen");
				lblMes.Update();

				// The cache is a shared singleton, so values set here are seen throughout the
				// application; it is filled before HasAccess2 is asked on the same instance.
				LORROLIO.Support.BusinessLayer.SecurityCache sc = LORROLIO.Support.BusinessLayer.SecurityCache.GetInstance();
				sc.EmployeeId = sec.Employee;
				LORROLIO.Support.Tools.GlobalSettings.GetInstance().EmployeeId = sec.Employee;
				sc.Password = sPassword;
				sc.LanguageId = sec.LanguageId;
				sc.CacheTimeout = 20;
				sc.ApplicationCode="BO";
				
				Cursor = Cursors.Default;
				
				// Roep AppAccess aan
				if (sc.HasAccess2((int)SecurityCache.SecurityFunctions.LOGON_TO_THE_SYSTEM))
				{
					lblMes.Text = "";
					return true;
				}

				lblMes.Text = resources.GetString("GebNietInloggen");
				return false;

			}

			lblMes.Text = resources.GetString("FoutInloggen");
			Cursor = Cursors.Default;
			return false;
		}

		/// <summary>
		/// Clears only the password, keeping the typed user name for the next attempt.
		/// </summary>
		protected virtual void HandleInvalidLogon(TextBox txtUser, TextBox txtPassword)
		{
			txtPassword.Text = "";
			txtPassword.Focus();
			PlSounds.Play(PlSounds.LORROLIOSoundEvents.AccessDenied);
		}

		/// <summary>
		/// CreateSubKey opens an existing key or creates it. Registry key names are
		/// case-insensitive, so RetrieveLastUser finds this value despite its different spelling.
		/// </summary>
		bool StoreLastUser(string sLastUser)
		{
			/// HKEY_CURRENT_USER\Software\Garranix\FendeLor\LastUser

			RegistryKey rootKey = Registry.CurrentUser;
			RegistryKey softwareKey = rootKey.OpenSubKey("Software",true);
			RegistryKey ourKey = softwareKey.CreateSubKey("Garranix");
			RegistryKey keyKey = ourKey.CreateSubKey("Fendelor");
			keyKey.SetValue("LastUser",sLastUser);

			keyKey.Close();
			ourKey.Close();
			softwareKey.Close();
			rootKey.Close();

			return true;
		}
		/// <summary>
		/// Haalt de laatst ingelogde gebruiker uit het register op
		/// </summary>
		/// <returns>(string) de gebruiker, of een lege string indien onbekend</returns>
		private string RetrieveLastUser()
		{
			string sLastUser;
			
			RegistryKey rootKey = Registry.CurrentUser;
			RegistryKey softwareKey = rootKey.OpenSubKey("Software",true);
			RegistryKey ourKey = softwareKey.CreateSubKey("Garranix");
			RegistryKey keyKey = ourKey.CreateSubKey("fendelor");
			// Missing values come back as "unknown" and become an empty string, so a stored name
			// of exactly "unknown" also reads as no user.
			sLastUser = (string)keyKey.GetValue("LastUser","unknown");
			if (sLastUser == "unknown")
				sLastUser = string.Empty;

			keyKey.Close();
			ourKey.Close();
			softwareKey.Close();
			rootKey.Close();

			return sLastUser;
		}	

		/// <summary>
		/// The button's designer DialogResult of Cancel is set before Click runs; the assignments
		/// below replace it. In a modal dialog, setting Retry ends ShowDialog, so the caller sees
		/// each failed attempt.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{			
			lblMes.Text = "";
			if (this.CheckUserid(txtUser.Text, txtPassword.Text))
			{
				LORROLIO.Support.BusinessLayer.SecurityCache sc = LORROLIO.Support.BusinessLayer.SecurityCache.GetInstance();
				this.DialogResult = DialogResult.OK;
				this.sAccount = txtUser.Text;
				// The name is saved only after a successful check.
				this.StoreLastUser(sAccount);
				PlSounds.Play(PlSounds.LORROLIOSoundEvents.LogonSuccess);
				this.Close();
			}
			else
			{
				this.DialogResult = DialogResult.Retry;
				this.HandleInvalidLogon(txtUser, txtPassword);
			}							

		}

		/// <summary>
		/// Both text boxes share this handler, so the warning is rechecked on every key press.
		/// </summary>
		private void txtUser_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			bool capsKeyIsOn;
			short iKeyState;

			iKeyState = NativeMethods.GetKeyState( (int)Keys.CapsLock );

			capsKeyIsOn = !(NativeMethods.LOWORD(iKeyState)==0);			
		
			SetCapsMessage(capsKeyIsOn);

			if( capsKeyIsOn == true )
			{
				timer1.Start();
			}
		}

		/// <summary>
		/// SynchronizingObject is the form, so Elapsed runs on the UI thread and may touch lblMes
		/// directly.
		/// </summary>
		private void timer1_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			bool capsKeyIsOn;
			short iKeyState;

			iKeyState = NativeMethods.GetKeyState( (int)Keys.CapsLock );

			capsKeyIsOn = !(NativeMethods.LOWORD(iKeyState)==0);
			
			if( capsKeyIsOn == false )
			{
				timer1.Enabled = false;
				SetCapsMessage(capsKeyIsOn);

				if( capsKeyIsOn == false )
				{
					lblMes.Text = "";
				}

			}					
		}
	}
  /// <summary>
  /// Wraps the key-state lookup so the caller gets one short value on every platform.
  /// </summary>
  [System.Security.SuppressUnmanagedCodeSecurityAttribute]
  internal class NativeMethods
  {
		[DllImport("user32", EntryPoint="GetKeyState", CharSet=CharSet.Auto, ExactSpelling=true)]
    private static extern short GetKeyStateUser32(int keyCode);
		// user32 exists on Windows only; elsewhere the toggle state comes from the toolkit.
		public static short GetKeyState(int keyCode)
		{
			// Outside Windows the toolkit's toggle state is turned into 1 or 0, which the callers'
			// LOWORD test reads the same way.
			if (Environment.OSVersion.Platform != PlatformID.Win32NT)
				return (short)(Control.IsKeyLocked((Keys)keyCode) ? 1 : 0);
			return GetKeyStateUser32(keyCode);
		}
		/// <summary>
		/// Example: n = 0x00020001 gives HIWORD 2 and LOWORD 1.
		/// </summary>
		public static int HIWORD(int n)
		{
			return (n >> 16) & 0xffff;
		}

		/// <summary>
		/// A negative short widened to int keeps its low bits: -127 becomes 0xFFFFFF81 and LOWORD
		/// gives 0xFF81.
		/// </summary>
		public static int LOWORD(int n)
		{
			return n & 0xffff;
		}


  }
}
