/*
 * The program database credentials, read from the program's config as FendelorConfig writes
 * them: ServerName, Database, UseEmbeddedCredentials, DsnTrustedConnection, DsnUserId and
 * DsnPassword. DSN is the SqlClient connection string built from them, or null when no ServerName
 * is configured. With embedded credentials FendelorConfig marks the DSN as a trusted connection,
 * so both give integrated security; otherwise DsnUserId and DsnPassword log on.
 * UserId and Password are the report logon (FendelorConfig's report credentials, keys Userid and
 * Password; empty means integrated logon), empty with embedded credentials.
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

		private static bool EmbeddedUsed
		{
			get { return "true".Equals(GlobalSettings.GetAppSetting("UseEmbeddedCredentials")); }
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
			get { return EmbeddedUsed ? string.Empty : GlobalSettings.GetAppSetting("Userid"); }
		}

		public static string Password
		{
			get { return EmbeddedUsed ? string.Empty : GlobalSettings.GetAppSetting("Password"); }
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
					csb.UserID = GlobalSettings.GetAppSetting("DsnUserId") ?? string.Empty;
					csb.Password = GlobalSettings.GetAppSetting("DsnPassword") ?? string.Empty;
				}
				return csb.ConnectionString;
			}
		}
	}
}
