
namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// Summary description for BlMobileScan.
	/// </summary>
	public class BlMobileScan : BlHandheldTerminal
	{
		public BlMobileScan() : base("MobileScan") {
		}

		public override bool LeegLezen()
		{
			return base.LeegLezen();
		}
	}
}
