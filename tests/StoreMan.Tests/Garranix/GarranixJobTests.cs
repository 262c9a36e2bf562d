// The Garranix jobs as a user runs them: GarranixTools.exe and GarranixMsi.exe under Mono, on a
// Mono registry written by stubs/Windows/registry.sh, with windir pointing at a copy of the
// dism/pkgmgr/Sysocmgr stand-ins and of the feature state file.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace StoreMan.Tests.Garranix
{
    /// <summary>
    /// Each test builds its own machine folder; Dispose deletes every one of them.
    /// </summary>
    public class GarranixJobTests : IDisposable
    {
        private const string Product = "{6F9E5B2A-1C3D-4E5F-8A9B-0C1D2E3F4A5B}";
        private const string UninstallKey = "reg/LocalMachine/software/microsoft/windows/currentversion/uninstall/";

        /// <summary>
        /// Found once for the class: the nearest ancestor of the base directory holding
        /// stubs/Windows/registry.sh.
        /// </summary>
        private static readonly string Root = FindRoot();
        private readonly List<string> _machines = new List<string>();

        public void Dispose()
        {
            _machines.ForEach(d => Directory.Delete(d, true));
        }

        private static string FindRoot()
        {
            var dir = AppDomain.CurrentDomain.BaseDirectory;
            // Without such an ancestor, GetDirectoryName finally returns null and Path.Combine
            // throws.
            while (!File.Exists(Path.Combine(dir, "stubs/Windows/registry.sh")))
                dir = Path.GetDirectoryName(dir);
            return dir;
        }

        /// <summary>
        /// A folder with the registry of the given Windows version, a windir and a temp folder.
        /// </summary>
        private string NewMachine(string version)
        {
            var dir = Path.Combine(Path.GetTempPath(), "garranix-" + Guid.NewGuid().ToString("N"));
            _machines.Add(dir);
            Directory.CreateDirectory(Path.Combine(dir, "Windows/system32"));
            Directory.CreateDirectory(Path.Combine(dir, "tmp"));
            foreach (var exe in Directory.GetFiles(Path.Combine(Root, "build/Windows/system32"), "*.exe"))
                File.Copy(exe, Path.Combine(dir, "Windows/system32", Path.GetFileName(exe)));
            File.Copy(Path.Combine(Root, "stubs/Windows/features.state"), Path.Combine(dir, "Windows/features.state"));
            // registry.sh writes the registry for the given Windows version into the machine's reg
            // folder.
            Run(dir, "sh", Path.Combine(Root, "stubs/Windows/registry.sh") + " reg " + version);
            return dir;
        }

        private static int Run(string dir, string program, string arguments)
        {
            var info = new ProcessStartInfo(program, arguments) { UseShellExecute = false, WorkingDirectory = dir };
            // MONO_IOMAP lets the programs' backslash paths resolve. The other variables point the
            // registry, windir and temp into this machine's folder.
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            info.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(dir, "reg");
            info.EnvironmentVariables["windir"] = Path.Combine(dir, "Windows");
            info.EnvironmentVariables["temp"] = Path.Combine(dir, "tmp") + "/";
            using (var process = Process.Start(info))
            {
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        private static string Log(string dir, string exe)
        {
            // On Linux "C:" is not a root, so Path.Combine keeps the log path inside the machine
            // folder.
            return File.ReadAllText(Path.Combine(dir, "C:/LORROLIO/Logs/" + exe + ".log"));
        }

        [Theory]
        [InlineData("xp", "Sysocmgr.exe /i:")]
        [InlineData("vista", "pkgmgr.exe /norestart /iu:iis_www;iisdbg;")]
        [InlineData("7", "dism.exe /NoRestart /English /Online /Enable-Feature /FeatureName:iisdbg /All")]
        [InlineData("10", "dism.exe /NoRestart /English /Online /Enable-Feature /FeatureName:iisdbg /All")]
        public void GarranixToolsEnablesFeaturesWithTheToolOfTheWindowsVersion(string version, string command)
        {
            var dir = NewMachine(version);

            // Three features are asked for, but the log is checked only for iisdbg and iis_www.
            Assert.Equal(0, Run(dir, "mono", Path.Combine(Root, "build/GarranixTools.exe") + " --feature iis_www,iisdbg,TelnetClient"));

            var log = Log(dir, "GarranixTools");
            Assert.Contains("system32\\" + command, log);
            // The text before "Enabling features" holds the states read first; the last part holds
            // the states after enabling.
            var parts = log.Split(new[] { "Enabling features" }, StringSplitOptions.None);
            Assert.Matches(new Regex(@"Info\s+iisdbg .*Disabled"), parts[0]);
            Assert.Matches(new Regex(@"Info\s+iisdbg .*Enabled"), parts.Last());
            Assert.Matches(new Regex(@"Info\s+iis_www .*Enabled"), parts.Last());
        }

        [Fact]
        public void GarranixToolsWithoutAFeatureExitsWithMinusOne()
        {
            var dir = NewMachine("10");

            // -1 arrives as 255: Linux keeps the low 8 bits of an exit code.
            Assert.Equal(255, Run(dir, "mono", Path.Combine(Root, "build/GarranixTools.exe")));
            Assert.Contains("No feature specified", Log(dir, "GarranixTools"));
        }

        [Fact]
        public void GarranixMsiWipesTheProductThatSetupIniNames()
        {
            var dir = NewMachine("10");
            var tools = Path.Combine(dir, "pkg/tools");
            Directory.CreateDirectory(tools);
            // The program and its library go into pkg/tools, with setup.ini one folder up in pkg.
            foreach (var file in new[] { "GarranixMsi.exe", "Garranix.Classes.dll" })
                File.Copy(Path.Combine(Root, "build", file), Path.Combine(tools, file));
            File.WriteAllLines(Path.Combine(dir, "pkg/setup.ini"), new[] { "[Startup]", "ProductCode=" + Product });

            // No -p is passed, so the product can come only from setup.ini.
            Assert.Equal(0, Run(dir, "mono", Path.Combine(tools, "GarranixMsi.exe")));

            Assert.False(Directory.Exists(Path.Combine(dir, UninstallKey + Product.ToLowerInvariant())));
            Assert.False(Directory.Exists(Path.Combine(dir, UninstallKey + "installshield_" + Product.ToLowerInvariant())));
            Assert.False(Directory.Exists(Path.Combine(dir, "reg/ClassesRoot/installer/products/a2b5e9f6d3c1f5e4a8b9c0d1e2f3a4b5")));
            // An uninstall entry of another product must survive the wipe.
            Assert.True(Directory.Exists(Path.Combine(dir, UninstallKey + "{0a1b2c3d-4e5f-6071-8293-a4b5c6d7e8f9}")));
            Assert.Contains("Removing registry key HKEY_CLASSES_ROOT\\installer\\products\\a2b5e9f6d3c1f5e4a8b9c0d1e2f3a4b5", Log(dir, "GarranixMsi"));
        }

        [Fact]
        public void GarranixMsiLeavesTheRegistryAsItWasForAnUnknownProduct()
        {
            var dir = NewMachine("10");
            // Takes the text of every values.xml under reg, so the registry's values can be
            // compared before and after.
            Func<string[]> registry = () => Directory.GetFiles(Path.Combine(dir, "reg"), "values.xml", SearchOption.AllDirectories)
                                                     .Select(File.ReadAllText).ToArray();
            var before = registry();

            Assert.Equal(0, Run(dir, "mono", Path.Combine(Root, "build/GarranixMsi.exe") + " -p {11111111-2222-3333-4444-555555555555}"));

            // An unknown product must leave every values file exactly as it was.
            Assert.Equal(before, registry());
            Assert.Contains("Not installed: {11111111-2222-3333-4444-555555555555}", Log(dir, "GarranixMsi"));
        }
    }
}
