/*
 * The receipt entry screens that host GrdReceiptViaModelMatrix (external: from a supplier;
 * internal: from another store). The matrix reports each change through Wijziging(nr, bChgReceipt);
 * a change of the receipt itself marks the caption until the screen is closed.
 */
namespace StoreManApp
{
	using System.Windows.Forms;

	public class FormReceiveExternDetail : Form
	{
		public FormReceiveExternDetail()
		{
			Name = "FormReceiveExternDetail";
			Text = "Externe ontvangst";
		}

		public void Wijziging(int nr, bool bChgReceipt)
		{
			FormReceiveDetail.MarkChanged(this, bChgReceipt);
		}
	}

	public class FormReceiveInternDetail : Form
	{
		public FormReceiveInternDetail()
		{
			Name = "FormReceiveInternDetail";
			Text = "Interne ontvangst";
		}

		public void Wijziging(int nr, bool bChgReceipt)
		{
			FormReceiveDetail.MarkChanged(this, bChgReceipt);
		}
	}

	internal class FormReceiveDetail
	{
		internal static void MarkChanged(Form form, bool bChgReceipt)
		{
			if (bChgReceipt && !form.Text.EndsWith(" *"))
			{
				form.Text += " *";
			}
		}
	}
}
