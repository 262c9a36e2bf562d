/*
 * Deletes the Windows Installer and InstallShield registration of one product code from the
 * registry. ZapGuid clears the machine-wide data under HKLM\SOFTWARE\Classes\Installer and the
 * per-SID UserData, RemoveClassesRootEntry works through the HKCR view, and the two Uninstall
 * removals cover both registry views. Each public method returns true when at least one key or
 * value was removed. The methods that use the packed code also return false when the product code
 * does not parse. PackGuid builds the packed form the installer keys use, while Uninstall keys
 * take the code unpacked, and DeleteKey and DeleteValueInSubKeys do all deleting and log each
 * removal through TheLog.
 */
using System;
using System.Linq;
using Garranix.Classes;
using Microsoft.Win32;

namespace Garranix.Msi
{
    /// <summary>
    /// Removes what Windows Installer and InstallShield keep in the registry for one product code.
    /// Windows Installer names a product by its packed GUID: the first three groups reversed, the
    /// last eight bytes with their two hex digits swapped, so {12345678-9ABC-DEF0-1234-56789ABCDEF0}
    /// becomes 87654321CBA90FED21436587A9CBED0F.
    /// </summary>
    internal static class Installation
    {
        /// <summary>
        /// Ends in a backslash so a product code or InstallShield_ name can be appended directly;
        /// internal because TORLADORInstallInfo reads the same key.
        /// </summary>
        internal const string UninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\";
        private const string UserDataKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Installer\UserData";
        private const string ClassesInstallerKey = @"SOFTWARE\Classes\Installer\";

        /// <summary>
        /// Does what "msizap T {ProductCode}" does: removes the product's Windows Installer data,
        /// i.e. its product and feature registration, its per-user data (UserData\SID\Products)
        /// and its entries in the component and upgrade code lists.
        /// </summary>
        public static bool ZapGuid(string productCode)
        {
            // PackGuid returns null and logs an error for text Guid.TryParse rejects, which ends
            // the zap with false before the registry is opened.
            var packed = PackGuid(productCode);
            if (packed == null)
                return false;
            TheLog.WriteLine("Zapping Windows Installer data of {0} ({1})", productCode, packed);
            using (var hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            {
                // Each step uses |= rather than ||, so every removal runs even after an earlier
                // one has already succeeded.
                var removed = DeleteKey(hklm, ClassesInstallerKey + @"Products\" + packed);
                removed |= DeleteKey(hklm, ClassesInstallerKey + @"Features\" + packed);
                // Scans every upgrade code subkey and deletes a value named by the packed code
                // wherever one exists.
                removed |= DeleteValueInSubKeys(hklm, ClassesInstallerKey + "UpgradeCodes", packed);
                using (var userData = hklm.OpenSubKey(UserDataKey))
                {
                    // Without a UserData key the loop runs over an empty array, so only the
                    // Classes\Installer entries are tried.
                    foreach (var sid in userData == null ? new string[0] : userData.GetSubKeyNames())
                    {
                        removed |= DeleteKey(hklm, UserDataKey + "\\" + sid + @"\Products\" + packed);
                        // Only the value named by the packed code is removed from each component
                        // subkey; the component subkeys themselves stay.
                        removed |= DeleteValueInSubKeys(hklm, UserDataKey + "\\" + sid + @"\Components", packed);
                    }
                }
                return removed;
            }
        }

        /// <summary>
        /// HKCR\Installer\Products\{packed} and HKCR\Installer\Features\{packed}.
        /// </summary>
        public static bool RemoveClassesRootEntry(string productCode)
        {
            var packed = PackGuid(productCode);
            if (packed == null)
                return false;
            var removed = DeleteKey(Registry.ClassesRoot, @"Installer\Products\" + packed);
            // The Features delete is on the left so it runs whatever the Products delete returned;
            // the result is true if either key existed.
            return DeleteKey(Registry.ClassesRoot, @"Installer\Features\" + packed) | removed;
        }

        /// <summary>
        /// HKLM\...\Uninstall\{ProductCode}, in the 64-bit and the 32-bit view.
        /// </summary>
        public static bool RemoveLocalMachineEntry(string productCode)
        {
            return RemoveUninstallEntry(productCode);
        }

        /// <summary>
        /// HKLM\...\Uninstall\InstallShield_{ProductCode}, which InstallShield adds beside the
        /// Windows Installer entry.
        /// </summary>
        public static bool RemoveLocalMachineInstallShieldEntry(string productCode)
        {
            return RemoveUninstallEntry("InstallShield_" + productCode);
        }

        private static bool RemoveUninstallEntry(string sEntry)
        {
            var removed = false;
            // On 64-bit Windows the 32-bit view is the WOW6432Node copy, so both places are
            // cleared; the result is true if either view had the entry.
            foreach (var view in new[] { RegistryView.Registry64, RegistryView.Registry32 })
            {
                using (var hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
                {
                    removed |= DeleteKey(hklm, UninstallKey + sEntry);
                }
            }
            return removed;
        }

        private static bool DeleteKey(RegistryKey baseKey, string sSubKey)
        {
            // Opened read-only just to test for the key and log its full name; the handle is
            // closed before the tree is deleted through the base key.
            using (var key = baseKey.OpenSubKey(sSubKey))
            {
                if (key == null)
                    return false;
                TheLog.WriteLine("Removing registry key {0}", key.Name);
            }
            baseKey.DeleteSubKeyTree(sSubKey);
            return true;
        }

        private static bool DeleteValueInSubKeys(RegistryKey baseKey, string sKey, string sValueName)
        {
            var removed = false;
            using (var key = baseKey.OpenSubKey(sKey))
            {
                // A missing parent key yields no subkeys and the result false.
                foreach (var sSubKey in key == null ? new string[0] : key.GetSubKeyNames())
                {
                    // Each subkey is opened writable because DeleteValue needs write access; the
                    // parent stays read-only.
                    using (var subKey = key.OpenSubKey(sSubKey, true))
                    {
                        // Names are compared ignoring case, so a value stored in lower case still
                        // matches the upper-case packed code.
                        if (subKey == null || !subKey.GetValueNames().Contains(sValueName, StringComparer.OrdinalIgnoreCase))
                            continue;
                        TheLog.WriteLine("Removing registry value {0}\\{1}", subKey.Name, sValueName);
                        subKey.DeleteValue(sValueName);
                        removed = true;
                    }
                }
            }
            return removed;
        }

        internal static string PackGuid(string productCode)
        {
            Guid guid;
            if (!Guid.TryParse(productCode, out guid))
            {
                TheLog.WriteLine(LogType.Error, "Not a product code: {0}", productCode);
                return null;
            }
            // Format N gives the 32 hex digits without braces or hyphens; upper-casing gives the
            // packed form its upper-case letters.
            var s = guid.ToString("N").ToUpperInvariant();
            var packed = new string(s.Substring(0, 8).Reverse().ToArray())
                         + new string(s.Substring(8, 4).Reverse().ToArray())
                         + new string(s.Substring(12, 4).Reverse().ToArray());
            // Indexes 16 to 31 hold the last eight bytes; each pair is written second digit first,
            // so 12 in the example becomes 21.
            for (var i = 16; i < 32; i += 2)
                packed += s[i + 1].ToString() + s[i];
            return packed;
        }
    }
}
