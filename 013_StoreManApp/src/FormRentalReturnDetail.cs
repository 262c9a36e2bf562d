/*
 * The rental return screen that hosts GrdRentalReturnRowsPerArticle: the grid reports status
 * changes (shown in the status bar), asks the tooltip of its "on hold" button, and closes the
 * screen once the return is cancelled.
 */
namespace StoreManApp
{
	using System.Windows.Forms;
	using LORROLIO.Support.Tools;

	public class FormRentalReturnDetail : Form
	{
		public FormRentalReturnDetail()
		{
			Name = "FormRentalReturnDetail";
			Text = "Verhuurretour";
		}

		public void StatusWijziging(string sStatus)
		{
			GlobalSettings.GetInstance().StatusBarText = sStatus;
		}

		public string TerugToolTip()
		{
			return "Terug naar " + Text;
		}

		/// <summary>
		/// bGeannuleerd: the return was cancelled, so the screen ends with Cancel.
		/// </summary>
		public void Sluiten(bool bGeannuleerd)
		{
			if (bGeannuleerd)
			{
				DialogResult = DialogResult.Cancel;
			}
			Close();
		}
	}
}
