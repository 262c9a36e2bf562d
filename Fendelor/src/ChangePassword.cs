/*
 * Asks for a new password twice and, when AskCurrentPassword is set, for the current one. The
 * caller reads the three boxes after OK and hands them to Security.GetNewPassword, which checks
 * and encodes them.
 */
namespace StoreManApp
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	public class ChangePassword : Form
	{
		public Label lblGebruiker;
		public TextBox txtPasswordOld;
		public TextBox txtPasswordNew;
		public TextBox txtPasswordNew2;
		private Label lblOld;
		private Label lblNew;
		private Label lblNew2;
		private Button btnOK;
		private Button btnCancel;

		public ChangePassword()
		{
			lblGebruiker = new Label();
			txtPasswordOld = new TextBox();
			txtPasswordNew = new TextBox();
			txtPasswordNew2 = new TextBox();
			lblOld = new Label();
			lblNew = new Label();
			lblNew2 = new Label();
			btnOK = new Button();
			btnCancel = new Button();

			lblGebruiker.SetBounds(12, 12, 300, 20);
			lblOld.SetBounds(12, 44, 130, 20);
			lblOld.Text = "Huidig wachtwoord";
			lblNew.SetBounds(12, 72, 130, 20);
			lblNew.Text = "Nieuw wachtwoord";
			lblNew2.SetBounds(12, 100, 130, 20);
			lblNew2.Text = "Herhaal wachtwoord";
			txtPasswordOld.SetBounds(150, 42, 160, 20);
			txtPasswordNew.SetBounds(150, 70, 160, 20);
			txtPasswordNew2.SetBounds(150, 98, 160, 20);
			txtPasswordOld.PasswordChar = '*';
			txtPasswordNew.PasswordChar = '*';
			txtPasswordNew2.PasswordChar = '*';
			btnOK.SetBounds(150, 134, 75, 23);
			btnOK.Text = "OK";
			btnOK.DialogResult = DialogResult.OK;
			btnCancel.SetBounds(235, 134, 75, 23);
			btnCancel.Text = "Annuleren";
			btnCancel.DialogResult = DialogResult.Cancel;

			AcceptButton = btnOK;
			CancelButton = btnCancel;
			ClientSize = new Size(324, 170);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			Name = "ChangePassword";
			Text = "Wachtwoord wijzigen";
			Controls.AddRange(new Control[] { lblGebruiker, lblOld, lblNew, lblNew2, txtPasswordOld,
				txtPasswordNew, txtPasswordNew2, btnOK, btnCancel });
		}

		/// <summary>
		/// Without the right to set passwords, a user must give the current one first.
		/// </summary>
		public bool AskCurrentPassword
		{
			get { return txtPasswordOld.Enabled; }
			set
			{
				txtPasswordOld.Enabled = value;
				lblOld.Enabled = value;
			}
		}
	}
}
