/*
 * Exposes one flag that is read from a DlVrdInfo data object the first time IsVrdInfoAllowed is
 * read, and cached afterwards. Assigning the property stores the value and marks it loaded, so
 * later reads return it without creating a data object.
 */
using StoreManApp.DataLayer;
using LORROLIO.Support.DataLayer;
using LORROLIO.Support.BusinessLayer;


namespace StoreManApp.BusinessLayer
{
    /// <summary>
    /// Business Layer for Vrd info
    /// </summary>
    public class BlVrdInfo : BusinessObjectBase
    {

        /// <summary>
        /// isLoaded guards the cache. Once it is true, set by a first read or by any assignment,
        /// the property no longer calls GetIsVrdInfoAllowed.
        /// </summary>
        private bool isLoaded;
        private bool isVrdInfoAllowed;

        /// <summary>
        /// Initialize Bl-object
        /// </summary>
        public BlVrdInfo() : base()
        {
            isLoaded = false;
            isVrdInfoAllowed = false;
        }
        #region Properties
            /// <summary>
            /// Read/write VrdInfoAllawed value
            /// </summary>
            /// <returns>IsVrdInfoAllawed as flag</returns>
            public bool IsVrdInfoAllowed
            {
                get
                {
                    if (isLoaded == false)
                    {
                        isVrdInfoAllowed = this.GetIsVrdInfoAllowed();
                        isLoaded = true;
                    }
                    return isVrdInfoAllowed;
                }
                set { isVrdInfoAllowed = value; isLoaded = true; }
            }
        #endregion
        #region Methods
            /// <summary>
            /// Get Vrd info allowed
            /// </summary>
            /// <returns>IsVrdInfoAllowed</returns>
            public bool GetIsVrdInfoAllowed()
            {
                DlVrdInfo objDa = new DlVrdInfo();
                // Each direct call creates a new DlVrdInfo and reads its flag. It neither reads
                // nor updates the property's cache.
                return objDa.IsVrdInfoAllowed;
                
            }
            #endregion
    }
}
