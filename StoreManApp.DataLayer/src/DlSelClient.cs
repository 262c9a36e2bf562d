/*
 * Holds a selected client's two ids, number and name as public fields. It starts with -1 ids, an
 * empty name and the number "*".
 */
namespace StoreManApp.DataLayer
{
	/// <summary>
	/// Summary description for DlSelClient.
	/// </summary>
	public class DlSelClient
	{
        public int ClientId;
        public int LocalClientId;
        public string ClientNumber;
        public string ClientName;

		public DlSelClient()
		{
            ClientName = "";
            ClientNumber = "*";
            ClientId = -1;
            LocalClientId = -1;    
		}
	}
}
