/*
 * Loads assemblies embedded as manifest resources in this assembly when the runtime cannot resolve
 * them on its own. The module initializer subscribes the handler when the module loads. The
 * handler maps each requested name to a resource name and caches every assembly it loads, so
 * repeat requests get the same instance.
 */
using System;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.IO;
using System.IO.Compression;
using System.Collections.Generic;

namespace Garranix.Classes.WMI
{
    class ModuleInitializer
    {
        [System.Runtime.CompilerServices.ModuleInitializer]
        public static void Run()
        {
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
        }

        private static readonly Dictionary<string, Assembly> m_dictLoadedAssemblies = new Dictionary<string, Assembly>();

        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            string resourceName = typeof(ModuleInitializer).Namespace + ".Resources." + new AssemblyName(args.Name).Name + ".dll";
            lock (m_dictLoadedAssemblies)
            {
                Assembly cached;
                if (!m_dictLoadedAssemblies.TryGetValue(resourceName, out cached))
                {
                    // A null result is not cached, so a missing resource is looked up again on the
                    // next request. The lock keeps concurrent resolves from loading the same
                    // resource twice.
                    cached = LoadAssemblyFromResource(resourceName);
                    if (cached != null)
                        m_dictLoadedAssemblies[resourceName] = cached;
                }
                return cached;
            }
        }
        private static Assembly LoadAssemblyFromResource(string sResourceName)
        {
            using (Stream stm = Assembly.GetExecutingAssembly().GetManifestResourceStream(sResourceName))
            {
                if (stm == null)
                    return null;

                Byte[] mAssemblyData = new Byte[stm.Length];
                stm.Read(mAssemblyData, 0, mAssemblyData.Length);

                return Assembly.Load(mAssemblyData);
            }
        }
    }
}
