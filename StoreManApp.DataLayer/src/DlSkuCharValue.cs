using System.Data;
using System.Data.SqlClient;
using LORROLIO.Support.DataLayer;
using XQueryStatement = LORROLIO.Support.DataLayer.QueryManager.XQueryManager.XQueryStatement;

namespace StoreManApp.DataLayer
{
	/// <summary>
	/// Characteristic values of SKUs Data Layer (BlSkuCharValue).
	/// </summary>
	public class DlSkuCharValue : DataObjectBaseForms
	{
		private int		nSkuId;
		private int		nCharRefValueId;
		private string	sCharValue;
		private string	sIsDeleted;

		public DlSkuCharValue()
		{
			nSkuId = -1;
			nCharRefValueId = -1;
			sCharValue = null;
			sIsDeleted = null;
		}

		public int SkuId { get { return nSkuId; } set { nSkuId = value; } }
		public int CharRefValueId { get { return nCharRefValueId; } set { nCharRefValueId = value; } }
		public string CharValue { get { return sCharValue; } set { sCharValue = value; } }
		public string IsDeleted { get { return sIsDeleted; } set { sIsDeleted = value; } }

		/// <summary>
		/// Loads the char value of SkuId with CharRefValueId.
		/// </summary>
		public bool LoadById()
		{
			bool retval;
			XQueryStatement cmd = QueryManager.GetStatement(6831);
			AddParameter(cmd, "@SkuId", SqlDbType.Int, nSkuId);
			AddParameter(cmd, "@CharRefValueId", SqlDbType.Int, nCharRefValueId);
			SqlDataReader dr = cmd.m_XQueryCommand.ExecuteReader();
			if (dr.Read())
			{
				nSkuId = (int)dr["SkuId"];
				nCharRefValueId = (int)dr["CharRefValueId"];
				sCharValue = dr.IsDBNull(dr.GetOrdinal("CharValue")) ? null : (string)dr["CharValue"];
				sIsDeleted = dr.IsDBNull(dr.GetOrdinal("IsDeleted")) ? null : (string)dr["IsDeleted"];
				retval = true;
			}
			else
			{
				nSkuId = -1;
				nCharRefValueId = -1;
				sCharValue = null;
				sIsDeleted = null;
				retval = false;
			}
			dr.Close();
			QueryManager.Dispose();
			return retval;
		}

		/// <summary>
		/// All values of char type nCharTypeId used by the SKUs of item pItemId, in sequence.
		/// Table "CharOfItem": CharTypeId, CharTypeDesc, CharRefValueId, CharValue, Sequence.
		/// </summary>
		public DataSet GetAllChar(int pItemId, int nCharTypeId, int nLanguageId)
		{
			XQueryStatement cmd = QueryManager.GetStatement(6832);
			AddParameter(cmd, "@ItemId", SqlDbType.Int, pItemId);
			AddParameter(cmd, "@CharTypeId", SqlDbType.Int, nCharTypeId);
			AddParameter(cmd, "@LanguageId", SqlDbType.Int, nLanguageId);
			return Fill(cmd, "CharOfItem");
		}

		/// <summary>
		/// The char values of one SKU. Table "CharOfSku": CharTypeId, CharRefValueId, CharValue, Sequence.
		/// </summary>
		public DataSet GetCharOfSku(int nSkuId)
		{
			XQueryStatement cmd = QueryManager.GetStatement(6833);
			AddParameter(cmd, "@SkuId", SqlDbType.Int, nSkuId);
			return Fill(cmd, "CharOfSku");
		}

		/// <summary>
		/// The char values of the SKUs of itemId that carry tabCharValue for tabCharTypeId, grouped by char type:
		/// CharTypeId, Sequence, CharValue.
		/// </summary>
		public DataSet GetCharValuesOfItemsInRowsForTab(int itemId, int tabCharTypeId, string tabCharValue)
		{
			XQueryStatement cmd = QueryManager.GetStatement(6834);
			AddParameter(cmd, "@ItemId", SqlDbType.Int, itemId);
			AddParameter(cmd, "@CharTypeId", SqlDbType.Int, tabCharTypeId);
			AddParameter(cmd, "@CharValue", SqlDbType.VarChar, tabCharValue);
			return Fill(cmd, "CharValuesOfItem");
		}

		/// <summary>
		/// Char values of type nCharTypeId by brand, model, merchandise number and (part of) the value.
		/// </summary>
		public DataSet LoadByCriteria(string sBrand, string sModel, string sMDSENumber, string sCharValue, int nCharTypeId, int nLanguageId, bool IncludeDeleteds)
		{
			XQueryStatement cmd = QueryManager.GetStatement(6835);
			AddParameter(cmd, "@brandname", SqlDbType.VarChar, sBrand == string.Empty ? null : sBrand);
			AddParameter(cmd, "@modelname", SqlDbType.VarChar, sModel == string.Empty ? null : sModel);
			AddParameter(cmd, "@mdsenumber", SqlDbType.VarChar, sMDSENumber == string.Empty ? null : sMDSENumber);
			AddParameter(cmd, "@charvalue", SqlDbType.VarChar, sCharValue == string.Empty ? null : sCharValue);
			AddParameter(cmd, "@chartypeid", SqlDbType.Int, nCharTypeId);
			AddParameter(cmd, "@LanguageId", SqlDbType.Int, nLanguageId);
			AddParameter(cmd, "@IncludeDeleteds", SqlDbType.Char, IncludeDeleteds ? 'T' : 'F');
			return Fill(cmd, "CharValueSel");
		}

		/// <summary>
		/// The value of char type kleurCharTypeId of the SKUs whose char type selSerieChartypeId has value
		/// selSerieNummer (column CharValue of the first row), or null.
		/// </summary>
		public string GetColorOfSerie(int selSerieChartypeId, string selSerieNummer, int kleurCharTypeId)
		{
			string sColor = null;
			XQueryStatement cmd = QueryManager.GetStatement(6836);
			AddParameter(cmd, "@SerieCharTypeId", SqlDbType.Int, selSerieChartypeId);
			AddParameter(cmd, "@SerieCharValue", SqlDbType.VarChar, selSerieNummer);
			AddParameter(cmd, "@ColorCharTypeId", SqlDbType.Int, kleurCharTypeId);
			SqlDataReader dr = cmd.m_XQueryCommand.ExecuteReader();
			if (dr.Read() && !dr.IsDBNull(dr.GetOrdinal("CharValue")))
			{
				sColor = (string)dr["CharValue"];
			}
			dr.Close();
			QueryManager.Dispose();
			return sColor;
		}

		private DataSet Fill(XQueryStatement cmd, string sTable)
		{
			SqlDataAdapter da = new SqlDataAdapter(cmd.m_XQueryCommand);
			DataSet ds = new DataSet();
			ds.DataSetName = sTable;
			da.Fill(ds, sTable);
			da.Dispose();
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
