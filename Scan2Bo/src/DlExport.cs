/*
 * Data-layer calls for export sessions, their text lines and their log lines. Each method takes a
 * prepared statement from QueryManager by query id, adds typed parameters, runs it with
 * ExecuteReader, reads once, closes the reader and disposes QueryManager. AddExportSession is the
 * only method that returns a value: the new session id, taken from an output parameter.
 */
using LORROLIO.Support.DataLayer;
using LORROLIO.Support.DataLayer.QueryManager;
using System.Data.SqlClient;
using System.Data;

namespace Scan2Bo
{
    public class DlExport : DataObjectBaseForms
    {
        // member (-field) variabelen

        int nExportId;                              


        public DlExport()
        {
            nExportId = -1;
        }

        public int ExportId
        {
            get { return nExportId; }
            set { nExportId = value; }
        }


        // business logica, read/write properties & methods

        /// <summary>
        /// Function to create a new session record
        /// </summary>
        /// <returns> Return value is the Session Reference Nr </returns>
        public int AddExportSession(string SessionSerialNumber, string StatusSystemCode)
        {
            // The importer passes "??" as a placeholder serial for each block and an empty serial
            // for the session that logs a failed file.
            XQueryManager.XQueryStatement x =
                QueryManager.GetStatement((int)(Scan2BoQueryDefinitions.EnumQueryID.ExportSession_AddExportSessionByWinForms));
            SqlParameter p = null;

            p = x.m_XQueryCommand.CreateParameter();
            p.ParameterName = "@SessionSerialNumber";
            p.SqlDbType = SqlDbType.VarChar;
            p.Value = SessionSerialNumber;
            x.m_XQueryCommand.Parameters.Add(p);

            p = x.m_XQueryCommand.CreateParameter();
            p.ParameterName = "@StatusSystemCode";
            p.SqlDbType = SqlDbType.VarChar;
            p.Value = StatusSystemCode;
            x.m_XQueryCommand.Parameters.Add(p);

            p = x.m_XQueryCommand.CreateParameter();
            p.ParameterName = "@SessionId";
            p.SqlDbType = SqlDbType.Int;
            p.Direction = ParameterDirection.Output;
            x.m_XQueryCommand.Parameters.Add(p);

            // Output parameters of a SqlCommand are filled only once the reader is closed, which
            // is why the value is read after Close.
            SqlDataReader Reader = x.m_XQueryCommand.ExecuteReader();

            Reader.Read();
            Reader.Close();
            QueryManager.Dispose();

            // p is the last parameter created, @SessionId, so the returned value is the id of the
            // new session.
            return int.Parse(p.Value.ToString());

        }


        /// <summary>
        /// Adds textline to the ExportSession table.
        /// Will be exported in the backoffice export.
        /// </summary>
        /// <param name="SessionId">Primary Key of the Export Session table that has to be added a Textline</param>
        /// <param name="Txt">The string that has to be added to the Export session to be transmitted</param>
        public void AddExportTxtLine(int SessionId, string Txt)
        {
            // The importer adds lines in file order, starting with the block's U line.
            XQueryManager.XQueryStatement x =
                QueryManager.GetStatement((int)(Scan2BoQueryDefinitions.EnumQueryID.ExportSession_AddTxtLine));
            SqlParameter p = null;

            p = x.m_XQueryCommand.CreateParameter();
            p.ParameterName = "@SessionId";
            p.SqlDbType = SqlDbType.Int;
            p.Value = SessionId;
            x.m_XQueryCommand.Parameters.Add(p);

            p = x.m_XQueryCommand.CreateParameter();
            p.ParameterName = "@Txt";
            p.SqlDbType = SqlDbType.VarChar;
            p.Value = Txt;
            x.m_XQueryCommand.Parameters.Add(p);


            SqlDataReader Reader = x.m_XQueryCommand.ExecuteReader();

            Reader.Read();
            Reader.Close();
            QueryManager.Dispose();
        }

        /// <summary>
        /// Update the status of the Export Session
        /// </summary>
        /// <param name="SessionId">Primary key of the Export Session</param>
        /// <param name="StatusSystemCode">Its status.
        /// Possible values: "waiting" (to be transmitted) and "completed" (after transmission)</param>
        public void ChgExportSessionStatus(int SessionId, string StatusSystemCode)
        {
            // The importer sets "completed" here for export sessions of flagged Scan2Bo sessions
            // once the file has been processed without error.
            XQueryManager.XQueryStatement x =
                QueryManager.GetStatement((int)(Scan2BoQueryDefinitions.EnumQueryID.ExportSession_ChgStatus));
            SqlParameter p = null;

            p = x.m_XQueryCommand.CreateParameter();
            p.ParameterName = "@SessionId";
            p.SqlDbType = SqlDbType.Int;
            p.Value = SessionId;
            x.m_XQueryCommand.Parameters.Add(p);

            p = x.m_XQueryCommand.CreateParameter();
            p.ParameterName = "@StatusSystemCode";
            p.SqlDbType = SqlDbType.VarChar;
            p.Value = StatusSystemCode;
            x.m_XQueryCommand.Parameters.Add(p);

            SqlDataReader Reader = x.m_XQueryCommand.ExecuteReader();

            Reader.Read();
            Reader.Close();
            QueryManager.Dispose();
        }


        public void ExportSessionFillSerialNr(int SessionId, string SessionSerialNumber)
        {
            // Replaces the "??" placeholder once a flagged session's serial is known from its Q
            // line.
            XQueryManager.XQueryStatement x =
                QueryManager.GetStatement((int)(Scan2BoQueryDefinitions.EnumQueryID.ExportSession_FillSerialNr));
            SqlParameter p = null;

            p = x.m_XQueryCommand.CreateParameter();
            p.ParameterName = "@SessionId";
            p.SqlDbType = SqlDbType.Int;
            p.Value = SessionId;
            x.m_XQueryCommand.Parameters.Add(p);

            p = x.m_XQueryCommand.CreateParameter();
            p.ParameterName = "@SessionSerialNumber";
            p.SqlDbType = SqlDbType.VarChar;
            p.Value = SessionSerialNumber;
            x.m_XQueryCommand.Parameters.Add(p);

            SqlDataReader Reader = x.m_XQueryCommand.ExecuteReader();

            Reader.Read();
            Reader.Close();
            QueryManager.Dispose();
        }

        public void DeleteExportSession(int ExpSesNr)
        {
            // The importer deletes export sessions of blocks whose Scan2Bo session already existed
            // and of sessions closed without error.
            XQueryManager.XQueryStatement x =
                 QueryManager.GetStatement((int)(Scan2BoQueryDefinitions.EnumQueryID.ExportSession_DeleteSession));

            SqlParameter p = null;

            p = x.m_XQueryCommand.CreateParameter();
            p.ParameterName = "@SessionId";
            p.SqlDbType = SqlDbType.Int;
            p.Value = ExpSesNr;
            x.m_XQueryCommand.Parameters.Add(p);


            SqlDataReader Reader = x.m_XQueryCommand.ExecuteReader();

            Reader.Read();
            Reader.Close();
            QueryManager.Dispose();
        }

        /// <summary>
        /// Adds a Logline to the ExportSessionLog table.
        /// </summary>
        /// <param name="SessionId">PK ExportSession table</param>
        /// <param name="MsgNo">Scan2BoMessageno</param>
        /// <param name="FoutMelding">Scan2Bo Messagetext</param>
        internal void AddExportSessionLog(int SessionId, int MsgNo, string FoutMelding, int S2BSesId)
        {
            // @Scan2BoSessionId is -1 when the log line concerns the whole file rather than one
            // Scan2Bo session.
            XQueryManager.XQueryStatement x =
                QueryManager.GetStatement((int)(Scan2BoQueryDefinitions.EnumQueryID.ExportSessionLog_AddLogLine));
            SqlParameter p = null;

            p = x.m_XQueryCommand.CreateParameter();
            p.ParameterName = "@SessionId";
            p.SqlDbType = SqlDbType.Int;
            p.Value = SessionId;
            x.m_XQueryCommand.Parameters.Add(p);

            p = x.m_XQueryCommand.CreateParameter();
            p.ParameterName = "@Scan2BoSessionId";
            p.SqlDbType = SqlDbType.Int;
            p.Value = S2BSesId;
            x.m_XQueryCommand.Parameters.Add(p);

            p = x.m_XQueryCommand.CreateParameter();
            p.ParameterName = "@MessageNo";
            p.SqlDbType = SqlDbType.Int;
            p.Value = MsgNo;
            x.m_XQueryCommand.Parameters.Add(p);

            p = x.m_XQueryCommand.CreateParameter();
            p.ParameterName = "@LogText";
            p.SqlDbType = SqlDbType.VarChar;
            p.Value = FoutMelding;
            x.m_XQueryCommand.Parameters.Add(p);

            SqlDataReader Reader = x.m_XQueryCommand.ExecuteReader();

            Reader.Read();
            Reader.Close();
            QueryManager.Dispose();
        }


    }
}
