using System;
using LORROLIO.Support;
using LORROLIO.Support.Tools;
using LORROLIO.Support.DataLayer;
using LORROLIO.Support.BusinessLayer;
using StoreManApp.DataLayer;

 namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// Summary description for BlMdseLevel.
	/// </summary>
	public class BlMdseLevel : BusinessObjectBase
	{
		private int    nMdseLevelId;
		private string sAllowFlashSales;
		private int    nNrOfCodeChars;
		private string sIsDeleted;

		/// <summary>
		/// Constructor
		/// </summary>
		public BlMdseLevel() 
		{
			nMdseLevelId = -1;
			sAllowFlashSales = null;
			nNrOfCodeChars = -1;
			sIsDeleted = null;
		}

		/// <summary>
		/// Retrieve the MAX MdseLevelId
		/// </summary>
		/// <returns>int</returns>
		public int GetMaxLevelId()
		{
			DlMdseLevel dlMdseLevel  = new DlMdseLevel();
			return dlMdseLevel.GetMaxLevelId();
		}

		/// <summary>
		/// Function calls the stored procedure that returns the total number of
		/// chars used per level in the mdse numbering mechanism.
		/// </summary>
		/// <returns>int[] - The totals of chars per level</returns>
		public int[] GetCharsPerLevel()
		{
			DlMdseLevel dlMdseLevel  = new DlMdseLevel();
			return dlMdseLevel.GetCharsPerLevel();
		}


		public int MdseLevelId 
		{
			get { return nMdseLevelId; }
			set { nMdseLevelId = value; } 
		}

		public string AllowFlashSales  
		{
			get { return sAllowFlashSales; }
			set { sAllowFlashSales = value; } 
		}

		public int NrOfCodeChars  
		{
			get { return nNrOfCodeChars; }
			set { nNrOfCodeChars = value; } 
		}

		public string IsDeleted  
		{
			get { return sIsDeleted; }
			set { sIsDeleted = value; } 
		}
		

		public bool LoadById()	    
		{
			bool blnLoaded =true;

			DlMdseLevel     dlMdseLevel  = new DlMdseLevel();

			dlMdseLevel.MdseLevelId = nMdseLevelId; 

			if (dlMdseLevel.LoadById() ) 
			{
				nMdseLevelId = dlMdseLevel.MdseLevelId; 
				sAllowFlashSales = dlMdseLevel.AllowFlashSales; 
				nNrOfCodeChars = dlMdseLevel.NrOfCodeChars; 
				sIsDeleted = dlMdseLevel.IsDeleted; 

				blnLoaded = true;
			}
			else 
			{ 
				//Object (Bl)
				nMdseLevelId = -1; 
				sAllowFlashSales = null; 
				nNrOfCodeChars = -1; 
				sIsDeleted = null; 

				blnLoaded = false;
			}
			dlMdseLevel.Dispose();
			return blnLoaded;
		}

		public bool LoadById(int nMdseLevelId) 
		{
			MdseLevelId = nMdseLevelId; 

			return LoadById();
		}
	}
}
