/*
 * Function groups (the tree the functions hang in) with their description in one language: one
 * group (1025), the child groups of one group (1026) or all groups (1027), as the DataSet table
 * "FunctionGroupDesc" (FunctionGroupId, FunctionGroupParentId, StrValue); a top group has a null
 * parent.
 */
using System.Data;
using System.Data.SqlClient;
using LORROLIO.Support.DataLayer.QueryManager;

namespace LORROLIO.Support.DataLayer
{
	/// <summary>
	/// Set FunctionGroupId and LanguageId before LoadFuncGroupById. The two DataSet methods take
	/// their keys as arguments instead.
	/// </summary>
	public class DlFuncGrp : DataObjectBaseForms
	{
		private int nFunctionGroupId;
		private int nLanguageId;
		/// <summary>
		/// -1 means either that nothing is loaded or that the group is a top group whose parent
		/// column is NULL.
		/// </summary>
		private int nFunctionGroupParentId;
		private string sFunctionGroupDescr;

		public DlFuncGrp()
		{
			nFunctionGroupId = -1;
			nLanguageId = -1;
			nFunctionGroupParentId = -1;
			sFunctionGroupDescr = "";
		}

		public int FunctionGroupId
		{
			get {return nFunctionGroupId;}
			set {nFunctionGroupId = value;}
		}

		public int LanguageId
		{
			get {return nLanguageId;}
			set {nLanguageId = value;}
		}

		public int FunctionGroupParentId
		{
			get {return nFunctionGroupParentId;}
		}

		public string FunctionGroupDescr
		{
			get {return sFunctionGroupDescr;}
		}

		/// <summary>
		/// A miss returns false and keeps the parent and description from the previous hit.
		/// FunctionGroupId is not read back.
		/// </summary>
		public bool LoadFuncGroupById()
		{
			bool blnRetVal = false;
			XQueryManager.XQueryStatement selCmd = QueryManager.GetStatement(1025);
			AddParameter(selCmd, "@FunctionGroupId", nFunctionGroupId);
			AddParameter(selCmd, "@LanguageId", nLanguageId);

			SqlDataReader dr = selCmd.m_XQueryCommand.ExecuteReader();
			if (dr.Read())
			{
				// A NULL parent becomes -1, so a top group loads FunctionGroupParentId = -1.
				if (dr.IsDBNull(dr.GetOrdinal("FunctionGroupParentId"))) this.nFunctionGroupParentId = -1; else this.nFunctionGroupParentId = (int) dr["FunctionGroupParentId"];
				if (dr.IsDBNull(dr.GetOrdinal("StrValue"))) this.sFunctionGroupDescr = ""; else this.sFunctionGroupDescr = (string) dr["StrValue"];
				blnRetVal = true;
			}
			dr.Close();
			this.QueryManager.Dispose();
			return blnRetVal;
		}

		/// <summary>
		/// ParentId is always sent as an int value, never as DBNull. The LanguageId argument hides
		/// the property of the same name, and it is the argument that is sent.
		/// </summary>
		public DataSet GetChildFunctGroups(int ParentId, int LanguageId)
		{
			XQueryManager.XQueryStatement selCmd = QueryManager.GetStatement(1026);
			AddParameter(selCmd, "@FunctionGroupParentId", ParentId);
			AddParameter(selCmd, "@LanguageId", LanguageId);
			return Fill(selCmd);
		}

		public DataSet GetFuncGroupDataSet(int LanguageId)
		{
			XQueryManager.XQueryStatement selCmd = QueryManager.GetStatement(1027);
			AddParameter(selCmd, "@LanguageId", LanguageId);
			return Fill(selCmd);
		}

		private DataSet Fill(XQueryManager.XQueryStatement selCmd)
		{
			SqlDataAdapter adapter = new SqlDataAdapter(selCmd.m_XQueryCommand);
			DataSet ds = new DataSet();
			// Callers find the result under Tables["FunctionGroupDesc"]. Nothing in this class
			// writes that table back.
			ds.DataSetName = "FunctionGroupDesc";
			adapter.Fill(ds, "FunctionGroupDesc");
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
