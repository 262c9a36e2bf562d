/*
 * Loads one address row by its id into an object whose fields mirror the row's columns. The
 * statement comes from QueryManager, chosen by the numeric key in DlAddressQueries. Callers set
 * AddressId, call LoadById and then read the properties. LoadById replaces every field, either
 * with the row's values or with the empty markers, so the object never mixes old and new data.
 * Integer fields use -1 and string fields use null to stand for both "not set" and a database
 * NULL, which is why the constructor starts with exactly those values.
 */
namespace StoreManApp.DataLayer
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using LORROLIO.Support.DataLayer;
    using LORROLIO.Support.DataLayer.QueryManager;

    /// <summary>
    /// Holds one address as plain fields. LoadById reads only AddressId as input; every other field
    /// is output from the load.
    /// </summary>
    public class DlAddress : DataObjectBaseForms
    {
        #region Attributes

        private int nAddressId;
        private string sStreetNo;
        private string sStreetName;
        private string sLine1;
        private string sLine2;
        private string sPostalCode;
        private int nAreaId;
        private int nAddressTypeId;
		private string sCookedPostalCode;
		private string sIsDeleted;

        #endregion

        #region Constructors

        ///
        /// <constructors>
        ///
        public DlAddress()
        {
            // These are the same markers LoadById writes for NULL columns and for a missing row,
            // so a fresh object and an unmatched lookup look alike.
            nAddressId = -1;
            sStreetNo = null;
            sStreetName = null;
            sLine1 = null;
            sLine2 = null;
            sPostalCode = null;
            nAreaId = -1;
            nAddressTypeId = -1;
			sCookedPostalCode = null;
			sIsDeleted = null;

        }
        #endregion 

        #region Properties
        public int AddressId
        {
            get
            {
                return nAddressId;
            }
            set
            {
                nAddressId = value;
            }
        }
        public string StreetNo
        {
            get
            {
                return sStreetNo;
            }
            set
            {
                sStreetNo = value;
            }
        }
        public string StreetName
        {
            get
            {
                return sStreetName;
            }
            set
            {
                sStreetName = value;
            }
        }
        public string Line1
        {
            get
            {
                return sLine1;
            }
            set
            {
                sLine1 = value;
            }
        }
        public string Line2
        {
            get
            {
                return sLine2;
            }
            set
            {
                sLine2 = value;
            }
        }
        public string PostalCode
        {
            get
            {
                return sPostalCode;
            }
            set
            {
                sPostalCode = value;
            }
        }
        public int AreaId
        {
            get
            {
                return nAreaId;
            }
            set
            {
                nAreaId = value;
            }
        }
        public int AddressTypeId
        {
            get
            {
                return nAddressTypeId;
            }
            set
            {
                nAddressTypeId = value;
            }
        }
        public string CookedPostalCode
        {
            get
            {
                return sCookedPostalCode;
            }
            set
            {
                sCookedPostalCode = value;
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
        #region Methods
        /// <summary>
        /// Returns true when a row with nAddressId exists and false otherwise. Example: AddressId =
        /// 5 with no matching row sets AddressId back to -1, clears every other field and returns
        /// false, so a caller that needs the requested id after a miss must keep it separately.
        /// </summary>
        public bool LoadById()
        {
            bool lResult = true;
            XQueryManager.XQueryStatement select = QueryManager.GetStatement(DlAddressQueries.LoadById);
            SqlParameter param0 = select.m_XQueryCommand.CreateParameter();
            param0.ParameterName = "@AddressId";
            param0.SqlDbType = SqlDbType.Int;
            param0.Value = nAddressId;
            // The parameter name must match the placeholder in the statement selected by
            // DlAddressQueries.LoadById.
            select.m_XQueryCommand.Parameters.Add(param0);
            SqlDataReader sqldatareader = null;
            try
            {
            // Only the first row is read; any further rows the statement returns are ignored.
            sqldatareader = select.m_XQueryCommand.ExecuteReader();
            if (sqldatareader.Read())
            {
                // Each column is checked for DBNull before its cast, because an unboxing cast of
                // DBNull to Int32 or String throws. The casts also require AddressId, AreaId and
                // AddressTypeId to be int columns and the other columns to be character columns.
                if (sqldatareader.IsDBNull(sqldatareader.GetOrdinal("AddressId")))
                nAddressId = -1;
                else nAddressId = (Int32)sqldatareader["AddressId"];
                if (sqldatareader.IsDBNull(sqldatareader.GetOrdinal("StreetNo")))
                sStreetNo = null;
                else sStreetNo = (String)sqldatareader["StreetNo"];
                if (sqldatareader.IsDBNull(sqldatareader.GetOrdinal("StreetName")))
                sStreetName = null;
                else sStreetName = (String)sqldatareader["StreetName"];
                if (sqldatareader.IsDBNull(sqldatareader.GetOrdinal("Line1")))
                sLine1 = null;
                else sLine1 = (String)sqldatareader["Line1"];
                if (sqldatareader.IsDBNull(sqldatareader.GetOrdinal("Line2")))
                sLine2 = null;
                else sLine2 = (String)sqldatareader["Line2"];
                if (sqldatareader.IsDBNull(sqldatareader.GetOrdinal("PostalCode")))
                sPostalCode = null;
                else sPostalCode = (String)sqldatareader["PostalCode"];
                if (sqldatareader.IsDBNull(sqldatareader.GetOrdinal("AreaId")))
                nAreaId = -1;
                else nAreaId = (Int32)sqldatareader["AreaId"];
                if (sqldatareader.IsDBNull(sqldatareader.GetOrdinal("AddressTypeId")))
                nAddressTypeId = -1;
                else nAddressTypeId = (Int32)sqldatareader["AddressTypeId"];
                if (sqldatareader.IsDBNull(sqldatareader.GetOrdinal("CookedPostalCode")))
                sCookedPostalCode = null;
                else sCookedPostalCode = (String)sqldatareader["CookedPostalCode"];
                if (sqldatareader.IsDBNull(sqldatareader.GetOrdinal("IsDeleted")))
                sIsDeleted = null;
                else sIsDeleted = (String)sqldatareader["IsDeleted"];
                lResult = true;
            }
            else
            { 
                //	No record match the requirement
                nAddressId = -1;
                sStreetNo = null;
                sStreetName = null;
                sLine1 = null;
                sLine2 = null;
                sPostalCode = null;
                nAreaId = -1;
                nAddressTypeId = -1;
                sCookedPostalCode = null;
                sIsDeleted = null;
                lResult = false;					
            }
            }
            finally
            {
                // The finally block closes the reader and calls QueryManager.Dispose even when a
                // cast above throws. The exception still reaches the caller, but only after this
                // cleanup has run.
                if (sqldatareader != null) sqldatareader.Close();
                QueryManager.Dispose(); 
            }
            return lResult;
        }
    }

    #endregion
    #region Misc
    /// <summary>
    /// Maps each DlAddress operation to the numeric key that QueryManager.GetStatement uses to pick
    /// its statement.
    /// </summary>
    public class DlAddressQueries
    {
        public static int LoadById = 1141;
    }
    #endregion    

}
