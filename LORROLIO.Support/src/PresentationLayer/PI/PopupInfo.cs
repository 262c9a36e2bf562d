/*
 * One notice box of PopupMessageHandler: a small borderless top-most window with the text, which
 * shows itself when made (the handler only moves and disposes it). A click closes it and, when a
 * PIDelegate was given, calls it with arg, on the receiver's thread when there is a receiver.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LORROLIO.Support.PresentationLayer.PI
{
	public class PopupInfo : Form
	{
		private Label lblText;
		private PIDelegate piDelegate;
		private Control receiver;
		private object arg;

		public PopupInfo(string text, PIDelegate pd, Control receiver, object arg)
		{
			this.piDelegate = pd;
			this.receiver = receiver;
			this.arg = arg;

			lblText = new Label();
			lblText.Dock = DockStyle.Fill;
			lblText.TextAlign = ContentAlignment.MiddleCenter;
			lblText.Text = text;
			lblText.Click += new EventHandler(OnBoxClick);

			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			StartPosition = FormStartPosition.Manual;
			ShowInTaskbar = false;
			TopMost = true;
			Size = new Size(240, 90);
			Text = "Info";
			BackColor = SystemColors.Info;
			Controls.Add(lblText);
			Click += new EventHandler(OnBoxClick);
			Location = new Point(Screen.PrimaryScreen.WorkingArea.Right - Width, Screen.PrimaryScreen.WorkingArea.Bottom);
			Show();
		}

		private void OnBoxClick(object sender, EventArgs e)
		{
			if (piDelegate != null)
			{
				if (receiver != null && receiver.IsHandleCreated)
					receiver.BeginInvoke(piDelegate, new object[] {arg});
				else
					piDelegate(arg);
			}
			Close();
		}

		/// <summary>
		/// Disposes the box; posted to the box's thread by PopupMessageHandler.
		/// </summary>
		public void DisposeHandler()
		{
			Dispose();
		}

		/// <summary>
		/// Moves the box to the given Point; posted to the box's thread by PopupMessageHandler.
		/// </summary>
		public void SetLocationHandler(object position)
		{
			Location = (Point) position;
		}
	}
}
