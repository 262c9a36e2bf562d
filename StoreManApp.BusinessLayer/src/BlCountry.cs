using StoreManApp.DataLayer;

namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// BlCountry business layer country object.
	/// </summary>
	public class BlCountry: LORROLIO.Support.BusinessLayer.BusinessObjectBase
	{
		#region Members
		private string	sIPUCountryCode;
		private string	sCountryName;
		private string	sISO3166A3;
		private int		nISO3166UN;
		private string	sIsDeleted;
		#endregion
		#region Constructor & Destructor
		/// <summary>
		/// Default constructor, inits members
		/// </summary>
		public BlCountry() { //Constr()
			sIPUCountryCode=null;
			sCountryName=null;
			sISO3166A3=null;
			nISO3166UN=-1;
			sIsDeleted=null;
		}//Constr()
		#endregion
		#region Public properties
		/// <summary>
		/// Gets/sets IPUCountryCode
		/// </summary>
		public string IPUCountryCode { get{return sIPUCountryCode;} set{sIPUCountryCode=value;} }
		/// <summary>
		/// Gets/sets CountryName
		/// </summary>
		public string CountryName { get{return sCountryName;} set{sCountryName=value;} }
		/// <summary>
		/// Gets/sets ISO3166A3
		/// </summary>
		public string ISO3166A3 { get{return sISO3166A3;} set{sISO3166A3=value;} }
		/// <summary>
		/// Gets/sets ISO3166UN
		/// </summary>
		public int ISO3166UN { get{return nISO3166UN;} set{nISO3166UN=value;} }
		/// <summary>
		/// Gets/sets IsDeleted
		/// </summary>
		public string IsDeleted { get{return sIsDeleted;} set{sIsDeleted=value;} }
		#endregion
		#region LoadByChars
		/// <summary>
		/// LoadById
		/// </summary>
		public bool LoadById() {
			bool lSuccess= true;
			DlCountry oDlCountry = new DlCountry();
			oDlCountry.IPUCountryCode=this.sIPUCountryCode;
			if (oDlCountry.LoadById()) {
				sIPUCountryCode=oDlCountry.IPUCountryCode;
				sCountryName=oDlCountry.CountryName;
				sISO3166A3=oDlCountry.ISO3166A3;
				nISO3166UN=oDlCountry.ISO3166UN;
				sIsDeleted=oDlCountry.IsDeleted;
				lSuccess=true;
			}//if
			else {
				sIPUCountryCode=null;
				sCountryName=null;
				sISO3166A3=null;
				nISO3166UN=-1;
				sIsDeleted=null;
				lSuccess=false;
			}//else
			oDlCountry.Dispose();
			return lSuccess;	
		}//function LoadById()
		/// <summary>
		/// Load by ID (Key area chars)
		/// </summary>
		public bool LoadById(string sIPUCountryCode) {
			IPUCountryCode=sIPUCountryCode;
			return LoadById();
		}//LoadById()
		#endregion
	}//class 
}//namespace
