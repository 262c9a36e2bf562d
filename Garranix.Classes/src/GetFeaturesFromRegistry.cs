/*
 * Reads optional-component install states from the 64-bit registry view and returns them keyed by
 * value name. Each value becomes a feature with an empty caption, and a stored 1 maps to Enabled
 * while any other number maps to Disabled.
 */
using System.Collections.Generic;
using Microsoft.Win32;

namespace Garranix.Classes
{
    internal static class GetFeaturesFromRegistry
    {
        public static Dictionary<string, WindowsFeature> GetFeatures()
        {
            var result = new Dictionary<string, WindowsFeature>();

            RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
            using (var subkey = key.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Setup\OC Manager\Subcomponents\"))
            {
                // A missing key gives an empty dictionary, which the manager's cache test treats
                // as not loaded, so it is read again next time.
                if (subkey == null)
                    return result;
                var subkeyNames = subkey.GetValueNames();
                foreach (var subkeyName in subkeyNames)
                {
                    var iInstallState = (int)subkey.GetValue(subkeyName);
                    var feature = new WindowsFeature(subkeyName, "", iInstallState == 1 ? FeatureStatus.Enabled : FeatureStatus.Disabled);

                    result.Add(subkeyName, feature);
                }
            }

            return result;
        }
    }
}
