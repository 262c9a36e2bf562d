using System.Data;
using System.Data.SqlClient;
using LORROLIO.Support.DataLayer;
using XQueryStatement = LORROLIO.Support.DataLayer.QueryManager.XQueryManager.XQueryStatement;

namespace StoreManApp.DataLayer
{
	/// <summary>
	/// Print sequence (sort order of printed lines per entity type) Data Layer (BlPrintSequence).
	/// </summary>
	public class DlPrintSequence : DataObjectBaseForms
	{
		private int		nPrintSequenceId;
		private string	sFieldName;
		private int		nSequence;
		private string	sIsIncluded;
		private string	sSortDirection;
		private string	sIsDeleted;

		public DlPrintSequence()
		{
			nPrintSequenceId = -1;
			sFieldName = null;
			nSequence = -1;
			sIsIncluded = null;
			sSortDirection = null;
			sIsDeleted = null;
		}

		public int PrintSequenceId { get { return nPrintSequenceId; } set { nPrintSequenceId = value; } }
		public string FieldName { get { return sFieldName; } set { sFieldName = value; } }
		public int Sequence { get { return nSequence; } set { nSequence = value; } }
		public string IsIncluded { get { return sIsIncluded; } set { sIsIncluded = value; } }
		public string SortDirection { get { return sSortDirection; } set { sSortDirection = value; } }
		public string IsDeleted { get { return sIsDeleted; } set { sIsDeleted = value; } }

		/// <summary>
		/// Loads the print sequence row with the current PrintSequenceId.
		/// </summary>
		public bool LoadById()
		{
			bool retval;
			XQueryStatement cmd = QueryManager.GetStatement(6821);
			AddParameter(cmd, "@PrintSequenceId", SqlDbType.Int, nPrintSequenceId);
			SqlDataReader dr = cmd.m_XQueryCommand.ExecuteReader();
			if (dr.Read())
			{
				nPrintSequenceId = (int)dr["PrintSequenceId"];
				sFieldName = dr.IsDBNull(dr.GetOrdinal("FieldName")) ? null : (string)dr["FieldName"];
				nSequence = dr.IsDBNull(dr.GetOrdinal("Sequence")) ? -1 : (int)dr["Sequence"];
				sIsIncluded = dr.IsDBNull(dr.GetOrdinal("IsIncluded")) ? null : (string)dr["IsIncluded"];
				sSortDirection = dr.IsDBNull(dr.GetOrdinal("SortDirection")) ? null : (string)dr["SortDirection"];
				sIsDeleted = dr.IsDBNull(dr.GetOrdinal("IsDeleted")) ? null : (string)dr["IsDeleted"];
				retval = true;
			}
			else
			{
				nPrintSequenceId = -1;
				sFieldName = null;
				nSequence = -1;
				sIsIncluded = null;
				sSortDirection = null;
				sIsDeleted = null;
				retval = false;
			}
			dr.Close();
			QueryManager.Dispose();
			return retval;
		}

		/// <summary>
		/// All fields of the entity type that can be sorted on: FieldName, FieldDescription.
		/// </summary>
		public DataSet GetSortableFieldNames(int nLanguageId, string EntityType)
		{
			return GetDataSet(6822, nLanguageId, EntityType, "SortableFieldNames");
		}

		/// <summary>
		/// The fields already in the print sequence of the entity type, in sequence:
		/// PrintSequenceId, FieldName, FieldDescription, Sequence, IsIncluded, SortDirection, IsDeleted.
		/// </summary>
		public DataSet GetPrintSequenceSet(int nLanguageId, string EntityType)
		{
			return GetDataSet(6823, nLanguageId, EntityType, "PrintSequence");
		}

		/// <summary>
		/// Adds FieldName to the print sequence of the entity type, or updates its Sequence and SortDirection.
		/// </summary>
		public bool AddOrUpdate(string EntityType)
		{
			XQueryStatement cmd = QueryManager.GetStatement(6824);
			AddParameter(cmd, "@FieldName", SqlDbType.VarChar, sFieldName);
			AddParameter(cmd, "@Sequence", SqlDbType.Int, nSequence);
			AddParameter(cmd, "@SortDirection", SqlDbType.VarChar, sSortDirection);
			AddParameter(cmd, "@EntityType", SqlDbType.VarChar, EntityType);
			int rows = cmd.m_XQueryCommand.ExecuteNonQuery();
			QueryManager.Dispose();
			return rows != 0;
		}

		/// <summary>
		/// Removes FieldName from the print sequence of the entity type.
		/// </summary>
		public bool Remove(string EntityType)
		{
			XQueryStatement cmd = QueryManager.GetStatement(6825);
			AddParameter(cmd, "@FieldName", SqlDbType.VarChar, sFieldName);
			AddParameter(cmd, "@EntityType", SqlDbType.VarChar, EntityType);
			int rows = cmd.m_XQueryCommand.ExecuteNonQuery();
			QueryManager.Dispose();
			return rows != 0;
		}

		/// <summary>
		/// Flips the sort direction (A/D) of FieldName in the print sequence of the entity type.
		/// </summary>
		public void FlipSortSequence(string EntityType)
		{
			XQueryStatement cmd = QueryManager.GetStatement(6826);
			AddParameter(cmd, "@FieldName", SqlDbType.VarChar, sFieldName);
			AddParameter(cmd, "@EntityType", SqlDbType.VarChar, EntityType);
			cmd.m_XQueryCommand.ExecuteNonQuery();
			QueryManager.Dispose();
		}

		private DataSet GetDataSet(int nQueryId, int nLanguageId, string EntityType, string sTable)
		{
			XQueryStatement cmd = QueryManager.GetStatement(nQueryId);
			AddParameter(cmd, "@LanguageId", SqlDbType.Int, nLanguageId);
			AddParameter(cmd, "@EntityType", SqlDbType.VarChar, EntityType);
			SqlDataAdapter dta = new SqlDataAdapter(cmd.m_XQueryCommand);
			DataSet ds = new DataSet();
			dta.Fill(ds, sTable);
			dta.Dispose();
			QueryManager.Dispose();
			return ds;
		}

		private static void AddParameter(XQueryStatement cmd, string name, SqlDbType type, object value)
		{
			SqlParameter param = cmd.m_XQueryCommand.CreateParameter();
			param.ParameterName = name;
			param.SqlDbType = type;
			param.Value = value == null ? System.DBNull.Value : value;
			cmd.m_XQueryCommand.Parameters.Add(param);
		}
	}
}
