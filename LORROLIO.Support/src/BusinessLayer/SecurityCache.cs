/*
 * Keeps one process-wide record of the logged-on employee's permitted function ids and module
 * licences, loaded from the data layer when needed. GetInstance hands out the single instance.
 * Callers set EmployeeId, and ApplicationCode for licences, then ask HasAccess2, which reloads
 * both lists through FillCache when the cache is empty or older than CacheTimeout seconds.
 * Changing the employee, invalidating, timing out, filling and disposing each raise OnCacheChanged
 * with a matching CacheEventType. HasLicenseForModule and SearchCache read the lists as they stand
 * and never trigger a reload themselves.
 */
using System;
using LORROLIO.Support.DataLayer;
using System.Collections;
using System.Windows.Forms;

namespace  LORROLIO.Support.BusinessLayer
{
	/// <summary>
	/// Summary description for Cache.
	/// </summary>
	public class SecurityCache:IDisposable
	{

		/// <summary>
		/// When cast to int and passed to HasAccess2, each value is the function id looked up in
		/// the employee's loaded list, so changing a number changes which permission is checked;
		/// the values are neither contiguous nor ordered by group.
		/// </summary>
		public enum SecurityFunctions : int
		{
			// Logon og separate vinduer, Hvis du ikke har rettigheder til disse
			// kan du ikke logge p menneskesproget. Ls: du langes tilbage til 
			// logon-vinduet!
			LOGON_TO_THE_SYSTEM = 4,
			ADMIN_CHANGE_PASSWORD = 5,
			LOGOFF = 6,

			// Administrators rettigheder
			ADMIN_RIGHT_RESET_SCREEN_FOR_OTHER = 10,

			// Alle punkterne i hovedmenuen "Filer"
			CLOSE_APP = 210,
			GEN_CODE = 220,

			// Hndtering af blokomrder
			CREATE_NEW_SELECTION = 350,
			DEFINE_BLOCKS = 352,
			PARK_BLOCKS = 354,
			CANCEL_BLOCKS = 356,
			CANCEL_INVENTORY = 358,
			INVENTORY_READY = 360,		
			INVENTORY = 400,

			// Godsmodtagelse - FILTRAN
			FILTRAN_RECEIPT = 300,
			FILTRAN_RECEIPT_ONHOLD = 313,
			FILTRAN_RECEIPT_NEW = 314,
			FILTRAN_RECEIPT_MANAGE = 315,
			FILTRAN_RECEIPT_CANCEL = 3180, // Afslut med restmngde!
			FILTRAN_RECEIPT_REMOVEREMAINING = 3182,

			// Varekorrektion af modtagne varer - FILTRAN - Af en eller anden grund
			// (! benytter vi FILTRAN ogs til at foretage varekorrektioner (negative
			// FILTRAN-modtagelser) i systemet. Disse kommer til at hedde FILTRAN_,
			// selvom fordelingstranskationerne hedder LEVTRAN__RECEIPT_*
			// Lad det vre... :(

			// FILTRAN - Udlevering fra varehus
			FILTRAN_SHIP = 316,
			FILTRAN_SHIP_ONHOLD = 317,
			FILTRAN_SHIP_NEW = 318,
			FILTRAN_SHIP_MANAGE = 319,
			FILTRAN_SHIP_CANCEL = 3190, // Afslut med restmngde!
			FILTRAN_SHIP_REMOVEREMAINING = 3192, // Afslut med restmngde!

			// Varekorrektion af udleverede varer - FILTRAN - Der findes ikke l&#228;ngere
			// nogen forklaring p hvorfor FILTRAN n&#229; bruges n&#229;r der bruges varekorrektion p udleverede varer og ikke
			// LEVTRAN som er til intern flytning mellem lokation. Vi havde en invifiterende ide om at det var af s&#229; store
			// mngder af parameter &#228;ndringer at i stedet for at lave en ny task beklikkede vi os med at lave 
			// varekorrektion i den gamle/eksisterende FILTRAN.
			FILTRAN = 310,

			// LEVTRANS - varefordelinger
			LEVTRANS = 320,

			// Fra- og tilgodeskrivning - LEVTRAN
			LEVTRAN_RECEIPT_ONHOLD = 322,
			LEVTRAN_RECEIPT_NEW = 323,
			LEVTRAN_RECEIPT_MANAGE = 324,
			LEVTRAN_RECEIPT_CANCEL = 3240,
			LEVTRAN_RECEIPT_REMOVEREMAINING = 3242,

			// Infovinduer
			STOCKINFO = 7,

			// Korrigere beholdningen ved uenigheder!
			INVENT_ALLOW_CORRECTIONS = 450,

			// Man kan altid logge af, der er ingen krav til dette
			TERM = 8,
			TERM_REPORT = 910,
			TERM_CORRECT = 920,
			TERM_COMMUNICATE = 930,
			TERM_NAVSCAN_MANAGE = 940,

			// Forespgelser!
			INFO_STOCK_INFO = 200,
			INFO_STOCK_CHARS = 202,
			INFO = 9, // Info her m.a med afhentningstransportsonde og evt. ankomsttransportsonde.
			INFO_STOCKREFILL = 230,

			// Administrationsvinduerne
			INFO_REP_CENTER = 500,
			INFO_SEARCH_ARTICLE = 530,

			// Setup options
			SETTING = 20,

			// Der findes ikke noget visuelt der h&#229;ndterer denne kontekst
			SETTING_ALL = 600, 
			SETTING_USERS = 610,
			SETTING_ROLES = 620,

			// Vinduesmenuen i afviklingsvinduet
			WINDOW = 22,
			WINDOW_LARGE = 700,
			WINDOW_SMALL = 710,
			WINDOW_TILE = 720,
			WINDOW_TRAP = 730, // Kendes ikke l&#228;ngere. Det giver ikke mening at kunne skifte indeholdsomr&#229;der
			WINDOW_PRINT = 740, // Lad alle teste
			WINDOW_STATUS = 750, // Der er hverken tekst eller funktionalitet ud fra dette menupunkt

			// Hjlpefunktionerne
			HELP = 24,
			HELP_ABOUT = 800,
			HELP_SCREENNAMES = 810,

		};

		// Singleton, have only one instance of this class
		private static bool created=false;
		/// <summary>
		/// The constructor itself sets created and single, so GetInstance builds the instance only
		/// on its first call and returns the stored one after that.
		/// </summary>
		private static SecurityCache single = null;

		// Definer en delegattype til hndtering af events
		public delegate void WarnOnCacheChanged(object sender, CacheEventArgs e);
		// Og definer en hndtering af denne.
		private WarnOnCacheChanged cacheChangedHandlers;

		// Definer et event:
		public event WarnOnCacheChanged OnCacheChanged
		{
			// MethodImplOptions.Synchronized makes each accessor lock on the instance, so handlers
			// added or removed from different threads do not overwrite each other's change to the
			// delegate cacheChangedHandlers.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add{ cacheChangedHandlers+=value;}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove{ cacheChangedHandlers-=value;}
		}

		#region Varibale Declarations
		// Filled after the account has changed to delete old data. 
		// (This would only work for the same account.)
		private bool bCacheFilled;

		// Cache timeout specifies how often the cache should be filled when accessed
		private int nCacheTimeout;
		
		// Time cache was filled
		private System.DateTime TimeFilled;
		
		// The allowed functions to execute are kept in a list:
		private ArrayList FuncCache;

		/// <summary>
		/// Starts at -1, so the first assignment of any real id through EmployeeId counts as an
		/// account change.
		/// </summary>
		private int nEmployeeId;
		private string sPassword;
		private int nLanguageId;

		// Application code used to determine licensing:
		private string applicationCode;

		// This cache keeps track of all applications and modules the logged on user
		// has license for.
		private ArrayList LicenseCache;
		#endregion

		#region Public Properties
		// Application code can be altered to fit flexible licensing options
		public string ApplicationCode
		{
			get {return applicationCode;}
			// Setting the code does not reload licences; the new value takes effect at the next
			// FillLicenses or FillCache.
			set
			{
				applicationCode=value;
			}
		}

		/// <summary>
		/// Fill in the licenses valid for the specified applicationcode.
		/// </summary>
		public bool FillLicenses()
		{
			// The old list is emptied before being replaced, so a caller still holding a reference
			// to it sees no licences rather than stale ones.
			if (LicenseCache!=null)
			{
				LicenseCache.Clear();
				LicenseCache.TrimToSize();
			}

			// Always reports true; the list is whatever GetLicenseList returns for the current
			// applicationCode.
			LicenseCache=BlSI_Licenses.GetLicenseList(applicationCode);					
			return true;
		}

		/// <summary>
		/// Measured in seconds; with the default 0 every check counts as expired, so HasAccess2
		/// reloads from the database on each call.
		/// </summary>
		public int CacheTimeout
		{
			get{return nCacheTimeout;}
			set{nCacheTimeout=value;}
		}

		public int LanguageId
		{
			get{return nLanguageId;}
			set{nLanguageId=value;}
		}

		public int EmployeeId
		{
			get 
			{ 
				return nEmployeeId;
			}
			set
			{
				// Only a real change acts: AccountChanged fires and the cache is cleared while
				// nEmployeeId still holds the old id, and the new id is stored last, so the next
				// HasAccess2 loads the new employee's functions.
				if (nEmployeeId!=value)
				{
					if (cacheChangedHandlers!=null) cacheChangedHandlers(this,new CacheEventArgs(CacheEventType.AccountChanged));
					InvalidateCache();
					nEmployeeId=value;
				}
			}
		}
		/// <summary>
		/// The password of the current user.
		/// </summary>
		public string Password
		{
			get
			{
				return sPassword;
			}
			set
			{
				sPassword=value;
			}
		}
		#endregion

		// Set the properties of the cache
		private SecurityCache()
		{
			// Initialize variables
			bCacheFilled = false;
			nCacheTimeout = 0;
			nEmployeeId = -1;
			TimeFilled = System.DateTime.Now;

			// Setting single and created here, rather than in GetInstance, is what marks the
			// singleton as built.
			single=this;
			created = true;
			FuncCache=new ArrayList();

			// No password until one is set
			sPassword = "";
		
			// The language of the current user, taken from the default language setting.
			string sLanguage = LORROLIO.Support.Tools.GlobalSettings.GetAppSetting("DefLanguage");
			// Convert.ToInt32 gives 0 for a null DefLanguage setting and throws FormatException
			// for a non-numeric one, so construction fails on a malformed setting.
			LanguageId = Convert.ToInt32(sLanguage);
		}
		
		// We want to create this instance at most once, as we have no managed
		// resources attached to us.
		public static SecurityCache GetInstance()
		{
			if (!created) single = new SecurityCache();
			return single;
		}

		/// <summary>
		/// Invalidtes the security cache and forces a reload.
		/// </summary>
		public void InvalidateCache()
		{
			// Only functions are cleared; LicenseCache keeps its entries until the next
			// FillLicenses. Clearing bCacheFilled makes the next HasAccess2 reload.
			bCacheFilled = false;
			FuncCache.Clear();
			FuncCache.TrimToSize();
			if (cacheChangedHandlers!=null)
				cacheChangedHandlers(this,new CacheEventArgs(CacheEventType.Invalidated));
		}

		/// <summary>
		/// Checks whether the current user has the function specified, refill the cache if
		/// cachetimeout is expired.
		/// </summary>
		/// <param name="FunctionId"></param>
		/// <returns></returns>
		public bool HasAccess2(int FunctionId)
		{
			// Because of short-circuit evaluation, the timeout is checked, and TimedOut raised,
			// only once the cache has been filled; either case leads to a full reload of licences
			// and functions.
			if(!bCacheFilled || CacheTimeoutExpired()) {
				FillCache();
			}
			if(SearchCache(FunctionId)) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Check whether a module is licensed for use by the logged on user.
		/// </summary>
		/// <param name="sModuleCode"></param>
		/// <returns></returns>
		public bool HasLicenseForModule(string sApplicationCode, string sModuleCode)
		{
			// Both codes must match with case-sensitive string equality against the licences from
			// the last fill; nothing is reloaded here, so the answer reflects the latest
			// FillLicenses or FillCache.
			foreach (BlSI_Licenses usd in LicenseCache)
			{
				if (usd.ApplicationCode.Equals(sApplicationCode) && usd.ModuleCode.Equals(sModuleCode))
					return true;
			}
			
			return false;

		}

		/// <summary>
		/// Search for and compare a given hierachy function.
		/// </summary>
		/// <param name="nFunctionId"></param>
		/// <returns></returns>
		public bool SearchCache(int nFunctionId) 
		{
			// BinarySearch returns a non-negative index only when it finds the boxed int, and its
			// answer is correct only if FuncCache is in ascending order; the list is used in the
			// order LoadFunctionsForEmployee returns it.
			int index=FuncCache.BinarySearch(nFunctionId);
			if (index>=0)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Checks to see if the timeout has been expired.
		/// This means that the securitycache should be emptied.
		/// </summary>
		/// <returns></returns>
		private bool CacheTimeoutExpired()
		{
			bool bTimeout = false;
			// Is it time to fill the cache
			if(System.DateTime.Now.Subtract(TimeFilled).TotalSeconds < nCacheTimeout) {
				bTimeout = false;
			} else {
				bTimeout = true;
			}
			if (bTimeout && (cacheChangedHandlers!=null))
				cacheChangedHandlers(this,new CacheEventArgs(CacheEventType.TimedOut));
			return bTimeout;
		}

		/// <summary>
		/// Fill all the laicenses and securityfunctions fromteh database to the cache.
		/// </summary>
		/// <returns></returns>
		public bool FillCache() 
		{
			// Licences are reloaded first, then the function list for the current EmployeeId
			// replaces the old one.
			FillLicenses();

			FuncCache.Clear();
			LORROLIO.Support.DataLayer.SecurityFunctions DataAccess=new LORROLIO.Support.DataLayer.SecurityFunctions();
			FuncCache=DataAccess.LoadFunctionsForEmployee(EmployeeId);
			FuncCache.TrimToSize();
			// TimeFilled is reset on every fill, so the timeout is measured from the latest
			// reload.
			TimeFilled=System.DateTime.Now;
			
			// Filled is raised and the cache marked usable only when the data layer returned a
			// list; otherwise the method returns false without raising Filled.
			if(FuncCache != null) {
				if (cacheChangedHandlers!=null)
					cacheChangedHandlers(this,new CacheEventArgs(CacheEventType.Filled));
				bCacheFilled = true;					
				return true;
			}
			return false;

		}

		public void Dispose()
		{
			// Disposed is raised first, then InvalidateCache raises Invalidated; the static
			// instance stays in place, so GetInstance still returns this object afterwards.
			if (cacheChangedHandlers!=null) cacheChangedHandlers(this,new CacheEventArgs(CacheEventType.Disposed));
			InvalidateCache();
		}
	}
}
