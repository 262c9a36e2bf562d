namespace StoreManApp.BusinessLayer
{
	using System.Data;
	using LORROLIO.Support.BusinessLayer;

	/// <summary>
	///		Wrapper object for the DlSalutationDesc.
	/// </summary>
    public class BlSalutationDesc: LORROLIO.Support.BusinessLayer.BusinessObjectBase
    {
        private int nSalutationId;
        private int nSalutationDescId;
        private int nLanguageId;
        private string sSalutationDesc;
        private string sIsDeleted;

        /// <summary>
        ///		Constructor of the class.
        ///	</summary>
        ///	<remarks>Defaults all values.</remarks>
        public BlSalutationDesc()
        {
            nSalutationId = -1;
            nSalutationDescId = -1;
            nLanguageId = -1;
            sSalutationDesc = null;
            sIsDeleted = null;
        }

        #region object properties

        /// <summary>
        ///		Property for nSalutationId.
        ///	</summary>
        public int SalutationId
        {
            get { return nSalutationId; }
            set { nSalutationId = value; }
        }

        /// <summary>
        ///		Property for nSalutationDescId.
        ///	</summary>
        public int SalutationDescId
        {
            get { return nSalutationDescId; }
            set { nSalutationDescId = value; }
        }

        /// <summary>
        ///		Property for nLanguageId.
        ///	</summary>
        public int LanguageId
        {
            get { return nLanguageId; }
            set { nLanguageId = value; }
        }

        /// <summary>
        ///		Property for sSalutationDesc.
        ///	</summary>
        public string SalutationDesc
        {
            get { return sSalutationDesc; }
            set { sSalutationDesc = value; }
        }

        /// <summary>
        ///		Property for sIsDeleted.
        ///	</summary>
        public string IsDeleted
        {
            get { return sIsDeleted; }
            set { sIsDeleted = value; }
        }

        #endregion

        #region object methods

        #endregion

        #region database methods

        /// <summary>
        ///		Loads the instance from the database by its primary key.
        ///	</summary>
        public bool LoadById()
        {
            bool bResult = true;

            StoreManApp.DataLayer.DlSalutationDesc dlSalutationDesc = new StoreManApp.DataLayer.DlSalutationDesc();
            dlSalutationDesc.SalutationId = nSalutationId;
            dlSalutationDesc.LanguageId = nLanguageId;

            if (dlSalutationDesc.LoadById())
            {
                nSalutationId = dlSalutationDesc.SalutationId;
                nSalutationDescId = dlSalutationDesc.SalutationDescId;
                nLanguageId = dlSalutationDesc.LanguageId;
                sSalutationDesc = dlSalutationDesc.SalutationDesc;
                sIsDeleted = dlSalutationDesc.IsDeleted;
                bResult = true;
            }
            else
            {
                nSalutationId = -1;
                nSalutationDescId = -1;
                nLanguageId = -1;
                sSalutationDesc = null;
                sIsDeleted = null;
                bResult = false;
            }
            dlSalutationDesc.Dispose();
            return bResult;
        }

        /// <summary>
        ///		Loads the instance from the database by its primary key.
        ///	</summary>
        ///	<param name="nSalutationId">An id</param>
        public bool LoadById(int nSalutationId, int nLanguageId)
        {
            SalutationId = nSalutationId;
            LanguageId = nLanguageId;
            return LoadById();
        }

        /// <summary>
        ///		Returns a dataset of all salutations by language. Code and description will be 
        ///     in requested language.
        ///</summary>
        public DataSet GetSalutationsPerLanguage()
        {
            return GetSalutationsPerLanguage(nLanguageId);
        }

        public static DataSet GetSalutationsPerLanguage(int nLang)
        {
            StoreManApp.DataLayer.DlSalutationDesc dlSalutationDesc = new StoreManApp.DataLayer.DlSalutationDesc();
            DataSet dsResult = dlSalutationDesc.GetSalutationsPerLanguage(nLang);
            dlSalutationDesc.Dispose();
            return dsResult;
        }

        #endregion
    }
}
