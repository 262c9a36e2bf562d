using System;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.IO;
using System.IO.Compression;

namespace Garranix.Classes.WMI
{
    class ModuleInitializer
    {
        [System.Runtime.CompilerServices.ModuleInitializer]
        public static void Run()
        {
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
        }

        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            string m_strResourceFileName = typeof(ModuleInitializer).Namespace + ".Resources." + new AssemblyName(args.Name).Name + ".dll";
            return LoadAssemblyFromResource(m_strResourceFileName);
        }
        private static Assembly LoadAssemblyFromResource(string sResourceName)
        {
            using (Stream stm = Assembly.GetExecutingAssembly().GetManifestResourceStream(sResourceName))
            {
                if (stm == null)
                    return null;

                Byte[] mAssemblyData = new Byte[stm.Length];
                stm.Read(mAssemblyData, 0, mAssemblyData.Length);

                Assembly LoadedAssembly = Assembly.Load(mAssemblyData);
                return LoadedAssembly;
            }
        }
    }
}
