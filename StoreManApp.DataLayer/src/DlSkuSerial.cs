/*
 * Looks up a SKU serial by its SKU number. The number set beforehand is bound to a prepared
 * statement from QueryManager. The first returned row fills the serial id, SKU id and preferred
 * alias id, with NULL columns mapped to -1. A try/finally closes the reader and disposes
 * QueryManager even when the query or a cast throws.
 */
#region Using directives

using System.Data;
using System.Data.SqlClient;

using LORROLIO.Support.DataLayer;
using LORROLIO.Support.DataLayer.QueryManager;
#endregion

namespace StoreManApp.DataLayer
{
	#region DlSkuSerial

    /// <summary>
    /// Represents entity skuserial.
    /// </summary>
	public class DlSkuSerial : DataObjectBaseForms
	{
        #region Fields
        private int    skuSerialId;
        private int    skuId;
        private string skuNumber;
        /// <summary>
        /// The constructor does not set this field, so it starts at the int default 0 rather than
        /// -1 until a lookup runs.
        /// </summary>
        private int    nPreferredSkuAliasId;
		#endregion
		#region Constructor and destructor

        /// <summary>
        /// Creates a new instance of the <see cref="DlSkuSerial"/> class.
        /// </summary>
        public DlSkuSerial()
		{
            this.skuSerialId = -1;
            this.skuId = -1;
            this.skuNumber = null;
		}
		#endregion

        #region Properties

        /// <summary>
        /// Gets or sets skuserialId.
        /// </summary>
        public int SkuSerialId { get { return this.skuSerialId; } set { this.skuSerialId = value; } }
        public int SkuId { get { return this.skuId; } set { this.skuId = value; } }
        public string SkuNumber { get { return this.skuNumber; } set { this.skuNumber = value; } }
        public int PreferredSkuAliasId { get { return (nPreferredSkuAliasId); } set { nPreferredSkuAliasId = value; } }
        #endregion
        #region Persistence

        /// <summary>
        /// Loads the serial identified by <see cref="SkuNumber"/>.
        /// </summary>
        /// <returns>true if the serial was found, false otherwise</returns>
        public bool LoadBySkuNumber()
        {

            bool result;

            result = true;

            // The SKU number is the only input. A successful lookup leaves it unchanged, because
            // no number column is read back from the row.
            XQueryManager.XQueryStatement oCmd = QueryManager.GetStatement(1713);

            SqlParameter oParam;

            oParam = oCmd.m_XQueryCommand.CreateParameter();
            oParam.ParameterName = "@SkuNumber";
            oParam.SqlDbType     = SqlDbType.VarChar;
            oParam.Value         = skuNumber;
            oCmd.m_XQueryCommand.Parameters.Add(oParam);
            SqlDataReader oReader = null;

            try
            {
            oReader = oCmd.m_XQueryCommand.ExecuteReader();

            if (oReader.Read())
            {
                // IsDBNull is checked before each cast, since casting DBNull.Value to int throws;
                // a NULL becomes -1.
                if (oReader.IsDBNull(oReader.GetOrdinal("SkuSerialId")))
                {
                    this.skuSerialId = -1;
                }
                else
                {
                    this.skuSerialId = (int)oReader["SkuSerialId"];
                }

                if (oReader.IsDBNull(oReader.GetOrdinal("SkuId")))
                {
                    this.skuId = -1;
                }
                else
                {
                    this.skuId = (int)oReader["SkuId"];
                }

                if (oReader.IsDBNull(oReader.GetOrdinal("PreferredSkuAliasId")))
                {
                    this.nPreferredSkuAliasId = -1;
                }
                else
                {
                    this.nPreferredSkuAliasId = (int)oReader["PreferredSkuAliasId"];
                }

                result = true;
            }
            else
            {
                // A miss clears every field, including the SKU number used as the key, so
                // SkuNumber reads null afterwards and must be set again before a retry.
                this.skuSerialId = -1;
                this.skuId = -1;
                this.skuNumber = null;
                this.nPreferredSkuAliasId = -1;
                result = false;
            }
            }
            finally
            {
            // oReader is still null here if ExecuteReader threw, which is why it starts as null
            // and is checked before Close.
            if (oReader != null)
                oReader.Close();

            QueryManager.Dispose();
            }

            return result;
        }

        #endregion
	}

	#endregion

}
