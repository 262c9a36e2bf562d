/*
 * Loads report groups, which link to a parent through ParentGroupId, with a description in a
 * chosen language. LoadById fills the instance from one row, using the current GroupId and
 * Language as inputs. LoadChildrenOf returns rows for a given group as a DataSet. Both methods get
 * their statement from QueryManager by FDlQuery id and dispose it before returning. Both send the
 * Language property as @LanguageId, so set Language before calling either one.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using LORROLIO.Support.DataLayer;
using LORROLIO.Support.DataLayer.QueryManager;

namespace StoreManApp.DataLayer
{
	public class DlRepGroup : DataObjectBaseForms
	{
		/// <summary>XQueryMap ids of the report group statements.</summary>
		private enum FDlQuery : int
		{
			LoadById		= 6651,
			LoadChildrenOf	= 6652
		}

		private int		nGroupId;
		private int		nScreenCode;
		private int		nFunctionId;
		private int		nParentGroupId;
		private int		nMsgLangId;
		private string	sStrValue;

		#region Public properties

		public string Description
		{
			get{return sStrValue;}
			set { sStrValue = value; }
		}

		public int Language
		{
			get{return nMsgLangId;}
			set { nMsgLangId = value; }
		}

		public int GroupId
		{
			get{return nGroupId;}
			set { nGroupId = value; }
		}

		public int ParentGroupId
		{
			get{return nParentGroupId;}
			set { nParentGroupId = value; }
		}

		public int ScreenCode
		{
			get{return nScreenCode;}
			set { nScreenCode = value; }
		}

		public int FunctionId
		{
			get{return nFunctionId;}
			set { nFunctionId = value; }
		}

		#endregion

		public DlRepGroup()
		{
			nGroupId = 0;
			nScreenCode = 0;
			nFunctionId = 0;
			nParentGroupId = -1;
			nMsgLangId = -1;
			sStrValue = string.Empty;
		}

		/// <summary>
		/// Uses nGroupId and nMsgLangId as inputs. When a row comes back, NULL columns fall back to
		/// 0, -1 or an empty string. With no row, every field except GroupId is reset and false is
		/// returned, which also sets Language back to -1 for later calls.
		/// </summary>
		public bool LoadById()
		{
			bool val = true;
			// LoadById query should already exist inside the queryfile...
			XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement((int)FDlQuery.LoadById);

			// prepare parameters
			SqlParameter param				= myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName				= "@GroupId";
			param.SqlDbType					= SqlDbType.Int;
			param.Value						= nGroupId; 
			myStatement.m_XQueryCommand.Parameters.Add(param);

			param							= myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName				= "@LanguageId";
			param.SqlDbType					= SqlDbType.Int;
			param.Value						= nMsgLangId;
			myStatement.m_XQueryCommand.Parameters.Add(param);

			SqlDataReader reader =  myStatement.m_XQueryCommand.ExecuteReader();

			if (reader.Read())
			{
				// translate reader variables into object variables
				if (reader.IsDBNull(reader.GetOrdinal("ScreenCode")) == true)
				{nScreenCode = 0;}
				else {nScreenCode = (int)reader["ScreenCode"];}

				if (reader.IsDBNull(reader.GetOrdinal("FunctionId")) == true)
				{nFunctionId = 0;}
				else {nFunctionId = (int)reader["FunctionId"];}

				if (reader.IsDBNull(reader.GetOrdinal("ParentGroupId")) == true)
				{nParentGroupId = -1;}
				else{nParentGroupId = (int)reader["ParentGroupId"];}

				// A NULL language in the row becomes 0 here, while the no-row path and the
				// constructor use -1.
				if (reader.IsDBNull(reader.GetOrdinal("MsgLangId")) == true)
				{nMsgLangId = 0;}
				else{nMsgLangId = (int)reader["MsgLangId"];}

				if (reader.IsDBNull(reader.GetOrdinal("StrValue")) ==true)
				{sStrValue = "";}
				else{sStrValue = (string)reader["StrValue"];}

				val = true;
			}
			else
			{	// there is no existing record with this id -> set default values
				nScreenCode = 0;
				nFunctionId = 0;
				nParentGroupId = -1;
				nMsgLangId = -1;
				sStrValue = string.Empty;
				val = false;
			}

			reader.Close();
			QueryManager.Dispose();	
			return val;
		}

		/// <summary>
		/// The argument hides the field of the same name, so the assignment goes through the
		/// GroupId property. Example: LoadById(7) sets GroupId to 7 and then loads it; GroupId
		/// stays 7 even when false is returned.
		/// </summary>
		public bool LoadById (int nGroupId)
		{
			GroupId = nGroupId;
			return (LoadById());
		}

		/// <summary>
		/// Uses the argument, not the GroupId field, while the language comes from the field. A
		/// group id of 0 or below is sent as NULL, so LoadChildrenOf(0) and LoadChildrenOf(-1) send
		/// the same query, and LoadChildrenOf(12) sends 12.
		/// </summary>
		public DataSet LoadChildrenOf (int nGroupId)
		{
			// LoadChildrenOf query should already exist
			XQueryManager.XQueryStatement myStatement = QueryManager.GetStatement((int)FDlQuery.LoadChildrenOf);

			// prepare parameters
			SqlParameter param = myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@GroupId";
			if (nGroupId <= 0)
			{
				param.SqlDbType = SqlDbType.Int;
				param.Value = DBNull.Value;
			}
			else 
			{
				param.SqlDbType = SqlDbType.Int;
				param.Value = nGroupId;
			}
			myStatement.m_XQueryCommand.Parameters.Add(param);

			param = myStatement.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@LanguageId";
			param.SqlDbType = SqlDbType.Int;
			param.Value = nMsgLangId;
			myStatement.m_XQueryCommand.Parameters.Add(param);

			// prepare retrieval of data
			SqlDataAdapter dataAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);
			SqlCommandBuilder builder = new SqlCommandBuilder(dataAdapter);

			DataSet dataset = new DataSet();
			dataset.DataSetName = "BoRepGroup";

			dataAdapter.Fill(dataset, "BoRepGroup");
			dataAdapter.Dispose();
			QueryManager.Dispose();	

			return dataset;
		}
	}
}
