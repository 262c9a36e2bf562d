/*
 * Enables features through pkgmgr.exe with a single call for the whole list. Exit code 0 returns
 * true, and 3010 returns true and sets bRestart. Any other code is logged and thrown as a
 * Win32Exception, so callers get an exception rather than false.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace Garranix.Classes
{
    internal static class PkgMgr
    {
        /// <summary>
        /// Wraps one feature in a list and drops the success flag, so failure shows only as the
        /// thrown exception.
        /// </summary>
        public static void EnableFeature(WindowsFeature feature, out bool bRestart)
        {
            EnableFeatures(new List<WindowsFeature> { feature }, out bRestart);
        }

        public static bool EnableFeatures(List<WindowsFeature> features, out bool bRestart)
        {
            bRestart = false;
            if (features.Count == 0)
                return true;
            // Every name gets a trailing semicolon, so IIS-WebServer and NetFx3 become
            // "IIS-WebServer;NetFx3;".
            var names = features.Aggregate("", (current, feature) => current + feature.Name + ';');

            var sSystem32 = Tools.Get64bitSystem32Folder();
            var sPkgmgr = Path.Combine(sSystem32, "pkgmgr.exe");
            var sArguments = string.Format("/norestart /iu:{0}", names);
            var iRes = Tools.RunProcess(sPkgmgr, sArguments);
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
