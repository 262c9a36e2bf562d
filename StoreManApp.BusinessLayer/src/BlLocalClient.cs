using LORROLIO.Support.DataLayer;
using LORROLIO.Support.BusinessLayer;
using StoreManApp.DataLayer;


namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// Summary description for BlLocalClient.
	/// Business Layer for LocalClient (DtLocalClient table)
	/// </summary>
	public class BlLocalClient : BusinessObjectBase
	{

		#region "Members"

		/// <summary>Public identification of local client</summary>
		private int nLocalClientId;
		/// <summary>Code of this local client</summary>
		private string sUILocalClientNr;

		private string sLastName;
		private string sFirstName;
		private string sPhoneNumber;
		private string sStreetNo;
		private string sStreetName;
		private string sCity;
		private string sCountryName;
		private string sPostalCode;
		private string sEmail;

		private int nCityId;
		#endregion

		#region "Properties"
		public int LocalClientId
		{
			get { return nLocalClientId; }
			set { nLocalClientId = value; }
		}

		public string UILocalClientNr
		{
			get { return sUILocalClientNr; }
			set { sUILocalClientNr = value; }
		}
		public string ClientNumber
		{
			get { return sUILocalClientNr; }
			set { sUILocalClientNr = value; }
		}

		public string LastName
		{
			get { return sLastName; }
			set { sLastName = value; }
		}

		public string FirstName
		{
			get { return sFirstName; }
			set { sFirstName = value; }
		}

		public string PhoneNumber
		{
			get { return sPhoneNumber ?? ""; }
			set { sPhoneNumber = value; }
		}

		public string StreetNo
		{
			get { return sStreetNo; }
			set { sStreetNo = value; }
		}

		public string StreetName
		{
			get { return sStreetName; }
			set { sStreetName = value; }
		}
		public string City
		{
			get { return sCity; }
		}
		public int CityId
		{
			get { return nCityId; }
			set { nCityId = value; }
		}
		public string CountryName
		{
			get { return sCountryName; }
			set { sCountryName = value; }
		}

		public string PostalCode
		{
			get { return sPostalCode; }
			set { sPostalCode = value; }
		}

		public string Email
		{
			get { return sEmail; }
			set { sEmail = value; }
		}



		#endregion // Properties
		#region "Constructors"
		/// <summary>
		/// Constructor of class BlLocalClient
		/// </summary>
		public BlLocalClient()
		{
			nLocalClientId			= -1;
			sUILocalClientNr		= null;
			sLastName				= null;
			sFirstName				= null;
			sPhoneNumber			= null;
			sStreetNo				= null;
			sStreetName				= null;
			sCity					= null;
			nCityId					= -1;
			sCountryName			= null;
			sPostalCode				= null;
			sEmail					= null;
		}
		#endregion // Constructors
		#region "Methods"

		/// <summary>
		/// Load a BlLocalClient object by filling the object with the information
		/// given in an existing local client
		/// </summary>
		/// <returns>bool True if local client exists, otherwise false</returns>
		public bool LoadById()
		{
			bool bRes = true; // LOAD_BY_ID_OK
			DlLocalClient myDlLocalClient = new DlLocalClient();

			myDlLocalClient.LocalClientId = nLocalClientId;
			if (myDlLocalClient.LoadById())
			{
				nLocalClientId = myDlLocalClient.LocalClientId;
				sUILocalClientNr = myDlLocalClient.UILocalClientNr;
				sLastName = myDlLocalClient.LastName;
				sFirstName = myDlLocalClient.FirstName;
				sPhoneNumber = myDlLocalClient.PhoneNumber;
				sStreetNo = myDlLocalClient.StreetNo;
				sStreetName = myDlLocalClient.StreetName;
				nCityId = myDlLocalClient.CityId;
				sCountryName = myDlLocalClient.CountryName;
				sPostalCode = myDlLocalClient.PostalCode;
				sEmail = myDlLocalClient.Email;

				DlArea myDlArea = new DlArea();
				myDlArea.AreaId = nCityId;
				if (myDlArea.LoadById())
				{
					sCity = myDlArea.AreaName;
				}
				else
				{
					sCity = string.Empty;
				}

				bRes = true; // LOAD_BY_ID_OK
			}
			else
			{
				// Geen correcte local client ID, variabelen op default waarden
				nLocalClientId			= -1;
				sUILocalClientNr		= null;
				sLastName				= null;
				sFirstName				= null;
				sPhoneNumber			= null;
				sStreetNo				= null;
				sStreetName				= null;
				nCityId					= -1;
				sCity					= null;
				sCountryName			= null;
				sPostalCode				= null;
				sEmail					= null;
				bRes = false; // LOAD_BY_ID_NOT_FOUND
			}
			myDlLocalClient.Dispose();
			return bRes;
		}

		/// <summary>
		/// Load information about a local client by filling the BlLocalClient object's
		/// attributes with the information given in an existing local client
		/// </summary>
		/// <param name="nLocalClientId">Unique local client Id</param>
		/// <returns>bool True if local client exists, otherwise false</returns>
		public bool LoadById(int nLocalClientId)
		{
			LocalClientId = nLocalClientId;
			return LoadById();
		}

		/// <summary>
		/// Generate the next local client number
		/// </summary>
		/// <param name="UILocalClientNr">Local client number of newly-created local client</param>
		public static int MakeLocalClientNr(out string  UILocalClientNr)
		{
			DlLocalClient myDlLocalClient = new DlLocalClient();
			return myDlLocalClient.MakeLocalClientNr(out UILocalClientNr);

		}


		/// <summary>
		/// Delete a local client from the database and call delete-related
		/// methods. Pass Id of the local client to be deleted.
		/// </summary>
		/// <param name="localClientId">Id of local client to delete</param>
		public void DeleteLocalClient(int localClientId)
		{
			DlLocalClient myDlLocalClient = new DlLocalClient();
			myDlLocalClient.DeleteLocalClient(localClientId);
		}


		/// <summary>
		/// Create a new local client based on the BlLocalClient object's attributes.
		/// </summary>
		/// <returns>int Id of the newly-created local client</returns>
		public int AddLocalClient()
		{
			DlLocalClient myDlLocalClient	= new DlLocalClient();

			myDlLocalClient.FirstName		= sFirstName;
			myDlLocalClient.UILocalClientNr	= sUILocalClientNr;
			myDlLocalClient.LastName		= sLastName;
			myDlLocalClient.StreetNo		= sStreetNo;
			myDlLocalClient.StreetName		= sStreetName;
			myDlLocalClient.CityId			= nCityId;
			myDlLocalClient.CountryName		= sCountryName;
			myDlLocalClient.PostalCode		= sPostalCode;
			myDlLocalClient.PhoneNumber		= sPhoneNumber;
			myDlLocalClient.Email			= sEmail;

			return myDlLocalClient.AddLocalClient();
		}


		/// <summary>
		/// Update a local client based on the BlLocalClient object's attributes
		/// </summary>
		public void UpdLocalClient()
		{
			DlLocalClient myDlLocalClient	= new DlLocalClient();

			myDlLocalClient.LocalClientId	= nLocalClientId;
			myDlLocalClient.FirstName		= sFirstName;
			myDlLocalClient.UILocalClientNr	= sUILocalClientNr;
			myDlLocalClient.LastName		= sLastName;
			myDlLocalClient.StreetNo		= sStreetNo;
			myDlLocalClient.StreetName		= sStreetName;
			myDlLocalClient.CityId			= nCityId;
			myDlLocalClient.CountryName		= sCountryName;
			myDlLocalClient.PostalCode		= sPostalCode;
			myDlLocalClient.PhoneNumber		= sPhoneNumber;
			myDlLocalClient.Email			= sEmail;
			myDlLocalClient.UpdLocalClient();
		}

		#endregion // Methods
	}
}
