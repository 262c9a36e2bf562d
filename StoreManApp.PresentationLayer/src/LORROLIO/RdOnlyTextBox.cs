using System;
using System.Drawing;
using System.Windows.Forms;

namespace LORROLIO.Support.PresentationLayer
{
	/// <summary>
	/// TextBox for values that are shown, not typed: read-only and skipped by the tab key.
	/// </summary>
	public class RdOnlyTextBox : TextBox
	{
		public RdOnlyTextBox()
		{
			ReadOnly = true;
			TabStop = false;
			BackColor = SystemColors.Control;
		}
	}
}
