/*
 * Resolves assemblies the runtime cannot find by loading DLLs embedded as manifest resources in
 * this assembly. The module initializer hooks AssemblyResolve when the module loads, so the
 * handler is in place before any type needs a missing dependency. Each resolved assembly is kept
 * in a locked dictionary, so later requests for the same name return the same instance rather than
 * loading the bytes again.
 */
using System;
using System.Reflection;

namespace Garranix.Classes
{
    internal class ModuleInitializer
    {
        [System.Runtime.CompilerServices.ModuleInitializer]
        public static void Run()
        {
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomainAssemblyResolve;
        }

        /// <summary>
        /// Keyed by resource name, and locked because AssemblyResolve can be raised on several
        /// threads at once.
        /// </summary>
        static readonly System.Collections.Generic.Dictionary<string, Assembly> Loaded = new System.Collections.Generic.Dictionary<string, Assembly>();

        static System.Reflection.Assembly CurrentDomainAssemblyResolve(object sender, ResolveEventArgs args)
        {
            // The resource name is namespace + ".Resources." + simple name + ".dll". For example,
            // "Foo, Version=1.0" resolves to "Garranix.Classes.Resources.Foo.dll"; the version is
            // ignored.
            var resourceName = typeof(ModuleInitializer).Namespace + ".Resources." + new AssemblyName(args.Name).Name + ".dll";
            lock (Loaded)
            {
                Assembly result;
                // A name with no matching resource returns null so the runtime can keep searching,
                // and it is not cached, so the lookup is repeated on the next request.
                if (!Loaded.TryGetValue(resourceName, out result) && (result = LoadAssemblyFromResource(resourceName)) != null)
                    Loaded[resourceName] = result;
                return result;
            }
        }

        static System.Reflection.Assembly LoadAssemblyFromResource(string sResourceName)
        {
            // Looks in the assembly holding this class, and a missing resource gives a null stream
            // and so a null result.
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(sResourceName))
            {
                if (stream == null) return null;

                var assemblyData = new Byte[stream.Length];
                stream.Read(assemblyData, 0, assemblyData.Length);
                return Assembly.Load(assemblyData);
            }
        }
    }
}
