/*
 * Holds a transaction status id and runs statements from QueryManager against it. LoadById reports
 * whether a row exists for the id. The other two methods pass entity, employee, type, status code
 * and remark values, or an id and a remark, to their statements. Every method binds named
 * SqlParameters, runs the command with ExecuteReader, closes the reader, and then calls
 * QueryManager.Dispose. LoadById takes its key from TransactionStatusId and resets it to -1 when
 * nothing matches.
 */
using System.Data;
using System.Data.SqlClient;
using LORROLIO.Support.DataLayer;
using static LORROLIO.Support.DataLayer.QueryManager.XQueryManager;
   
namespace StoreManApp.DataLayer
{
	/// <summary>
	/// Summary description for DlTransactionStatus.
	/// </summary>
	public class DlTransactionStatus : LORROLIO.Support.DataLayer.DataObjectBaseForms
	{
		//*************************************************************************
		// Property variables
		//*************************************************************************
		private int				transactionStatusId;
		
		//*************************************************************************
		//	Construct a new empty DlTransactionStatus object.
		//*************************************************************************
		public DlTransactionStatus() : base()
		{
			// -1 is the no-value sentinel, and LoadById writes it again on a miss or a DB-null id.
			transactionStatusId					= -1;
		}

		public int TransactionStatusId
		{
			get{return transactionStatusId;}
			set{transactionStatusId=value;}
		}

		//*************************************************************************
		//	Method for loading an object with data using SqlDataReader and
		//	TransactionStatusId as search parameter.
		//*************************************************************************
		public bool LoadById()
		{
			// Only the id column is read back, so on success the field keeps the value it was
			// queried with; the real output is the returned bool.
			bool success = true;
			
			XQueryStatement queryDef = QueryManager.GetStatement(6701);
			SqlParameter param;
			
			param = queryDef.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@TransactionStatusId";
			param.SqlDbType = SqlDbType.Int;
			// The key is taken from the field, so TransactionStatusId must be set before LoadById
			// is called.
			param.Value = transactionStatusId;
			queryDef.m_XQueryCommand.Parameters.Add(param);
			
			SqlDataReader dataReader = queryDef.m_XQueryCommand.ExecuteReader();
			
			if (dataReader.Read()) 
			{
                // A DB-null id is mapped to -1, the same value a missing row produces, so the two
                // cases cannot be told apart from the field alone.
                if (dataReader.IsDBNull(dataReader.GetOrdinal("TransactionStatusId"))) transactionStatusId = -1;
                else transactionStatusId = (int) dataReader["TransactionStatusId"];

				success = true;

			} 
			else 
			{
				transactionStatusId					= -1;

				// For example, loading id 7 with no matching row returns false and leaves
				// TransactionStatusId at -1.
				success = false;
			}
			
			dataReader.Close();
			QueryManager.Dispose();
			
			return success;
		}

        /// <summary>
        /// Parameters are bound by name, so their order here does not matter; nothing is returned
        /// and the object's own field is neither read nor changed.
        /// </summary>
        public void AddTransactionStatus(int EntityId, int EmplId, string EntityType, string StatusSystemCode, string Remark)
        {
            XQueryStatement queryDef = QueryManager.GetStatement(1211);
            SqlParameter param;

            param = queryDef.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@EntityId";
            param.SqlDbType = SqlDbType.Int;
            param.Value = EntityId;
            queryDef.m_XQueryCommand.Parameters.Add(param);

            param = queryDef.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@EmployeeId";
            param.SqlDbType = SqlDbType.VarChar;
            param.Value = EmplId;
            queryDef.m_XQueryCommand.Parameters.Add(param);

            param = queryDef.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@EntityType";
            param.SqlDbType = SqlDbType.VarChar;
            param.Value = EntityType;
            queryDef.m_XQueryCommand.Parameters.Add(param);

            param = queryDef.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@StatusSystemCode";
            param.SqlDbType = SqlDbType.VarChar;
            param.Value = StatusSystemCode;
            queryDef.m_XQueryCommand.Parameters.Add(param);

            param = queryDef.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@Remark";
            param.SqlDbType = SqlDbType.VarChar;
            param.Value = Remark;
            queryDef.m_XQueryCommand.Parameters.Add(param);

            SqlDataReader dataReader = queryDef.m_XQueryCommand.ExecuteReader();

            // Any first row returned is read and discarded; the reader is then closed so the
            // command is finished before the query manager is disposed.
            dataReader.Read();
            dataReader.Close();

            QueryManager.Dispose();
        }

        /// <summary>
        /// The id comes from the argument, not from the object's transactionStatusId field, so the
        /// method works without a prior LoadById.
        /// </summary>
        public void UpdTransactionStatusRemark(int TransactionStatusId, string Remark)
        {
            XQueryStatement queryDef = QueryManager.GetStatement(1212);
            SqlParameter param;

            param = queryDef.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@TransactionStatusId";
            param.SqlDbType = SqlDbType.Int;
            param.Value = TransactionStatusId;
            queryDef.m_XQueryCommand.Parameters.Add(param);

            param = queryDef.m_XQueryCommand.CreateParameter();
            param.ParameterName = "@Remark";
            param.SqlDbType = SqlDbType.VarChar;
            param.Value = Remark;
            queryDef.m_XQueryCommand.Parameters.Add(param);

            SqlDataReader dataReader = queryDef.m_XQueryCommand.ExecuteReader();

            // As in AddTransactionStatus, any returned row is ignored, so callers get no
            // confirmation of how many rows the statement affected.
            dataReader.Read();
            dataReader.Close();

            QueryManager.Dispose();
        }
    }
}
