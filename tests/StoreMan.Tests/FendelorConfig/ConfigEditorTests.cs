// FendelorConfig job: find the configs through the App Paths registry entry, change a value and
// the DSN credentials, save; every file keeps its own keys and the previous version as a backup.
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using Xunit;

namespace StoreMan.Tests.ConfigEditor
{
	/// <summary>
	/// Both registry test classes share this xUnit collection, so they never run in parallel while
	/// writing the same HKLM value.
	/// </summary>
	[Collection("App Paths registry")]
	public class ConfigEditorTests : IDisposable
	{
		private const string AppPathsKey = @"Software\microsoft\Windows\CurrentVersion\App paths\Fendelor.exe";
		/// <summary>
		/// Registry.GetValue and SetValue need the hive name in the path; OpenSubKey takes the key
		/// relative to LocalMachine.
		/// </summary>
		private const string AppPaths = @"HKEY_LOCAL_MACHINE\" + AppPathsKey;
		/// <summary>
		/// xUnit builds a new instance for each test, so each test gets its own folder.
		/// </summary>
		private readonly string dir = Path.Combine(Path.GetTempPath(), "fendelorconfig-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Read when the instance is built, before a test changes the value, so Dispose can restore
		/// it.
		/// </summary>
		private readonly object oldPath = Registry.GetValue(AppPaths, "path", null);

		public ConfigEditorTests()
		{
			Directory.CreateDirectory(dir);
		}

		public void Dispose()
		{
			// Without an earlier value, the path value is deleted. The false argument means a
			// missing value raises no exception.
			if (oldPath != null)
				Registry.SetValue(AppPaths, "path", oldPath);
			else
				using (RegistryKey key = Registry.LocalMachine.OpenSubKey(AppPathsKey, true))
					if (key != null)
						key.DeleteValue("path", false);
			Directory.Delete(dir, true);
		}

		private string WriteConfig(string name, string keys)
		{
			string path = Path.Combine(dir, name);
			// keys must be complete add elements, each ending with a newline.
			File.WriteAllText(path, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<configuration>\n  <appSettings>\n" + keys + "  </appSettings>\n</configuration>\n");
			return path;
		}

		private static string Value(string file, string key)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(file);
			// The key is put straight into the XPath. A missing key gives null, which the
			// Assert.Null checks rely on.
			XmlElement add = (XmlElement)doc.SelectSingleNode("//appSettings/add[@key='" + key + "']");
			return add == null ? null : add.GetAttribute("value");
		}

		private static object Call(object form, string method, params object[] args)
		{
			return form.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
		}

		private static T Field<T>(object form, string name)
		{
			return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void EditsAndSavesTheConfigsWithBackupsAndDsnCredentials(bool scan2BoPresent)
		{
			// Under Mono the program's backslash paths need MONO_IOMAP=all; without it a message box would wait.
			if (Type.GetType("Mono.Runtime") != null)
				Assert.Equal("all", Environment.GetEnvironmentVariable("MONO_IOMAP"));
			string main = WriteConfig("Fendelor.exe.config",
				"    <add key=\"ServerName\" value=\"127.0.0.1\" />\n    <add key=\"DatabaseTimeout\" value=\"30\" />\n" +
				"    <add key=\"DsnTrustedConnection\" value=\"true\" />\n    <add key=\"DsnUserId\" value=\"Undefined value\" />\n");
			// Kept to compare with the first backup written by the save.
			string before = File.ReadAllText(main);
			string s2b = Path.Combine(dir, "Scan2Bo.exe.config");
			if (scan2BoPresent)
			{
				WriteConfig("Scan2Bo.exe.config", "    <add key=\"ServerName\" value=\"127.0.0.1\" />\n    <add key=\"PostProcFile\" value=\"export.txt\" />\n");
				WriteConfig("Scan2BoPostProc.exe.config", "    <add key=\"AutoCloseOnError\" value=\"no\" />\n");
			}
			// The folder is stored with a trailing backslash as the App Paths path value.
			Registry.SetValue(AppPaths, "path", dir + "\\");

			using (global::FendelorConfig.FendelorConfig form = new global::FendelorConfig.FendelorConfig())
			{
				// Init returns true once it has found and read the configs in that folder.
				Assert.True((bool)Call(form, "Init"));
				Field<TextBox>(form, "tbTimeOut").Text = "45";

				// The DSN dialog: user id and password instead of the trusted connection, then OK.
				Timer answer = new Timer();
				answer.Interval = 100;
				answer.Tick += delegate
				{
					foreach (Form open in Application.OpenForms)
					{
						if (!(open is global::FendelorConfig.FormCredentials))
							continue;
						// Stopped first so the dialog is answered only once.
						answer.Stop();
						Field<RadioButton>(open, "rbSqlAuth").Checked = true;
						Field<TextBox>(open, "tbUserId").Text = "storeman";
						Field<TextBox>(open, "tbPassWord").Text = "geheim";
						Field<Button>(open, "btnOK").PerformClick();
						return;
					}
				};
				answer.Start();
				// Returns after the timer has closed the credentials dialog with OK.
				Call(form, "btnDSNAuth_Click", null, EventArgs.Empty);
				answer.Dispose();

				Call(form, "btnSave_Click", null, EventArgs.Empty);
			}

			Assert.Equal("45", Value(main, "DatabaseTimeout"));
			Assert.Equal("false", Value(main, "DsnTrustedConnection"));
			Assert.Equal("storeman", Value(main, "DsnUserId"));
			Assert.Equal("geheim", Value(main, "DsnPassword"));
			// sav1 must hold the file exactly as it was before the save.
			Assert.Equal(before, File.ReadAllText(main + "sav1"));
			if (scan2BoPresent)
			{
				// Scan2Bo takes the shared timeout but neither the DSN user nor Fendelor's keys,
				// and keeps its own PostProcFile.
				Assert.Equal("45", Value(s2b, "DatabaseTimeout"));
				Assert.Equal("export.txt", Value(s2b, "PostProcFile"));
				Assert.Null(Value(s2b, "DsnUserId"));
				Assert.Null(Value(main, "PostProcFile"));
			}
			else
			{
				// A save creates no Scan2Bo config when none was there.
				Assert.False(File.Exists(s2b));
			}
		}

		[Fact]
		public void ASaveKeepsWhatTheScreenCannotShowAndUndoDropsEdits()
		{
			if (Type.GetType("Mono.Runtime") != null)
				Assert.Equal("all", Environment.GetEnvironmentVariable("MONO_IOMAP"));
			// A background style the combo does not offer, three plug-in folders, no DatabaseTimeout.
			string main = WriteConfig("Fendelor.exe.config", "    <add key=\"ServerName\" value=\"127.0.0.1\" />\n" +
				"    <add key=\"BackgroundImageStyle\" value=\"Center\" />\n    <add key=\"PlugInDirs\" value=\"3\" />\n");
			Registry.SetValue(AppPaths, "path", dir + "\\");

			using (global::FendelorConfig.FendelorConfig form = new global::FendelorConfig.FendelorConfig())
			{
				Assert.True((bool)Call(form, "Init"));
				Field<TextBox>(form, "tbTimeOut").Text = "45";
				// The file has no DatabaseTimeout, so re-reading shows 0 in place of the typed 45.
				Call(form, "LeesConfigs");   // Undo, once its warning is answered with OK
				Assert.Equal("0", Field<TextBox>(form, "tbTimeOut").Text);

				Field<TextBox>(form, "tbServer").Text = "127.0.0.2";
				Call(form, "btnSave_Click", null, EventArgs.Empty);
			}

			Assert.Equal("127.0.0.2", Value(main, "ServerName"));
			// Keys the screen cannot show or offer must survive the save unchanged.
			Assert.Equal("Center", Value(main, "BackgroundImageStyle"));
			Assert.Equal("3", Value(main, "PlugInDirs"));
		}

		/// <summary>
		/// No Init and no registry: BackupFile works on any path.
		/// </summary>
		[Fact]
		public void BackupsKeepTheFivePreviousVersionsNewestFirst()
		{
			string file = Path.Combine(dir, "Fendelor.exe.config");
			using (global::FendelorConfig.FendelorConfig form = new global::FendelorConfig.FendelorConfig())
			{
				// Seven versions are written, and each is backed up right after its write.
				for (int version = 1; version <= 7; version++)
				{
					File.WriteAllText(file, "version " + version);
					form.BackupFile(file);
				}
			}
			for (int i = 1; i <= 5; i++)
			{
				// Newest first: i = 1 expects version 7 in sav1, and i = 5 expects version 3 in
				// sav5. Versions 1 and 2 have dropped out.
				Assert.Equal("version " + (8 - i), File.ReadAllText(file + "sav" + i));
			}
			Assert.False(File.Exists(file + "sav6"));
		}
	}
}
