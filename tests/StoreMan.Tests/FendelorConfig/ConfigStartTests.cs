// FendelorConfig's start: when no folder holds Fendelor.exe.config and the user cancels the folder
// search, nothing was read, so the program ends without asking to save.
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace StoreMan.Tests.ConfigEditor
{
	[Collection("App Paths registry")]
	public class ConfigStartTests : IDisposable
	{
		private const string AppPathsKey = @"Software\microsoft\Windows\CurrentVersion\App paths\Fendelor.exe";
		private const string AppPaths = @"HKEY_LOCAL_MACHINE\" + AppPathsKey;
		private readonly string dir = Path.Combine(Path.GetTempPath(), "fendelorconfig-" + Guid.NewGuid().ToString("N"));
		private readonly object oldPath = Registry.GetValue(AppPaths, "path", null);

		public ConfigStartTests()
		{
			Directory.CreateDirectory(dir);
		}

		public void Dispose()
		{
			if (oldPath != null)
				Registry.SetValue(AppPaths, "path", oldPath);
			else
				using (RegistryKey key = Registry.LocalMachine.OpenSubKey(AppPathsKey, true))
					if (key != null)
						key.DeleteValue("path", false);
			Directory.Delete(dir, true);
		}

		private static object Call(object form, string method, params object[] args)
		{
			return form.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
		}

		[Fact]
		public void CancelledFolderSearchEndsWithoutAskingToSave()
		{
			if (Type.GetType("Mono.Runtime") != null)
				Assert.Equal("all", Environment.GetEnvironmentVariable("MONO_IOMAP"));
			// The registry names a folder without the config.
			Registry.SetValue(AppPaths, "path", dir);
			string asked = null;

			using (global::FendelorConfig.FendelorConfig form = new global::FendelorConfig.FendelorConfig())
			{
				// Dismisses the "not found" message and cancels the folder dialog; notes a save question.
				Timer answer = new Timer();
				answer.Interval = 100;
				answer.Tick += delegate
				{
					foreach (Form dialog in new System.Collections.ArrayList(Application.OpenForms))
					{
						if (dialog == form)
							continue;
						if (dialog.Text == "Save")
							asked = dialog.Text;
						dialog.Close();
						return;
					}
				};
				answer.Start();
				Assert.False((bool)Call(form, "Init"));
				Call(form, "FendelorConfig_Closing", form, new CancelEventArgs());
				answer.Dispose();
			}

			Assert.Null(asked);
		}

		[Fact]
		public void AStartWithoutTheAppPathsEntryCreatesNoRegistryKey()
		{
			if (Type.GetType("Mono.Runtime") != null)
				Assert.Equal("all", Environment.GetEnvironmentVariable("MONO_IOMAP"));
			Registry.LocalMachine.DeleteSubKeyTree(AppPathsKey, false);

			using (global::FendelorConfig.FendelorConfig form = new global::FendelorConfig.FendelorConfig())
			{
				// Cancels the folder dialog that follows the search of drives C and D.
				Timer answer = new Timer();
				answer.Interval = 100;
				answer.Tick += delegate
				{
					foreach (Form dialog in new System.Collections.ArrayList(Application.OpenForms))
						if (dialog != form)
							dialog.Close();
				};
				answer.Start();
				Assert.False((bool)Call(form, "Init"));
				answer.Dispose();
			}

			Assert.Null(Registry.LocalMachine.OpenSubKey(AppPathsKey));
		}
	}
}
