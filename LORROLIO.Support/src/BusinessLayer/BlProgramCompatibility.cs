/*
 * Decides whether the running desktop program may use its database by asking
 * DlProgramCompatibility, creating a fresh data-layer object on each call and copying its answers
 * into this object's fields. Most public properties call a private Get method first, so every read
 * queries again. Only MinVersion, CurrentVersion and CurrentSP are cached, and one
 * GetIsSqlVersionOK call fills all three. AppVersion defaults to the executable's product version
 * and is passed to each compatibility query. GetErrorMessage joins several of these reads into one
 * localized text.
 */
using System.Text;
using System.Data;
using LORROLIO.Support.Tools;
using LORROLIO.Support.DataLayer;


namespace LORROLIO.Support.BusinessLayer
{
    public class BlProgramCompatibility:BusinessObjectBase
    {
        /// <summary>
        /// IsCompatible and IsCompatibleSpecific both write this field, so it holds whichever was
        /// read last; sCompatibleVersions is shared the same way by CompatibleVersions and
        /// CompatibleVersionsSpecific.
        /// </summary>
        bool bIsCompatible;
        string sCompatibleVersions;
        string sAppVersion;
        string sDbVersion;
        bool bIsDown;
        string sDownMessage;
        int nLanguageId;
        string sProgramName;
        string sMinVersion;
        string sCurrentVersion;
        string sCurrentSP;

        /// <summary>
        /// Set only through the write-only ACARM property; GetString throws a
        /// NullReferenceException if it is called before ACARM is assigned.
        /// </summary>
        LORROLIOResourceManager rcManager;
        public LORROLIOResourceManager ACARM
        {
            set { rcManager = value; }
        }
        public string GetString(string sName)
        {
            return rcManager.GetString(sName);
        }
        /// <summary>
        /// Returns its argument unchanged and never looks at the resource manager.
        /// </summary>
        public string NC(string sName)
        {
            return sName;
        }
        public string MinVersion
        {
            get
            {
                // Null means not fetched yet. Reading MinVersion first also fills CurrentVersion
                // and CurrentSP, so those properties skip their own query unless the data layer
                // returned null for them.
                if (sMinVersion == null)
                {
                    GetIsSqlVersionOK();
                }
                return sMinVersion;
            }
        }
        public string CurrentVersion
        {
            get
            {
                if (sCurrentVersion == null)
                {
                    GetIsSqlVersionOK();
                }
                return sCurrentVersion;
            }
        }

        public string CurrentSP
        {
            get
            {
                if (sCurrentSP == null)
                {
                    GetIsSqlVersionOK();
                }
                return sCurrentSP;
            }
        }

        public string ProgramName
        {
            get { return sProgramName; }
            set { sProgramName = value; }
        }

        public int Language
        {
            get { return nLanguageId; }
            set { nLanguageId = value; }
        }


        /// <summary>
        /// ProgramName stays null and Language stays 0 until they are set, so set them before
        /// reading the Specific properties or IsDown.
        /// </summary>
        public BlProgramCompatibility()
        {
            bIsCompatible = false;
            sCompatibleVersions = string.Empty;
            sAppVersion = string.Empty;
            sDbVersion = string.Empty;

        }
        public bool IsDown
        {
            get
            {
                GetIsDown();
                return bIsDown;
            }
        }

        public string DownMessage
        {
            get
            {
                // IsDown queries again and refreshes sDownMessage, so the message always matches
                // the state just read; it is empty when the system is not down.
                if (IsDown)
                {
                    return sDownMessage;
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        public bool IsCompatible
        {
            get
            {
                GetIsCompatible();
                return bIsCompatible;
            }
        }
        public bool IsCompatibleSpecific
        {
            get
            {
                // The current sProgramName is passed at read time, which is null if ProgramName
                // was never set.
                GetIsCompatibleSpecific(sProgramName);
                return bIsCompatible;
            }
        }

        public bool IsSqlVersionOK
        {
            get { return GetIsSqlVersionOK();}
        }

        public string AppVersion
        {
            get
            {
                // The empty string marks the value as not read yet, so assigning string.Empty
                // through the setter makes the next read fall back to Application.ProductVersion.
                if (sAppVersion == string.Empty)
                {
                    sAppVersion = System.Windows.Forms.Application.ProductVersion;
                }
                return sAppVersion;
            }
            set { sAppVersion = value; }
        }

        public string DbVersion
        {
            get { GetDbVersion(); return sDbVersion; }

        }
        public string CompatibleVersions
        {
            get
            {
                GetCompatibleVersions();
                return sCompatibleVersions;
            }
        }
        public string CompatibleVersionsSpecific
        {
            get
            {
                GetCompatibleVersionsSpecific(sProgramName);
                return sCompatibleVersions;
            }
        }

        private bool GetIsDown()
        {
            DlProgramCompatibility p = new DlProgramCompatibility();
            // The language id is sent to the data layer before IsDown and DownMessage are read.
            p.Language = nLanguageId;
            bIsDown = p.IsDown;
            sDownMessage = p.DownMessage;
            return true;
        }


        private bool GetIsCompatible()
        {
            DlProgramCompatibility p = new DlProgramCompatibility();
            p.AppVersion = AppVersion;
            bIsCompatible = p.IsCompatible;
            return true;

        }
        private bool GetIsCompatibleSpecific(string sProgram)
        {
            DlProgramCompatibility p = new DlProgramCompatibility();
            p.AppVersion = AppVersion;
            p.ProgramName = sProgram;
            bIsCompatible = p.IsCompatibleSpecific;
            return true;

        }
        private bool GetCompatibleVersions()
        {
            DlProgramCompatibility p = new DlProgramCompatibility();
            p.AppVersion = AppVersion;
            sCompatibleVersions = p.CompatibleVersions;
            return true;

        }
        private bool GetCompatibleVersionsSpecific(string sProgram)
        {
            DlProgramCompatibility p = new DlProgramCompatibility();
            p.AppVersion = AppVersion;
            p.ProgramName = sProgram;
            sCompatibleVersions = p.CompatibleVersionsSpecific;
            return true;

        }

        public bool GetDbVersion()
        {
            DlProgramCompatibility p = new DlProgramCompatibility();
            p.AppVersion = AppVersion;
            sDbVersion = p.DbVersion;
            return true;
        }

        public bool GetIsSqlVersionOK()
        {
            // All three cached strings are stored before the comparison runs, and the method
            // returns the data layer's result unchanged.
            DlProgramCompatibility p = new DlProgramCompatibility();
            sMinVersion = p.MinVersion;
            sCurrentSP = p.CurrentSP;
            sCurrentVersion = p.CurrentVersion;
            return p.GetIsSqlVersionOK();
        }

        public string GetErrorMessage()
        {
            string sMessage = string.Empty;

            if (rcManager != null)
            {
                sMessage = rcManager.GetString("DITPROGRAMMAHEEFTVERSIENUMMER")
                           + AppVersion + "."
                           + rcManager.GetString("DEZEVERSIEKANWERKENMETDATABASEVERSIES")
                           + CompatibleVersions
                           + rcManager.GetString("MAARUWDATABASEVERSIEIS")
                           + DbVersion
                           + rcManager.GetString("UMOETEENANDEREVERSIEVANDITPROGRAMMAGEBRUIKEN");
            }
            else
            {
                sMessage = "De versie klopt niet";
            }

            return sMessage;

        }

    }
}
