// Transfer requests and clients (Fendelor: Goederenstroom > Doorvoeropdrachten) as the business
// layer runs them against the database (Database/54-57, sample clients 73_clients_data.sql), with
// the program's own build/Fendelor.exe.config. Each test removes the rows it adds.
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;
using LORROLIO.Support.Tools.Licensing;
using StoreManApp.BusinessLayer;
using Xunit;

namespace StoreMan.Tests.TransferRequests
{
	/// <summary>
	/// Each fact runs one Probe method in a fresh AppDomain and compares a single string that joins
	/// the observed values with spaces, using "|" between stages.
	/// </summary>
	public class TransferRequestTests
	{
		[Fact]
		public void CentralClientIsFoundByNameAndAnUnknownNumberIsRefused()
		{
			// Jansen's number, name, city, country, one match for "Jans" and a successful load;
			// the unknown number 9999 loads as False.
			Assert.Equal("1001 Jansen Utrecht Nederland 1 True", Run(p => p.FindCentralClient("Jans", "1001")));
			Assert.Equal("False", Run(p => p.LoadUnknownClient("9999")));
		}

		[Fact]
		public void RequestForACentralClientGetsArticlesAndIsCompleted()
		{
			// Status Open, name, number 1001, AmtRequested 3 (1 + 2 from the two rows), action
			// Phone, 2 snooze days and one listed match; then Completed is both returned and
			// stored.
			Assert.Equal("Open Jansen, Piet 1001 3 Phone 2 1|Completed Completed", Run(p => p.CentralClientRequest()));
		}

		[Fact]
		public void RequestForANewWalkInClientIsCancelled()
		{
			Assert.Equal("Klaassen, Kees True|Cancelled 1", Run(p => p.WalkInClientRequest()));
		}

		[Fact]
		public void MatrixCellsAddAndChangeTheRequestedAmounts()
		{
			// Three matrix rows (sizes 41/42/43), the entered cell at size 42 holding 3, size 41
			// without a row (-1); then the amount changed to 5; after clearing the tab, no rows
			// left.
			Assert.Equal("3 42 3 -1|5|0", Run(p => p.MatrixAmounts()));
		}

		[Fact]
		public void ClientAddressChangesAndTheClientIsBlockedWithAReason()
		{
			Assert.Equal("14 Amersfoort Nederland|True Niet betaald|False", Run(p => p.ChangeAndBlockClient()));
		}

		// Klantgegevens (FormClientDetail) opens with every control of the client inside the dialog and
		// wide enough to use, in standard and in rental mode (Mono's fonts scale the control larger).
		[Fact]
		public void ClientDetailOpensWithEveryControlInside()
		{
			// Both modes must return an empty list, so the joined result is only the separator.
			Assert.Equal("|", Run(p => p.ClientDetailControlsOutside(false) + "|" + p.ClientDetailControlsOutside(true)));
		}

		static string Run(Func<Probe, string> test)
		{
			// Each test gets its own domain whose configuration is Fendelor.exe.config, so the
			// business layer reads the program's settings; ApplicationBase stays the test folder
			// so Probe's assembly loads.
			var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = FendelorConfig() };
			AppDomain domain = AppDomain.CreateDomain("transferrequests", null, setup);
			try
			{
				// The Probe is created inside the domain and called through its proxy; only the
				// result string crosses back, and the domain is unloaded even when the call
				// throws.
				return test((Probe)domain.CreateInstanceAndUnwrap(typeof(Probe).Assembly.FullName, typeof(Probe).FullName));
			}
			finally
			{
				AppDomain.Unload(domain);
			}
		}

		static string FendelorConfig()
		{
			// Walks up from the test folder toward the root, taking the first
			// build/Fendelor.exe.config it finds, and throws once the root has no match.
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
			/// <summary>FormZoekOsClient's search by (part of) the name, then the client by its number.</summary>
			public string FindCentralClient(string name, string number)
			{
				// The name fragment goes in the third argument of LoadClientList; row 0 is the
				// first match, and the row count shows whether the fragment is unique.
				DataTable found = new BlClient().LoadClientList("", "", name, "", "", "").Tables[0];
				var client = new BlClient();
				bool loaded = client.ClientLoadByClientNo(number, 1043);
				return found.Rows[0]["ClientNumber"] + " " + found.Rows[0]["LastName"] + " " + client.City + " " + client.CountryName
					+ " " + found.Rows.Count + " " + loaded;
			}

			public string LoadUnknownClient(string number)
			{
				return new BlClient().ClientLoadByClientNo(number, 1043).ToString();
			}

			/// <summary>A new request for client 1001 with two article rows, changed, listed and completed.</summary>
			public string CentralClientRequest()
			{
				var client = new BlClient();
				client.ClientLoadByClientNo("1001", 1043);
				// A central client fills the clientId slot and leaves -1 in the local-client slot;
				// WalkInClientRequest does the reverse.
				int id = NewRequest(-1, client.ClientId, client.ClientNr, client.LastName + ", " + client.FirstName);
				// The request is removed in finally, so a failure midway leaves no rows behind.
				try
				{
					BlTransferRequest.AddTransferRequestRow(id, "8710001000411", 1, "");
					BlTransferRequest.AddTransferRequestRow(id, "8710001001426", 2, "");
					// Phone and 2 come back as the header's ReceiptClientAction and SnoozeDays in
					// the result.
					BlTransferRequest.ChgTransferReq(id, DateTime.Today, "Phone", -1, 2);
					DataRow header = BlTransferRequest.GetTransferReqByTransferReqId(id).Tables[0].Rows[0];
					var crits = new BlTransferReqCrit();
					crits.selClient.ClientId = client.ClientId;
					// Counts the new request among the client's requests found by criteria; 1
					// means it is listed once.
					int listed = BlTransferRequest.GetTransferReqsByCriteria(crits).Tables[0].Select("TransferRequestId = " + id).Length;
					string result = header["StatusSystemCode"] + " " + header["ClientName"] + " " + header["ClientNumber"] + " "
						+ header["AmtRequested"] + " " + header["ReceiptClientAction"] + " " + header["SnoozeDays"] + " " + listed;
					string completed = BlTransferRequest.CompleteTransferReq(id, "beheer", "klaar");
					return result + "|" + completed + " " + Status(id);
				}
				finally
				{
					Remove(id);
				}
			}

			/// <summary>A new walk-in client (FormLocalClient's number and save) with a request that is cancelled.</summary>
			public string WalkInClientRequest()
			{
				string uiNr;
				// The UI number produced here must later appear as the request's ClientNumber.
				BlLocalClient.MakeLocalClientNr(out uiNr);
				var local = new BlLocalClient();
				local.UILocalClientNr = uiNr;
				local.LastName = "Klaassen";
				local.FirstName = "Kees";
				int localId = local.AddLocalClient();
				int id = NewRequest(localId, -1, null, null);
				try
				{
					DataRow header = BlTransferRequest.GetTransferReqByTransferReqId(id).Tables[0].Rows[0];
					string result = header["ClientName"] + " " + (header["ClientNumber"].ToString() == uiNr);
					BlTransferRequest.CancelTransferReq(id, "beheer", "klant belde af");
					// Cancelling writes a status history row carrying the remark, so exactly one
					// row matches it.
					int history = BlTransferRequest.GetTransferReqStatusList(id).Tables[0].Select("Remark = 'klant belde af'").Length;
					return result + "|" + Status(id) + " " + history;
				}
				finally
				{
					// The request goes first, then the local client it points at.
					Remove(id);
					Sql("DELETE FROM LocalClient WHERE LocalClientId = " + localId);
				}
			}

			/// <summary>EnterByMatrix's cell update for a transfer request: a new row, a changed amount, a tab cleared.</summary>
			public string MatrixAmounts()
			{
				int id = NewRequest(-1, 1, "1001", "Jansen, Piet");
				try
				{
					// Item 1: size 1 (41/42/43) horizontal, colour 2 (Zwart/Rood) on the tabs; SKU 2 = 42 Zwart.
					int rowId;
					// Row id -1 adds a new row for SKU 2, and rowId returns its id so the second
					// call changes that same row to 5.
					BlTransferRequest.MatrixUpdate(1, id, 2, -1, 3, null, "42,Zwart,Zwart»100.10", out rowId);
					// One row per size on tab Zwart; a size without an entered amount shows
					// ReceiptRowId -1.
					DataTable rows = BlTransferRequest.GetTransferRequestRowsPerMatrix(1, id, 2, "Zwart", 1).Tables[0];
					DataRow cell = rows.Select("SkuId = 2")[0];
					string result = rows.Rows.Count + " " + cell["HorizontalValue"] + " " + cell["AmtReceived"] + " "
						+ rows.Select("SkuId = 1")[0]["ReceiptRowId"];
					BlTransferRequest.MatrixUpdate(1, id, 2, rowId, 5, null, "42,Zwart,Zwart»100.10", out rowId);
					result += "|" + BlTransferRequest.GetTransferRequestRowsPerArticle(id, 1043).Tables[0].Rows[0]["AmtRequested"];
					// Clearing tab Zwart leaves the request with no article rows, so the count
					// that follows is 0.
					BlTransferRequest.TransferRequestDeleteAmounts(id, 1, 2, "Zwart");
					return result + "|" + BlTransferRequest.GetTransferRequestRowsPerArticle(id, 1043).Tables[0].Rows.Count;
				}
				finally
				{
					Remove(id);
				}
			}

			/// <summary>ClientDetailCtrl's save of a new address with another place, its blocking with a reason and release.</summary>
			public string ChangeAndBlockClient()
			{
				var client = new BlClient();
				client.ClientLoadByClientNo("1001", 1043);
				// Keeps the original address so finally can restore it;
				// CentralClientIsFoundByNameAndAnUnknownNumberIsRefused expects client 1001 back
				// in Utrecht.
				string streetNo = client.StreetNo;
				int cityId = client.CityId;
				try
				{
					client.StreetNo = "14";
					client.CityId = 2;
					// CityId 2 reloads as Amersfoort in Nederland; each stage reloads into a new
					// BlClient, so the values come from the database.
					client.UpdOSTClient();
					var changed = new BlClient();
					changed.ClientLoadByClientNo("1001", 1043);
					string result = changed.StreetNo + " " + changed.City + " " + changed.CountryName;

					changed.IsBlocked = true;
					changed.BlockedReason = "Niet betaald";
					changed.UpdOSTClient(true);
					var blocked = new BlClient();
					blocked.ClientLoadByClientNo("1001", 1043);
					result += "|" + blocked.IsBlocked + " " + blocked.BlockedReason;

					// Releasing the block and reloading must show IsBlocked False.
					blocked.RemoveBlocking();
					var released = new BlClient();
					released.ClientLoadByClientNo("1001", 1043);
					return result + "|" + released.IsBlocked;
				}
				finally
				{
					// Restores street, city and blocking even when a stage fails, leaving the
					// sample client as the other tests expect.
					client.StreetNo = streetNo;
					client.CityId = cityId;
					client.IsBlocked = false;
					client.BlockedReason = "";
					client.UpdOSTClient();
				}
			}

			/// <summary>The visible controls of client 1001's detail dialog that lie outside it or are narrower than 20 pixels.</summary>
			public string ClientDetailControlsOutside(bool rentalMode)
			{
				var client = new BlClient();
				client.ClientLoadByClientNo("1001", 1043);
				using (var form = new StoreManApp.PresentationLayer.Forms.FormClientDetail { RentalMode = rentalMode })
				{
					form.BlClientObject = client;
					// Show runs the layout, so the bounds read below are the ones the user sees.
					form.Show();
					// The detail control is taken as the first child of the form's first child.
					Control detail = form.Controls[0].Controls[0];
					string outside = "";
					foreach (Control c in detail.Controls)
						if (c.Visible && (!detail.ClientRectangle.Contains(c.Bounds) || c.Width < 20))
							outside += c.Name + " ";
					return outside.Trim();
				}
			}

			static int NewRequest(int localClientId, int clientId, string number, string name)
			{
				string uiNr;
				// MakeTransferReqNr returns the new request number, and AddTransferReq returns the
				// id used by all later calls and by Remove.
				int nr = BlTransferRequest.MakeTransferReqNr(out uiNr);
				return BlTransferRequest.AddTransferReq(nr, localClientId, clientId, number, name, "", DateTime.Today);
			}

			static string Status(int id)
			{
				return BlTransferRequest.GetTransferReqByTransferReqId(id).Tables[0].Rows[0]["StatusSystemCode"].ToString();
			}

			static void Remove(int id)
			{
				// Status history and rows go before the request they belong to.
				Sql("DELETE FROM TransactionStatus WHERE EntityType = 'TransferRequest' AND EntityId = " + id
					+ "; DELETE FROM TransferRequestRow WHERE TransferRequestId = " + id
					+ "; DELETE FROM TransferRequest WHERE TransferRequestId = " + id);
			}

			static void Sql(string statement)
			{
				// Connects through EmbeddedCredentials.DSN, not through the business layer.
				using (var connection = new SqlConnection(EmbeddedCredentials.DSN))
				{
					connection.Open();
					new SqlCommand(statement, connection).ExecuteNonQuery();
				}
			}
		}
	}
}
