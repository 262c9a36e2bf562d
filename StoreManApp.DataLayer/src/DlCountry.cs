/*
 * Loads one country by its IPU country code through a query statement from QueryManager and keeps
 * the row's columns in fields. Set IPUCountryCode, call LoadById, then read the other fields.
 */
using System.Data;
using System.Data.SqlClient;
using LORROLIO.Support.DataLayer;
using XQueryStatement = LORROLIO.Support.DataLayer.QueryManager.XQueryManager.XQueryStatement;

namespace StoreManApp.DataLayer
{
	/// <summary>
	/// Country Data Layer (BlCountry).
	/// </summary>
	public class DlCountry : DataObjectBaseForms
	{
		private string	sIPUCountryCode;
		private string	sCountryName;
		private string	sISO3166A3;
		private int		nISO3166UN;
		private string	sIsDeleted;

		public DlCountry()
		{
			sIPUCountryCode = null;
			sCountryName = null;
			sISO3166A3 = null;
			nISO3166UN = -1;
			sIsDeleted = null;
		}

		public string IPUCountryCode { get { return sIPUCountryCode; } set { sIPUCountryCode = value; } }
		public string CountryName { get { return sCountryName; } set { sCountryName = value; } }
		public string ISO3166A3 { get { return sISO3166A3; } set { sISO3166A3 = value; } }
		public int ISO3166UN { get { return nISO3166UN; } set { nISO3166UN = value; } }
		public string IsDeleted { get { return sIsDeleted; } set { sIsDeleted = value; } }

		/// <summary>
		/// Loads the country with the current IPUCountryCode.
		/// </summary>
		public bool LoadById()
		{
			bool retval;
			XQueryStatement cmd = QueryManager.GetStatement(6801);
			SqlParameter param = cmd.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@IPUCountryCode";
			param.SqlDbType = SqlDbType.VarChar;
			param.Value = sIPUCountryCode;
			cmd.m_XQueryCommand.Parameters.Add(param);
			SqlDataReader dr = cmd.m_XQueryCommand.ExecuteReader();
			// Only the first row is read. A null column becomes null, or -1 for ISO3166UN.
			if (dr.Read())
			{
				sIPUCountryCode = dr.IsDBNull(dr.GetOrdinal("IPUCountryCode")) ? null : (string)dr["IPUCountryCode"];
				sCountryName = dr.IsDBNull(dr.GetOrdinal("CountryName")) ? null : (string)dr["CountryName"];
				sISO3166A3 = dr.IsDBNull(dr.GetOrdinal("ISO3166A3")) ? null : (string)dr["ISO3166A3"];
				nISO3166UN = dr.IsDBNull(dr.GetOrdinal("ISO3166UN")) ? -1 : (int)dr["ISO3166UN"];
				sIsDeleted = dr.IsDBNull(dr.GetOrdinal("IsDeleted")) ? null : (string)dr["IsDeleted"];
				retval = true;
			}
			else
			{
				// IPUCountryCode is not reset on a miss, so the caller keeps the code it asked for
				// while the other fields go back to null and -1.
				sCountryName = null;
				sISO3166A3 = null;
				nISO3166UN = -1;
				sIsDeleted = null;
				retval = false;
			}
			// The reader is closed before QueryManager is disposed. Each call takes its own
			// statement with GetStatement and disposes QueryManager before it returns.
			dr.Close();
			QueryManager.Dispose();
			return retval;
		}
	}
}
