using LORROLIO.Support.DataLayer.QueryManager;
using System.Data;
using System.Data.SqlClient;

namespace LORROLIO.Support.DataLayer
{
	/// <summary>
	/// This class handles the stored property values of a form grid column per employee.
	/// </summary>
	public class DlFormGridColumnState : DataObjectBaseForms
	{
		#region Member Functions
		/// <summary>
		/// Initializes a new instance with empty values.
		/// </summary>
		public DlFormGridColumnState ()
		{
			nFormGridColumnId = -1;
			nFormGridColumnEmployeeId = -1;
			sFormGridColumnPropertyName = null;
			sFormGridColumnPropertyValue = null;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets FormGridColumnId
		/// </summary>
		public int FormGridColumnId
		{
			get
			{
				return this.nFormGridColumnId;
			}
			set
			{
				this.nFormGridColumnId = value;
			}
		}
		/// <summary>
		/// Gets or sets FormGridColumnEmployeeId
		/// </summary>
		public int FormGridColumnEmployeeId
		{
			get
			{
				return this.nFormGridColumnEmployeeId;
			}
			set
			{
				this.nFormGridColumnEmployeeId = value;
			}
		}
		/// <summary>
		/// Gets or sets FormGridColumnPropertyName
		/// </summary>
		public string FormGridColumnPropertyName
		{
			get
			{
				return this.sFormGridColumnPropertyName;
			}
			set
			{
				this.sFormGridColumnPropertyName = value;
			}
		}
		/// <summary>
		/// Gets or sets FormGridColumnPropertyValue
		/// </summary>
		public string FormGridColumnPropertyValue
		{
			get
			{
				return this.sFormGridColumnPropertyValue;
			}
			set
			{
				this.sFormGridColumnPropertyValue = value;
			}
		}
		#endregion

		#region Member Functions

		/// <summary>
		/// Load by primary key.
		/// </summary>
		/// <returns>True if successful</returns>
		public bool LoadById()
		{
			bool bRet = true;
			// Get the query statement
			XQueryManager.XQueryStatement xqManager;
			xqManager = base.QueryManager.GetStatement(1410);

			SqlParameter sqlParm = xqManager.m_XQueryCommand.CreateParameter();
			sqlParm.ParameterName = "@FormGridColumnId";
			sqlParm.SqlDbType = SqlDbType.Int;
			sqlParm.Value = this.nFormGridColumnId;
			xqManager.m_XQueryCommand.Parameters.Add(sqlParm);
			 
			sqlParm = xqManager.m_XQueryCommand.CreateParameter();
			sqlParm.ParameterName = "@EmployeeId";
			sqlParm.SqlDbType = SqlDbType.Int;
			sqlParm.Value = this.nFormGridColumnEmployeeId;
			xqManager.m_XQueryCommand.Parameters.Add(sqlParm);
			 
			sqlParm = xqManager.m_XQueryCommand.CreateParameter();
			sqlParm.ParameterName = "@FormPropertyName";
			sqlParm.SqlDbType = SqlDbType.VarChar;
			sqlParm.Value = this.sFormGridColumnPropertyName;
			xqManager.m_XQueryCommand.Parameters.Add(sqlParm);
			 
			SqlDataReader dr = xqManager.m_XQueryCommand.ExecuteReader();
			if (dr.Read())
			{
				if (dr.IsDBNull(dr.GetOrdinal("FormGridColumnId")))
					this.nFormGridColumnId = -1;
				else
					this.nFormGridColumnId = (int)dr["FormGridColumnId"];
				
				if (dr.IsDBNull(dr.GetOrdinal("FormGridColumnEmployeeId")))
					this.nFormGridColumnEmployeeId = -1;
				else
					this.nFormGridColumnEmployeeId = (int)dr["FormGridColumnEmployeeId"];
				
				if (dr.IsDBNull(dr.GetOrdinal("FormGridColumnPropertyName")))
					this.sFormGridColumnPropertyName = null;
				else
					this.sFormGridColumnPropertyName = (string)dr["FormGridColumnPropertyName"];
				
				if (dr.IsDBNull(dr.GetOrdinal("FormGridColumnPropertyValue")))
					this.sFormGridColumnPropertyValue = null;
				else
					this.sFormGridColumnPropertyValue = (string)dr["FormGridColumnPropertyValue"];
				
				bRet = true;
			}
			else
			{
				this.nFormGridColumnId = -1;
				this.nFormGridColumnEmployeeId = -1;
				this.sFormGridColumnPropertyName = null;
				this.sFormGridColumnPropertyValue = null;
				 
				bRet = false;
			}
			
			dr.Close();
			//
			base.QueryManager.Dispose();

			return bRet;


		}
		//
		/// <summary>
		/// Retrieve the dataset with all properties of a column.
		/// </summary>
		/// <returns>Dataset with all properties</returns>
		public DataSet GetAllProperties()
		{
			// Get the query statement
			XQueryManager.XQueryStatement xqManager;
			xqManager = base.QueryManager.GetStatement(1411);
			//
			SqlDataAdapter adapt = new SqlDataAdapter(xqManager.m_XQueryCommand);

			SqlParameter sqlParm = xqManager.m_XQueryCommand.CreateParameter();
			sqlParm.ParameterName = "@FormGridColumnId";
			sqlParm.SqlDbType = SqlDbType.Int;
			sqlParm.Value = this.nFormGridColumnId;
			xqManager.m_XQueryCommand.Parameters.Add(sqlParm);
			 
			sqlParm = xqManager.m_XQueryCommand.CreateParameter();
			sqlParm.ParameterName = "@EmployeeId";
			sqlParm.SqlDbType = SqlDbType.Int;
			sqlParm.Value = this.nFormGridColumnEmployeeId;
			xqManager.m_XQueryCommand.Parameters.Add(sqlParm);
			 
			SqlCommandBuilder sqlBuilder = new SqlCommandBuilder(adapt);

			//  Construct the DataSet object.
			DataSet ds = new DataSet();
			ds.DataSetName = "FormGridColumnState";

			adapt.Fill(ds, "FormGridColumnState");

			adapt.Dispose();
			//
			base.QueryManager.Dispose();

			return ds;

		}
		/// <summary>
		/// Stores the current property value of the column.
		/// </summary>
		public void Store()
		{
			// Get the query statement
			XQueryManager.XQueryStatement xqManager;
			xqManager = base.QueryManager.GetStatement(1416);
			
			SqlParameter sqlParm = xqManager.m_XQueryCommand.CreateParameter();
			sqlParm.ParameterName = "@FormGridColumnId";
			sqlParm.SqlDbType = SqlDbType.Int;
			sqlParm.Value = this.nFormGridColumnId;
			xqManager.m_XQueryCommand.Parameters.Add(sqlParm);
			 
			sqlParm = xqManager.m_XQueryCommand.CreateParameter();
			sqlParm.ParameterName = "@EmployeeId";
			sqlParm.SqlDbType = SqlDbType.VarChar;
			sqlParm.Value = this.nFormGridColumnEmployeeId;
			xqManager.m_XQueryCommand.Parameters.Add(sqlParm);
			 
			sqlParm = xqManager.m_XQueryCommand.CreateParameter();
			sqlParm.ParameterName = "@FormPropertyName";
			sqlParm.SqlDbType = SqlDbType.VarChar;
			sqlParm.Value = this.sFormGridColumnPropertyName;
			xqManager.m_XQueryCommand.Parameters.Add(sqlParm);
			 			 
			sqlParm = xqManager.m_XQueryCommand.CreateParameter();
			sqlParm.ParameterName = "@FormPropertyValue";
			sqlParm.SqlDbType = SqlDbType.VarChar;
			sqlParm.Value = this.sFormGridColumnPropertyValue;
			xqManager.m_XQueryCommand.Parameters.Add(sqlParm);
			 
			xqManager.m_XQueryCommand.ExecuteNonQuery();
			//
			base.QueryManager.Dispose();

		}
		/// <summary>
		/// Store with the parameters
		/// </summary>
		/// <param name="formGridColumnId">The formGridColumnId</param>
		/// <param name="formGridColumnEmployeeId">The formGridColumnEmployeeId</param>
		/// <param name="formGridColumnPropertyName">The formGridColumnPropertyName</param>
		/// <param name="formGridColumnPropertyValue">The formGridColumnPropertyValue</param>
		public void Store(int formGridColumnId,
			int formGridColumnEmployeeId,
			string formGridColumnPropertyName,
			string formGridColumnPropertyValue)
		{
			this.nFormGridColumnId = formGridColumnId;
			this.nFormGridColumnEmployeeId = formGridColumnEmployeeId;
			this.sFormGridColumnPropertyName = formGridColumnPropertyName;
			this.sFormGridColumnPropertyValue = formGridColumnPropertyValue;
			//
			this.Store();
		}
		/// <summary>
		/// Sets the properties of a column
		/// </summary>
		/// <param name="formName">The formName</param>
		/// <param name="formSubname">The formSubname</param>
		/// <param name="formGridName">The formGridName</param>
		/// <param name="formGridColumnName">The formGridColumnName</param>
		/// <param name="formGridEmployeeId">The formGridEmployeeId</param>
		/// <param name="formPropertyName">The formPropertyName</param>
		/// <param name="formPropertyValue">The formPropertyValue</param>
		public void Store(string formName,
			string formSubname,
			string formGridName,
			string formGridColumnName,
			int formGridEmployeeId,
			string formPropertyName,
			string formPropertyValue)
		{
			// Get the query statement
			XQueryManager.XQueryStatement xqManager;
			xqManager = base.QueryManager.GetStatement(1417);
			//
			SqlParameter sqlParm = xqManager.m_XQueryCommand.CreateParameter();
			sqlParm.ParameterName = "@FormName";
			sqlParm.SqlDbType = SqlDbType.VarChar;
			sqlParm.Value = formName;
			xqManager.m_XQueryCommand.Parameters.Add(sqlParm);
			 
			sqlParm = xqManager.m_XQueryCommand.CreateParameter();
			sqlParm.ParameterName = "@FormSubName";
			sqlParm.SqlDbType = SqlDbType.VarChar;
			sqlParm.Value = formSubname;
			xqManager.m_XQueryCommand.Parameters.Add(sqlParm);
			 
			sqlParm = xqManager.m_XQueryCommand.CreateParameter();
			sqlParm.ParameterName = "@FormGridName";
			sqlParm.SqlDbType = SqlDbType.VarChar;
			sqlParm.Value = formGridName;
			xqManager.m_XQueryCommand.Parameters.Add(sqlParm);
			 
			sqlParm = xqManager.m_XQueryCommand.CreateParameter();
			sqlParm.ParameterName = "@FormGridColumnName";
			sqlParm.SqlDbType = SqlDbType.VarChar;
			sqlParm.Value = formGridColumnName;
			xqManager.m_XQueryCommand.Parameters.Add(sqlParm);
			 
			sqlParm = xqManager.m_XQueryCommand.CreateParameter();
			sqlParm.ParameterName = "@EmployeeId";
			sqlParm.SqlDbType = SqlDbType.VarChar;
			sqlParm.Value = formGridEmployeeId;
			xqManager.m_XQueryCommand.Parameters.Add(sqlParm);
			 
			sqlParm = xqManager.m_XQueryCommand.CreateParameter();
			sqlParm.ParameterName = "@FormPropertyName";
			sqlParm.SqlDbType = SqlDbType.VarChar;
			sqlParm.Value = formPropertyName;
			xqManager.m_XQueryCommand.Parameters.Add(sqlParm);
			 
			sqlParm = xqManager.m_XQueryCommand.CreateParameter();
			sqlParm.ParameterName = "@FormPropertyValue";
			sqlParm.SqlDbType = SqlDbType.VarChar;
			sqlParm.Value = formPropertyValue;
			xqManager.m_XQueryCommand.Parameters.Add(sqlParm);
			 
			xqManager.m_XQueryCommand.ExecuteNonQuery();
			//
			base.QueryManager.Dispose();

		}
		#endregion
		#region Member Variables
		//  Define the columns in the table
		/// <summary>
		/// The id of the grid column
		/// </summary>
		private int nFormGridColumnId;
		/// <summary>
		/// The id of the employee
		/// </summary>
		private int nFormGridColumnEmployeeId;
		/// <summary>
		/// The name of the property
		/// </summary>
		private string sFormGridColumnPropertyName;
		/// <summary>
		/// The value of the property
		/// </summary>
		private string sFormGridColumnPropertyValue;
		#endregion
	}
}
