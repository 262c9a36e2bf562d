// Internal shipments through the business layer (BlShipment, BlShipmentOrder) against the database
// (stubs/SqlServer/start.sh loads Database/; shipments: Database/52, 53, 72), with the program's own
// build/Fendelor.exe.config. Each test adds its own shipment order for store 2 and removes what it
// made (shipments, order, the stock it moved).
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using LORROLIO.Support;
using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.DataLayer.QueryManager;
using LORROLIO.Support.Tools.Licensing;
using StoreManApp.BusinessLayer;
using Xunit;

namespace StoreMan.Tests.Shipments
{
	/// <summary>
	/// The tests in this collection run one after another, because each one creates the same order
	/// number T-SHIPTEST and snapshots and restores the whole SkuInStock table.
	/// </summary>
	[Collection("Shipments")]
	public class ShipmentTests
	{
		// The order asks 2 + 3 of the Velox Sprint (item 1); 2 are shipped and the shipment completed:
		// 3 remain on the order and the current store's stock of the item is 2 lower.
		[Fact]
		public void CompletingAShipmentMovesTheStockAndLeavesTheOrdersRemainder()
		{
			// The parts are the status returned by CompleteShipment, the order row's AmtDifference
			// and AmtShipped, and the change in stock of item 1 (after minus before).
			Assert.Equal("Completed remainder 3 shipped 2 stock -2", Run(p => p.ShipAndComplete()));
		}

		// A cancelled shipment is no longer open (1306 counts it no more), moves no stock and leaves the order whole.
		[Fact]
		public void CancellingAShipmentMovesNothing()
		{
			// Open counts are taken as differences from the count before the shipment was made, so
			// open shipments that already exist do not change the result. The remainder of 5 is
			// the 2 + 3 the order asks for.
			Assert.Equal("open +1 Cancelled open +0 remainder 5 stock 0", Run(p => p.ShipAndCancel()));
		}

		// The remainder cannot go while an open shipment holds the order; after that a correction
		// shipment writes it off and the order is closed and no longer offered.
		[Fact]
		public void RemovingAnOrdersRemainderWritesItOffAndClosesTheOrder()
		{
			// After the cancel, the order is closable is False and amtOk is F. The correction
			// shipment then reads Corrected with 5 corrected, the order's status group reads
			// closed, and the order no longer shows in the open list.
			Assert.Equal("held by open shipment: True; False F Corrected 5 ClosedShipmentOrder listed False", Run(p => p.RemoveRemainder()));
		}

		// Correcting more than the order leaves is refused before the database is asked; a completed
		// shipment takes no more amounts.
		[Fact]
		public void MatrixRefusesAnAmountOverTheOrderAndAmountsOnACompletedShipment()
		{
			// The first refusal has to come as a LORROLIOBusinessLogicException and the second as
			// a LORROLIODataLogicException. Any other exception type fails the test.
			Assert.Equal("business refused; data refused", Run(p => p.RefuseAmounts()));
		}

		// PrintStockMan's line-printer report of a shipment (LPShipment) and its Crystal report (shipintpb).
		[Fact]
		public void ShipmentPrintsOnTheLinePrinterAndHasItsCrystalReport()
		{
			// The Verzending header, the item line, the SKU line and the total are joined with
			// "|", followed by the Crystal report's type and file name.
			Assert.Equal("Verzending|Velox Sprint 2 0|8710001000411 2 0|Totaal verzonden 2; CR VerzendingIntern.rpt",
				Run(p => p.Print()));
		}

		/// <summary>
		/// Each test runs its Probe in a fresh AppDomain configured with Fendelor's config, and the
		/// domain is unloaded in finally even if the probe throws.
		/// </summary>
		static string Run(Func<Probe, string> test)
		{
			var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = FendelorConfig() };
			AppDomain domain = AppDomain.CreateDomain("shipments", null, setup);
			try
			{
				return test((Probe)domain.CreateInstanceAndUnwrap(typeof(Probe).Assembly.FullName, typeof(Probe).FullName));
			}
			finally
			{
				AppDomain.Unload(domain);
			}
		}

		/// <summary>
		/// The search walks up from the base directory and takes the first ancestor that holds
		/// build/Fendelor.exe.config.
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
		/// Each Probe method wraps its work in WithOrder, which creates the order and its two rows
		/// first, so every helper below can rely on orderId and on Order being in the database.
		/// </summary>
		public class Probe : MarshalByRefObject
		{
			/// <summary>
			/// Order is the internal order number that the SQL and the business calls use to find
			/// the order created for the test.
			/// </summary>
			const string Order = "T-SHIPTEST";
			/// <summary>
			/// WithOrder sets orderId before the job runs, and NewShipment reads it, so NewShipment
			/// must only run inside WithOrder.
			/// </summary>
			int orderId;

			public string ShipAndComplete()
			{
				return WithOrder(delegate
				{
					// Stock is read before anything is shipped, so the result reports the change
					// rather than the absolute amount.
					int stock = Stock();
					int shipmentId = NewShipment();
					Ship(shipmentId, 1, 2);
					string status = BlShipment.CompleteShipment(shipmentId, "beheer", "test");
					DataRow row = OrderRow();
					return status + " remainder " + row["AmtDifference"] + " shipped " + row["AmtShipped"] + " stock " + (Stock() - stock);
				});
			}

			public string ShipAndCancel()
			{
				return WithOrder(delegate
				{
					int stock = Stock();
					// The open count is taken before the shipment exists, so the two differences
					// below isolate this one shipment.
					int open = BlShipment.CountOpenShipments("I");
					int shipmentId = NewShipment();
					Ship(shipmentId, 1, 2);
					int openWith = BlShipment.CountOpenShipments("I");
					BlShipment.CancelShipment(shipmentId, "beheer", "test");
					// The status is read back from the database after the cancel, not taken from
					// any return value.
					string status = (string)BlShipment.GetIntShipmentByShipmentId(shipmentId).Tables["IntShipment"].Rows[0]["StatusSystemCode"];
					return "open +" + (openWith - open) + " " + status + " open +" + (BlShipment.CountOpenShipments("I") - open)
						+ " remainder " + OrderRow()["AmtDifference"] + " stock " + (Stock() - stock);
				});
			}

			public string RemoveRemainder()
			{
				return WithOrder(delegate
				{
					string openNr, openStatus;
					bool amtOk;
					int shipmentId = NewShipment();
					// While the new shipment is open, the order should be reported as not closable
					// with a non-empty open shipment number. The held flag requires both.
					bool closable = BlShipmentOrder.CanShipmentOrderBeClosed(Order, out openNr, out openStatus, out amtOk);
					string held = "held by open shipment: " + (!closable && openNr != "");
					BlShipment.CancelShipment(shipmentId, "beheer", "");

					// The check is asked again after the cancel, and the amtOk it puts out is
					// handed to CloseShipmentOrder.
					closable = BlShipmentOrder.CanShipmentOrderBeClosed(Order, out openNr, out openStatus, out amtOk);
					// The correction shipment is made first, then given the Corrected status, and
					// only then is the order closed.
					int correctionId = BlShipment.MakeCorrectionShipment(Order);
					BlTransactionStatus.AddTransactionCorrectedStatus(correctionId, 1, "Shipment", "");
					BlShipmentOrder.CloseShipmentOrder(Order, true, amtOk);
					DataRow shipment = BlShipment.GetIntShipmentByShipmentId(correctionId).Tables["IntShipment"].Rows[0];
					DataRow info = BlShipmentOrder.GetShipmentOrderInfo(Order, 1043);
					return held + "; " + closable + " " + (amtOk ? "T" : "F") + " " + shipment["StatusSystemCode"] + " " + shipment["AmtCorrected"]
						+ " " + info["StatusGroupCode"] + " listed " + (OrderRowOrNull() != null);
				});
			}

			public string RefuseAmounts()
			{
				return WithOrder(delegate
				{
					var sb = new StringBuilder();
					int shipmentId = NewShipment();
					DataRow sku = MatrixRow(shipmentId, 1);
					int newRowId, newUnknownSkuId;
					try
					{
						// 2 ordered, 1 shipped: no more than 1 can be corrected
						BlShipment.MatrixUpdate(1, shipmentId, (int)sku["SkuId"], -1, (int)sku["ReceiptRowId"], 1, 2,
							(int)sku["AmtNotYetReceived"], "", "", null, "", out newRowId, out newUnknownSkuId);
						// This line is reached only if MatrixUpdate returned without throwing.
						sb.Append("business let it through");
					}
					catch (LORROLIOBusinessLogicException)
					{
						sb.Append("business refused");
					}
					// The shipment is completed before the second MatrixUpdate, so the second call
					// tests the completed case.
					BlShipment.CompleteShipment(shipmentId, "beheer", "");
					try
					{
						BlShipment.MatrixUpdate(1, shipmentId, (int)sku["SkuId"], -1, (int)sku["ReceiptRowId"], 1, 0,
							(int)sku["AmtNotYetReceived"], "", "", null, "", out newRowId, out newUnknownSkuId);
						sb.Append("; data let it through");
					}
					catch (LORROLIODataLogicException)
					{
						sb.Append("; data refused");
					}
					return sb.ToString();
				});
			}

			public string Print()
			{
				return WithOrder(delegate
				{
					int shipmentId = NewShipment();
					Ship(shipmentId, 1, 2);
					var lines = new StringBuilder();
					var report = new BlReport();
					report.ReportCode = "LPShipment";
					report.LoadByCode();
					var qm = new XQueryManagerFormsDirect();
					var statement = qm.GetStatement(int.Parse(report.ReportFileName));
					statement.m_XQueryCommand.Parameters.Add(new SqlParameter("@ShipmentId", SqlDbType.Int) { Value = shipmentId });
					statement.m_XQueryCommand.Parameters.Add(new SqlParameter("@languageId", SqlDbType.Int) { Value = 1043 });
					statement.m_XQueryCommand.Parameters.Add(new SqlParameter("@Details", SqlDbType.Int) { Value = 1 });
					using (var reader = statement.m_XQueryCommand.ExecuteReader())
					{
						while (reader.Read())
						{
							// Runs of spaces collapse to one, so column padding does not matter;
							// for example "Velox   Sprint   2   0" becomes "Velox Sprint 2 0".
							string line = string.Join(" ", reader[0].ToString().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
							// Only the word Verzending is kept from the header line, so whatever
							// follows it on that line does not enter the comparison.
							if (line.StartsWith("Verzending "))
								line = "Verzending";
							// Lines starting with Opdracht or Van are left out of the result.
							if (!line.StartsWith("Opdracht") && !line.StartsWith("Van"))
								lines.Append(lines.Length > 0 ? "|" : "").Append(line);
						}
					}
					qm.Dispose();
					var crystal = new BlReport();
					crystal.ReportCode = "shipintpb";
					crystal.LoadByCode();
					// The ReportType name is shortened to CR to keep the expected string short.
					return lines + "; " + crystal.ReportType.ToString().Replace("ReportTypeCrystalReport", "CR") + " " + crystal.ReportFileName;
				});
			}

			int NewShipment()
			{
				string uiShipmentNr;
				// The shipment is created first, then linked to the order by id and number, and
				// then given its detail rows. MatrixRow depends on those rows existing.
				int shipmentNr = BlShipment.MakeShipmentNr("I", out uiShipmentNr);
				int shipmentId = BlShipment.AddIntShipment(shipmentNr, "", 1, DateTime.Today, -1, -1);
				BlShipment.ChgIntShipment(shipmentId, orderId, Order, DateTime.Today, 2, 2);
				BlShipment.InsShipmentDetail(shipmentId, orderId);
				return shipmentId;
			}

			/// <summary>An amount shipped of the black size 41 of an item, as the matrix enters it.</summary>
			void Ship(int shipmentId, int itemId, int amount)
			{
				DataRow sku = MatrixRow(shipmentId, itemId);
				int newRowId, newUnknownSkuId;
				BlShipment.MatrixUpdate(itemId, shipmentId, (int)sku["SkuId"], -1, (int)sku["ReceiptRowId"], amount, 0,
					(int)sku["AmtNotYetReceived"], "", "", null, "", out newRowId, out newUnknownSkuId);
			}

			DataRow MatrixRow(int shipmentId, int itemId)
			{
				// The row picked is the Zwart row with HorizontalValue 41, and [0] throws when no
				// such row exists.
				return BlShipment.GetShipmentRowsPerMatrix(itemId, shipmentId, 2, "Zwart", 1).Tables["ShipmentRows"].Select("HorizontalValue = '41'")[0];
			}

			DataRow OrderRow()
			{
				// OrderRow only forwards to OrderRowOrNull, so a caller that indexes into the
				// result throws when the order is no longer listed.
				return OrderRowOrNull();
			}

			DataRow OrderRowOrNull()
			{
				// The open-order list is filtered down to the test's own order number.
				DataRow[] rows = BlShipmentOrder.GetOpenShipmentOrderList(-1, "New").Tables["IntOrderNrs"].Select("InternalNr = '" + Order + "'");
				return rows.Length == 0 ? null : rows[0];
			}

			/// <summary>The current store's stock of the order's Velox Sprint (item 1), as the order's article list shows it.</summary>
			int Stock()
			{
				// InStockAmt is taken from the item 1 row of the order's article list.
				return (int)BlShipmentOrder.GetShipmentOrderRowsByInternalOrder(Order).Tables["ShipmentOrderRows"].Select("ItemId = 1")[0]["InStockAmt"];
			}

			string WithOrder(Func<string> job)
			{
				Sql("INSERT INTO ShipmentOrder (InternalNr, SourceStoreId, TargetStoreId, ReceivingStoreId, OrderDate, PlannedShipmentDate, StatusId) "
					+ "VALUES ('" + Order + "', 1, 2, 2, LOCALTIMESTAMP, LOCALTIMESTAMP, StatusIdOf('New'))");
				orderId = Convert.ToInt32(Scalar("SELECT ShipmentOrderId FROM ShipmentOrder WHERE InternalNr = '" + Order + "'"));
				// Order row SkuSerialId 1 asks for 2 and row 2 asks for 3, which gives the 5 the
				// tests expect as an untouched remainder.
				Sql("INSERT INTO ShipmentOrderRow (ShipmentOrderId, SkuSerialId, AmtOrdered) VALUES (" + orderId + ", 1, 2), (" + orderId + ", 2, 3)");
				// Every SkuInStock row is kept as "id:amount", joined by commas (for example
				// "7:10,8:4"), so the finally block can write each amount back.
				string stock = Convert.ToString(Scalar("SELECT string_agg(SkuInStockId || ':' || InStockAmt, ',') FROM SkuInStock"));
				try
				{
					return job();
				}
				finally
				{
					// Each saved amount is written back, which undoes any stock the job moved.
					foreach (string s in stock.Split(','))
						Sql("UPDATE SkuInStock SET InStockAmt = " + s.Split(':')[1] + " WHERE SkuInStockId = " + s.Split(':')[0]);
					// Rows are deleted children first: status rows, shipment rows, shipments,
					// order rows and finally the order.
					string shipments = "SELECT ShipmentId FROM Shipment WHERE ShipmentOrderId = " + orderId;
					Sql("DELETE FROM TransactionStatus WHERE EntityType = 'Shipment' AND EntityId IN (" + shipments + ")");
					Sql("DELETE FROM ShipmentRow WHERE ShipmentId IN (" + shipments + ")");
					Sql("DELETE FROM Shipment WHERE ShipmentOrderId = " + orderId);
					Sql("DELETE FROM ShipmentOrderRow WHERE ShipmentOrderId = " + orderId);
					Sql("DELETE FROM ShipmentOrder WHERE ShipmentOrderId = " + orderId);
				}
			}

			static void Sql(string statement)
			{
				// Sql runs the statement through Scalar and discards the value it returns.
				Scalar(statement);
			}

			static object Scalar(string statement)
			{
				using (var connection = new SqlConnection(EmbeddedCredentials.DSN))
				{
					connection.Open();
					// ExecuteScalar returns the first column of the first row, or null when the
					// statement returns no rows.
					return new SqlCommand(statement, connection).ExecuteScalar();
				}
			}
		}
	}
}
