/*
 * "Sortering" of FormSalesReplenishment: the order of the sales replenishment overview, kept as
 * the user's setting Reports/SalesReplSort.
 */
namespace StoreManApp.PresentationLayer.Forms
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using LORROLIO.Support.BusinessLayer;
	using StoreManApp.BusinessLayer;

	public class FormSalesReplSort : Form
	{
		private static readonly string[] Sorts = { "ArtikelNummer", "Merk", "Artikelgroep" };
		private static readonly string[] Texts = { "Artikelnummer", "Merk en model", "Artikelgroep" };
		private RadioButton[] rbSort;
		private Button btnOK;
		private Button btnCancel;

		public FormSalesReplSort()
		{
			rbSort = new RadioButton[Sorts.Length];
			for (int i = 0; i < Sorts.Length; i++)
			{
				rbSort[i] = new RadioButton();
				rbSort[i].SetBounds(16, 12 + i * 26, 200, 22);
				rbSort[i].Text = Texts[i];
				Controls.Add(rbSort[i]);
			}
			btnOK = new Button();
			btnCancel = new Button();
			btnOK.SetBounds(56, 96, 75, 23);
			btnOK.Text = "OK";
			btnOK.Click += new EventHandler(btnOK_Click);
			btnCancel.SetBounds(140, 96, 75, 23);
			btnCancel.Text = "Annuleren";
			btnCancel.DialogResult = DialogResult.Cancel;
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			ClientSize = new Size(232, 130);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			Name = "FormSalesReplSort";
			Text = "Sortering";
			Controls.AddRange(new Control[] { btnOK, btnCancel });
			Load += new EventHandler(FormSalesReplSort_Load);
		}

		private void FormSalesReplSort_Load(object sender, EventArgs e)
		{
			string sort = new AppSettingsStoreMan().GetValue(AppSettings.SettingType.User,
				SecurityCache.GetInstance().EmployeeId, "Reports", "SalesReplSort", Sorts[0]).ToString();
			int index = Array.IndexOf(Sorts, sort);
			rbSort[index < 0 ? 0 : index].Checked = true;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < Sorts.Length; i++)
			{
				if (rbSort[i].Checked)
				{
					new AppSettingsStoreMan().SetValue(AppSettings.SettingType.User,
						SecurityCache.GetInstance().EmployeeId, "Reports", "SalesReplSort", Sorts[i]);
				}
			}
			DialogResult = DialogResult.OK;
		}
	}
}
