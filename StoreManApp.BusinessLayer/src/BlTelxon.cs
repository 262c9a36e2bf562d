/*
 * Launches the external Telxon program through the shell, taking its path and working directory
 * from application settings. The base constructor receives "Telxon", so the availability check
 * looks for the "TelxonAvailable" entry.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.Tools;

namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// Summary description for BlTelxon.
	/// </summary>
	public class BlTelxon : BlHandheldTerminal
	{
		public BlTelxon() : base("Telxon")
		{
		}
		
		/// <summary>
		/// Returns true as soon as Process.Start returns without a Win32Exception. If the program
		/// or directory cannot be found, both configured values are shown and false is returned.
		/// </summary>
		public override bool LeegLezen()
		{
			string strTelxonCmdProg = GlobalSettings.GetAppSetting("TelxonCmdProg");
			string strTelxonWorkingDir = GlobalSettings.GetAppSetting("TelxonWorkingDir");
			
			ProcessStartInfo myProcessStartInfo = new ProcessStartInfo();
			myProcessStartInfo.FileName = strTelxonCmdProg;
			myProcessStartInfo.WorkingDirectory = strTelxonWorkingDir;
			myProcessStartInfo.UseShellExecute = true;
			
			try {
				Process.Start(myProcessStartInfo);
			}
			catch (Win32Exception wex) {
				MessageBox.Show(string.Format("{0}, {1} not found.", strTelxonCmdProg, strTelxonWorkingDir));
				return false;
			}
			return true;
		}
	}
}
