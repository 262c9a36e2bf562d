/*
 * Catches the exceptions no code handles, on the UI thread and on any other thread, as set in
 * the program's config by FendelorConfig: IgnoreDebugErrors, LogToFile
 * (<appl.exe>.UnhandledExceptionLog.txt), LogToEventLog, DisplayDialog and KillAppOnException.
 * A missing key counts as "true", except IgnoreDebugErrors. Sending e-mail and taking screenshots
 * (SendEmail, TakeScreenshot, EmailScreenshot) are not done.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace LORROLIO.Support.Tools.LORROLIOException
{
	public class UnhandledExceptionManager
	{
		private static bool bAdded = false;

		private UnhandledExceptionManager()
		{
		}

		public static void AddHandler()
		{
			if (bAdded || (Debugger.IsAttached && Setting("IgnoreDebugErrors", false)))
				return;
			bAdded = true;
			Application.ThreadException += new ThreadExceptionEventHandler(OnThreadException);
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(OnUnhandledException);
		}

		private static bool Setting(string sKey, bool bDefault)
		{
			string sValue = GlobalSettings.GetAppSetting(sKey);
			if (sValue == null || sValue.Trim() == string.Empty)
				return bDefault;
			return sValue.Trim().ToLower() == "true";
		}

		private static void OnThreadException(object sender, ThreadExceptionEventArgs e)
		{
			Handle(e.Exception);
		}

		private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			Handle(e.ExceptionObject as Exception);
		}

		private static void Handle(Exception ex)
		{
			string sText = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + Application.ExecutablePath
				+ Environment.NewLine + (ex == null ? "(unknown exception)" : ex.ToString());
			if (Setting("LogToFile", true))
			{
				try
				{
					File.AppendAllText(Application.ExecutablePath + ".UnhandledExceptionLog.txt",
						sText + Environment.NewLine + Environment.NewLine);
				}
				catch (Exception)
				{
				}
			}
			if (Setting("LogToEventLog", true))
			{
				try
				{
					EventLog.WriteEntry(Application.ProductName, sText, EventLogEntryType.Error);
				}
				catch (Exception)
				{
				}
			}
			if (Setting("DisplayDialog", true))
			{
				MessageBox.Show(ex == null ? sText : ex.Message, Application.ProductName,
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			if (Setting("KillAppOnException", true))
			{
				Environment.Exit(1);
			}
		}
	}
}
