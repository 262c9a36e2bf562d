using LORROLIO.Support.DataLayer;
using LORROLIO.Support.DataLayer.QueryManager;
using System.Data.SqlClient;
using System.Data;
using XQueryStatement = LORROLIO.Support.DataLayer.QueryManager.XQueryManager.XQueryStatement;

namespace StoreManApp.DataLayer
{
	public class DlBusParam : DataObjectBaseForms
	{
		// used for SELECT, UPDATE, DELETE
		private int nBusParamId;
		private string sParamSystemCode;
		private string sParamValue;
		private string sParamCheck;
 
		// used for DELETE and UPDATE
		private string sIsDeleted;

		/// <summary>
		/// Constructor 
		/// </summary>
		public DlBusParam()
		{
			nBusParamId = -1;
			sParamSystemCode = null;
			sParamValue = null;
			sParamCheck = null;
 
			sIsDeleted = null;
		}
		#region

		public int BusParamId
		{
			get { return nBusParamId;	}
			set	{ nBusParamId = value; }
		}
		public string ParamSystemCode
		{
			get { return sParamSystemCode; }
			set	{ sParamSystemCode = value; }
		}
		public string ParamValue
		{
			get { return sParamValue;	}
			set	{ sParamValue = value; }
		}
		public string ParamCheck
		{
			get { return sParamCheck; }
			set	{ sParamCheck = value; }
		}

		public string IsDeleted
		{
			get { return sIsDeleted; }
			set	{ sIsDeleted = value; }
		}
		#endregion 


		/// <summary>
		/// Load a bus param by the BusParamId. 
		/// </summary>
		/// <returns>bool. True if found, False if not found</returns>
		/// <class>DlBusParam</class>
		/// <method>LoadById</method>
		/// <stereotype>service</stereotype>
		public bool LoadById()
		{
			bool bFound = true;
			// Get statement.Custom_Type
			XQueryStatement objStmt = QueryManager.GetStatement(1508);

			// Fill the CommandParameter.
			SqlParameter sqlparam = objStmt.m_XQueryCommand.CreateParameter();
			sqlparam.ParameterName = "@BusParamId";
			sqlparam.SqlDbType = System.Data.SqlDbType.Int;
			sqlparam.Value = nBusParamId;
			objStmt.m_XQueryCommand.Parameters.Add( sqlparam );

			// Execute Reader
			SqlDataReader reader = objStmt.m_XQueryCommand.ExecuteReader();
			
			// Read one result.
			if( reader.Read() ) // Found
			{
				if( reader.IsDBNull( reader.GetOrdinal("BusParamId")) == true )
				{
					nBusParamId = -1;
				}
				else
				{
					nBusParamId = (int) reader["BusParamId"];
				}
				if( reader.IsDBNull( reader.GetOrdinal("ParamSystemCode")) == true )
				{
					sParamSystemCode = null;
				}
				else
				{
					sParamSystemCode = (string) reader["ParamSystemCode"];
				}
				if( reader.IsDBNull( reader.GetOrdinal("ParamValue")) == true )
				{
					sParamValue = null;
				}
				else
				{
					sParamValue = (string) reader["ParamValue"];
				}
				if( reader.IsDBNull( reader.GetOrdinal("ParamCheck")) == true )
				{
					sParamCheck = null;
				}
				else
				{
					sParamCheck = (string) reader["ParamCheck"];
				}
				if( reader.IsDBNull( reader.GetOrdinal("IsDeleted")) == true )
				{
					sIsDeleted = null;
				}
				else
				{
					sIsDeleted = (string) reader["IsDeleted"];
				}
				bFound = true;
			}
			else
			{
				nBusParamId = -1;
				sParamSystemCode = null;
				sParamValue = null;
				sParamCheck = null;
 
				sIsDeleted = null;
				bFound = false;
			}

			// close reader
			reader.Close();

			// Close SqlObjects
			QueryManager.Dispose();
			return bFound;
		}


		/// <summary>
		/// Load a bus param by the ParamSystemCode. 
		/// </summary>
		/// <returns>bool. True if found, False if not found</returns>
		/// <class>DlBusParam</class>
		/// <method>LoadBySystemCode</method>
		/// <stereotype>service</stereotype>
		public bool LoadBySystemCode()
		{
			bool bFound = true;
			// Get statement.Custom_Type
			XQueryStatement objStmt = QueryManager.GetStatement(1507);

			// Fill the CommandParameter.
			SqlParameter sqlparam = objStmt.m_XQueryCommand.CreateParameter();
			sqlparam.ParameterName = "@BusParamSystemCode";
			sqlparam.SqlDbType = System.Data.SqlDbType.VarChar;
			sqlparam.Value = sParamSystemCode;
			objStmt.m_XQueryCommand.Parameters.Add( sqlparam );

			// Execute Reader
			SqlDataReader reader = objStmt.m_XQueryCommand.ExecuteReader();
			
			// Read one result.
			if( reader.Read() ) // Found
			{
				if( reader.IsDBNull( reader.GetOrdinal("BusParamId")) == true )
				{
					nBusParamId = -1;
				}
				else
				{
					nBusParamId = (int) reader["BusParamId"];
				}
				if( reader.IsDBNull( reader.GetOrdinal("ParamSystemCode")) == true )
				{
					sParamSystemCode = null;
				}
				else
				{
					sParamSystemCode = (string) reader["ParamSystemCode"];
				}
				if( reader.IsDBNull( reader.GetOrdinal("ParamValue")) == true )
				{
					sParamValue = null;
				}
				else
				{
					sParamValue = (string) reader["ParamValue"];
				}
				if( reader.IsDBNull( reader.GetOrdinal("ParamCheck")) == true )
				{
					sParamCheck = null;
				}
				else
				{
					sParamCheck = (string) reader["ParamCheck"];
				}
				if( reader.IsDBNull( reader.GetOrdinal("IsDeleted")) == true )
				{
					sIsDeleted = null;
				}
				else
				{
					sIsDeleted = (string) reader["IsDeleted"];
				}
				bFound = true;
			}
			else
			{
				nBusParamId = -1;
				sParamSystemCode = null;
				sParamValue = null;
				sParamCheck = null;
 
				sIsDeleted = null;
				bFound = false;
			}

			// close reader
			reader.Close();

			// Close SqlObjects
			QueryManager.Dispose();
			return bFound;
		}

		/// <summary>
		/// Get all the bus params.
		/// </summary>
		/// <returns>DataSet containing the bus params, EMPTY if not found</returns>
		/// <class>DlBusParam</class>
		/// <method>LoadAll</method>
		/// <stereotype>service</stereotype>
		public DataSet LoadAll()
		{
			// Get statement.
			XQueryStatement objStmt = QueryManager.GetStatement(1506);
	
			SqlDataAdapter da = new SqlDataAdapter(objStmt.m_XQueryCommand);
			SqlCommandBuilder cmBuilder = new SqlCommandBuilder(da);

			DataSet ds = new DataSet();
			ds.DataSetName="BusParam";		
			// Fill the DataSet.
			da.Fill(ds,"BusParam");
		
			// Close SqlObjects
			da.Dispose();
			QueryManager.Dispose();
			return ds;
		}

		/// <summary>
		/// Get all the bus params along with a descriptions, sorted by description.
		/// </summary>
		/// <returns>DataSet containing the bus params, EMPTY if not found</returns>
		/// <class>DlBusParam</class>
		/// <method>LoadAllWithDescr</method>
		/// <stereotype>service</stereotype>
		public DataSet LoadAllWithDescr(int languageId)
		{
			// Get statement.
			XQueryStatement objStmt = QueryManager.GetStatement(1516);

			SqlParameter sqlParam = objStmt.m_XQueryCommand.CreateParameter();
			sqlParam.ParameterName = "@LanguageId";
			sqlParam.SqlDbType = SqlDbType.Int;
			sqlParam.Value = languageId; 
			objStmt.m_XQueryCommand.Parameters.Add(sqlParam );
			
			SqlDataAdapter da = new SqlDataAdapter(objStmt.m_XQueryCommand);
			SqlCommandBuilder cmBuilder = new SqlCommandBuilder(da);	

			DataSet ds = new DataSet();
			ds.DataSetName="BusParam";		
			// Fill the DataSet.
			da.Fill(ds,"BusParam");
		
			// Close SqlObjects
			da.Dispose();
			QueryManager.Dispose();
			return ds;
		}

	}
}
