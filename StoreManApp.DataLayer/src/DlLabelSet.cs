/*
 * Holds one label set (id, code, description, deleted flag) and fills it with LoadById. The id set
 * beforehand is bound to a prepared statement from QueryManager, and the first returned row is
 * copied into the fields with NULL columns mapped to -1 or null. When nothing matches, the object
 * is reset to that empty state and false is returned.
 */
#region Using directives
using System.Data;
using System.Data.SqlClient;

using LORROLIO.Support.DataLayer;
using LORROLIO.Support.DataLayer.QueryManager;

#endregion

namespace StoreManApp.DataLayer
{
	#region DlLabelSet

    /// <summary>
    /// Represents entity labelset.
    /// </summary>
	public class DlLabelSet : DataObjectBaseForms
	{
        
		#region Fields

        /// <summary>
        /// Key for LoadById. The value -1, set by the constructor and after a failed lookup, means
        /// no label set is loaded.
        /// </summary>
        private int nLabelSetId;
        private string sLabelSetCode;
        private string sLabelSetDesc;
        /// <summary>
        /// Deleted flag kept as the raw string from the IsDeleted column.
        /// </summary>
        private string sIsDeleted;
        
		#endregion

		#region Constructor and destructor

        /// <summary>
        /// Creates a new instance of the <see cref="DlLabelSet"/> class.
        /// </summary>
        public DlLabelSet()
		{
            nLabelSetId = -1;
            sLabelSetCode = null;
            sLabelSetDesc = null;
            sIsDeleted = null;
		}
		#endregion
        #region Persistence
        /// <summary>
        /// Loads the label set identified by <see cref="LabelSetId"/>.
        /// </summary>
        /// <returns>true if the label set was found, false otherwise</returns>
        public bool LoadById()
        {
            bool result;

            result = true;

            // Only LabelSetId is sent, and the first row read overwrites every field, the id
            // included.
            XQueryManager.XQueryStatement   oCmd = QueryManager.GetStatement(6709); 

            SqlParameter oParam;

            oParam = oCmd.m_XQueryCommand.CreateParameter();
            oParam.ParameterName = "@LabelSetId";
            oParam.SqlDbType     = SqlDbType.Int;
            oParam.Value         = nLabelSetId;
            oCmd.m_XQueryCommand.Parameters.Add(oParam);
            SqlDataReader oReader;

            oReader = oCmd.m_XQueryCommand.ExecuteReader();
                    
            if (oReader.Read())
            {
                // Each IsDBNull check comes before the cast, since casting DBNull.Value to int or
                // string throws.
                if (oReader.IsDBNull(oReader.GetOrdinal("LabelSetId")))
                {
                    nLabelSetId = -1;
                }
                else
                {
                    nLabelSetId = (int)oReader["LabelSetId"];
                }

                if (oReader.IsDBNull(oReader.GetOrdinal("LabelSetCode")))
                {
                    sLabelSetCode = null;
                }
                else
                {
                    sLabelSetCode = (string)oReader["LabelSetCode"];
                }

                if (oReader.IsDBNull(oReader.GetOrdinal("LabelSetDesc")))
                {
                    sLabelSetDesc = null;
                }
                else
                {
                    sLabelSetDesc = (string)oReader["LabelSetDesc"];
                }

                if (oReader.IsDBNull(oReader.GetOrdinal("IsDeleted")))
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
                // A miss also clears the id that served as the key, so LabelSetId must be set
                // again before another lookup.
                nLabelSetId = -1;      
                sLabelSetCode = null;  
                sLabelSetDesc = null;  
                sIsDeleted = null;
                result = false;
            }

            oReader.Close();

            QueryManager.Dispose();

            return result;
        }

        #endregion
		#region Properties

        public int LabelSetId { get { return nLabelSetId; } set { nLabelSetId = value; } }
        public string LabelSetCode { get { return sLabelSetCode; } set { sLabelSetCode = value; } }
        public string LabelSetDesc { get { return sLabelSetDesc; } set { sLabelSetDesc = value; } }
        public string IsDeleted { get { return sIsDeleted; } set { sIsDeleted = value; } }

		#endregion

	}

	#endregion
}
