/*
 * Runs query statement 1270 through the shared QueryManager in two ways. Naverwerking fills a
 * DataSet with the result rows. xNaverwerking executes the statement only for its integer output
 * value. Both lift the command timeout for the run, restore it afterwards and then dispose the
 * QueryManager.
 */
using System.Data;
using System.Data.SqlClient;

using LORROLIO.Support.DataLayer;
using LORROLIO.Support.DataLayer.QueryManager;


namespace Scan2BoPostProc
{
	public class DlScan2BoPostProc : DataObjectBaseForms
	{
		//-------------------------------------------------------------------
		public DataSet Naverwerking(int SessionId, int LanguageId) 
		//-------------------------------------------------------------------
		{
			XQueryManager.XQueryStatement query;
			SqlParameter p;
			DataSet ds;
			SqlDataAdapter da;
			int iSaveTimeout;
			int iTimeout = 0;	// geen beperking

			//#region init
			//----------------------------
			query = base.QueryManager.GetStatement(1270);
			// The statement's original timeout is saved so it can be put back after the run; 0
			// means ADO.NET waits without limit.
			iSaveTimeout = query.m_XQueryCommand.CommandTimeout;
			query.m_XQueryCommand.CommandTimeout = iTimeout;
			// The adapter keeps a reference to this command, so parameters added below still apply
			// when Fill runs.
			da = new System.Data.SqlClient.SqlDataAdapter(query.m_XQueryCommand);

			p = query.m_XQueryCommand.CreateParameter();
			p.ParameterName ="@SessionIdParm";
			p.SqlDbType = SqlDbType.Int;
			p.Value = SessionId;
			query.m_XQueryCommand.Parameters.Add(p);
	
			p = query.m_XQueryCommand.CreateParameter();
			p.ParameterName ="@LanguageId";
			p.SqlDbType = SqlDbType.Int;
			p.Value = LanguageId;
			query.m_XQueryCommand.Parameters.Add(p);

			// @ReturnValue is an output parameter; this method never reads it back, it only
			// returns the filled dataset.
			p = query.m_XQueryCommand.CreateParameter();
			p.ParameterName ="@ReturnValue";
			p.SqlDbType = SqlDbType.Int;
			p.Direction = ParameterDirection.Output;
			query.m_XQueryCommand.Parameters.Add(p);

			new System.Data.SqlClient.SqlCommandBuilder(da);
			ds = new DataSet();
			// Fill later places the rows in a table named "SessionIds", which the form reads as
			// the last table of the set.
			ds.DataSetName = "SessionIds";
			//----------------------------
			//#endregion init;

			//#region exec sp
			//----------------------------
			try
			{
				da.Fill(ds,"SessionIds");
			}
			//----------------------------
			//#endregion do query

			//#region finish
			//----------------------------
			finally
			{
				query.m_XQueryCommand.CommandTimeout = iSaveTimeout;
				da.Dispose();
				base.QueryManager.Dispose();
			}
			return ds;
			//----------------------------
			//#endregion finish
		}

		public int xNaverwerking(int SessionId) 
		//-------------------------------------------------------------------
		{
			XQueryManager.XQueryStatement query;
			SqlParameter p;
			SqlDataReader reader;
			int iSaveTimeout;
			int iTimeout = 0;	// 0 = geen beperking

			//#region init
			//----------------------------
			query = base.QueryManager.GetStatement(1270);
			iSaveTimeout = query.m_XQueryCommand.CommandTimeout;
			query.m_XQueryCommand.CommandTimeout = iTimeout;

			p = query.m_XQueryCommand.CreateParameter();
			p.ParameterName ="@SessionIdParm";
			p.SqlDbType = SqlDbType.Int;
			p.Value = SessionId;
			query.m_XQueryCommand.Parameters.Add(p);
	
			p = query.m_XQueryCommand.CreateParameter();
			p.ParameterName ="@ReturnValue";
			p.SqlDbType = SqlDbType.Int;
			p.Direction = ParameterDirection.Output;
			query.m_XQueryCommand.Parameters.Add(p);
			//----------------------------
			//#endregion init;

			//#region exec sp
			//----------------------------
			reader = null;
			try
			{
				reader = query.m_XQueryCommand.ExecuteReader();
				// Only one Read is done and the row content is unused; the statement is executed for
				// its output parameter.
				reader.Read();
			}
			finally
			{
				if (reader != null)
					reader.Close();

				//#region finish
				//----------------------------
				query.m_XQueryCommand.CommandTimeout = iSaveTimeout;
				base.QueryManager.Dispose();
			}
			// p still refers to the last parameter created, @ReturnValue; SqlClient fills output
			// parameters only after the reader is closed, which is why the Close comes first.
			return int.Parse(p.Value.ToString());
			//----------------------------
			//#endregion finish
		}
	}
}
