/*
 * Reads and writes the description of one print group in one language, fetching each statement by
 * its number from QueryManager. Callers set PrintGroupId and LanguageId first, then call LoadById,
 * which copies the first returned row into the fields or resets every field and returns false. The
 * two write methods send the current description, one with both ids and one with only the print
 * group id. Every method builds its parameters on the fetched command, executes it and then calls
 * QueryManager.Dispose.
 */
using System.Data;
using System.Data.SqlClient;
using LORROLIO.Support.DataLayer;
using XQueryStatement = LORROLIO.Support.DataLayer.QueryManager.XQueryManager.XQueryStatement;

namespace StoreManApp.DataLayer
{
	/// <summary>
	/// Print group description (per language) Data Layer (BlPrintGroupDesc).
	/// </summary>
	public class DlPrintGroupDesc : DataObjectBaseForms
	{
		private int		nPrintGroupId;
		private int		nLanguageId;
		private string	sPrintGroupDesc;
		private string	sIsDeleted;

		public DlPrintGroupDesc()
		{
			// -1 and null mark an object that holds no loaded row; LoadById restores exactly these
			// values when nothing is found.
			nPrintGroupId = -1;
			nLanguageId = -1;
			sPrintGroupDesc = null;
			sIsDeleted = null;
		}

		public int PrintGroupId { get { return nPrintGroupId; } set { nPrintGroupId = value; } }
		public int LanguageId { get { return nLanguageId; } set { nLanguageId = value; } }
		public string PrintGroupDesc { get { return sPrintGroupDesc; } set { sPrintGroupDesc = value; } }
		public string IsDeleted { get { return sIsDeleted; } set { sIsDeleted = value; } }

		/// <summary>
		/// Loads the description of PrintGroupId in LanguageId.
		/// </summary>
		public bool LoadById()
		{
			bool retval;
			XQueryStatement cmd = QueryManager.GetStatement(6811);
			AddIntParameter(cmd, "@PrintGroupId", nPrintGroupId);
			AddIntParameter(cmd, "@LanguageId", nLanguageId);
			SqlDataReader dr = cmd.m_XQueryCommand.ExecuteReader();
			// Only the first row is read; any further rows of the result are ignored.
			if (dr.Read())
			{
				// The key columns are cast without a DBNull check, so the statement must return
				// them non-null.
				nPrintGroupId = (int)dr["PrintGroupId"];
				nLanguageId = (int)dr["LanguageId"];
				// DBNull in a nullable column becomes null, so callers test a single value.
				sPrintGroupDesc = dr.IsDBNull(dr.GetOrdinal("PrintGroupDesc")) ? null : (string)dr["PrintGroupDesc"];
				sIsDeleted = dr.IsDBNull(dr.GetOrdinal("IsDeleted")) ? null : (string)dr["IsDeleted"];
				retval = true;
			}
			else
			{
				// The key fields are reset too, so after a miss PrintGroupId and LanguageId no
				// longer hold the ids that were searched for.
				nPrintGroupId = -1;
				nLanguageId = -1;
				sPrintGroupDesc = null;
				sIsDeleted = null;
				retval = false;
			}
			dr.Close();
			QueryManager.Dispose();
			return retval;
		}

		/// <summary>
		/// Inserts or updates the description of PrintGroupId in LanguageId.
		/// </summary>
		public void InsertUpdatePrintGroupDesc()
		{
			XQueryStatement cmd = QueryManager.GetStatement(6812);
			AddIntParameter(cmd, "@PrintGroupId", nPrintGroupId);
			AddIntParameter(cmd, "@LanguageId", nLanguageId);
			SqlParameter paramDesc = cmd.m_XQueryCommand.CreateParameter();
			paramDesc.ParameterName = "@PrintGroupDesc";
			paramDesc.SqlDbType = SqlDbType.VarChar;
			// ADO.NET needs DBNull.Value rather than null to send SQL NULL, so an empty
			// description is written as NULL.
			paramDesc.Value = (object)sPrintGroupDesc ?? System.DBNull.Value;
			cmd.m_XQueryCommand.Parameters.Add(paramDesc);
			cmd.m_XQueryCommand.ExecuteNonQuery();
			QueryManager.Dispose();
		}

		/// <summary>
		/// Inserts or updates the description of PrintGroupId in every language.
		/// </summary>
		public void InsertUpdateAllLanguages()
		{
			// Same parameter build as InsertUpdatePrintGroupDesc but without @LanguageId; only the
			// print group id keys the write.
			XQueryStatement cmd = QueryManager.GetStatement(6813);
			AddIntParameter(cmd, "@PrintGroupId", nPrintGroupId);
			SqlParameter paramDesc = cmd.m_XQueryCommand.CreateParameter();
			paramDesc.ParameterName = "@PrintGroupDesc";
			paramDesc.SqlDbType = SqlDbType.VarChar;
			paramDesc.Value = (object)sPrintGroupDesc ?? System.DBNull.Value;
			cmd.m_XQueryCommand.Parameters.Add(paramDesc);
			cmd.m_XQueryCommand.ExecuteNonQuery();
			QueryManager.Dispose();
		}

		/// <summary>
		/// The value is sent as given, so -1 from an unloaded object reaches the statement
		/// unchanged.
		/// </summary>
		private static void AddIntParameter(XQueryStatement cmd, string name, int value)
		{
			SqlParameter param = cmd.m_XQueryCommand.CreateParameter();
			param.ParameterName = name;
			param.SqlDbType = SqlDbType.Int;
			param.Value = value;
			cmd.m_XQueryCommand.Parameters.Add(param);
		}
	}
}
