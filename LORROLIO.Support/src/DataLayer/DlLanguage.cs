/*
 * A language (Windows LCID) with its description and whether the user interface is available in
 * it (1012; IsUILanguage 'T'/'F').
 */
using System.Data;
using System.Data.SqlClient;
using LORROLIO.Support.DataLayer.QueryManager;

namespace LORROLIO.Support.DataLayer
{
	/// <summary>
	/// Set LanguageId, then call LoadById to fill Description and IsUILanguage.
	/// </summary>
	public class DlLanguage : DataObjectBaseForms
	{
		private int nLanguageId;
		private string sDescription;
		private bool bIsUILanguage;

		public DlLanguage()
		{
			nLanguageId = -1;
			sDescription = null;
			bIsUILanguage = false;
		}

		public int LanguageId
		{
			get {return nLanguageId;}
			set {nLanguageId = value;}
		}

		public string Description
		{
			get {return sDescription;}
		}

		public bool IsUILanguage
		{
			get {return bIsUILanguage;}
		}

		/// <summary>
		/// A miss returns false and leaves all three fields as they were.
		/// </summary>
		public bool LoadById()
		{
			bool blnRetVal = false;
			XQueryManager.XQueryStatement selCmd = QueryManager.GetStatement(1012);
			SqlParameter p = selCmd.m_XQueryCommand.CreateParameter();
			p.ParameterName = "@LanguageId";
			p.SqlDbType = SqlDbType.Int;
			p.Value = nLanguageId;
			selCmd.m_XQueryCommand.Parameters.Add(p);

			SqlDataReader dr = selCmd.m_XQueryCommand.ExecuteReader();
			if (dr.Read())
			{
				// Overwrites LanguageId with the row's value. A NULL in that column throws
				// InvalidCastException at the cast.
				this.nLanguageId = (int) dr["LanguageId"];
				if (dr.IsDBNull(dr.GetOrdinal("Description"))) this.sDescription = null; else this.sDescription = (string) dr["Description"];
				// Only "T" counts after trimming and upper-casing, so "t " gives true, while NULL
				// or "F" gives false.
				this.bIsUILanguage = !dr.IsDBNull(dr.GetOrdinal("IsUILanguage")) && ((string) dr["IsUILanguage"]).Trim().ToUpper() == "T";
				blnRetVal = true;
			}
			dr.Close();
			this.QueryManager.Dispose();
			return blnRetVal;
		}
	}
}
