// Scan2Bo jobs: which importer takes a scan file (the order MainForm's Verwerken tries them), and
// a MobileX, a Telxon and a NavScan file each imported through its importer into the Scan2Bo rows
// of one session. The imports run in a domain with Scan2Bo.exe.config (the database: the SQL
// Server stand-in, stubs/SqlServer/start.sh) for the current store of that database.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using Scan2Bo;
using Xunit;

namespace StoreMan.Tests.Scan2Bo
{
	/// <summary>
	/// Run reads back every Scan2Bo row with an id above the maximum taken before the import. A row
	/// added by another test in the meantime would show up among them, so the tests of this
	/// collection must not run in parallel.
	/// </summary>
	[Collection("Scan2Bo rows")] // ScreenQueryTests adds a Scan2Bo row of its own
	public class Scan2BoImportTests
	{
		/// <summary>Fields at fixed places, MobileX style: "yyyyMMddHHmmss" + 8-digit sequence + code + rest.</summary>
		static string MobileX(DateTime now, int seq, char code, string rest)
		{
			// The timestamp fills 14 characters and the sequence 8 more (1 becomes "00000001").
			// The code letter follows at index 22, and rest starts at index 23.
			return now.ToString("yyyyMMddHHmmss") + seq.ToString("D8") + code + rest;
		}

		/// <summary>A NavScan record: the fields padded to their widths, separated by '|'.</summary>
		static string NavScan(DateTime now, string type, string loc1, string subLoc1, string loc2, string barCode, string amount, string docNo)
		{
			// Fields are joined by '|'. loc1 ends up as both target and receiving store in the O
			// row that ANavScanFileBecomesASessionWithOneExternalReceipt expects.
			return string.Join("|", type, " ", now.ToString("yyyyMMdd"), now.ToString("HHmmss").PadRight(8), loc1.PadRight(10),
				subLoc1.PadRight(10), loc2.PadRight(10), "".PadRight(10), now.ToString("yyyyMMdd"), barCode.PadRight(22),
				amount, docNo.PadRight(20), "0000000042", "     ", "T07");
		}

		/// <summary>
		/// The F record carries the store padded to 4, target "0099" and order "ORD4711", which
		/// reappear as "F|store|0099||ORD4711". The A amounts "0003" and "0001" become the amounts
		/// 3 and 1.
		/// </summary>
		static string[] MobileXFile(DateTime now, string store)
		{
			return new[] {
				MobileX(now, 1, 'U', "MOBILESTORE"),
				MobileX(now, 2, 'Q', "F0999" + store.PadLeft(4, '0') + "TERM-0815"),
				MobileX(now, 3, 'F', now.ToString("yyyyMMdd") + store.PadLeft(4, '0') + "0099" + "00042" + "ORD4711"),
				MobileX(now, 4, 'A', "8712345678906".PadRight(22) + "0003"),
				MobileX(now, 5, 'A', "8712345678913".PadRight(22) + "0001") };
		}

		static string[] TelxonFile(DateTime now, string store)
		{
			// E (transport): store, DDMMYY, barcode 13, amount 4, target store, order number 8.
			string e = "E" + store.PadLeft(2, '0') + now.ToString("ddMMyy");
			// Both E lines share store, date, target "99" and the time-based order number, so they
			// make one F header. The second line's 8-digit code "12345678", padded to 13, is
			// expected back as "2000012345678".
			return new[] {
				"C00000000001",
				"SHT-" + now.ToString("HHmmssfff"),
				e + "8712345678906" + "0002" + "99" + now.ToString("HHmmssff"),
				e + "12345678".PadRight(13) + "0005" + "99" + now.ToString("HHmmssff") };
		}

		/// <summary>The Telxon file with one more E line, for another store and without an article code.</summary>
		static string[] TelxonFileWithABlankCodeForAnotherStore(DateTime now, string store)
		{
			var lines = new List<string>(TelxonFile(now, store));
			// Store 77, a code of 13 blanks and amount 1. The expected rows match the plain Telxon
			// file, so this line adds no row among those read back.
			lines.Add("E77" + now.ToString("ddMMyy") + "".PadRight(13) + "0001" + "99" + now.ToString("HHmmssff"));
			return lines.ToArray();
		}

		static string[] NavScanFile(DateTime now, string store)
		{
			// One VS record, then two EO records for the store with doc number "PAK-77". Their
			// amounts "0004" and "0002" become the article amounts 4 and 2.
			return new[] {
				NavScan(now, "VS", "", "V 01.02", "", "", "0000", ""),
				NavScan(now, "EO", store, "", "", "8712345678906", "0004", "PAK-77"),
				NavScan(now, "EO", store, "", "", "8712345678913", "0002", "PAK-77") };
		}

		static string Write(string[] lines)
		{
			// A unique name in the temp folder ending in ".TXT". Callers strip these four
			// characters to build the ".BU1" and ".BU2" backup names.
			string file = Path.Combine(Path.GetTempPath(), "scan2bo-" + Guid.NewGuid().ToString("N") + ".TXT");
			File.WriteAllLines(file, lines);
			return file;
		}

		[Fact]
		public void EachFormatIsTakenByItsOwnImporterOnly()
		{
			DateTime now = DateTime.Now;
			// The key is the format expected to accept the file; the empty key holds a plain text
			// line that no importer should accept.
			var files = new Dictionary<string, string[]> {
				{ "MobileX", MobileXFile(now, "12") }, { "Telxon", TelxonFile(now, "12") }, { "NavScan", NavScanFile(now, "12") },
				{ "", new[] { "Dit is geen scanbestand" } } };
			foreach (var kv in files)
			{
				string file = Write(kv.Value);
				var taken = new List<string>();
				// Every importer is asked about every file rather than stopping at the first that
				// accepts it, so the assertion checks that exactly one format, or none, takes each
				// file.
				foreach (BlImportFile importer in new BlImportFile[] { new BlImportFileMobileX(), new BlImportTelxon(), new BlImportNavScan() })
				{
					importer.FileName = file;
					if (importer.CheckInputFile())
						taken.Add(importer.GetType().Name);
				}
				// MobileX's class is named BlImportFileMobileX; the other two are "BlImport" plus
				// the key. The non-scan file expects an empty list.
				Assert.Equal(kv.Key == "" ? new string[0] : new[] { kv.Key == "MobileX" ? "BlImportFileMobileX" : "BlImport" + kv.Key }, taken);
				File.Delete(file);
			}
		}

		[Fact]
		public void AMobileXFileBecomesASessionWithItsTransferAndArticles()
		{
			DateTime now = DateTime.Now;
			string store;
			string[] rows = ImportDomain.Import("MobileX", now, out store);
			// Each row reads code|source|target|receiving|scan code|amount|status. The session
			// start SS and end SE wrap the records, and every row has status "new". Null columns
			// show as empty fields.
			Assert.Equal(new[] { "SS||||||new", "F|" + store.PadLeft(4, '0') + "|0099||ORD4711||new",
				"A||||8712345678906|3|new", "A||||8712345678913|1|new", "SE||||||new" }, rows);
		}

		[Fact]
		public void ATelxonFileBecomesASessionWithOneHeaderAndAnInHouseCode()
		{
			// Two E lines with the same header fields give one F header; an 8-digit code becomes an EAN-13.
			DateTime now = DateTime.Now;
			string store;
			string[] rows = ImportDomain.Import("Telxon", now, out store);
			// Telxon pads the store to 2 digits, and the header's scan code column holds the
			// time-based order number from the E lines.
			Assert.Equal(new[] { "SS||||||new", "F|" + store.PadLeft(2, '0') + "|99||" + now.ToString("HHmmssff") + "||new",
				"A||||8712345678906|2|new", "A||||2000012345678|5|new", "SE||||||new" }, rows);
		}

		[Fact]
		public void ATelxonLineForAnotherStoreWithoutArticleCodeGoesToTheExportQueue()
		{
			// Before: the blank code reached the export text as null and the import stopped.
			DateTime now = DateTime.Now;
			string store;
			string[] rows = ImportDomain.Import("Telxon other store", now, out store);
			Assert.Equal(new[] { "SS||||||new", "F|" + store.PadLeft(2, '0') + "|99||" + now.ToString("HHmmssff") + "||new",
				"A||||8712345678906|2|new", "A||||2000012345678|5|new", "SE||||||new" }, rows);
		}

		[Fact]
		public void ANavScanFileBecomesASessionWithOneExternalReceipt()
		{
			DateTime now = DateTime.Now;
			string store;
			string[] rows = ImportDomain.Import("NavScan", now, out store);
			// The NavScan O row has no source store, has the store as both target and receiving,
			// and has the doc number "PAK-77" in the scan code column.
			Assert.Equal(new[] { "SS||||||new", "O||" + store + "|" + store + "|PAK-77||new",
				"A||||8712345678906|4|new", "A||||8712345678913|2|new", "SE||||||new" }, rows);
		}

		[Fact]
		public void AGoodFileIsKeptAsBU1AndOlderBackupsMoveUp()
		{
			// stem is the file name without ".TXT". A ".BU1" already holding "old" stands for an
			// earlier backup.
			string file = Write(new[] { "new" });
			string stem = file.Substring(0, file.Length - 4);
			File.WriteAllText(stem + ".BU1", "old");
			// The current file takes the ".BU1" place and the earlier ".BU1" moves to ".BU2". Trim
			// is needed only for the new content because WriteAllLines ends the file with a line
			// break.
			Assert.True(new BlImportFileMobileX { FileName = file }.BackupInputFiles());
			Assert.False(File.Exists(file));
			Assert.Equal("new", File.ReadAllText(stem + ".BU1").Trim());
			Assert.Equal("old", File.ReadAllText(stem + ".BU2"));
			File.Delete(stem + ".BU1");
			File.Delete(stem + ".BU2");
		}

		/// <summary>Runs one import in a domain with the shipped Scan2Bo.exe.config and reads back its rows.</summary>
		public class ImportDomain : MarshalByRefObject
		{
			public static string[] Import(string format, DateTime now, out string store)
			{
				// CodeBase is a URI, so LocalPath turns it into a file path. The domain gets the
				// Scan2Bo assembly's folder as base and its ".config" beside it, so the business
				// layer reads Scan2Bo.exe.config.
				string exe = new Uri(typeof(BlImportFile).Assembly.CodeBase).LocalPath;
				AppDomainSetup setup = new AppDomainSetup();
				setup.ApplicationBase = Path.GetDirectoryName(exe);
				setup.ConfigurationFile = exe + ".config";
				AppDomain domain = AppDomain.CreateDomain("Scan2Bo", null, setup);
				try
				{
					// Created from the test assembly's path because that assembly need not lie in
					// the Scan2Bo folder that is the new domain's base.
					var driver = (ImportDomain)domain.CreateInstanceFromAndUnwrap(new Uri(typeof(ImportDomain).Assembly.CodeBase).LocalPath, typeof(ImportDomain).FullName);
					return driver.Run(format, now, out store);
				}
				finally
				{
					AppDomain.Unload(domain);
				}
			}

			public string[] Run(string format, DateTime now, out string storeNumber)
			{
				// The store number is read inside the new domain from the database named in the
				// config, and it is written into the scan file so the records are for the current
				// store.
				var store = new global::StoreManApp.BusinessLayer.BlStore();
				store.LoadById(global::StoreManApp.BusinessLayer.BlStore.GetCurrentStoreId());
				storeNumber = store.StoreNumber;
				string dsn = global::LORROLIO.Support.Tools.Licensing.EmbeddedCredentials.DSN;
				// The highest Scan2BoId before the import, or 0 on an empty table. Only rows with
				// a greater id are read back afterwards.
				int before = (int)Query(dsn, "select coalesce(max(Scan2BoId), 0) from Scan2Bo", 0)[0][0];
				// All AutoTransmit options are 'T' during the import and are written back when the
				// using block ends, also when the import throws.
				using (var auto = new AutoTransmit(dsn))
				{
					BlImportFile importer;
					string file;
					if (format == "MobileX") { importer = new BlImportFileMobileX(); file = Write(MobileXFile(now, storeNumber)); }
					else if (format == "Telxon") { importer = new BlImportTelxon(); file = Write(TelxonFile(now, storeNumber)); }
					else if (format == "Telxon other store") { importer = new BlImportTelxon(); file = Write(TelxonFileWithABlankCodeForAnotherStore(now, storeNumber)); }
					else { importer = new BlImportNavScan(); file = Write(NavScanFile(now, storeNumber)); }
					importer.FileName = file;
					importer.HTType = format;
					// The three steps run in order and stop at the first false.
					bool ok = importer.CheckInputFile() && importer.PreProcessFile() && importer.ProcessFile();
					// Backup runs before the failure check, so the temp file is moved and its
					// ".BU1" deleted whether or not the import succeeded.
					importer.BackupInputFiles();
					File.Delete(file.Substring(0, file.Length - 4) + ".BU1");
					if (!ok)
						throw new InvalidOperationException(format + " import failed: " + importer.ErrorMessage);
				}
				var rows = new List<string>();
				// Joins code and status to their system codes and orders by id, so the rows come
				// back in the order they were written. DBNull values become empty strings in
				// string.Join.
				foreach (object[] r in Query(dsn, @"select c.ScanMessageCode, s.M_SourceStoreNr, s.M_TargetStoreNr, s.M_ReceivingStoreNr, s.M_ScanCode, s.M_Amount, st.StatusSystemCode
					from Scan2Bo s join ScanMessageCode c on c.ScanMessageCodeId = s.ScanMessageCodeId join Scan2BoStatus st on st.Scan2BoStatusId = s.ProcessingStatus
					where s.Scan2BoId > @Before order by s.Scan2BoId", before))
					rows.Add(string.Join("|", r));
				return rows.ToArray();
			}

			static List<object[]> Query(string dsn, string sql, int before)
			{
				var rows = new List<object[]>();
				using (var c = new SqlConnection(dsn))
				{
					c.Open();
					var cmd = new SqlCommand(sql, c);
					cmd.Parameters.AddWithValue("@Before", before);
					using (var dr = cmd.ExecuteReader())
						while (dr.Read())
						{
							// Each row gets its own array, filled by GetValues, so the list keeps
							// every row's values after the reader moves on.
							var r = new object[dr.FieldCount];
							dr.GetValues(r);
							rows.Add(r);
						}
				}
				return rows;
			}

			/// <summary>Transfers go on automatically while a test imports, so no question is asked.</summary>
			sealed class AutoTransmit : IDisposable
			{
				readonly string dsn;
				readonly List<object[]> saved;

				public AutoTransmit(string dsn)
				{
					this.dsn = dsn;
					// Keeps each AutoTransmit option's current value, so Dispose can write it
					// back.
					saved = Query(dsn, "select BusOptionSystemCode, BusOptionValue from BusOption where BusOptionSystemCode like 'AutoTransmit%'", 0);
					Set("update BusOption set BusOptionValue = 'T' where BusOptionSystemCode like 'AutoTransmit%'", null, null);
				}

				void Set(string sql, object code, object value)
				{
					using (var c = new SqlConnection(dsn))
					{
						c.Open();
						var cmd = new SqlCommand(sql, c);
						// A null code or value becomes an empty string, so the blanket update in
						// the constructor can pass null for both.
						cmd.Parameters.AddWithValue("@Code", code ?? "");
						cmd.Parameters.AddWithValue("@Value", value ?? "");
						cmd.ExecuteNonQuery();
					}
				}

				public void Dispose()
				{
					// Restores each saved value by its system code, one update per option.
					foreach (object[] r in saved)
						Set("update BusOption set BusOptionValue = @Value where BusOptionSystemCode = @Code", r[0], r[1]);
				}
			}
		}
	}
}
