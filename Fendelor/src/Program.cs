/*
 * Main sets up global error handling and text rendering, licenses the grid components, then reads
 * two settings that decide visual styles and which form to run. A named mutex, created only in
 * single-instance mode, chooses between the main window and the switching form.
 */
namespace StoreManApp
{
	using System;
	using System.Windows.Forms;
	using LORROLIO.Support.Tools.LORROLIOException;
	using System.Threading;
	using LORROLIO.Support.Tools;
	using System.Configuration;

	internal static class Program
	{
		/// <summary>
		/// Held in a static field so the mutex stays referenced and owned while Application.Run
		/// keeps the form open.
		/// </summary>
		private static Mutex oMutex;
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		private static void Main()
		{
			bool bSingleInstance;
			bool bXPLook;
            string lcTemp;

            // adding new handler
            UnhandledExceptionManager.AddHandler();
            Application.SetCompatibleTextRenderingDefault(false);

            // Licensing
            Xceed.Grid.Licenser.LicenseKey = "XCEED-GRID-LICENSE-KEY";
            Xceed.Editors.Licenser.LicenseKey = "XCEED-EDITORS-LICENSE-KEY";
            Xceed.SmartUI.Licenser.LicenseKey = "XCEED-SMARTUI-LICENSE-KEY";

            try
			{
                lcTemp = GlobalSettings.GetAppSetting("SingleInstanceApp");
			}
			catch ( ConfigurationException err )
			{
                MessageBox.Show(err.Message);
				Application.Exit();
				return;
			}

			// A missing or empty value means true; only "false" in any letter case gives false, so
			// "no" or "0" still mean true.
			if ( lcTemp == null || lcTemp == string.Empty )
			{
				bSingleInstance = true;
			}
			else if ( lcTemp.ToUpper().Equals("FALSE") )
			{
				bSingleInstance = false;
			}
			else
			{
				bSingleInstance = true;
			}

            lcTemp = GlobalSettings.GetAppSetting("UseXPLook");

			if ( lcTemp == null || lcTemp == string.Empty )
			{
				bXPLook = true;
			}
			else if ( lcTemp.ToUpper().Equals("FALSE") )
			{
				bXPLook = false;
			}
			else
			{
				bXPLook = true;
			}

            // enabling visual styles on windows
			if ( bXPLook )
			{
				Application.EnableVisualStyles();
				Application.DoEvents();
			}

			if ( bSingleInstance )
			{
				bool createdNew;

				// createdNew is true only when no mutex of this name existed, and this process
				// then owns it.
				oMutex = new Mutex( true, "LorrolioStoreMan.exe", out createdNew);
            
				if (createdNew)
				{
                    Application.Run(new fendelor());
				}
				else
				{
                    Application.Run(new StoreManApp.PresentationLayer.Forms.FormSwitchApplication());
				}
			}
			else
			{
				Application.Run(new fendelor());
			}
		}
	}
}
