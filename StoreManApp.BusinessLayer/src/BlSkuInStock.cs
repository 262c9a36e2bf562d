/*
 * Stock record for one SKU in a storage depot, loaded by its own id through DlSkuInStock, plus
 * static pass-through queries about the characteristic values of an item. LoadById copies the
 * stored fields on success, or resets them all to -1 and null on failure. GetNumberOfRowsVrdMatrix
 * builds on GetCharValuesOfItemCount: it multiplies the value counts of the characteristics after
 * the first two sequences.
 */
using LORROLIO.Support.DataLayer;
using LORROLIO.Support.BusinessLayer;
using StoreManApp.DataLayer;

namespace StoreManApp.BusinessLayer
{	
	public class BlSkuInStock : BusinessObjectBase 
	{	
		private int nSkuInStockId;
		private int nStorageDepotId;
		private int nSkuId;
		private int nInStockAmt;
		private string sIsDeleted;

		#region Public Properties
		/// <summary>
		/// Returns SkuInStockId
		/// </summary>
		public int SkuInStockId
		{
			set
			{
				nSkuInStockId = value;
			}
			get
			{
				return nSkuInStockId;
			}
		}

		/// <summary>
		/// Returns StorageDepotId 
		/// </summary>
		public int StorageDepotId
		{
			set
			{
				nStorageDepotId = value;
			}
			get
			{
				return nStorageDepotId;
			}
		}
		/// <summary>
		/// Returns SkuId
		/// </summary>
		public int SkuId
		{
			set
			{
				nSkuId = value;
			}
			get
			{
				return nSkuId;
			}
		}
		/// <summary>
		/// Returns InStockAmt
		/// </summary>
		public int InStockAmt
		{
			set
			{
				nInStockAmt = value;
			}
			get
			{
				return nInStockAmt;
			}
		}
		/// <summary>
		/// Returns IsDeleted
		/// </summary>
		public string IsDeleted
		{
			set
			{
				sIsDeleted = value;
			}
			get
			{
				return sIsDeleted;
			}
		}
		#endregion Public Properties
		
		public BlSkuInStock()
		{
			nSkuInStockId = -1;
			nStorageDepotId  = -1;
			nSkuId = -1;
			// -1 marks an unloaded record; it is not a stock level, so 0 stays a real amount.
			nInStockAmt = -1;
			sIsDeleted = null;  
		}

		public bool LoadById()
		{
			bool success = true;
			DlSkuInStock skuInStock = new DlSkuInStock();
			
			skuInStock.SkuInStockId = nSkuInStockId;

			if(skuInStock.LoadById())
			{
				nSkuInStockId = skuInStock.SkuInStockId;
				nStorageDepotId  = skuInStock.StorageDepotId;
				nSkuId = skuInStock.SkuId;
				nInStockAmt = skuInStock.InStockAmt;
				sIsDeleted = skuInStock.IsDeleted;
				success = true;
			}
			else
			{
				// A failed load clears the key as well, so SkuInStockId must be set again before a
				// retry.
				nSkuInStockId = -1;
				nStorageDepotId  = -1;
				nSkuId = -1;
				nInStockAmt = -1;
				sIsDeleted = null;
				success = false;
			}
			skuInStock.Dispose();
			return success;    
		}
		// overloaded version of LoadById
		public bool LoadById(int nSkuInStockId)
		{
			this.SkuInStockId = nSkuInStockId;
			return this.LoadById();
		}
		
		/// <summary>
		/// Reads stores through DlStore with the flag set to true, not through DlSkuInStock.
		/// </summary>
		public static System.Data.DataSet GetFilialenDS()
		{
			DlStore store = new DlStore();

			return store.GetFilialenDS(true);
		}

		public static System.Data.DataSet GetCharValuesOfItemCount(int nItemId)
		{
			DlSkuInStock skuInStock = new DlSkuInStock();
			return skuInStock.GetCharValuesOfItemCount(nItemId);
		}

		public static System.Data.DataSet GetCharValuesOfItem(int nItemId)
		{
			DlSkuInStock skuInStock = new DlSkuInStock();
			return skuInStock.GetCharValuesOfItem(nItemId);
		}

		public static System.Data.DataSet GetCharValuesOfItemExcl(int nItemId)
		{
			DlSkuInStock skuInStock = new DlSkuInStock();
			return skuInStock.GetCharValuesOfItemExcl(nItemId);
		}

		public static System.Data.DataSet GetVrdOfArticleComb(int nItemId)
		{
			DlSkuInStock skuInStock = new DlSkuInStock();
			return skuInStock.GetVrdOfArticleComb(nItemId);
		}

		/// <summary>
		/// Result is the product of CharCount over rows whose Sequence is above 2. Both columns
		/// must hold ints, because they are cast directly. For example, sequences 1 to 4 with
		/// counts 5, 4, 3 and 2 give 3 × 2 = 6. An empty table gives 1.
		/// </summary>
		public static int GetNumberOfRowsVrdMatrix(int nItemId)
		{
			System.Data.DataSet dsChars;
			int nNmbrOfRows = 1;

			dsChars = BlSkuInStock.GetCharValuesOfItemCount(nItemId);

			foreach (System.Data.DataRow drDataRow in dsChars.Tables[0].Rows)
			{
				// seq 1 = size, seq 2 = serial
				if ((int) drDataRow["Sequence"] > 2)
				{
					int cnt = (int) drDataRow["CharCount"];
					// A zero count is skipped so that a characteristic with no values does not
					// make the whole product zero. With counts 3 and 0 the result is 3.
					if (cnt != 0)
					{
						nNmbrOfRows *= (int) drDataRow["CharCount"];
					}
				}
			}
			return nNmbrOfRows;
		}

		public static System.Data.DataSet GetVrdOfArticleCombWithChar(int nItemId, int nCharTypeId, string sCharValue)
		{
			DlSkuInStock skuInStock = new DlSkuInStock();
			return skuInStock.GetVrdOfArticleCombWithChar(nItemId, nCharTypeId, sCharValue);
		}

		public static System.Data.DataSet GetNotaOfArticleCombWithChar(int nItemId, int nCharTypeId, string sCharValue)
		{
			DlSkuInStock skuInStock = new DlSkuInStock();
			return skuInStock.GetNotaOfArticleCombWithChar(nItemId, nCharTypeId, sCharValue);
		}
	}
}
