// The statements behind the screens of Fendelor's menus (Database/40-69) as the business and data
// layers run them against the database (stubs/SqlServer/start.sh loads Database/), with the
// program's own build/Fendelor.exe.config. Start and sample data: Database/69_screens_data.sql.
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using LORROLIO.Support.DataLayer.QueryManager;
using LORROLIO.Support.Tools.Licensing;
using StoreManApp.BusinessLayer;
using StoreManApp.DataLayer;
using Xunit;

namespace StoreMan.Tests.Screens
{
    /// <summary>
    /// Test classes that share this collection name are run one after another by xUnit, so the
    /// Scan2Bo row that TakeScanSession inserts and then deletes never overlaps another class in
    /// the same collection.
    /// </summary>
    [Collection("Scan2Bo rows")] // not while Scan2BoImportTests reads back the rows its import adds
    public class ScreenQueryTests
    {
        [Fact]
        public void ReportCentreListsGroupsReportsAndLinePrinterLines()
        {
            // ReportTree joins each group as Description[name:type ...], separated by spaces, so a
            // group without reports still shows as "Terminal[]". The groups appear in the order
            // LoadChildrenOf returns them.
            string tree = Run(p => p.ReportTree());
            Assert.Equal("Medewerkers[Werknemers:ReportTypeCrystalReport Werknemers (bonprinter):ReportTypeLinePrinterReport] Terminal[] Goederenstroom[Externe ontvangst:ReportTypeCrystalReport]", tree);
            // Only the first column of the report's first row is returned, so this compares the
            // header line and nothing else.
            Assert.Equal("Nr    Aanmeldnaam     Naam", Run(p => p.LinePrinterReport("LPEmployee")));
        }

        [Fact]
        public void ArticleSearchFindsTheItemAndItsSkus()
        {
            // The format is the number of matching items, a colon, then every SKU of the first
            // item as "SKUNumber CharValue1 CharValue2 CharValue3|". The searched 8710001000428
            // comes third, because every SKU of its item is listed and not only the one that
            // matched.
            Assert.Equal("1:8710001000411 41 Zwart 100.10|8710001000527 42 Rood 100.20|8710001000428 42 Zwart 100.10|8710001000435 43 Zwart 100.10|",
                Run(p => p.ArticleSearch("8710001000428")));
            // The user's '*' is any characters: only item 2 has a SKU number ending in 1426.
            Assert.StartsWith("1:8710001001426 42 Zwart", Run(p => p.ArticleSearch("*1426")));
        }

        [Fact]
        public void NewInventoryGetsItsBlocksAndIsListed()
        {
            // The parts are created-and-listed, the block count left in numBlocks by
            // CreateInventory, the inventory's status, the number of block rows, and the first
            // block's status.
            Assert.Equal("True 3 Open 3 New", Run(p => p.NewInventory(3)));
        }

        [Fact]
        public void ScanCorrectionTakesASessionOnlyOnce()
        {
            // The parts are the header's ErrorNumber, the results of the first and second
            // SetSessieInProgress calls, and the status value the second call puts out.
            Assert.Equal("138 True False 15", Run(p => p.TakeScanSession()));
        }

        [Fact]
        public void SalesReplenishmentFollowsTheSortDirection()
        {
            // The brand order is read once with BrandName ascending, then read again after the
            // direction is flipped, so the same two brands come back reversed.
            Assert.Equal("Nordkap Velox > Velox Nordkap", Run(p => p.SalesReplenishmentBrands()));
        }

        /// <summary>
        /// Each test runs its Probe in a fresh AppDomain whose configuration file is Fendelor's
        /// config. Because Probe derives from MarshalByRefObject, the calls cross into that domain
        /// through a proxy. Unloading the domain afterwards drops any static state the layers built
        /// up, so no state carries over between tests.
        /// </summary>
        static string Run(Func<Probe, string> test)
        {
            var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = FendelorConfig() };
            AppDomain domain = AppDomain.CreateDomain("screens", null, setup);
            try
            {
                // CreateInstanceAndUnwrap builds the Probe inside the new domain, and the test
                // delegate calls it through the returned proxy.
                return test((Probe)domain.CreateInstanceAndUnwrap(typeof(Probe).Assembly.FullName, typeof(Probe).FullName));
            }
            finally
            {
                // The domain is unloaded in finally, so it goes away even when the probe throws.
                AppDomain.Unload(domain);
            }
        }

        static string FendelorConfig()
        {
            // The search walks from the base directory up to the file-system root. The first
            // ancestor that holds build/Fendelor.exe.config wins, and the exception below is
            // thrown only when no ancestor has one.
            for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string config = Path.Combine(dir.FullName, "build", "Fendelor.exe.config");
                if (File.Exists(config))
                    return config;
            }
            throw new FileNotFoundException("build/Fendelor.exe.config");
        }

        /// <summary>
        /// Every Probe method runs inside the child domain and folds its findings into one string,
        /// so a test needs a single equality check.
        /// </summary>
        public class Probe : MarshalByRefObject
        {
            public string ReportTree()
            {
                var sb = new StringBuilder();
                var groups = new BlRepGroups();
                groups.LoadChildrenOf(0);
                foreach (BlRepGroup group in groups)
                {
                    var reports = new BlReports();
                    reports.LoadReportsOfGroup(group.GroupId);
                    var names = new StringBuilder();
                    foreach (BlReport report in reports)
                        names.Append(names.Length > 0 ? " " : "").Append(report + ":" + report.ReportType);
                    sb.Append(sb.Length > 0 ? " " : "").Append(group.Description + "[" + names + "]");
                }
                return sb.ToString();
            }

            /// <summary>The first line of a line-printer report run as FormLinePrintPreview runs it (no parameters).</summary>
            public string LinePrinterReport(string code)
            {
                var report = new BlReport();
                report.ReportCode = code;
                report.LoadByCode();
                var qm = new XQueryManagerFormsDirect();
                // For a line-printer report, ReportFileName is parsed as the number of the
                // statement that GetStatement loads. A non-numeric value makes int.Parse throw.
                var statement = qm.GetStatement(int.Parse(report.ReportFileName));
                using (var reader = statement.m_XQueryCommand.ExecuteReader())
                {
                    // The Read result is not checked, so this assumes the report yields at least
                    // one row.
                    reader.Read();
                    string line = reader[0].ToString();
                    qm.Dispose();
                    return line;
                }
            }

            /// <summary>
            /// Brand first in the sort order of Aanvuloverzicht verkopen as its Sortering sets it, ascending and
            /// then flipped: the brands of report LPSalesRpl's lines, run as FormLinePrintPreview runs it.
            /// </summary>
            public string SalesReplenishmentBrands()
            {
                // BrandName is added as the first sort key, ascending, for SalesRepl. The finally
                // block removes it again, so the sort setting stored in the database does not
                // outlast the test.
                BlPrintSequence.AddOrUpdate("BrandName", 1, "A", "SalesRepl");
                try
                {
                    string ascending = SalesReplenishmentBrandOrder();
                    BlPrintSequence.FlipSortSequence("BrandName", "SalesRepl");
                    return ascending + " > " + SalesReplenishmentBrandOrder();
                }
                finally
                {
                    BlPrintSequence.Remove("BrandName", "SalesRepl");
                }
            }

            static string SalesReplenishmentBrandOrder()
            {
                var report = new BlReport();
                report.ReportCode = "LPSalesRpl";
                report.LoadByCode();
                var qm = new XQueryManagerFormsDirect();
                var statement = qm.GetStatement(int.Parse(report.ReportFileName));
                // The statement runs with language 1043 and Details set to 0.
                statement.m_XQueryCommand.Parameters.Add(new SqlParameter("@languageId", SqlDbType.Int) { Value = 1043 });
                statement.m_XQueryCommand.Parameters.Add(new SqlParameter("@Details", SqlDbType.Int) { Value = 0 });
                string brands = "";
                using (var reader = statement.m_XQueryCommand.ExecuteReader())
                    while (reader.Read())
                    {
                        string line = reader[0].ToString();
                        // Only lines longer than 16 characters that start with a digit are taken
                        // as article lines, and the brand is the first word from column 16 on. A
                        // brand is appended only when it differs from the last one added. For
                        // example, lines with Nordkap, Nordkap and Velox yield "Nordkap Velox".
                        if (line.Length > 16 && char.IsDigit(line[0]) && !brands.EndsWith(" " + line.Substring(16).Split(' ')[0]))
                            brands += " " + line.Substring(16).Split(' ')[0];
                    }
                qm.Dispose();
                return brands.Trim();
            }

            public string ArticleSearch(string skuNumber)
            {
                // Items whose SKU number matches the given part are loaded for language 1043.
                // Rows[0] below throws when nothing matches.
                DataTable items = BlItem.LoadBySkuNumberPart(skuNumber, 1043).Tables[0];
                var sb = new StringBuilder(items.Rows.Count + ":");
                // Only the SKUs of the first matching item are listed.
                foreach (DataRow row in BlSku.DataSetGetSkuNumbersByItem((int)items.Rows[0]["ItemId"], 1043).Tables["Sku"].Rows)
                    sb.Append(row["SKUNumber"] + " " + row["CharValue1"] + " " + row["CharValue2"] + " " + row["CharValue3"] + "|");
                return sb.ToString();
            }

            public string NewInventory(int blocks)
            {
                var inventory = new DlInventory();
                inventory.InventoryDesc = "ScreenQueryTests";
                inventory.CreationDate = DateTime.Now;
                inventory.UserIdManager = 1;
                inventory.InventoryReasonId = 1;
                inventory.IsForInfoOnly = "F";
                int numBlocks = blocks;
                // CreateInventory takes the block count by ref, and the value it leaves there is
                // what the result reports.
                bool created = inventory.CreateInventory(ref numBlocks);
                try
                {
                    var loaded = new DlInventory();
                    loaded.InventoryId = inventory.InventoryId;
                    loaded.LanguageId = 1043;
                    loaded.LoadById();
                    var criteria = new DlInventorySelectionCriteria();
                    // FromDate is set to today so the list includes the inventory created a moment
                    // earlier.
                    criteria.FromDate = DateTime.Today;
                    bool listed = new DlInventory().GetInventoryListByCriteria(criteria).Tables["Inventory"]
                        .Select("InventoryId = " + inventory.InventoryId).Length == 1;
                    DataTable blockRows = loaded.GetBlockCountInfo().Tables["InventoryBlocks"];
                    return (created && listed) + " " + numBlocks + " " + loaded.StatusSystemCode + " " + blockRows.Rows.Count + " "
                        + blockRows.Rows[0]["StatusSystemCode"];
                }
                finally
                {
                    // Status rows and blocks are deleted before the inventory row itself, and this
                    // runs even when a step above throws.
                    Sql("DELETE FROM TransactionStatus WHERE EntityType = 'Inventory' AND EntityId = " + inventory.InventoryId
                        + "; DELETE FROM InventoryBlock WHERE InventoryId = " + inventory.InventoryId
                        + "; DELETE FROM Inventory WHERE InventoryId = " + inventory.InventoryId);
                }
            }

            /// <summary>A store transfer of its own session, kept for later with error 138, taken twice.</summary>
            public string TakeScanSession()
            {
                // SessionId is one past the current maximum, or 1 for an empty table. The row is
                // built from a cross join of message code 'F' and status 'Retry Later', so if
                // either lookup finds nothing, no row is inserted and the Select on 'V1' below
                // throws.
                Sql(@"INSERT INTO Scan2Bo (SessionId, ScanMessageCodeId, SessionSerialNumber, RecordSequenceNumber, ProcessingStatus, ErrorNumber, M_ScanCode)
                      SELECT (SELECT coalesce(max(SessionId), 0) + 1 FROM Scan2Bo), c.ScanMessageCodeId, 'ScreenQueryTests', 1, st.Scan2BoStatusId, 138, 'V1'
                      FROM ScanMessageCode c, Scan2BoStatus st WHERE c.ScanMessageCode = 'F' AND st.StatusSystemCode = 'Retry Later'");
                try
                {
                    var scan = new BlScan2Bo();
                    DataRow header = scan.GetHeadersOnRetry(1043).Tables[0].Select("M_ScanCode = 'V1'")[0];
                    int status;
                    // The same Scan2BoId is taken twice, so the two results show whether a session
                    // already taken can be taken again.
                    bool first = scan.SetSessieInProgress((int)header["Scan2BoId"], out status);
                    bool second = scan.SetSessieInProgress((int)header["Scan2BoId"], out status);
                    return header["ErrorNumber"] + " " + first + " " + second + " " + status;
                }
                finally
                {
                    // Cleanup matches on the serial number written by the insert above.
                    Sql("DELETE FROM Scan2Bo WHERE SessionSerialNumber = 'ScreenQueryTests'");
                }
            }

            static void Sql(string statement)
            {
                // A new connection is opened for every call, and one statement string may hold
                // several statements separated by semicolons, as the NewInventory cleanup passes.
                using (var connection = new SqlConnection(EmbeddedCredentials.DSN))
                {
                    connection.Open();
                    new SqlCommand(statement, connection).ExecuteNonQuery();
                }
            }
        }
    }
}
