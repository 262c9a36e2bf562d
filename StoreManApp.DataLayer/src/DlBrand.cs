/*
 * Reads brand rows through numbered statements fetched from the inherited QueryManager, either
 * filling this object's properties from one row or returning whole result sets as a DataSet. Every
 * method follows the same path: get the statement, attach named SqlParameters to its command, and
 * execute it. It then closes the reader or fills the DataSet, and calls QueryManager.Dispose last.
 * Boolean filters travel as the single characters 'T' or 'F', and inside the object an id of -1 or
 * a null string marks a missing value.
 */
namespace StoreManApp.DataLayer
{
    using System.Data.SqlClient;

    /// <summary>
    ///		Summary description for DlBrand.
    /// </summary>
    public class DlBrand :LORROLIO.Support.DataLayer.DataObjectBaseForms
    {
        #region Data declaration
        /// <summary>
        /// Key used by LoadById; -1 means no brand is loaded or the lookup found nothing.
        /// </summary>
        private int brandId;
        private string brandName;
        private string brandCode;
        private string sIsDeleted;
        #endregion

        /// <summary>
        /// Starts in the same empty state that LoadById restores when no row matches: id -1, name
        /// and code null.
        /// </summary>
        public DlBrand()
        {
            brandId = -1;
            brandName = null;
            brandCode = null;
        }

		#region Public properties
		public int BrandId		{get{return brandId;}set{brandId=value;}}
		public string BrandName		{get{return brandName;}set{brandName=value;}}
		public string BrandCode		{get{return brandCode;}set{brandCode=value;}}

		public string IsDeleted		{get{return sIsDeleted;}set{sIsDeleted=value;}}
        #endregion

        #region Public methods
        /// <summary>
        /// Looks up the brand whose id is in BrandId, so that property must be set first. On a
        /// match it copies BrandId, BrandName and BrandCode from the row, turning DB nulls into -1
        /// or null, and returns true. With no row it resets those three and returns false.
        /// IsDeleted is not touched either way.
        /// </summary>
        public bool LoadById()
        {
            bool lfRetValue = true;
            LORROLIO.Support.DataLayer.QueryManager.XQueryManager.XQueryStatement cmd = this.QueryManager.GetStatement(1076);
            SqlParameter paramBrandId = cmd.m_XQueryCommand.CreateParameter();
            paramBrandId.ParameterName = "@BrandId";
            paramBrandId.SqlDbType = System.Data.SqlDbType.Int;
            paramBrandId.Value = brandId;
            cmd.m_XQueryCommand.Parameters.Add(paramBrandId);
            // Only the first row is read; any further rows are dropped when the reader is closed.
            SqlDataReader myReader = cmd.m_XQueryCommand.ExecuteReader();
            if (myReader.Read())
            {
                if (myReader.IsDBNull(myReader.GetOrdinal("BrandId")))
                    BrandId = -1;
                else
	                BrandId = (int)myReader["BrandId"];

                if (myReader.IsDBNull(myReader.GetOrdinal("BrandName")))
                    BrandName = null;
                else
	                BrandName = (string)myReader["BrandName"];

                if (myReader.IsDBNull(myReader.GetOrdinal("BrandCode")))
                    BrandCode = null;
                else
	                BrandCode = (string)myReader["BrandCode"];

                lfRetValue = true;
            }
            else
            {
                    BrandId = -1;
                    BrandName = null;
                    BrandCode = null;

                lfRetValue = false;
            }

            myReader.Close();
            this.QueryManager.Dispose();

            return lfRetValue;
        }

        public System.Data.DataSet GetBrandsDS(bool IncludeDeleteds)
        {
            LORROLIO.Support.DataLayer.QueryManager.XQueryManager.XQueryStatement cmd = this.QueryManager.GetStatement(1075);
            SqlParameter paramIncludeDeleteds = cmd.m_XQueryCommand.CreateParameter();
            paramIncludeDeleteds.ParameterName = "@IncludeDeleteds";
            paramIncludeDeleteds.SqlDbType = System.Data.SqlDbType.Char;
            if (IncludeDeleteds)
                paramIncludeDeleteds.Value = 'T';
            else
                paramIncludeDeleteds.Value = 'F';
            cmd.m_XQueryCommand.Parameters.Add(paramIncludeDeleteds);
            // The adapter runs the prepared command as its select command, so the parameter has to
            // be on the command before Fill.
            SqlDataAdapter adapter = new SqlDataAdapter(cmd.m_XQueryCommand);
            SqlCommandBuilder cmdBuilder = new SqlCommandBuilder(adapter);
            System.Data.DataSet ds = new System.Data.DataSet();
            ds.DataSetName = "Brands";
            adapter.Fill(ds, "Brands");
            this.QueryManager.Dispose();
            return ds;
		}

        public System.Data.DataSet LoadByCriteria(string sBrand, string sModel, string sMDSENumber, string sCharValue, int nCharTypeId, int nLanguageId, bool IncludeDeleteds)
        {
            LORROLIO.Support.DataLayer.QueryManager.XQueryManager.XQueryStatement cmd = this.QueryManager.GetStatement(1150);
            SqlParameter param = cmd.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@brandname";
            param.SqlDbType = System.Data.SqlDbType.VarChar;
            if (sBrand==string.Empty)			param.Value = System.DBNull.Value;
            else								param.Value = sBrand;
            cmd.m_XQueryCommand.Parameters.Add(param);

            param = cmd.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@modelname";
            param.SqlDbType = System.Data.SqlDbType.VarChar;
            if (sModel==string.Empty)			param.Value = System.DBNull.Value;
            else								param.Value = sModel;
            cmd.m_XQueryCommand.Parameters.Add(param);

            param = cmd.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@mdsenumber";
            param.SqlDbType = System.Data.SqlDbType.VarChar;
            if (sMDSENumber==string.Empty)			param.Value = System.DBNull.Value;
            else									param.Value = sMDSENumber;
            cmd.m_XQueryCommand.Parameters.Add(param);

            param = cmd.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@charvalue";
            param.SqlDbType = System.Data.SqlDbType.VarChar;
            if (sCharValue==string.Empty)			param.Value = System.DBNull.Value;
            else									param.Value = sCharValue;
            cmd.m_XQueryCommand.Parameters.Add(param);

            param = cmd.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@chartypeid";
            param.SqlDbType = System.Data.SqlDbType.Int;
            param.Value = nCharTypeId;
            cmd.m_XQueryCommand.Parameters.Add(param);

            param = cmd.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@LanguageId";
            param.SqlDbType = System.Data.SqlDbType.Int;
            param.Value = nLanguageId;
            cmd.m_XQueryCommand.Parameters.Add(param);

            // Same 'T'/'F' encoding as GetBrandsDS.
            param = cmd.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@IncludeDeleteds";
            param.SqlDbType = System.Data.SqlDbType.Char;
            if (IncludeDeleteds)	param.Value = 'T';
            else					param.Value = 'F';
            cmd.m_XQueryCommand.Parameters.Add(param);

            System.Data.DataSet ds = new System.Data.DataSet();
            ds.DataSetName = "BrandSel";
            SqlDataAdapter adapter = new SqlDataAdapter(cmd.m_XQueryCommand);
            SqlCommandBuilder cmdBuilder = new SqlCommandBuilder(adapter);
            adapter.Fill(ds, "BrandSel");
            // The adapter is disposed before QueryManager.Dispose, after Fill has already copied
            // the rows into ds.
            adapter.Dispose();
            this.QueryManager.Dispose();
            return ds;
        }
		#endregion
    }
}
