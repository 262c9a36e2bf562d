/*
 * Holds one salutation record in memory and fills it from the data layer. A caller sets
 * SalutationId, or passes the id to the LoadById overload, and LoadById then asks DlSalutation for
 * that row. On a hit the three fields are copied back from DlSalutation; on a miss they fall back
 * to the constructor defaults and false is returned.
 */
using System.Data.SqlClient;

using LORROLIO.Support.DataLayer;
using LORROLIO.Support.BusinessLayer;
using StoreManApp.DataLayer;


namespace StoreManApp.BusinessLayer
{
    /// <summary>
    /// Summary description for BlSalutation.
    /// Business Layer for Salutation (DtSalutation table)
    /// </summary>
    public class BlSalutation : BusinessObjectBase
    {
        /// <summary>Public identification of salutation</summary>
		private int nSalutationId;
        /// <summary>Code of this salutation</summary>
        private string sSalutationCode;
        private string sIsDeleted;

        #region "Constructor"

        /// <summary>
        /// Constructor of class BlSalutation
        /// </summary>
		public BlSalutation() 
        {
            // The values -1 and null mark an object that has not been loaded, and LoadById
            // restores exactly these values when the id is not found.
            nSalutationId = -1;
            sSalutationCode = null;
            sIsDeleted = null;
		}

        #endregion // Constructor

        #region "Properties"

        public int SalutationId
        {
            get { return nSalutationId; }
            set { nSalutationId = value; }
        }

        public string SalutationCode
        {
            get { return sSalutationCode; }
            set { sSalutationCode = value; }
        }

        public string IsDeleted
        {
            get { return sIsDeleted; }
            set { sIsDeleted = value; }
        }


        #endregion // Properties

        #region "Methods"

        public bool LoadById()
        {
            bool bRes = true; // LOAD_BY_ID_OK
            DlSalutation myDlSal = new DlSalutation();

            // The id is the only value handed to the data layer object before the lookup.
            myDlSal.SalutationId = nSalutationId;
            if (myDlSal.LoadById())
            {
                // After a hit every field is taken from the data layer object, so the id is also
                // overwritten with the value it holds.
                nSalutationId = myDlSal.SalutationId;
                sSalutationCode = myDlSal.SalutationCode;
                sIsDeleted = myDlSal.IsDeleted;
                bRes = true; // LOAD_BY_ID_OK
            }
            else
            {
                // Geen correcte salutation ID, variabelen op default waarden
                nSalutationId = -1;
                sSalutationCode = null;
                sIsDeleted = null;
                bRes = false; // LOAD_BY_ID_NOT_FOUND
            }
            // The data layer object is disposed on both the found and the not-found path before
            // the result is returned.
            myDlSal.Dispose();
            return bRes;
        }

        public bool LoadById(int nSalutationId)
        {
            // The id goes through the property setter so the parameterless LoadById sees it; for
            // example, LoadById(5) sets SalutationId to 5, and on a miss it ends up as -1.
            SalutationId = nSalutationId;
            return LoadById();
        }

        #endregion // Methods
    } // Endclass BlSalutation
} // EndNamespace StoreManApp.BusinessLayer
