/*
 * "Sortering" of FormSalesReplenishment: the sort order of the sales replenishment overview, the
 * print sequence 'SalesRepl' (BlPrintSequence) kept by the SortControl; 8004 sorts by it.
 */
namespace StoreManApp.PresentationLayer.Forms
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using LORROLIO.Support.Tools;

	public class FormSalesReplSort : Form
	{
		private SortControl sortControl;
		private Button btnOK;

		public FormSalesReplSort()
		{
			sortControl = new SortControl();
			sortControl.Location = new Point(0, 0);
			sortControl.ResourceManager = new LORROLIOResourceManager(typeof(SortControl).Assembly);
			sortControl.EntityType = "SalesRepl";
			btnOK = new Button();
			btnOK.SetBounds(558, 362, 75, 23);
			btnOK.Text = "OK";
			btnOK.DialogResult = DialogResult.OK;
			AcceptButton = btnOK;
			CancelButton = btnOK;
			ClientSize = new Size(641, 394);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			Name = "FormSalesReplSort";
			Text = "Sortering";
			Controls.AddRange(new Control[] { sortControl, btnOK });
			Load += new EventHandler(FormSalesReplSort_Load);
		}

		private void FormSalesReplSort_Load(object sender, EventArgs e)
		{
			sortControl.UpdateSortGrids();
			// below the control at the size it scaled to
			btnOK.Location = new Point(sortControl.Right - btnOK.Width - 8, sortControl.Bottom + 4);
			ClientSize = new Size(sortControl.Right, btnOK.Bottom + 8);
		}
	}
}
