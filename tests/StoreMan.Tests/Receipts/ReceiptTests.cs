// Receipts (Fendelor: Goederenstroom) through the business layer against the database
// (stubs/SqlServer/start.sh loads Database/), with the program's own build/Fendelor.exe.config.
// Sample data: Database/71_receipts_data.sql (order ORD-1001 of supplier 1 and packing slip PB-2001
// of store 2, both for store 1); stock: Database/69_screens_data.sql. Each test removes what it made.
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Xml;
using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.Tools.Licensing;
using StoreManApp.BusinessLayer;
using Xunit;

namespace StoreMan.Tests.Receipts
{
    /// <summary>
    /// Each probe creates its own receipts and, in finally, restores stock and deletes what it
    /// made, so tests can share one database.
    /// </summary>
    public class ReceiptTests
    {
        [Fact]
        public void CompletingAReceiptOnANoticeBooksStockAndLowersWhatIsLeft()
        {
            // Completed, status 0, stock up by the 5 received, and the Sprint remainder down from
            // 16 to 11 (16 - 5). The notice stays open.
            Assert.Equal("Completed 0 stock+5 left16->11 notice New", Run(p => p.CompleteWithNotice()));
        }

        [Fact]
        public void MatrixRefusesACorrectionOverWhatIsLeftToReceive()
        {
            Assert.Equal("refused", Run(p => p.CorrectionOverRemainder()));
        }

        [Fact]
        public void FifoSpreadsAReceiptWithoutNoticeOverTheOpenPackingSlip()
        {
            // FIFO makes one receipt on PB-2001 for the 2 it expects, and the original keeps the
            // other 3 (5 = 2 + 3).
            Assert.Equal("1 PB-2001 2 kept 3", Run(p => p.FifoWithoutNotice()));
        }

        [Fact]
        public void CancelledReceiptIsNoLongerOpen()
        {
            // Creating the receipt adds one open receipt; after cancelling, the count is back to
            // where it started.
            Assert.Equal("+1 Cancelled +0", Run(p => p.Cancel()));
        }

        [Fact]
        public void LabelsOfACompletedReceiptCarryTheAmountsReceivedOnIt()
        {
            // One spool file with label type SH40x20, holding one shelf label per SKU with the
            // amount received: 5 and 2.
            Assert.Equal("1 SH40x20 8710001000428=5 8710001001426=2", Run(p => p.LabelsReceived()));
        }

        static string Run(Func<Probe, string> test)
        {
            var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = FendelorConfig() };
            AppDomain domain = AppDomain.CreateDomain("receipts", null, setup);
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
            // Unlike the picker tests, which fall back to a null config, this search throws when
            // no ancestor has the config.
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
            /// <summary>Order ORD-1001 taken over, 5 of Sprint 42 black (SKU 2, serial 2) received, completed.</summary>
            public string CompleteWithNotice()
            {
                // Stock and remainder are read before anything is booked, so the result shows the
                // change and finally can put the stock back.
                int stockBefore = Stock(2);
                int leftBefore = SprintLeft();
                int receiptId = NewExtReceipt();
                try
                {
                    // Every probe that receives against ORD-1001 calls this before its first
                    // Receive.
                    BlReceipt.InsReceiptDetail(receiptId, 1);
                    // Item 1, SKU serial 2: 5 received, 0 corrected, 6 ordered.
                    Receive(1, receiptId, 2, 5, 0, 6);
                    int status;
                    string code = BlReceiptNotice.CompleteReceipt(receiptId, "beheer", "ReceiptTests", out status);
                    DataRow notice = BlReceiptNotice.GetReceiptNoticeInfo("ORD-1001", 1043);
                    // "New" is reported only when the notice's status group is still
                    // OpenReceiptNotice.
                    return code + " " + status + " stock+" + (Stock(2) - stockBefore) + " left" + leftBefore + "->" + SprintLeft()
                        + " notice " + (notice["StatusGroupCode"].ToString() == "OpenReceiptNotice" ? "New" : "Closed");
                }
                finally
                {
                    // Completing booked the stock, so the stock is written back directly; Remove
                    // alone does not undo it.
                    Sql("UPDATE SkuInStock SET InStockAmt = " + stockBefore + " WHERE StorageDepotId = 2 AND SkuId = 2");
                    Remove(receiptId);
                }
            }

            public string CorrectionOverRemainder()
            {
                int receiptId = NewExtReceipt();
                try
                {
                    BlReceipt.InsReceiptDetail(receiptId, 1);
                    try
                    {
                        // 6 ordered, 2 received: at most 4 can be corrected.
                        Receive(1, receiptId, 2, 2, 5, 6);
                        return "accepted";
                    }
                    catch (LORROLIOBusinessLogicException)
                    {
                        // Only the business-logic exception counts as a refusal; any other
                        // exception fails the test.
                        return "refused";
                    }
                }
                finally
                {
                    Remove(receiptId);
                }
            }

            /// <summary>5 of Fjell 41 red (SKU 7) from store 2 without a packing slip; PB-2001 expects 2.</summary>
            public string FifoWithoutNotice()
            {
                string uiNr;
                int receiptNr = BlReceipt.MakeReceiptNr("I", out uiNr);
                int receiptId = BlReceipt.AddIntReceipt(receiptNr, "", 2, DateTime.Today, 1);
                DataTable generated = null;
                try
                {
                    // Item 3, SKU serial 7: 5 received, with no correction and no ordered amount.
                    Receive(3, receiptId, 7, 5, 0, 0);
                    string openNr;
                    // The NewReceipts table lists the receipts FIFO created; the original keeps
                    // whatever it could not place.
                    generated = BlReceiptNotice.FIFOIntReceipt(receiptId, 2, 1, out openNr).Tables["NewReceipts"];
                    DataRow row = generated.Rows[0];
                    DataTable kept = BlReceipt.GetIntReceiptByReceiptId(receiptId).Tables[0];
                    return generated.Rows.Count + " " + row["InternalNr"] + " " + row["AmtReceived"] + " kept " + kept.Rows[0]["AmtReceived"];
                }
                finally
                {
                    // If FIFO threw, generated is still null and only the original receipt is
                    // removed.
                    if (generated != null)
                        foreach (DataRow row in generated.Rows)
                            Remove((int)row["ReceiptId"]);
                    Remove(receiptId);
                }
            }

            public string Cancel()
            {
                // The open count is taken before creating the receipt, so the +1 and +0 are
                // relative to other open receipts.
                int openBefore = BlReceipt.CountOpenReceipts("E");
                int receiptId = NewExtReceipt();
                try
                {
                    int openNew = BlReceipt.CountOpenReceipts("E");
                    BlReceiptNotice.CancelReceipt(receiptId, "beheer", "ReceiptTests");
                    string status = BlReceipt.GetExtReceiptByReceiptId(receiptId).Tables[0].Rows[0]["StatusSystemCode"].ToString();
                    return "+" + (openNew - openBefore) + " " + status + " +" + (BlReceipt.CountOpenReceipts("E") - openBefore);
                }
                finally
                {
                    Remove(receiptId);
                }
            }

            /// <summary>
            /// On ORD-1001 5 of Sprint 42 black and 2 of Marathon 42 black received and completed; labels
            /// "received on this receipt" (PrintAmountSelection 1) of all lines, shelf labels only: the spool file.
            /// </summary>
            public string LabelsReceived()
            {
                // Completion books both SKUs 2 and 5, so both stock amounts are saved for the
                // finally block.
                int stock2 = Stock(2), stock5 = Stock(5);
                // The GUID gives each run its own spool directory, which is deleted with
                // everything in it at the end.
                string spool = Path.Combine(Path.GetTempPath(), "ReceiptTests-" + Guid.NewGuid());
                Directory.CreateDirectory(spool);
                SecurityCache.GetInstance().LanguageId = 1043;
                // The print group carries the spool directory, so the job's XML lands where the
                // test reads it.
                int groupId = new BlPrintGroup { SystemCode = "Standard", PrintSpoolDir = spool }.Insert();
                var job = new BlPrintJob { PrintJobEmployee = 1, PrintJobDesc = "ReceiptTests", PrintJobAutorelease = "T", PrintGroupId = groupId };
                int receiptId = NewExtReceipt();
                try
                {
                    BlReceipt.InsReceiptDetail(receiptId, 1);
                    Receive(1, receiptId, 2, 5, 0, 6);
                    Receive(2, receiptId, 5, 2, 0, 3);
                    int status;
                    BlReceiptNotice.CompleteReceipt(receiptId, "beheer", "ReceiptTests", out status);
                    job.GenerateFromReceipt(receiptId, 1, "1", "");
                    // Keeps only labels of type 1, the shelf labels.
                    job.LabelTypeFilter = (type, code) => type == 1;
                    Assert.True(job.GenerateXml());
                    string[] files = Directory.GetFiles(spool, "*.xml");
                    var xml = new XmlDocument();
                    xml.Load(files[0]);
                    string labels = "";
                    foreach (XmlElement label in xml.SelectNodes("/printjob/labels/label[@type='print']"))
                        labels += " " + label.SelectSingleNode("values/value[@key='skunumber']").InnerText + "=" + label.SelectSingleNode("options/quantity").InnerText;
                    return files.Length + " " + xml.SelectSingleNode("/printjob/destination/labeltype").InnerText + labels;
                }
                finally
                {
                    // The job is removed only when PrintJobId is not -1.
                    if (job.PrintJobId != -1)
                        job.Remove();
                    Sql("DELETE FROM PrintGroup WHERE PrintGroupId = " + groupId);
                    Directory.Delete(spool, true);
                    Sql("UPDATE SkuInStock SET InStockAmt = " + stock2 + " WHERE StorageDepotId = 2 AND SkuId = 2; UPDATE SkuInStock SET InStockAmt = "
                        + stock5 + " WHERE StorageDepotId = 2 AND SkuId = 5");
                    Remove(receiptId);
                }
            }

            static int NewExtReceipt()
            {
                string uiNr;
                int receiptNr = BlReceipt.MakeReceiptNr("E", out uiNr);
                // External receipts take their number from the "E" series, internal ones from "I".
                return BlReceipt.AddExtReceipt(receiptNr, "", 1, "", "", DateTime.Today, "1");
            }

            static void Receive(int itemId, int receiptId, int skuSerialId, int received, int corrected, int ordered)
            {
                int rowId, unknownId;
                // The two -1 arguments are passed unchanged in every call, and both out values are
                // discarded.
                BlReceipt.MatrixUpdate(itemId, receiptId, skuSerialId, -1, -1, received, corrected, ordered, "ReceiptTests", "", "", "",
                    out rowId, out unknownId);
            }

            static int SprintLeft()
            {
                foreach (DataRow row in BlReceiptNotice.GetReceiptNoticeRowsByInternalNr("ORD-1001").Tables[0].Rows)
                    if (row["ModelName"].ToString() == "Sprint")
                        return (int)row["AmtDifference"];
                // Returns -1 when the notice has no Sprint line.
                return -1;
            }

            static int Stock(int skuId)
            {
                using (var connection = new SqlConnection(EmbeddedCredentials.DSN))
                {
                    connection.Open();
                    // Reads stock in depot 2, the depot whose stock the probes restore.
                    return Convert.ToInt32(new SqlCommand("SELECT InStockAmt FROM SkuInStock WHERE StorageDepotId = 2 AND SkuId = " + skuId, connection).ExecuteScalar());
                }
            }

            static void Remove(int receiptId)
            {
                // SQL binds AND before OR, so this deletes status rows of type Receipt or
                // ReceiptNotice remarked 'ReceiptTests', plus any Receipt status of this receipt.
                // It then sets StatusId 1 on every ReceiptNotice row, not only ORD-1001.
                Sql("DELETE FROM TransactionStatus WHERE EntityType IN ('Receipt', 'ReceiptNotice') AND Remark = 'ReceiptTests' OR EntityType = 'Receipt' AND EntityId = " + receiptId
                    + "; DELETE FROM Receipt WHERE ReceiptId = " + receiptId
                    + "; UPDATE ReceiptNotice SET StatusId = 1");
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
