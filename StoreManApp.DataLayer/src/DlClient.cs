/*
 * Holds one client's fields in memory and moves client data between the database and callers
 * through numbered statements taken from QueryManager. Each method follows the same sequence: it
 * gets a statement by number, adds SqlParameters to that statement's command, and runs the
 * command. The command is run as a reader, as a SqlDataAdapter fill into a DataSet named
 * "Klanten", or as a non-query, and the method then calls QueryManager.Dispose. LoadLocalData
 * reads only the blocking and ID card columns into the fields. UpdOSTClient sends the current
 * field values, with empty strings and the sentinels -1 and DateTime.MinValue turned into DBNull.
 * Because UpdOSTClient, RemoveBlocking and LoadLocalData() read the fields, callers set ClientId
 * and the other properties before calling them.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using LORROLIO.Support.DataLayer;
using LORROLIO.Support.DataLayer.QueryManager;

namespace StoreManApp.DataLayer
{
    /// <summary>
    /// Data object for a single client, combining in-memory field values with the query methods
    /// below that read them or fill them.
    /// </summary>
    public class DlClient : DataObjectBaseForms
    {
        #region Class fields

        /// <summary>
        /// Starts at -1; LoadLocalData(), UpdOSTClient and RemoveBlocking all send this value as
        /// the client key, and UpdOSTClient sends -1 as-is rather than as DBNull.
        /// </summary>
        private int     nClientId;
        private string  sClientNr;
        private string  sLastName;
        private string  sFirstName;
        private string  sPhoneNumber;
        /// <summary>
        /// DateTime.MinValue marks "no birth date"; UpdOSTClient turns it into DBNull when writing.
        /// </summary>
        private DateTime dBirthDate;
        private	string	sStreetNo;
	    private	string	sStreetName;		
        private string  sAreaName;
        /// <summary>
        /// -1 marks "no city"; UpdOSTClient sends DBNull for it instead of the number.
        /// </summary>
        private int     nCityId;
        private string  sCity;
        private	string	sCountryName;
	    private	string	sPostalCode;
	    private	string	sEmail;
	    /// <summary>
	    /// Stored as the flag string "T" or "F"; it stays null until LoadLocalData or the IsBlocked
	    /// setter assigns it, because the constructor does not set it.
	    /// </summary>
	    private string  sIsBlocked;
        private string  sBlockedReason;

        /// <summary>
        /// Not set by the constructor, so it is null until LoadLocalData runs or the property is
        /// assigned; LoadLocalData leaves it as an empty string rather than null.
        /// </summary>
        private string  sIdCardNumber;

        private string  sSalutation;
        /// <summary>
        /// -1 marks "no salutation" and is written as DBNull by UpdOSTClient.
        /// </summary>
        private int     nSalutationId;

        #endregion
		
	    //-----------------------------------------------------------------
	    #region Constructor / Destructor

	    public  DlClient()
	    {
            // Sentinel starting values: -1 for ids and null for strings, which UpdOSTClient maps
            // to DBNull when writing. sIsBlocked, sBlockedReason and sIdCardNumber keep the
            // default null.
            nClientId           = -1;
            sClientNr           = null;
            sLastName           = null;
            sFirstName          = null;
            sPhoneNumber        = null;
            dBirthDate          = DateTime.MinValue;
            sStreetNo           = null;
	        sStreetName         = null;		
            sAreaName           = null;
	        sCountryName        = null;
	        sPostalCode         = null;
	        sEmail              = null;
            sCity               = null;
            sSalutation         = null;
            nCityId             = -1;
            nSalutationId       = -1;
	    }

	    #endregion

	    //-----------------------------------------------------------------
	    #region Properties
        public Boolean IsBlocked
        {
            get
            {
                // Exact match on "T" only, so null, "F", "t" or any other stored text all read as
                // false.
                return sIsBlocked == "T";
            }
            set
            {
                // Converts the bool back into the "T"/"F" flag that UpdOSTClient sends as
                // @IsBlocked.
                sIsBlocked = value ? "T" : "F";
            }
        }

        public string BlockedReason
        {
            get
            {
                return sBlockedReason;
            }
            set
            {
                sBlockedReason = value;
            }
        }

        public string IdCardNumber
        {
            get
            {
                return sIdCardNumber;
            }
            set
            {
                sIdCardNumber = value;
            }
        }

        public int ClientId
        {
            get
            {
                return nClientId;
            }
            set
            {
                nClientId = value;
            }
        }

	    public string ClientNr
	    {
		    get
		    {
			    return sClientNr;
		    }

		    set
		    {
			    sClientNr = value;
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

	    public DateTime BirthDate
	    {
		    get
		    {
			    return dBirthDate;
		    }

		    set
		    {
			    dBirthDate = value;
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

        public string AreaName
        {
            get
            {
                return sAreaName;
            }

            set
            {
                sAreaName = value;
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

        /// <summary>
        /// Read-only; UpdOSTClient writes the city through CityId, not through this name.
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
            }
        }

        public int SalutationId
        {
            get
            {
                return nSalutationId;
            }
            set
            {
                nSalutationId = value;
            }
        }

	    #endregion

	    //-----------------------------------------------------------------
	    #region Interface implementations

	    public Boolean LoadLocalData(int theClient)
	    {
            SqlDataReader dr;
            // Statement 1729 reads the blocking and ID card columns for one client id; only the
            // first returned row is looked at.
            XQueryManager.XQueryStatement Statement = QueryManager.GetStatement(1729);

            SqlParameter param = Statement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@ClientId";
            param.SqlDbType = SqlDbType.Int;
            param.Value = theClient;
            Statement.m_XQueryCommand.Parameters.Add(param);

            dr = Statement.m_XQueryCommand.ExecuteReader();

            // In both branches the three fields end up non-null: NULL columns and a missing row
            // both give "F" for the flag and empty strings for the texts.
            if (dr.Read())
            {
                if (dr.IsDBNull(dr.GetOrdinal("IsBlocked")))
                {
                    sIsBlocked = "F";
                }
                else
                {
                    // Stores the column text unchanged; a value other than "T" is kept, but
                    // IsBlocked will report it as false.
                    sIsBlocked = (string)dr["IsBlocked"];
                }
                if (dr.IsDBNull(dr.GetOrdinal("BlockedReason")))
                {
                    sBlockedReason = string.Empty;
                }
                else
                {
                    sBlockedReason = (string)dr["BlockedReason"];
                }
                if (dr.IsDBNull(dr.GetOrdinal("IdCardNumber")))
                {
                    sIdCardNumber = string.Empty;
                }
                else
                {
                    sIdCardNumber = (string)dr["IdCardNumber"];
                }
            }
            else
            {
                // No row for the id gives the same result as a row with all-NULL columns, so
                // callers cannot tell the two apart from the fields.
                sIsBlocked = "F";
                sBlockedReason = string.Empty;
                sIdCardNumber = string.Empty;
            }
            // The reader is closed before QueryManager.Dispose, following the same order as the
            // other reader-based methods.
            dr.Close();

            QueryManager.Dispose();

            // Returns true on every path that finishes; failures show up only as exceptions from
            // the reader.
            return true;
	    }

        /// <summary>
        /// Uses the id already held in nClientId, which is -1 if ClientId was never set.
        /// </summary>
        public Boolean LoadLocalData()
        {
            //-------------------------------------------------------
            // Delegate to Existing Function
            return LoadLocalData(nClientId);
        }

        public DataSet ClientLoadByClientNo(string ClientNo, int LanguageId)
	    {
            // Statement 1342 looks up clients by client number for a language; the result is
            // filled into a fresh DataSet.
            XQueryManager.XQueryStatement Statement = QueryManager.GetStatement(1342);

            //--- retrieve data to datatable
            DataSet ds;
            SqlDataAdapter da;

            SqlParameter param = Statement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@ClientNo";
            param.SqlDbType = SqlDbType.VarChar;
            // Unlike the search methods, ClientNo is passed unchanged, with no empty-to-DBNull
            // mapping.
            param.Value = ClientNo;
            Statement.m_XQueryCommand.Parameters.Add(param);

            param = Statement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@LanguageId";
            param.SqlDbType = SqlDbType.Int;
            param.Value = LanguageId;
            Statement.m_XQueryCommand.Parameters.Add(param);

            // The adapter runs the statement's own command, including the two parameters added
            // above, when Fill is called.
            da = new SqlDataAdapter(Statement.m_XQueryCommand);
            SqlCommandBuilder cb = new SqlCommandBuilder(da);
            ds = new DataSet();
            // Both the DataSet and its table are named "Klanten", and callers read the rows from
            // the "Klanten" table.
            ds.DataSetName = "Klanten";	            
            da.Fill(ds, "Klanten");
            da.Dispose();

            // QueryManager.Dispose is called only after Fill has finished and the adapter has been
            // disposed.
            QueryManager.Dispose();

            return ds;
	    }

        public DataSet FindClientByCriteria(string PhoneNumber, string LastName, string FirstName, string StreetNo, string PostalCode, int LanguageId)
        {
            // Statement 1348 searches clients by any mix of the five criteria plus a language id.
            XQueryManager.XQueryStatement Statement = QueryManager.GetStatement(1348);

            // The adapter is built before the parameters are added; it holds the same command
            // object, so the parameters added later are still used by Fill.
            SqlDataAdapter da = new SqlDataAdapter(Statement.m_XQueryCommand);

            SqlParameter param = Statement.m_XQueryCommand.CreateParameter();

            param.ParameterName = "@FirstName";
            param.SqlDbType = SqlDbType.VarChar;
            // A null or empty criterion is sent as DBNull. Example: PhoneNumber "" and LastName
            // "Ab" give @PhoneNumber = NULL and @LastName = "Ab".
            if (FirstName == null || FirstName.Length == 0)
            {
                param.Value = DBNull.Value;
            }
            else
            {
                param.Value = FirstName;
            }
            Statement.m_XQueryCommand.Parameters.Add(param);

            param = Statement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@LastName";
            param.SqlDbType = SqlDbType.VarChar;
            if (LastName == null || LastName.Length == 0)
            {
                param.Value = DBNull.Value;
            }
            else
            {
                param.Value = LastName;
            }
            Statement.m_XQueryCommand.Parameters.Add(param);

            param = Statement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@PhoneNumber";
            param.SqlDbType = SqlDbType.VarChar;
            if (PhoneNumber == null || PhoneNumber.Length == 0)
            {
                param.Value = DBNull.Value;
            }
            else
            {
                param.Value = PhoneNumber;
            }
            Statement.m_XQueryCommand.Parameters.Add(param);

            param = Statement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@StreetNo";
            param.SqlDbType = SqlDbType.VarChar;
            if (StreetNo == null || StreetNo.Length == 0)
            {
                param.Value = DBNull.Value;
            }
            else
            {
                param.Value = StreetNo;
            }
            Statement.m_XQueryCommand.Parameters.Add(param);

            param = Statement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@PostalCode";
            param.SqlDbType = SqlDbType.VarChar;
            if (PostalCode == null || PostalCode.Length == 0)
            {
                param.Value = DBNull.Value;
            }
            else
            {
                param.Value = PostalCode;
            }
            Statement.m_XQueryCommand.Parameters.Add(param);

            // LanguageId is always sent as given, with no sentinel mapping.
            param = Statement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@LanguageId";
            param.SqlDbType = SqlDbType.Int;
            param.Value = LanguageId;
            Statement.m_XQueryCommand.Parameters.Add(param);

            SqlCommandBuilder cb = new SqlCommandBuilder(da);
            DataSet ds = new DataSet();
            // Same DataSet and table naming as the other list methods, so callers can treat every
            // result the same way.
            ds.DataSetName = "Klanten";
            //--- process query 
            da.Fill(ds, "Klanten");
            da.Dispose();

            QueryManager.Dispose();

            return ds;
        }

        public DataSet LoadClientList(string ClientNo, string PhoneNumber, string LastName, string FirstName, string StreetNo, string PostalCode)
	    {
            // Statement 1349 lists clients by up to six optional criteria; here the client number
            // parameter is named @ClientNumber, unlike @ClientNo in statement 1342.
            XQueryManager.XQueryStatement Statement = QueryManager.GetStatement(1349);

            SqlDataAdapter da = new SqlDataAdapter(Statement.m_XQueryCommand);

            SqlParameter param = Statement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@ClientNumber";
            param.SqlDbType = SqlDbType.VarChar;
            // Null or empty text becomes DBNull, in the same way for every criterion in this
            // method.
            if (ClientNo == null || ClientNo.Length == 0)
            {
                param.Value = DBNull.Value;
            }
            else
            {
                param.Value = ClientNo;
            }
            Statement.m_XQueryCommand.Parameters.Add(param);

            param = Statement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@FirstName";
            param.SqlDbType = SqlDbType.VarChar;
            if (FirstName == null || FirstName.Length == 0)
            {
                param.Value = DBNull.Value;
            }
            else
            {
                param.Value = FirstName;
            }
            Statement.m_XQueryCommand.Parameters.Add(param);

            param = Statement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@LastName";
            param.SqlDbType = SqlDbType.VarChar;
            if (LastName == null || LastName.Length == 0)
            {
                param.Value = DBNull.Value;
            }
            else
            {
                param.Value = LastName;
            }
            Statement.m_XQueryCommand.Parameters.Add(param);

            param = Statement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@PhoneNumber";
            param.SqlDbType = SqlDbType.VarChar;
            if (PhoneNumber == null || PhoneNumber.Length == 0)
            {
                param.Value = DBNull.Value;
            }
            else
            {
                param.Value = PhoneNumber;
            }
            Statement.m_XQueryCommand.Parameters.Add(param);

            param = Statement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@StreetNo";
            param.SqlDbType = SqlDbType.VarChar;
            if (StreetNo == null || StreetNo.Length == 0)
            {
                param.Value = DBNull.Value;
            }
            else
            {
                param.Value = StreetNo;
            }
            Statement.m_XQueryCommand.Parameters.Add(param);

            param = Statement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@PostalCode";
            param.SqlDbType = SqlDbType.VarChar;
            if (PostalCode == null || PostalCode.Length == 0)
            {
                param.Value = DBNull.Value;
            }
            else
            {
                param.Value = PostalCode;
            }
            Statement.m_XQueryCommand.Parameters.Add(param);

            SqlCommandBuilder cb = new SqlCommandBuilder(da);
            DataSet ds = new DataSet();
            ds.DataSetName = "Klanten";
            //--- process query 
            da.Fill(ds, "Klanten");
            da.Dispose();

            QueryManager.Dispose();

            return ds;
	    }

	    public	DataSet	GetKlanten()
	    {
            // Statement 1316 takes no parameters; its rows are filled into the "Klanten" table.
            XQueryManager.XQueryStatement Statement = QueryManager.GetStatement(1316);

            SqlDataAdapter da = new SqlDataAdapter(Statement.m_XQueryCommand);
            SqlCommandBuilder cb = new SqlCommandBuilder(da);
            DataSet ds = new DataSet();
            ds.DataSetName = "Klanten";
            //--- process query 
            da.Fill(ds, "Klanten");
            da.Dispose();

            QueryManager.Dispose();

            return ds;
	    }

        public DataSet GetTransferRequestClients(bool IncludeDeleteds)
        {
            // Statement 1347 is filled the same way as GetKlanten, and no parameters are added to
            // its command.
            XQueryManager.XQueryStatement Statement = QueryManager.GetStatement(1347);

            SqlDataAdapter da = new SqlDataAdapter(Statement.m_XQueryCommand);
            SqlCommandBuilder cb = new SqlCommandBuilder(da);
            DataSet ds = new DataSet();
            ds.DataSetName = "Klanten";
            //--- process query 
            da.Fill(ds, "Klanten");
            da.Dispose();

            QueryManager.Dispose();

            return ds;
        }

        public int ClientDefaultSelection()
        {
            XQueryManager.XQueryStatement Statement;
            SqlDataReader dr;

            // Stays 0 when the statement returns no row or a NULL value.
            int nDefaultSelection = 0;

            // Statement 1357 takes no parameters; only its first row is read.
            Statement = QueryManager.GetStatement(1357);

            dr = Statement.m_XQueryCommand.ExecuteReader();

            // Read() is checked first, so IsDBNull is only evaluated when a row exists.
            if (dr.Read() && !dr.IsDBNull(dr.GetOrdinal("ClientDefaultSelection")))
            {
                // The unboxing cast needs an int column; a column of another numeric type would
                // throw InvalidCastException here.
                int nValue = (int)dr["ClientDefaultSelection"];

                nDefaultSelection = nValue;
            }
            dr.Close();

            QueryManager.Dispose();

            return nDefaultSelection;
        }

        public DataSet    GetRentalClients(bool IncludeDeleteds)
        {
            // Statement 1364 is filled the same way as GetKlanten, and no parameters are added to
            // its command.
            XQueryManager.XQueryStatement Statement = QueryManager.GetStatement(1364);

            SqlDataAdapter da = new SqlDataAdapter(Statement.m_XQueryCommand);
            SqlCommandBuilder cb = new SqlCommandBuilder(da);
            DataSet ds = new DataSet();
            ds.DataSetName = "Klanten";
            //--- process query 
            da.Fill(ds, "Klanten");
            da.Dispose();

            QueryManager.Dispose();

            return ds;
        }

        public void UpdOSTClient(bool BoClientOnly)
        {
            // Statement 1361 writes the in-memory fields of this object; the set properties are
            // the only input apart from BoClientOnly.
            XQueryManager.XQueryStatement Statement = QueryManager.GetStatement(1361);

            SqlDataReader dr;
            SqlParameter param;

            param = Statement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@ClientId";
            param.SqlDbType = SqlDbType.Int;
            // The client id goes through the ClientId property and is not mapped to DBNull, so an
            // unset object sends -1.
            param.Value = ClientId;
            Statement.m_XQueryCommand.Parameters.Add(param);

            param = Statement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@FirstName";
            param.SqlDbType = SqlDbType.VarChar;
            // Null or empty strings become DBNull, so clearing a property and calling this method
            // writes NULL for that column.
            if (sFirstName == null || sFirstName.Length == 0)
            {
                param.Value = DBNull.Value;
            }
            else
            {
                param.Value = sFirstName;
            }
            Statement.m_XQueryCommand.Parameters.Add(param);

            param = Statement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@LastName";
            param.SqlDbType = SqlDbType.VarChar;
            if (sLastName == null || sLastName.Length == 0)
            {
                param.Value = DBNull.Value;
            }
            else
            {
                param.Value = sLastName;
            }
            Statement.m_XQueryCommand.Parameters.Add(param);

            param = Statement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@PhoneNumber";
            param.SqlDbType = SqlDbType.VarChar;
            if (sPhoneNumber == null || sPhoneNumber.Length == 0)
            {
                param.Value = DBNull.Value;
            }
            else
            {
                param.Value = sPhoneNumber;
            }
            Statement.m_XQueryCommand.Parameters.Add(param);

            param = Statement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@BirthDate";
            param.SqlDbType = SqlDbType.DateTime;
            // DateTime.MinValue cannot be stored in a SQL Server datetime column, whose range
            // starts in 1753, so the "no birth date" sentinel must be turned into DBNull.
            if (dBirthDate == DateTime.MinValue)
            {
                param.Value = DBNull.Value;
            }
            else
            {
                param.Value = dBirthDate;
            }
            Statement.m_XQueryCommand.Parameters.Add(param);

            param = Statement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@StreetNo";
            param.SqlDbType = SqlDbType.VarChar;
            if (sStreetNo == null || sStreetNo.Length == 0)
            {
                param.Value = DBNull.Value;
            }
            else
            {
                param.Value = sStreetNo;
            }
            Statement.m_XQueryCommand.Parameters.Add(param);

            param = Statement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@StreetName";
            param.SqlDbType = SqlDbType.VarChar;
            if (sStreetName == null || sStreetName.Length == 0)
            {
                param.Value = DBNull.Value;
            }
            else
            {
                param.Value = sStreetName;
            }
            Statement.m_XQueryCommand.Parameters.Add(param);

            param = Statement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@CityId";
            param.SqlDbType = SqlDbType.Int;
            // The -1 sentinel from the constructor or from CityId becomes NULL; any other number
            // is sent unchanged.
            if (nCityId == -1)
            {
                param.Value = DBNull.Value;
            }
            else
            {
                param.Value = nCityId;
            }
            Statement.m_XQueryCommand.Parameters.Add(param);

            param = Statement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@PostalCode";
            param.SqlDbType = SqlDbType.VarChar;
            if (sPostalCode == null || sPostalCode.Length == 0)
            {
                param.Value = DBNull.Value;
            }
            else
            {
                param.Value = sPostalCode;
            }
            Statement.m_XQueryCommand.Parameters.Add(param);

            param = Statement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@Email";
            param.SqlDbType = SqlDbType.VarChar;
            if (sEmail == null || sEmail.Length == 0)
            {
                param.Value = DBNull.Value;
            }
            else
            {
                param.Value = sEmail;
            }
            Statement.m_XQueryCommand.Parameters.Add(param);

            param = Statement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@SalutationId";
            param.SqlDbType = SqlDbType.Int;
            // The -1 sentinel for salutation becomes NULL, matching the CityId rule.
            if (nSalutationId == -1)
            {
                param.Value = DBNull.Value;
            }
            else
            {
                param.Value = nSalutationId;
            }
            Statement.m_XQueryCommand.Parameters.Add(param);

            //------------------------------------------------
            // ADDITIONAL COLUMNS BECAUSE OF SCHEMA-EXTENSION
            //
            param = Statement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@IsBlocked";
            param.SqlDbType = SqlDbType.VarChar;
            // A flag that was never loaded or set is written as "F", so the client is stored as
            // not blocked rather than as NULL.
            if (sIsBlocked == null || sIsBlocked.Length == 0)
            {
                param.Value = "F";
            }
            else
            {
                param.Value = sIsBlocked;
            }
            Statement.m_XQueryCommand.Parameters.Add(param);

            param = Statement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@BlockedReason";
            param.SqlDbType = SqlDbType.VarChar;
            // An empty reason, which LoadLocalData produces for NULL columns, is written back as
            // NULL.
            if (sBlockedReason == null || sBlockedReason.Length == 0)
            {
                param.Value = DBNull.Value;
            }
            else
            {
                param.Value = sBlockedReason;
            }
            Statement.m_XQueryCommand.Parameters.Add(param);

            param = Statement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@IdCardNumber";
            param.SqlDbType = SqlDbType.VarChar;
            if (sIdCardNumber == null || sIdCardNumber.Length == 0)
            {
                param.Value = DBNull.Value;
            }
            else
            {
                param.Value = sIdCardNumber;
            }
            Statement.m_XQueryCommand.Parameters.Add(param);

            //------------------------------------------------

            //------------------------------------------------
            // PARAMETER @BoClientOnly FOR DERIVED MODULES    
            // 

            param = Statement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@BoClientOnly";
            param.SqlDbType = SqlDbType.VarChar;
            // The bool is sent as the same "T"/"F" text convention used for IsBlocked.
            param.Value = (BoClientOnly == true ? "T" : "F");
            Statement.m_XQueryCommand.Parameters.Add(param);

            //------------------------------------------------


            dr = null;
            // The try/finally closes the reader and disposes QueryManager even if ExecuteReader or
            // Read throws.
            try
            {
                dr = Statement.m_XQueryCommand.ExecuteReader();

                // SHOULD RETURN EMPTY ROWSET
                dr.Read();
            }
            finally
            {
                // dr is still null when ExecuteReader throws, so the check avoids a
                // NullReferenceException inside the finally block.
                if (dr != null)
                {
                    dr.Close();
                }

                QueryManager.Dispose();
            }
        }

        public void UpdOSTClient()
        {
            UpdOSTClient(false);
        }

        public void RemoveBlocking()
        {
            // Statement 1730 takes only the client id and is run as a non-query.
            XQueryManager.XQueryStatement Statement = QueryManager.GetStatement(1730);

            SqlParameter param;

            param = Statement.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@ClientId";
            param.SqlDbType = SqlDbType.Int;
            // Reads nClientId directly, so ClientId must be set before the call.
            param.Value = nClientId;
            Statement.m_XQueryCommand.Parameters.Add(param);

            try
            {
                // Only the database is changed; sIsBlocked in memory keeps its old value, so
                // IsBlocked may still return true until LoadLocalData runs again.
                Statement.m_XQueryCommand.ExecuteNonQuery();
            }
            finally
            {
                // QueryManager is disposed whether or not ExecuteNonQuery throws.
                QueryManager.Dispose();
            }
        }

        #endregion
	
    }
}
