/*
 * Credentials dialog of FendelorConfig for the database DSN (Type "DSN") and the report logon
 * (Type "CR"): either Windows authentication or a user id with a password. The caller sets
 * WinAuth, UserId and PassWord before ShowDialog and reads them back after OK. Wijz tells whether
 * OK changed any of them. A user id or password equal to UndefinedValueString is the placeholder
 * of an unset value and shows as empty.
 */
using System;
using System.Windows.Forms;

namespace FendelorConfig
{
	public class FormCredentials : System.Windows.Forms.Form
	{
		private System.Windows.Forms.RadioButton rbWinAuth;
		private System.Windows.Forms.RadioButton rbSqlAuth;
		private System.Windows.Forms.Label lblUserId;
		private System.Windows.Forms.Label lblPassWord;
		private System.Windows.Forms.TextBox tbUserId;
		private System.Windows.Forms.TextBox tbPassWord;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		private string type = "";
		private bool winAuth;
		private string userId = "";
		private string passWord = "";
		private string undefinedValueString = "";
		private bool wijz;

		public FormCredentials()
		{
			InitializeComponent();
		}

		/// <summary>"DSN" for the database connection, "CR" for the report logon.</summary>
		public string Type
		{
			get { return type; }
			set { type = value; }
		}

		public bool WinAuth
		{
			get { return winAuth; }
			set { winAuth = value; }
		}

		public string UserId
		{
			get { return userId; }
			set { userId = value; }
		}

		public string PassWord
		{
			get { return passWord; }
			set { passWord = value; }
		}

		public string UndefinedValueString
		{
			get { return undefinedValueString; }
			set { undefinedValueString = value; }
		}

		/// <summary>True when OK changed WinAuth, UserId or PassWord.</summary>
		public bool Wijz
		{
			get { return wijz; }
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.rbWinAuth = new System.Windows.Forms.RadioButton();
			this.rbSqlAuth = new System.Windows.Forms.RadioButton();
			this.lblUserId = new System.Windows.Forms.Label();
			this.lblPassWord = new System.Windows.Forms.Label();
			this.tbUserId = new System.Windows.Forms.TextBox();
			this.tbPassWord = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// rbWinAuth
			// 
			this.rbWinAuth.Location = new System.Drawing.Point(16, 12);
			this.rbWinAuth.Name = "rbWinAuth";
			this.rbWinAuth.Size = new System.Drawing.Size(260, 24);
			this.rbWinAuth.TabIndex = 0;
			this.rbWinAuth.Text = "Windows authentication";
			this.rbWinAuth.CheckedChanged += new System.EventHandler(this.rbWinAuth_CheckedChanged);
			// 
			// rbSqlAuth
			// 
			this.rbSqlAuth.Location = new System.Drawing.Point(16, 36);
			this.rbSqlAuth.Name = "rbSqlAuth";
			this.rbSqlAuth.Size = new System.Drawing.Size(260, 24);
			this.rbSqlAuth.TabIndex = 1;
			this.rbSqlAuth.Text = "User id and password";
			// 
			// lblUserId
			// 
			this.lblUserId.Location = new System.Drawing.Point(32, 68);
			this.lblUserId.Name = "lblUserId";
			this.lblUserId.Size = new System.Drawing.Size(80, 20);
			this.lblUserId.TabIndex = 2;
			this.lblUserId.Text = "User id";
			// 
			// tbUserId
			// 
			this.tbUserId.Location = new System.Drawing.Point(112, 66);
			this.tbUserId.Name = "tbUserId";
			this.tbUserId.Size = new System.Drawing.Size(164, 20);
			this.tbUserId.TabIndex = 3;
			// 
			// lblPassWord
			// 
			this.lblPassWord.Location = new System.Drawing.Point(32, 96);
			this.lblPassWord.Name = "lblPassWord";
			this.lblPassWord.Size = new System.Drawing.Size(80, 20);
			this.lblPassWord.TabIndex = 4;
			this.lblPassWord.Text = "Password";
			// 
			// tbPassWord
			// 
			this.tbPassWord.Location = new System.Drawing.Point(112, 94);
			this.tbPassWord.Name = "tbPassWord";
			this.tbPassWord.PasswordChar = '*';
			this.tbPassWord.Size = new System.Drawing.Size(164, 20);
			this.tbPassWord.TabIndex = 5;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(120, 132);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 6;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(201, 132);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 7;
			this.btnCancel.Text = "Cancel";
			// 
			// FormCredentials
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(292, 168);
			this.Controls.Add(this.rbWinAuth);
			this.Controls.Add(this.rbSqlAuth);
			this.Controls.Add(this.lblUserId);
			this.Controls.Add(this.tbUserId);
			this.Controls.Add(this.lblPassWord);
			this.Controls.Add(this.tbPassWord);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormCredentials";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Credentials";
			this.Load += new System.EventHandler(this.FormCredentials_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void FormCredentials_Load(object sender, EventArgs e)
		{
			this.Text = (type == "CR" ? "Report credentials" : "DSN credentials");
			tbUserId.Text = (userId == undefinedValueString ? "" : userId);
			tbPassWord.Text = (passWord == undefinedValueString ? "" : passWord);
			rbWinAuth.Checked = winAuth;
			rbSqlAuth.Checked = !winAuth;
			rbWinAuth_CheckedChanged(sender, e);
		}

		private void rbWinAuth_CheckedChanged(object sender, EventArgs e)
		{
			tbUserId.Enabled = !rbWinAuth.Checked;
			tbPassWord.Enabled = !rbWinAuth.Checked;
		}

		/// <summary>
		/// Takes the choice over. With Windows authentication the user id and password stay as
		/// they were handed in; the callers decide what to store for them.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			bool newWinAuth = rbWinAuth.Checked;
			wijz = (newWinAuth != winAuth);
			winAuth = newWinAuth;
			if (!winAuth)
			{
				wijz |= (tbUserId.Text != userId) || (tbPassWord.Text != passWord);
				userId = tbUserId.Text;
				passWord = tbPassWord.Text;
			}
			this.DialogResult = DialogResult.OK;
		}
	}
}
