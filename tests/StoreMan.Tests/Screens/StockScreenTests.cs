// Fendelor's Voorraad menu as its screens run it through the business layer against the database
// (stubs/SqlServer/start.sh loads Database/), with the program's own build/Fendelor.exe.config:
// a label job from print group to XML spool file, the status change of an inventory block, a parked block's list
// and a new selection of a typed article group.
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.Tools.Licensing;
using StoreManApp.BusinessLayer;
using StoreManApp.DataLayer;
using StoreManApp.PresentationLayer.Forms;
using Xunit;

namespace StoreMan.Tests.Screens
{
    public class StockScreenTests
    {
        [Fact]
        public void LabelJobWritesTheShelfLabelsOfItsArticlesIntoThePrintGroupsSpoolFolder()
        {
            Assert.Equal("1 SH40x20 Standard 4:8710001000411=2 8710001001433=2 sellingprice=89.95",
                Run(p => p.LabelJob(new[] { "8710001000411", "8710001001433" }, 2, 1)));
        }

        [Fact]
        public void InventoryBlocksParkChangeAndDeleteWithTheirStatusHistory()
        {
            Assert.Equal("Changed Changed Deleted New Gewijzigd|Open Gewijzigd", Run(p => p.InventoryStatusChange()));
        }

        [Fact]
        public void ParkedBlockListsItsOwnArticlesAndCounts()
        {
            Assert.Equal("8720002000415x1 8710001000411x2", Run(p => p.ParkedBlockList()));
        }

        [Fact]
        public void NewSelectionTakesTheTypedArticleGroupOnOk()
        {
            Assert.Equal("1010 6", Run(p => p.TypedArticleGroupSelection("1010")));
        }

        static string Run(Func<Probe, string> test)
        {
            var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = FendelorConfig() };
            AppDomain domain = AppDomain.CreateDomain("stock screens", null, setup);
            try
            {
                return test((Probe)domain.CreateInstanceAndUnwrap(typeof(Probe).Assembly.FullName, typeof(Probe).FullName));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        static string FendelorConfig()
        {
            for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string config = Path.Combine(dir.FullName, "build", "Fendelor.exe.config");
                if (File.Exists(config))
                    return config;
            }
            throw new FileNotFoundException("build/Fendelor.exe.config");
        }

        public class Probe : MarshalByRefObject
        {
            /// <summary>
            /// A print group of its own spool folder, a job of the given articles and copies as Etiketten
            /// afdrukken makes it, only the given label type printed: the spool files, the label code,
            /// print group and labels of the first file, and the first label's selling price.
            /// </summary>
            public string LabelJob(string[] skuNumbers, int copies, int labelType)
            {
                string spool = Path.Combine(Path.GetTempPath(), "StockScreenTests-" + Guid.NewGuid());
                Directory.CreateDirectory(spool);
                SecurityCache.GetInstance().LanguageId = 1043;
                var group = new BlPrintGroup { SystemCode = "Standard", PrintSpoolDir = spool };
                int groupId = group.Insert();
                var job = new BlPrintJob { PrintJobEmployee = 1, PrintJobDesc = "StockScreenTests", PrintJobAutorelease = "T", PrintGroupId = groupId };
                try
                {
                    Assert.True(job.CreateNew());
                    foreach (string skuNumber in skuNumbers)
                    {
                        var serial = new BlSkuSerial { SkuNumber = skuNumber };
                        Assert.True(serial.LoadBySkuNumber());
                        job.AddSkuSerial(serial.SkuSerialId, copies);
                    }
                    job.LabelTypeFilter = (type, code) => type == labelType;
                    Assert.True(job.GenerateXml());
                    string[] files = Directory.GetFiles(spool, "*.xml");
                    var xml = new XmlDocument();
                    xml.Load(files[0]);
                    string labels = "";
                    foreach (XmlElement label in xml.SelectNodes("/printjob/labels/label[@type='print']"))
                        labels += " " + label.SelectSingleNode("values/value[@key='skunumber']").InnerText + "=" + label.SelectSingleNode("options/quantity").InnerText;
                    return files.Length + " " + xml.SelectSingleNode("/printjob/destination/labeltype").InnerText + " "
                        + xml.SelectSingleNode("/printjob/destination/printgroup").InnerText + " "
                        + xml.SelectSingleNode("/printjob/labels/numberoflabels").InnerText + ":" + labels.Trim()
                        + " sellingprice=" + decimal.Parse(xml.SelectSingleNode("/printjob/labels/label[@type='print']/values/value[@key='sellingprice']").InnerText,
                            System.Globalization.CultureInfo.InvariantCulture).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
                }
                finally
                {
                    job.Remove();
                    Sql("DELETE FROM PrintGroup WHERE PrintGroupId = " + groupId);
                    Directory.Delete(spool, true);
                }
            }

            /// <summary>
            /// A new inventory of three blocks as the inventory screen changes it: the first block parked and then
            /// changed, the second deleted, the inventory marked changed (IetsGewijzigd): the statuses of the
            /// inventory and its blocks, the block tooltip text of 'Changed' and the inventory's status history.
            /// </summary>
            public string InventoryStatusChange()
            {
                BlInventory inventory = NewInventory(3);
                try
                {
                    DataTable blocks = inventory.GetBlockCountInfo().Tables["InventoryBlocks"];
                    var first = new BlInventoryBlock { InventoryBlockId = (int)blocks.Rows[0]["InventoryBlockId"], InventoryId = inventory.InventoryId };
                    var second = new BlInventoryBlock { InventoryBlockId = (int)blocks.Rows[1]["InventoryBlockId"], InventoryId = inventory.InventoryId };
                    Assert.True(first.StatusChange("Parked") && first.StatusChange("Changed") && second.StatusChange("Deleted"));
                    Assert.True(inventory.UpdateStatus("Changed"));
                    BlTransactionStatus.AddTransactionChangedStatus(inventory.InventoryId, 1, "Inventory", "");
                    var status = new BlStatus();
                    status.LoadStatusDescs(1043, "SelectInventory");
                    string result = inventory.StatusSystemCode;
                    foreach (DataRow row in inventory.GetBlockCountInfo().Tables["InventoryBlocks"].Rows)
                        result += " " + row["StatusSystemCode"];
                    result += " " + status.StatusLongText("Changed") + "|";
                    foreach (DataRow row in inventory.GetStatusList().Tables[0].Rows)
                        result += row["StatusDesc"] + " ";
                    return result.Trim();
                }
                finally
                {
                    DeleteInventory(inventory.InventoryId);
                }
            }

            /// <summary>
            /// Counts in the first two blocks of a new inventory (411 x 2 and 415 x 1 in the first, 411 x 5 in the
            /// second), the first parked: its article list as FormInventoryBlockDetail asks for it (no inventory).
            /// </summary>
            public string ParkedBlockList()
            {
                BlInventory inventory = NewInventory(2);
                try
                {
                    DataTable blocks = inventory.GetBlockCountInfo().Tables["InventoryBlocks"];
                    int first = (int)blocks.Rows[0]["InventoryBlockId"], second = (int)blocks.Rows[1]["InventoryBlockId"];
                    Sql("INSERT INTO InventoryBlockSku (InventoryBlockId, AmtCounted, SkuSerialId) SELECT b, a, SkuSerialId FROM SkuNumberView "
                        + "JOIN (VALUES (" + first + ", 2, '8710001000411'), (" + first + ", 1, '8720002000415'), (" + second + ", 5, '8710001000411')) v(b, a, n) ON n = SkuNumber");
                    Assert.True(new BlInventoryBlock { InventoryBlockId = first, InventoryId = inventory.InventoryId }.StatusChange("Parked"));
                    string result = "";
                    foreach (DataRow row in BlInventorySelectionSku.GetInventorySkuSelection(-1, -1, first, 1043).Tables["InvSkuSelList"].Rows)
                        result += " " + row["SkuNumber"] + "x" + row["AmtCounted"];
                    return result.Trim();
                }
                finally
                {
                    DeleteInventory(inventory.InventoryId);
                }
            }

            /// <summary>
            /// Nieuwe selectie (FormInventorySelectionDetails) of a new inventory with the article group typed into
            /// the selector, no "...": the stored selection's group and number of articles.
            /// </summary>
            public string TypedArticleGroupSelection(string mdseNumber)
            {
                BlInventory inventory = NewInventory(1);
                try
                {
                    using (var form = new FormInventorySelectionDetails { InventoryId = inventory.InventoryId })
                    {
                        form.Show();
                        form.Controls.Find("txtMDSEStructure", true)[0].Text = mdseNumber;
                        ((Button)form.Controls.Find("butOK", true)[0]).PerformClick();
                    }
                    DataRow row = new BlInventorySelection().GetInventorySelections(inventory.InventoryId, 1043).Tables["InvSelectionList"].Rows[0];
                    return row["MdseNumber"] + " " + row["Artikelen_In_Selectie"];
                }
                finally
                {
                    DeleteInventory(inventory.InventoryId);
                }
            }

            /// <summary>A new inventory of the given number of blocks, loaded as the inventory screen loads it.</summary>
            static BlInventory NewInventory(int numBlocks)
            {
                var created = new DlInventory { InventoryDesc = "StockScreenTests", CreationDate = DateTime.Now, UserIdManager = 1, InventoryReasonId = 1, IsForInfoOnly = "F" };
                Assert.True(created.CreateInventory(ref numBlocks));
                var inventory = new BlInventory();
                Assert.True(inventory.LoadById(created.InventoryId, 1043));
                return inventory;
            }

            static void DeleteInventory(int inventoryId)
            {
                Sql("DELETE FROM InventorySelectionSku WHERE InventoryId = " + inventoryId + "; DELETE FROM InventorySelection WHERE InventoryId = " + inventoryId + ";"
                    + "DELETE FROM InventoryBlockSku WHERE InventoryBlockId IN (SELECT InventoryBlockId FROM InventoryBlock WHERE InventoryId = " + inventoryId
                    + "); DELETE FROM TransactionStatus WHERE EntityType = 'Inventory' AND EntityId = " + inventoryId
                    + "; DELETE FROM InventoryBlock WHERE InventoryId = " + inventoryId
                    + "; DELETE FROM Inventory WHERE InventoryId = " + inventoryId);
            }

            static void Sql(string statement)
            {
                using (var connection = new SqlConnection(EmbeddedCredentials.DSN))
                {
                    connection.Open();
                    new SqlCommand(statement, connection).ExecuteNonQuery();
                }
            }
        }
    }
}
