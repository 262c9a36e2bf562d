/*
 * Loads one character-type description, keyed by character type and language, from SQL Server into
 * this object's fields, or returns a list of them as a DataSet. Each method fetches a numbered
 * statement from the inherited QueryManager and binds parameters from the fields or arguments. The
 * three loaders then copy the first returned row into the fields, and the list method fills a
 * DataSet instead. Callers must set the key fields before calling a loader, because the loader
 * overwrites them with the database values. Every method disposes the QueryManager once its query
 * is done.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using LORROLIO.Support.DataLayer;
using LORROLIO.Support;
using LORROLIO.Support.DataLayer.QueryManager;
namespace StoreManApp.DataLayer
{
	public class DlCharTypeDesc : DataObjectBaseForms
	{
		/// <summary>
		/// Here -1 means no type is set, for both integer keys. The constructor and the no-row
		/// branches write that value, and loaders send it as a parameter when the field has not
		/// been set.
		/// </summary>
		private int nCharTypeId;
		private int nLanguageId;
		private string sCharTypeDesc;
		private string sIsDeleted;
		public DlCharTypeDesc()
		{
			this.nCharTypeId = -1;
			this.nLanguageId = -1;
			// A null description or deletion flag means no value has been loaded. Null columns
			// also map back to null.
			this.sCharTypeDesc = null;
			this.sIsDeleted = null;
		}
		public int CharTypeId
		{
			get
			{
				return this.nCharTypeId;
			}
			set
			{
				this.nCharTypeId = value;
			}
		}
		public int LanguageId
		{
			get
			{
				return this.nLanguageId;
			}
			set
			{
				this.nLanguageId = value;
			}
		}
		public string CharTypeDesc
		{
			get
			{
				return this.sCharTypeDesc;
			}
			set
			{
				this.sCharTypeDesc = value;
			}
		}
		public string IsDeleted
		{
			get
			{
				return this.sIsDeleted;
			}
			set
			{
				this.sIsDeleted = value;
			}
		}
		/// <summary>
		/// Binds the current type and language as Int parameters to statement 1120. Only the first
		/// row returned is read. The method returns true when a row exists and false otherwise; for
		/// example, asking for type 5 in language 2 with no match resets every field and returns
		/// false.
		/// </summary>
		public bool LoadById()
		{
			bool Result = true;
			XQueryManager.XQueryStatement QueryXQueryStatement = this.QueryManager.GetStatement(1120);
			SqlParameter oSqlParam;
			SqlDataReader QueryReader;
			oSqlParam = QueryXQueryStatement.m_XQueryCommand.CreateParameter();
			oSqlParam.ParameterName = "@CharTypeId";
			oSqlParam.SqlDbType = SqlDbType.Int;
			oSqlParam.Value = this.nCharTypeId;
			QueryXQueryStatement.m_XQueryCommand.Parameters.Add(oSqlParam);
			oSqlParam = QueryXQueryStatement.m_XQueryCommand.CreateParameter();
			oSqlParam.ParameterName = "@LanguageId";
			oSqlParam.SqlDbType = SqlDbType.Int;
			oSqlParam.Value = this.nLanguageId;
			QueryXQueryStatement.m_XQueryCommand.Parameters.Add(oSqlParam);
			QueryReader = QueryXQueryStatement.m_XQueryCommand.ExecuteReader();
			if (QueryReader.Read())
			{
				// Each column is checked for DBNull before the cast. Casting DBNull to int or
				// string would throw, so null columns become -1 or null instead.
				if (QueryReader.IsDBNull(QueryReader.GetOrdinal("CharTypeId")))
				{
					this.nCharTypeId = -1;;
				} // if
				else
				{
					this.nCharTypeId = (int)QueryReader["CharTypeId"];
				} // else
				if (QueryReader.IsDBNull(QueryReader.GetOrdinal("LanguageId")))
				{
					this.nLanguageId = -1;;
				} // if
				else
				{
					this.nLanguageId = (int)QueryReader["LanguageId"];
				} // else
				if (QueryReader.IsDBNull(QueryReader.GetOrdinal("CharTypeDesc")))
				{
					this.sCharTypeDesc = null;;
				} // if
				else
				{
					this.sCharTypeDesc = (string)QueryReader["CharTypeDesc"];
				} // else
				if (QueryReader.IsDBNull(QueryReader.GetOrdinal("IsDeleted")))
				{
					this.sIsDeleted = null;;
				} // if
				else
				{
					this.sIsDeleted = (string)QueryReader["IsDeleted"];
				} // else
				Result = true;
			} // if
			else
			{
				// Clears the keys as well as the data. Without this, the fields would still hold
				// the values the caller searched for, even though nothing was found.
				this.nCharTypeId = -1;
				this.nLanguageId = -1;
				this.sCharTypeDesc = null;
				this.sIsDeleted = null;
				Result = false;
			} // else
			// The reader is closed before the QueryManager is disposed. The result is already
			// decided by this point, so these cleanup steps do not affect what is returned.
			QueryReader.Close();
			this.QueryManager.Dispose();
			return Result;
		}

		/// <summary>
		/// Binds the current description as VarChar and the current language, then runs statement
		/// 1284. On a match, the stored CharTypeId and the other columns replace the fields. On no
		/// match, the description itself is cleared to null.
		/// </summary>
		public bool LoadByDesc()
		{
			bool Result = true;
			XQueryManager.XQueryStatement QueryXQueryStatement = this.QueryManager.GetStatement(1284);
			SqlParameter oSqlParam;
			SqlDataReader QueryReader;
			oSqlParam = QueryXQueryStatement.m_XQueryCommand.CreateParameter();
			oSqlParam.ParameterName = "@CharTypeDesc";
			oSqlParam.SqlDbType = SqlDbType.VarChar;
			oSqlParam.Value = this.sCharTypeDesc;
			QueryXQueryStatement.m_XQueryCommand.Parameters.Add(oSqlParam);
			oSqlParam = QueryXQueryStatement.m_XQueryCommand.CreateParameter();
			oSqlParam.ParameterName = "@LanguageId";
			oSqlParam.SqlDbType = SqlDbType.Int;
			oSqlParam.Value = this.nLanguageId;
			QueryXQueryStatement.m_XQueryCommand.Parameters.Add(oSqlParam);
			QueryReader = QueryXQueryStatement.m_XQueryCommand.ExecuteReader();
			if (QueryReader.Read())
			{
				if (QueryReader.IsDBNull(QueryReader.GetOrdinal("CharTypeId")))
				{
					this.nCharTypeId = -1;;
				} // if
				else
				{
					this.nCharTypeId = (int)QueryReader["CharTypeId"];
				} // else
				if (QueryReader.IsDBNull(QueryReader.GetOrdinal("LanguageId")))
				{
					this.nLanguageId = -1;;
				} // if
				else
				{
					this.nLanguageId = (int)QueryReader["LanguageId"];
				} // else
				if (QueryReader.IsDBNull(QueryReader.GetOrdinal("CharTypeDesc")))
				{
					this.sCharTypeDesc = null;;
				} // if
				else
				{
					this.sCharTypeDesc = (string)QueryReader["CharTypeDesc"];
				} // else
				if (QueryReader.IsDBNull(QueryReader.GetOrdinal("IsDeleted")))
				{
					this.sIsDeleted = null;;
				} // if
				else
				{
					this.sIsDeleted = (string)QueryReader["IsDeleted"];
				} // else
				Result = true;
			} // if
			else
			{
				this.nCharTypeId = -1;
				this.nLanguageId = -1;
				this.sCharTypeDesc = null;
				this.sIsDeleted = null;
				Result = false;
			} // else
			QueryReader.Close();
			this.QueryManager.Dispose();
			return Result;
		}

		/// <summary>
		/// Binds only the current language to statement 1148 and keeps the first row it returns.
		/// Which type that is depends on the row order the statement produces. Later rows are not
		/// read.
		/// </summary>
		public bool GetCharTypeForItemLookup()
		{
			bool Result = true;
			XQueryManager.XQueryStatement QueryXQueryStatement = this.QueryManager.GetStatement(1148);
			SqlParameter oSqlParam;
			SqlDataReader QueryReader;
			oSqlParam = QueryXQueryStatement.m_XQueryCommand.CreateParameter();
			oSqlParam.ParameterName = "@LanguageId";
			oSqlParam.SqlDbType = SqlDbType.Int;
			oSqlParam.Value = this.nLanguageId;
			QueryXQueryStatement.m_XQueryCommand.Parameters.Add(oSqlParam);
			QueryReader = QueryXQueryStatement.m_XQueryCommand.ExecuteReader();
			if (QueryReader.Read())
			{
				if (QueryReader.IsDBNull(QueryReader.GetOrdinal("CharTypeId")))
				{
					this.nCharTypeId = -1;;
				} // if
				else
				{
					this.nCharTypeId = (int)QueryReader["CharTypeId"];
				} // else
				if (QueryReader.IsDBNull(QueryReader.GetOrdinal("LanguageId")))
				{
					this.nLanguageId = -1;;
				} // if
				else
				{
					this.nLanguageId = (int)QueryReader["LanguageId"];
				} // else
				if (QueryReader.IsDBNull(QueryReader.GetOrdinal("CharTypeDesc")))
				{
					this.sCharTypeDesc = null;;
				} // if
				else
				{
					this.sCharTypeDesc = (string)QueryReader["CharTypeDesc"];
				} // else
				if (QueryReader.IsDBNull(QueryReader.GetOrdinal("IsDeleted")))
				{
					this.sIsDeleted = null;;
				} // if
				else
				{
					this.sIsDeleted = (string)QueryReader["IsDeleted"];
				} // else
				Result = true;
			} // if
			else
			{
				this.nCharTypeId = -1;
				this.nLanguageId = -1;
				this.sCharTypeDesc = null;
				this.sIsDeleted = null;
				Result = false;
			} // else
			QueryReader.Close();
			this.QueryManager.Dispose();
			return Result;
		}

		/// <summary>
		/// Uses the nLanguageId argument, which hides the field of the same name, so the object's
		/// fields are neither read nor changed. The result is a disconnected DataSet named
		/// CharTypes, holding one table also named CharTypes.
		/// </summary>
		public DataSet GetCharTypes(int nLanguageId, bool IncludeDeleteds)
		{
			XQueryManager.XQueryStatement QueryXQueryStatement = this.QueryManager.GetStatement(1173);
			DataSet DsCharTypes;
			SqlDataAdapter DaCharTypes;
			SqlParameter oSqlParam;
			oSqlParam = QueryXQueryStatement.m_XQueryCommand.CreateParameter();
			oSqlParam.ParameterName = "@LanguageId";
			oSqlParam.SqlDbType = SqlDbType.Int;
			oSqlParam.Value = nLanguageId;
			QueryXQueryStatement.m_XQueryCommand.Parameters.Add(oSqlParam);
			oSqlParam = QueryXQueryStatement.m_XQueryCommand.CreateParameter();
			oSqlParam.ParameterName = "@IncludeDeleteds";
			oSqlParam.SqlDbType = SqlDbType.Char;
			// Maps the bool onto the one-character flag the statement expects: true becomes 'T'
			// and false becomes 'F'.
			if (IncludeDeleteds == true)
				oSqlParam.Value = 'T';
			else
				oSqlParam.Value = 'F';
			QueryXQueryStatement.m_XQueryCommand.Parameters.Add(oSqlParam);
			DaCharTypes = new SqlDataAdapter(QueryXQueryStatement.m_XQueryCommand);
			SqlCommandBuilder builder = new SqlCommandBuilder(DaCharTypes);
			DsCharTypes = new DataSet();
			DsCharTypes.DataSetName = "CharTypes";
			// The rows are copied into the DataSet here. This is why the DataSet stays usable
			// after the adapter and the QueryManager are disposed below.
			DaCharTypes.Fill(DsCharTypes, "CharTypes");
			DaCharTypes.Dispose();
			this.QueryManager.Dispose();
			return DsCharTypes;
		}
	} // class DlCharTypeDesc
} // namespace StoreManApp.DataLayer
