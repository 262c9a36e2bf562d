/*
 * Holds one scan message code, its system code and its description in one language. The load
 * methods fill it from a DlScanMessage data object, by id or by code, always dispose that object,
 * and report success when the id copied back is not -1.
 */
using LORROLIO.Support.BusinessLayer;

namespace Scan2Bo
{
    public class BlScanMessage : BusinessObjectBase
    {
        #region Variabelen
        private int nScanMessageCodeId;  // Id
        private string sScanMessageCode;  // Code
        private string sScanMessageSystemCode;  // System Code
        private string sIsDeleted;  // IsDeleted
        private int nScanMessageCodeDescId;  // ScanMessageCodeDescId
        private int nLanguageId;  // LanguageId
        private string sScanMessageCodeDesc;  // Scan Message Code Description (ref To ScanMessageCodeDescription)
        #endregion

        #region Constructors
        /// <summary>
        /// The -1 ids and null strings mark an unloaded object. The load methods test the -1 id.
        /// </summary>
        public BlScanMessage()
        {
            nScanMessageCodeId = -1;
            sScanMessageCode = null;
            sScanMessageSystemCode = null;
            sIsDeleted = null;
            nScanMessageCodeDescId = -1;
            nLanguageId = -1;
            sScanMessageCodeDesc = null;
        }
        #endregion

        #region Properties
        public int ScanMessageCodeId
        {
            get
            {
                return nScanMessageCodeId;
            }
            set
            {
                nScanMessageCodeId = value;
            }
        }
        public string ScanMessageCode
        {
            get
            {
                return sScanMessageCode;
            }
            set
            {
                sScanMessageCode = value;
            }
        }
        public string ScanMessageSystemCode
        {
            get
            {
                return sScanMessageSystemCode;
            }
            set
            {
                sScanMessageSystemCode = value;
            }
        }
        public int ScanMessageCodeDescId
        {
            get
            {
                return nScanMessageCodeDescId;
            }
            set
            {
                nScanMessageCodeDescId = value;
            }
        }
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
        public string ScanMessageCodeDesc
        {
            get
            {
                return sScanMessageCodeDesc;
            }
            set
            {
                sScanMessageCodeDesc = value;
            }
        }
        public string IsDeleted
        {
            get
            {
                return sIsDeleted;
            }
            set
            {
                sIsDeleted = value;
            }
        }
        #endregion

        #region Load-Methods
        /// <summary>
        /// Uses the current id and LanguageId. The data object is disposed even if loading throws.
        /// The result depends on the id that VulVariabelen copies back, which is not -1 on success.
        /// </summary>
        public bool LoadById()
        {
            DlScanMessage dlObject = new DlScanMessage();
            try
            {
                dlObject.ScanMessageCodeId = nScanMessageCodeId;
                dlObject.LanguageId = LanguageId;
                dlObject.LoadById();
                VulVariabelen(dlObject);
            }
            finally
            {
                dlObject.Dispose();
            }
            return (nScanMessageCodeId != -1);
        }
        /// <summary>
        /// Sets both keys and then loads, overwriting anything previously loaded.
        /// </summary>
        public bool LoadById(int nScanMessageCodeId, int nLanguageId)
        {
            ScanMessageCodeId = nScanMessageCodeId;
            LanguageId = nLanguageId;
            return LoadById();
        }
        /// <summary>
        /// Same as LoadById but looks the message up by its code in the current language.
        /// </summary>
        public bool GetScanMessageByCode()
        {
            DlScanMessage dlObject = new DlScanMessage();
            try
            {
                dlObject.ScanMessageCode = sScanMessageCode;
                dlObject.LanguageId = LanguageId;
                dlObject.GetScanMessageByCode();
                VulVariabelen(dlObject);
            }
            finally
            {
                dlObject.Dispose();
            }
            return (nScanMessageCodeId != -1);
        }
        public bool GetScanMessageByCode(string sScanMessageCode, int nLanguageId)
        {
            ScanMessageCode = sScanMessageCode;
            LanguageId = nLanguageId;
            return GetScanMessageByCode();
        }
        /// <summary>
        /// Copies all seven values from the data object, including the language id, so every field
        /// reflects what the data layer returned.
        /// </summary>
        private void VulVariabelen(DlScanMessage DlObject)
        {
            nScanMessageCodeId = DlObject.ScanMessageCodeId;
            sScanMessageCode = DlObject.ScanMessageCode;
            sScanMessageSystemCode = DlObject.ScanMessageSystemCode;
            nScanMessageCodeDescId = DlObject.ScanMessageCodeDescId;
            nLanguageId = DlObject.LanguageId;
            sScanMessageCodeDesc = DlObject.ScanMessageCodeDesc;
            sIsDeleted = DlObject.IsDeleted;
        }
        #endregion
    }
}
