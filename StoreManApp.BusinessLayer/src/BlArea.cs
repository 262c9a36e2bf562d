using System;
using System.Data;
using StoreManApp.DataLayer;
using LORROLIO.Support.DataLayer;
using LORROLIO.Support.BusinessLayer;

namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// Summary description for BlArea.
	/// </summary>
	public class BlArea: BusinessObjectBase
	{
		#region Fields
			int nAreaId;
			int nAreaTypeId;
			string sAreaName;
			int nParentAreaId;
			string sIPUCountryCode;
			string sIsDeleted;
		#endregion

		#region Constructors
			/// <summary>
			/// Initialize Bl-object
			/// </summary>
			public BlArea() : base()
			{
				nAreaId = -1;
				nAreaTypeId = -1;
				sAreaName = null;
				nParentAreaId = -1;
				sIPUCountryCode= null;
				sIsDeleted = null;
			}
		#endregion
		
		#region Properties
			/// <summary>
			/// Returns AreaId
			/// </summary>
			public int AreaId
			{
				get {return nAreaId;}
				set {nAreaId = value;}
			}
			/// <summary>
			/// Returns AreaTypeId
			/// </summary>
			public int AreaTypeId
			{
				get {return nAreaTypeId;}
				set {nAreaTypeId = value;}
			}
			/// <summary>
			/// Returns AreaName
			/// </summary>
			public string AreaName
			{
				get {return sAreaName;}
				set {sAreaName = value;}
			}
			/// <summary>
			/// Returns ParentAreaId
			/// </summary>
			public int ParentAreaId
			{
				get {return nParentAreaId;}
				set {nParentAreaId = value;}
			}
			/// <summary>
			/// Returns IPUCountryCode
			/// </summary>
			public string IPUCountryCode
			{
				get {return sIPUCountryCode;}
				set {sIPUCountryCode = value;}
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

		#region Methods
			/// <summary>
			/// Load Area record by AreaId
			/// </summary>
			/// <returns>true when succesfully loaded</returns>
			public bool LoadById()
			{
				bool blnLoaded = true;
				DlArea objDa = new DlArea();
				objDa.AreaId = nAreaId;
				if(objDa.LoadById())
				{
					nAreaId = objDa.AreaId;
					nAreaTypeId = objDa.AreaTypeId;
					sAreaName = objDa.AreaName;
					nParentAreaId = objDa.ParentAreaId;
					sIPUCountryCode = objDa.IPUCountryCode;
					sIsDeleted = objDa.IsDeleted;
					blnLoaded = true;
				}
				else
				{
					nAreaId = -1;
					nAreaTypeId = -1;
					sAreaName = null;
					nParentAreaId = -1;
					sIPUCountryCode = null;
					sIsDeleted = null;
					blnLoaded = false;
				}
				objDa.Dispose();
				return blnLoaded;
			}
			public bool LoadById(int nAreaId)
			{
				AreaId = nAreaId;
				return LoadById();
			}

			/// <summary>
			/// Load AreaId by Name
			/// </summary>
			/// <returns>Nr when succesfully loaded</returns>
			public int LoadAreaIdByName(String AreaName)
			{
				int Result = -1;
				DlArea objDa = new DlArea();
				Result=objDa.LoadAreaIdByName(AreaName);
				objDa.Dispose();
				return Result;
			}
			/// <summary>
			/// Gets a DataSet with all the Areas.
			/// </summary>
			/// <param name="IncludeDeleteds">Include Areas that are flagged as deleted</param>
			/// <returns>DataSet</returns>
			public DataSet GetAreaDs(bool IncludeDeleteds)
			{
				DlArea objDa = new DlArea();
				DataSet dsArea = objDa.GetAreaDS(IncludeDeleteds);
				objDa.Dispose();
				return dsArea;
			}
		#endregion
	}

}
