/*
 * Asks the number of a new role. RoleId stays -1 when the user cancels.
 */
namespace StoreManApp
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Fixed-size modal dialog that asks for a role number; the caller reads RoleId after
	/// ShowDialog returns.
	/// </summary>
	public class NieuwRoleId : Form
	{
		private NumericUpDown numRoleId;
		private Label lblRoleId;
		private Button btnOK;
		private Button btnCancel;
		/// <summary>
		/// Only btnOK_Click overwrites this, so Cancel, Escape (through CancelButton) or the close
		/// box all leave it at -1.
		/// </summary>
		private int roleId = -1;

		public NieuwRoleId()
		{
			numRoleId = new NumericUpDown();
			lblRoleId = new Label();
			btnOK = new Button();
			btnCancel = new Button();
			lblRoleId.SetBounds(12, 14, 100, 20);
			lblRoleId.Text = "Nieuwe rol";
			numRoleId.SetBounds(120, 12, 90, 20);
			// The range 1 to 32767 means a confirmed value is never 0 or negative, so it can't be
			// mistaken for the -1 default.
			numRoleId.Minimum = 1;
			numRoleId.Maximum = 32767;
			btnOK.SetBounds(40, 48, 75, 23);
			btnOK.Text = "OK";
			btnOK.Click += new EventHandler(btnOK_Click);
			btnCancel.SetBounds(125, 48, 75, 23);
			btnCancel.Text = "Annuleren";
			// With a DialogResult set, this button closes the modal dialog without needing a click
			// handler.
			btnCancel.DialogResult = DialogResult.Cancel;
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			ClientSize = new Size(224, 84);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			Name = "NieuwRoleId";
			Text = "Nieuwe rol";
			Controls.AddRange(new Control[] { lblRoleId, numRoleId, btnOK, btnCancel });
		}

		public int RoleId
		{
			get { return roleId; }
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// NumericUpDown.Value is a decimal; within the 1–32767 range the cast to int loses
			// nothing.
			roleId = (int)numRoleId.Value;
			// Setting DialogResult on a modal form closes it, so ShowDialog returns OK only after
			// roleId is stored.
			DialogResult = DialogResult.OK;
		}
	}
}
