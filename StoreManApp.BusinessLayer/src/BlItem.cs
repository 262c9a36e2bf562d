using System;
using LORROLIO.Support.BusinessLayer;
using StoreManApp.DataLayer;
using System.Data;

namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// Summary description for BlItem.
	/// </summary>
	public class BlItem: BusinessObjectBase
	{
		// Properties:
		private int		nItemId;
		private int		nMdseId;
		private int		nModelId;
		private string sIsTrackable;
		private string	sIsDeleted;
		private string  sItemCode;

		public BlItem()
		{
			// consructor
			this.nItemId = -1;
			this.nMdseId = -1;
			this.nModelId  = -1;
			this.sIsTrackable = null;
			this.sIsDeleted  = null;
		}
		
		// implementation of properties
		public string ItemCode
		{ get { return this.sItemCode; }
			set { this.sItemCode = value; } }
		public int ItemId
		{ get { return this.nItemId; }
			set { this.nItemId = value; } }
		public int MdseId
		{ get { return this.nMdseId; }
			set { this.nMdseId = value; } }
		public int ModelId
		{ get  { return this.nModelId; }
			set { this.nModelId = value; } }
		public string IsTrackable
		{ get  { return this.sIsTrackable; }
			set { this.sIsTrackable = value; } }
		public string IsDeleted
		{ get  { return this.sIsDeleted; }
			set  { this.sIsDeleted = value; } }

		public bool LoadById()
		{
			bool success = true; // initialize

			// fill base layer object with criteria:
			DlItem dlItem = new DlItem();
			dlItem.ItemId = this.nItemId;

			if (dlItem.LoadById())
			{
				// populate the business object:
				this.nItemId = dlItem.ItemId;
				this.nMdseId = dlItem.MdseId;
				this.nModelId = dlItem.ModelId;
				this.sIsTrackable =dlItem.IsTrackable;
				this.sIsDeleted = dlItem.IsDeleted;
				this.sItemCode = dlItem.ItemCode;
				success = true;
			}
			else
			{
				// reset the business object
				this.nItemId = -1;
				this.nMdseId = -1;
				this.nModelId  = -1;
				this.sIsTrackable = null;
				this.sIsDeleted = null;
				this.sItemCode = null;
				success = false;
			}
			dlItem.Dispose();
			return success;
		}

		public bool LoadById(int nItemId)
		{
			// fill base layer object with criteria:
			this.ItemId = nItemId;
			return this.LoadById();
		}

		public static DataSet LoadByCriteria (int BrandId, int ModelId, int MdseId, string ParamList, string ParamValue,int nLanguageId)
		{
			DlItem dl = new DlItem();
			return dl.LoadByCriteria(BrandId, ModelId, MdseId, ParamList, ParamValue,nLanguageId);
		}

		public static DataSet LoadBySkuNumberPart (string sSkuNumberPart, int nLanguageId)
		{
			string SkuNumberPart = sSkuNumberPart.Replace("*", "%");	// char '%' is not suitable to type in ParCue so the user can use an asterisk
			DlItem dl = new DlItem();
			return dl.LoadBySkuNumberPart(SkuNumberPart, nLanguageId);
		}

		public static DataSet LoadBySkuDescriptionPart(string sDescrPart, int nLanguageId)
		{
			string SkuDescrPart = sDescrPart.Replace("*", "%");	// char '%' is not suitable to type in ParCue so the user can use an asterisk
			DlItem dl = new DlItem();
			return dl.LoadBySkuDescriptionPart(SkuDescrPart, nLanguageId);
		}

		public static DataSet LoadByCriteria (string sBrand, string sModel, string sMDSENumber, string sCharValue, int nCharTypeId, int nLanguageId)
		{
			DlItem dl = new DlItem();
			return dl.LoadByCriteria(sBrand, sModel, sMDSENumber, sCharValue, nCharTypeId, nLanguageId);
		}

		public static bool ExistTrackables()
		{
			DlItem dl = new DlItem();
			return dl.ExistTrackables();
		}
	}
}
