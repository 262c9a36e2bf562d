/*
 * Reads, creates, updates and deletes local client records, each through a statement QueryManager
 * returns for a key in DlLocalClientQueries. An object's fields mirror one client row, with -1 and
 * null marking unset or NULL values. LoadById fills the fields from the database and then looks up
 * the city name; AddLocalClient and UpdLocalClient send the fields back, turning empty strings
 * into NULL. AddLocalClient requires UILocalClientNr to be set, and MakeLocalClientNr supplies
 * such a number as text through its out parameter without storing it on the object.
 * DeleteLocalClient works from its argument alone.
 */
namespace StoreManApp.DataLayer
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using LORROLIO.Support.DataLayer;
    using LORROLIO.Support.DataLayer.QueryManager;

    /// <summary>
    /// Fields mirror one client row. sCity is the exception: it is derived, filled only through the
    /// CityId setter from the area table, and has no setter of its own.
    /// </summary>
    public class DlLocalClient : DataObjectBaseForms
    {
        #region Attributes

        private int nLocalClientId;
        private string sUILocalClientNr;
        private string sLastName;
        private string sFirstName;
        private string sPhoneNumber; 
        private string sStreetNo;
        private string sStreetName;
        private string sCity;
        private int nCityId;
        private string sCountryName;
        private string sPostalCode;
        private string sEmail;

        #endregion

        #region Constructors

        ///
        /// <constructors>
        ///
        public DlLocalClient()
        {
            // -1 and null are the values LoadById writes for a missing row, and the values
            // AddLocalClient and UpdLocalClient send as NULL.
            nLocalClientId = -1;
            sUILocalClientNr = null;
            sLastName = null;
            sFirstName = null;
            sPhoneNumber = null;
            sStreetNo = null;
            sStreetName = null;
            sCity = null;
            nCityId = -1;
            sCountryName = null;
            sPostalCode = null;
            sEmail = null;
        }
        #endregion 

        #region Properties
        /// <summary>
        /// Serves as input for LoadById and UpdLocalClient. AddLocalClient and DeleteLocalClient do
        /// not read this property.
        /// </summary>
        public int LocalClientId
        {
            get
            {
                return nLocalClientId;
            }
            set
            {
                nLocalClientId = value;
            }
        }
        /// <summary>
        /// Must be set before AddLocalClient. LoadById fills it from the row, but MakeLocalClientNr
        /// does not set it.
        /// </summary>
        public string UILocalClientNr
        {
            get
            {
                return sUILocalClientNr;
            }
            set
            {
                sUILocalClientNr = value;
            }
        }
        public string LastName 
        { 
            get
            {
                return sLastName;
            }
            set
            {
                sLastName = value;
            }
        }
        public string FirstName 
        { 
            get
            {
                return sFirstName;
            }
            set
            {
                sFirstName = value;
            }
        }
        public string PhoneNumber 
        { 
            get
            {
                return sPhoneNumber;
            }
            set
            {
                sPhoneNumber = value;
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
        /// <summary>
        /// Read-only, because the name is set only as a side effect of assigning CityId; it
        /// therefore cannot be set directly to disagree with the id.
        /// </summary>
        public string City 
        { 
            get
            {
                return sCity;
            }
        }
        public int CityId
        {
            get
            {
                return nCityId;
            }
            set
            {
                nCityId = value;
                // Every assignment to CityId issues a DlArea query, including an assignment of -1.
                // If no area matches, sCity keeps its previous value. Example: setting CityId = 7
                // when area 7 exists copies that area's name into City; setting CityId = 999
                // afterwards, with no such area, leaves area 7's name in place.
                DlArea lDlArea = new DlArea();
                lDlArea.AreaId = nCityId;
                if (lDlArea.LoadById())
                {
                   sCity = lDlArea.AreaName;
                }
            }
        }
        public string CountryName
        {
            get
            {
                return sCountryName;
            }
            set
            {
                sCountryName = value;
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
        public string Email
        {
            get
            {
                return sEmail;
            }
            set
            {
                sEmail = value;
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Returns true when a row for nLocalClientId exists and false otherwise. A miss resets
        /// every field, including LocalClientId, to -1 or null.
        /// </summary>
        public bool LoadById()
        {
            bool lResult = true;
            XQueryManager.XQueryStatement select = QueryManager.GetStatement(DlLocalClientQueries.LoadById);
            SqlParameter param0 = select.m_XQueryCommand.CreateParameter();
            param0.ParameterName = "@LocalClientId";
            param0.SqlDbType = SqlDbType.Int;
            param0.Value = nLocalClientId;
            select.m_XQueryCommand.Parameters.Add(param0);
            // Only the first returned row is read.
            SqlDataReader sqldatareader = select.m_XQueryCommand.ExecuteReader();
            if (sqldatareader.Read())
            {
                // Each DBNull check precedes its cast because unboxing DBNull throws. The Int32
                // casts need int columns and the String casts need character columns.
                if (sqldatareader.IsDBNull(sqldatareader.GetOrdinal("LocalClientId")))
                nLocalClientId = -1;
                else nLocalClientId = (Int32)sqldatareader["LocalClientId"];
                if (sqldatareader.IsDBNull(sqldatareader.GetOrdinal("UILocalClientNr")))
                sUILocalClientNr = null;
                else sUILocalClientNr = (String)sqldatareader["UILocalClientNr"];
                if (sqldatareader.IsDBNull(sqldatareader.GetOrdinal("LastName")))
                sLastName = null;
                else sLastName = (String)sqldatareader["LastName"];
                if (sqldatareader.IsDBNull(sqldatareader.GetOrdinal("FirstName")))
                sFirstName = null;
                else sFirstName = (String)sqldatareader["FirstName"];
                if (sqldatareader.IsDBNull(sqldatareader.GetOrdinal("PhoneNumber")))
                sPhoneNumber = null;
                else sPhoneNumber = (String)sqldatareader["PhoneNumber"];
                if (sqldatareader.IsDBNull(sqldatareader.GetOrdinal("StreetNo")))
                sStreetNo = null;
                else sStreetNo = (String)sqldatareader["StreetNo"];
                if (sqldatareader.IsDBNull(sqldatareader.GetOrdinal("StreetName")))
                sStreetName = null;
                else sStreetName = (String)sqldatareader["StreetName"];
                // No city name column is read from the row. sCity is cleared here and rebuilt from
                // CityId after the reader is closed.
                sCity = null;
                if (sqldatareader.IsDBNull(sqldatareader.GetOrdinal("CityId")))
                nCityId = -1;
                else nCityId = (Int32)sqldatareader["CityId"];
                if (sqldatareader.IsDBNull(sqldatareader.GetOrdinal("CountryName")))
                sCountryName = null;
                else sCountryName = (String)sqldatareader["CountryName"];
                if (sqldatareader.IsDBNull(sqldatareader.GetOrdinal("PostalCode")))
                sPostalCode = null;
                else sPostalCode = (String)sqldatareader["PostalCode"];
                if (sqldatareader.IsDBNull(sqldatareader.GetOrdinal("Email")))
                sEmail = null;
                else sEmail = (String)sqldatareader["Email"];
                lResult = true;
            }
            else
            { 
                //	No record match the requirement
                nLocalClientId = -1;
                sUILocalClientNr = null;
                sLastName = null;
                sFirstName = null;
                sPhoneNumber = null;
                sStreetNo = null;
                sStreetName = null;
                sCity = null;
                nCityId = -1;
                sCountryName = null;
                sPostalCode = null;
                sEmail = null;
                lResult = false;					
            }
            sqldatareader.Close();
            QueryManager.Dispose(); 
            // The city lookup goes through the CityId setter only after this method's reader is
            // closed and its statement disposed, so the second query starts once the first has
            // finished. A CityId of -1 skips the lookup and leaves City null. If no area matches,
            // City also stays null, yet the method still returns true.
            if (nCityId != -1) CityId = nCityId;
            return lResult;
        }

        /// <summary>
        /// Inserts a client built from the current fields and returns the new LocalClientId taken
        /// from the statement's output parameter. The object's own LocalClientId field is not
        /// updated. UILocalClientNr must be non-null, otherwise IndexOf throws
        /// NullReferenceException.
        /// </summary>
        public int AddLocalClient()
        {
            XQueryManager.XQueryStatement lStatement;
            SqlDataReader sqldatareader;
            SqlParameter param3;
            int lResult = -1;

            lStatement = QueryManager.GetStatement(DlLocalClientQueries.AddLocalClient);
            
            // Example: "K.42" has its '.' at index 1, so Substring(2) yields "42" and
            // @LocalClientNr becomes 42. With no '.', IndexOf returns -1 and the whole text is
            // parsed. Text after the first '.' that is not an integer, such as "K.4.2", makes
            // Int32.Parse throw FormatException before anything is sent.
            int LstPos = this.UILocalClientNr.IndexOf('.');
            String SerNr = this.UILocalClientNr.Substring(LstPos + 1);

            param3 = lStatement.m_XQueryCommand.CreateParameter();
            param3.ParameterName = "@LocalClientNr";
            param3.SqlDbType = SqlDbType.Int;
            param3.Value = Int32.Parse(SerNr); //Muss als Zahl uebergeben werden
            lStatement.m_XQueryCommand.Parameters.Add(param3);

            param3 = lStatement.m_XQueryCommand.CreateParameter();
            param3.ParameterName = "@FirstName";
            param3.SqlDbType = SqlDbType.VarChar;
            
                // Null and empty strings are both sent as NULL, so a field cleared to "" is stored
                // as NULL rather than as an empty string. The same rule applies to every text
                // parameter below.
                if (sFirstName == null || sFirstName.Length == 0) param3.Value = DBNull.Value;
                else param3.Value = sFirstName;
          
            lStatement.m_XQueryCommand.Parameters.Add(param3);
            
            param3 = lStatement.m_XQueryCommand.CreateParameter();
            param3.ParameterName = "@LastName";
            param3.SqlDbType = SqlDbType.VarChar;
           
                if (sLastName == null || sLastName.Length == 0) param3.Value = DBNull.Value;
                else param3.Value = sLastName;
           
            lStatement.m_XQueryCommand.Parameters.Add(param3);
            
            param3 = lStatement.m_XQueryCommand.CreateParameter();
            param3.ParameterName = "@PhoneNumber";
            param3.SqlDbType = SqlDbType.VarChar;
            
                if (sPhoneNumber == null || sPhoneNumber.Length == 0) param3.Value = DBNull.Value;
                else param3.Value = sPhoneNumber;
               
            lStatement.m_XQueryCommand.Parameters.Add(param3);
            
            param3 = lStatement.m_XQueryCommand.CreateParameter();
            param3.ParameterName = "@StreetNo";
            param3.SqlDbType = SqlDbType.VarChar;
           
                if (sStreetNo == null || sStreetNo.Length == 0) param3.Value = DBNull.Value;
                else param3.Value = sStreetNo;
           
            lStatement.m_XQueryCommand.Parameters.Add(param3);
            
            param3 = lStatement.m_XQueryCommand.CreateParameter();
            param3.ParameterName = "@StreetName";
            param3.SqlDbType = SqlDbType.VarChar;
           
                if (sStreetName == null || sStreetName.Length == 0) param3.Value = DBNull.Value;
                else param3.Value = sStreetName;
           
            lStatement.m_XQueryCommand.Parameters.Add(param3);

            param3 = lStatement.m_XQueryCommand.CreateParameter();
            param3.ParameterName = "@CityId";
            param3.SqlDbType = SqlDbType.VarChar;
           
                // A CityId of -1 is sent as NULL.
                if (nCityId == -1) param3.Value = DBNull.Value;
                else param3.Value = nCityId;
            
            lStatement.m_XQueryCommand.Parameters.Add(param3);

            param3 = lStatement.m_XQueryCommand.CreateParameter();
            param3.ParameterName = "@CountryName";
            param3.SqlDbType = SqlDbType.VarChar;
            
                if (sCountryName == null || sCountryName.Length == 0) param3.Value = DBNull.Value;
                else param3.Value = sCountryName;
            
            lStatement.m_XQueryCommand.Parameters.Add(param3);
            
            param3 = lStatement.m_XQueryCommand.CreateParameter();
            param3.ParameterName = "@PostalCode";
            param3.SqlDbType = SqlDbType.VarChar;
           
                if (sPostalCode == null || sPostalCode.Length == 0) param3.Value = DBNull.Value;
                else param3.Value = sPostalCode;
           
            lStatement.m_XQueryCommand.Parameters.Add(param3);
            
            param3 = lStatement.m_XQueryCommand.CreateParameter();
            param3.ParameterName = "@Email";
            param3.SqlDbType = SqlDbType.VarChar;
           
                if (sEmail == null || sEmail.Length == 0) param3.Value = DBNull.Value;
                else param3.Value = sEmail;
           
            lStatement.m_XQueryCommand.Parameters.Add(param3);
            
            param3 = lStatement.m_XQueryCommand.CreateParameter();
            param3.ParameterName = "@LocalClientId";
            param3.SqlDbType = SqlDbType.Int;
            // No Value is set here because the statement fills this output parameter. ADO.NET
            // makes the value readable only once the reader below is closed.
            param3.Direction = ParameterDirection.Output;
            lStatement.m_XQueryCommand.Parameters.Add(param3);

            sqldatareader = lStatement.m_XQueryCommand.ExecuteReader();

            // Any returned rows are not used; the call is made for the statement's side effect and
            // its output parameter.
            sqldatareader.Read();
            sqldatareader.Close();
            QueryManager.Dispose();
            // param3 still refers to the @LocalClientId output parameter, the last one created.
            // Its value goes through ToString and int.Parse, so a NULL result makes the parse
            // throw.
            lResult = int.Parse(param3.Value.ToString());
            return lResult; 
        }

        /// <summary>
        /// Writes every field back to the row identified by LocalClientId, using the same
        /// null-or-empty-to-NULL rule as AddLocalClient. The method returns nothing, so it reports
        /// nothing about how many rows changed.
        /// </summary>
        public void UpdLocalClient()
        {
            XQueryManager.XQueryStatement lStatement;
            SqlDataReader sqldatareader;
            SqlParameter param0;
            lStatement = QueryManager.GetStatement(DlLocalClientQueries.UpdLocalClient);
            
			param0 = lStatement.m_XQueryCommand.CreateParameter();
            param0.ParameterName = "@LocalClientId";
            param0.SqlDbType = SqlDbType.Int;
            param0.Value = LocalClientId;
            lStatement.m_XQueryCommand.Parameters.Add(param0);
            
            param0 = lStatement.m_XQueryCommand.CreateParameter();
            param0.ParameterName = "@FirstName";
            param0.SqlDbType = SqlDbType.VarChar;
            
                if (sFirstName == null || sFirstName.Length == 0) param0.Value = DBNull.Value;
                else param0.Value = sFirstName;
            
            lStatement.m_XQueryCommand.Parameters.Add(param0);
           
            param0 = lStatement.m_XQueryCommand.CreateParameter();
            param0.ParameterName = "@LastName";
            param0.SqlDbType = SqlDbType.VarChar;
           
                if (sLastName == null || sLastName.Length == 0) param0.Value = DBNull.Value;
                else param0.Value = sLastName;
           
            lStatement.m_XQueryCommand.Parameters.Add(param0);
            
            param0 = lStatement.m_XQueryCommand.CreateParameter();
            param0.ParameterName = "@PhoneNumber";
            param0.SqlDbType = SqlDbType.VarChar;
           
                if (sPhoneNumber == null || sPhoneNumber.Length == 0) param0.Value = DBNull.Value;
                else param0.Value = sPhoneNumber;
           
            lStatement.m_XQueryCommand.Parameters.Add(param0);
            
            param0 = lStatement.m_XQueryCommand.CreateParameter();
            param0.ParameterName = "@StreetNo";
            param0.SqlDbType = SqlDbType.VarChar;
            
                if (sStreetNo == null || sStreetNo.Length == 0) param0.Value = DBNull.Value;
                else param0.Value = sStreetNo;
            
            lStatement.m_XQueryCommand.Parameters.Add(param0);
            
            param0 = lStatement.m_XQueryCommand.CreateParameter();
            param0.ParameterName = "@StreetName";
            param0.SqlDbType = SqlDbType.VarChar;
           
                if (sStreetName == null || sStreetName.Length == 0) param0.Value = DBNull.Value;
                else param0.Value = sStreetName;
          
            lStatement.m_XQueryCommand.Parameters.Add(param0);

            param0 = lStatement.m_XQueryCommand.CreateParameter();
            param0.ParameterName = "@AreaName";
            param0.SqlDbType = SqlDbType.VarChar;
           
                // -1 is sent as NULL; any other value sends the numeric city id.
                if (nCityId == -1) param0.Value = DBNull.Value;
                else param0.Value = nCityId;
            
            lStatement.m_XQueryCommand.Parameters.Add(param0);

            param0 = lStatement.m_XQueryCommand.CreateParameter();
            param0.ParameterName = "@CountryName";
            param0.SqlDbType = SqlDbType.VarChar;
            
                if (sCountryName == null || sCountryName.Length == 0) param0.Value = DBNull.Value;
                else param0.Value = sCountryName;
         
            lStatement.m_XQueryCommand.Parameters.Add(param0);
            
            param0 = lStatement.m_XQueryCommand.CreateParameter();
            param0.ParameterName = "@PostalCode";
            param0.SqlDbType = SqlDbType.VarChar;
           
                if (sPostalCode == null || sPostalCode.Length == 0) param0.Value = DBNull.Value;
                else param0.Value = sPostalCode;
           
            lStatement.m_XQueryCommand.Parameters.Add(param0);
           
            param0 = lStatement.m_XQueryCommand.CreateParameter();
            param0.ParameterName = "@Email";
            param0.SqlDbType = SqlDbType.VarChar;
           
                if (sEmail == null || sEmail.Length == 0) param0.Value = DBNull.Value;
                else param0.Value = sEmail;
            
            lStatement.m_XQueryCommand.Parameters.Add(param0);

            // Any returned rows are not read; the reader is only opened, advanced once and closed.
            sqldatareader = lStatement.m_XQueryCommand.ExecuteReader();
            
            sqldatareader.Read();
            sqldatareader.Close();
            QueryManager.Dispose();
                
        }

        /// <summary>
        /// Asks the serial-number statement for the next local client number, returns it as an int
        /// and passes its text form through the out parameter. Inside this method, UILocalClientNr
        /// names the out parameter rather than the property, so the object is left unchanged. A
        /// caller who wants AddLocalClient to use the number must assign the property itself.
        /// </summary>
        public int MakeLocalClientNr(out string UILocalClientNr)
        {
            XQueryManager.XQueryStatement lStatement;
            SqlDataReader sqldatareader;
            SqlParameter paramOut; 
            SqlParameter paramOutNr;

            lStatement = QueryManager.GetStatement(DlLocalClientQueries.SpGetNextSerialNr);
            paramOut = lStatement.m_XQueryCommand.CreateParameter();
            paramOut.ParameterName = "@LocalClientNr";
            paramOut.SqlDbType = SqlDbType.Int;
            paramOut.Direction = ParameterDirection.Output;
            lStatement.m_XQueryCommand.Parameters.Add(paramOut);

            paramOutNr = lStatement.m_XQueryCommand.CreateParameter();
            paramOutNr.ParameterName = "@UILocalClientNr";
            paramOutNr.SqlDbType = SqlDbType.VarChar;
            // A variable-length output parameter needs a Size; 20 bounds the text the statement
            // can return through this parameter.
            paramOutNr.Size=20;
            paramOutNr.Direction = ParameterDirection.Output;
            lStatement.m_XQueryCommand.Parameters.Add(paramOutNr);
            sqldatareader = lStatement.m_XQueryCommand.ExecuteReader();
            sqldatareader.Read();
            sqldatareader.Close();
            QueryManager.Dispose();
            // Both output values are read after Close, which is when ADO.NET fills them. The
            // unboxing cast throws if the statement leaves @LocalClientNr NULL.
            int FirstNr = (int)paramOut.Value;
            UILocalClientNr= paramOutNr.Value.ToString();
            return FirstNr;
        }

        /// <summary>
        /// Deletes by the LocalClientId argument, which hides the property of the same name. The
        /// object's own id and fields play no part and are left as they were.
        /// </summary>
        public void DeleteLocalClient(int LocalClientId)
        {
            XQueryManager.XQueryStatement lStatement;
            SqlDataReader sqldatareader;
            SqlParameter param0;
            lStatement = QueryManager.GetStatement(DlLocalClientQueries.DelLocalClient);
            
            
            param0 = lStatement.m_XQueryCommand.CreateParameter();
            param0.ParameterName = "@LocalClientId";
            param0.SqlDbType = SqlDbType.Int;
            param0.Value = LocalClientId;
            lStatement.m_XQueryCommand.Parameters.Add(param0);
             
            sqldatareader = lStatement.m_XQueryCommand.ExecuteReader();
            
            sqldatareader.Read();
            sqldatareader.Close();
            QueryManager.Dispose();

        }
    }

    #endregion
    #region Misc
    /// <summary>
    /// Keys that QueryManager.GetStatement uses to pick the statement for each operation.
    /// MakeLocalClientNr uses SpGetNextSerialNr, and DeleteLocalClient uses DelLocalClient.
    /// </summary>
    public class DlLocalClientQueries
    {
        public static int LoadById = 1318;
        public static int AddLocalClient = 1321;
        public static int UpdLocalClient = 1337;
        public static int SpGetNextSerialNr = 1319;
        public static int DelLocalClient = 1336;
    }
    #endregion    

}
