/*
 * Stores and reads named settings, keyed by employee id, group name and setting name, through
 * numbered statements fetched from QueryManager. The public SetValue overloads first run
 * CheckEmployee and throw LORROLIODataLogicException when no row comes back for that id; otherwise
 * they hand off to StoreValue, which picks its statement by value type. GetValue goes straight to
 * RetrieveValue with no employee check. The protected Store and Retrieve methods accept any id
 * unchecked, which is how AppSettingsApplication passes -1 for application-wide values. Each
 * method fetches its own statement, binds parameters, executes, then calls QueryManager.Dispose
 * before returning.
 */
using LORROLIO.Support.DataLayer.QueryManager;
using System.Data;
using System.Data.SqlClient;

namespace LORROLIO.Support.DataLayer
{
	/// <summary>
	/// Datalaag invoerprocedure opberen meerdere gebruikers
	/// </summary>
	public class AppSettingsUser : DataObjectBaseForms
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public AppSettingsUser()
		{
		}

		/// <summary>
		/// Opbergen waarde van medewerker
		/// </summary>
		/// <param name="EmployeeId">Medewerker</param>
		/// <param name="sGroupName">Groep instelling</param>
		/// <param name="sFieldName">Instelling</param>
		/// <param name="value">Waarde</param>
		public bool SetValue (int EmployeeId, string sGroupName, string sFieldName, int value)
		{
			// Technische check...UserId wel bekend?
			if (CheckEmployee  (EmployeeId))
			{
				// StoreValue only ever returns true, so this overload either yields true or lets
				// the exception from the command propagate; it never returns false.
				return StoreValue (EmployeeId, sGroupName, sFieldName, value);
			}
			else
			{
				// An id with no matching row ends here, so an unknown employee reaches the caller
				// as an exception rather than as a false result.
				throw new LORROLIODataLogicException("User does not exists.");
			}
		}

		/// <summary>
		/// Opbergen waarde van medewerker
		/// </summary>
		/// <param name="EmployeeId">Medewerker</param>
		/// <param name="sGroupName">Groep instelling</param>
		/// <param name="sFieldName">Instelling</param>
		/// <param name="value">Waarde</param>
		public bool SetValue (int EmployeeId, string sGroupName, string sFieldName, string value)
		{
			// Technische check...user wel bekend?
			if (CheckEmployee  (EmployeeId))
			{
				// Same route as the int overload, but the string StoreValue uses a different
				// statement and binds the value as VarChar.
				return StoreValue (EmployeeId, sGroupName, sFieldName, value);
			}
			else
			{
				throw new LORROLIODataLogicException("User does not exists.");
			}
		}

		/// <summary>
		/// Haalt waarde op
		/// </summary>
		/// <param name="EmployeeId">Medewerker</param>
		/// <param name="sGroupName">Groep instelling</param>
		/// <param name="sFieldName">Instelling</param>
		/// <returns>Waarde</returns>
		public object GetValue(int EmployeeId, string sGroupName, string sFieldName)
		{
			// Without CheckEmployee, an unknown id simply finds no row and RetrieveValue returns
			// null.
			return RetrieveValue (EmployeeId, sGroupName, sFieldName);
		}

		/// <summary>
		/// Check gebruiker
		/// </summary>
		/// <param name="EmployeeId">medewerker</param>
		protected bool CheckEmployee (int EmployeeId)
		{
			// Set to true only when the statement returns at least one row; the row's columns are
			// never read, only its existence matters.
			bool bResultaat = false;

			XQueryManager.XQueryStatement objStmt = QueryManager.GetStatement(1015);  //Haal medewerker op
			// Where
			SqlParameter param  ;
			param = objStmt.m_XQueryCommand.CreateParameter();
			param.ParameterName  = "@EmployeeId";
			param.SqlDbType  = SqlDbType.Int;
			param.Value = EmployeeId;
			objStmt.m_XQueryCommand.Parameters.Add(param);

			SqlDataReader dr =objStmt.m_XQueryCommand.ExecuteReader();
			if (dr.Read()) 
			{
				bResultaat = true;
			}
			// The reader is closed before QueryManager.Dispose so it has finished with the command
			// before the manager is released.
			dr.Close();
			QueryManager.Dispose();
			return bResultaat;
		}


		/// <summary>
		/// Opbergen waarde van medewerker
		/// </summary>
		/// <param name="EmployeeId">Medewerker</param>
		/// <param name="sGroupName">Groep instelling</param>
		/// <param name="sFieldName">Instelling</param>
		/// <param name="value">Waarde</param>
		protected bool StoreValue (int EmployeeId, string sGroupName, string sFieldName, int value)
		{
			// Int values use statement 1017 and string values 1016, so the overload chosen at
			// compile time decides which statement runs and how @waarde is typed. Example:
			// SetValue(12, "Grid", "Width", 7) binds @EmployeeId 12, both names as VarChar and
			// @waarde 7 as Int.
			XQueryManager.XQueryStatement objStmt = QueryManager.GetStatement(1017);  //Bewaar instelling
	
			SqlParameter param  ;
			//ParameterName-waarde
			param = objStmt.m_XQueryCommand.CreateParameter();
			param.ParameterName  = "@EmployeeId";
			param.SqlDbType  = SqlDbType.Int;
			param.Value = EmployeeId;
			objStmt.m_XQueryCommand.Parameters.Add(param);

			param = objStmt.m_XQueryCommand.CreateParameter();
			param.ParameterName  = "@SettingsGroupName";
			param.SqlDbType  = SqlDbType.VarChar;
			param.Value = sGroupName;
			objStmt.m_XQueryCommand.Parameters.Add(param);

			param = objStmt.m_XQueryCommand.CreateParameter();
			param.ParameterName  = "@SettingsName";
			param.SqlDbType  = SqlDbType.VarChar;
			param.Value = sFieldName;
			objStmt.m_XQueryCommand.Parameters.Add(param);

			param = objStmt.m_XQueryCommand.CreateParameter();
			param.ParameterName  = "@waarde";
			param.SqlDbType  = SqlDbType.Int;
			param.Value = value;
			objStmt.m_XQueryCommand.Parameters.Add(param);
			
			// The affected-row count is discarded, so the result is true whether a row was
			// inserted, updated or left untouched.
			objStmt.m_XQueryCommand.ExecuteNonQuery();
			QueryManager.Dispose();
			return true;

		}

		/// <summary>
		/// Opbergen waarde van medewerker
		/// </summary>
		/// <param name="EmployeeId">Medewerker</param>
		/// <param name="sGroupName">Groep instelling</param>
		/// <param name="sFieldName">Instelling</param>
		/// <param name="value">Waarde</param>
		protected bool StoreValue (int EmployeeId, string sGroupName, string sFieldName, string value)
		{
			// Identical to the int overload except for the statement number and @waarde being
			// bound as VarChar.
			XQueryManager.XQueryStatement objStmt = QueryManager.GetStatement(1016);  //Bewaar instelling
	
			SqlParameter param  ;
			//ParameterName-waarde
			param = objStmt.m_XQueryCommand.CreateParameter();
			param.ParameterName  = "@EmployeeId";
			param.SqlDbType  = SqlDbType.Int;
			param.Value = EmployeeId;
			objStmt.m_XQueryCommand.Parameters.Add(param);

			param = objStmt.m_XQueryCommand.CreateParameter();
			param.ParameterName  = "@SettingsGroupName";
			param.SqlDbType  = SqlDbType.VarChar;
			param.Value = sGroupName;
			objStmt.m_XQueryCommand.Parameters.Add(param);

			param = objStmt.m_XQueryCommand.CreateParameter();
			param.ParameterName  = "@SettingsName";
			param.SqlDbType  = SqlDbType.VarChar;
			param.Value = sFieldName;
			objStmt.m_XQueryCommand.Parameters.Add(param);

			param = objStmt.m_XQueryCommand.CreateParameter();
			param.ParameterName  = "@waarde";
			param.SqlDbType  = SqlDbType.VarChar;
			param.Value = value;
			objStmt.m_XQueryCommand.Parameters.Add(param);
			
			objStmt.m_XQueryCommand.ExecuteNonQuery();
			QueryManager.Dispose();
			return true;

		}

		/// <summary>
		/// Haalt waarde op
		/// </summary>
		/// <param name="EmployeeId">Medewerker</param>
		/// <param name="sGroupName">Groep instelling</param>
		/// <param name="sFieldName">Instelling</param>
		/// <returns>Waarde</returns>
		protected object RetrieveValue(int EmployeeId, string sGroupName, string sFieldName)
		{
			// Remains null when no row matches, which is what callers receive for a setting that
			// does not exist for this id, group and name.
			object oResult = null;
			XQueryManager.XQueryStatement objStmt = QueryManager.GetStatement(1018);  //Haal waarde instellingen

			// where
			SqlParameter param  ;
			param = objStmt.m_XQueryCommand.CreateParameter();
			param.ParameterName  = "@EmployeeId";
			param.SqlDbType  = SqlDbType.Int;
			param.Value = EmployeeId;
			objStmt.m_XQueryCommand.Parameters.Add(param);

			param = objStmt.m_XQueryCommand.CreateParameter();
			param.ParameterName  = "@SettingsGroupName";
			param.SqlDbType  = SqlDbType.VarChar;
			param.Value = sGroupName;
			objStmt.m_XQueryCommand.Parameters.Add(param);

			param = objStmt.m_XQueryCommand.CreateParameter();
			param.ParameterName  = "@SettingsName";
			param.SqlDbType  = SqlDbType.VarChar;
			param.Value = sFieldName;
			objStmt.m_XQueryCommand.Parameters.Add(param);

			SqlDataReader dr =objStmt.m_XQueryCommand.ExecuteReader();
			if (dr.Read()) 
			{
				// SettingsValueType chooses which value column is read, and only the first
				// returned row is used. Example: a row with type "I" and SettingsIntValue 7 comes
				// back as a boxed 7, which the caller must cast back to int; type "S" returns
				// SettingsStringValue as a string.
				string sSettingsValueType = (string)dr["SettingsValueType"];
				switch (sSettingsValueType)
				{
					case "I":
						oResult = (int)dr["SettingsIntValue"];
						break;
					case "S":
						oResult = (string)dr["SettingsStringValue"];
						break;
					// The switch compares strings exactly, so any other code, including a
					// lowercase "i" or "s", ends in LORROLIODataLogicException rather than a
					// returned value.
					default:
						oResult = null;
						throw new LORROLIODataLogicException("BoSettings - type not 'I' or 'S'");
				}

			}
			else
			{
				oResult = null;
			}
			dr.Close();
			QueryManager.Dispose();
			return oResult;
		}
	}
}
