/*
 * The receipt entry screens that host GrdReceiptViaModelMatrix (external: from a supplier;
 * internal: from another store), opened from FormReceiptExtMain / FormReceiptIntMain with a
 * StatusReceiptMain that brings the main screen back. The matrix reports each change through
 * Wijziging(nr, bChgReceipt).
 */
namespace StoreManApp
{
	using System;
	using System.Collections;
	using System.Windows.Forms;
	using StoreManApp.PresentationLayer.Forms;

	public class FormReceiveDetail : StoreManBaseForm
	{
		protected bool externeOntvangst;
		private StatusReceiptMain returnStatus;
		private int receiptId;
		private ArrayList idsArray;
		private int idsArraySelIx;

		public FormReceiveDetail()
		{
			receiptId = -1;
			idsArray = new ArrayList();
		}

		public StatusReceiptMain ReturnStatus
		{
			get { return returnStatus; }
			set { returnStatus = value; }
		}

		/// <summary>De ontvangst; -1 = een nieuwe.</summary>
		public int ReceiptId
		{
			get { return receiptId; }
			set { receiptId = value; }
		}

		public ArrayList IdsArray
		{
			get { return idsArray; }
			set { idsArray = new ArrayList(value); }
		}

		public int IdsArraySelIx
		{
			get { return idsArraySelIx; }
			set { idsArraySelIx = value; }
		}

		public void Wijziging(int nr, bool bChgReceipt)
		{
			if (bChgReceipt && !Text.EndsWith(" *"))
			{
				Text += " *";
			}
		}

		/// <summary>Het hoofdscherm weer openen met de criteria en de regel van ReturnStatus.</summary>
		protected void TerugNaarHoofdscherm()
		{
			FormReceiptMain main;
			if (externeOntvangst)
				main = new FormReceiptExtMain();
			else
				main = new FormReceiptIntMain();
			main.MdiParent = this.MdiParent;
			if (returnStatus != null)
			{
				returnStatus.SelectedId = receiptId;
				main.AutoFill = true;
				main.EntryStatus = returnStatus;
			}
			main.IdsArray = idsArray;
			main.IdsArraySelIx = idsArraySelIx;
			main.Show();
			this.Close();
		}
	}

	public class FormReceiveExternDetail : FormReceiveDetail
	{
		public FormReceiveExternDetail()
		{
			externeOntvangst = true;
			Name = "FormReceiveExternDetail";
			Text = "Externe ontvangst";
		}
	}

	public class FormReceiveInternDetail : FormReceiveDetail
	{
		public FormReceiveInternDetail()
		{
			externeOntvangst = false;
			Name = "FormReceiveInternDetail";
			Text = "Interne ontvangst";
		}
	}
}
