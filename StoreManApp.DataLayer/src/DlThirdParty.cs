/*
 * Loads a third party into this object by id or by code, and returns the third-party code list as
 * a DataSet, all through numbered statements from the inherited QueryManager. LoadById and
 * LoadByCode differ only in the statement and parameters they send. Both hand the open reader to
 * ReadThirdParty, which copies the first row into the properties, and then close the reader and
 * dispose the QueryManager. Ids use -1 and strings use null for 'no value'.
 */
namespace StoreManApp.DataLayer
{
    using System.Data.SqlClient;

    /// <summary>
    ///		Summary description for DlThirdParty.
    /// </summary>
    public class DlThirdParty :LORROLIO.Support.DataLayer.DataObjectBaseForms
    {
        #region Data declaration
        /// <summary>
        /// Input for LoadById and output of both loads; -1 when nothing is loaded.
        /// </summary>
        private int nThirdPartyId;
        private int nThirdPartyTypeId;
        private string sE_mailAddress;
        private string sThirdPartyCode;
        private string sIsDeleted;
        private string sThirdPartyName;
        #endregion

        /// <summary>
        /// Starts with the same sentinels ReadThirdParty writes when no row is found.
        /// </summary>
        public DlThirdParty()
        {
            nThirdPartyId = -1;
            nThirdPartyTypeId = -1;
            sE_mailAddress = null;
            sThirdPartyCode = null;
            sIsDeleted = null;
            sThirdPartyName = null;
        }

		#region Public properties
		public int ThirdPartyId		{get{return nThirdPartyId;}set{nThirdPartyId=value;}}
		public int ThirdPartyTypeId		{get{return nThirdPartyTypeId;}set{nThirdPartyTypeId=value;}}
		public string E_mailAddress		{get{return sE_mailAddress;}set{sE_mailAddress=value;}}
		public string ThirdPartyCode		{get{return sThirdPartyCode;}set{sThirdPartyCode=value;}}
		public string IsDeleted		{get{return sIsDeleted;}set{sIsDeleted=value;}}
		public string ThirdPartyName		{get{return sThirdPartyName;}set{sThirdPartyName=value;}}
        #endregion
 
        /// <summary>
        /// ThirdPartyId must be set beforehand; returns ReadThirdParty's result, which is true when
        /// a row was found.
        /// </summary>
        public bool LoadById()
        {
            bool lfRetValue = true;
            LORROLIO.Support.DataLayer.QueryManager.XQueryManager.XQueryStatement cmd = this.QueryManager.GetStatement(1097);
            SqlParameter paramThirdPartyId = cmd.m_XQueryCommand.CreateParameter();
            paramThirdPartyId.ParameterName = "@ThirdPartyId";
            paramThirdPartyId.SqlDbType = System.Data.SqlDbType.Int;
            paramThirdPartyId.Value = nThirdPartyId;
            cmd.m_XQueryCommand.Parameters.Add(paramThirdPartyId);
            SqlDataReader myReader = cmd.m_XQueryCommand.ExecuteReader();
			lfRetValue = ReadThirdParty(myReader);
            myReader.Close();
            this.QueryManager.Dispose();

            return lfRetValue;
        }

        /// <summary>
        /// Looks up by p_ThirdPartyCode, passed unchanged with no empty-to-DBNull mapping, and
        /// sends IncludeDeleteds as 'T' or 'F'. On success ThirdPartyCode is overwritten with the
        /// value from the row.
        /// </summary>
        public bool LoadByCode(string p_ThirdPartyCode, bool IncludeDeleteds)
        {
            bool lfRetValue = true;
            LORROLIO.Support.DataLayer.QueryManager.XQueryManager.XQueryStatement cmd = this.QueryManager.GetStatement(1236);
            SqlParameter paramThirdPartyCode = cmd.m_XQueryCommand.CreateParameter();
            paramThirdPartyCode.ParameterName = "@ThirdPartyCode";
            paramThirdPartyCode.SqlDbType = System.Data.SqlDbType.VarChar;

            paramThirdPartyCode.Value = p_ThirdPartyCode;
            
            cmd.m_XQueryCommand.Parameters.Add(paramThirdPartyCode);
            SqlParameter paramIncludeDeleteds = cmd.m_XQueryCommand.CreateParameter();
            paramIncludeDeleteds.ParameterName = "@IncludeDeleteds";
            paramIncludeDeleteds.SqlDbType = System.Data.SqlDbType.Char;
            if (IncludeDeleteds)
                paramIncludeDeleteds.Value = 'T';
            else
                paramIncludeDeleteds.Value = 'F';
            cmd.m_XQueryCommand.Parameters.Add(paramIncludeDeleteds);
            
            SqlDataReader myReader = cmd.m_XQueryCommand.ExecuteReader();
			lfRetValue = ReadThirdParty(myReader);
            myReader.Close();
            this.QueryManager.Dispose();

            return lfRetValue;
        }

        /// <summary>
        /// Shared by both loads: reads at most one row from a reader that the caller opened and
        /// will close. Every column is read by name, so the statements behind LoadById and
        /// LoadByCode must both return all six columns, or GetOrdinal throws. DB null becomes -1
        /// for ids and null for strings. With no row, all six properties are reset and false is
        /// returned.
        /// </summary>
        private bool ReadThirdParty(SqlDataReader myReader)
        {
            bool lfRetValue = true;
            if (myReader.Read())
            {
                if (myReader.IsDBNull(myReader.GetOrdinal("ThirdPartyId")))
                    ThirdPartyId = -1;
                else
	                ThirdPartyId = (int)myReader["ThirdPartyId"];

                if (myReader.IsDBNull(myReader.GetOrdinal("ThirdPartyTypeId")))
                    ThirdPartyTypeId = -1;
                else
	                ThirdPartyTypeId = (int)myReader["ThirdPartyTypeId"];

                if (myReader.IsDBNull(myReader.GetOrdinal("E_mailAddress")))
                    E_mailAddress = null;
                else
	                E_mailAddress = (string)myReader["E_mailAddress"];

                if (myReader.IsDBNull(myReader.GetOrdinal("ThirdPartyCode")))
                    ThirdPartyCode = null;
                else
	                ThirdPartyCode = (string)myReader["ThirdPartyCode"];

                if (myReader.IsDBNull(myReader.GetOrdinal("IsDeleted")))
                    IsDeleted = null;
                else
	                IsDeleted = (string)myReader["IsDeleted"];

                if (myReader.IsDBNull(myReader.GetOrdinal("ThirdPartyName")))
                    ThirdPartyName = null;
                else
	                ThirdPartyName = (string)myReader["ThirdPartyName"];

                lfRetValue = true;
            }
            else
            {
                    // Reset here so a failed lookup never leaves values from an earlier successful
                    // load.
                    ThirdPartyId = -1;
                    ThirdPartyTypeId = -1;
                    E_mailAddress = null;
                    ThirdPartyCode = null;
                    IsDeleted = null;
                    ThirdPartyName = null;

                lfRetValue = false;
            }
            return lfRetValue;

        }

        public System.Data.DataSet GetThirdPartyCodes(bool IncludeDeleteds)
        {
            LORROLIO.Support.DataLayer.QueryManager.XQueryManager.XQueryStatement cmd = this.QueryManager.GetStatement(1096);

            // The adapter is built before the parameter is added. That works because the adapter
            // keeps the same command object, which has the parameter by the time Fill runs.
            SqlDataAdapter adapter = new SqlDataAdapter(cmd.m_XQueryCommand);
            SqlParameter paramIncludeDeleteds = cmd.m_XQueryCommand.CreateParameter();
            paramIncludeDeleteds.ParameterName = "@IncludeDeleteds";
            paramIncludeDeleteds.SqlDbType = System.Data.SqlDbType.Char;
            if (IncludeDeleteds)
                paramIncludeDeleteds.Value = 'T';
            else
                paramIncludeDeleteds.Value = 'F';
            cmd.m_XQueryCommand.Parameters.Add(paramIncludeDeleteds);
            SqlCommandBuilder cmdBuilder = new SqlCommandBuilder(adapter);
            System.Data.DataSet ds = new System.Data.DataSet();
            ds.DataSetName = "ThirdParty";
            adapter.Fill(ds, "ThirdParty");
            adapter.Dispose();
            this.QueryManager.Dispose();

            return ds;
        }

    }
}
