/*
 * Fetches the client action list for one language as a DataSet holding a single table named
 * "ClientActions". The table is filled through a SqlDataAdapter over the statement QueryManager
 * returns for DlClientActionQueries.LoadClientActions.
 */
namespace StoreManApp.DataLayer
{
    using System.Data;
    using System.Data.SqlClient;
    using LORROLIO.Support.DataLayer;
    using LORROLIO.Support.DataLayer.QueryManager;

    public class DlClientAction : DataObjectBaseForms
    {
        public DlClientAction()
        {
        }
        public DataSet xGetStatusOfGroup(int LanguageId, string GroupCode)
        {
            return null;
        }
        public DataSet LoadClientActions(int nLanguageId)
		{
            XQueryManager.XQueryStatement selectCommand = QueryManager.GetStatement(DlClientActionQueries.LoadClientActions);
            DataSet lResult;
            SqlDataAdapter dataAdapter = new SqlDataAdapter(selectCommand.m_XQueryCommand);
			
			SqlParameter param3 = selectCommand.m_XQueryCommand.CreateParameter();
			param3.ParameterName = "@LanguageId";
			param3.SqlDbType = SqlDbType.Int;
			param3.Value = nLanguageId;
			selectCommand.m_XQueryCommand.Parameters.Add(param3);

            SqlCommandBuilder builder = new SqlCommandBuilder(dataAdapter);
            
			lResult = new DataSet();
			lResult.DataSetName = "ClientActions";
            // Fill reads every returned row into the "ClientActions" table before the adapter and
            // the QueryManager statement are disposed.
            dataAdapter.Fill(lResult, "ClientActions");
            dataAdapter.Dispose();
            QueryManager.Dispose(); 
			return lResult;

		} 

    }

    #region Misc
    public class DlClientActionQueries
    {
        public static int LoadClientActions = 1359;
    }
    #endregion    

}
