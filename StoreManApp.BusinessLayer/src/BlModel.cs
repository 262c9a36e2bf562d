namespace StoreManApp.BusinessLayer
{
	using System;
	using System.Data;
	using LORROLIO.Support.BusinessLayer;

	/// <summary>
	///		Wrapper object for the DlModel.
	/// </summary>
	public class BlModel:LORROLIO.Support.BusinessLayer.LoadableBusinessObjectBase
	{
		
		private int nModelId;
		private int nBrandId;
		private string sModelName;
		private string sIsDeleted;
		private bool bIncludeAll;

		/// <summary>
		///		Constructor of the class.
		///	</summary>
		///	<remarks>Defaults all values.</remarks>
		public BlModel()
		{
			nModelId=-1;
			nBrandId=-1;
			sModelName=null;
			sIsDeleted=null;
			bIncludeAll=false;
		}

		/// <summary>
		///		Property for bIncludeAll.
		///	</summary>
		public bool IncludeAll
		{
			get
			{
				return bIncludeAll;
			}
			set
			{
				bIncludeAll=value;
			}
		}

		#region object properties
		/// <summary>
		///		Property for nModelId.
		///	</summary>
		public int ModelId
		{
			get
			{
				return nModelId;
			}
			set
			{
				nModelId=value;
			}
		}
		/// <summary>
		///		Property for nBrandId.
		///	</summary>
		public int BrandId
		{
			get
			{
				return nBrandId;
			}
			set
			{
				nBrandId=value;
			}
		}
		/// <summary>
		///		Property for sModelName.
		///	</summary>
		public string ModelName
		{
			get
			{
				return sModelName;
			}
			set
			{
				sModelName=value;
			}
		}
		/// <summary>
		///		Property for sIsDeleted.
		///	</summary>
		public string IsDeleted
		{
			get
			{
				return sIsDeleted;
			}
			set
			{
				sIsDeleted=value;
			}
		}

		#endregion

		#region object methods


		#endregion

		#region object equality

		#endregion

		#region database methods
		/// <summary>
		///		Loads the instance from the database by its primary key.
		///	</summary>
		public override bool LoadById()
		{
			bool bResult=true;

			StoreManApp.DataLayer.DlModel dlModel=new StoreManApp.DataLayer.DlModel();
			dlModel.ModelId=nModelId;
			if(  dlModel.LoadById() )
			{
				nModelId=dlModel.ModelId;
				nBrandId=dlModel.BrandId;
				sModelName=dlModel.ModelName;
				sIsDeleted=dlModel.IsDeleted;
				bResult=true;
			}
			else
			{
				nModelId=-1;
				nBrandId=-1;
				sModelName=null;
				sIsDeleted=null;
				bResult=false;
			}
			dlModel.Dispose();
			return bResult;
		}

		/// <summary>
		///		Loads the instance from the database by its primary key.
		///	</summary>
		///	<param name="nModelId">An id</param>
		public bool LoadById( int nModelId )
		{
			ModelId=nModelId;
			return LoadById();
		}

		/// <summary>
		///		Returns a dataset of all models. If BrandId = -1, it returns all models for all brands.
		///		Otherwise it returns all model related to the requested BrandId.
		///	</summary>
		public DataSet GetModelDs(int BrandId, Boolean IncludeDeleteds)
		{

			using(StoreManApp.DataLayer.DlModel d=new StoreManApp.DataLayer.DlModel())
			if (!IncludeAll)
			{
				return d.GetModelDS(BrandId,IncludeDeleteds);
			}
			else
			{
				DataSet ds=d.GetModelDS(BrandId,IncludeDeleteds);
				if (ds!=null)
				{
					//Add a record to the top with all.

					DataView dv=new DataView(ds.Tables["Model"]);
					DataRowView drv=dv.AddNew();

					drv.BeginEdit();
					drv["ModelId"]="-1";
					drv["BrandId"]=-1;
					drv["ModelName"]="*";
					drv["IsDeleted"]="F";
					drv.EndEdit();
					dv.Dispose();

					return ds;
				}
				else
				{
					return null;
				}
			}
		}
		/// <summary>
		///		Returns a dataset of all models.
		///	</summary>
		public DataSet GetModelDs(Boolean IncludeDeleteds)
		{
			return GetModelDs(this.nBrandId,IncludeDeleteds);
		}

		/// <summary>
		///		Returns a dataset of of items searching name,id,scancode,char values or mdse number.
		///	</summary>
		public static DataSet LoadByCriteria( string sBrand, string sModel, string sMDSENumber
			, string sCharValue, int nCharTypeId, int nLanguageId)
		{
			return LoadByCriteria(sBrand,sModel,sMDSENumber,sCharValue,nCharTypeId,nLanguageId,true);
		}

		public static DataSet LoadByCriteria( string sBrand, string sModel, string sMDSENumber
				, string sCharValue, int nCharTypeId, int nLanguageId, Boolean IncludeDeleteds)
		{

			using(StoreManApp.DataLayer.DlModel d=new StoreManApp.DataLayer.DlModel())
			return d.LoadByCriteria(sBrand,sModel,sMDSENumber,sCharValue,nCharTypeId,nLanguageId,IncludeDeleteds);
		}
		#endregion


	}
}
