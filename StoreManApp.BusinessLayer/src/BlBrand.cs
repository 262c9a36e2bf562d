using System.Data;
using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.DataLayer;
using StoreManApp.DataLayer;

namespace StoreManApp.BusinessLayer
{
	/// <summary>
	///	Business layer object to Brand
	///	Holds one Brand record and methods to load and search.
	/// </summary>
	public class BlBrand : LoadableBusinessObjectBase
	{
		#region Fields
			int nBrandId;
			string sBrandName;
			string sBrandCode;
			string sIsDeleted;
			bool bIncludeAll;
		#endregion 

		#region Properties
		public bool IncludeAll
		{
			get { return bIncludeAll; }
			set { bIncludeAll = value; }
		}
		#endregion
		#region Constructors
			/// <summary>
			/// Initialize Bl-object
			/// </summary>
			public BlBrand() : base()
			{
				nBrandId = -1;
				sBrandName = null;
				sBrandCode = null;
				sIsDeleted = null;
				bIncludeAll = false;
			}
		#endregion
		
		#region Properties
			/// <summary>
			/// Returns BrandId
			/// </summary>
			public int BrandId
			{
				get {return nBrandId;}
				set {nBrandId = value;}
			}
			/// <summary>
			/// Returns BrandName
			/// </summary>
			public string BrandName
			{
				get {return sBrandName;}
				set {sBrandName = value;}
			}
			/// <summary>
			/// Returns BrandCode
			/// </summary>
			public string BrandCode
			{
				get {return sBrandCode;}
				set {sBrandCode = value;}
			}
			/// <summary>
			/// Returns IsDeleted
			/// </summary>
			public string IsDeleted
			{
				get {return sIsDeleted;}
				set {sIsDeleted = value;}
			}
		#endregion 
		#region methods
			/// <summary>
			/// Load  record by Id
			/// </summary>
			/// <returns>true when succesfully loaded</returns>
			public override bool LoadById()
			{
				bool	blnLoaded = true;
				DlBrand objDa = new DlBrand();
				objDa.BrandId = nBrandId;
				if(objDa.LoadById())
				{
					nBrandId = objDa.BrandId;
					sBrandName = objDa.BrandName;
					sBrandCode = objDa.BrandCode;
					sIsDeleted = objDa.IsDeleted;
					blnLoaded = true;
				}
				else
				{
					nBrandId = -1;
					sBrandName = null;
					sBrandCode = null;
					sIsDeleted = null;
					blnLoaded = false;
				}
				objDa.Dispose();
				return blnLoaded;
			}
			/// <summary>
			/// Load  record by Id
			/// </summary>
			/// <returns>true when succesfully loaded</returns>
			public bool LoadById(int nBrandId)
			{
				BrandId =nBrandId ;
				return LoadById();
			}

            /// <summary>
            /// Get all Brands including the deleteds
            /// </summary>
            public DataSet GetBrandsDs()
            {
                return this.GetBrandsDs(true);
            }

            /// <summary>
            /// Get all Brands
            /// </summary>
            /// <param name="IncludeDeleteds">Include the deleted Brands in the resultset</param>
            public DataSet GetBrandsDs(bool IncludeDeleteds)
            {
                DlBrand objDa = new DlBrand();
                if (this.IncludeAll != true)
                {
                    DataSet dsAll = objDa.GetBrandsDS(IncludeDeleteds);
                    objDa.Dispose();
                    return dsAll;
                }
                else
                {
                    DataSet ds = objDa.GetBrandsDS(IncludeDeleteds);
                    objDa.Dispose();
                    if (ds != null)
                    {
                        DataView dv = new DataView(ds.Tables["Brands"]);
                        DataRowView drv = dv.AddNew();
                        drv.BeginEdit();
                        drv["BrandId"] = "-1";
                        drv["BrandName"] = "*";
                        drv["IsDeleted"] = "F";
                        drv.EndEdit();
                        dv.Dispose();
                        return ds;
                    }
                    else
                        return null;
                }
            }

        /// <summary>
        /// Get Brands by Criteria
        /// </summary>
        /// <revision>24-Oct-2003 24:00:00 Created</revision>
            public static DataSet LoadByCriteria(string sBrand, string sModel, string sMDSENumber, string sCharValue, int nCharTypeId, int nLanguageId)
            {
                return LoadByCriteria(sBrand, sModel, sMDSENumber, sCharValue, nCharTypeId, nLanguageId,true);
            }
            
            /// <summary>
            /// Get Brands by Criteria
            /// </summary>
            /// <revision>24-Oct-2003 24:00:00 Created</revision>
            public static DataSet LoadByCriteria(string sBrand, string sModel, string sMDSENumber, string sCharValue, int nCharTypeId, int nLanguageId, bool IncludeDeleteds)
            {
                DlBrand objDa = new DlBrand();
                DataSet ds = objDa.LoadByCriteria(sBrand, sModel, sMDSENumber, sCharValue, nCharTypeId, nLanguageId, IncludeDeleteds);
                objDa.Dispose();
                return ds;
            }
		#endregion
	}
}
