/*
 * Reads model records. LoadById fills this object's model, brand and name fields from one row,
 * while GetModelDS and LoadByCriteria return DataSets for one brand or for a set of search
 * filters. Each method takes a numbered statement from the inherited QueryManager, binds
 * SqlParameters to its command, runs it and calls QueryManager.Dispose in a finally block. Boolean
 * filters reach the statement as the characters 'T' or 'F', and search strings equal to
 * String.Empty are sent as DBNull.
 */
using System;
using System.Data.SqlClient;
using LORROLIO.Support.DataLayer;
using LORROLIO.Support.DataLayer.QueryManager;

namespace StoreManApp.DataLayer
{
    /// <summary>
    /// Model Data Layer
    /// </summary>
    public class DlModel : DataObjectBaseForms
    {
        /// <summary>
        /// This is the key used by LoadById. -1 means nothing is loaded; it is set by the
        /// constructor, by a miss, or by a NULL ModelId column.
        /// </summary>
        private int modelId;
        /// <summary>
        /// The constructor does not set this field, so it holds 0 until the property is set or
        /// LoadById writes a value. LoadById writes -1 on a miss or for a NULL BrandId column.
        /// </summary>
        private int brandId;
        private string modelName;
        /// <summary>
        /// This field is exposed through IsDeleted but LoadById never reads or writes it, so it
        /// keeps whatever a caller assigned.
        /// </summary>
        private string sIsDeleted;

        public DlModel()
        {
            modelId = -1;
            modelName = null;
        }

        /// <summary>
        /// Gets and sets BrandId
        /// </summary>
        public int BrandId
        {
            set { brandId = value; }
            get { return brandId; }
        }
        /// <summary>
        /// Gets and sets ModelId
        /// </summary>
        public int ModelId
        {
            set { modelId = value; }
            get { return modelId; }
        }
        /// <summary>
        /// Gets and sets ModelName
        /// </summary>
        public string ModelName
        {
            set { modelName = value; }
            get { return modelName; }
        }
        /// <summary>
        /// Gets and sets IsDeleted Flag
        /// </summary>
        public string IsDeleted
        {
            set
            {
                sIsDeleted = value;
            }
            get
            {
                return sIsDeleted;
            }

        }


        /// <summary>
        /// Load record by primary key and fill all members
        /// </summary>
        public bool LoadById()
        {
            bool lResult = true;
            // Load configuration for this command
            XQueryManager.XQueryStatement oSqlCommand = QueryManager.GetStatement(1078);
            // Add parameter
            SqlParameter oParamModelId = oSqlCommand.m_XQueryCommand.CreateParameter();
            oParamModelId.ParameterName = "@ModelId";
            oParamModelId.SqlDbType = System.Data.SqlDbType.Int;
            // The key comes from the ModelId property, so set it before calling. Without that, the
            // constructor's -1 is sent.
            oParamModelId.Value = modelId;
            oSqlCommand.m_XQueryCommand.Parameters.Add(oParamModelId);
            // Execute
            SqlDataReader oDataReader = oSqlCommand.m_XQueryCommand.ExecuteReader();
            try
            {
            // Only the first row is read. A hit overwrites modelId, brandId and modelName and
            // returns true; a miss resets them to -1, -1 and null and returns false. IsDeleted is
            // left alone in both cases.
            if (oDataReader.Read())
            {
                // Copy from data reader to properties
                if (oDataReader.IsDBNull(oDataReader.GetOrdinal("ModelId")))
                {
                    modelId = -1;
                }
                else
                {
                    modelId = (int)(oDataReader["ModelId"]);
                }
                if (oDataReader.IsDBNull(oDataReader.GetOrdinal("BrandId")))
                {
                    brandId = -1;
                }
                else
                {
                    brandId = (int)(oDataReader["BrandId"]);
                }
                if (oDataReader.IsDBNull(oDataReader.GetOrdinal("ModelName")))
                {
                    modelName = null;
                }
                else
                {
                    modelName = (string)(oDataReader["ModelName"]);
                }
                lResult = true;
            }
            else
            {
                modelId = -1;
                brandId = -1;
                modelName = null;
                lResult = false;
            }
            }
            finally
            {
            // The finally block closes the reader and disposes the query manager even when a cast
            // on a column value throws.
            oDataReader.Close();
            QueryManager.Dispose();
            }

            return lResult;
        }

        /// <summary>
        /// Get all available Model records of a brand
        /// </summary>
        /// <returns>DataSet containing all available Model records</returns>
        public System.Data.DataSet GetModelDS(int BrandId, bool IncludeDeleteds)
        {
            // Load configuration for this command
            XQueryManager.XQueryStatement oSqlCommand = QueryManager.GetStatement(1077);
            // Create data adapter
            System.Data.SqlClient.SqlDataAdapter oDataAdapter = new System.Data.SqlClient.SqlDataAdapter(oSqlCommand.m_XQueryCommand);
            // Add parameter
            SqlParameter oParamBrandId = oSqlCommand.m_XQueryCommand.CreateParameter();
            oParamBrandId.ParameterName = "@BrandId";
            oParamBrandId.SqlDbType = System.Data.SqlDbType.Int;
            // BrandId here is the method argument, which hides the BrandId property; the object's
            // brandId field plays no part in this query.
            oParamBrandId.Value = BrandId;
            oSqlCommand.m_XQueryCommand.Parameters.Add(oParamBrandId);
            // Add parameter
            SqlParameter oParamIncludeDeleteds = oSqlCommand.m_XQueryCommand.CreateParameter();
            oParamIncludeDeleteds.ParameterName = "@IncludeDeleteds";
            oParamIncludeDeleteds.SqlDbType = System.Data.SqlDbType.Char;
            // IncludeDeleteds is sent as a single char, 'T' for true and 'F' for false, matching
            // the Char type set just above.
            if (IncludeDeleteds)
            {
                oParamIncludeDeleteds.Value = 'T';
            }
            else
            {
                oParamIncludeDeleteds.Value = 'F';
            }
            oSqlCommand.m_XQueryCommand.Parameters.Add(oParamIncludeDeleteds);
            // Execute
            System.Data.SqlClient.SqlCommandBuilder oSqlBuilder = new System.Data.SqlClient.SqlCommandBuilder(oDataAdapter);
            System.Data.DataSet oDataSet = new System.Data.DataSet();
            oDataSet.DataSetName = "Model";
            try
            {
                // Fill runs the command and puts the rows into a table named Model inside a
                // DataSet also named Model; callers look the table up under that name.
                oDataAdapter.Fill(oDataSet, "Model");
            }
            finally
            {
                oSqlBuilder.Dispose();
                oDataAdapter.Dispose();
                QueryManager.Dispose();
            }
            // Return
            return oDataSet;
        }

        /// <summary>
        /// Get all Model records that match the specified criteria
        /// </summary>
        /// <returns>DataSet containing all matched Model records</returns>
        public System.Data.DataSet LoadByCriteria(string sBrand
            , string sModel, string sMDSENumber, string sCharValue
            , int nCharTypeId, int nLanguageId, bool IncludeDeleteds)
        {
            // Load configuration for this command
            XQueryManager.XQueryStatement oSqlCommand = QueryManager.GetStatement(1151);

            // Add parameter
            SqlParameter oParamBrand = oSqlCommand.m_XQueryCommand.CreateParameter();
            oParamBrand.ParameterName = "@brandname";
            oParamBrand.SqlDbType = System.Data.SqlDbType.VarChar;
            // Each text filter that equals String.Empty is sent as DBNull, and any other string is
            // sent exactly as given. For example, sBrand "" becomes DBNull, while " " is sent as a
            // single space.
            if (sBrand == String.Empty)
            {
                oParamBrand.Value = System.DBNull.Value;
            }
            else
            {
                oParamBrand.Value = sBrand;
            }

            oSqlCommand.m_XQueryCommand.Parameters.Add(oParamBrand);

            // Add parameter
            SqlParameter oParamModel = oSqlCommand.m_XQueryCommand.CreateParameter();
            oParamModel.ParameterName = "@modelname";
            oParamModel.SqlDbType = System.Data.SqlDbType.VarChar;
            if (sModel == String.Empty)
            {
                oParamModel.Value = System.DBNull.Value;
            }
            else
            {
                oParamModel.Value = sModel;
            }
            oSqlCommand.m_XQueryCommand.Parameters.Add(oParamModel);

            // Add parameter
            SqlParameter oParamMDSENumber = oSqlCommand.m_XQueryCommand.CreateParameter();
            oParamMDSENumber.ParameterName = "@mdsenumber";
            oParamMDSENumber.SqlDbType = System.Data.SqlDbType.VarChar;
            if (sMDSENumber == String.Empty)
            {
                oParamMDSENumber.Value = System.DBNull.Value;
            }
            else
            {
                oParamMDSENumber.Value = sMDSENumber;
            }
            oSqlCommand.m_XQueryCommand.Parameters.Add(oParamMDSENumber);

            // Add parameter
            SqlParameter oParamCharValue = oSqlCommand.m_XQueryCommand.CreateParameter();
            oParamCharValue.ParameterName = "@charvalue";
            oParamCharValue.SqlDbType = System.Data.SqlDbType.VarChar;
            if (sCharValue == String.Empty)
            {
                oParamCharValue.Value = System.DBNull.Value;
            }
            else
            {
                oParamCharValue.Value = sCharValue;
            }
            oSqlCommand.m_XQueryCommand.Parameters.Add(oParamCharValue);

            // Add parameter
            SqlParameter oParamCharTypeId = oSqlCommand.m_XQueryCommand.CreateParameter();
            // Unlike the text filters, the two ids are sent unchanged, so a -1 reaches the
            // statement as -1.
            oParamCharTypeId.ParameterName = "@chartypeid";
            oParamCharTypeId.SqlDbType = System.Data.SqlDbType.Int;
            oParamCharTypeId.Value = nCharTypeId;
            oSqlCommand.m_XQueryCommand.Parameters.Add(oParamCharTypeId);

            // Add parameter
            SqlParameter oParamLanguageId = oSqlCommand.m_XQueryCommand.CreateParameter();
            oParamLanguageId.ParameterName = "@LanguageId";
            oParamLanguageId.SqlDbType = System.Data.SqlDbType.Int;
            oParamLanguageId.Value = nLanguageId;
            oSqlCommand.m_XQueryCommand.Parameters.Add(oParamLanguageId);

            // Add parameter
            SqlParameter oParamIncludeDeleteds = oSqlCommand.m_XQueryCommand.CreateParameter();
            oParamIncludeDeleteds.ParameterName = "@IncludeDeleteds";
            oParamIncludeDeleteds.SqlDbType = System.Data.SqlDbType.Char;
            if (IncludeDeleteds)
            {
                oParamIncludeDeleteds.Value = 'T';
            }
            else
            {
                oParamIncludeDeleteds.Value = 'F';
            }
            oSqlCommand.m_XQueryCommand.Parameters.Add(oParamIncludeDeleteds);


            // Create data adapter
            System.Data.SqlClient.SqlDataAdapter oDataAdapter = new System.Data.SqlClient.SqlDataAdapter(oSqlCommand.m_XQueryCommand);
            // Execute
            System.Data.SqlClient.SqlCommandBuilder oSqlBuilder = new System.Data.SqlClient.SqlCommandBuilder(oDataAdapter);

            // Both the table and the DataSet are named ModelSel, which is different from the Model
            // name used by GetModelDS.
            System.Data.DataSet oDataSet = new System.Data.DataSet();
            oDataSet.DataSetName = "ModelSel";
            try
            {
                oDataAdapter.Fill(oDataSet, "ModelSel");
            }
            finally
            {
                // Disposal runs whether Fill succeeds or throws, so the query manager is released
                // before any exception reaches the caller.
                oDataAdapter.Dispose();
                QueryManager.Dispose();
            }
            // Return
            return oDataSet;
        }
    }
}
