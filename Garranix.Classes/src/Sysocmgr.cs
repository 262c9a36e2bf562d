/*
 * Enables optional components through Sysocmgr.exe by writing a temporary answer file and running
 * it against sysoc.inf. The answer file lists each feature as Name=on under [Components] and sets
 * the web root under [InternetServer]. The file is deleted after the process returns and before
 * the exit code is examined. Exit codes follow the same rule as PkgMgr: 0 or 3010 return true,
 * with 3010 also setting bRestart, and anything else throws a Win32Exception.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace Garranix.Classes
{
    internal static class Sysocmgr
    {
        public static void EnableFeatures(WindowsFeature feature, out bool bRestart)
        {
            EnableFeatures(new List<WindowsFeature> { feature }, out bRestart);
        }

        public static bool EnableFeatures(List<WindowsFeature> enableTheseFeatures, out bool bRestart)
        {
            bRestart = false;
            if (enableTheseFeatures.Count == 0)
                return true;

            var lines = new List<string>();
            lines.Add("[Components]");
            foreach (var feature in enableTheseFeatures)
            {
                // For a feature named iis this adds the line "iis=on".
                lines.Add(feature.Name + "=on");
            }
            lines.Add("[InternetServer]");
            // The web root is written the same way whatever features are requested.
            lines.Add("PathWWWRoot = C:\\Inetpub\\Wwwroot");

            var sSystem32 = Tools.Get64bitSystem32Folder();
            var sSysocmgr = Path.Combine(sSystem32, "Sysocmgr.exe");
            var sTemp = Environment.ExpandEnvironmentVariables("%temp%\\WXPOn.inf");
            var sFile = Environment.ExpandEnvironmentVariables("%windir%\\inf\\sysoc.inf");
            File.WriteAllLines(sTemp, lines);

            // With %windir% as C:\Windows, the arguments read /i:"C:\Windows\inf\sysoc.inf"
            // followed by /u: and the quoted temp path.
            var iRes = Tools.RunProcess(sSysocmgr, "/i:\"" + sFile + "\" /u:\"" + sTemp + "\"");
            // Deleted before the switch, so the file is removed on failure as well as on success.
            File.Delete(sTemp);
            switch (iRes)
            {
                case 0:
                    TheLog.WriteLine("Enabling features Succeeded");
                    return true;
                case 3010:
                    TheLog.WriteLine("System needs to be restarted for changes to be applied");
                    bRestart = true;
                    return true;
                default:
                    TheLog.WriteLine("Feature install failed with errorcode: " + iRes);
                    throw new Win32Exception(iRes);
            }
        }
    }
}
