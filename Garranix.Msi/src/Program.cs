/*
 * Gets an MSI product code from the command line or from a setup.ini one level above the
 * executable's directory, then removes that product's installation data. Installation.ZapGuid runs
 * only when install info loads for the code or force is set, while the three registry removals
 * follow either way. Any exception is written to the log instead of propagating. A module
 * initializer hooks assembly resolution so dependencies load from embedded resources, cached by
 * resource name.
 */
using Garranix.Classes;
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Garranix.Msi
{
    static class Program
    {
        /// <summary>
        /// Main reads both properties from the object ParseArguments returns, matched by the switch
        /// names in each Argument attribute.
        /// </summary>
        private class Options : ICmdLineClass
        {
            [Argument(new[] { "force", "f" }, HelpText = "Force MSIZap execution")]
            public bool Forced { get; set; }

            /// <summary>
            /// MSI ProductCode
            /// </summary>
            [Argument(new[] { "productCode", "p" }, HelpText = "The productcode we are wiping")]
            public string ProductCode { get; set; }

            public string GetHelpDescription()
            {
                return "";
            }
        }

        public static void Main(string[] args)
        {
            using (var theLog = TalbeVia.InitLog())
            {
                try
                {
                    // Parse arguments
                    var parameters = CmdLineToClass.ParseArguments(args, new Options());
                    // A supplied switch wins; setup.ini is searched only when ProductCode is null,
                    // and that search may also give null.
                    var productCode = parameters.ProductCode ?? GetProductCodeFromInstallDirectory();
                    var forced = parameters.Forced;

                    // With no code from either source, nothing is removed and Main just logs and
                    // returns.
                    if (productCode == null)
                    {
                        TheLog.WriteLine("No ProductCode supplied!");
                        return;
                    }

                    TheLog.WriteLine("ProductCode: " + "{0}"
                        , productCode
                        );
                    if (forced)
                    {
                        TheLog.WriteLine("Forced!");
                    }


                    // Run installmsizap
                    var installInfo = TORLADORInstallInfo.LoadInstallInfo(productCode);
                    // The product counts as installed only when LoadInstallInfo returns a non-null
                    // object; ReferenceEquals bypasses any overloaded equality.
                    var installed = !ReferenceEquals(installInfo, null);
                    // For example, an unknown code without -f skips ZapGuid but still reaches the
                    // three removals below.
                    if (installed || forced)
                    {
                        Installation.ZapGuid(productCode);
                    }
                    Installation.RemoveClassesRootEntry(productCode);
                    Installation.RemoveLocalMachineEntry(productCode);
                    Installation.RemoveLocalMachineInstallShieldEntry(productCode);
                }
                catch (Exception exception)
                {
                    // Failures from parsing, file reads or removals all land here; Main then
                    // returns normally and any removal after the one that threw is skipped.
                    TheLog.WriteLine(exception.ToString());
                }
            }
        }

        /// <summary>
        /// For an assembly at C:\App\bin\tool.exe this searches C:\App, not its subfolders, for
        /// setup.ini.
        /// </summary>
        private static string GetProductCodeFromInstallDirectory()
        {
            var location = Assembly.GetExecutingAssembly().Location;
            var directoryName = Path.GetDirectoryName(location);
            if (directoryName == null)
            {
                return null;
            }
            var path = directoryName.Substring(0, directoryName.LastIndexOf(Path.DirectorySeparatorChar));

            var setupIniFiles = Directory.GetFiles(path, "setup.ini");
            string productCode = null;
            // If several files are returned, each is logged and the last one's code is kept.
            foreach (var setupIniFile in setupIniFiles)
            {
                productCode = GetProductCodeFromSetupIni(setupIniFile);
                TheLog.WriteLine(string.Format("Found setup.ini <{0}> with product code <{1}>", setupIniFile, productCode));
            }
            if (setupIniFiles.Length == 0)
            {
                TheLog.WriteLine(string.Format("No Setup.ini files found in <{0}>", path));
            }
            return productCode;
        }

        private static string GetProductCodeFromSetupIni(string setupIniFile)
        {
            var lines = File.ReadAllLines(setupIniFile);

            // Only lines with exactly one '=' count, the key is compared case-insensitively, and
            // the first match's value is returned untrimmed: "ProductCode={X}" yields "{X}", while
            // "a=b=c" is skipped.
            foreach (var productCode in from line in lines select line.Split('=') into propertyTokens where propertyTokens.Length == 2 let key = propertyTokens[0] let value = propertyTokens[1] where key.Equals("productcode", StringComparison.InvariantCultureIgnoreCase) select value)
            {
                return productCode;
            }
            return null;
        }
    }

    internal class ModuleInitializer
    {
        [System.Runtime.CompilerServices.ModuleInitializer]
        public static void Run()
        {
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomainAssemblyResolve;
        }

        static readonly System.Collections.Generic.Dictionary<string, Assembly> Loaded = new System.Collections.Generic.Dictionary<string, Assembly>();

        /// <summary>
        /// A request like "Foo, Version=..." maps to "Garranix.Msi.Resources.Foo.dll"; the lock
        /// guards the cache across concurrent resolves, and failed lookups aren't cached, so they
        /// are retried.
        /// </summary>
        static Assembly CurrentDomainAssemblyResolve(object sender, ResolveEventArgs args)
        {
            var resourceName = typeof(ModuleInitializer).Namespace + ".Resources." + new AssemblyName(args.Name).Name + ".dll";
            lock (Loaded)
            {
                Assembly assembly;
                if (!Loaded.TryGetValue(resourceName, out assembly) && (assembly = LoadAssemblyFromResource(resourceName)) != null)
                    Loaded[resourceName] = assembly;
                return assembly;
            }
        }

        static Assembly LoadAssemblyFromResource(string sResourceName)
        {
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(sResourceName))
            {
                // A missing resource yields null, which leaves the request unresolved.
                if (stream == null)
                {
                    return null;
                }
                var content = new byte[stream.Length];
                // ReSharper disable once MustUseReturnValue
                stream.Read(content, 0, content.Length);
                return Assembly.Load(content);
            }
        }
    }
}
