/*
 * Loads one label-set label record into this object, identified by the pair LabelSetId and
 * LabelTypeId, through a numbered statement from the inherited QueryManager. Both key properties
 * must be set before LoadById. Afterwards all four properties hold the row's values, or the
 * -1/null sentinels if nothing matched.
 */
namespace StoreManApp.DataLayer
{
    using System.Data.SqlClient;

    /// <summary>
    ///		Summary description for DlLabelSetLabel.
    /// </summary>
    public class DlLabelSetLabel :LORROLIO.Support.DataLayer.DataObjectBaseForms
    {
        #region Data declaration
        /// <summary>
        /// Together with nLabelTypeId this forms the lookup key; LabelId is the value LoadById
        /// reads for that key.
        /// </summary>
        private int nLabelSetId;
        private int nLabelTypeId;
        private int nLabelId;
        private string sIsDeleted;
        #endregion

        /// <summary>
        /// Sets the same -1/null sentinels that a failed LoadById writes.
        /// </summary>
        public DlLabelSetLabel()
        {
            nLabelSetId = -1;
            nLabelTypeId = -1;
            nLabelId = -1;
            sIsDeleted = null;
        }

		#region Public properties
		public int LabelSetId		{get{return nLabelSetId;}set{nLabelSetId=value;}}
		public int LabelTypeId		{get{return nLabelTypeId;}set{nLabelTypeId=value;}}
		public int LabelId		{get{return nLabelId;}set{nLabelId=value;}}
		public string IsDeleted		{get{return sIsDeleted;}set{sIsDeleted=value;}}
        #endregion
 
        /// <summary>
        /// Sends both key fields as Int parameters and copies the first returned row, with DB null
        /// becoming -1 for ids and null for IsDeleted. Returns true when a row is found and false
        /// otherwise. For example, LabelSetId 3 with LabelTypeId 7 and no match resets all four
        /// properties, including the two keys just used.
        /// </summary>
        public bool LoadById()
        {
            bool lfRetValue = true;
            LORROLIO.Support.DataLayer.QueryManager.XQueryManager.XQueryStatement cmd = QueryManager.GetStatement(6727);
            SqlParameter paramLabelSetId = cmd.m_XQueryCommand.CreateParameter();
            paramLabelSetId.ParameterName = "@LabelSetId";
            paramLabelSetId.SqlDbType = System.Data.SqlDbType.Int;
            paramLabelSetId.Value = nLabelSetId;
            cmd.m_XQueryCommand.Parameters.Add(paramLabelSetId);

            SqlParameter paramLabelTypeId = cmd.m_XQueryCommand.CreateParameter();
            paramLabelTypeId.ParameterName = "@LabelTypeId";
            paramLabelTypeId.SqlDbType = System.Data.SqlDbType.Int;
            paramLabelTypeId.Value = nLabelTypeId;
            cmd.m_XQueryCommand.Parameters.Add(paramLabelTypeId);
            SqlDataReader myReader = cmd.m_XQueryCommand.ExecuteReader();
            if (myReader.Read())
            {
                if (myReader.IsDBNull(myReader.GetOrdinal("LabelSetId")))
                    LabelSetId = -1;
                else
	                LabelSetId = (int)myReader["LabelSetId"];

                if (myReader.IsDBNull(myReader.GetOrdinal("LabelTypeId")))
                    LabelTypeId = -1;
                else
	                LabelTypeId = (int)myReader["LabelTypeId"];

                if (myReader.IsDBNull(myReader.GetOrdinal("LabelId")))
                    LabelId = -1;
                else
	                LabelId = (int)myReader["LabelId"];

                if (myReader.IsDBNull(myReader.GetOrdinal("IsDeleted")))
                    IsDeleted = null;
                else
	                IsDeleted = (string)myReader["IsDeleted"];

                lfRetValue = true;
            }
            else
            {
                    // On this path the key properties are overwritten too, so they must be set
                    // again before a retry.
                    LabelSetId = -1;
                    LabelTypeId = -1;
                    LabelId = -1;
                    IsDeleted = null;

                lfRetValue = false;
            }
            myReader.Close();
            QueryManager.Dispose();

            return lfRetValue;
        }
    }
}
