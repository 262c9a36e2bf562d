/*
 * Holds one parameter row (ParamName, DataType, IsSystem, DefaultValue, ParamValue,
 * PossibleValues, OesiParamDesc and LastChanged), which can be reloaded by name or given a new
 * value. LoadById uses the name already in ParamName as its key and replaces every field from the
 * matching row. Oesi_Param_UpdValue sets ParamName, calls LoadById to confirm the parameter
 * exists, and only then runs the update statement. Each query takes a numbered statement from the
 * inherited QueryManager and calls QueryManager.Dispose afterward.
 */
using System;

using LORROLIO.Support.DataLayer;
using LORROLIO.Support.DataLayer.QueryManager;

namespace StoreManApp.DataLayer
{
    public class DlSI_Param : DataObjectBaseForms
    {
        private string sParamName;
        private string sDataType;
        private string sIsSystem;
        private string sDefaultValue;
        private string sParamValue;
        private string sPossibleValues;
        private string sOesiParamDesc;
        /// <summary>
        /// Despite its s prefix, this field holds a DateTime. DateTime.MinValue means no value:
        /// before loading, when no row is found, and when the LastChanged column is NULL.
        /// </summary>
        private DateTime sLastChanged;

        public DlSI_Param()
        {
            sParamName = null;
            sDataType = null;
            sIsSystem = null;
            sDefaultValue = null;
            sParamValue = null;
            sPossibleValues = null;
            sOesiParamDesc = null;
            sLastChanged = DateTime.MinValue;
        }

        /// <summary>
        /// Provides getter and setter for ParamName
        /// </summary>
        public string ParamName
        {
            get
            {
                return sParamName;
            }
            set
            {
                sParamName = value;
            }
        }

        /// <summary>
        /// Provides getter and setter for DataType
        /// </summary>
        public string DataType
        {
            get
            {
                return sDataType;
            }
            set
            {
                sDataType = value;
            }
        }

        /// <summary>
        /// Provides getter and setter for IsSystem
        /// </summary>
        public string IsSystem
        {
            get
            {
                return sIsSystem;
            }
            set
            {
                sIsSystem = value;
            }
        }

        /// <summary>
        /// Provides getter and setter for DefaultValue
        /// </summary>
        public string DefaultValue
        {
            get
            {
                return sDefaultValue;
            }
            set
            {
                sDefaultValue = value;
            }
        }

        /// <summary>
        /// Provides getter and setter for ParamValue
        /// </summary>
        public string ParamValue
        {
            get
            {
                return sParamValue;
            }
            set
            {
                sParamValue = value;
            }
        }

        /// <summary>
        /// Provides getter and setter for PossibleValues
        /// </summary>
        public string PossibleValues
        {
            get
            {
                return sPossibleValues;
            }
            set
            {
                sPossibleValues = value;
            }
        }

        /// <summary>
        /// Provides getter and setter for OesiParamDesc
        /// </summary>
        public string OesiParamDesc
        {
            get
            {
                return sOesiParamDesc;
            }
            set
            {
                sOesiParamDesc = value;
            }
        }

        /// <summary>
        /// Provides getter and setter for LastChanged
        /// </summary>
        public DateTime LastChanged
        {
            get
            {
                return sLastChanged;
            }
            set
            {
                sLastChanged = value;
            }
        }

        /// <summary>
        /// Loads an object using its primary key
        /// </summary>
        /// <returns>
        /// True if the object is successfully loaded;False otherwise
        /// </returns>
        public bool LoadById()
        {
            bool bResult = true;

            //Load configuration for this command
            XQueryManager.XQueryStatement oSqlCommand = QueryManager.GetStatement(1505);

            //Initialize parameters
            System.Data.SqlClient.SqlParameter oParamParamName
                = oSqlCommand.m_XQueryCommand.CreateParameter();
            oParamParamName.ParameterName = "@ParamName";
            oParamParamName.SqlDbType = System.Data.SqlDbType.VarChar;
            // The key comes from the ParamName property, so callers set it before calling
            // LoadById.
            oParamParamName.Value = sParamName;
            oSqlCommand.m_XQueryCommand.Parameters.Add(oParamParamName);

            //Execute the query
            System.Data.SqlClient.SqlDataReader oDataReader = oSqlCommand.m_XQueryCommand.ExecuteReader();

            //If we have a hit, populate the current object
            if (oDataReader.Read())
            {
                //Populate members from data reader
                if (oDataReader.IsDBNull(oDataReader.GetOrdinal("ParamName")))
                {
                    sParamName = null;
                }
                else
                {
                    sParamName = (string)(oDataReader["ParamName"]);
                }

                if (oDataReader.IsDBNull(oDataReader.GetOrdinal("DataType")))
                {
                    sDataType = null;
                }
                else
                {
                    sDataType = (string)(oDataReader["DataType"]);
                }

                if (oDataReader.IsDBNull(oDataReader.GetOrdinal("IsSystem")))
                {
                    sIsSystem = null;
                }
                else
                {
                    sIsSystem = (string)(oDataReader["IsSystem"]);
                }

                if (oDataReader.IsDBNull(oDataReader.GetOrdinal("DefaultValue")))
                {
                    sDefaultValue = null;
                }
                else
                {
                    sDefaultValue = (string)(oDataReader["DefaultValue"]);
                }

                if (oDataReader.IsDBNull(oDataReader.GetOrdinal("ParamValue")))
                {
                    sParamValue = null;
                }
                else
                {
                    sParamValue = (string)(oDataReader["ParamValue"]);
                }

                if (oDataReader.IsDBNull(oDataReader.GetOrdinal("PossibleValues")))
                {
                    sPossibleValues = null;
                }
                else
                {
                    sPossibleValues = (string)(oDataReader["PossibleValues"]);
                }

                if (oDataReader.IsDBNull(oDataReader.GetOrdinal("OesiParamDesc")))
                {
                    sOesiParamDesc = null;
                }
                else
                {
                    sOesiParamDesc = (string)(oDataReader["OesiParamDesc"]);
                }

                if (oDataReader.IsDBNull(oDataReader.GetOrdinal("LastChanged")))
                {
                    sLastChanged = DateTime.MinValue;
                }
                else
                {
                    sLastChanged = (DateTime)(oDataReader["LastChanged"]);
                }

                // On a hit all eight columns are copied: a NULL column gives null for the strings
                // and DateTime.MinValue for LastChanged. The name field is also rewritten from the
                // row. A found row returns true no matter which columns were NULL.
                bResult = true;
            }
            else
            {
                // A miss clears every field, including the ParamName the caller set, so calling
                // LoadById again after a miss sends no name.
                sParamName = null;
                sDataType = null;
                sIsSystem = null;
                sDefaultValue = null;
                sParamValue = null;
                sPossibleValues = null;
                sOesiParamDesc = null;
                sLastChanged = DateTime.MinValue;
                bResult = false;
            }

            oDataReader.Close();
            QueryManager.Dispose();

            return bResult;
        }

        /// <summary>
        /// LOad the param, set a new value and save it again
        /// </summary>
        public bool Oesi_Param_UpdValue(string pParamName, string pParamValue)
        {
            // load param
            ParamName = pParamName;
            // LoadById serves as an existence check: if no row has this name, nothing is updated
            // and false is returned. A hit also refreshes all fields, but they still hold the old
            // ParamValue after the update below.
            if (! this.LoadById())
                return false;

            // save the parameter
            XQueryManager.XQueryStatement oSqlCommand = QueryManager.GetStatement(1504);

            // PROPERTIES
            System.Data.SqlClient.SqlParameter oParamParamName = oSqlCommand.m_XQueryCommand.CreateParameter();
            oParamParamName.ParameterName = "@ParamName";
            oParamParamName.SqlDbType = System.Data.SqlDbType.VarChar;
            // The update is keyed by pParamName and sends pParamValue, both taken directly from
            // the arguments rather than from the reloaded fields.
            oParamParamName.Value = pParamName;
            oSqlCommand.m_XQueryCommand.Parameters.Add(oParamParamName);

            System.Data.SqlClient.SqlParameter oParamParamValue = oSqlCommand.m_XQueryCommand.CreateParameter();
            oParamParamValue.ParameterName = "@ParamValue";
            oParamParamValue.SqlDbType = System.Data.SqlDbType.VarChar;
            oParamParamValue.Value = pParamValue;
            oSqlCommand.m_XQueryCommand.Parameters.Add(oParamParamValue);
            
            //Execute the query
            System.Data.SqlClient.SqlDataReader oDataReader = oSqlCommand.m_XQueryCommand.ExecuteReader();
            oDataReader.Read();			//Execute the command but do not save the result anywhere
            oDataReader.Close();
            QueryManager.Dispose();
            // True is returned once the command has run without throwing; the number of changed
            // rows is not checked.
            return true;
        
        }

    }
}
