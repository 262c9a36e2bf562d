using System;
using Microsoft.Win32;

namespace Garranix.Classes
{
    /// <summary>
    /// Ordered from old to new: TORLADORFeatureManager compares the members with &lt; and &gt;=.
    /// NotKnownYet (newer than Windows 10) comes first, Unsupported (older than XP, or no Windows
    /// at all) second, so both stay below XP.
    /// </summary>
    public enum WindowsVersion
    {
        NotKnownYet,
        Unsupported,
        XP,
        Vista,
        WindowsServer2008,
        Win7,
        Win8,
        Win81,
        Win10
    }

    /// <summary>
    /// Reads the version of the running Windows from HKLM\SOFTWARE\Microsoft\Windows NT\CurrentVersion
    /// (CurrentMajorVersionNumber/CurrentMinorVersionNumber from Windows 10 on, CurrentVersion
    /// before), because Environment.OSVersion stops at 6.2 for programs without a manifest.
    /// Without that key it falls back to Environment.OSVersion, which only counts on Win32NT.
    /// </summary>
    public class WindowsVersionDetection
    {
        public WindowsVersionDetection()
        {
            OSVersion = Environment.OSVersion.Version;
            var bWindows = Environment.OSVersion.Platform == PlatformID.Win32NT;
            var bServer = false;

            var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
            using (var key = baseKey.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion"))
            {
                if (key != null)
                {
                    Version version;
                    var iBuild = SafeParser.ToInt(key.GetValue("CurrentBuildNumber"), 0);
                    if (key.GetValue("CurrentMajorVersionNumber") is int)
                    {
                        OSVersion = new Version((int)key.GetValue("CurrentMajorVersionNumber"),
                                                SafeParser.ToInt(key.GetValue("CurrentMinorVersionNumber"), 0), iBuild);
                        bWindows = true;
                    }
                    else if (Version.TryParse(key.GetValue("CurrentVersion") as string, out version))
                    {
                        OSVersion = new Version(version.Major, version.Minor, iBuild);
                        bWindows = true;
                    }
                    bServer = (key.GetValue("InstallationType") as string ?? key.GetValue("ProductName") as string ?? "").Contains("Server");
                }
            }

            WindowsVersion = bWindows ? ToWindowsVersion(OSVersion, bServer) : WindowsVersion.Unsupported;
        }

        public Version OSVersion { get; private set; }
        public WindowsVersion WindowsVersion { get; private set; }

        /// <summary>
        /// NT 5.1/5.2 are XP and Server 2003, 6.0 is Vista or Server 2008, 6.1 Windows 7 (and
        /// 2008 R2), 6.2 Windows 8 (2012), 6.3 Windows 8.1 (2012 R2), 10.0 Windows 10 and later
        /// builds that still report 10.0. Anything above is not known yet.
        /// </summary>
        private static WindowsVersion ToWindowsVersion(Version version, bool bServer)
        {
            if (version.Major > 10) return WindowsVersion.NotKnownYet;
            if (version.Major == 10) return WindowsVersion.Win10;
            if (version.Major < 5 || (version.Major == 5 && version.Minor == 0)) return WindowsVersion.Unsupported;
            if (version.Major == 5) return WindowsVersion.XP;
            if (version.Minor == 0) return bServer ? WindowsVersion.WindowsServer2008 : WindowsVersion.Vista;
            if (version.Minor == 1) return WindowsVersion.Win7;
            if (version.Minor == 2) return WindowsVersion.Win8;
            return WindowsVersion.Win81;
        }
    }
}
