/*
 * Stands in for Windows' dism.exe, pkgmgr.exe and Sysocmgr.exe, in the forms the Garranix feature
 * manager runs them:
 *   dism /NoRestart /English /Online /Enable-Feature /FeatureName:X /All
 *   pkgmgr /norestart /iu:A;B;
 *   Sysocmgr /i:sysoc.inf /u:answer.inf   (the answer file's [Components] lines "X=on")
 * It enables the named features in the feature state file (see FeatureStateFile) and, where
 * Windows' OC Manager list in the registry names a feature, sets its value there to 1.
 * Exit codes as Windows': 0 done, 3010 done but a restart is needed, 0x800F080C unknown feature,
 * 87 bad arguments, 2 answer file not found.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Win32;

internal static class Program
{
    private const int ErrorSuccessRebootRequired = 3010;
    private const int ErrorInvalidParameter = 87;
    private const int ErrorFileNotFound = 2;
    private const int DismUnknownFeature = unchecked((int)0x800F080C);

    private static int Main(string[] args)
    {
        var tool = Path.GetFileName(Assembly.GetEntryAssembly().Location);
        var names = FeatureNames(args);
        if (names == null)
        {
            Console.Error.WriteLine("{0}: cannot read the features to enable from: {1}", tool, string.Join(" ", args));
            return ErrorInvalidParameter;
        }

        var lines = FeatureStateFile.ReadLines();
        var result = 0;
        foreach (var name in names)
        {
            var index = Array.FindIndex(lines, l => FeatureStateFile.IsFeature(l) && string.Equals(l.Split('\t')[0], name, StringComparison.OrdinalIgnoreCase));
            if (index < 0)
            {
                Console.Error.WriteLine("Error: 0x800f080c Feature name {0} is unknown.", name);
                result = DismUnknownFeature;
                continue;
            }
            var fields = lines[index].Split('\t');
            fields[1] = "1";
            lines[index] = string.Join("\t", fields);
            SetOcManagerValue(fields[0]);
            Console.WriteLine("{0}: enabled feature {1}", tool, fields[0]);
            if (result == 0 && fields.Skip(3).Contains("restart"))
            {
                Console.WriteLine("{0}: a restart is required to complete the operation.", tool);
                result = ErrorSuccessRebootRequired;
            }
        }
        File.WriteAllLines(FeatureStateFile.FileName, lines);
        if (result == 0)
            Console.WriteLine("The operation completed successfully.");
        return result;
    }

    /// <summary>
    /// The features named by dism's /FeatureName:, pkgmgr's /iu: or the Sysocmgr answer file
    /// given by /u:; null when there is none of these, or the answer file is missing.
    /// </summary>
    private static List<string> FeatureNames(string[] args)
    {
        var result = new List<string>();
        foreach (var arg in args)
        {
            if (arg.StartsWith("/FeatureName:", StringComparison.OrdinalIgnoreCase))
                result.Add(arg.Substring(13));
            else if (arg.StartsWith("/iu:", StringComparison.OrdinalIgnoreCase))
                result.AddRange(arg.Substring(4).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
            else if (arg.StartsWith("/u:", StringComparison.OrdinalIgnoreCase))
            {
                if (!File.Exists(arg.Substring(3)))
                {
                    Console.Error.WriteLine("Answer file not found: {0}", arg.Substring(3));
                    Environment.Exit(ErrorFileNotFound);
                }
                var section = "";
                foreach (var line in File.ReadAllLines(arg.Substring(3)).Select(l => l.Trim()))
                {
                    if (line.StartsWith("["))
                        section = line;
                    else if (section.Equals("[Components]", StringComparison.OrdinalIgnoreCase) && line.EndsWith("=on", StringComparison.OrdinalIgnoreCase))
                        result.Add(line.Substring(0, line.Length - 3).Trim());
                }
            }
        }
        return result.Count == 0 ? null : result;
    }

    private static void SetOcManagerValue(string name)
    {
        using (var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
        using (var key = baseKey.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Setup\OC Manager\Subcomponents", true))
        {
            if (key != null && key.GetValueNames().Contains(name))
                key.SetValue(name, 1, RegistryValueKind.DWord);
        }
    }
}
