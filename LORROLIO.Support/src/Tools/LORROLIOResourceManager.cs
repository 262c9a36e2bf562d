/*
 * Gives the string resources (*.strings) of the assembly that asks for them, e.g.
 * "StoreMan.strings" in Fendelor or "VelriNix.strings" in this library. Forms hand it down as
 * ACARM; GetString returns null for an unknown key, as ResourceManager does.
 */
using System.Reflection;
using System.Resources;

namespace LORROLIO.Support.Tools
{
	public class LORROLIOResourceManager : ResourceManager
	{
		public LORROLIOResourceManager(Assembly assembly)
			: base(StringsBaseName(assembly), assembly)
		{
		}

		private static string StringsBaseName(Assembly assembly)
		{
			// The first "<name>.strings.resources" in the assembly; without one the lookup fails
			// on first use with a MissingManifestResourceException naming the expected resource.
			foreach (string sName in assembly.GetManifestResourceNames())
			{
				if (sName.EndsWith(".strings.resources"))
					return sName.Substring(0, sName.Length - ".resources".Length);
			}
			return assembly.GetName().Name + ".strings";
		}
	}
}
