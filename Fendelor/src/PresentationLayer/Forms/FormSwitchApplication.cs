/*
 * The only window of a second start while the first one holds the single-instance mutex: it says
 * that StoreMan is already running and ends this process when closed.
 */
namespace StoreManApp.PresentationLayer.Forms
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	public class FormSwitchApplication : Form
	{
		private Label lblMessage;
		private Button btnOK;

		public FormSwitchApplication()
		{
			lblMessage = new Label();
			btnOK = new Button();
			lblMessage.SetBounds(12, 12, 320, 40);
			lblMessage.Text = "StoreMan is al gestart op deze computer.\nGebruik het venster dat al open staat.";
			btnOK.SetBounds(130, 60, 75, 23);
			btnOK.Text = "OK";
			btnOK.Click += new EventHandler(btnOK_Click);
			AcceptButton = btnOK;
			ClientSize = new Size(344, 96);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			Name = "FormSwitchApplication";
			Text = "StoreMan";
			Controls.AddRange(new Control[] { lblMessage, btnOK });
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			Close();
		}
	}
}
