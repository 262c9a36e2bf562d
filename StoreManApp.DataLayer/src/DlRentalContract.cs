/*
 * Data-access object for rental contracts and their rows, built on the inherited QueryManager.
 * LoadById fills the instance fields of a single contract. Every other method takes its inputs as
 * arguments, binds them by name to a statement fetched by number, runs it, and returns only output
 * parameters or a DataSet, without touching the fields. Each method follows the same sequence:
 * GetStatement, add typed SqlParameters, execute, close any reader, then call
 * QueryManager.Dispose. In the fields, -1 and null mean "no value", and a client id of -1 becomes
 * a database NULL for the client details sent by the add and change methods.
 */
namespace StoreManApp.DataLayer
{

    using System;
    using System.Data;
    using System.Data.SqlClient;
    using LORROLIO.Support.DataLayer.QueryManager;
    using LORROLIO.Support.DataLayer;

    public class DlRentalContract : DataObjectBaseForms
    {

        #region Local variables

        /// <summary>
        /// Key of the loaded contract. It is -1 from the constructor, and LoadById resets it to -1
        /// when no row is found or the column is NULL.
        /// </summary>
        private int nRentalContractId;
        /// <summary>
        /// Numeric contract number. It is -1 when not loaded or when the column is NULL.
        /// </summary>
        private int nRentalContractNr;
        /// <summary>
        /// Display form of the contract number, null when absent. MakeRentalContractNr returns a
        /// value of this kind through its out parameter but never stores it here.
        /// </summary>
        private string sUIRentalContractNr;
        private int nStatusId;
        /// <summary>
        /// Filled by LoadById from the StatusSystemCode column, so it holds the status code string
        /// rather than any other status text.
        /// </summary>
        private string sStatus;
        private int clientId;
        /// <summary>
        /// Dates are kept as strings because LoadById casts the column with (System.String). A
        /// column returned as a SQL date type would fail that cast with InvalidCastException.
        /// </summary>
        private string sRentalContractDate;
        private string sExpectedRentalDate;
        /// <summary>
        /// Kept as a string for the same reason as the dates: LoadById casts the IsDeleted column
        /// to System.String.
        /// </summary>
        private string sIsDeleted;

        #endregion

        /// <summary>
        /// Starts every field at the same sentinel that LoadById writes when it finds no row. A new
        /// instance therefore looks exactly like a failed load.
        /// </summary>
        public DlRentalContract()
        {

            nRentalContractId = -1;
            nRentalContractNr = -1;
            sUIRentalContractNr = null;
            sStatus = null;
            clientId = -1;
            nStatusId = -1;
            sRentalContractDate = null;
            sExpectedRentalDate = null;
            sIsDeleted = null;

        }


        #region Properites

        public int RentalContractId
        {
            get { return  nRentalContractId; }
            set { nRentalContractId = value; }
        }

        public int RentalContractNr
        {
            get { return  nRentalContractNr; }
            set { nRentalContractNr = value; }
        }

        public string UIRentalContractNr
        {
            get { return sUIRentalContractNr; }
            set { sUIRentalContractNr = value; }
        }

        public string Status
        {
            get { return sStatus; }
            set { sStatus = value; }
        }

        public Int32 ClientId
        {
            get { return clientId; }
            set { clientId = value; }
        }

        public Int32 StatusId
        {
            get { return nStatusId; }
            set { nStatusId = value; }
        }

        public string RentalContractDate
        {
            get { return sRentalContractDate; }
            set { sRentalContractDate = value; }
        }

        public string ExpectedRentalDate
        {
            get { return sExpectedRentalDate; }
            set { sExpectedRentalDate = value; }
        }

        public string IsDeleted
        {
            get { return sIsDeleted; }
            set { sIsDeleted = value; }
        }

        #endregion
        
        #region LoadById
        /// <summary>
        /// Load the data for the 'LoadById' method.
        /// </summary>
        public Boolean LoadById()
        {
            Boolean b = true;
            // Statement 6711 is looked up by number from the QueryManager. Its command must accept
            // @RentalContractId and return the column names read below.
            XQueryManager.XQueryStatement XQuery = this.QueryManager.GetStatement(6711);
							
            SqlParameter RentalContractIdParm = XQuery.m_XQueryCommand.CreateParameter();
            RentalContractIdParm.ParameterName = "@RentalContractId";
            RentalContractIdParm.SqlDbType = SqlDbType.Int;
            // Uses the field as it stands, so an instance still at its default sends -1 and
            // normally gets no row back, which leads to the reset branch.
            RentalContractIdParm.Value = nRentalContractId;
            XQuery.m_XQueryCommand.Parameters.Add(RentalContractIdParm);

            SqlDataReader reader = XQuery.m_XQueryCommand.ExecuteReader();					
            // Only the first row is read, and any further rows are ignored. Without a row the else
            // branch clears the object and returns false.
            if ( reader.Read() )
            { 							
                // Each column is tested with IsDBNull before the cast because casting DBNull.Value
                // to Int32 or String throws. GetOrdinal throws IndexOutOfRangeException if the
                // statement's result lacks a column of that name.
                if ( reader.IsDBNull( reader.GetOrdinal("RentalContractId") ) )
                { nRentalContractId = -1; }
                else
                { RentalContractId = (Int32)reader["RentalContractId"]; }
							

                if ( reader.IsDBNull( reader.GetOrdinal("RentalContractId") ) )
                { nRentalContractId = -1; }
                else
                { nRentalContractId = (Int32)reader["RentalContractId"]; }
							

                if ( reader.IsDBNull( reader.GetOrdinal("RentalContractNr") ) )
                { RentalContractNr = -1; }
                else
                { RentalContractNr = (Int32)reader["RentalContractNr"]; }
							

                if ( reader.IsDBNull( reader.GetOrdinal("UIRentalContractNr") ) )
                { sUIRentalContractNr = null; }
                else
                { sUIRentalContractNr = (System.String)reader["UIRentalContractNr"]; }
							

                // The Status field is taken from the StatusSystemCode column, the same code that
                // ChgRentalContractStatus sends and CompleteRentalContract returns.
                if ( reader.IsDBNull( reader.GetOrdinal("StatusSystemCode") ) )
                { sStatus = null; }
                else
                { sStatus = (System.String)reader["StatusSystemCode"]; }
							

                if ( reader.IsDBNull( reader.GetOrdinal("ClientId") ) )
                { clientId = -1; }
                else
                { clientId = (Int32)reader["ClientId"]; }
							

                if ( reader.IsDBNull( reader.GetOrdinal("StatusId") ) )
                { nStatusId = -1; }
                else
                { nStatusId = (Int32)reader["StatusId"]; }
							

                // A direct string cast means the statement has to deliver this date already
                // formatted as text; the date parameters of CompleteRentalContract, by contrast,
                // are typed DateTime.
                if ( reader.IsDBNull( reader.GetOrdinal("RentalContractDate") ) )
                { sRentalContractDate = null; }
                else
                { sRentalContractDate = (System.String)reader["RentalContractDate"]; }
							

                if ( reader.IsDBNull( reader.GetOrdinal("ExpectedRentalDate") ) )
                { sExpectedRentalDate = null; }
                else
                { sExpectedRentalDate = (System.String)reader["ExpectedRentalDate"]; }
							

                if ( reader.IsDBNull( reader.GetOrdinal("IsDeleted") ) )
                { sIsDeleted = null; }
                else
                { sIsDeleted = (System.String)reader["IsDeleted"]; }
             b = true; 						
            }
            else
            { 
                // Every field is reset so a failed lookup leaves no values from an earlier
                // successful load on this instance. The method then reports false to the caller.
                RentalContractId = -1;
                RentalContractNr = -1;
                sUIRentalContractNr = null;
                sStatus = null;
                clientId = -1;
                nRentalContractId = -1;
                nStatusId = -1;
                sRentalContractDate = null;
                sExpectedRentalDate = null;
                sIsDeleted = null;
                b = false; 						
            }
            // The reader is closed before the QueryManager is disposed. An exception from
            // ExecuteReader or a cast propagates to the caller before either line runs.
            reader.Close();
            this.QueryManager.Dispose();
            return b; 
        }
        #endregion

        #region GetRentalContractNrs
        /// <summary>
        /// Load the data for the 'GetRentalContractNrs' method.
        /// </summary>
        public DataSet GetRentalContractNrs()
        {
            // Statement 6712 takes no parameters and returns a list of contract numbers as a
            // table.
            XQueryManager.XQueryStatement XQuery = this.QueryManager.GetStatement(6712);
														
            SqlDataAdapter adapter = new SqlDataAdapter( XQuery.m_XQueryCommand );
            SqlCommandBuilder builder = new SqlCommandBuilder( adapter);
            DataSet ds = new DataSet();
            // The DataSet and its single table share the name "RentalContractNrs", so callers can
            // reach the rows through ds.Tables["RentalContractNrs"].
            ds.DataSetName = "RentalContractNrs";
            // SqlDataAdapter.Fill opens the command's connection if it is closed and closes it
            // again afterwards. If the connection was already open, Fill leaves it open.
            adapter.Fill(ds, "RentalContractNrs");
            adapter.Dispose();
            this.QueryManager.Dispose();
            return ds;										
        }
        #endregion

        #region ChgRentalContractClient
        /// <summary>
        /// Load the data for the 'ChgRentalContractClient' method.
        /// </summary>
        public void ChgRentalContractClient(Int32 RentalContractId,Int32 OsClientId,string OsClientNumber,string OsClientName)
        {
            // Statement 6713 reassigns the client of an existing contract, identified by
            // RentalContractId.
            XQueryManager.XQueryStatement XQuery = this.QueryManager.GetStatement(6713);
							
            SqlParameter RentalContractIdParm = XQuery.m_XQueryCommand.CreateParameter();
            RentalContractIdParm.ParameterName = "@RentalContractId";
            RentalContractIdParm.SqlDbType = SqlDbType.Int;
            RentalContractIdParm.Value = RentalContractId;
            XQuery.m_XQueryCommand.Parameters.Add(RentalContractIdParm);

            SqlParameter OsClientIdParm = XQuery.m_XQueryCommand.CreateParameter();
            OsClientIdParm.ParameterName = "@ClientId";
            OsClientIdParm.SqlDbType = SqlDbType.Int;
            // The client id is sent unchanged, even when it is -1; only the number and name below
            // are turned into NULL for that case. AddRentalContract instead sends NULL for the id
            // as well.
            OsClientIdParm.Value = OsClientId;
            XQuery.m_XQueryCommand.Parameters.Add(OsClientIdParm);

						
            SqlParameter OsClientNumberParm = XQuery.m_XQueryCommand.CreateParameter();
            OsClientNumberParm.ParameterName = "@ClientNumber";
            OsClientNumberParm.SqlDbType = SqlDbType.VarChar;
            // A client id of -1 clears the client details. For example, (42, -1, "C7", "Smith")
            // sends @RentalContractId=42, @ClientId=-1, @ClientNumber=NULL and @ClientName=NULL,
            // and the passed number and name are ignored.
            if (OsClientId == -1)
            {
            OsClientNumberParm.Value = DBNull.Value;
            }
            else
            {
            OsClientNumberParm.Value = OsClientNumber;
            }
            XQuery.m_XQueryCommand.Parameters.Add(OsClientNumberParm);							

						
            SqlParameter OsClientNameParm = XQuery.m_XQueryCommand.CreateParameter();
            OsClientNameParm.ParameterName = "@ClientName";
            OsClientNameParm.SqlDbType = SqlDbType.VarChar;
            if (OsClientId == -1)
            {
            OsClientNameParm.Value = DBNull.Value;
            }
            else
            {
            OsClientNameParm.Value = OsClientName;
            }
            XQuery.m_XQueryCommand.Parameters.Add(OsClientNameParm);							

            // ExecuteReader is used even though no result is consumed. The single Read advances
            // past any first row, which is then discarded, and the reader is closed before
            // disposal.
            SqlDataReader reader = XQuery.m_XQueryCommand.ExecuteReader();
            reader.Read();
            reader.Close();
            this.QueryManager.Dispose();
        }
        #endregion

        #region ChgRentalContractStatus
        /// <summary>
        /// Load the data for the 'ChgRentalContractStatus' method.
        /// </summary>
        public void ChgRentalContractStatus(Int32 RentalContractId,string StatusSystemCode)
        {
            // Statement 6714 sets a contract's status by its system code string, the same kind of
            // value LoadById reads from StatusSystemCode.
            XQueryManager.XQueryStatement XQuery = this.QueryManager.GetStatement(6714);
							
            SqlParameter RentalContractIdParm = XQuery.m_XQueryCommand.CreateParameter();
            RentalContractIdParm.ParameterName = "@RentalContractId";
            RentalContractIdParm.SqlDbType = SqlDbType.Int;
            RentalContractIdParm.Value = RentalContractId;
            XQuery.m_XQueryCommand.Parameters.Add(RentalContractIdParm);

						
            SqlParameter StatusSystemCodeParm = XQuery.m_XQueryCommand.CreateParameter();
            StatusSystemCodeParm.ParameterName = "@StatusSystemCode";
            StatusSystemCodeParm.SqlDbType = SqlDbType.VarChar;
            StatusSystemCodeParm.Value = StatusSystemCode;
            XQuery.m_XQueryCommand.Parameters.Add(StatusSystemCodeParm);							

            SqlDataReader reader = XQuery.m_XQueryCommand.ExecuteReader();
            reader.Read();
            reader.Close();
            this.QueryManager.Dispose();
        }
        #endregion

        #region AddRentalContract
        /// <summary>
        /// Load the data for the 'AddRentalContract' method.
        /// </summary>
        public Int32 AddRentalContract(Int32 RentalContractNr,Int32 OsClientId,string OsClientNumber,string OsClientName)
        {
            // Statement 1368 creates a contract with the given number, usually one obtained from
            // MakeRentalContractNr, and returns the new key through @RentalContractId.
            XQueryManager.XQueryStatement XQuery = this.QueryManager.GetStatement(1368);
							
            SqlParameter OsRentalContractNrParm = XQuery.m_XQueryCommand.CreateParameter();
            OsRentalContractNrParm.ParameterName = "@RentalContractNr";
            OsRentalContractNrParm.SqlDbType = SqlDbType.Int;
            OsRentalContractNrParm.Value = RentalContractNr;
            XQuery.m_XQueryCommand.Parameters.Add(OsRentalContractNrParm);							

            SqlParameter OsClientIdParm = XQuery.m_XQueryCommand.CreateParameter();
            OsClientIdParm.ParameterName = "@ClientId";
            OsClientIdParm.SqlDbType = SqlDbType.Int;
            // A client id of -1 sends NULL for the id, number and name together, so the contract
            // is created without a client. For example, (1005, -1, "X", "Y") sends only
            // @RentalContractNr=1005 with three NULLs.
            if (OsClientId == -1)
            {
            OsClientIdParm.Value = DBNull.Value;
            }
            else
            {
            OsClientIdParm.Value = OsClientId;
            }
            XQuery.m_XQueryCommand.Parameters.Add(OsClientIdParm);				

						
            SqlParameter OsClientNumberParm = XQuery.m_XQueryCommand.CreateParameter();
            OsClientNumberParm.ParameterName = "@ClientNumber";
            OsClientNumberParm.SqlDbType = SqlDbType.VarChar;
            if (OsClientId == -1)
            {
            OsClientNumberParm.Value = DBNull.Value;
            }
            else
            {
            OsClientNumberParm.Value = OsClientNumber;
            }
            XQuery.m_XQueryCommand.Parameters.Add(OsClientNumberParm);

						
            SqlParameter OsClientNameParm = XQuery.m_XQueryCommand.CreateParameter();
            OsClientNameParm.ParameterName = "@ClientName";
            OsClientNameParm.SqlDbType = SqlDbType.VarChar;
            if (OsClientId == -1)
            {
            OsClientNameParm.Value = DBNull.Value;
            }
            else
            {
            OsClientNameParm.Value = OsClientName;
            }
            XQuery.m_XQueryCommand.Parameters.Add(OsClientNameParm);

            // Output-only parameter with no input value. The statement must assign the new
            // contract key to it.
            SqlParameter OsRentalContractIdParm = XQuery.m_XQueryCommand.CreateParameter();
            OsRentalContractIdParm.ParameterName = "@RentalContractId";
            OsRentalContractIdParm.SqlDbType = SqlDbType.Int;
            OsRentalContractIdParm.Direction = ParameterDirection.Output;
            XQuery.m_XQueryCommand.Parameters.Add(OsRentalContractIdParm);
						
						
            SqlDataReader reader = XQuery.m_XQueryCommand.ExecuteReader();
            reader.Read();
            // With a SqlDataReader, output parameter values are only filled in once the reader is
            // closed, so Close must come before the output parameter is read.
            reader.Close();
            this.QueryManager.Dispose();
            // form the output parameters
            return Int32.Parse(OsRentalContractIdParm.Value.ToString());
        }
        #endregion

        #region DelRentalContractRow
        /// <summary>
        /// Load the data for the 'DelRentalContractRow' method.
        /// </summary>
        public void DelRentalContractRow(Int32 RentalContractRowId)
        {
            // Statement 6715 deletes a single contract row by its row key, the key that
            // AddRentalContractRow returns.
            XQueryManager.XQueryStatement XQuery = this.QueryManager.GetStatement(6715);
							
            SqlParameter RentalContractRowIdParm = XQuery.m_XQueryCommand.CreateParameter();
            RentalContractRowIdParm.ParameterName = "@RentalContractRowId";
            RentalContractRowIdParm.SqlDbType = SqlDbType.Int;
            RentalContractRowIdParm.Value = RentalContractRowId;
            XQuery.m_XQueryCommand.Parameters.Add(RentalContractRowIdParm);

            SqlDataReader reader = XQuery.m_XQueryCommand.ExecuteReader();
            reader.Read();
            reader.Close();
            this.QueryManager.Dispose();
        }
        #endregion

        #region DelRentalContractItemRows
        /// <summary>
        /// Load the data for the 'DelRentalContractItemRows' method.
        /// </summary>
        public void DelRentalContractItemRows(Int32 RentalContractId,Int32 ItemId)
        {
            // Statement 6716 works on a contract id and item id pair rather than on a single row
            // key, so it can affect every row of that contract matching the item.
            XQueryManager.XQueryStatement XQuery = this.QueryManager.GetStatement(6716);
							
            SqlParameter RentalContractIdParm = XQuery.m_XQueryCommand.CreateParameter();
            RentalContractIdParm.ParameterName = "@RentalContractId";
            RentalContractIdParm.SqlDbType = SqlDbType.Int;
            RentalContractIdParm.Value = RentalContractId;
            XQuery.m_XQueryCommand.Parameters.Add(RentalContractIdParm);

						
            SqlParameter ItemIdParm = XQuery.m_XQueryCommand.CreateParameter();
            ItemIdParm.ParameterName = "@ItemId";
            ItemIdParm.SqlDbType = SqlDbType.Int;
            ItemIdParm.Value = ItemId;
            XQuery.m_XQueryCommand.Parameters.Add(ItemIdParm);							

            SqlDataReader reader = XQuery.m_XQueryCommand.ExecuteReader();
            reader.Read();
            reader.Close();
            this.QueryManager.Dispose();
        }
        #endregion

        #region AddRentalContractRow
        /// <summary>
        /// Load the data for the 'AddRentalContractRow' method.
        /// </summary>
        public Int32 AddRentalContractRow(Int32 RentalContractId,string SkuNumber,Int32 AmtRequested,string Remark)
        {
            // Statement 6717 adds a row to a contract for a SKU and requested amount, and returns
            // the new row key through @RentalContractRowId.
            XQueryManager.XQueryStatement XQuery = this.QueryManager.GetStatement(6717);
							
            SqlParameter RentalContractIdParm = XQuery.m_XQueryCommand.CreateParameter();
            RentalContractIdParm.ParameterName = "@RentalContractId";
            RentalContractIdParm.SqlDbType = SqlDbType.Int;
            RentalContractIdParm.Value = RentalContractId;
            XQuery.m_XQueryCommand.Parameters.Add(RentalContractIdParm);

						
            SqlParameter SkuNumberParm = XQuery.m_XQueryCommand.CreateParameter();
            SkuNumberParm.ParameterName = "@SkuNumber";
            SkuNumberParm.SqlDbType = SqlDbType.VarChar;
            SkuNumberParm.Value = SkuNumber;
            XQuery.m_XQueryCommand.Parameters.Add(SkuNumberParm);

            SqlParameter AmtRequestedParm = XQuery.m_XQueryCommand.CreateParameter();
            AmtRequestedParm.ParameterName = "@AmtRequested";
            AmtRequestedParm.SqlDbType = SqlDbType.Int;
            AmtRequestedParm.Value = AmtRequested;
            XQuery.m_XQueryCommand.Parameters.Add(AmtRequestedParm);

						
            SqlParameter RemarkParm = XQuery.m_XQueryCommand.CreateParameter();
            RemarkParm.ParameterName = "@Remark";
            RemarkParm.SqlDbType = SqlDbType.VarChar;
            // A null Remark is passed as is and not converted to DBNull.Value, unlike the client
            // fields in AddRentalContract.
            RemarkParm.Value = Remark;
            XQuery.m_XQueryCommand.Parameters.Add(RemarkParm);

            // Output-only parameter that the statement must fill with the new row key before the
            // reader is closed.
            SqlParameter RentalContractRowIdParm = XQuery.m_XQueryCommand.CreateParameter();
            RentalContractRowIdParm.ParameterName = "@RentalContractRowId";
            RentalContractRowIdParm.SqlDbType = SqlDbType.Int;
            RentalContractRowIdParm.Direction = ParameterDirection.Output;
            XQuery.m_XQueryCommand.Parameters.Add(RentalContractRowIdParm);
						
						
            SqlDataReader reader = XQuery.m_XQueryCommand.ExecuteReader();
            reader.Read();
            reader.Close();
            this.QueryManager.Dispose();
            // form the output parameters
            return Int32.Parse(RentalContractRowIdParm.Value.ToString());
        }
        #endregion

        #region UpdRentalContractRow
        /// <summary>
        /// Load the data for the 'UpdRentalContractRow' method.
        /// </summary>
        public void UpdRentalContractRow(Int32 RentalContractRowId,Int32 AmtRequested,string Remark)
        {
            // Statement 6718 overwrites the requested amount and remark of an existing row, found
            // by its row key.
            XQueryManager.XQueryStatement XQuery = this.QueryManager.GetStatement(6718);
							
            SqlParameter RentalContractRowIdParm = XQuery.m_XQueryCommand.CreateParameter();
            RentalContractRowIdParm.ParameterName = "@RentalContractRowId";
            RentalContractRowIdParm.SqlDbType = SqlDbType.Int;
            RentalContractRowIdParm.Value = RentalContractRowId;
            XQuery.m_XQueryCommand.Parameters.Add(RentalContractRowIdParm);

            SqlParameter AmtRequestedParm = XQuery.m_XQueryCommand.CreateParameter();
            AmtRequestedParm.ParameterName = "@AmtRequested";
            AmtRequestedParm.SqlDbType = SqlDbType.Int;
            AmtRequestedParm.Value = AmtRequested;
            XQuery.m_XQueryCommand.Parameters.Add(AmtRequestedParm);

						
            SqlParameter RemarkParm = XQuery.m_XQueryCommand.CreateParameter();
            RemarkParm.ParameterName = "@Remark";
            RemarkParm.SqlDbType = SqlDbType.VarChar;
            RemarkParm.Value = Remark;
            XQuery.m_XQueryCommand.Parameters.Add(RemarkParm);							

            SqlDataReader reader = XQuery.m_XQueryCommand.ExecuteReader();
            reader.Read();
            reader.Close();
            this.QueryManager.Dispose();
        }
        #endregion

        #region UpdRentalContractRowSkuNr
        /// <summary>
        /// Load the data for the 'UpdRentalContractRowSkuNr' method.
        /// </summary>
        public void UpdRentalContractRowSkuNr(Int32 RentalContractRowId,string SkuNumber)
        {
            // Statement 6719 changes only the SKU number of an existing row, found by its row key.
            XQueryManager.XQueryStatement XQuery = this.QueryManager.GetStatement(6719);
							
            SqlParameter RentalContractRowIdParm = XQuery.m_XQueryCommand.CreateParameter();
            RentalContractRowIdParm.ParameterName = "@RentalContractRowId";
            RentalContractRowIdParm.SqlDbType = SqlDbType.Int;
            RentalContractRowIdParm.Value = RentalContractRowId;
            XQuery.m_XQueryCommand.Parameters.Add(RentalContractRowIdParm);

						
            SqlParameter SkuNumberParm = XQuery.m_XQueryCommand.CreateParameter();
            SkuNumberParm.ParameterName = "@SkuNumber";
            SkuNumberParm.SqlDbType = SqlDbType.VarChar;
            SkuNumberParm.Value = SkuNumber;
            XQuery.m_XQueryCommand.Parameters.Add(SkuNumberParm);							

            SqlDataReader reader = XQuery.m_XQueryCommand.ExecuteReader();
            reader.Read();
            reader.Close();
            this.QueryManager.Dispose();
        }
        #endregion

        #region UpdRentalContractRowActionStatus
        /// <summary>
        /// Load the data for the 'UpdRentalContractRowActionStatus' method.
        /// </summary>
        public void UpdRentalContractRowActionStatus(Int32 RentalContractRowId,Int32 ClientActionId,string Remark)
        {
            // Statement 6720 records a client action id and remark against a row, found by its row
            // key.
            XQueryManager.XQueryStatement XQuery = this.QueryManager.GetStatement(6720);
							
            SqlParameter RentalContractRowIdParm = XQuery.m_XQueryCommand.CreateParameter();
            RentalContractRowIdParm.ParameterName = "@RentalContractRowId";
            RentalContractRowIdParm.SqlDbType = SqlDbType.Int;
            RentalContractRowIdParm.Value = RentalContractRowId;
            XQuery.m_XQueryCommand.Parameters.Add(RentalContractRowIdParm);

						
            SqlParameter ClientActionIdParm = XQuery.m_XQueryCommand.CreateParameter();
            ClientActionIdParm.ParameterName = "@ClientActionId";
            ClientActionIdParm.SqlDbType = SqlDbType.Int;
            ClientActionIdParm.Value = ClientActionId;
            XQuery.m_XQueryCommand.Parameters.Add(ClientActionIdParm);

						
            SqlParameter RemarkParm = XQuery.m_XQueryCommand.CreateParameter();
            RemarkParm.ParameterName = "@Remark";
            RemarkParm.SqlDbType = SqlDbType.VarChar;
            RemarkParm.Value = Remark;
            XQuery.m_XQueryCommand.Parameters.Add(RemarkParm);							

            SqlDataReader reader = XQuery.m_XQueryCommand.ExecuteReader();
            reader.Read();
            reader.Close();
            this.QueryManager.Dispose();
        }
        #endregion

        #region RentalContractRowMerge
        /// <summary>
        /// Load the data for the 'RentalContractRowMerge' method.
        /// </summary>
        public void RentalContractRowMerge(Int32 RentalContractRowId1,Int32 RentalContractRowId2)
        {
            // Statement 6721 receives two row keys. They are bound by name as
            // @RentalContractRowId1 and @RentalContractRowId2, so swapping the arguments swaps
            // their roles in the statement.
            XQueryManager.XQueryStatement XQuery = this.QueryManager.GetStatement(6721);
							
            SqlParameter RentalContractRowId1Parm = XQuery.m_XQueryCommand.CreateParameter();
            RentalContractRowId1Parm.ParameterName = "@RentalContractRowId1";
            RentalContractRowId1Parm.SqlDbType = SqlDbType.Int;
            RentalContractRowId1Parm.Value = RentalContractRowId1;
            XQuery.m_XQueryCommand.Parameters.Add(RentalContractRowId1Parm);

						
            SqlParameter RentalContractRowId2Parm = XQuery.m_XQueryCommand.CreateParameter();
            RentalContractRowId2Parm.ParameterName = "@RentalContractRowId2";
            RentalContractRowId2Parm.SqlDbType = SqlDbType.Int;
            RentalContractRowId2Parm.Value = RentalContractRowId2;
            XQuery.m_XQueryCommand.Parameters.Add(RentalContractRowId2Parm);

            SqlDataReader reader = XQuery.m_XQueryCommand.ExecuteReader();
            reader.Read();
            reader.Close();
            this.QueryManager.Dispose();
        }
        #endregion

        #region CancelRentalContract
        /// <summary>
        /// Load the data for the 'CancelRentalContract' method.
        /// </summary>
        public void CancelRentalContract(Int32 RentalContractId,string EmployeeLogName,string Remark)
        {
            // Statement 6722 cancels a contract. It records the employee log name and remark
            // passed in and returns nothing to the caller.
            XQueryManager.XQueryStatement XQuery = this.QueryManager.GetStatement(6722);
							
            SqlParameter RentalContractIdParm = XQuery.m_XQueryCommand.CreateParameter();
            RentalContractIdParm.ParameterName = "@RentalContractId";
            RentalContractIdParm.SqlDbType = SqlDbType.Int;
            RentalContractIdParm.Value = RentalContractId;
            XQuery.m_XQueryCommand.Parameters.Add(RentalContractIdParm);

						
            SqlParameter EmployeeLogNameParm = XQuery.m_XQueryCommand.CreateParameter();
            EmployeeLogNameParm.ParameterName = "@EmployeeLogName";
            EmployeeLogNameParm.SqlDbType = SqlDbType.VarChar;
            EmployeeLogNameParm.Value = EmployeeLogName;
            XQuery.m_XQueryCommand.Parameters.Add(EmployeeLogNameParm);

						
            SqlParameter RemarkParm = XQuery.m_XQueryCommand.CreateParameter();
            RemarkParm.ParameterName = "@Remark";
            RemarkParm.SqlDbType = SqlDbType.VarChar;
            RemarkParm.Value = Remark;
            XQuery.m_XQueryCommand.Parameters.Add(RemarkParm);							

            SqlDataReader reader = XQuery.m_XQueryCommand.ExecuteReader();
            reader.Read();
            reader.Close();
            this.QueryManager.Dispose();
        }
        #endregion

        #region CompleteRentalContract
        /// <summary>
        /// Load the data for the 'CompleteRentalContract' method.
        /// </summary>
        public string CompleteRentalContract(Int32 RentalContractId,string EmployeeLogName,DateTime RentalContractDate
            ,DateTime ExpectedRentalDate,string Remark)
        {
            // Starts empty but is always overwritten by the output parameter. The method either
            // returns that value or throws.
            string ReturnValue = "";
            // Statement 6723 completes a contract with the given dates, employee and remark, and
            // reports the resulting status code through @StatusSystemCode.
            XQueryManager.XQueryStatement XQuery = this.QueryManager.GetStatement(6723);
							
            SqlParameter RentalContractIdParm = XQuery.m_XQueryCommand.CreateParameter();
            RentalContractIdParm.ParameterName = "@RentalContractId";
            RentalContractIdParm.SqlDbType = SqlDbType.Int;
            RentalContractIdParm.Value = RentalContractId;
            XQuery.m_XQueryCommand.Parameters.Add(RentalContractIdParm);

						
            SqlParameter EmployeeLogNameParm = XQuery.m_XQueryCommand.CreateParameter();
            EmployeeLogNameParm.ParameterName = "@EmployeeLogName";
            EmployeeLogNameParm.SqlDbType = SqlDbType.VarChar;
            EmployeeLogNameParm.Value = EmployeeLogName;
            XQuery.m_XQueryCommand.Parameters.Add(EmployeeLogNameParm);

						
            SqlParameter RemarkParm = XQuery.m_XQueryCommand.CreateParameter();
            RemarkParm.ParameterName = "@Remark";
            RemarkParm.SqlDbType = SqlDbType.VarChar;
            RemarkParm.Value = Remark;
            XQuery.m_XQueryCommand.Parameters.Add(RemarkParm);

						
            SqlParameter RentalContractDateParm = XQuery.m_XQueryCommand.CreateParameter();
            RentalContractDateParm.ParameterName = "@RentalContractDate";
            RentalContractDateParm.SqlDbType = SqlDbType.DateTime;
            // The dates go as SqlDbType.DateTime values, so they must fall within the SQL datetime
            // range; a DateTime.MinValue argument would be rejected.
            RentalContractDateParm.Value = RentalContractDate;
            XQuery.m_XQueryCommand.Parameters.Add(RentalContractDateParm);

						
            SqlParameter ExpectedRentalDateParm = XQuery.m_XQueryCommand.CreateParameter();
            ExpectedRentalDateParm.ParameterName = "@ExpectedRentalDate";
            ExpectedRentalDateParm.SqlDbType = SqlDbType.DateTime;
            ExpectedRentalDateParm.Value = ExpectedRentalDate;
            XQuery.m_XQueryCommand.Parameters.Add(ExpectedRentalDateParm);

            SqlParameter StatusSystemCodeParm = XQuery.m_XQueryCommand.CreateParameter();
            StatusSystemCodeParm.ParameterName = "@StatusSystemCode";
            StatusSystemCodeParm.SqlDbType = SqlDbType.VarChar;
            // A variable-length output parameter needs an explicit Size, or SqlClient rejects the
            // command. A longer value from the statement is cut to 40 characters.
            StatusSystemCodeParm.Size = 40;
            StatusSystemCodeParm.Direction = ParameterDirection.Output;
            XQuery.m_XQueryCommand.Parameters.Add(StatusSystemCodeParm);

            // ExecuteNonQuery sets output parameters as soon as it returns, so no reader has to be
            // closed first, unlike the ExecuteReader methods.
            XQuery.m_XQueryCommand.ExecuteNonQuery();
            // A direct string cast means a NULL status from the statement (DBNull.Value) raises
            // InvalidCastException instead of returning null.
            ReturnValue = (string)StatusSystemCodeParm.Value;
            this.QueryManager.Dispose();
            return ReturnValue;
        }
        #endregion

        #region MakeRentalContractNr
        /// <summary>
        /// Load the data for the 'MakeRentalContractNr' method.
        /// </summary>
        public Int32 MakeRentalContractNr(out string UIRentalContractNr)
        {
            // Statement 1371 takes no inputs and produces the next contract number in two forms:
            // the integer for AddRentalContract and a display string.
            XQueryManager.XQueryStatement XQuery = this.QueryManager.GetStatement(1371);
							
            SqlParameter RentalContractNrParm = XQuery.m_XQueryCommand.CreateParameter();
            RentalContractNrParm.ParameterName = "@RentalContractNr";
            RentalContractNrParm.SqlDbType = SqlDbType.Int;
            RentalContractNrParm.Direction = ParameterDirection.Output;
            XQuery.m_XQueryCommand.Parameters.Add(RentalContractNrParm);

            SqlParameter UIRentalContractNrParm = XQuery.m_XQueryCommand.CreateParameter();
            UIRentalContractNrParm.ParameterName = "@UIRentalContractNr";
            UIRentalContractNrParm.SqlDbType = SqlDbType.VarChar;
            // Size 20 is required for the varchar output and caps the display number at 20
            // characters.
            UIRentalContractNrParm.Size = 20;
            UIRentalContractNrParm.Direction = ParameterDirection.Output;
            XQuery.m_XQueryCommand.Parameters.Add(UIRentalContractNrParm);

            SqlDataReader reader = XQuery.m_XQueryCommand.ExecuteReader();
            // The reader is read once and closed so that both output parameters are filled before
            // they are read below.
            reader.Read();
            reader.Close();
            this.QueryManager.Dispose();
            // A direct unboxing cast, so a NULL output raises InvalidCastException. The display
            // string below instead becomes empty when NULL, because DBNull.Value.ToString()
            // returns an empty string.
            Int32 ReturnValue = (Int32)RentalContractNrParm.Value;
            UIRentalContractNr = UIRentalContractNrParm.Value.ToString();
            return ReturnValue;
        }
        #endregion

        #region DeleteRentalContract
        /// <summary>
        /// Load the data for the 'DeleteRentalContract' method.
        /// </summary>
        public void DeleteRentalContract(Int32 RentalContractId)
        {
            // Statement 6724 is called with only the contract key. Its effect is separate from
            // CancelRentalContract, which also sends an employee log name and remark.
            XQueryManager.XQueryStatement XQuery = this.QueryManager.GetStatement(6724);
							
            SqlParameter RentalContractIdParm = XQuery.m_XQueryCommand.CreateParameter();
            RentalContractIdParm.ParameterName = "@RentalContractId";
            RentalContractIdParm.SqlDbType = SqlDbType.Int;
            RentalContractIdParm.Value = RentalContractId;
            XQuery.m_XQueryCommand.Parameters.Add(RentalContractIdParm);

            SqlDataReader reader = XQuery.m_XQueryCommand.ExecuteReader();
            reader.Read();
            reader.Close();
            this.QueryManager.Dispose();
        }
        #endregion

    }

}
