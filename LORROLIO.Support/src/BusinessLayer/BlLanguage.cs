using LORROLIO.Support.DataLayer;
using LORROLIO.Support.Tools;


namespace LORROLIO.Support.BusinessLayer
{
	/// <summary>
	/// Container class for the languages.
	/// </summary>
	public class BlLanguage : BusinessObjectBase
	{
		/// <summary>
		/// Language ids (Windows LCIDs) that callers name.
		/// </summary>
		public enum LanguageIds { Dutch = 1043 }

		#region Data Members

		//- Data
		private int nLanguageId;
		private string sDescr;
		private bool bIsUILanguage;

		#endregion // Data Members

		#region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		public BlLanguage()
		{
			nLanguageId = (int)LanguageIds.Dutch;
			sDescr = "Nederlands";
			bIsUILanguage = true;
		}

		#endregion // Constructors

		#region Properties

		/// <summary>
		/// Language id property.
		/// </summary>
		public int LanguageId
		{
			get
			{
				return nLanguageId;
			}
			set
			{
				nLanguageId = value;
			}
		}

		/// <summary>
		/// Language description.
		/// </summary>
		public string Description
		{
			get
			{
				return sDescr;
			}
			set
			{
				sDescr = value;
			}
		}

		/// <summary>
		/// To determine if the language is a user interface language.
		/// </summary>
		public bool IsUILanguage
		{
			get
			{
				return bIsUILanguage;
			}
			set
			{
				bIsUILanguage = value;
			}
		}

		#endregion // Properties
		
		#region Data Access

		/// <summary>
		/// Attempts to load the instance with the requested language by language identifier.
		/// </summary>
		public bool LoadById()
		{
			bool retVal = false;
			DlLanguage dlLanguage = new DlLanguage();
			try
			{
				dlLanguage.LanguageId = nLanguageId;
				if (dlLanguage.LoadById ())
				{
					nLanguageId = dlLanguage.LanguageId;
					sDescr = dlLanguage.Description;
					bIsUILanguage = dlLanguage.IsUILanguage;
					retVal = true;
				}
			}
			finally
			{
				dlLanguage.Dispose();
			}
			return retVal;
		}

		#endregion // Data Access

		#region ToString Override

		/// <summary>
		/// Overrides the ToString() method and returns the language.Id for debugging purposes.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return nLanguageId.ToString();
		}
		#endregion // ToString Override
	}
}
