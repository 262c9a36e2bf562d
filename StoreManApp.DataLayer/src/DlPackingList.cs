/*
 * Returns packing numbers as DataSets. GetPackingListNrs and GetExternalPackingNrs each run their
 * own parameterless numbered statement from the inherited QueryManager, fill a DataSet and table
 * both named Packing, then dispose the adapter and the QueryManager.
 */
namespace StoreManApp.DataLayer
{
    using System.Data.SqlClient;

    /// <summary>
    ///		Summary description for DlPackingList.
    /// </summary>
    public class DlPackingList :LORROLIO.Support.DataLayer.DataObjectBaseForms
    {
        public DlPackingList()
        {
        }


        /// <summary>
        /// Uses statement 1201 with no parameters; the rows it returns end up in
        /// ds.Tables["Packing"].
        /// </summary>
        public System.Data.DataSet GetPackingListNrs()
        {
        	LORROLIO.Support.DataLayer.QueryManager.XQueryManager.XQueryStatement cmd = this.QueryManager.GetStatement(1201);

            SqlDataAdapter adapter = new SqlDataAdapter(cmd.m_XQueryCommand);
            SqlCommandBuilder cmdBuilder = new SqlCommandBuilder(adapter);
            System.Data.DataSet ds = new System.Data.DataSet();
            ds.DataSetName = "Packing";
            adapter.Fill(ds, "Packing");
            adapter.Dispose();
            this.QueryManager.Dispose();

            return ds;
        }

        /// <summary>
        /// Same steps as GetPackingListNrs with statement 1202 and even the same Packing names, so
        /// the two results cannot be told apart by name.
        /// </summary>
        public System.Data.DataSet GetExternalPackingNrs()
        {
        	LORROLIO.Support.DataLayer.QueryManager.XQueryManager.XQueryStatement cmd = this.QueryManager.GetStatement(1202);

            SqlDataAdapter adapter = new SqlDataAdapter(cmd.m_XQueryCommand);
            SqlCommandBuilder cmdBuilder = new SqlCommandBuilder(adapter);
            System.Data.DataSet ds = new System.Data.DataSet();
            ds.DataSetName = "Packing";
            adapter.Fill(ds, "Packing");
            adapter.Dispose();
            this.QueryManager.Dispose();

            return ds;
        }
    }
}
