using System;
using System.Data;
using System.Resources;
using System.Reflection;
using System.Windows.Forms;


namespace LORROLIO.Support.BusinessLayer
{
	public class BlSI_Licenses : BusinessObjectBase
	{
		#region Class Members
		/// <summary>
		/// Initializes a new instance of BlSI_Licenses class.
		/// </summary>
		public BlSI_Licenses()
		{
			/// <summary>
			/// BlSI_Licenes constructor
			/// </summary>
			// Initialize attributes
			sLicenceKey=null;
			sApplicationCode=null;
			sModuleCode=null;
			sComputerSID=null;
			nStoreIdReserved=-1;
			nStoreId=-1;
			sInfo=null;
			sOesiRowVersion=null;
			sComputerName=null;
			sOesiIsCompleted=null;
			sOesiParentCompleted=null;
			sIsDeleted=null;
			nKeyId=-1;
		}

		/// <summary>
		/// Initializes a new instance of BlSI_Licenses class.
		/// </summary>
		public BlSI_Licenses(LORROLIO.Support.DataLayer.DlSI_Licenses dlLic)
		{
			/// <summary>
			/// BlSI_Licenes constructor
			/// </summary>
			// Load attributes
			sLicenceKey=dlLic.LicenceKey;
			sApplicationCode=dlLic.ApplicationCode;
			sModuleCode=dlLic.ModuleCode;
			sComputerSID=dlLic.ComputerSID;
			nStoreIdReserved=dlLic.StoreIdReserved;
			nStoreId=dlLic.StoreId;
			sInfo=dlLic.Info;
			sOesiRowVersion=dlLic.OesiRowVersion;
			sComputerName=dlLic.ComputerName;
			sOesiIsCompleted=dlLic.OesiIsCompleted;
			sOesiParentCompleted=dlLic.OesiParentCompleted;
			sIsDeleted=dlLic.IsDeleted;
			nKeyId=dlLic.KeyId;
		}

		private string sLicenceKey;
		/// <summary>
		/// Get and Set LicenceKey
		/// </summary>
		public string LicenceKey
		{
			get {return sLicenceKey;}
			set {sLicenceKey=value;}
		}


		/// <summary>
		/// ApplicationCode
		/// </summary>
		private string sApplicationCode;
		/// <summary>
		/// Get and Set ApplicationCode
		/// </summary>
		public string ApplicationCode
		{
			get {return sApplicationCode;}
			set {sApplicationCode=value;}
		}


		/// <summary>
		/// ModuleCode
		/// </summary>
		private string sModuleCode;
		/// <summary>
		/// Get and Set ModuleCode
		/// </summary>
		public string ModuleCode
		{
			get {return sModuleCode;}
			set {sModuleCode=value;}
		}


		/// <summary>
		/// ComputerSID
		/// </summary>
		private string sComputerSID;
		/// <summary>
		/// Get and Set ComputerSID
		/// </summary>
		public string ComputerSID
		{
			get {return sComputerSID;}
			set {sComputerSID=value;}
		}


		/// <summary>
		/// StoreIdReserved
		/// </summary>
		private int nStoreIdReserved;
		/// <summary>
		/// Get and Set StoreIdReserved
		/// </summary>
		public int StoreIdReserved
		{
			get {return nStoreIdReserved;}
			set {nStoreIdReserved=value;}
		}


		/// <summary>
		/// StoreId
		/// </summary>
		private int nStoreId;
		/// <summary>
		/// Get and Set StoreId
		/// </summary>
		public int StoreId
		{
			get {return nStoreId;}
			set {nStoreId=value;}
		}


		/// <summary>
		/// Info
		/// </summary>
		private string sInfo;
		/// <summary>
		/// Get and Set Info
		/// </summary>
		public string Info
		{
			get {return sInfo;}
			set {sInfo=value;}
		}


		/// <summary>
		/// OesiRowVersion
		/// </summary>
		private string sOesiRowVersion;
		/// <summary>
		/// Get and Set OesiRowVersion
		/// </summary>
		public string OesiRowVersion
		{
			get {return sOesiRowVersion;}
			set {sOesiRowVersion=value;}
		}


		/// <summary>
		/// ComputerName
		/// </summary>
		private string sComputerName;
		/// <summary>
		/// Get and Set ComputerName
		/// </summary>
		public string ComputerName
		{
			get {return sComputerName;}
			set {sComputerName=value;}
		}


		/// <summary>
		/// OesiIsCompleted
		/// </summary>
		private string sOesiIsCompleted;
		/// <summary>
		/// Get and Set OesiIsCompleted
		/// </summary>
		public string OesiIsCompleted
		{
			get {return sOesiIsCompleted;}
			set {sOesiIsCompleted=value;}
		}


		/// <summary>
		/// OesiParentCompleted
		/// </summary>
		private string sOesiParentCompleted;
		/// <summary>
		/// Get and Set OesiParentCompleted
		/// </summary>
		public string OesiParentCompleted
		{
			get {return sOesiParentCompleted;}
			set {sOesiParentCompleted=value;}
		}


		/// <summary>
		/// IsDeleted
		/// </summary>
		private string sIsDeleted;
		/// <summary>
		/// Get and Set IsDeleted
		/// </summary>
		public string IsDeleted
		{
			get {return sIsDeleted;}
			set {sIsDeleted=value;}
		}


		/// <summary>
		/// KeyId
		/// </summary>
		private int nKeyId;
		/// <summary>
		/// Get and Set KeyId
		/// </summary>
		public int KeyId
		{
			get {return nKeyId;}
			set {nKeyId=value;}
		}
		#endregion Class Members

		#region Methods
		public bool LoadById()
		{
			/// <summary>
			/// Load the class from the database
			/// </summary>
			bool blnRetVal=true;

			// Get License information from the database
			LORROLIO.Support.DataLayer.DlSI_Licenses dlLicense= new LORROLIO.Support.DataLayer.DlSI_Licenses();
			dlLicense.LicenceKey=sLicenceKey;
			if (dlLicense.LoadById())
			{
				// Iloading attributes
				sLicenceKey=dlLicense.LicenceKey;
				sApplicationCode=dlLicense.ApplicationCode;
				sModuleCode=dlLicense.ModuleCode;
				sComputerSID=dlLicense.ComputerSID;
				nStoreIdReserved=dlLicense.StoreIdReserved;
				nStoreId=dlLicense.StoreId;
				sInfo=dlLicense.Info;
				sOesiRowVersion=dlLicense.OesiRowVersion;
				sComputerName=dlLicense.ComputerName;
				sOesiIsCompleted=dlLicense.OesiIsCompleted;
				sOesiParentCompleted=dlLicense.OesiParentCompleted;
				sIsDeleted=dlLicense.IsDeleted;
				nKeyId=dlLicense.KeyId;

				blnRetVal=true;
			}
			else
			{
				// Initialize attributes
				sLicenceKey=null;
				sApplicationCode=null;
				sModuleCode=null;
				sComputerSID=null;
				nStoreIdReserved=-1;
				nStoreId=-1;
				sInfo=null;
				sOesiRowVersion=null;
				sComputerName=null;
				sOesiIsCompleted=null;
				sOesiParentCompleted=null;
				sIsDeleted=null;
				nKeyId=-1;

				blnRetVal=false;
			}
			// dispose the data access object
			dlLicense.Dispose();

			return blnRetVal;
		}

		public bool LoadById(string sLicenceKey)
		{
			/// <summary>
			/// Laod the class from the database by the primary key
			/// </summary>
			LicenceKey=sLicenceKey;
			return LoadById();
		}
		#endregion Methods

		#region Static Methods
		public static DataSet GetApplicationLicenses(string applicationCode)
		{
			/// <summary>
			/// Get All the Licenses which are used by the given Application
			/// </summary>
			LORROLIO.Support.DataLayer.DlSI_Licenses dlLicense= new LORROLIO.Support.DataLayer.DlSI_Licenses();
			dlLicense.ApplicationCode=applicationCode;
			return dlLicense.GetApplicationLicenses();
		}

		public DataSet GetApplicationLicenses()
		{
			/// <summary>
			/// Get All the Licenses which are used by the loaded Application Code
			/// </summary>
			return GetApplicationLicenses(sApplicationCode);
		}

		/// <summary>
		/// Return the Licence List for the loaded application
		/// </summary>
		/// <returns>Licence List</returns>
		public System.Collections.ArrayList GetLicenseList()
		{
			return GetLicenseList(sApplicationCode);
		}
		public static System.Collections.ArrayList GetLicenseList(string sApplCod)
		{
			/// <summary>
			/// Return the Licence List for a perticular application
			/// </summary>
			/// <param name="sApplCod">Application Code</param>
			/// <returns>Licence List</returns>
			System.Collections.ArrayList arrLics;
			System.Collections.ArrayList arrRet;

			LORROLIO.Support.DataLayer.DlSI_Licenses dlLic=new LORROLIO.Support.DataLayer.DlSI_Licenses();
			dlLic.ApplicationCode=sApplCod;
			arrLics=dlLic.GetLicenseList();

			arrRet=new System.Collections.ArrayList();	// Array list of BLLicenses to return
			foreach (LORROLIO.Support.DataLayer.DlSI_Licenses thisDLLic in arrLics)
			{
				BlSI_Licenses thisBLLic=new BlSI_Licenses(thisDLLic);
				bool KeyMatch=false;

				// First check if decypted keys match
				LORROLIO.Support.Tools.Licensing.LicenseKeyCheck key=new LORROLIO.Support.Tools.Licensing.LicenseKeyCheck();
				if (key.FromBase64String(thisDLLic.LicenceKey) &&
					thisDLLic.ModuleCode!=null &&
					thisDLLic.ApplicationCode!=null &&
					thisDLLic.ComputerName!=null &&
					thisDLLic.ComputerSID!=null &&
					thisDLLic.ModuleCode.Equals(StringFromCode("M",key.ApplicationCode,key.ModuleCode)) &&
					thisDLLic.ApplicationCode.Equals(StringFromCode("A",key.ApplicationCode,0)) &&
					thisDLLic.ComputerName.Equals(LORROLIO.Support.Tools.Licensing.AccountSidLocal.ComputerName) &&
					thisDLLic.ComputerSID==LORROLIO.Support.Tools.Licensing.AccountSid.MachineSid(LORROLIO.Support.Tools.Licensing.AccountSidLocal.LocalAccountName) &&
					thisDLLic.KeyId==key.KeyId)
				{
					KeyMatch=true;
				}

				if (KeyMatch)
				{	// Saem Key so add to list
					arrRet.Add(thisBLLic);
				}
			}
			return arrRet;
		}

		/// <summary>
		/// Build appropriate string for Application or Module for key checking
		/// </summary>
		/// <param name="sType">A or M to determine what to build</param>
		/// <param name="Appl">Application</param>
		/// <param name="Mod">Module</param>
		/// <returns>string representing Application or Module used in armor</returns>
		private static string StringFromCode(string sType, int Appl, int Mod)
		{
			string retVal=string.Empty;
			string sApp=string.Empty;
			switch (Appl)
			{ 
				case 1486:
					sApp="StoreCenter";
					switch (Mod)
					{
						case 1:
							retVal="Main";
							break;
						default:
							retVal=string.Empty;
							break;
					}
					break;
				case 1285:
					sApp="OpenStore";
					switch (Mod)
					{
						case 1:
							retVal="Main";
							break;
						default:
							retVal=string.Empty;
							break;
					}
					break;
				case 2988:
					sApp="BO";
					switch (Mod)
					{
						case 1:
							retVal="Main";
							break;
						case 2:
							retVal="Telxon";
							break;
						case 3:
							retVal="MobileStore";
							break;
						case 4:
							retVal="MobileScan";
							break;
						default:
							retVal=string.Empty;
							break;
					}
					break;
			}
			if (sType.Equals("A"))
				return sApp;
			else
				return retVal;
		}
		#endregion Static Methods
	}
}
