/*
 * The program database credentials, read from the program's config as FendelorConfig writes
 * them: ServerName, Database, UseEmbeddedCredentials, DsnTrustedConnection, DsnUserId and
 * DsnPassword. DSN is the SqlClient connection string built from them, or null when no ServerName
 * is configured. With embedded credentials FendelorConfig marks the DSN as a trusted connection,
 * so both give integrated security; otherwise DsnUserId and DsnPassword log on.
 */
using System.Data.SqlClient;

namespace LORROLIO.Support.Tools.Licensing
{
	public class EmbeddedCredentials
	{
		private EmbeddedCredentials()
		{
		}

		public static string ServerName
		{
			get { return GlobalSettings.GetAppSetting("ServerName"); }
		}

		public static string Database
		{
			get { return GlobalSettings.GetAppSetting("Database"); }
		}

		private static bool TrustedConnection
		{
			get
			{
				return "true".Equals(GlobalSettings.GetAppSetting("UseEmbeddedCredentials"))
					|| "true".Equals(GlobalSettings.GetAppSetting("DsnTrustedConnection"));
			}
		}

		public static string UserId
		{
			get { return TrustedConnection ? string.Empty : GlobalSettings.GetAppSetting("DsnUserId"); }
		}

		public static string Password
		{
			get { return TrustedConnection ? string.Empty : GlobalSettings.GetAppSetting("DsnPassword"); }
		}

		public static string DSN
		{
			get
			{
				string sServer = ServerName;
				if (sServer == null || sServer.Trim() == string.Empty)
					return null;

				SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder();
				csb.DataSource = sServer;
				if (Database != null)
					csb.InitialCatalog = Database;
				if (TrustedConnection)
				{
					csb.IntegratedSecurity = true;
				}
				else
				{
					csb.UserID = UserId == null ? string.Empty : UserId;
					csb.Password = Password == null ? string.Empty : Password;
				}
				return csb.ConnectionString;
			}
		}
	}
}
