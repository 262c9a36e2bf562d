/*
 * "Meer informatie" of FormSearchSku: the details of one article number in the current store
 * (price, discount, stock, on order, delivery dates) as BlSku.GetSkuDetailedInfo gives them.
 */
namespace StoreManApp.PresentationLayer.Forms
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using LORROLIO.Support.BusinessLayer;
	using StoreManApp.BusinessLayer;
	using StoreManApp.DataLayer;

	/// <summary>
	/// Dialog showing one article's details as label and value rows in a header-less two-column
	/// list; the data is read in Load, not in the constructor.
	/// </summary>
	public class FormSkuInfo : Form
	{
		private ListView lvInfo;
		private Button btnOK;
		private int nSkuId;
		private int nStoreId;

		public FormSkuInfo(int skuId, int storeId)
		{
			nSkuId = skuId;
			nStoreId = storeId;
			lvInfo = new ListView();
			btnOK = new Button();
			lvInfo.SetBounds(8, 8, 368, 210);
			lvInfo.View = View.Details;
			lvInfo.HeaderStyle = ColumnHeaderStyle.None;
			lvInfo.Columns.Add(string.Empty, 150);
			lvInfo.Columns.Add(string.Empty, 210);
			btnOK.SetBounds(300, 226, 75, 23);
			btnOK.Text = "OK";
			btnOK.DialogResult = DialogResult.OK;
			AcceptButton = btnOK;
			CancelButton = btnOK;
			ClientSize = new Size(384, 258);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			Name = "FormSkuInfo";
			Text = "Artikelinformatie";
			Controls.AddRange(new Control[] { lvInfo, btnOK });
			Load += new EventHandler(FormSkuInfo_Load);
		}

		private void FormSkuInfo_Load(object sender, EventArgs e)
		{
			// One call supplies most values; the characteristic value needs a separate DlSku
			// query.
			BoSkuDetailedInfo info = BlSku.GetSkuDetailedInfo(nSkuId, nStoreId, SecurityCache.GetInstance().LanguageId);
			Add("Omschrijving", info.SkuDesc);
			Add("Kenmerk", new DlSku().GetSkuPriceWithHorzCharValue(nSkuId).HorzCharValue);
			Add("Verkoopprijs", info.SellingPrice.ToString("N2"));
			if (info.DiscountPrice != decimal.MaxValue) // GetSkuDetailedInfo: no promotion
			{
				Add("Actieprijs", info.DiscountPrice.ToString("N2") + " vanaf " + Datum(info.DiscountFrom));
			}
			Add("Voorraad", info.InStockAmt.ToString());
			Add("In bestelling", info.OnOrderAmt.ToString());
			// Empty dates become empty text, so with no delivery dates this row reads " - ".
			Add("Levering", Datum(info.DeliveryDateFrom) + " - " + Datum(info.DeliveryDateUpto));
			Add("Exemplaarregistratie", info.IsTrackable ? "Ja" : "Nee");
		}

		private void Add(string label, string value)
		{
			// Each call appends one two-column row, so rows appear in call order.
			lvInfo.Items.Add(new ListViewItem(new string[] { label, value }));
		}

		/// <summary>
		/// DateTime.MinValue shows as empty text; any other date uses the current culture's short
		/// date format.
		/// </summary>
		private static string Datum(DateTime date)
		{
			return date == DateTime.MinValue ? string.Empty : date.ToShortDateString();
		}
	}
}
