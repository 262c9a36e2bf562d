/*
 * Looks up a SKU serial by its SKU number through DlSkuSerial and keeps the serial id, SKU id and
 * preferred alias id it returns.
 */
using LORROLIO.Support.DataLayer;
using LORROLIO.Support.BusinessLayer;
using StoreManApp.DataLayer;

namespace StoreManApp.BusinessLayer
{
	public class BlSkuSerial : BusinessObjectBase
	{
		//--- data

		private	int		skuSerialId;
		private	int		skuId;
		private	string	skuNumber;
		/// <summary>
		/// The constructor does not set this field, so it reads 0 until a successful load.
		/// </summary>
		private int		nPreferedSkuAliasId;


		public BlSkuSerial()
		{
			skuSerialId			= -1;
			skuId				= -1;
			skuNumber		= null;

		}

		public int SkuSerialId
		{
			get { return this.skuSerialId; }
			set { this.skuSerialId = value; }
		}

		public int SkuId
		{
			get { return this.skuId; }
			set { this.skuId = value; }
		}

		public string SkuNumber
		{
			get { return this.skuNumber; }
			set { this.skuNumber = value; }
		}

		public int PreferredSkuAliasId
		{
			get { return (nPreferedSkuAliasId); }
			set { nPreferedSkuAliasId = value; }
		}


		//---------------------------------

		public bool LoadBySkuNumber()
		{
			bool fSuccess = true;

			DlSkuSerial dl = new DlSkuSerial();

			dl.SkuNumber	= this.skuNumber;
			fSuccess		= dl.LoadBySkuNumber();

			// On failure nothing is reset and the fields keep their previous values, so check the
			// return value before using them.
			if (fSuccess)
			{
				this.skuSerialId		= dl.SkuSerialId;
				this.skuId				= dl.SkuId;
				this.nPreferedSkuAliasId = dl.PreferredSkuAliasId;

			}


			return fSuccess;
		}




	}
}
