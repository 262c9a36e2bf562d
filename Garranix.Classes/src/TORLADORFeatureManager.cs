/*
 * Lists Windows optional features and enables requested ones, choosing both the listing source and
 * the installer from the detected Windows version. ListFeatures fills a static cache from the
 * registry, a fixed server-manager name list or WMI, and GetFeature, FindFeatures and
 * FindDisabledFeatures all read through that cache. InstallFeatures picks the features to change
 * from the cache, clears it, then hands them to Sysocmgr, PkgMgr or Dism, so the next listing
 * re-reads the system. WindowsFeature is the record that every source produces and every installer
 * consumes.
 */
namespace Garranix.Classes
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Management;

    /// <summary>
    /// GetFeaturesFromWMI casts the WMI install-state number straight into this enum, so the values
    /// 1 to 4 must keep their numbers. The registry and server-manager sources only ever produce
    /// Enabled or Disabled.
    /// </summary>
    public enum FeatureStatus
    {
        Failed = -1,
        Enabled = 1,
        Disabled = 2,
        Absent = 3,
        Unknown = 4
    }

    /// <summary>
    /// Name, caption and state of one feature. The setters are private, so a changed state needs a
    /// new instance from a fresh listing.
    /// </summary>
    public class WindowsFeature
    {
        public WindowsFeature(string sName, string sCaption, FeatureStatus nInstallState)
        {
            this.Name = sName;
            this.Caption = sCaption;
            this.InstallState = nInstallState;
        }

        public string Name { get; private set; }
        public string Caption { get; private set; }
        public FeatureStatus InstallState { get; private set; }

        public override string ToString()
        {
            // Used in log lines. NetFx3 with an empty caption in state Enabled prints "NetFx3
            // Enabled", with two spaces where the caption would be.
            return string.Format("{0} {1} {2}", this.Name, this.Caption, this.InstallState);
        }
    }

    /// <summary>
    /// Class to manage the windows features.
    /// </summary>
    public static class TORLADORFeatureManager
    {
        /// <summary>
        /// Keyed by feature name. An empty dictionary counts as not loaded, so a source that finds
        /// nothing is queried on every call, and InstallFeatures replaces the cache with an empty
        /// one to force a re-read.
        /// </summary>
        private static Dictionary<string, WindowsFeature> _cache = new Dictionary<string, WindowsFeature>();

        public static WindowsFeature GetFeature(string sFeature)
        {
            // Reads through the cache, so the state returned is the one last listed unless
            // InstallFeatures has cleared it since.
            var lstFeatures = ListFeatures();

            if (lstFeatures.ContainsKey(sFeature))
                return lstFeatures[sFeature];
            // A name the current source does not report gives null.
            return null;
        }

        public static bool InstallFeatures(IEnumerable<string> features, out bool bRestart)
        {
            bRestart = false;
            List<WindowsFeature> disabledFeatures;

            var windowsVersion = new WindowsVersionDetection();
            TheLog.WriteLine("Enabling features for {0}", windowsVersion.WindowsVersion);

            // Excluding NotKnownYet keeps an unrecognised version from being rejected here, so it
            // goes on to the Dism branch below.
            if (windowsVersion.WindowsVersion < WindowsVersion.XP && windowsVersion.WindowsVersion != WindowsVersion.NotKnownYet)
            {
                TheLog.WriteLine(LogType.Error, "Operating system not supported: " + windowsVersion.WindowsVersion);
                return false;
            }

            if (windowsVersion.WindowsVersion == WindowsVersion.NotKnownYet)
            {
                TheLog.WriteLine(LogType.Warning, "Unknown OS, Newer than Windows 10: {0}, using Dism", windowsVersion.OSVersion);
                // Only features listed as Disabled are passed on. Requested names the source does
                // not know, and features in other states such as Absent, are dropped without a log
                // entry.
                disabledFeatures = FindDisabledFeatures(features);
                // Cleared after the lookup, which needs the cached list, and before the installer
                // runs, so the next ListFeatures call reads states that reflect this install.
                _cache = new Dictionary<string, WindowsFeature>();
                return Dism.EnableFeatures(disabledFeatures, out bRestart);
            }

            if (windowsVersion.WindowsVersion < WindowsVersion.Vista)
            {
                // Below Vista every matched feature goes to Sysocmgr whatever its state, not only
                // the disabled ones.
                disabledFeatures = FindFeatures(features);
                _cache = new Dictionary<string, WindowsFeature>();
                return Sysocmgr.EnableFeatures(disabledFeatures, out bRestart);
            }

            if (windowsVersion.WindowsVersion < WindowsVersion.Win7)
            {
                disabledFeatures = FindDisabledFeatures(features);
                _cache = new Dictionary<string, WindowsFeature>();
                // PkgMgr throws a Win32Exception on a failing exit code instead of returning
                // false, so this branch and the Sysocmgr one can end in an exception.
                return PkgMgr.EnableFeatures(disabledFeatures, out bRestart);
            }

            if (windowsVersion.WindowsVersion >= WindowsVersion.Win7)
            {
                disabledFeatures = FindDisabledFeatures(features);
                _cache = new Dictionary<string, WindowsFeature>();
                // Dism runs once per feature and returns false if any one failed, while still
                // setting bRestart if another one asked for a reboot.
                return Dism.EnableFeatures(disabledFeatures, out bRestart);
            }
            
            TheLog.WriteLine(LogType.Error, "Unknown OS: {0}: ({1})", windowsVersion.WindowsVersion, windowsVersion.OSVersion);
            return false;
        }

        public static Dictionary<string, WindowsFeature> ListFeatures()
        {
            // Returns the cached dictionary itself, so a caller that changes it changes what later
            // calls see.
            if ((_cache != null) && (_cache.Count > 0))
                return _cache;

            var windowsVersion = new WindowsVersionDetection();
            // Same version gate as InstallFeatures, but on this path null is returned rather than
            // an empty dictionary.
            if (windowsVersion.WindowsVersion < WindowsVersion.XP && windowsVersion.WindowsVersion != WindowsVersion.NotKnownYet)
            {
                TheLog.WriteLine(LogType.Error, "Operating system not supported: " + windowsVersion.WindowsVersion);
                return null;
            }

            if (windowsVersion.WindowsVersion == WindowsVersion.NotKnownYet)
            {
                TheLog.WriteLine(LogType.Warning, "Unknown OS, Newer than Windows 10: {0}, using GetFeaturesFromWMI", windowsVersion.OSVersion);
                // Each branch stores and returns its result in one step. An empty result is stored
                // too, but it does not satisfy the cache test above.
                return _cache = GetFeaturesFromWMI.GetFeatures();
            }

            // From XP up to WindowsServer2008, states come from the OC Manager registry values.
            if (windowsVersion.WindowsVersion <= WindowsVersion.WindowsServer2008)
                return _cache = GetFeaturesFromRegistry.GetFeatures();

            if (windowsVersion.WindowsVersion <= WindowsVersion.Win8)
            {
                // Up to Win8, if servermanagercmd.exe is present, the fixed name list is used and
                // every feature in it reads as Disabled. Without the tool, the registry is read as
                // for older versions.
                if (GetFeaturesFromServerManagerCmd.ServerManagerCmdExists())
                    return _cache = GetFeaturesFromServerManagerCmd.GetFeatures();
                return _cache = GetFeaturesFromRegistry.GetFeatures();
            }

            if (windowsVersion.WindowsVersion >= WindowsVersion.Win81)
                return _cache = GetFeaturesFromWMI.GetFeatures();

            TheLog.WriteLine(LogType.Error, "Unknown OS: {0}", windowsVersion.OSVersion);
            return null;
        }

        public static List<WindowsFeature> FindDisabledFeatures(IEnumerable<string> featuresNames)
        {
            var allFeatures = FindFeatures(featuresNames);
            // Requesting IIS-ASP and NetFx3 while the cache holds IIS-ASP as Enabled and NetFx3 as
            // Disabled returns only NetFx3.
            return allFeatures.Where(f => f.InstallState == FeatureStatus.Disabled).ToList();
        }

        public static List<WindowsFeature> FindFeatures(IEnumerable<string> featuresNames)
        {
            var availFeatures = ListFeatures();
            // Walks the cached features and keeps those whose key is among the requested names.
            // The result follows the dictionary's order, and a name requested twice appears once.
            // Matching uses the collection's own Contains, which for a plain list or array is
            // exact and case-sensitive, and featuresNames is searched once per cached feature.
            return availFeatures.Where(kvp => featuresNames.Contains(kvp.Key)).Select(k => k.Value).ToList();
        }
    }

    internal static class GetFeaturesFromServerManagerCmd
    {
        /// <summary>
        /// Checks the folder that Tools.Get64bitSystem32Folder picks, so a 32-bit process on 64-bit
        /// Windows looks in the native System32.
        /// </summary>
        public static bool ServerManagerCmdExists()
        {
            var sSystem32 = Tools.Get64bitSystem32Folder();
            var sServerManagerExe = Path.Combine(sSystem32, "servermanagercmd.exe");
            return File.Exists(sServerManagerExe);
        }

        public static Dictionary<string, WindowsFeature> GetFeatures()
        {
            // The tool is never run, and these names are returned as a fixed list. A requested
            // name outside this list is dropped by FindFeatures and never installed.
            var lstFeatures = new List<string>
                                {
                                    "AdminUI",
                                    "ADFS-FederationService",
                                    "ADFS-FederationServiceProxy",
                                    "ADFS-WebAgentClaims",
                                    "ADFS-WebAgentToken",
                                    "AppServer",
                                    "AppServer-UI",
                                    "BitLocker",
                                    "BitLocker-RemoteAdminTool",
                                    "BITSExtensions-AdminPack",
                                    "BITSExtensions-Upload",
                                    "CertificateServices",
                                    "CertificateServicesManagementTools",
                                    "ClientForNFS-Infrastructure",
                                    "CoreFileServer",
                                    "CorporationHelpCustomization",
                                    "DesktopExperience",
                                    "DfsMgmt",
                                    "DFSN-Server",
                                    "DFS-Replication-All",
                                    "DHCPServer",
                                    "DirectoryServices-ADAM",
                                    "DirectoryServices-ADAM-Tools",
                                    "DirectoryServices-DomainController",
                                    "DirectoryServices-DomainController-Tools",
                                    "DirectoryServices-ISM-Smtp",
                                    "DNS-Server-Full-Role",
                                    "DNS-Server-Tools",
                                    "FailoverCluster-AdminPak",
                                    "FailoverCluster-FullServer",
                                    "FaxServiceConfigRole",
                                    "FaxServiceRole",
                                    "FRS-Infrastructure",
                                    "FSRM-Infrastructure",
                                    "FSRM-Management",
                                    "Gateway",
                                    "Gateway-UI",
                                    "HCAP-Server",
                                    "HCSRuntime",
                                    "HCSUI",
                                    "IAS NT Service",
                                    "IIS-ApplicationDevelopment",
                                    "IIS-ASP",
                                    "IIS-ASPNET",
                                    "IIS-BasicAuthentication",
                                    "IIS-CGI",
                                    "IIS-ClientCertificateMappingAuthentication",
                                    "IIS-CommonHttpFeatures",
                                    "IIS-CustomLogging",
                                    "IIS-DefaultDocument",
                                    "IIS-DigestAuthentication",
                                    "IIS-DirectoryBrowsing",
                                    "IIS-FTPManagement",
                                    "IIS-FTPPublishingService",
                                    "IIS-FTPServer",
                                    "IIS-HealthAndDiagnostics",
                                    "IIS-HttpCompressionDynamic",
                                    "IIS-HttpCompressionStatic",
                                    "IIS-HttpErrors",
                                    "IIS-HttpLogging",
                                    "IIS-HttpRedirect",
                                    "IIS-HttpTracing",
                                    "IIS-IIS6ManagementCompatibility",
                                    "IIS-IISCertificateMappingAuthentication",
                                    "IIS-IPSecurity",
                                    "IIS-ISAPIExtensions",
                                    "IIS-ISAPIFilter",
                                    "IIS-LegacyScripts",
                                    "IIS-LegacySnapIn",
                                    "IIS-LoggingLibraries",
                                    "IIS-ManagementConsole",
                                    "IIS-ManagementScriptingTools",
                                    "IIS-ManagementService",
                                    "IIS-Metabase",
                                    "IIS-NetFxExtensibility",
                                    "IIS-ODBCLogging",
                                    "IIS-Performance",
                                    "IIS-RequestFiltering",
                                    "IIS-RequestMonitor",
                                    "IIS-Security",
                                    "IIS-ServerSideIncludes",
                                    "IIS-StaticContent",
                                    "IIS-URLAuthorization",
                                    "IIS-WebServer",
                                    "IIS-WebServerManagementTools",
                                    "IIS-WebServerRole",
                                    "IIS-WindowsAuthentication",
                                    "IIS-WMICompatibility",
                                    "Indexing-Service-Package",
                                    "iSNS_Service",
                                    "Licensing",
                                    "Licensing-UI",
                                    "Microsoft-Windows-Deployment-Services",
                                    "Microsoft-Windows-Deployment-Services-Admin-Pack",
                                    "Microsoft-Windows-Deployment-Services-Deployment-Server",
                                    "Microsoft-Windows-Deployment-Services-Legacy-SIS",
                                    "Microsoft-Windows-Deployment-Services-Transport-Server",
                                    "Microsoft-Windows-GroupPolicy-ServerAdminTools-Update",
                                    "Microsoft-Windows-Internet-Naming-Service-AdminTools",
                                    "MicrosoftWindowsPowerShell",
                                    "Microsoft-Windows-RemovableStorageManagement",
                                    "MSMQ-ADIntegration",
                                    "MSMQ-DCOMProxy",
                                    "MSMQ-DownlevelClient",
                                    "MSMQ-HTTP",
                                    "MSMQ-Multicast",
                                    "MSMQ-RoutingServer",
                                    "MSMQ-Server",
                                    "MSMQ-Triggers",
                                    "MSRDC-Infrastructure",
                                    "MultipathIo",
                                    "NetFx3",
                                    "NetworkDeviceEnrollmentServices",
                                    "NetworkLoadBalancingFullServer",
                                    "NetworkLoadBalancingManagementClient",
                                    "NFS-Administration",
                                    "NIS",
                                    "NPSManagementTools",
                                    "OEMHelpCustomization",
                                    "OnlineRevocationServices",
                                    "OnlineRevocationServicesManagementTools",
                                    "P2P-PnrpOnly",
                                    "Printing-AdminTools-Collection",
                                    "Printing-InternetPrinting-Client",
                                    "Printing-InternetPrinting-Server",
                                    "Printing-LPDPrintService",
                                    "Printing-LPRPortMonitor",
                                    "Printing-Server-Role",
                                    "PSync",
                                    "QWAVE",
                                    "RasCMAK",
                                    "RasRoutingProtocols",
                                    "RasServer",
                                    "RasServerAdminTools",
                                    "RasServerAll",
                                    "RemoteAssistance",
                                    "RightsManagementServices",
                                    "RightsManagementServices-AdminTools",
                                    "RMS-Federation",
                                    "RPC-HTTP_Proxy",
                                    "SearchEngine-Server-Package",
                                    "ServerForNFS-Infrastructure",
                                    "ServicesForNFS-ServerAndClient",
                                    "SessionDirectory",
                                    "SimpleTCP",
                                    "Smtpsvc-Admin-Update-Name",
                                    "Smtpsvc-Service-Update-Name",
                                    "SNMP",
                                    "StorageManagerForSANs",
                                    "SUA",
                                    "TelnetClient",
                                    "TelnetServer",
                                    "TFTP",
                                    "UDDIServicesAdmin",
                                    "UDDIServicesDatabase",
                                    "UDDIServicesWeb",
                                    "WAS-ConfigurationAPI",
                                    "WAS-NetFxEnvironment",
                                    "WAS-ProcessModel",
                                    "WAS-WindowsActivationService",
                                    "WCF-HTTP-Activation",
                                    "WCF-NonHTTP-Activation",
                                    "WebAccess",
                                    "WebEnrollmentServices",
                                    "WindowsRecoveryDisc",
                                    "WindowsServerBackup",
                                    "WINSRuntime",
                                    "WirelessNetworking",
                                    "WMISnmpProvider",
                                    "WSRM",
                                    "XPS-Viewer"
                                };

            var dResult = new Dictionary<string, WindowsFeature>();
            foreach (var sFeature in lstFeatures)
            {
                // The caption repeats the name and every entry is marked Disabled regardless of
                // the real state. FindDisabledFeatures therefore passes on every requested name
                // found here, and the installer is asked to enable it even when it is already on.
                dResult.Add(sFeature, new WindowsFeature(sFeature, sFeature, FeatureStatus.Disabled));
            }

            return dResult;
        }
    }
}
