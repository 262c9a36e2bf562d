using StoreManApp.DataLayer;

namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// BlAddress business layer address object.
	/// </summary>
	public class BlAddress: LORROLIO.Support.BusinessLayer.BusinessObjectBase
	{
		#region Members
		private  int		nAddressId;
		private  string		sStreetNo;
		private  string		sStreetName;
		private  string		sLine1;
		private  string		sLine2;
		private  string		sPostalCode;
		private  int		nAreaId;
		private  int		nAddressTypeId;
		private  string		sCookedPostalCode;
		private  string		sIsDeleted;
		#endregion
		#region Constructor & Destructor
		/// <summary>
		/// Default constructor, inits members.
		/// </summary>
		public BlAddress() { //Constr()
			nAddressId=-1;
			sStreetNo=null;
			sStreetName=null;
			sLine1=null;
			sLine2=null;
			sPostalCode=null;
			nAreaId=-1;
			nAddressTypeId=-1;
			sCookedPostalCode=null;
			sIsDeleted=null;
		}//Constr()
		#endregion
		#region Public properties
		/// <summary>
		/// Gets/sets AddressId.
		/// </summary>
		public int AddressId { get{return nAddressId;} set{nAddressId=value;} }
		/// <summary>
		/// Gets/sets StreetNo.
		/// </summary>
		public string StreetNo { get{return sStreetNo;} set{sStreetNo=value;} }
		/// <summary>
		/// Gets/sets StreetName.
		/// </summary>
		public string StreetName { get{return sStreetName;} set{sStreetName=value;} }
		/// <summary>
		/// Gets/sets Line1.
		/// </summary>
		public string Line1 { get{return sLine1;} set{sLine1=value;} }
		/// <summary>
		/// Gets/sets Line2.
		/// </summary>
		public string Line2 { get{return sLine2;} set{sLine2=value;} }
		/// <summary>
		/// Gets/sets PostalCode.
		/// </summary>
		public string PostalCode { get{return sPostalCode;} set{sPostalCode=value;} }
		/// <summary>
		/// Gets/sets AreaId.
		/// </summary>
		public int AreaId { get{return nAreaId;} set{nAreaId=value;} }
		/// <summary>
		/// Gets/sets AddressTypeId.
		/// </summary>
		public int AddressTypeId { get{return nAddressTypeId;} set{nAddressTypeId=value;} }
		/// <summary>
		/// Gets/sets CookedPostalCode.
		/// </summary>
		public string CookedPostalCode { get{return sCookedPostalCode;} set{sCookedPostalCode=value;} }
		/// <summary>
		/// Gets/sets IsDeleted.
		/// </summary>
		public string IsDeleted { get{return sIsDeleted;} set{sIsDeleted=value;} }
		#endregion
		#region LoadByChars
		/// <summary>
		/// LoadById
		/// </summary>
		public bool LoadById() {
			bool lSuccess= true;
			DlAddress oDlAddress = new DlAddress();
			oDlAddress.AddressId=this.nAddressId;
			if (oDlAddress.LoadById()) {
				nAddressId=oDlAddress.AddressId;
				sStreetNo=oDlAddress.StreetNo;
				sStreetName=oDlAddress.StreetName;
				sLine1=oDlAddress.Line1;
				sLine2=oDlAddress.Line2;
				sPostalCode=oDlAddress.PostalCode;
				nAreaId=oDlAddress.AreaId;
				nAddressTypeId=oDlAddress.AddressTypeId;
				sCookedPostalCode=oDlAddress.CookedPostalCode;
				sIsDeleted=oDlAddress.IsDeleted;
				lSuccess=true;
			}//if
			else {
				nAddressId=-1;
				sStreetNo=null;
				sStreetName=null;
				sLine1=null;
				sLine2=null;
				sPostalCode=null;
				nAreaId=-1;
				nAddressTypeId=-1;
				sCookedPostalCode=null;
				sIsDeleted=null;
				lSuccess=false;
			}//else
			oDlAddress.Dispose();
			return lSuccess;	
		}//function LoadById()
		/// <summary>
		/// LoadById
		/// </summary>
		public bool LoadById(int nAddressId) {
			AddressId=nAddressId;
			return LoadById();
		}//LoadById()
		#endregion
	}//class 
}//namespace
