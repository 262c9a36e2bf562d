namespace StoreManApp.BusinessLayer { 
	/// <summary>
	/// Summary description for BlMobileStore.
	/// </summary>
	public class BlMobileStore : BlHandheldTerminal {
		public BlMobileStore() : base("MobileStore") {
		}

		public override bool LeegLezen() {
			return base.LeegLezen();
		}

	}
}
