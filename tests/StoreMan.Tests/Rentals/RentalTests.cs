// Rentals and rental returns as the rental screens and GrdRentalReturnRowsPerArticle run them
// through the business layer against the database (Database/60, 61, 74; stubs/SqlServer/start.sh
// loads it), with the program's own build/Fendelor.exe.config. The rentals belong to a client id
// of their own (a client row only where the return screen looks the number up) and are removed
// afterwards.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Text;
using LORROLIO.Support.DataLayer.QueryManager;
using LORROLIO.Support.Tools.Licensing;
using StoreManApp.BusinessLayer;
using Xunit;

namespace StoreMan.Tests.Rentals
{
    /// <summary>
    /// Tests in the "Rentals" collection run one at a time, and every probe works on client 9901
    /// and deletes all of that client's rows at the end. Two probes running together would see or
    /// delete each other's rentals.
    /// </summary>
    [Collection("Rentals")]
    public class RentalTests
    {
        /// <summary>
        /// SKU numbers entered as article codes. Ski and Snowshoes form the completed rental, and
        /// Ski195 is the one more rental that a return should pick up. Shoe is the article that
        /// Refusals expects the rental SKU check to reject.
        /// </summary>
        const string Ski = "8790090000180", Ski195 = "8790090000195", Snowshoes = "8790091000001", Shoe = "8710001000411";

        [Fact]
        public void RentalOfTwoArticlesIsCompletedAndListed()
        {
            // Status and listed status are both "Completed". There are two rows per article (ski
            // and snowshoes). The client still has 2 articles out, one of each.
            Assert.Equal("Completed 2 Completed 2", Run(p => p.Rent()));
        }

        [Fact]
        public void ReturnOnTimeAndOverdueFinesTheDaysOverdueAndPrintsTheReceipt()
        {
            // The ski is 3 days overdue with 1 rented, and the fine of 7.50 puts the fine price at
            // 2.50. The snowshoes are 0 days overdue, so their fine is 0.00. After completion
            // nothing is rented any more, and the receipt's total line repeats the single fine.
            Assert.Equal("0/0.00 3/7.50 Completed 0 | Retourbon verhuur | Totaal boete 7.50", Run(p => p.Return()));
        }

        [Fact]
        public void TakenUpReturnGetsTheClientsNewRentals()
        {
            // The return holds 2 rows when first made and 3 when taken up again after the ski 195
            // rental. True means the screen reopened the same return instead of making a new one.
            Assert.Equal("2 3 True", Run(p => p.TakeUpReturn()));
        }

        [Fact]
        public void ReturnOpenedThroughDetailsGetsTheClientsNewRentals()
        {
            // Opening the left return through its id adds the new rental's row: 2 rows become 3.
            Assert.Equal("2 3", Run(p => p.DetailsReturn()));
        }

        [Fact]
        public void OpenRentalsListShowsTheClientsRentalDue()
        {
            // The rental is due on the report before the return (True) and is gone from it once
            // the return is completed (False).
            Assert.Equal("True False", Run(p => p.OpenRentalsList()));
        }

        [Fact]
        public void CancelledRentalLeavesNothingToReturn()
        {
            // A rental cancelled before completion never counts as rented, so the client has 0
            // articles out.
            Assert.Equal("Cancelled 0", Run(p => p.Cancel()));
        }

        [Fact]
        public void CorrectedRentalIsNoLongerOutstanding()
        {
            // After the correction the completed rental no longer counts, so the amount rented by
            // the client drops from 2 to 0.
            Assert.Equal("Corrected 0", Run(p => p.Correct()));
        }

        [Fact]
        public void NotRentableArticleAndEmptyRentalAreRefused()
        {
            // The shoe fails the SKU check (False) and the ski passes (True). Completing the still
            // empty rental throws a SqlException, which shows as "refused".
            Assert.Equal("False True refused", Run(p => p.Refusals()));
        }

        /// <summary>
        /// Each probe runs in a new AppDomain whose configuration file is Fendelor.exe.config, so
        /// the business layer reads the program's settings. Probe derives from MarshalByRefObject,
        /// so the call crosses into that domain and only the result string comes back. Unloading
        /// the domain in finally also drops every static field the business layer set there, so the
        /// next test starts fresh.
        /// </summary>
        static string Run(Func<Probe, string> test)
        {
            var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = FendelorConfig() };
            AppDomain domain = AppDomain.CreateDomain("rentals", null, setup);
            try
            {
                // ApplicationBase is the test's own folder, so the test assembly loads in the new
                // domain by its full name; the call returns a proxy to the Probe created there.
                return test((Probe)domain.CreateInstanceAndUnwrap(typeof(Probe).Assembly.FullName, typeof(Probe).FullName));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        /// <summary>
        /// Searches from the test's base folder up to the root and returns the first
        /// build/Fendelor.exe.config found, nearest first. If no ancestor has one it throws, and
        /// every test fails before touching the database.
        /// </summary>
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

        /// <summary>
        /// Each public method builds its own rows and calls Cleanup in finally, so a failing call
        /// still leaves no rows for client 9901.
        /// </summary>
        public class Probe : MarshalByRefObject
        {
            /// <summary>
            /// The same client id also appears written out in the SQL of Cleanup and
            /// ReturnLeftBeforeANewRental and as the client number "9901" in several strings; a new
            /// value has to be changed in all of them.
            /// </summary>
            const int ClientId = 9901;
            /// <summary>
            /// Period values passed to AddRentalRow and ChgRental. The expectations rely on the Day
            /// article being overdue after CompletedRental and the Week article not.
            /// </summary>
            const int Day = 1, Week = 3;

            /// <summary>A new rental of the test client under a new contract, as FormRentalDetail makes it.</summary>
            static int NewRental()
            {
                string uiNr;
                // The contract carries client id 9901, number "9901" and name "Test Huurder".
                // Cleanup finds rentals only through this contract, and OpenRentalsList matches
                // the report line on "9901 Test Huurder". The uiNr output is not used.
                int contractId = BlRentalContract.AddRentalContractWithLock(BlRentalContract.MakeRentalContractNr(out uiNr), ClientId, "9901", "Test Huurder");
                // The rental number comes from MakeRentalNr, and the rental hangs on the contract
                // just made, one contract per rental.
                return BlRental.AddRentalWithLock(BlRental.MakeRentalNr(out uiNr), contractId);
            }

            /// <summary>Ski for a day (due 3 days ago) and snowshoes for a week, completed.</summary>
            static int CompletedRental()
            {
                int rentalId = NewRental();
                int unknown;
                // One of each article; the unknown output of AddRentalRow is not read anywhere.
                BlRental.AddRentalRow(rentalId, Ski, 1, Day, "", "", out unknown);
                BlRental.AddRentalRow(rentalId, Snowshoes, 1, Week, "", "", out unknown);
                // Sets the rental date to three days before today with period Day. This is what
                // gives the ski the 3 days overdue that Return expects, while the week rental of
                // the snowshoes stays within its period.
                BlRental.ChgRental(rentalId, DateTime.Today.AddDays(-3), Day);
                // Completion by employee "beheer" turns the rental into "Completed", and only then
                // do its articles count as rented by the client.
                BlRental.CompleteRental(rentalId, "beheer", "");
                return rentalId;
            }

            public string Rent()
            {
                try
                {
                    int rentalId = CompletedRental();
                    var rental = new BlRental();
                    rental.LoadById(rentalId);
                    var crits = new BlRentalCrit();
                    crits.selClient.ClientId = ClientId;
                    crits.StatusSystemCode = "Completed";
                    // The first row of the "Rental" table from a search on client 9901 with status
                    // "Completed"; this probe makes one such rental.
                    DataRow listed = BlRental.GetRentalsByCriteria(crits).Tables["Rental"].Rows[0];
                    // 1043 is the language id passed to every per-article and report query in
                    // these probes.
                    return rental.Status + " " + BlRental.GetRentalRowsPerArticle(rentalId, 1043).Tables[0].Rows.Count + " "
                        + listed["StatusSystemCode"] + " " + new BlRentalReturn().AmtRentedByClient(ClientId);
                }
                finally
                {
                    Cleanup();
                }
            }

            /// <summary>The return as FormRentalReturnDetail starts it and the grid books it: each
            /// article back, the fine = amount x days overdue x fine price.</summary>
            public string Return()
            {
                try
                {
                    // The returned rental id is not needed here because the return collects the
                    // rows by client.
                    CompletedRental();
                    var open = new BlRentalReturn();
                    string uiNr;
                    // A new, empty return numbered by MakeRentalReturnNr. The next line fills it
                    // with the client's outstanding rental rows, two articles here.
                    int returnId = BlRentalReturn.AddRentalReturnWithLock(BlRentalReturn.MakeRentalReturnNr(out uiNr));
                    BlRentalReturn.AddRentalReturnRowsByClient(returnId, ClientId);
                    // The open-return lookup by client must find this very return; otherwise the
                    // probe returns a message that fails the equality check.
                    if (open.GetOpenRentalReturnOfClient(ClientId) != returnId)
                        return "the client's open return is not found";
                    decimal finePrice = BlRental.GetRentalFinePrice();
                    var fines = new List<string>();
                    foreach (DataRow row in BlRentalReturn.GetRentalReturnRowsPerArticle(returnId, 1043).Tables["RentalReturnRows"].Rows)
                    {
                        // The fine is AmtRented times DaysOverdue times the fine price. For the
                        // ski that is 1 × 3 × price, expected 7.50; for the snowshoes it is 1 × 0,
                        // giving 0.00. The int product is converted to decimal before the
                        // multiply.
                        decimal fine = (decimal)((int)row["AmtRented"] * (int)row["DaysOverdue"]) * finePrice;
                        // Books the full rented amount as returned with its fine and keeps the
                        // row's remark, as the return grid does per row.
                        BlRentalReturn.UpdRentalReturnRow((int)row["RentalReturnRowId"], (int)row["AmtRented"], fine, (string)row["Remark"]);
                        // Invariant culture keeps the decimal point in the string whatever culture
                        // the new domain runs under.
                        fines.Add(row["DaysOverdue"] + "/" + fine.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
                    }
                    // Sorting makes the joined fines independent of the order in which the query
                    // returns the rows; "0/0.00" sorts before "3/7.50".
                    fines.Sort();
                    string status = BlRentalReturn.CompleteRentalReturn(returnId, "beheer", "");
                    // Runs statement 8061, the return receipt, for this return with employee 1 and
                    // type "Original"; the parameters go as name/value pairs.
                    List<string> receipt = Lines(8061, "@RentalReturnId", returnId, "@EmployeeId", 1, "@LanguageId", 1043, "@Type", "Original");
                    // Keeps only the first two words of the receipt's first line and the last line
                    // with its runs of spaces collapsed to one. This leaves the layout padding out
                    // of the expected string.
                    return string.Join(" ", fines) + " " + status + " " + open.AmtRentedByClient(ClientId) + " | "
                        + receipt[0].Split(' ')[0] + " " + receipt[0].Split(' ')[1] + " | "
                        + string.Join(" ", receipt[receipt.Count - 1].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
                }
                finally
                {
                    Cleanup();
                }
            }

            /// <summary>FormRentalReturnDetail with the client's number: a new return, left, and taken up
            /// again after the client has rented one more article.</summary>
            public string TakeUpReturn()
            {
                try
                {
                    // The return is made by the return screen and left with 2 rows; then the
                    // client completes one more rental.
                    int first = ReturnLeftBeforeANewRental();
                    int rows = ReturnRows(first);
                    // The same client number through the screen again; it must give the earlier
                    // return, now with the new rental's row added.
                    int takenUp = ReturnOfClient();
                    return rows + " " + ReturnRows(takenUp) + " " + (takenUp == first);
                }
                finally
                {
                    Cleanup();
                }
            }

            /// <summary>A new return left on Terug and opened again from the overview (Details) after the
            /// client has rented one more article.</summary>
            public string DetailsReturn()
            {
                try
                {
                    int returnId = ReturnLeftBeforeANewRental();
                    int rows = ReturnRows(returnId);
                    // The form is shown with the left return's id set, as the overview's Details
                    // does, and disposed at once. Showing it is what is expected to add the new
                    // rental's row.
                    using (var form = new StoreManApp.FormRentalReturnDetail { RentalReturnId = returnId })
                        form.Show();
                    return rows + " " + ReturnRows(returnId);
                }
                finally
                {
                    Cleanup();
                }
            }

            /// <summary>The test client's return of a completed rental, left as it is, and one more rental
            /// (ski 195) completed after it: the return.</summary>
            static int ReturnLeftBeforeANewRental()
            {
                // The return screen looks the client number up, so only this path needs a Client
                // row; Cleanup deletes it last.
                Sql("INSERT INTO Client (ClientId, ClientNumber, LastName) VALUES (9901, '9901', 'Test Huurder')");
                CompletedRental();
                // Made while only the first rental exists, so it starts with that rental's 2
                // article rows.
                int returnId = ReturnOfClient();
                int rentalId = NewRental();
                int unknown;
                BlRental.AddRentalRow(rentalId, Ski195, 1, Day, "", "", out unknown);
                // Completed without ChgRental, so this rental keeps the date it was made with.
                BlRental.CompleteRental(rentalId, "beheer", "");
                return returnId;
            }

            static int ReturnRows(int returnId)
            {
                // Counts the article rows of the return in the first table.
                return BlRentalReturn.GetRentalReturnRowsPerArticle(returnId, 1043).Tables[0].Rows.Count;
            }

            static int ReturnOfClient()
            {
                using (var form = new StoreManApp.FormRentalReturnDetail())
                {
                    // KiesKlant is non-public and called by reflection with the client number, as
                    // the screen does when a number is entered. If the method is renamed or its
                    // parameters change, GetMethod returns null and Invoke throws.
                    typeof(StoreManApp.FormRentalReturnDetail).GetMethod("KiesKlant", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { "9901" });
                    // After KiesKlant, RentalReturnId holds the return the screen made or took up
                    // for the client.
                    return form.RentalReturnId;
                }
            }

            /// <summary>LPRtDue (FormRentalReport): the snowshoes due in a week are listed between
            /// today and two weeks; a completed return takes them off.</summary>
            public string OpenRentalsList()
            {
                try
                {
                    CompletedRental();
                    // Report statement 8060 for the period from today through 14 days ahead,
                    // restricted to client number "9901". It is kept as a Func so the same check
                    // runs before and after the return.
                    Func<bool> listed = () => Lines(8060, "@DatumVanaf", DateTime.Today, "@DatumTotMet", DateTime.Today.AddDays(14),
                        "@LanguageId", 1043, "@ClientRequested", "9901").Exists(l => l.Contains("9901 Test Huurder"));
                    bool before = listed();
                    string uiNr;
                    int returnId = BlRentalReturn.AddRentalReturnWithLock(BlRentalReturn.MakeRentalReturnNr(out uiNr));
                    BlRentalReturn.AddRentalReturnRowsByClient(returnId, ClientId);
                    foreach (DataRow row in BlRentalReturn.GetRentalReturnRowsPerArticle(returnId, 1043).Tables[0].Rows)
                        BlRentalReturn.UpdRentalReturnRow((int)row["RentalReturnRowId"], (int)row["AmtRented"], 0m, "");
                    BlRentalReturn.CompleteRentalReturn(returnId, "beheer", "");
                    return before + " " + listed();
                }
                finally
                {
                    Cleanup();
                }
            }

            public string Cancel()
            {
                try
                {
                    int rentalId = NewRental();
                    int unknown;
                    BlRental.AddRentalRow(rentalId, Ski, 1, Day, "", "", out unknown);
                    // The rental is cancelled before it is ever completed.
                    BlRental.CancelRental(rentalId, "beheer", "");
                    var rental = new BlRental();
                    rental.LoadById(rentalId);
                    return rental.Status + " " + new BlRentalReturn().AmtRentedByClient(ClientId);
                }
                finally
                {
                    Cleanup();
                }
            }

            /// <summary>Correcting the remainder of a handed-out rental (PlRental.RentalCorrection).</summary>
            public string Correct()
            {
                try
                {
                    int rentalId = CompletedRental();
                    // Corrects the completed rental with remark "kwijt"; the status it returns is
                    // expected to be "Corrected".
                    string status = BlRental.RentalCorrection(rentalId, "beheer", "kwijt");
                    return status + " " + new BlRentalReturn().AmtRentedByClient(ClientId);
                }
                finally
                {
                    Cleanup();
                }
            }

            /// <summary>The rental screen's SKU check (only rentable SKUs are found) and completing a
            /// rental without articles.</summary>
            public string Refusals()
            {
                try
                {
                    int rentalId = NewRental();
                    var sku = new BlSku();
                    sku.LanguageId = 1043;
                    // The records are passed by ref, so the check may fill them in. Only the bool
                    // results are compared: False for the shoe, True for the ski.
                    var shoe = new ArticleRow_rec { SkuNumber = Shoe };
                    var ski = new ArticleRow_rec { SkuNumber = Ski };
                    string result = sku.GetRentalDataBySkuNumber(ref shoe, rentalId) + " " + sku.GetRentalDataBySkuNumber(ref ski, rentalId);
                    // Completing a rental without rows must fail in the database. Only a
                    // SqlException counts as the expected refusal; any other exception propagates
                    // and fails the test.
                    try
                    {
                        BlRental.CompleteRental(rentalId, "beheer", "");
                        return result + " completed";
                    }
                    catch (SqlException)
                    {
                        return result + " refused";
                    }
                }
                finally
                {
                    Cleanup();
                }
            }

            /// <summary>
            /// Takes parameters as alternating name and value, and returns the first column of each
            /// result row as text. An odd count makes parameters[i + 1] throw
            /// IndexOutOfRangeException.
            /// </summary>
            static List<string> Lines(int statementId, params object[] parameters)
            {
                var qm = new XQueryManagerFormsDirect();
                var statement = qm.GetStatement(statementId);
                for (int i = 0; i < parameters.Length; i += 2)
                    statement.m_XQueryCommand.Parameters.Add(new SqlParameter((string)parameters[i], parameters[i + 1]));
                var lines = new List<string>();
                using (var reader = statement.m_XQueryCommand.ExecuteReader())
                {
                    while (reader.Read())
                        lines.Add(reader[0].ToString());
                }
                qm.Dispose();
                return lines;
            }

            /// <summary>
            /// Deletes children before parents: transaction statuses and rows before their return
            /// or rental, rentals before contracts, and the client last. The rentals subquery finds
            /// rentals through RentalContract, so deleting the contracts first would leave those
            /// rentals unfound.
            /// </summary>
            static void Cleanup()
            {
                const string rentals = "SELECT r.RentalId FROM Rental r JOIN RentalContract c ON c.RentalContractId = r.RentalContractId WHERE c.ClientId = 9901";
                // Returns are found by their own ClientId column, not through the rentals.
                const string returns = "SELECT RentalReturnId FROM RentalReturn WHERE ClientId = 9901";
                Sql("DELETE FROM TransactionStatus WHERE EntityType = 'RentalReturn' AND EntityId IN (" + returns + ");"
                    + "DELETE FROM RentalReturnRow WHERE RentalReturnId IN (" + returns + ");"
                    + "DELETE FROM RentalReturn WHERE ClientId = 9901;"
                    + "DELETE FROM TransactionStatus WHERE EntityType = 'Rental' AND EntityId IN (" + rentals + ");"
                    + "DELETE FROM RentalRow WHERE RentalId IN (" + rentals + ");"
                    + "DELETE FROM Rental WHERE RentalId IN (" + rentals + ");"
                    + "DELETE FROM RentalContract WHERE ClientId = 9901;"
                    + "DELETE FROM Client WHERE ClientId = 9901");
            }

            /// <summary>
            /// Opens a new connection with the embedded DSN for each call, and runs the whole
            /// batch, several statements separated by semicolons, in one ExecuteNonQuery.
            /// </summary>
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
