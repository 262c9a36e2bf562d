/*
 * Lists optional features through the Win32_OptionalFeature WMI class, keyed by name, with caption
 * and install state. A failure while fetching the next instance is logged by TryForEach and ends
 * the loop, keeping the features already read. Any other exception, such as Add meeting a repeated
 * name, is logged and replaces the whole result with an empty dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;

namespace Garranix.Classes
{
    internal static class GetFeaturesFromWMI
    {
        public static Dictionary<string, WindowsFeature> GetFeatures()
        {
            try
            {
                var dResult = new Dictionary<string, WindowsFeature>();

                using (var featureClass = new ManagementClass("Win32_OptionalFeature"))
                using (var listResult = featureClass.GetInstances())
                {
                    // TryForEach guards only the step to the next instance, so errors inside the
                    // loop body still reach the outer catch.
                    foreach (ManagementObject obj in listResult.Cast<ManagementObject>().TryForEach(ex => TheLog.WriteLine(LogType.Error, "GetFeatures: {0}", ex)))
                    {
                        // Each object is disposed once its three properties are copied out.
                        using (obj)
                        {
                            // A missing name becomes an empty-string key.
                            var sName = SafeParser.ToString(obj.Properties["Name"].Value, "");
                            var sCaption = SafeParser.ToString(obj.Properties["Caption"].Value, "");
                            // A missing or unparseable state defaults to Unknown. Other values are
                            // cast unchecked into FeatureStatus.
                            var iInstallState = SafeParser.ToInt(obj.Properties["InstallState"].Value, (int) FeatureStatus.Unknown);
                            dResult.Add(sName, new WindowsFeature(sName, sCaption, (FeatureStatus) iInstallState));
                        }
                    }
                }

                return dResult;
            }
            catch (Exception e)
            {
                TheLog.WriteLine(LogType.Error, "{0}", e);
                return new Dictionary<string, WindowsFeature>();
            }
        }
    }
}
