/*
 * Registers, at module load, a resolver that supplies assemblies the runtime cannot find by
 * loading DLLs embedded as manifest resources of this assembly, caching each one by resource name.
 */
namespace Garranix.Tools
{
	using System;
	using System.IO;
	using System.Linq;
	using System.Reflection;

	internal class ModuleInitializer
	{
		[System.Runtime.CompilerServices.ModuleInitializer]
		public static void Run()
		{
			AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomainAssemblyResolve);
		}

		private static readonly System.Collections.Generic.Dictionary<string, Assembly> loaded = new System.Collections.Generic.Dictionary<string, Assembly>();

		// resolve from local assembly resources
		private static Assembly CurrentDomainAssemblyResolve(object sender, ResolveEventArgs args)
		{
			string resoureName = typeof(ModuleInitializer).Namespace + ".Resources." + new AssemblyName(args.Name).Name + ".dll";
			lock (loaded)
			{
				Assembly assembly;
				// Only successful loads are cached, so a missing resource is looked up again on
				// every request.
				if (!loaded.TryGetValue(resoureName, out assembly) && (assembly = LoadAssemblyFromResource(resoureName)) != null)
					loaded[resoureName] = assembly;
				return assembly;
			}
		}

		private static Assembly LoadAssemblyFromResource(string sResourceName)
		{
			using (Stream input = Assembly.GetExecutingAssembly().GetManifestResourceStream(sResourceName))
			{
				if (input is null)
				{
					// No assembly found
					return null;
				}

				// Resource Assembly Loading Section
				byte[] assemblyData = new byte[input.Length];
				input.Read(assemblyData, 0, assemblyData.Length);

				return Assembly.Load(assemblyData);
			}
		}
	}
}
