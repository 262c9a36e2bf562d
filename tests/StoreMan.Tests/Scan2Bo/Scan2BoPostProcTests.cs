// Scan2BoPostProc's job (query 1270 through BlScan2BoPostProc.Naverwerking, as its window runs it):
// a MobileX session with a store transfer on an existing shipment order and one with an unknown
// order number. The good one is booked as a completed shipment on its order, the failing one stays
// for Fendelor's scan correction with error 138; given the right number there (the correction
// screen's own calls) it is booked by the next run, and the first is not booked twice. Runs in a
// domain with Scan2Bo.exe.config (the database: stubs/SqlServer/start.sh); the test's own order,
// shipments, scan rows, stock changes and AutoTransmit options are undone afterwards.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using Scan2Bo;
using Xunit;

namespace StoreMan.Tests.Scan2Bo
{
	/// <summary>
	/// Shares the collection with the import tests because both read back rows by Scan2BoId above a
	/// maximum taken before their own import.
	/// </summary>
	[Collection("Scan2Bo rows")]
	public class Scan2BoPostProcTests
	{
		[Fact]
		public void AGoodTransferIsBookedOnItsOrderAndAFailingOneWaitsForTheCorrection()
		{
			// Run 1 books the good transfer, shipping 1 of the 2 ordered, so the order stays New.
			// The bad one waits with error 138 in the correction list. Run 2 books only the
			// corrected one: 2 shipped in 2 shipments completes the order, and the good transfer
			// is not booked again.
			Assert.Equal(new[] {
				"run 1: OK 1, NOK 1, result 138",
				"good: Completed, error , shipped on the order 1, order New",
				"bad: Retry Later, error 138, in the correction list True",
				"run 2: OK 1, NOK 0, result 0",
				"bad: Completed, error , shipped on the order 2 in 2 shipments, order Completed" }, PostProcDomain.Run());
		}

		public class PostProcDomain : MarshalByRefObject
		{
			/// <summary>
			/// Sets up the domain the same way as ImportDomain.Import, with Scan2Bo.exe.config, and
			/// runs Steps inside it.
			/// </summary>
			public static string[] Run()
			{
				string exe = new Uri(typeof(BlImportFile).Assembly.CodeBase).LocalPath;
				AppDomainSetup setup = new AppDomainSetup();
				setup.ApplicationBase = Path.GetDirectoryName(exe);
				setup.ConfigurationFile = exe + ".config";
				AppDomain domain = AppDomain.CreateDomain("Scan2BoPostProc", null, setup);
				try
				{
					var driver = (PostProcDomain)domain.CreateInstanceFromAndUnwrap(new Uri(typeof(PostProcDomain).Assembly.CodeBase).LocalPath, typeof(PostProcDomain).FullName);
					return driver.Steps();
				}
				finally
				{
					AppDomain.Unload(domain);
				}
			}

			/// <summary>
			/// Set at the start of Steps in the new domain; Scalar reads it on every call.
			/// </summary>
			string dsn;

			object Scalar(string sql, params object[] args)
			{
				using (var c = new SqlConnection(dsn))
				{
					c.Open();
					var cmd = new SqlCommand(sql, c);
					for (int i = 0; i < args.Length; i++)
						cmd.Parameters.AddWithValue("@P" + i, args[i]);
					return cmd.ExecuteScalar();
				}
			}

			static string Line(DateTime now, int seq, char code, string rest)
			{
				return now.ToString("yyyyMMddHHmmss") + seq.ToString("D8") + code + rest;
			}

			string Header(int id)
			{
				// When ErrorNumber is null the text ends in "error " with nothing after it, as in
				// "Completed, error ," in the expectation.
				return (string)Scalar(@"select st.StatusSystemCode || ', error ' || coalesce(s.ErrorNumber::varchar, '') from Scan2Bo s
					join Scan2BoStatus st on st.Scan2BoStatusId = s.ProcessingStatus where s.Scan2BoId = @P0", id);
			}

			string Booked(int order)
			{
				// Sums the shipped amounts over the completed shipments of the order, giving 0
				// when there are none.
				return "shipped on the order " + Scalar(@"select coalesce(sum(r.AmtShipped), 0)::integer from ShipmentRow r join Shipment s on s.ShipmentId = r.ShipmentId
					where s.ShipmentOrderId = @P0 and s.StatusId = StatusIdOf('Completed')", order);
			}

			static string Result(DataSet ds)
			{
				// The counts of a run are read from the first row of the last table that
				// Naverwerking returns.
				DataRow r = ds.Tables[ds.Tables.Count - 1].Rows[0];
				return "OK " + r["AmountOK"] + ", NOK " + r["AmountNOK"] + ", result " + r["Result"];
			}

			public string[] Steps()
			{
				dsn = global::LORROLIO.Support.Tools.Licensing.EmbeddedCredentials.DSN;
				var store = new global::StoreManApp.BusinessLayer.BlStore();
				store.LoadById(global::StoreManApp.BusinessLayer.BlStore.GetCurrentStoreId());
				// "T" plus 8 hex characters, unique per run. The bad F record swaps the leading
				// "T" for "X" to get a number no order has.
				string orderNr = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);
				int before = (int)Scalar("select coalesce(max(Scan2BoId), 0) from Scan2Bo");
				// Stock of SKU 8 per depot as "depot:amount" pairs, written back in finally after
				// the bookings.
				string stock = (string)Scalar("select string_agg(StorageDepotId || ':' || InStockAmt, ',') from SkuInStock where SkuId = 8");
				// An order from the current store to store 2 with status New; the statement
				// returns the new order's id.
				int order = (int)Scalar(@"insert into ShipmentOrder (InternalNr, SourceStoreId, TargetStoreId, ReceivingStoreId, OrderDate, StatusId)
					values (@P0, CurrentStoreId(), 2, 2, LOCALTIMESTAMP, StatusIdOf('New')) returning ShipmentOrderId", orderNr);
				// 2 ordered. Each transfer ships 1, so the order stays New after the first and is
				// Completed after the second.
				Scalar("insert into ShipmentOrderRow (ShipmentOrderId, SkuSerialId, AmtOrdered) values (@P0, 8, 2)", order);
				// Transfers go on automatically while the test imports, so no question is asked.
				string auto = (string)Scalar("select string_agg(BusOptionSystemCode || ':' || BusOptionValue, ',') from BusOption where BusOptionSystemCode like 'AutoTransmit%'");
				// Every AutoTransmit option is set to 'T'; auto holds the old "code:value" pairs
				// for finally.
				Scalar("update BusOption set BusOptionValue = 'T' where BusOptionSystemCode like 'AutoTransmit%'");
				var seen = new List<string>();
				try
				{
					DateTime now = DateTime.Now;
					// Both F records carry the same store fields; only their order numbers differ.
					string from = store.StoreNumber.PadLeft(4, '0') + "0002" + "00042";
					string file = Path.Combine(Path.GetTempPath(), "scan2bo-" + Guid.NewGuid().ToString("N") + ".TXT");
					// Records 3 and 5 are the two F headers, and each is followed by one A line
					// for the same barcode with amount 1.
					File.WriteAllLines(file, new[] {
						Line(now, 1, 'U', "MOBILESTORE"),
						Line(now, 2, 'Q', "F0999" + store.StoreNumber.PadLeft(4, '0') + "TERM-" + orderNr),
						Line(now, 3, 'F', now.ToString("yyyyMMdd") + from + orderNr),
						Line(now, 4, 'A', "8720002000422".PadRight(22) + "0001"),
						Line(now, 5, 'F', now.ToString("yyyyMMdd") + from + "X" + orderNr.Substring(1)),
						Line(now, 6, 'A', "8720002000422".PadRight(22) + "0001") });
					var importer = new BlImportFileMobileX { FileName = file, HTType = "MobileX" };
					bool ok = importer.CheckInputFile() && importer.PreProcessFile() && importer.ProcessFile();
					importer.BackupInputFiles();
					File.Delete(file.Substring(0, file.Length - 4) + ".BU1");
					if (!ok)
						throw new InvalidOperationException("import failed: " + importer.ErrorMessage);
					// The session of this import is the highest SessionId among the rows added
					// after before.
					int session = (int)Scalar("select max(SessionId) from Scan2Bo where Scan2BoId > @P0", before);
					// The good and bad headers are told apart by their record sequence numbers, 3
					// and 5.
					int good = (int)Scalar("select min(Scan2BoId) from Scan2Bo where SessionId = @P0 and RecordSequenceNumber = 3", session);
					int bad = (int)Scalar("select min(Scan2BoId) from Scan2Bo where SessionId = @P0 and RecordSequenceNumber = 5", session);

					var post = new global::Scan2BoPostProc.BlScan2BoPostProc();
					// Post-processes the whole session with language 1043.
					seen.Add("run 1: " + Result(post.Naverwerking(session, 1043)));
					seen.Add("good: " + Header(good) + ", " + Booked(order) + ", order " + Scalar("select StatusSystemCode from ShipmentOrder o join Status s on s.StatusId = o.StatusId where ShipmentOrderId = @P0", order));
					var scan = new global::StoreManApp.BusinessLayer.BlScan2Bo();
					bool listed = false;
					// Looks for the bad header among the headers waiting for a retry, which the
					// correction screen lists.
					foreach (DataRow r in scan.GetHeadersOnRetry(1043).Tables[0].Rows)
						listed |= (int)r["Scan2BoId"] == bad;
					seen.Add("bad: " + Header(bad) + ", in the correction list " + listed);

					// Fendelor's scan correction: take the session, give the right order number, hand the session back.
					int status;
					// The session is taken through the bad header; when it is not taken, the
					// status output goes into the exception message.
					if (!scan.SetSessieInProgress(bad, out status))
						throw new InvalidOperationException("session not taken: " + status);
					scan.UpdateHeaderDocNo(bad, orderNr);
					// Putting the session back in "Retry Later" is what makes the next run process
					// it again.
					scan.ChgSessionStatus(session, "Retry Later");
					seen.Add("run 2: " + Result(post.Naverwerking(session, 1043)));
					seen.Add("bad: " + Header(bad) + ", " + Booked(order) + " in "
						+ Scalar("select count(*)::integer from Shipment where ShipmentOrderId = @P0", order) + " shipments, order "
						+ Scalar("select StatusSystemCode from ShipmentOrder o join Status s on s.StatusId = o.StatusId where ShipmentOrderId = @P0", order));
					// Removes the session's scan rows; the order, shipments and stock are restored
					// in finally.
					Scalar("delete from Scan2Bo where SessionId = @P0", session);
				}
				finally
				{
					// Each "code:value" pair saved in auto is split and written back.
					foreach (string option in auto.Split(','))
						Scalar("update BusOption set BusOptionValue = @P1 where BusOptionSystemCode = @P0", option.Split(':')[0], option.Split(':')[1]);
					// Children first: transaction statuses and rows of the order's shipments, then
					// the shipments, the order rows, and the order itself.
					Scalar(@"delete from TransactionStatus where EntityType = 'Shipment' and EntityId in (select ShipmentId from Shipment where ShipmentOrderId = @P0);
						delete from ShipmentRow where ShipmentId in (select ShipmentId from Shipment where ShipmentOrderId = @P0);
						delete from Shipment where ShipmentOrderId = @P0; delete from ShipmentOrderRow where ShipmentOrderId = @P0;
						delete from ShipmentOrder where ShipmentOrderId = @P0", order);
					// Writes back each depot's saved stock amount for SKU 8.
					foreach (string depot in stock.Split(','))
						Scalar("update SkuInStock set InStockAmt = @P1 where SkuId = 8 and StorageDepotId = @P0",
							int.Parse(depot.Split(':')[0]), int.Parse(depot.Split(':')[1]));
				}
				return seen.ToArray();
			}
		}
	}
}
