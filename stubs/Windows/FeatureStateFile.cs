/*
 * Stands in for the state Windows keeps of its optional features: the text file
 * %windir%\features.state, one feature per line "Name<TAB>InstallState<TAB>Caption[<TAB>restart]",
 * InstallState numbered as in Win32_OptionalFeature (1 Enabled, 2 Disabled, 3 Absent, 4 Unknown),
 * "restart" when enabling the feature asks for a reboot. Lines starting with # are comments.
 * The dism/pkgmgr/Sysocmgr stand-in writes it, the System.Management stand-in reads it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

internal static class FeatureStateFile
{
    public static string FileName
    {
        get { return Path.Combine(Environment.GetEnvironmentVariable("windir") ?? ".", "features.state"); }
    }

    public static string[] ReadLines()
    {
        return File.Exists(FileName) ? File.ReadAllLines(FileName) : new string[0];
    }

    public static bool IsFeature(string line)
    {
        return line.Trim().Length > 0 && !line.StartsWith("#");
    }

    public static IEnumerable<string[]> Features(IEnumerable<string> lines)
    {
        return lines.Where(IsFeature).Select(l => l.Split('\t'));
    }
}
