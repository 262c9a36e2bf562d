/*
 * Loads the link row between one item and one label set into fields that mirror its columns; the
 * row is identified by the pair ItemId and LabelSetId. Callers set both ids, call LoadById and
 * then read the properties. -1 and null stand for an unset value or a database NULL, and a missed
 * lookup resets all four fields to these markers.
 */
namespace StoreManApp.DataLayer
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using LORROLIO.Support.DataLayer;
    using LORROLIO.Support.DataLayer.QueryManager;

    public class DlItemLabelSet : DataObjectBaseForms
    {
        #region Attributes

        private int nItemId;
        private int nLabelSetId;
        private string sIsDefaultLabelSet;
        private string sIsDeleted;

        #endregion

        #region Constructors

        ///
        /// <constructors>
        ///
        public DlItemLabelSet()
        {
            nItemId = -1;
            nLabelSetId = -1;
            sIsDefaultLabelSet = null;
            sIsDeleted = null;

        }
        #endregion 

        #region Properties
        public int ItemId
        {
            get
            {
                return nItemId;
            }
            set
            {
                nItemId = value;
            }
        }
        public int LabelSetId
        {
            get
            {
                return nLabelSetId;
            }
            set
            {
                nLabelSetId = value;
            }
        }
        public string IsDefaultLabelSet
        {
            get
            {
                return sIsDefaultLabelSet;
            }
            set
            {
                sIsDefaultLabelSet = value;
            }
        }
        public string IsDeleted
        {
            get
            {
                return sIsDeleted;
            }
            set
            {
                sIsDeleted = value;
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Returns true if a row matches both ids and false otherwise. On a miss, ItemId and
        /// LabelSetId are both set to -1, so the requested pair is lost unless the caller kept it.
        /// </summary>
        public bool LoadById()
        {
            bool lResult = true;
            XQueryManager.XQueryStatement select = QueryManager.GetStatement(DlItemLabelSetQueries.LoadById);
            SqlParameter param0 = select.m_XQueryCommand.CreateParameter();
            param0.ParameterName = "@ItemId";
            param0.SqlDbType = SqlDbType.Int;
            param0.Value = nItemId;
            select.m_XQueryCommand.Parameters.Add(param0);
            // Reusing the param0 variable does not overwrite the first parameter: CreateParameter
            // returns a new object each time, and the first one is already in the command's
            // collection.
            param0 = select.m_XQueryCommand.CreateParameter();
            param0.ParameterName = "@LabelSetId";
            param0.SqlDbType = SqlDbType.Int;
            param0.Value = nLabelSetId;
            select.m_XQueryCommand.Parameters.Add(param0);
            // Only the first returned row is read; further rows are ignored.
            SqlDataReader sqldatareader = select.m_XQueryCommand.ExecuteReader();
            if (sqldatareader.Read())
            {
                // The DBNull checks come before the casts because casting DBNull to Int32 or
                // String throws. The casts require ItemId and LabelSetId to be int columns and the
                // two flag columns to be character columns.
                if (sqldatareader.IsDBNull(sqldatareader.GetOrdinal("ItemId")))
                nItemId = -1;
                else nItemId = (Int32)sqldatareader["ItemId"];
                if (sqldatareader.IsDBNull(sqldatareader.GetOrdinal("LabelSetId")))
                nLabelSetId = -1;
                else nLabelSetId = (Int32)sqldatareader["LabelSetId"];
                if (sqldatareader.IsDBNull(sqldatareader.GetOrdinal("IsDefaultLabelSet")))
                sIsDefaultLabelSet = null;
                else sIsDefaultLabelSet = (String)sqldatareader["IsDefaultLabelSet"];
                if (sqldatareader.IsDBNull(sqldatareader.GetOrdinal("IsDeleted")))
                sIsDeleted = null;
                else sIsDeleted = (String)sqldatareader["IsDeleted"];
                lResult = true;
            }
            else
            { 
                //	No record match the requirement
                nItemId = -1;
                nLabelSetId = -1;
                sIsDefaultLabelSet = null;
                sIsDeleted = null;
                lResult = false;					
            }
            // The reader is closed and the statement released on both the found and not-found
            // paths before the result is returned.
            sqldatareader.Close();
            QueryManager.Dispose(); 
            return lResult;
        }
    }

    #endregion
    #region Misc
    /// <summary>
    /// The key QueryManager.GetStatement uses to select the statement that LoadById runs.
    /// </summary>
    public class DlItemLabelSetQueries
    {
        public static int LoadById = 6730;
    }
    #endregion    

}
