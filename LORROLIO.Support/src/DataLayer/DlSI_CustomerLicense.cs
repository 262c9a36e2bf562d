/*
 * Reads one customer licence record by customer code into its fields. The caller sets
 * CustomerCode, then calls LoadById, which runs statement 0 from the inherited QueryManager with
 * @CustomerCode as its parameter. It copies the first row's columns into the fields. Null columns
 * become null strings, or -1 for KeyId, the same values the constructor sets. When no row is
 * found, every field is reset to those values and false is returned. All columns except KeyId are
 * read with a string cast, so the query must return them as character types.
 */
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using LORROLIO.Support.DataLayer;
using XQueryManager = LORROLIO.Support.DataLayer.QueryManager.XQueryManager;

namespace LORROLIO.Support.DataLayer
{
	/// <summary>
	/// Summary description for DlSI_CustomerLicense.
	/// </summary>
	public class DlSI_CustomerLicense : DataObjectBaseForms
	{
		// Fields
		private					string				sCustomerCode;
		private					string				sCustomerDescr;
		/// <summary>
		/// -1 stands for "no key", both after construction and when the column is null or no row is
		/// found.
		/// </summary>
		private					int					nKeyId;
		/// <summary>
		/// Held as a string; the reader value is cast to string, so a date-typed column would throw
		/// InvalidCastException.
		/// </summary>
		private					string				sExperationDate;
		private					string				sMachineName;
		private					string				sMachineSID;
		private					string				sLicenseKey;
		private					string				sDigitalSignature;
		private					string				sOesiRowVersion;
		private					string				sOesiIsCompleted;
		private					string				sOesiParentCompleted;
		private					string				sIsDeleted;
	
		// Constructors
		public DlSI_CustomerLicense() : base()
		{
			// These starting values are the same ones LoadById writes for null columns and for a
			// missing record.
			this.sCustomerCode				= null;
			this.sCustomerDescr				= null;
			this.nKeyId						= -1;
			this.sExperationDate			= null;
			this.sMachineName				= null;
			this.sMachineSID				= null;
			this.sLicenseKey				= null;
			this.sDigitalSignature			= null;
			this.sOesiRowVersion			= null;
			this.sOesiIsCompleted			= null;
			this.sOesiParentCompleted		= null;
			this.sIsDeleted					= null;
		} // end constructor

		// Public Properties
		public string CustomerCode
		{
			get {return this.sCustomerCode;}
			set {this.sCustomerCode = value;}
		}
		public string CustomerDescr
		{
			get {return this.sCustomerDescr;}
			set {this.sCustomerDescr = value;}
		}
		public int KeyId
		{
			get {return this.nKeyId;}
			set {this.nKeyId = value;}
		}
		public string ExperationDate
		{
			get {return this.sExperationDate;}
			set {this.sExperationDate = value;}
		}
		public string MachineName
		{
			get {return this.sMachineName;}
			set {this.sMachineName = value;}
		}
		public string MachineSID
		{
			get {return this.sMachineSID;}
			set {this.sMachineSID = value;}
		}
		public string LicenseKey
		{
			get {return this.sLicenseKey;}
			set {this.sLicenseKey = value;}
		}
		public string DigitalSignature
		{
			get {return this.sDigitalSignature;}
			set {this.sDigitalSignature = value;}
		}
		public string OesiRowVersion
		{
			get {return this.sOesiRowVersion;}
			set {this.sOesiRowVersion = value;}
		}
		public string OesiIsCompleted
		{
			get {return this.sOesiIsCompleted;}
			set {this.sOesiIsCompleted = value;}
		}
		public string OesiParentCompleted
		{
			get {return this.sOesiParentCompleted;}
			set {this.sOesiParentCompleted = value;}
		}
		public string IsDeleted
		{
			get {return this.sIsDeleted;}
			set {this.sIsDeleted = value;}
		}

		public bool LoadById()
		{
			// local return value
			bool result;
			// Statement id passed to GetStatement; that statement takes the customer code as
			// @CustomerCode.
			int	SELECT_BY_PRIMARY			= 6731;	// vul deze velden in de query als input
			// Create query object en query definitie en set parameters
			XQueryManager.XQueryStatement	QueryCommand = (XQueryManager.XQueryStatement) this.QueryManager.GetStatement( SELECT_BY_PRIMARY );
			// add in-parameter 1
			SqlParameter SP_CustomerCode = QueryCommand.m_XQueryCommand.CreateParameter();
			SP_CustomerCode.ParameterName	=	"@CustomerCode";
			SP_CustomerCode.SqlDbType		=	System.Data.SqlDbType.VarChar;
			// CustomerCode is both the search input and a field LoadById overwrites from the
			// result.
			SP_CustomerCode.Value			=	sCustomerCode;
			QueryCommand.m_XQueryCommand.Parameters.Add( SP_CustomerCode );
			// execute query: 
			SqlDataReader reader	=	QueryCommand.m_XQueryCommand.ExecuteReader();
			// Only the first row is read; any further rows are ignored.
			if (reader.Read()) 
			{
				// verwijs naar resultaat in database reader
	
				if ( reader.IsDBNull( reader.GetOrdinal("CustomerCode") ) )
					sCustomerCode						=	null;
				else
					sCustomerCode						=	(string) reader["CustomerCode"];

				if ( reader.IsDBNull( reader.GetOrdinal("CustomerDescr") ) )
					sCustomerDescr						=	null;
				else
					sCustomerDescr						=	(string) reader["CustomerDescr"];

				// A non-null KeyId must be an int column for the cast to succeed.
				if ( reader.IsDBNull( reader.GetOrdinal("KeyId") ) )
					nKeyId								=	-1;
				else
					nKeyId								=	(int) reader["KeyId"];

				if ( reader.IsDBNull( reader.GetOrdinal("ExperationDate") ) )
					sExperationDate						=	null;
				else
					sExperationDate						=	(string) reader["ExperationDate"];

				if ( reader.IsDBNull( reader.GetOrdinal("MachineName") ) )
					sMachineName						=	null;
				else
					sMachineName						=	(string) reader["MachineName"];

				if ( reader.IsDBNull( reader.GetOrdinal("MachineSID") ) )
					sMachineSID							=	null;
				else
					sMachineSID							=	(string) reader["MachineSID"];

				if ( reader.IsDBNull( reader.GetOrdinal("LicenseKey") ) )
					sLicenseKey							=	null;
				else
					sLicenseKey							=	(string) reader["LicenseKey"];

				if ( reader.IsDBNull( reader.GetOrdinal("DigitalSignature") ) )
					sDigitalSignature					=	null;
				else
					sDigitalSignature					=	(string) reader["DigitalSignature"];

				if ( reader.IsDBNull( reader.GetOrdinal("OesiRowVersion") ) )
					sOesiRowVersion						=	null;
				else
					sOesiRowVersion						=	(string) reader["OesiRowVersion"];

				if ( reader.IsDBNull( reader.GetOrdinal("OesiIsCompleted") ) )
					sOesiIsCompleted					=	null;
				else
					sOesiIsCompleted					=	(string) reader["OesiIsCompleted"];

				if ( reader.IsDBNull( reader.GetOrdinal("OesiParentCompleted") ) )
					sOesiParentCompleted				=	null;
				else
					sOesiParentCompleted				=	(string) reader["OesiParentCompleted"];

				if ( reader.IsDBNull( reader.GetOrdinal("IsDeleted") ) )
					sIsDeleted							=	null;
				else
					sIsDeleted							=	(string) reader["IsDeleted"];

				// Reaching here means a row was found, even if some or all of its columns were
				// null.
				result									=	true;
			} 
			else
			{
				// resultaat niet gevonden, zet alle velden op NULL
				sCustomerCode							= null;
				sCustomerDescr							= null;
				nKeyId									= -1;
				sExperationDate							= null;
				sMachineName							= null;
				sMachineSID								= null;
				sLicenseKey								= null;
				sDigitalSignature						= null;
				sOesiRowVersion							= null;
				sOesiIsCompleted						= null;
				sOesiParentCompleted					= null;
				sIsDeleted								= null;
				result									= false;
			}

			// clean up
			reader.Close() ;
			// The reader is closed before the QueryManager is disposed, and both happen whether or
			// not a row was found.
			this.QueryManager.Dispose();
			// return resultaat van operatie
			return result;
		} // end LoadById
	} // end of class DlSI_CustomerLicense
} // end namespace
