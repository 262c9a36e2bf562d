/*
 * Whether a program version may use this database. The database holds its version (1009) and,
 * per program version, the database versions it works with (1011, one DbVersion per row; a null
 * ProgramName asks for the general list, a name for that program's own list). It also holds
 * whether the system is down with a message in the user's language (1010), and the minimum SQL
 * Server version next to the server's own version and service pack (1008). Each property queries
 * when read; the SQL Server versions are read once per object.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using LORROLIO.Support.DataLayer.QueryManager;

namespace LORROLIO.Support.DataLayer
{
	public class DlProgramCompatibility : DataObjectBaseForms
	{
		private int nLanguageId;
		private string sAppVersion;
		private string sProgramName;
		private string sDownMessage;
		private string sMinVersion;
		private string sCurrentVersion;
		private string sCurrentSP;
		private bool bSqlVersionRead;

		public DlProgramCompatibility()
		{
			nLanguageId = 0;
			sAppVersion = string.Empty;
			sProgramName = null;
			sDownMessage = string.Empty;
			bSqlVersionRead = false;
		}

		public int Language
		{
			get {return nLanguageId;}
			set {nLanguageId = value;}
		}

		public string AppVersion
		{
			get {return sAppVersion;}
			set {sAppVersion = value;}
		}

		public string ProgramName
		{
			get {return sProgramName;}
			set {sProgramName = value;}
		}

		/// <summary>
		/// Whether the system is down; also reads DownMessage.
		/// </summary>
		public bool IsDown
		{
			get
			{
				bool bDown = false;
				sDownMessage = string.Empty;
				XQueryManager.XQueryStatement selCmd = QueryManager.GetStatement(1010);
				AddParameter(selCmd, "@LanguageId", SqlDbType.Int, nLanguageId);
				SqlDataReader dr = selCmd.m_XQueryCommand.ExecuteReader();
				if (dr.Read())
				{
					bDown = !dr.IsDBNull(dr.GetOrdinal("IsDown")) && ((string) dr["IsDown"]).Trim().ToUpper() == "T";
					if (!dr.IsDBNull(dr.GetOrdinal("DownMessage"))) sDownMessage = (string) dr["DownMessage"];
				}
				dr.Close();
				QueryManager.Dispose();
				return bDown;
			}
		}

		public string DownMessage
		{
			get {return sDownMessage;}
		}

		public string DbVersion
		{
			get
			{
				string sDbVersion = string.Empty;
				XQueryManager.XQueryStatement selCmd = QueryManager.GetStatement(1009);
				SqlDataReader dr = selCmd.m_XQueryCommand.ExecuteReader();
				if (dr.Read() && !dr.IsDBNull(dr.GetOrdinal("DbVersion")))
					sDbVersion = dr["DbVersion"].ToString().Trim();
				dr.Close();
				QueryManager.Dispose();
				return sDbVersion;
			}
		}

		public string CompatibleVersions
		{
			get {return string.Join(", ", GetCompatibleVersions(null));}
		}

		public string CompatibleVersionsSpecific
		{
			get {return string.Join(", ", GetCompatibleVersions(sProgramName));}
		}

		public bool IsCompatible
		{
			get {return Array.IndexOf(GetCompatibleVersions(null), DbVersion) >= 0;}
		}

		public bool IsCompatibleSpecific
		{
			get {return Array.IndexOf(GetCompatibleVersions(sProgramName), DbVersion) >= 0;}
		}

		public string MinVersion
		{
			get {ReadSqlVersion(); return sMinVersion;}
		}

		public string CurrentVersion
		{
			get {ReadSqlVersion(); return sCurrentVersion;}
		}

		public string CurrentSP
		{
			get {ReadSqlVersion(); return sCurrentSP;}
		}

		/// <summary>
		/// True when the server's version is at least the minimum the database asks for.
		/// </summary>
		public bool GetIsSqlVersionOK()
		{
			Version current, minimum;
			ReadSqlVersion();
			if (!Version.TryParse(sCurrentVersion, out current) || !Version.TryParse(sMinVersion, out minimum))
				return false;
			return current >= minimum;
		}

		private string[] GetCompatibleVersions(string sProgram)
		{
			System.Collections.ArrayList versions = new System.Collections.ArrayList();
			XQueryManager.XQueryStatement selCmd = QueryManager.GetStatement(1011);
			AddParameter(selCmd, "@AppVersion", SqlDbType.VarChar, sAppVersion);
			AddParameter(selCmd, "@ProgramName", SqlDbType.VarChar, sProgram);
			SqlDataReader dr = selCmd.m_XQueryCommand.ExecuteReader();
			while (dr.Read())
			{
				if (!dr.IsDBNull(dr.GetOrdinal("DbVersion")))
					versions.Add(dr["DbVersion"].ToString().Trim());
			}
			dr.Close();
			QueryManager.Dispose();
			return (string[]) versions.ToArray(typeof(string));
		}

		private void ReadSqlVersion()
		{
			if (bSqlVersionRead)
				return;
			XQueryManager.XQueryStatement selCmd = QueryManager.GetStatement(1008);
			SqlDataReader dr = selCmd.m_XQueryCommand.ExecuteReader();
			if (dr.Read())
			{
				if (!dr.IsDBNull(dr.GetOrdinal("MinVersion"))) sMinVersion = dr["MinVersion"].ToString().Trim();
				if (!dr.IsDBNull(dr.GetOrdinal("CurrentVersion"))) sCurrentVersion = dr["CurrentVersion"].ToString().Trim();
				if (!dr.IsDBNull(dr.GetOrdinal("CurrentSP"))) sCurrentSP = dr["CurrentSP"].ToString().Trim();
			}
			dr.Close();
			QueryManager.Dispose();
			bSqlVersionRead = true;
		}

		private static void AddParameter(XQueryManager.XQueryStatement cmd, string sName, SqlDbType type, object value)
		{
			SqlParameter p = cmd.m_XQueryCommand.CreateParameter();
			p.ParameterName = sName;
			p.SqlDbType = type;
			p.Value = value == null ? DBNull.Value : value;
			cmd.m_XQueryCommand.Parameters.Add(p);
		}
	}
}
