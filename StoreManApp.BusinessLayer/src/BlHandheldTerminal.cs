using System;
using System.IO;
using Microsoft.Win32;
using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.Tools;

namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// This is the superclass of all mobile devices.
	/// While using this class it is important to keep the
	/// catch-everyting structure in mind. I.e. it is forbidden 
	/// to use the subclass constructors instead of this one:
	/// BlHandheldTerminal myTerminal = new BlTelxon();
	/// Why not? Just because there is af standard behaviour, even
	/// if a Telxon is not available an action has be taken!
	/// </summary>
	public class BlHandheldTerminal : BusinessObjectBase
	{
		
		#region "properties"
		private string terminalName;
		public string TerminalName
		{
			set
			{
				string newName = value;
				if (newName.Equals("Telxon")
					|| newName.Equals("MobileStore")
					|| newName.Equals("MobileScan")
					|| newName.Equals("NavScan"))
					terminalName = newName + "Available";
			}
			get
			{
				return terminalName;
			}
		}
		#endregion
		
		public BlHandheldTerminal()
		{
			terminalName = String.Empty;
		}
		
		public BlHandheldTerminal(string sTerminalAvailableEntryName)
		{
			terminalName = sTerminalAvailableEntryName + "Available";
		}
		
		public virtual bool LeegLezen()
		{
			// subclass
			return false;
		}
		
		public bool IsAvailable()
		{
			bool result = false;
			bool defaultResult = false;
			
			// priotify to ConfigurationSettings before Registry
			string mobOverrideString = GlobalSettings.GetAppSetting("MobileOverride");
			
			if (mobOverrideString == null) // no override section
				defaultResult = true;
			else if (mobOverrideString.Equals("true", StringComparison.OrdinalIgnoreCase)) {
				string value = GlobalSettings.GetAppSetting(terminalName);
				if (value != null && value.ToUpper().Equals("TRUE")) {
					result = true;
					//successful search
				}
				else {
					result = false;
				}
			}
			else {
				defaultResult = true;
			}
			
			// defaultResult must be set if there is no priority to config.file
			
			//
			// Read out the Registry part
			//
			string searchValue = terminalName.ToUpper();
			if (defaultResult) {
				switch(searchValue)
				{
					case "TELXONAVAILABLE":
						// See if it is in App paths
						string appPath = GetAppPathKey("DTTELXON.exe");
						if (appPath != String.Empty) {
							// Check if it really exists
							if (File.Exists(appPath))
								return true;
							else
								result = false;
						}
						else
							result = false;
						break;
					case "NAVSCANAVAILABLE":
						string navpath = GetAppPathKey("NavScanConfig.exe");
						if (navpath != String.Empty)
							if (File.Exists(navpath))
								return true;
							else
								return false;
						else
							result = false;
						break;
					case "MOBILESCANAVAILABLE":
						string mobpath = GetMobScanKey();
						if (mobpath != String.Empty)
							if (File.Exists(mobpath))
								return true;
							else
								return false;
						else
							result = false;
						break;
					case "MOBILESTOREAVAILABLE":
						string mobstorepath = GetMobStoreKey();
						if (mobstorepath != String.Empty)
							if (File.Exists(mobstorepath + @"\MobileInput.exe"))
								return true;
							else
								return false;
						else
							return false;
					default:
						result = false;
						break;
				}
			}
			return result;
		}
		
		/// <summary>
		/// Get the mobile stocktaking config value.
		/// </summary>
		/// <returns>The path to the application</returns>
		private string GetMobStoreKey()
		{
			bool error = false;
			RegistryKey rkLocalMachine = null, rkSoftware = null, rkLORROLIO = null, rkApp = null, rkSub = null;
			
			string sValue = String.Empty; // return value
			
			try {
				rkLocalMachine = Registry.LocalMachine;
			}
			catch(Exception) { // The most exceptions could just be RegistryAccessDenied
				error = true;
			}
			
			if (!error) {
				try {
					rkSoftware = rkLocalMachine.OpenSubKey(@"SOFTWARE", false);
				}
				catch(Exception) {
					error = true;
				}
			}
			
			rkSub = rkSoftware; // Ugly hack to avoid the warning for not-assigned before used
			// and cases where this if sees the evaluation differently. Use some other variable!
			
			if (!error) {
				try {
					rkLORROLIO = rkSub.OpenSubKey(@"LORROLIO", false);
				}
				catch(Exception) {
					rkSub.Close();
					rkSoftware.Close();
					error = true;
				}
			}
			
			
			if (!error) {
				try {
					if (rkLORROLIO != null)
						rkApp = rkLORROLIO.OpenSubKey(@"MobileStore", false);
				}
				catch(Exception ex) {
					rkLORROLIO.Close();
					rkSub.Close();
					rkSoftware.Close();
					error = true;
				}
			}
			
			// MobileStore has been implemented in the back of the shop
			if (!error && rkApp != null)
			{
				string strPath = (string)rkApp.GetValue("MnuFile");
				if (strPath != null)
					sValue = Path.GetDirectoryName(strPath);
				else
					sValue = String.Empty;
				rkApp.Close();
				rkLORROLIO.Close();
				rkSub.Close();
				rkSoftware.Close();
			}
			else {
				sValue = String.Empty;
				if (rkLORROLIO != null) rkLORROLIO.Close();
				if (rkSoftware != null) rkSoftware.Close();
			}
			
			return sValue;
		}
		
		private string GetMobScanKey()
		{
			bool error = false;
			RegistryKey rkLocalMachine = null, rkSoftware = null, rkLORROLIO = null, rkApp = null, rkSub = null;
			
			string sValue = String.Empty; // return value
			
			try {
				rkLocalMachine = Registry.LocalMachine;
			}
			catch(Exception) { // The most exceptions could just be RegistryAccessDenied
				error = true;
			}
			
			if (!error) {
				try {
					rkSoftware = rkLocalMachine.OpenSubKey(@"SOFTWARE", false);
				}
				catch(Exception) {
					error = true;
				}
			}
			
			rkSub = rkSoftware; // Ugly hack to avoid the warning for not-assigned before used
			// and cases where this if sees the evaluation differently. Use some other variable!
			
			if (!error) {
				try {
					rkLORROLIO = rkSub.OpenSubKey(@"LORROLIO", false);
				}
				catch(Exception) {
					rkSub.Close();
					rkSoftware.Close();
					error = true;
				}
			}
			
			
			if (!error) {
				try {
					if (rkLORROLIO != null)
						rkApp = rkLORROLIO.OpenSubKey(@"MobileScan", false);
				}
				catch(Exception ex) {
					rkLORROLIO.Close();
					rkSub.Close();
					rkSoftware.Close();
					error = true;
				}
			}
			
			if (!error && rkApp != null)
			{
				sValue = (string)rkApp.GetValue(@"Path");
				// Close everything
				rkApp.Close();
				rkLORROLIO.Close();
				rkSub.Close();
				rkSoftware.Close();
			}
			else {
				sValue = String.Empty;
				if (rkLORROLIO != null) rkLORROLIO.Close();
				if (rkSoftware != null) rkSoftware.Close();
			}
			
			return sValue;
			
		}
		
		// not so specific, so it goes in this base-class
		// we're reading out LOCAL_MACHINE part of registry
		private string GetAppPathKey(string MobName)
		{
			bool error = false;
			RegistryKey rkLocalMachine = null, rkSoftware = null, rkMicrosoft = null, rkWindows = null, rkCurrentVersion = null, rkAppPaths = null, rkSub = null, rkApp = null;
			
			string sValue = String.Empty; // return value
			
			try {
				rkLocalMachine = Registry.LocalMachine;
			}
			catch(Exception) { // The most exceptions could just be RegistryAccessDenied
				error = true;
			}
			
			
			if (!error) {
				try {
					rkSoftware = rkLocalMachine.OpenSubKey(@"SOFTWARE", false);
				}
				catch(Exception) {
					error = true;
				}
			}
			
			rkSub = rkSoftware; // Ugly hack to avoid the warning for not-assigned before used
			// and cases where this if sees the evaluation differently. Use some other variable!
			
			if (!error) {
				try {
					rkMicrosoft = rkSub.OpenSubKey(@"Microsoft", false);
				}
				catch(Exception) {
					rkSub.Close();
					rkSoftware.Close();
					error = true;
				}
			}
			
			if (!error) {
				try {
					rkWindows = rkMicrosoft.OpenSubKey(@"Windows", false);
				}
				catch(Exception) {
					rkMicrosoft.Close();
					rkSub.Close();
					rkSoftware.Close();
					error = true;
				}
			}
			
			if (!error) {
				try {
					rkCurrentVersion = rkWindows.OpenSubKey(@"CurrentVersion", false);
				}
				catch(Exception) {
					rkWindows.Close();
					rkMicrosoft.Close();
					rkSub.Close();
					rkSoftware.Close();
					error = true;
				}
			}
			
			
			if (!error) {
				try {
					rkAppPaths = rkCurrentVersion.OpenSubKey(@"App Paths", false);
				}
				catch(Exception) {
					rkCurrentVersion.Close();
					rkWindows.Close();
					rkMicrosoft.Close();
					rkSub.Close();
					rkSoftware.Close();
					error = true;
				}
			}
			
			if (!error) {
				try {
					rkApp = rkAppPaths.OpenSubKey(MobName, false);
				}
				catch(Exception) {
					rkAppPaths.Close();
					rkCurrentVersion.Close();
					rkWindows.Close();
					rkMicrosoft.Close();
					rkSub.Close();
					rkSoftware.Close();
					error = true;
				}
			}
			
			// DTTELXON is in app paths
			if (!error && rkApp != null)
			{
				sValue = (string)rkApp.GetValue(@"");
				rkApp.Close();
				rkAppPaths.Close();
				rkCurrentVersion.Close();
				rkWindows.Close();
				rkMicrosoft.Close();
				rkSub.Close();
				rkSoftware.Close();
			}
			else {
				sValue = String.Empty;
				if (rkAppPaths != null) rkAppPaths.Close();
				if (rkCurrentVersion != null) rkCurrentVersion.Close();
				if (rkWindows != null) rkWindows.Close();
				if (rkMicrosoft != null) rkMicrosoft.Close();
				if (rkSoftware != null) rkSoftware.Close();
			}
			
			return sValue;
		}
	}
}
