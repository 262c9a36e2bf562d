/*
 * Business object for a client: holds the client's personal, address and blocking data, fills them
 * from client DataSets through DlClient, and writes them back with UpdOSTClient. Loads go through
 * VulClientData, which copies a result row into the fields and then makes a second DlClient call
 * for the locally stored id card and blocking data. The list methods mostly return the data
 * layer's DataSet as is; the transfer-request and rental lists additionally get a ClientType value
 * stamped on their rows. Blocking can be removed for this instance's id or for any given id.
 */
using System;
using System.Data;

using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.DataLayer;
using LORROLIO.Support.Tools;
using StoreManApp.DataLayer;

namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// Summary description for BlClient.
	/// </summary>
	public class BlClient : BusinessObjectBase
	{
		/// <summary>
		/// When a client loaded by number has exactly this last name, it is flagged as new.
		/// </summary>
		public	const	string	NewOSTClientLastName	= "***";
		/// <summary>
		/// OSCLIENT and TRANSFERREQUESTCLIENT share the value 1, and LOCALCLIENT and RENTALCLIENT
		/// share 2, so a ClientType of 1 or 2 alone does not tell which pair was meant.
		/// </summary>
		public	const	int		OSCLIENT				= 1;
		public	const	int		LOCALCLIENT				= 2;
		public	const	int		TRANSFERREQUESTCLIENT	= 1;
		public	const	int		RENTALCLIENT			= 2;

		#region Data
		private				int					nClientId;
		private				string				sClientNr;
		private				bool				bIsNewClient;
		private				string				sLastName;
		private				string				sFirstName;
		private				string				sPhoneNumber;
		private				DateTime			dBirthDate;
		private				string				sStreetNo;
		private				string				sStreetName;
		private				int					nCityId;
		private				string				sCity;
		private				string				sCountryName;
		private				string				sPostalCode;
		private				string				sEmail;
		private				int					nSalutationId;
		private				string				sSalutation;
		private				string				sIsBlocked;
		private				string				sBlockedReason;
		private				string				sIdCardNumber;
		#endregion

		#region Properties

		/// <summary>
		/// Exposes the client id as the base class's record id; it stays -1 until a load or the
		/// ClientId setter fills it.
		/// </summary>
		public override int RecId 
		{
			get 
			{ 
				return nClientId;
			}
		}
		/// <summary>
		/// Ids start at -1, strings as empty, the birth date at DateTime.MinValue and the block
		/// flag at "F".
		/// </summary>
		public BlClient() : base()
		{
			nClientId					= -1;
			sClientNr					= string.Empty;
			bIsNewClient				= false;
			sLastName					= string.Empty;
			sFirstName					= string.Empty;
			sPhoneNumber				= string.Empty;
			dBirthDate					= DateTime.MinValue;
			sStreetNo					= string.Empty;
			sStreetName					= string.Empty;
			nCityId						= -1;
			sCity						= string.Empty;
			sCountryName				= string.Empty;
			sPostalCode					= string.Empty;
			sEmail						= string.Empty;
			nSalutationId				= -1;
			sSalutation					= string.Empty;
			sBlockedReason				= string.Empty;
			sIsBlocked					= "F";
			sIdCardNumber				= string.Empty;
		}

		public int ClientId
		{
			get { return (nClientId); }
			set { nClientId = value;	}
		}

        public bool IsBlocked
        {
            // The flag is stored as "T" or "F"; any other stored text reads as not blocked.
            get { return (sIsBlocked.Equals("T")); }
            set { sIsBlocked = (value ? "T" : "F"); }
        }

        public string BlockedReason
        {
            get { return sBlockedReason; }
            set { sBlockedReason = value; }
        }

        public string IdCardNumber
        {
            get { return (sIdCardNumber); }
            set { sIdCardNumber = value;  }
        }

        public string ClientNr
        {
            get { return sClientNr; }
            set { sClientNr = value; }
        }

        public bool IsNewClient
        {
            get { return bIsNewClient; }
            set { bIsNewClient = value; }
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
            get { return sPhoneNumber; }
            set { sPhoneNumber = value; }
        }

        public DateTime BirthDate
        {
            get { return dBirthDate; }
            set { dBirthDate = value; }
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

        public int CityId
        {
            get { return nCityId; }
            set { nCityId = value; }
        }

        public string City
        {
            get { return sCity; }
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

        public int SalutationId
        {
            get { return nSalutationId; }
            // Setting an id also refreshes Salutation. -1 clears it, any other id looks up the
            // description in the current user's language from SecurityCache, and a failed lookup
            // leaves it empty.
            set 
            {
				SecurityCache security = SecurityCache.GetInstance();
                nSalutationId = value;
                if (nSalutationId == -1)
                {
                    sSalutation = string.Empty;
                    return;
                }
        
				BlSalutationDesc salutationDesc = new BlSalutationDesc();
				salutationDesc.SalutationId	= this.nSalutationId;
				salutationDesc.LanguageId	= security.LanguageId;

				if (salutationDesc.LoadById())
				{
					sSalutation = salutationDesc.SalutationDesc;
				}
				else
				{
					sSalutation	= string.Empty;
				}
			}
        }

        public string Salutation
        {
            get { return sSalutation; }
        }

        public int ClientType
        {
            set {  }
        }

        public int Id
        {
            set { }
        }


		#endregion
		/// <summary>
		/// Returns false unless the query yields exactly one row, so both no match and several
		/// matches leave the fields unchanged.
		/// </summary>
		public bool ClientLoadByClientNo(string ClientNo, int LanguageId)
		{
			DlClient dlClient		= new DlClient();
			DataSet clientDataSet	= dlClient.ClientLoadByClientNo(ClientNo, LanguageId);

			if (clientDataSet.Tables[0].Rows.Count != 1)
			{
				return false;
			}

			DataRow dr = clientDataSet.Tables[0].Rows[0];

			VulClientData(dr);

			// Only ever sets the new-client flag; a client without the marker keeps whatever value
			// the flag already had.
			if (this.sLastName == NewOSTClientLastName)
			{
				bIsNewClient = true;
			}
			return true;
		}


		/// <summary>
		/// True only when the local data loads and its id card number is not the empty string.
		/// </summary>
		public static bool IsIdCardFilled(int nClientId)
		{
			DlClient dl = new DlClient();
			dl.ClientId = nClientId;

			if (dl.LoadLocalData())
			{
				return (dl.IdCardNumber != string.Empty); 
			}
			return false;
		}
		/// <summary>
		/// Replaces every DBNull in the row with an empty string, -1 or DateTime.MinValue before
		/// casting. This also writes those defaults into the caller's DataSet.
		/// </summary>
		private void VulClientData(DataRow dr)
		{
			// ClientId must arrive as a decimal: it is unboxed as decimal first and then narrowed
			// to int.
			decimal d	= (decimal) dr["ClientId"];
			this.nClientId	= (int) d;

			if (dr["ClientNumber"] == System.DBNull.Value)
			{
				dr["ClientNumber"]		= string.Empty;
			}

			if (dr["LastName"] == System.DBNull.Value)
			{
				dr["LastName"]			= string.Empty;
			}


			if (dr["FirstName"] == System.DBNull.Value)
			{
				dr["FirstName"]			= string.Empty;
			}


			if (dr["PhoneNumber"] == System.DBNull.Value)
			{
				dr["PhoneNumber"]		= string.Empty;
			}


			if (dr["BirthDate"] == System.DBNull.Value)
			{
				dr["BirthDate"]			= DateTime.MinValue;
			}


			if (dr["PostalCode"] == System.DBNull.Value)
			{
				dr["PostalCode"]		= string.Empty;
			}


			if (dr["StreetNo"] == System.DBNull.Value)
			{
				dr["StreetNo"]			= string.Empty;
			}


			if (dr["StreetName"] == System.DBNull.Value)
			{
				dr["StreetName"]		= string.Empty;
			}


			if (dr["CityId"] == System.DBNull.Value)
			{
				dr["CityId"]			= -1;
			}


			if (dr["City"] == System.DBNull.Value)
			{
				dr["City"]				= string.Empty;
			}


			if (dr["Country"] == System.DBNull.Value)
			{
				dr["Country"]			= string.Empty;
			}


			if (dr["EmailAddress"] == System.DBNull.Value)
			{
				dr["EmailAddress"]		= string.Empty;
			}


			if (dr["SalutationId"] == System.DBNull.Value)
			{
				dr["SalutationId"]		= -1;
			}


			if (dr["Salutation"] == System.DBNull.Value)
			{
				dr["Salutation"]		= string.Empty;
			}

			this.sClientNr			= (string) dr["ClientNumber"];
			this.sLastName			= (string) dr["LastName"];
			this.sFirstName			= (string) dr["FirstName"];
			this.sPhoneNumber		= (string) dr["PhoneNumber"];

			if (dr["BirthDate"] == System.DBNull.Value)
			{
				this.dBirthDate			= DateTime.MinValue;
			}
			else
			{
				this.dBirthDate			= (DateTime) dr["BirthDate"];
			}
			this.sPostalCode		= (string) dr["PostalCode"];
			this.sStreetNo			= (string) dr["StreetNo"];
			this.sStreetName		= (string) dr["StreetName"];
			this.sCity				= (string) dr["City"];
			// CityId is converted through its text form, so this works whether the column holds an
			// integer or a decimal.
			this.nCityId			= Convert.ToInt32(dr["CityId"].ToString());
			this.sCountryName		= (string) dr["Country"];
			this.sEmail				= (string) dr["EmailAddress"];
			// Assigned to the field directly, so the SalutationId setter's description lookup does
			// not run; Salutation is taken from the row instead.
			this.nSalutationId		= (int) dr["SalutationId"];
			this.sSalutation		= (string) dr["Salutation"];

			// Id card, block flag and block reason come from a separate local-data read keyed by
			// the id just set. If that read fails, they fall back to empty and not blocked.
			DlClient dl = new DlClient();
			dl.ClientId = nClientId;
			if (dl.LoadLocalData())
			{
				IdCardNumber	= dl.IdCardNumber;
				IsBlocked		= dl.IsBlocked;
				BlockedReason	= dl.BlockedReason;
			}
			else
			{
				IdCardNumber	= string.Empty;
				IsBlocked		= false;
				BlockedReason	= string.Empty;
			}
			
		}
		
		public DataSet FindClientByCriteria(string PhoneNumber, string LastName, string FirstName, string StreetNo, string PostalCode, int LanguageId)
		{
			DlClient dlClient		= new DlClient();
			DataSet clientDataSet	= dlClient.FindClientByCriteria(PhoneNumber, LastName, FirstName, StreetNo, PostalCode, LanguageId);

			// Only a single match fills this instance; with zero or several rows the caller still
			// gets the DataSet, and the fields stay as they were.
			if (clientDataSet.Tables[0].Rows.Count == 1)
			{
				DataRow dr = clientDataSet.Tables[0].Rows[0];
				VulClientData(dr);
			}
			return clientDataSet;
		}

		public DataSet LoadClientList (string ClientNo, string PhoneNumber, string LastName, string FirstName, string StreetNo, string PostalCode)
		{
			DlClient dlClient			= new DlClient();
			return dlClient.LoadClientList (ClientNo, PhoneNumber, LastName, FirstName, StreetNo, PostalCode);
		}

		public	static	DataSet GetKlanten()
		{
			DlClient dlClient			= new DlClient();
			return	dlClient.GetKlanten();
		}

		public DataSet GetTransferRequestClients(bool IncludeDeleteds)
		{
			DlClient dlClient			= new DlClient();
			DataSet	retDataSet			= dlClient.GetTransferRequestClients(IncludeDeleteds);

			// Rows with a ClientId get 1, rows with only a LocalClientId get 2, and rows with
			// neither keep their ClientType as returned.
			foreach (DataRow row in retDataSet.Tables[0].Rows)
			{
				if (row["ClientId"] != System.DBNull.Value)
				{
					row["ClientType"]	= TRANSFERREQUESTCLIENT;
				}
				else if (row["LocalClientId"] != System.DBNull.Value)
				{
					row["ClientType"]	= LOCALCLIENT;
				}
			}

			return retDataSet;
		}

		public DataSet GetRentalClients(bool IncludeDeleteds)
		{
			DlClient dlClient			= new DlClient();
			DataSet	retDataSet			= dlClient.GetRentalClients(IncludeDeleteds);

			// Every row is marked with TRANSFERREQUESTCLIENT, that is 1, whatever its id columns
			// hold.
			foreach (DataRow row in retDataSet.Tables[0].Rows)
			{
					row["ClientType"]	= TRANSFERREQUESTCLIENT;
			}

			
			return retDataSet;
		}
		
		
		

		public int ClientDefaultSelection()
		{
			DlClient dlClient		= new DlClient();
			return dlClient.ClientDefaultSelection();
		}

		/// <summary>
		/// Copies all editable fields, including blocking and id card data, into a DlClient and
		/// passes BoClientOnly through to its update.
		/// </summary>
		public	void UpdOSTClient(bool BoClientOnly)
		{
			DlClient dlClient			= new DlClient();
			dlClient.ClientId			= nClientId;
			dlClient.FirstName			= sFirstName;
			dlClient.ClientNr			= ClientNr;
			dlClient.LastName			= sLastName;
			dlClient.StreetNo			= sStreetNo;
			dlClient.StreetName			= sStreetName;
			dlClient.CityId				= CityId;
			dlClient.CountryName		= sCountryName;
			dlClient.PostalCode			= sPostalCode;
			dlClient.PhoneNumber		= sPhoneNumber;
			dlClient.BirthDate			= dBirthDate;
			dlClient.Email				= sEmail;
			dlClient.BlockedReason		= sBlockedReason;
			dlClient.IsBlocked			= IsBlocked;
			dlClient.IdCardNumber		= sIdCardNumber;
			dlClient.SalutationId		= nSalutationId;
			dlClient.UpdOSTClient(BoClientOnly);
		}

		/// <summary>
		/// Runs the same update with BoClientOnly false.
		/// </summary>
		public	void UpdOSTClient()
		{
			UpdOSTClient(false);
		}

		/// <summary>
		/// Uses this instance's ClientId; the static overload does the same for a given id without
		/// loading a client.
		/// </summary>
		public void RemoveBlocking()
		{
			DlClient dlClient			= new DlClient();
			dlClient.ClientId			= ClientId;
			dlClient.RemoveBlocking();
		}
		
		public	static	void RemoveBlocking(int nClientId)
		{
			DlClient dlClient			= new DlClient();
			dlClient.ClientId			= nClientId;
			dlClient.RemoveBlocking();
		}
		

	}
}
