/*
 * Runs SQL statements stored as rows in an XQueryMap table instead of in code. Callers ask for a
 * statement by id or name; the manager looks it up in a process-wide cache or the database, binds
 * it to the right SqlConnection and returns a ready SqlCommand inside an XQueryStatement. A lazily
 * opened internal connection, built from ConnectionString, serves the lookups and all statements
 * with connection id 1, while other ids get a separate connection found through XQueryConnection.
 * One optional transaction per manager is begun, saved, committed or rolled back explicitly, and
 * Dispose waits for it to end. Nested singletons provide the statement cache and a level-filtered
 * file log shared by all instances.
 */
namespace LORROLIO.Support.DataLayer.QueryManager
{				   
    using System;
	using System.Collections;
    using System.Collections.Specialized;
    using System.Data.SqlClient;
    using System.Text;
    using System.IO;
    using System.Diagnostics;
    using System.Data;

    /// <summary>
    /// The XQueryManager is responsible for the handling and execution of Queries
    /// </summary>
    public class XQueryManager : System.IDisposable
    {        
		/// <summary>
		/// Process-wide command timeout in seconds; -1 means the setting has not been read yet, so
		/// only the first manager constructed reads DatabaseTimeout and every later instance reuses
		/// the value.
		/// </summary>
		private static int nCachedCommandTimeout = -1;
        /// <summary>
        /// A transaction still open when the object is finalized is rolled back, and any error from
        /// that is swallowed so no exception escapes the finalizer.
        /// </summary>
        ~XQueryManager()
        {
            if (this.m_DbTransaction != null)
            {
                System.Diagnostics.Trace.WriteLine("XQueryManager Transaction", "XQueryManager has open transactions on destroy. Open Transactions are rolled back.");
                try
                {
                    Rollback();
                }
                catch
                {
                }
            }
            m_QueryCache = null;
        }

        /// <summary>
        /// Standard Constructor
        /// </summary>
        protected internal XQueryManager()
        {
            this.m_DbInternal = null;
            this.m_DbTransaction = null;
            // Caching is on by default; subclasses can clear this protected flag to make every
            // lookup read XQueryMap.
            this.m_bUseStatementCaching = true;
            // Every manager gets the same cache and log singletons, so a statement loaded by one
            // instance is served from memory to all others.
            this.m_QueryCache	= XQueryManager.XQueryCache.GetInstance();
            XQueryManager.m_Log = XQueryManager.XQueryLog.GetInstance();
            this.m_bIsDisposing = false;
			// A missing, empty or non-numeric DatabaseTimeout gives 30 seconds; e.g. "abc" fails
			// TryParse, which leaves 0, and then 30 overwrites it, while "0" parses and SqlCommand
			// treats 0 as no time limit.
			if (XQueryManager.nCachedCommandTimeout==-1)
			{
				string sTimeout = LORROLIO.Support.Tools.GlobalSettings.GetAppSetting("DatabaseTimeout");
				if (sTimeout==null) 
				{
					XQueryManager.nCachedCommandTimeout = 30;
				}
				else
					if (sTimeout==string.Empty)
				{
					XQueryManager.nCachedCommandTimeout = 30;
				}
				else
					if (System.Int32.TryParse(sTimeout, out XQueryManager.nCachedCommandTimeout)==false)
				{
					XQueryManager.nCachedCommandTimeout = 30;
				}
				// Written only when LogLevel is 5 or more; the default level of 1 drops it.
				m_Log.LogMessage(string.Format("QueryManager::QueryManager. CachedCommandTimeout set to {0}", nCachedCommandTimeout),5);
			}
        }
        /// <summary>
        /// Barebone Start a transaction. The management of the transactions has to be done
        /// by the application logic
        /// </summary>
        /// <returns></returns>
        public bool BeginTransaction()
        {
            m_Log.LogMessage("QueryManager::BeginTransaction",5);
            if (CheckConnectionOpen())
            {
                // Only one transaction per manager: a second BeginTransaction before Commit or
                // Rollback throws instead of nesting, and Save gives inner points.
                if (this.m_DbTransaction == null) 
                {
                    // The transaction lives on the internal connection only, so statements that
                    // GetStatement binds to another connection run outside it.
                    this.m_DbTransaction = m_DbInternal.BeginTransaction();
                    return true;
                } 
                else 
                {
                    m_Log.LogMessage("XQueryManager::BeginTransaction: QueryManager is already part of a transaction", 5);
	                throw new LORROLIO.Support.LORROLIODataLogicException("XQueryManager is already of a transaction");
                }
            } 
            else 
            {
                throw new XQueryManagerException("XQueryManager InternalConnection could not be opened.");
            }
        }
        /// <summary>
        /// Commit a transaction
        /// </summary>
        /// <returns></returns>
        public bool Commit()
        {
            m_Log.LogMessage("QueryManager::Commit",5);
            if (CheckConnectionOpen())
            {
                if (this.m_DbTransaction != null)
                {
                    m_DbTransaction.Commit();
                    // Disposing and clearing the transaction lets BeginTransaction start a new one
                    // and lets Dispose close the connection.
                    m_DbTransaction.Dispose();
                    m_DbTransaction = null;
                    // Completes a Dispose that was postponed while the transaction was open,
                    // closing the internal connection now.
                    if (m_bIsDisposing) 
                    {
                        Dispose();
                    }
                    return true;
                }
                else 
                {
                    m_Log.LogMessage("XQueryManager::Commit: QueryManager is not part of a transaction", 5);
	                throw new LORROLIO.Support.LORROLIODataLogicException("Not engaded in a transaction");
                }
            }
            else 
            {
                throw new XQueryManagerException("XQueryManager InternalConnection could not be opened.");
            }
        }
        /// <summary>
        /// SAve at point
        /// </summary>
        /// <param name="sName">Name of the Save point</param>
        /// <returns></returns>
        public bool Save(string sName)
        {
            m_Log.LogMessage("QueryManager::Save("+sName+")", 5);
            if (CheckConnectionOpen())
            {
                if (this.m_DbTransaction != null)
                {
                    // A save point keeps the transaction open; Rollback(sName) can later undo only
                    // the work done after it.
                    m_DbTransaction.Save(sName);
                    return true;
                }
                else 
                {
                    m_Log.LogMessage("XQueryManager::Save: QueryManager is not part of a transaction", 5);
	                throw new LORROLIO.Support.LORROLIODataLogicException("Not engaded in a transaction");
                }
            } 
            else 
            {
                throw new XQueryManagerException("XQueryManager InternalConnection could not be opened.");
            }
        }
        /// <summary>
        /// Rollback to a save point
        /// </summary>
        /// <param name="sName">Name of the save point</param>
        /// <returns></returns>
        public bool Rollback(string sName)
        {
            m_Log.LogMessage("QueryManager::Rollback("+sName+")",5);
            if (CheckConnectionOpen())
            {
                if (this.m_DbTransaction != null)
                {
                    // Undoes work after the named save point only; the transaction stays active
                    // and must still end with Commit or Rollback().
                    m_DbTransaction.Rollback(sName);
                    return true;
                }
                else 
                {
                    m_Log.LogMessage("XQueryManager::Rollback 2: QueryManager is not part of a transaction", 5);
	                throw new LORROLIO.Support.LORROLIODataLogicException("Not engaded in a transaction");
                }
            } 
            else 
            {
                throw new XQueryManagerException("XQueryManager InternalConnection could not be opened.");
            }
        }
        /// <summary>
        /// Full Rollback
        /// </summary>
        /// <returns></returns>
        public bool Rollback()
        {
            m_Log.LogMessage("QueryManager::Rollback",5);
            if (CheckConnectionOpen())
            {
                if (this.m_DbTransaction != null)
                {
                    m_DbTransaction.Rollback();
                    m_DbTransaction.Dispose();
                    m_DbTransaction = null;
                    // Same postponed-Dispose completion as in Commit.
                    if (m_bIsDisposing) 
                    {
                        Dispose();
                    }
					return true;
                }
                else 
                {
                    m_Log.LogMessage("XQueryManager::Rollback: QueryManager is not part of a transaction", 5);
	                throw new LORROLIO.Support.LORROLIODataLogicException("Not engaded in a transaction");
                }
            } 
            else 
            {
                throw new XQueryManagerException("XQueryManager InternalConnection could not be opened.");
            }
        }
        /// <summary>
        /// Destroy the object
        /// </summary>
        public void Dispose()
        {
            m_Log.LogMessage("QueryManager::Dispose", 5);
            // Nothing to close when the internal connection was never opened.
            if (m_DbInternal != null)	
            {
                // Closing is postponed while a transaction is open, because closing the connection
                // would end it; Commit and Rollback() call Dispose again once m_bIsDisposing is
                // set.
                if (this.m_DbTransaction == null)
                {
                    m_Log.LogMessage("XQueryManager::QueryManager: Querymanager Disposed",5);
                    m_DbInternal.Close();
                    // Clearing the field means a later call reopens a new connection through
                    // CheckConnectionOpen, so a disposed manager can still be used.
                    m_DbInternal = null;
                }
                else 
                {
                    m_Log.LogMessage("XQueryManager::Dispose: Querymanager engaged in transaction. Dispose delayed to end of transaction", 1);
                    m_bIsDisposing = true;
                }
            }
        }
        /// <summary>
        /// Try to retrieve a XQueryStatment from cache
        /// </summary>
        /// <param name="QueryId"></param>
        /// <returns></returns>
        protected XQueryStatement GetStatementFromCache(int QueryId)
        {
            // Throws XQueryManagerException on a miss, which GetStatement takes as the signal to
            // load from the database.
            XQueryStatement s = m_QueryCache.GetStatementFromCache(QueryId);
            // The cache hands back a copy, so a command later assigned to it never touches the
            // cached entry.
            s.m_XQueryCommand = null;
            return s;
        }

        protected XQueryStatement GetStatementFromCache(string QueryName)
        {
            XQueryStatement s = m_QueryCache.GetStatementFromCache(QueryName);
            s.m_XQueryCommand = null;
            return s;
        }
        
        /// <summary>
        /// Opens the internal connection on first use and reuses it afterwards; returns false only
        /// when Open raises InvalidOperationException, and each caller turns false into an
        /// XQueryManagerException.
        /// </summary>
        protected bool CheckConnectionOpen()
        {
            bool bOpen = false;
            m_Log.LogMessage("XQueryManager::CheckConnectionOpen() called", 5);
            /* Check Internal Connectionstring */
            if (m_sConnectionStringInternal == null || m_sConnectionStringInternal == "") 
            {
                m_Log.LogMessage("XQueryManager::CheckConnectionOpen(): Open SqlConnection Internal: Connectionstring not set or empty", 1);
                throw new XQueryManagerException("XQueryManager: InternalConnection could not be opened (no DSN set).");
            }
            if (m_DbInternal == null) 
            {
                m_Log.LogMessage("XQueryManager::CheckConnectionOpen(): New m_DbInternal",10);
                /*  Open Internal connection */
                m_DbInternal = new System.Data.SqlClient.SqlConnection();
                m_DbInternal.ConnectionString = this.m_sConnectionStringInternal;
                try 
                {
                    m_DbInternal.Open();
                    bOpen = true;
                } 
                catch (InvalidOperationException) 
                {
                    m_Log.LogMessage("InvalidOperationException on SqlConnection Internal", 1);
                    // Clearing the field lets the next call retry with a new connection object.
                    m_DbInternal = null;
                }
                catch (SqlException e) 
                {
                    m_Log.LogMessage("SqlException on SqlConnection Internal", 5);
                    m_Log.LogMessage(e.Message, 1);
                    // A SqlException is logged, the field cleared for a later retry, and the
                    // exception passed on to the caller.
                    m_DbInternal = null;
                     throw e;
                }
            } else {
                // An existing connection object is taken as open; its state is not checked again.
                m_Log.LogMessage("*** m_DbInternal already open.", 5);
                bOpen = true;
            }
            return bOpen;
        }

        /// <summary>
        /// Loads one XQueryMap row by id, adds it to the shared cache and returns the new
        /// statement, whose command is still null.
        /// </summary>
        protected XQueryStatement GetStatementFromConnection(int QueryId)
        {
            if (CheckConnectionOpen())
            {    
                XQueryStatement s;
				
                // QueryId is an int, so the concatenated text holds only digits and a sign.
                SqlCommand c = new SqlCommand("Select * from XQueryMap where XQueryId = " + 
                    QueryId.ToString(), m_DbInternal);
                // SqlClient refuses commands on a connection with a pending local transaction
                // unless Transaction is set, so every command on the internal connection is
                // enlisted.
                if (this.m_DbTransaction != null) {
                    c.Transaction = m_DbTransaction;
                }

                SqlDataReader dr = c.ExecuteReader(System.Data.CommandBehavior.SingleRow);
                
                if (dr.Read()) 
                {
                    try
                    {
                        // A failing column cast in the XQueryStatement constructor closes the
                        // reader before rethrowing, leaving the connection free for later
                        // commands.
                        s = new XQueryStatement(dr);
                    }
                    catch
                    {
                        dr.Close();
                        throw;
                    }
                } 
                else 
                {
                    dr.Close();
                    dr = null;
                    c = null;
                    throw new XQueryManagerException(string.Format("Statement {0} not found", QueryId));
                }
                // AddStatement keeps the first entry when the name or id is already cached, so
                // loading the same statement twice changes nothing.
                this.m_QueryCache.AddStatement(s);
                // The reader is closed before returning because, unless multiple active result
                // sets are enabled, the connection serves one open reader at a time and
                // GetStatement runs further commands on it.
                dr.Close();
                dr = null;
                c = null;
                m_Log.LogMessage("XQueryManager retrieved statement from connection: " + QueryId.ToString());
                return s;
            } 
            else 
            {
                throw new XQueryManagerException("XQueryManager InternalConnection could not be opened.");
            }

        }

        protected XQueryStatement GetStatementFromConnection(string QueryName)
        {
            if (CheckConnectionOpen())
            {    
                XQueryStatement s;

                SqlCommand c = new SqlCommand("Select * from XQueryMap where XQueryName = @XQueryName", m_DbInternal);
                // A null name is sent as an empty string so the parameter always has a value; the
                // name travels as a parameter, not as SQL text.
                c.Parameters.AddWithValue("@XQueryName", QueryName ?? string.Empty);
                if (this.m_DbTransaction != null) {
                    c.Transaction = m_DbTransaction;
                }

                SqlDataReader dr = c.ExecuteReader(System.Data.CommandBehavior.SingleRow);
                if (dr.Read()) 
                {
                    try
                    {
                        s = new XQueryStatement(dr);
                    }
                    catch
                    {
                        dr.Close();
                        throw;
                    }
                } 
                else 
                {
                    dr.Close();
                    dr = null;
                    c = null;
                    throw new XQueryManagerException(string.Format("Statement {0} not found", QueryName));
                }
                this.m_QueryCache.AddStatement(s);
                dr.Close();
                dr = null;
                c = null;
                m_Log.LogMessage("XQueryManager retrieved statement from connection: " + QueryName);
                return s;
            } else {
                throw new XQueryManagerException("XQueryManager InternalConnection could not be opened.");
            }

        }
        /// <summary>
        /// Get a Statemten from the database by Query ID,
        /// if the statement is not in the Cache, it will be loaded
        /// and included in the cache.
        /// </summary>
        /// <param name="QueryId"></param>
        /// <returns></returns>
        public XQueryStatement GetStatement(int QueryId)
        {
            if (CheckConnectionOpen())
            {
                SqlConnection conUse;
                XQueryStatement s = null;
                bool bCached = false;
                // With caching off every call reads XQueryMap; with it on, a cache miss arrives as
                // XQueryManagerException and falls through to the database load.
                if (m_bUseStatementCaching)
                {
                    try 
                    {
                        s = GetStatementFromCache(QueryId);
                        bCached = true;
                    } 
                    catch (XQueryManagerException)
                    {
                        bCached = false;
                    }
                }
                if (!bCached)
                {
                        s = GetStatementFromConnection(QueryId);
                }
                // Connection id 1 runs the statement on the internal connection; any other id is
                // looked up in XQueryConnection for its own connection string.
                if (s.m_XQueryConnectionId == 1) {
                    conUse = m_DbInternal;
                } else {
                    SqlCommand c = new SqlCommand("Select * from XQueryConnection where XQueryConnectionId = " + 
                        s.m_XQueryConnectionId.ToString(), m_DbInternal);
                    if (this.m_DbTransaction != null) {
                        c.Transaction = m_DbTransaction;
                    }

                    SqlDataReader dr = c.ExecuteReader(System.Data.CommandBehavior.SingleRow);
                    if (dr.Read()) 
                    {
                        // The new connection is opened here and handed to the returned command;
                        // ExecuteReader closes it with its reader, and callers running the command
                        // another way must close s.m_XQueryCommand.Connection themselves.
                        string sConnection = (string)dr["XQueryDSN"];
                        conUse = new SqlConnection(sConnection);
                        conUse.Open();
                    }
                    else 
                    {
                        dr.Close();
                        // The reader is closed before throwing so the internal connection stays
                        // usable.
                        throw new XQueryManagerException("XQueryManager: Unable to open connectionid = " + s.m_XQueryConnectionId.ToString());
                    }
                    dr.Close();
                }
                s.m_XQueryCommand = new SqlCommand(s.m_XQueryStatement, conUse);
				// Applies the timeout read from settings, e.g. 30 seconds when DatabaseTimeout is
				// missing.
				s.m_XQueryCommand.CommandTimeout = XQueryManager.nCachedCommandTimeout;
				// Enlisted only on the internal connection, because a SqlTransaction belongs to
				// the connection that began it.
				if (this.m_DbTransaction != null && conUse == m_DbInternal) {
                    s.m_XQueryCommand.Transaction = m_DbTransaction;
                }
                // Only type 2 becomes a stored procedure; types 0 and 1 (TableDirect) both run as
                // plain SQL text.
                if (s.m_XQueryStatementType == (int)XQueryStatement.QueryStatementType.StoredProcedure) 
                {
                    s.m_XQueryCommand.CommandType = CommandType.StoredProcedure;
                }
                else 
                {
                    s.m_XQueryCommand.CommandType = CommandType.Text;
                }
                m_Log.LogMessage("XQueryManager statement: " + s.m_XQueryStatement);
                // Each call returns its own copy, so callers can add parameters to its command
                // without affecting other callers.
                return s;
            } else {
                throw new XQueryManagerException("GetStatement by Id: XQueryManager InternalConnection could not be opened.");
            }
        }
        /// <summary>
        /// Retrieve a Statement by it's Name, if the name is not known in 
        /// the Cache, it will be retrieved from the database via m_DbInternal.
        /// It will also insert the statement in the Cache
        /// </summary>
        /// <param name="sQueryName"></param>
        /// <returns></returns>
        public XQueryStatement GetStatement(string sQueryName)
        {
            // Same flow as GetStatement(int) keyed by name; the cache compares names without case
            // because StringDictionary lower-cases its keys.
            if (CheckConnectionOpen())
            {
                SqlConnection conUse;
                XQueryStatement s = null;
                bool bCached = false;
                if (m_bUseStatementCaching)
                {
                    try 
                    {
                        s = GetStatementFromCache(sQueryName);
                        bCached = true;
                    } 
                    catch (XQueryManagerException)
                    {
                        bCached = false;
                    }
                }
                if (!bCached)
                {
                    s = GetStatementFromConnection(sQueryName);
                }
                if (s.m_XQueryConnectionId == 1)
                {
                    conUse = m_DbInternal;
                }
                else 
                {
                    SqlCommand c = new SqlCommand("Select * from XQueryConnection where XQueryConnectionId = " + 
                        s.m_XQueryConnectionId.ToString(), m_DbInternal);
                    if (this.m_DbTransaction != null) {
                        c.Transaction = m_DbTransaction;
                    }

                    SqlDataReader dr = c.ExecuteReader(System.Data.CommandBehavior.SingleRow);
                    if (dr.Read()) 
                    {
                        string sConnection = (string)dr["XQueryDSN"];
                        conUse = new SqlConnection(sConnection);
                        conUse.Open();
                    } else {
                        dr.Close();
                        throw new XQueryManagerException("XQueryManager: Unable to open connectionid = " + s.m_XQueryConnectionId.ToString());
                    }
                    dr.Close();
                }
                s.m_XQueryCommand = new SqlCommand(s.m_XQueryStatement, conUse);
                if (this.m_DbTransaction != null && conUse == m_DbInternal) {
                    s.m_XQueryCommand.Transaction = m_DbTransaction;
                }
                if (s.m_XQueryStatementType == (int)XQueryStatement.QueryStatementType.StoredProcedure) 
                {
                    s.m_XQueryCommand.CommandType = CommandType.StoredProcedure;
                }
                else 
                {
                    s.m_XQueryCommand.CommandType = CommandType.Text;
                }
                m_Log.LogMessage("XQueryManager statement: " + s.m_XQueryStatement);
                return s;
            }
            else
            {
                throw new XQueryManagerException("GetStatement by Name: XQueryManager InternalConnection could not be opened.");
            }
        }
        /// <summary>
        /// Execute statement by ID, and return a SqlDataReader with the 
        /// result
        /// </summary>
        /// <param name="nQueryId"></param>
        /// <returns></returns>
        public SqlDataReader ExecuteReader(int nQueryId)
        {
            m_Log.LogMessage("XQueryManager: ExecuteReader by Id: " + nQueryId.ToString());
            XQueryStatement s = GetStatement(nQueryId);
            // Readers on the internal connection leave it open (Default), because it is shared;
            // readers on a separately opened connection use CloseConnection so closing the reader
            // releases that connection.
            return s.m_XQueryCommand.ExecuteReader(s.m_XQueryCommand.Connection == m_DbInternal ? System.Data.CommandBehavior.Default : System.Data.CommandBehavior.CloseConnection);
        }
        /// <summary>
        /// Execute statement by name, and return a SqlDataReader with the 
        /// result
        /// </summary>
        /// <param name="sQueryName"></param>
        /// <returns></returns> 
        public SqlDataReader ExecuteReader(string sQueryName)
        {
            m_Log.LogMessage("XQueryManager: ExecuteReader by name: " + sQueryName);
            XQueryStatement s = GetStatement(sQueryName);
            return s.m_XQueryCommand.ExecuteReader(s.m_XQueryCommand.Connection == m_DbInternal ? System.Data.CommandBehavior.Default : System.Data.CommandBehavior.CloseConnection);
        }

        /// <summary>
        /// Must be set before the first database call; once the internal connection exists, a new
        /// value takes effect only after Dispose clears it.
        /// </summary>
        public string ConnectionString
        {
            get
            {
               return m_sConnectionStringInternal;
            }
            set
            {
                m_sConnectionStringInternal = value;
            }
        }
        /// <summary>
        /// Return a string from the database in the required language
        /// </summary>
        /// <param name="nId">String ID to be returned</param>
        /// <returns></returns>
        public string GetString(int nId)
        {
            // Returns the text for nId in the current Language; e.g. nId 42 gives StrValue when a
            // row exists, "~42~" when none does, and "@42@" when the internal connection could not
            // be opened.
            string sResult;
            StringBuilder sSql = new StringBuilder();
            sSql.Append(" select StrValue from WWWStringTranslation where stringid = ");
            sSql.Append(nId.ToString());
            sSql.Append(" and MsgLangId  = ");
            // m_nLanguage is 0 until Language is set; both values are ints, so the built SQL holds
            // only numbers.
            sSql.Append(m_nLanguage.ToString());
            if (CheckConnectionOpen())
            {
                SqlDataReader dr;
                SqlCommand c = new SqlCommand(sSql.ToString(), m_DbInternal);
                if (this.m_DbTransaction != null) {
                    c.Transaction = m_DbTransaction;
                }

                dr = c.ExecuteReader(System.Data.CommandBehavior.SingleRow);
                if (dr.Read())
                {
                    sResult = (string)dr["StrValue"];
                }
                else 
                {
                    StringBuilder sCon = new StringBuilder();
                    sCon.Append('~');
                    sCon.Append(nId.ToString());
                    sCon.Append('~');
                    sResult = sCon.ToString();
                }
                dr.Close();
                dr = null;
            }
            else 
            {
                StringBuilder sCon = new StringBuilder();
                sCon.Append('@');
                sCon.Append(nId.ToString());
                sCon.Append('@');
                sResult = sCon.ToString();
            }
            return sResult;
        }

        /// <summary>
        /// Language id that GetString matches against MsgLangId.
        /// </summary>
        public int Language
        {
            get
            {
                return this.m_nLanguage;
            }
            set
            {
                this.m_nLanguage = value;
            }
        }

        /// <summary>
        /// One XQueryMap row plus, once GetStatement has bound it, the SqlCommand to run; the
        /// public fields are copied one by one by Copy and XQueryCache.AddStatement.
        /// </summary>
        public class XQueryStatement
        {
            /// <summary>
            /// Stored as an int in m_XQueryStatementType; GetStatement treats only StoredProcedure
            /// differently.
            /// </summary>
            public enum QueryStatementType : int
            {
                Text = 0,
                TableDirect = 1,
                StoredProcedure = 2
            }
			
            public int m_XQueryId;
            public string m_XQueryName;
            public string m_XQueryStatement;
            public int m_XQueryStatementType;
            public int m_XQueryNumParam;
            public string m_XQueryResultType;
            /// <summary>
            /// 1 selects the internal connection; any other value is a key in XQueryConnection.
            /// </summary>
            public int m_XQueryConnectionId;
            public System.Data.SqlClient.SqlCommand m_XQueryCommand;
            /// <summary>
            /// Constructor
            /// </summary>
            public XQueryStatement()
            {
                m_XQueryId = 0;
                m_XQueryName = "Unknown";
                m_XQueryStatement = "";
                // Defaults give connection id 1 and type TableDirect, which GetStatement runs as
                // text.
                m_XQueryStatementType = (int)QueryStatementType.TableDirect;
                m_XQueryNumParam = 0;
                m_XQueryResultType = "RC";
                m_XQueryConnectionId = 1;
                m_XQueryCommand = null;
            }
            /// <summary>
            /// Constructor over SqlDatareader
            /// </summary>
            /// <param name="dr"></param>
            public XQueryStatement(System.Data.SqlClient.SqlDataReader dr)
            {
                // Each column is cast directly, so a NULL or differently typed column throws
                // InvalidCastException.
                m_XQueryId = (int)dr["XQueryId"];
                m_XQueryName = (string)dr["XQueryName"];
                m_XQueryStatement = (string)dr["XQueryStatement"];
                m_XQueryStatementType = (int)dr["XQueryStatementType"];
                m_XQueryNumParam = (int)dr["XQueryNumParam"];
                m_XQueryResultType = (string)dr["XQueryResultType"];
                m_XQueryConnectionId = (int)dr["XQueryConnectionId"];
                m_XQueryCommand = null;
            }
            /// <summary>
            /// Return a Copy of the otherone
            /// </summary>
            /// <returns></returns>
            public XQueryManager.XQueryStatement Copy()
            {
                return Copy(false);
            }

            /// <summary>
            /// With WithCommand the copy shares the same SqlCommand object; Copy() leaves it null,
            /// which is what the cache hands out.
            /// </summary>
            public XQueryManager.XQueryStatement Copy(bool WithCommand) 
            {
                XQueryManager.XQueryStatement copy = new XQueryStatement();
                copy.m_XQueryConnectionId = this.m_XQueryConnectionId;
                copy.m_XQueryId = this.m_XQueryId;
                copy.m_XQueryName = string.Copy(this.m_XQueryName);
                copy.m_XQueryNumParam = this.m_XQueryNumParam;
                copy.m_XQueryResultType = string.Copy(this.m_XQueryResultType);
                copy.m_XQueryStatement = string.Copy(this.m_XQueryStatement);
                copy.m_XQueryStatementType = this.m_XQueryStatementType;
                if (WithCommand) 
                {
                    copy.m_XQueryCommand = this.m_XQueryCommand;
                }
                else 
                {
                    copy.m_XQueryCommand = null;
                }
                return copy;
            }
        }
        /// <summary>
        /// This class implements the caching of Query statements
        /// as a singleton
        /// </summary>
        public class XQueryCache : System.IDisposable
        {


            private static XQueryCache single;
            /// <summary>
            /// Records that the constructor has run; GetInstance checks it to decide whether to
            /// create the instance.
            /// </summary>
            static private bool created = false;
            /// <summary>
            /// Statements will also be retrievable 
            /// by their numeric ID.
            /// </summary>
            protected System.Collections.Specialized.StringDictionary	m_StatementsByName;
            /// <summary>
            /// Maps the id as text to the ArrayList index as text, the same index
            /// m_StatementsByName holds for that statement's name.
            /// </summary>
            protected System.Collections.Specialized.StringDictionary	m_StatementsByNumber;
            /// <summary>
            /// Entries are only appended, so stored indexes stay valid until Dispose clears all
            /// three collections.
            /// </summary>
            protected System.Collections.ArrayList			m_StatementsCache;

            /// <summary>
            /// Creates the instance on the first call and returns that same instance on every later
            /// call.
            /// </summary>
            public static XQueryCache GetInstance()
            {
                if (created == false) 
                {
                    XQueryCache.single = new XQueryCache();	
                }
                return single;
            }
            /// <summary>
            /// Constructor
            /// </summary>
            private XQueryCache()
            {
                this.m_StatementsByName = new StringDictionary();
                this.m_StatementsByNumber = new StringDictionary();
                this.m_StatementsCache = new System.Collections.ArrayList();
                single = this;
                created = true;
            }
            /// <summary>
            /// Search the cache
            /// for a statement by it's ID
            /// </summary>
            /// <param name="nQueryId"></param>
            /// <returns></returns>
            public XQueryManager.XQueryStatement GetStatementFromCache(int nQueryId)
            {
                XQueryStatement s;
                string sKey = nQueryId.ToString();
                s = null;
                // Example: id 17 stored at index 3 maps "17" to "3", which is parsed back to 3 to
                // read m_StatementsCache[3].
                if (m_StatementsByNumber.ContainsKey(sKey))
                {
                    // Cache-Hit
                    string sIndex = m_StatementsByNumber[sKey];
                    int nIndex = System.Convert.ToInt32(sIndex);
                    s = (XQueryStatement)m_StatementsCache[nIndex];
                    XQueryManager.m_Log.LogMessage("GetStatementFromCache(byId) retrieved statement: " + sKey, 5);
                }
                if (s == null) 
                {
                    throw new XQueryManagerException("Statement not found");
                }
                // A copy is returned so callers can attach a command without altering the cached
                // entry.
                return s.Copy();
            }
            /// <summary>
            /// Get a statement from the Cache.
            /// </summary>
            /// <param name="sQueryName"></param>
            /// <returns></returns>
            public XQueryManager.XQueryStatement GetStatementFromCache(string sQueryName)
            {
                XQueryStatement s = null;
                // StringDictionary lower-cases keys, so "GetUser" and "getuser" hit the same
                // entry.
                if (this.m_StatementsByName.ContainsKey(sQueryName)) 
                {
                    // Cache-Hit
                    string sIndex = this.m_StatementsByName[sQueryName];
                    int nIndex = System.Convert.ToInt32(sIndex);
                    s = (XQueryStatement)this.m_StatementsCache[nIndex];
                    XQueryManager.m_Log.LogMessage("GetStatementFromCache(byname) retrieved statement: " + sQueryName, 5);
                }
                if (s == null) 
                {
                    throw new XQueryManager.XQueryManagerException("Statement not found");
                }
                return s.Copy();
            }
            /// <summary>
            /// Add an statement to the cache. The items will be accessible
            /// through name or number
            /// </summary>
            /// <param name="sStatement"></param>
            public void AddStatement(XQueryStatement sStatement)
            {
                int writeIndex;
                // The cached entry is a new copy with no command, so the cache holds no SqlCommand
                // or connection.
                XQueryStatement s = new XQueryStatement();

                s.m_XQueryConnectionId = sStatement.m_XQueryConnectionId;
                s.m_XQueryId = sStatement.m_XQueryId;
                s.m_XQueryName = string.Copy(sStatement.m_XQueryName);
                s.m_XQueryNumParam = sStatement.m_XQueryNumParam;
                s.m_XQueryResultType = string.Copy(sStatement.m_XQueryResultType);
                s.m_XQueryStatement = string.Copy(sStatement.m_XQueryStatement);
                s.m_XQueryStatementType = sStatement.m_XQueryStatementType;
                s.m_XQueryCommand = null;
                // The check and all three inserts happen under one lock so the name map, id map
                // and list stay aligned.
                lock (m_StatementsCache)
                {
                    // A statement whose name or id is already present is dropped without error,
                    // keeping the first entry for both keys.
                    if (m_StatementsByName.ContainsKey(sStatement.m_XQueryName) || m_StatementsByNumber.ContainsKey(sStatement.m_XQueryId.ToString()))
                    {
                        return;
                    }
                    // ArrayList.Add returns the new slot index, which both maps store as text.
                    writeIndex = m_StatementsCache.Add(s);
                    m_StatementsByName.Add(sStatement.m_XQueryName, writeIndex.ToString());
                    m_StatementsByNumber.Add(sStatement.m_XQueryId.ToString(), writeIndex.ToString());
                }
            }

            /// <summary>
            /// Empties the cache shared by every manager; the instance stays usable and refills on
            /// later misses.
            /// </summary>
            public void Dispose()
            {
                /* Release all references */
                m_StatementsCache.Clear();
                m_StatementsByNumber.Clear(); 
                m_StatementsByName.Clear();
            }
        }

        /// <summary>
        /// Process-wide file log that appends one line per accepted message, filtering by level
        /// where lower numbers are more important.
        /// </summary>
        public class XQueryLog
        {
            // Static Instance
            private static XQueryLog single;
            // Private data for singleton instance
            private static bool created = false;
            protected string m_sLogFilename;
            protected TextWriter m_txtWriter;
            /// <summary>
            /// Messages with a level above this are dropped; it starts at 1, so only level-1
            /// messages reach the file.
            /// </summary>
            protected int m_logLevel;
            /// <summary>
            /// Public interface
            /// </summary>
            /// <returns></returns>
            public static XQueryLog GetInstance()
            {
                if (created == false) 
                {
                    XQueryManager.XQueryLog.single = new XQueryLog();	
                }
                return single;
            }

            /// <summary>
            /// Constructor
            /// </summary>
            private XQueryLog()
            {
                single = this;
                created = true;
                m_sLogFilename = "c:\\XQuery.log";
                m_txtWriter = null;
                m_logLevel = 1;
            }

            public string LogFilename
            {
                get
                {
                    return m_sLogFilename;
                }
                set
                {
                    m_sLogFilename = value;
                }
            }

            /// <summary>
            /// Uses level 5, so these messages are written only when LogLevel is 5 or more.
            /// </summary>
            public int LogMessage(string sMessage)
            {
                return LogMessage(sMessage, 5);
            }

            /// <summary>
            /// Multithreaded Logging with retry
            /// </summary>
            /// <param name="sMessage"></param>
            /// <param name="level"></param>
            public int LogMessage(string sMessage, int level)
            {
                // Example: with LogLevel 1, a level-5 message returns 1 without touching the file,
                // while a level-1 message is written.
                if (level > m_logLevel)
                {
                    return 1;
                }
                else
                {
                    // nRetries starts at 1 and the loop ends at 10, so opening the file is tried
                    // at most 9 times, with no wait between tries.
                    int nRetries = 1;
                    TextWriter txtWriter = null;
                    while (nRetries<10) 
                    {
                        try 
                        {
                            // The file is opened in append mode for each message and closed right
                            // after, so no handle is held between calls.
                            txtWriter = TextWriter.Synchronized(File.AppendText(this.m_sLogFilename));
                        }
                        catch
                        {
                            nRetries++;
                            continue;
                        }
                        break;
                    }
                    // Returns 0 when the line was written and 1 when it was filtered out or every
                    // open attempt failed.
                    if (nRetries<10) 
                    {
                        txtWriter.WriteLine(sMessage);
                        txtWriter.Flush();
                        txtWriter.Close();
                        txtWriter = null;
                        return 0;
                    }
                    else 
                    {
                        return 1;
                    }
                }
            }

            /// <summary>
            /// Raising it to 5 adds the trace messages logged at that level; 10 also adds the
            /// new-connection message from CheckConnectionOpen.
            /// </summary>
            public int LogLevel
            {
                get
                {
                    return m_logLevel;
                }
                set
                {
                    m_logLevel = value;
                }
            }
        }
        /// <summary>
        /// Exception class for the XQueryManager. The exceptions will be
        /// tagged by the Manager decoration.
        /// </summary>
        public class XQueryManagerException : LORROLIO.Support.LORROLIODataLogicException
        {
            /// <summary>
            /// Every message is prefixed with "XQueryManagerException: " before it reaches the base
            /// exception.
            /// </summary>
            public XQueryManagerException(string sBericht) : base("XQueryManagerException: " + sBericht) {}
            public XQueryManagerException(string sBericht, System.Exception innerException) : base("XQueryManagerException: " + sBericht, innerException) {}
        }
        /// <summary>
        /// Language id for GetString; 0 until Language is set.
        /// </summary>
        protected int m_nLanguage;
        protected string m_sConnectionStringInternal;
        /// <summary>
        /// Static and set by each constructor to the same singleton, so nested classes such as
        /// XQueryCache can log through it.
        /// </summary>
        protected static XQueryManager.XQueryLog m_Log;
        /// <summary>
        /// Opened by CheckConnectionOpen on first use and closed by Dispose; used for lookups, for
        /// statements with connection id 1 and for the transaction.
        /// </summary>
        protected System.Data.SqlClient.SqlConnection m_DbInternal;
        /// <summary>
        /// The one open transaction, or null when none is active.
        /// </summary>
        private System.Data.SqlClient.SqlTransaction m_DbTransaction;
        /// <summary>
        /// Set when Dispose is called during a transaction so that Commit or Rollback() finish the
        /// dispose.
        /// </summary>
        private bool m_bIsDisposing;
        protected bool m_bUseStatementCaching;
        private XQueryCache m_QueryCache;
    }
}
