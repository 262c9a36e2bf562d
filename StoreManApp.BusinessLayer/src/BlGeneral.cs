using StoreManApp.DataLayer;

namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// The Business Layer class which services a functional area of the database.  In particular, this class
	/// provides services that support application processing and information related to the database in general as
	/// opposed to one of the major tables.
	/// </summary>
	public class BlGeneral : LORROLIO.Support.BusinessLayer.BusinessObjectBase
	{
		public bool LoadById()
		{
			bool bRes = true; // LOAD_BY_ID_OK

			// Select the data
			DlGeneral myDlGeneral = new DlGeneral();
			if (myDlGeneral.LoadById())
			{
				bRes = true; // LOAD_BY_ID_OK
			}
			else
			{
				bRes = false; // LOAD_BY_ID_NOT_FOUND
			}
			return bRes;
		}

        public static bool IsOstDatabaseAvailable()
		{
			DlGeneral myDlGeneral = new DlGeneral();
            return myDlGeneral.IsOstDatabaseAvailable();
		}

		public static string GetOesiVersion()
		{
			DlGeneral myDlGeneral = new DlGeneral();
			return myDlGeneral.GetOesiVersion();
		}

        public static string GetSlixDbVersion()
        {
            DlGeneral myDlGeneral = new DlGeneral();
            return myDlGeneral.GetSlixDbVersion();
        }

        public static string GetPosInterfaceVersion()
        {
            DlGeneral myDlGeneral = new DlGeneral();
            return myDlGeneral.GetPosInterfaceVersion();
        }

	}
}
