/*
 * Builds a text command from the chosen radio button and sends it as one UDP datagram to the
 * address and port set in the app config. The click handler prefixes the typed message with the
 * host name and Windows user, wraps the command in a "##@StoreMan:1.0" header with tilde-separated
 * fields, and sends it once with broadcast allowed. GetAppSetting supplies the endpoint settings.
 */
using System;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;

namespace StoreManCmd
{
	public class MainForm : Form
	{
		private Label label1;
		private GroupBox groupBox1;
		private Label label2;
		private Label label3;
		private TextBox textZenden;
		/// <summary>
		/// Seconds for the NiceLogoff command only: range 10 to 1000 in steps of 10, starting at
		/// 30.
		/// </summary>
		private NumericUpDown numTijd;
		private Button butUitvoeren;
		private RadioButton rbVersie;
		private RadioButton rbTextBericht;
		private RadioButton rbUitlogAankond;
		private RadioButton rbUitlogNu;
		private RadioButton rbUitlogAankWeg;
		private PictureBox pictureBox1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public MainForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Reads an appSettings key as a string and returns null if the read fails for any reason,
		/// such as a missing key.
		/// </summary>
		public static string GetAppSetting( string sPropName )
		{
			System.Configuration.AppSettingsReader config = new System.Configuration.AppSettingsReader();
			string sSetting = null;
			try
			{
				sSetting = config.GetValue(sPropName, typeof( string ) ).ToString ();
			}
			catch ( Exception )
			{
				sSetting = null;
			}
			return sSetting;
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.rbUitlogAankWeg = new System.Windows.Forms.RadioButton();
			this.rbUitlogNu = new System.Windows.Forms.RadioButton();
			this.rbUitlogAankond = new System.Windows.Forms.RadioButton();
			this.rbTextBericht = new System.Windows.Forms.RadioButton();
			this.rbVersie = new System.Windows.Forms.RadioButton();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.textZenden = new System.Windows.Forms.TextBox();
			this.numTijd = new System.Windows.Forms.NumericUpDown();
			this.butUitvoeren = new System.Windows.Forms.Button();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numTijd)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(160, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Uitvoeren commando\'s";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.rbUitlogAankWeg);
			this.groupBox1.Controls.Add(this.rbUitlogNu);
			this.groupBox1.Controls.Add(this.rbUitlogAankond);
			this.groupBox1.Controls.Add(this.rbTextBericht);
			this.groupBox1.Controls.Add(this.rbVersie);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Location = new System.Drawing.Point(16, 40);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(264, 152);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Commando";
			// 
			// rbUitlogAankWeg
			// 
			this.rbUitlogAankWeg.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rbUitlogAankWeg.Location = new System.Drawing.Point(24, 96);
			this.rbUitlogAankWeg.Name = "rbUitlogAankWeg";
			this.rbUitlogAankWeg.Size = new System.Drawing.Size(224, 24);
			this.rbUitlogAankWeg.TabIndex = 4;
			this.rbUitlogAankWeg.Text = "Uitlog aankondiging intrekken";
			// 
			// rbUitlogNu
			// 
			this.rbUitlogNu.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rbUitlogNu.Location = new System.Drawing.Point(24, 120);
			this.rbUitlogNu.Name = "rbUitlogNu";
			this.rbUitlogNu.Size = new System.Drawing.Size(224, 24);
			this.rbUitlogNu.TabIndex = 3;
			this.rbUitlogNu.Text = "Geforceerd en NU uitloggen.";
			// 
			// rbUitlogAankond
			// 
			this.rbUitlogAankond.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rbUitlogAankond.Location = new System.Drawing.Point(24, 72);
			this.rbUitlogAankond.Name = "rbUitlogAankond";
			this.rbUitlogAankond.Size = new System.Drawing.Size(216, 24);
			this.rbUitlogAankond.TabIndex = 2;
			this.rbUitlogAankond.Text = "Uitlog aankondiging versturen";
			// 
			// rbTextBericht
			// 
			this.rbTextBericht.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rbTextBericht.Location = new System.Drawing.Point(24, 48);
			this.rbTextBericht.Name = "rbTextBericht";
			this.rbTextBericht.Size = new System.Drawing.Size(216, 24);
			this.rbTextBericht.TabIndex = 1;
			this.rbTextBericht.Text = "Tekstbericht tonen";
			// 
			// rbVersie
			// 
			this.rbVersie.Checked = true;
			this.rbVersie.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rbVersie.Location = new System.Drawing.Point(24, 24);
			this.rbVersie.Name = "rbVersie";
			this.rbVersie.Size = new System.Drawing.Size(216, 24);
			this.rbVersie.TabIndex = 0;
			this.rbVersie.TabStop = true;
			this.rbVersie.Text = "Versiecontrole uitvoeren.";
			// 
			// label2
			// 
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Location = new System.Drawing.Point(16, 200);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 23);
			this.label2.TabIndex = 2;
			this.label2.Text = "Tekstbericht";
			// 
			// label3
			// 
			this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label3.Location = new System.Drawing.Point(16, 232);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(88, 16);
			this.label3.TabIndex = 3;
			this.label3.Text = "Tijd in seconden";
			// 
			// textZenden
			// 
			this.textZenden.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textZenden.Location = new System.Drawing.Point(112, 200);
			this.textZenden.Name = "textZenden";
			this.textZenden.Size = new System.Drawing.Size(168, 20);
			this.textZenden.TabIndex = 4;
			// 
			// numTijd
			// 
			this.numTijd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.numTijd.Increment = new System.Decimal(new int[] {
            10,
            0,
            0,
            0});
			this.numTijd.Location = new System.Drawing.Point(112, 232);
			this.numTijd.Maximum = new System.Decimal(new int[] {
            1000,
            0,
            0,
            0});
			this.numTijd.Minimum = new System.Decimal(new int[] {
            10,
            0,
            0,
            0});
			this.numTijd.Name = "numTijd";
			this.numTijd.Size = new System.Drawing.Size(168, 20);
			this.numTijd.TabIndex = 5;
			this.numTijd.Value = new System.Decimal(new int[] {
            30,
            0,
            0,
            0});
			// 
			// butUitvoeren
			// 
			this.butUitvoeren.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butUitvoeren.Location = new System.Drawing.Point(479, 259);
			this.butUitvoeren.Name = "butUitvoeren";
			this.butUitvoeren.Size = new System.Drawing.Size(75, 23);
			this.butUitvoeren.TabIndex = 6;
			this.butUitvoeren.Text = "Uitvoeren";
			this.butUitvoeren.Click += new System.EventHandler(this.butUitvoeren_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = StoreManCmd.Properties.Resources.keyboard2;
			this.pictureBox1.Location = new System.Drawing.Point(286, 40);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(268, 204);
			this.pictureBox1.TabIndex = 7;
			this.pictureBox1.TabStop = false;
			// 
			// MainForm
			// 
			this.AcceptButton = this.butUitvoeren;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(565, 294);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.butUitvoeren);
			this.Controls.Add(this.numTijd);
			this.Controls.Add(this.textZenden);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Name = "MainForm";
			this.Text = "Fendelor Command Sender";
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numTijd)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.EnableVisualStyles();
			Application.DoEvents();
			Application.Run(new MainForm());
		}

		private void butUitvoeren_Click(object sender, System.EventArgs e)
		{
			// Zenden
			string sCmd;
			string sMsg = textZenden.Text;
			string sLogOnUserName = System.Security.Principal.WindowsIdentity.GetCurrent().Name.ToString();
			string sMachineName = System.Net.Dns.GetHostName();
			sMsg = sMachineName + "(" + sLogOnUserName + "): " + sMsg;

			sCmd = string.Empty;
			// All five radio buttons share groupBox1, so only one is checked and one assignment
			// applies. For example, NiceLogoff with 30 seconds, text "hi", host PC1 and user USER
			// gives "~NiceLogoff~30~PC1(USER): hi~".
			if (this.rbVersie.Checked)
				sCmd = "~VersionCheck~0~NA~";
			if (this.rbTextBericht.Checked)
				sCmd = "~Message~0~" + sMsg + "~";
			if (this.rbUitlogAankond.Checked)
				sCmd = "~NiceLogoff~" + this.numTijd.Value.ToString() + "~" + sMsg + "~";
			if (this.rbUitlogAankWeg.Checked)
				sCmd = "~CancelLogoff~0~" + sMsg + "~";
			if (this.rbUitlogNu.Checked)
				sCmd = "~ForceLogoff~5~" + sMsg + "~";

			// VersionCheck gives "##@StoreMan:1.0~VersionCheck~0~NA~".
			sCmd = "##@StoreMan:1.0" + sCmd;

			string sinstPort;
			int iPort;
			IPAddress ipAddress;
			sinstPort = MainForm.GetAppSetting("NetworkPort");
			try
			{
				// A null setting makes int.Parse throw, so a missing key also ends here and
				// nothing is sent.
				iPort = int.Parse(sinstPort);
				ipAddress = IPAddress.Parse(MainForm.GetAppSetting("NetworkAddress"));
			}
			catch(Exception ex)
			{
				MessageBox.Show("Check your network port and address in <exename>.config of this app." + ex.Message);
				return;
			}

			Socket socket = 
				new Socket(AddressFamily.InterNetwork, 
				SocketType.Dgram, 
				ProtocolType.Udp);
			// Allows NetworkAddress to be a broadcast address.
			socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
			IPEndPoint endPoint = new IPEndPoint(ipAddress, iPort);				
			// Encoding.ASCII turns non-ASCII characters into '?'.
			byte[] data = Encoding.ASCII.GetBytes(sCmd);

			try
			{
				socket.SendTo(data, endPoint);
			}
			finally
			{
				// Runs even if SendTo throws; the exception still propagates.
				socket.Close();
			}
		}
	}
}
