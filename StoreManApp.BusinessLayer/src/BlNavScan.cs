/*
 * Handheld-terminal object created under the name "NavScan"; LeegLezen only defers to the base
 * implementation.
 */
using System.Data.SqlClient;

using LORROLIO.Support.BusinessLayer;

namespace StoreManApp.BusinessLayer
{
	public class BlNavScan : BlHandheldTerminal
	{
		public BlNavScan()
			: base("NavScan")
		{
		}

		public override bool LeegLezen()
		{
			return base.LeegLezen();
		}

	} // class BlNavScan
} // namespace
