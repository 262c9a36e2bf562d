  using System;
using System.Data;
using LORROLIO.Support.DataLayer;
using LORROLIO.Support.BusinessLayer;
using StoreManApp.DataLayer;


namespace StoreManApp.BusinessLayer
{
	/// <summary>
	///	Business layer object to CharTypeDesc
	/// </summary>
	public class BlCharTypeDesc : LoadableBusinessObjectBase
	{
		#region Fields
			int nCharTypeId;
			int nLanguageId;
			string sCharTypeDesc;
			string sIsDeleted;
		#endregion 

		#region Constructors
			/// <summary>
			/// Initialize Bl-object
			/// </summary>
			public BlCharTypeDesc() : base()
			{
				nCharTypeId = -1;
				nLanguageId = -1;
				sCharTypeDesc = null;
				sIsDeleted = null;
			}
		#endregion
		
		#region Properties
			/// <summary>
			/// Returns CharTypeId
			/// </summary>
			public int CharTypeId
			{
				get {return nCharTypeId;}
				set {nCharTypeId = value;}
			}
			/// <summary>
			/// Returns LanguageId
			/// </summary>
			public int LanguageId
			{
				get {return nLanguageId;}
				set {nLanguageId = value;}
			}
			/// <summary>
			/// Returns CharTypeDesc
			/// </summary>
			public string CharTypeDesc
			{
				get {return sCharTypeDesc;}
				set {sCharTypeDesc = value;}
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
			/// Load CharTypeDesc by Id
			/// </summary>
			/// <returns>true when succesfully loaded</returns>
			public override bool LoadById()
			{
				bool	blnLoaded = true;
				DlCharTypeDesc objDa = new DlCharTypeDesc();
				objDa.CharTypeId = nCharTypeId;
				objDa.LanguageId = nLanguageId;
				if(objDa.LoadById())
				{
					nCharTypeId = objDa.CharTypeId;
					nLanguageId = objDa.LanguageId;
					sCharTypeDesc = objDa.CharTypeDesc;
					sIsDeleted = objDa.IsDeleted;
					blnLoaded = true;
				}
				else
				{
					nCharTypeId = -1;
					nLanguageId = -1;
					sCharTypeDesc = null;
					sIsDeleted = null;
					blnLoaded = false;
				}
				objDa.Dispose();
				return blnLoaded;
			}
			/// <summary>
			/// Load CharTypeDesc by CharTypeId and LanguageId
			/// </summary>
			/// <returns>true when succesfully loaded</returns>
			public bool LoadById(int nCharTypeId, int nLanguageId)
			{
				CharTypeId =nCharTypeId;
				LanguageId =nLanguageId;
				return LoadById();
			}
			/// <summary>
            /// Load Char by Desc and LanguageId (not TypeId)
			/// </summary>
			/// <returns>true when succesfully loaded</returns>
			public bool LoadByDesc(string CharTypeDesc, int LanguageId)
			{
				bool	blnLoaded = true;
				DlCharTypeDesc objDa = new DlCharTypeDesc();
				objDa.CharTypeDesc = CharTypeDesc;
				objDa.LanguageId = LanguageId;
				if(objDa.LoadByDesc())
				{
					nCharTypeId = objDa.CharTypeId;
					nLanguageId = objDa.LanguageId;
					sCharTypeDesc = objDa.CharTypeDesc;
					sIsDeleted = objDa.IsDeleted;
					blnLoaded = true;
				}
				else
				{
					nCharTypeId = -1;
					nLanguageId = -1;
					sCharTypeDesc = null;
					sIsDeleted = null;
					blnLoaded = false;
				}
				objDa.Dispose();
				return blnLoaded;
			}
			/// <summary>
			/// Get all CharTypes for a language code except the deleteds
			/// </summary>
			public DataSet GetCharTypes()
			{
				DlCharTypeDesc objDa = new DlCharTypeDesc();
				DataSet ds = objDa.GetCharTypes(nLanguageId, false);
				objDa.Dispose();
				return ds;
			}
			/// <summary>
			/// Get all CharTypes for a language 
			/// </summary>
			/// <param name="IncludeDeleteds">Include the deleted chartypes in the resultset</param>
			public DataSet GetCharTypes( bool IncludeDeleteds)
			{
				DlCharTypeDesc objDa = new DlCharTypeDesc();
				return objDa.GetCharTypes(nLanguageId, IncludeDeleteds);
			}
			/// <summary>
			/// Load CharTypeDesc for item lookup by CharTypeId and LanguageId
			/// </summary>
			/// <returns>true when succesfully loaded</returns>
			public bool GetCharTypeForItemLookup()
			{
				bool	blnLoaded = true;
				DlCharTypeDesc objDa = new DlCharTypeDesc();
				objDa.CharTypeId = this.nCharTypeId;
                objDa.LanguageId = this.nLanguageId;
				if(objDa.GetCharTypeForItemLookup())
				{
					nCharTypeId = objDa.CharTypeId;
					nLanguageId = objDa.LanguageId;
					sCharTypeDesc = objDa.CharTypeDesc;
					sIsDeleted = objDa.IsDeleted;
					blnLoaded = true;
				}
				else
				{
					nCharTypeId = -1;
					nLanguageId = -1;
					sCharTypeDesc = null;
					sIsDeleted = null;
					blnLoaded = false;
				}
				objDa.Dispose();
				return blnLoaded;
			}
		#endregion
	}
}
