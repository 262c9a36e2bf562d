/*
 * Holds one inventory reason (id, system code, deleted flag, description) and fills it from the
 * database through prepared statements taken from QueryManager. It can also return the reasons as
 * a DataSet. Each load method reads the key fields already set on the object, binds them as SQL
 * parameters and copies the first returned row into the fields, mapping NULL columns to -1 or
 * null. It then returns whether a row was found. The language id is an input to every query except
 * the system-code lookup, and no load method ever changes it. On the normal path each method ends
 * by calling QueryManager.Dispose, after closing its reader where it opens one.
 */
#region Using directives
using System;
using System.Data;
using System.Data.SqlClient;

using LORROLIO.Support.DataLayer;
using LORROLIO.Support.DataLayer.QueryManager;
#endregion

namespace StoreManApp.DataLayer
{
	#region DlInventoryReason

    /// <summary>
    /// Represents entity inventoryreason.
    /// </summary>
	public class DlInventoryReason : DataObjectBaseForms
	{
		#region Fields
        /// <summary>
        /// Key used by LoadById. The value -1 means no reason is loaded, both after construction
        /// and after a lookup that finds no row.
        /// </summary>
        private int nInventoryReasonId;
        /// <summary>
        /// Key used by LoadBySystemCode; any load that finds a row overwrites it with the value
        /// from that row.
        /// </summary>
        private string sInventoryReasonSystemCode;
        /// <summary>
        /// Deleted flag kept as the raw string from the IsDeleted column. It is null when the
        /// column is NULL or no row was found.
        /// </summary>
        private string sIsDeleted;
        private string sInventoryReasonDesc;
        /// <summary>
        /// Language of the description. Set it through LanguageId before calling LoadById,
        /// LoadDefaultInventoryReason or GetReasonDS; none of them writes it.
        /// </summary>
        private int nLanguageId;
		#endregion

		#region Constructor and destructor

        /// <summary>
        /// Creates a new instance of the <see cref="DlInventoryReason"/> class.
        /// </summary>
		public DlInventoryReason()
		{
            // -1 and null mark an empty object, and the load methods reset the fields to these
            // same values when no row comes back.
            nInventoryReasonId = -1;
            sInventoryReasonSystemCode = null;
            sIsDeleted = null;
            sInventoryReasonDesc = null;
            nLanguageId = -1;
		}
		#endregion

		#region Fields

        /// <summary>
        /// Gets or sets <see cref="DlInventoryReason.InventoryReasonDesc"/>.
        /// </summary>
        public string InventoryReasonDesc  { get { return sInventoryReasonDesc;  } set { sInventoryReasonDesc = value; } }
        public int InventoryReasonId  { get { return nInventoryReasonId;  } set { nInventoryReasonId = value; } }
        public string InventoryReasonSystemCode  { get { return sInventoryReasonSystemCode;  } set { sInventoryReasonSystemCode = value; } }
        public string IsDeleted  { get { return sIsDeleted;  } set { sIsDeleted = value; } }
		#endregion

        #region Persistence

        /// <summary>
        /// Looks up the reason with id InventoryReasonId in language LanguageId, so both must be
        /// set first. It returns true and copies the first row into the fields. Otherwise it
        /// returns false and resets the id, code, deleted flag and description, leaving the
        /// language id as it was.
        /// </summary>
        public bool LoadById()
        {
            bool result;

            result = true;

            // The statement comes prepared from QueryManager, and the parameter names added below
            // must match the names it expects.
            XQueryManager.XQueryStatement   oCmd = QueryManager.GetStatement(1166); 

            SqlParameter oParam;

            oParam = oCmd.m_XQueryCommand.CreateParameter();
            oParam.ParameterName = "@InventoryReasonId";
            oParam.SqlDbType     = SqlDbType.Int;
            oParam.Value         = nInventoryReasonId;
            oCmd.m_XQueryCommand.Parameters.Add(oParam);

            oParam = oCmd.m_XQueryCommand.CreateParameter();
            oParam.ParameterName = "@LanguageId";
            oParam.SqlDbType     = SqlDbType.Int;
            oParam.Value         = nLanguageId;
            oCmd.m_XQueryCommand.Parameters.Add(oParam);

            SqlDataReader oReader;

            oReader = oCmd.m_XQueryCommand.ExecuteReader();
                    
            // Only the first row is read; any further rows are ignored.
            if ( oReader.Read() )
            {
                // Each column is checked with IsDBNull before the cast, because casting
                // DBNull.Value to int or string throws. A NULL id becomes -1 and a NULL text
                // becomes null.
                if ( oReader.IsDBNull(oReader.GetOrdinal("InventoryReasonId")) )
                {
                    nInventoryReasonId = -1; 
                }
                else
                {
                    nInventoryReasonId = (int)oReader["InventoryReasonId"];
                }

                if ( oReader.IsDBNull(oReader.GetOrdinal("InventoryReasonSystemCode")) )
                {
                    sInventoryReasonSystemCode = null; 
                }
                else
                {
                    sInventoryReasonSystemCode = (string)oReader["InventoryReasonSystemCode"];
                }

                if ( oReader.IsDBNull(oReader.GetOrdinal("IsDeleted")) )
                {
                    sIsDeleted = null; 
                }
                else
                {
                    sIsDeleted = (string)oReader["IsDeleted"];
                }
            
                if ( oReader.IsDBNull(oReader.GetOrdinal("InventoryReasonDesc")) )
                {
                    sInventoryReasonDesc = null; 
                }
                else
                {
                    sInventoryReasonDesc = (string)oReader["InventoryReasonDesc"];
                }
            
                result = true;
            }
            else
            {
                nInventoryReasonId = -1; 
                sInventoryReasonDesc = null; 
         
                sInventoryReasonSystemCode = null; 
         
                sIsDeleted = null; 
                result = false;
            }

            oReader.Close();

            QueryManager.Dispose();

            return result;
        }


        /// <summary>
        /// Loads the reason the query returns for LanguageId alone; InventoryReasonId is not sent.
        /// All four reason fields are overwritten from the first row. If no row comes back, it
        /// returns false with id -1 and code and deleted flag null. The description becomes an
        /// empty string, not null as in LoadById.
        /// </summary>
        public bool LoadDefaultInventoryReason()
        {
            bool result;

            result = true;

            XQueryManager.XQueryStatement   oCmd = QueryManager.GetStatement(1310); 

            SqlParameter oParam;
            oParam = oCmd.m_XQueryCommand.CreateParameter();
            oParam.ParameterName = "@LanguageId";
            oParam.SqlDbType     = SqlDbType.Int;
            oParam.Value         = nLanguageId;
            oCmd.m_XQueryCommand.Parameters.Add(oParam);

            SqlDataReader oReader;

            oReader = oCmd.m_XQueryCommand.ExecuteReader();
                    
            if ( oReader.Read() )
            {
                if ( oReader.IsDBNull(oReader.GetOrdinal("InventoryReasonId")) )
                {
                    nInventoryReasonId = -1; 
                }
                else
                {
                    nInventoryReasonId = (int)oReader["InventoryReasonId"];
                }

                if ( oReader.IsDBNull(oReader.GetOrdinal("InventoryReasonSystemCode")) )
                {
                    sInventoryReasonSystemCode = null; 
                }
                else
                {
                    sInventoryReasonSystemCode = (string)oReader["InventoryReasonSystemCode"];
                }

                if ( oReader.IsDBNull(oReader.GetOrdinal("InventoryReasonDesc")) )
                {
                    sInventoryReasonDesc = null; 
                }
                else
                {
                    sInventoryReasonDesc = (string)oReader["InventoryReasonDesc"];
                }

                if ( oReader.IsDBNull(oReader.GetOrdinal("IsDeleted")) )
                {
                    sIsDeleted = null; 
                }
                else
                {
                    sIsDeleted = (string)oReader["IsDeleted"];
                }
            
                result = true;
            }
            else
            {
                nInventoryReasonId = -1; 
         
                sInventoryReasonSystemCode = null; 
                sInventoryReasonDesc = ""; 
         
                sIsDeleted = null; 
                result = false;
            }

            oReader.Close();

            QueryManager.Dispose();

            return result;
        }

        /// <summary>
        /// Looks up a reason by InventoryReasonSystemCode, which must be set first; LanguageId is
        /// not sent. Only id, system code and deleted flag are read. InventoryReasonDesc therefore
        /// keeps its earlier value, whether a row is found or not.
        /// </summary>
        public bool LoadBySystemCode()
        {
            bool result;

            result = true;

            XQueryManager.XQueryStatement   oCmd = QueryManager.GetStatement(1163); 

            SqlParameter oParam;

            oParam = oCmd.m_XQueryCommand.CreateParameter();
            oParam.ParameterName = "@SystemCode";
            oParam.SqlDbType     = SqlDbType.VarChar;
            oParam.Value         = sInventoryReasonSystemCode;
            oCmd.m_XQueryCommand.Parameters.Add(oParam);

            SqlDataReader oReader;

            oReader = oCmd.m_XQueryCommand.ExecuteReader();
                    
            if ( oReader.Read() )
            {
                if ( oReader.IsDBNull(oReader.GetOrdinal("InventoryReasonId")) )
                {
                    nInventoryReasonId = -1; 
                }
                else
                {
                    nInventoryReasonId = (int)oReader["InventoryReasonId"];
                }

                if ( oReader.IsDBNull(oReader.GetOrdinal("InventoryReasonSystemCode")) )
                {
                    sInventoryReasonSystemCode = null; 
                }
                else
                {
                    sInventoryReasonSystemCode = (string)oReader["InventoryReasonSystemCode"];
                }

                if ( oReader.IsDBNull(oReader.GetOrdinal("IsDeleted")) )
                {
                    sIsDeleted = null; 
                }
                else
                {
                    sIsDeleted = (string)oReader["IsDeleted"];
                }
            
                result = true;
            }
            else
            {
                // A miss also clears the system code that served as the key, so
                // InventoryReasonSystemCode must be set again before a retry.
                nInventoryReasonId = -1; 
         
                sInventoryReasonSystemCode = null; 
         
                sIsDeleted = null; 
                result = false;
            }

            oReader.Close();

            QueryManager.Dispose();

            return result;
        }

        #endregion

        #region Properties

        public int LanguageId  { get { return nLanguageId;  } set { nLanguageId = value; } }

        #endregion

        /// <summary>
        /// Gets the inventory reasons as a data set with the table "Reasons".
        /// </summary>
        /// <param name="IncludeDeleteds">true to include deleted reasons.</param>
        public DataSet GetReasonDS( bool IncludeDeleteds)
        {
            // Returns the rows the query gives for LanguageId in a new DataSet named Reasons,
            // holding one table also named Reasons, filled by a SqlDataAdapter over the prepared
            // command.
            XQueryManager.XQueryStatement   oCmd = 
                 QueryManager.GetStatement(1165);



            SqlParameter oParam;
            oParam = oCmd.m_XQueryCommand.CreateParameter();
            oParam.ParameterName = "@LanguageId";
            oParam.SqlDbType     = SqlDbType.Int;
            oParam.Value         = nLanguageId;
            oCmd.m_XQueryCommand.Parameters.Add(oParam);

            oParam = oCmd.m_XQueryCommand.CreateParameter();
            oParam.ParameterName = "@IncludeDeleteds";
            oParam.SqlDbType     = SqlDbType.Char;

            // The flag goes to the query as a single character: true sends 'T' and false sends
            // 'F'.
            if (IncludeDeleteds)
            {
                oParam.Value = 'T';
            }
            else
            {
                oParam.Value = 'F';
            }
            oCmd.m_XQueryCommand.Parameters.Add(oParam);

            SqlDataAdapter da;
            SqlCommandBuilder cb;
            DataSet ds;

            da = new SqlDataAdapter(oCmd.m_XQueryCommand);
            cb = new SqlCommandBuilder(da);


            // Create a DataSet.
            ds = new DataSet();
            ds.DataSetName = "Reasons";
            // Fill the DataSet.
            da.Fill(ds, "Reasons");

            // Dispose runs only after Fill has copied every row into the DataSet, and the DataSet
            // stays usable without the command.
            QueryManager.Dispose();

            return ds;

        }


	}
	#endregion

}
