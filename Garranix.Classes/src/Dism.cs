using System.Collections.Generic;
using System.IO;

namespace Garranix.Classes
{
    /// <summary>
    /// Class to install windows features.
    /// -- Must run as administrator.
    /// </summary>
    public static class Dism
    {
        /// <summary>
        /// Enable features on dism.exe
        /// XP Not supported
        /// 32bit / 64bit supported
        /// </summary>
        /// <param name="features">List of Windows Features</param>
        /// <param name="bRestart">[OUT] specefies if the computer needs to be restarted</param>
        /// <returns>true if no feature failed to enable</returns>
        public static bool EnableFeatures(List<WindowsFeature> features, out bool bRestart)
        {
            bRestart = false;
            var bAllEnabled = true;

            if (features.Count == 0)
                return true;

            var sSystem32 = Tools.Get64bitSystem32Folder();

            // dism runs once per feature, so one failure does not stop the rest. The result is
            // false if any feature failed, and the restart flag is set if any feature asked for
            // one.
            foreach (var feature in features)
            {
                var sDism = Path.Combine(sSystem32, "dism.exe");
                // /All also enables parent features. /English keeps the logged output in English.
                var sArguments = string.Format("/NoRestart /English /Online /Enable-Feature /FeatureName:{0} /All", feature.Name);

                var iRes = Tools.RunProcess(sDism, sArguments);
                switch (iRes)
                {
                    case 0:
                        TheLog.WriteLine("Enabling feature '{0}' Succeeded", feature);
                        break;
                    case 3010:
                        TheLog.WriteLine("System needs to be restarted for changes to be applied");
                        bRestart = true;
                        break;
                    default:
                        bAllEnabled = false;
                        TheLog.WriteLine("Failed to enable feature '{0}': {1}", feature, iRes);
                        break;
                }
            }

            return bAllEnabled;
        }
    }
}
