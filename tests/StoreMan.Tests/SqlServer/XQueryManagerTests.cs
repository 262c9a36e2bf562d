// The query layer (LORROLIO XQueryManager) against the database as the programs reach it: the SQL
// Server stand-in (stubs/SqlServer) on PostgreSQL, started with stubs/SqlServer/start.sh.
using System;
using System.Data;
using System.Data.SqlClient;
using LORROLIO.Support.DataLayer.QueryManager;
using Xunit;

namespace StoreMan.Tests.SqlServer
{
    /// <summary>XQueryManager on the DSN of the programs' configs (EmbeddedCredentials reads the same).</summary>
    sealed class StandInQueryManager : XQueryManager
    {
        /// <summary>
        /// Connection string for both the query manager and the fixture's raw connections, so the
        /// rows the fixture seeds are the rows the tests read.
        /// </summary>
        public const string Dsn = "Data Source=127.0.0.1,1433;Initial Catalog=storeman;User ID=storeman;Password=storeman";
        /// <summary>
        /// Setting the inherited ConnectionString here points every GetStatement and GetString call
        /// at Dsn; each test builds its own manager and disposes it at the end.
        /// </summary>
        public StandInQueryManager() { ConnectionString = Dsn; }
    }

    /// <summary>Statements 99001-99003 and strings 99000-99002 (language 0) for these tests only.</summary>
    public sealed class XQueryTestRows : IDisposable
    {
        /// <summary>
        /// xUnit builds this fixture once, before the first test of XQueryManagerTests, and
        /// disposes it after the last, so all facts share the seeded rows.
        /// </summary>
        public XQueryTestRows()
        {
            // The deletes run first so rows left by an aborted earlier run cannot collide with the
            // inserts. Type 0 yields CommandType.Text and type 2 yields StoredProcedure, as
            // StatementsLoadByIdAndByName asserts, so 99003 stores only the function name. The
            // function's out parameter Count answers the @Count output parameter, and its body
            // qualifies MsgLangId with the function name to tell the argument from the column.
            Run(@"delete from XQueryMap where XQueryId between 99001 and 99003;
                delete from WWWStringTranslation where StringId between 99000 and 99002;
                insert into WWWStringTranslation (StringId, MsgLangId, StrValue) values (99000, 0, 'fixture');
                insert into XQueryMap (XQueryId, XQueryName, XQueryStatement, XQueryStatementType) values
                 (99001, 'XQueryTest.Strings', 'select StringId, MsgLangId, StrValue from WWWStringTranslation where MsgLangId = @MsgLangId order by StringId', 0),
                 (99002, 'XQueryTest.AddString', 'insert into WWWStringTranslation (StringId, MsgLangId, StrValue) values (@StringId, @MsgLangId, @StrValue)', 0),
                 (99003, 'XQueryTest.CountStrings', 'XQueryTest_CountStrings', 2);
                create or replace function XQueryTest_CountStrings(MsgLangId integer, out Count integer) as $$
                  select count(*)::integer from WWWStringTranslation w where w.MsgLangId = XQueryTest_CountStrings.MsgLangId $$ language sql");
        }

        /// <summary>
        /// Clears the same id ranges, which also removes strings 99001 and 99002 written by
        /// CommitKeepsAndRollbackDropsTheWork, then drops the function.
        /// </summary>
        public void Dispose()
        {
            Run(@"delete from XQueryMap where XQueryId between 99001 and 99003;
                delete from WWWStringTranslation where StringId between 99000 and 99002;
                drop function XQueryTest_CountStrings");
        }

        /// <summary>
        /// Opens a fresh connection per call and sends the whole multi-statement text as one batch,
        /// outside any transaction.
        /// </summary>
        static void Run(string sql)
        {
            using (var c = new SqlConnection(StandInQueryManager.Dsn))
            {
                c.Open();
                new SqlCommand(sql, c).ExecuteNonQuery();
            }
        }
    }

    public class XQueryManagerTests : IClassFixture<XQueryTestRows>
    {
        [Fact]
        public void StatementsLoadByIdAndByName()
        {
            var qm = new StandInQueryManager();
            var byId = qm.GetStatement(99001);
            var byName = qm.GetStatement("XQueryTest.AddString");
            var proc = qm.GetStatement(99003);

            Assert.Equal("XQueryTest.Strings", byId.m_XQueryName);
            Assert.Equal(CommandType.Text, byId.m_XQueryCommand.CommandType);
            Assert.Equal(99002, byName.m_XQueryId);
            Assert.Equal(CommandType.StoredProcedure, proc.m_XQueryCommand.CommandType);
            // 98999 lies just below the seeded range, so no statement exists and GetStatement
            // throws its own exception type instead of returning null.
            var e = Assert.Throws<XQueryManager.XQueryManagerException>(() => qm.GetStatement(98999));
            Assert.Contains("Statement 98999 not found", e.Message);
            qm.Dispose();
        }

        [Fact]
        public void ReadsRowsAndAnOutputParameter()
        {
            var qm = new StandInQueryManager();
            var s = qm.GetStatement(99001);
            // The caller adds parameters whose names match the placeholders in the stored
            // statement text.
            s.m_XQueryCommand.Parameters.Add("@MsgLangId", SqlDbType.Int).Value = 0;
            int rows = 0;
            using (SqlDataReader dr = s.m_XQueryCommand.ExecuteReader())
            {
                // Index 2 follows the select list StringId, MsgLangId, StrValue.
                Assert.Equal("StrValue", dr.GetName(2));
                while (dr.Read())
                {
                    // String 1000 is checked only if present in the language-0 rows; rows counts
                    // every language-0 string, including fixture row 99000.
                    if ((int)dr["StringId"] == 1000) Assert.Equal("StoreMan database", (string)dr["StrValue"]);
                    rows++;
                }
            }
            s = qm.GetStatement(99003);
            s.m_XQueryCommand.Parameters.Add("@MsgLangId", SqlDbType.Int).Value = 0;
            // The parameter object is kept so its Value can be read after execution, even after
            // the manager is disposed.
            var count = s.m_XQueryCommand.Parameters.Add("@Count", SqlDbType.Int);
            count.Direction = ParameterDirection.Output;
            s.m_XQueryCommand.ExecuteNonQuery();
            qm.Dispose();

            Assert.True(rows > 0);
            // The function counts the same language-0 rows the select returned, so both numbers
            // agree as long as nothing writes in between, which the assembly-wide ban on parallel
            // tests ensures.
            Assert.Equal(rows, (int)count.Value);
        }

        [Fact]
        public void CommitKeepsAndRollbackDropsTheWork()
        {
            // Each call uses its own manager, so the reads below come from a manager that did not
            // take part in either transaction.
            AddStringInTransaction(99001, commit: true);
            AddStringInTransaction(99002, commit: false);

            var qm = new StandInQueryManager();
            Assert.Equal("kept", qm.GetString(99001));
            // GetString wraps an unknown id in tildes, so the rolled-back 99002 reads "~99002~"
            // and not "dropped".
            Assert.Equal("~99002~", qm.GetString(99002));
            // A duplicate key comes back as SQL Server's error 2627 (Security.UpdateUsersByDataset tells it apart).
            var e = Assert.Throws<SqlException>(() => AddString(qm, 99001));
            Assert.Equal(2627, e.Number);
            qm.Dispose();
        }

        static void AddStringInTransaction(int id, bool commit)
        {
            var qm = new StandInQueryManager();
            // AddString runs between BeginTransaction and Commit or Rollback on the same manager,
            // so the insert shares that transaction's outcome.
            qm.BeginTransaction();
            AddString(qm, id);
            if (commit) qm.Commit(); else qm.Rollback();
            qm.Dispose();
        }

        static void AddString(XQueryManager qm, int id)
        {
            var s = qm.GetStatement("XQueryTest.AddString");
            s.m_XQueryCommand.Parameters.Add("@StringId", SqlDbType.Int).Value = id;
            s.m_XQueryCommand.Parameters.Add("@MsgLangId", SqlDbType.Int).Value = 0;
            // 99001 is written as "kept" and any other id as "dropped", so a rollback that failed
            // would show up as "dropped" on the read.
            s.m_XQueryCommand.Parameters.Add("@StrValue", SqlDbType.VarChar, 40).Value = id == 99001 ? "kept" : "dropped";
            s.m_XQueryCommand.ExecuteNonQuery();
        }

        [Fact]
        public void DataAdapterUpdateWritesThroughTheCommandBuilder()
        {
            var qm = new StandInQueryManager();
            var s = qm.GetStatement(99001);
            s.m_XQueryCommand.Parameters.Add("@MsgLangId", SqlDbType.Int).Value = 0;
            // The adapter wraps the loaded statement's command as its SelectCommand;
            // SqlCommandBuilder derives the UPDATE from that select's schema, which needs a key
            // column among the selected ones.
            var da = new SqlDataAdapter(s.m_XQueryCommand);
            var cb = new SqlCommandBuilder(da);
            var table = new DataTable();
            da.Fill(table);
            // Changes fixture row 99000 from "fixture" to "changed"; [0] throws if the fixture row
            // is missing.
            table.Select("StringId = 99000")[0]["StrValue"] = "changed";
            // Update returns the number of rows written: only the one changed row.
            Assert.Equal(1, da.Update(table));
            // The builder quotes column names in brackets in the generated command text.
            Assert.Contains("[StrValue]", cb.GetUpdateCommand().CommandText);
            Assert.Equal("changed", qm.GetString(99000));
            qm.Dispose();
        }

        [Fact]
        public void GetStringReadsTheTranslationOrMarksItMissing()
        {
            var qm = new StandInQueryManager();
            Assert.Equal("StoreMan database", qm.GetString(1000));
            // 424242 has no translation, so the id comes back between tildes.
            Assert.Equal("~424242~", qm.GetString(424242));
            qm.Dispose();
        }
    }
}
