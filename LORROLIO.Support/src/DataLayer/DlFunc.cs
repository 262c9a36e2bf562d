/*
 * Application functions (the rights that SecurityCache checks) with their description in one
 * language: one function (1020), all functions (1021) or those of one function group (1022), as
 * the DataSet table "BoFunctionDesc" (FunctionId, FunctionGroupId, StrValue). UpdateFuncByDataset
 * writes that table back through the single-table statement 1023.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using LORROLIO.Support.DataLayer.QueryManager;

namespace LORROLIO.Support.DataLayer
{
	/// <summary>
	/// Set FunctionId and LanguageId before LoadFuncById. The DataSet methods take their keys as
	/// arguments and leave the fields alone.
	/// </summary>
	public class DlFunc : DataObjectBaseForms
	{
		private int nFunctionId;
		private int nLanguageId;
		private int nFunctionGroupId;
		/// <summary>
		/// Holds an empty string, not null, before a load and when the StrValue column is NULL.
		/// </summary>
		private string sFunctionDescr;

		public DlFunc()
		{
			nFunctionId = -1;
			nLanguageId = -1;
			nFunctionGroupId = -1;
			sFunctionDescr = "";
		}

		public int FunctionId
		{
			get {return nFunctionId;}
			set {nFunctionId = value;}
		}

		public int LanguageId
		{
			get {return nLanguageId;}
			set {nLanguageId = value;}
		}

		public int FunctionGroupId
		{
			get {return nFunctionGroupId;}
		}

		public string FunctionDescr
		{
			get {return sFunctionDescr;}
		}

		/// <summary>
		/// A miss returns false but leaves FunctionGroupId and FunctionDescr as the previous hit
		/// left them. FunctionId itself is never read back from the row.
		/// </summary>
		public bool LoadFuncById()
		{
			bool blnRetVal = false;
			XQueryManager.XQueryStatement selCmd = QueryManager.GetStatement(1020);
			AddParameter(selCmd, "@FunctionId", nFunctionId);
			AddParameter(selCmd, "@LanguageId", nLanguageId);

			SqlDataReader dr = selCmd.m_XQueryCommand.ExecuteReader();
			if (dr.Read())
			{
				if (dr.IsDBNull(dr.GetOrdinal("FunctionGroupId"))) this.nFunctionGroupId = -1; else this.nFunctionGroupId = (int) dr["FunctionGroupId"];
				if (dr.IsDBNull(dr.GetOrdinal("StrValue"))) this.sFunctionDescr = ""; else this.sFunctionDescr = (string) dr["StrValue"];
				blnRetVal = true;
			}
			dr.Close();
			this.QueryManager.Dispose();
			return blnRetVal;
		}

		/// <summary>
		/// The argument pLanguageId is sent, not the LanguageId field.
		/// </summary>
		public DataSet GetFuncDataSet(int pLanguageId)
		{
			XQueryManager.XQueryStatement selCmd = QueryManager.GetStatement(1021);
			AddParameter(selCmd, "@LanguageId", pLanguageId);
			return Fill(selCmd);
		}

		public DataSet GetChildFunctions(int ParentId, int pLanguageId)
		{
			XQueryManager.XQueryStatement selCmd = QueryManager.GetStatement(1022);
			AddParameter(selCmd, "@FunctionGroupId", ParentId);
			AddParameter(selCmd, "@LanguageId", pLanguageId);
			return Fill(selCmd);
		}

		/// <summary>
		/// SqlCommandBuilder attaches to the adapter when it is created, although the variable is
		/// never read. It derives the insert, update and delete commands from the select text of
		/// 1023, which therefore has to return the key column. Update then writes each added,
		/// changed or deleted row of table BoFunctionDesc. On an error the message is shown in a
		/// message box and false is returned.
		/// </summary>
		public bool UpdateFuncByDataset(DataSet theUpdatedDataset)
		{
			XQueryManager.XQueryStatement tmpCommand = QueryManager.GetStatement(1023);
			SqlDataAdapter Command = new SqlDataAdapter(tmpCommand.m_XQueryCommand);
			SqlCommandBuilder CommandBuilder = new SqlCommandBuilder(Command);
			bool bRet = true;
			try
			{
				Command.Update(theUpdatedDataset, "BoFunctionDesc");
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message);
				bRet = false;
			}
			Command.Dispose();
			QueryManager.Dispose();
			return bRet;
		}

		private DataSet Fill(XQueryManager.XQueryStatement selCmd)
		{
			SqlDataAdapter adapter = new SqlDataAdapter(selCmd.m_XQueryCommand);
			DataSet ds = new DataSet();
			// The DataSet and its one table are both named BoFunctionDesc. UpdateFuncByDataset
			// looks the table up under that name when it writes back.
			ds.DataSetName = "BoFunctionDesc";
			adapter.Fill(ds, "BoFunctionDesc");
			adapter.Dispose();
			QueryManager.Dispose();
			return ds;
		}

		private static void AddParameter(XQueryManager.XQueryStatement cmd, string sName, int value)
		{
			SqlParameter p = cmd.m_XQueryCommand.CreateParameter();
			p.ParameterName = sName;
			p.SqlDbType = SqlDbType.Int;
			p.Value = value;
			cmd.m_XQueryCommand.Parameters.Add(p);
		}
	}
}
