using Garranix.Classes;
using Microsoft.Win32;

namespace Garranix.Msi
{
    /// <summary>
    /// What Windows keeps of an installed product under its Uninstall key. LoadInstallInfo returns
    /// null when the product is not installed.
    /// </summary>
    internal class TORLADORInstallInfo
    {
        public string ProductCode { get; private set; }
        public string DisplayName { get; private set; }
        public string DisplayVersion { get; private set; }

        /// <summary>
        /// Looks in the 64-bit and then the 32-bit view of
        /// HKLM\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{ProductCode}.
        /// </summary>
        public static TORLADORInstallInfo LoadInstallInfo(string productCode)
        {
            foreach (var view in new[] { RegistryView.Registry64, RegistryView.Registry32 })
            {
                using (var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
                using (var key = baseKey.OpenSubKey(Installation.UninstallKey + productCode))
                {
                    if (key == null)
                        continue;
                    var installInfo = new TORLADORInstallInfo
                                          {
                                              ProductCode = productCode,
                                              DisplayName = key.GetValue("DisplayName") as string,
                                              DisplayVersion = key.GetValue("DisplayVersion") as string
                                          };
                    TheLog.WriteLine("Installed: {0} {1} ({2})", installInfo.DisplayName, installInfo.DisplayVersion, key.Name);
                    return installInfo;
                }
            }
            TheLog.WriteLine("Not installed: {0}", productCode);
            return null;
        }
    }
}
