/*
 * Holds one stored property value of a form grid column for one employee in four fields, and reads
 * or writes it through numbered statements taken from the base class's QueryManager. Each database
 * method takes a statement and attaches named parameters from the fields or its arguments. It then
 * executes the statement and ends by calling Dispose on the QueryManager. LoadById fills the
 * fields from the first matching row. GetAllProperties returns the rows for a column and employee
 * as a DataSet. The Store overloads write a value, addressed either by column id or by form, grid
 * and column names.
 */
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
			// -1 and null are the "not loaded" sentinels; LoadById writes the same values back
			// when no row matches or a column is NULL, so callers can test FormGridColumnId == -1
			// after a load.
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
			// Sent as @FormGridColumnId by LoadById, GetAllProperties and the parameterless Store;
			// the name-based Store ignores it.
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
			// Filters LoadById and is written by Store, but GetAllProperties does not use it, so
			// that call returns every property of the column.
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
			XQueryManager.XQueryStatement xqStatement;
			// The parameter names added below must match the placeholders of the statement text
			// returned for this number.
			xqStatement = base.QueryManager.GetStatement(1410);

			// Column id, employee id and property name together select the row; all three fields
			// must be set before calling.
			SqlParameter sqlParm = xqStatement.m_XQueryCommand.CreateParameter();
			sqlParm.ParameterName = "@FormGridColumnId";
			sqlParm.SqlDbType = SqlDbType.Int;
			sqlParm.Value = this.nFormGridColumnId;
			xqStatement.m_XQueryCommand.Parameters.Add(sqlParm);
			 
			sqlParm = xqStatement.m_XQueryCommand.CreateParameter();
			sqlParm.ParameterName = "@EmployeeId";
			sqlParm.SqlDbType = SqlDbType.Int;
			sqlParm.Value = this.nFormGridColumnEmployeeId;
			xqStatement.m_XQueryCommand.Parameters.Add(sqlParm);
			 
			sqlParm = xqStatement.m_XQueryCommand.CreateParameter();
			sqlParm.ParameterName = "@FormPropertyName";
			sqlParm.SqlDbType = SqlDbType.VarChar;
			// Set the property name first: SqlClient does not send a parameter whose Value is a
			// CLR null rather than DBNull.Value.
			sqlParm.Value = this.sFormGridColumnPropertyName;
			xqStatement.m_XQueryCommand.Parameters.Add(sqlParm);
			 
			// Only the first row is read; any further rows are ignored.
			SqlDataReader dr = xqStatement.m_XQueryCommand.ExecuteReader();
			if (dr.Read())
			{
				// Each column is checked for DBNull before casting, because casting DBNull.Value
				// to int or string throws InvalidCastException.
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
				// Resetting all four fields keeps values from an earlier successful load from
				// surviving a miss; the method then returns false.
				this.nFormGridColumnId = -1;
				this.nFormGridColumnEmployeeId = -1;
				this.sFormGridColumnPropertyName = null;
				this.sFormGridColumnPropertyValue = null;
				 
				bRet = false;
			}
			
			// The reader is closed before the QueryManager is disposed, since an open
			// SqlDataReader keeps its connection busy.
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
			XQueryManager.XQueryStatement xqStatement;
			// Only the column and employee ids are bound here, so the result holds one row per
			// stored property name.
			xqStatement = base.QueryManager.GetStatement(1411);
			//
			SqlDataAdapter adapt = new SqlDataAdapter(xqStatement.m_XQueryCommand);

			SqlParameter sqlParm = xqStatement.m_XQueryCommand.CreateParameter();
			sqlParm.ParameterName = "@FormGridColumnId";
			sqlParm.SqlDbType = SqlDbType.Int;
			sqlParm.Value = this.nFormGridColumnId;
			xqStatement.m_XQueryCommand.Parameters.Add(sqlParm);
			 
			sqlParm = xqStatement.m_XQueryCommand.CreateParameter();
			sqlParm.ParameterName = "@EmployeeId";
			sqlParm.SqlDbType = SqlDbType.Int;
			sqlParm.Value = this.nFormGridColumnEmployeeId;
			xqStatement.m_XQueryCommand.Parameters.Add(sqlParm);
			 
			SqlCommandBuilder sqlBuilder = new SqlCommandBuilder(adapt);

			//  Construct the DataSet object.
			DataSet ds = new DataSet();
			// Callers can reach the rows as ds.Tables["FormGridColumnState"]; Fill creates that
			// table even when no row matches.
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
			XQueryManager.XQueryStatement xqStatement;
			// Writes the current field values; a null property value is passed as a CLR null.
			xqStatement = base.QueryManager.GetStatement(1416);
			
			SqlParameter sqlParm = xqStatement.m_XQueryCommand.CreateParameter();
			sqlParm.ParameterName = "@FormGridColumnId";
			sqlParm.SqlDbType = SqlDbType.Int;
			sqlParm.Value = this.nFormGridColumnId;
			xqStatement.m_XQueryCommand.Parameters.Add(sqlParm);
			 
			sqlParm = xqStatement.m_XQueryCommand.CreateParameter();
			sqlParm.ParameterName = "@EmployeeId";
			sqlParm.SqlDbType = SqlDbType.VarChar;
			sqlParm.Value = this.nFormGridColumnEmployeeId;
			xqStatement.m_XQueryCommand.Parameters.Add(sqlParm);
			 
			sqlParm = xqStatement.m_XQueryCommand.CreateParameter();
			sqlParm.ParameterName = "@FormPropertyName";
			sqlParm.SqlDbType = SqlDbType.VarChar;
			sqlParm.Value = this.sFormGridColumnPropertyName;
			xqStatement.m_XQueryCommand.Parameters.Add(sqlParm);
			 			 
			sqlParm = xqStatement.m_XQueryCommand.CreateParameter();
			sqlParm.ParameterName = "@FormPropertyValue";
			sqlParm.SqlDbType = SqlDbType.VarChar;
			sqlParm.Value = this.sFormGridColumnPropertyValue;
			xqStatement.m_XQueryCommand.Parameters.Add(sqlParm);
			 
			// The affected row count is not checked, so a statement that changes nothing is not
			// reported.
			xqStatement.m_XQueryCommand.ExecuteNonQuery();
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
			// The arguments are copied into the fields before delegating, so afterwards the object
			// reflects what was stored.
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
			XQueryManager.XQueryStatement xqStatement;
			// Addresses the column by form, subform, grid and column names instead of an id; this
			// overload neither reads nor changes the object's fields.
			xqStatement = base.QueryManager.GetStatement(1417);
			//
			SqlParameter sqlParm = xqStatement.m_XQueryCommand.CreateParameter();
			sqlParm.ParameterName = "@FormName";
			sqlParm.SqlDbType = SqlDbType.VarChar;
			sqlParm.Value = formName;
			xqStatement.m_XQueryCommand.Parameters.Add(sqlParm);
			 
			sqlParm = xqStatement.m_XQueryCommand.CreateParameter();
			sqlParm.ParameterName = "@FormSubName";
			sqlParm.SqlDbType = SqlDbType.VarChar;
			sqlParm.Value = formSubname;
			xqStatement.m_XQueryCommand.Parameters.Add(sqlParm);
			 
			sqlParm = xqStatement.m_XQueryCommand.CreateParameter();
			sqlParm.ParameterName = "@FormGridName";
			sqlParm.SqlDbType = SqlDbType.VarChar;
			sqlParm.Value = formGridName;
			xqStatement.m_XQueryCommand.Parameters.Add(sqlParm);
			 
			sqlParm = xqStatement.m_XQueryCommand.CreateParameter();
			sqlParm.ParameterName = "@FormGridColumnName";
			sqlParm.SqlDbType = SqlDbType.VarChar;
			sqlParm.Value = formGridColumnName;
			xqStatement.m_XQueryCommand.Parameters.Add(sqlParm);
			 
			sqlParm = xqStatement.m_XQueryCommand.CreateParameter();
			sqlParm.ParameterName = "@EmployeeId";
			sqlParm.SqlDbType = SqlDbType.VarChar;
			sqlParm.Value = formGridEmployeeId;
			xqStatement.m_XQueryCommand.Parameters.Add(sqlParm);
			 
			sqlParm = xqStatement.m_XQueryCommand.CreateParameter();
			sqlParm.ParameterName = "@FormPropertyName";
			sqlParm.SqlDbType = SqlDbType.VarChar;
			sqlParm.Value = formPropertyName;
			xqStatement.m_XQueryCommand.Parameters.Add(sqlParm);
			 
			sqlParm = xqStatement.m_XQueryCommand.CreateParameter();
			sqlParm.ParameterName = "@FormPropertyValue";
			sqlParm.SqlDbType = SqlDbType.VarChar;
			sqlParm.Value = formPropertyValue;
			xqStatement.m_XQueryCommand.Parameters.Add(sqlParm);
			 
			xqStatement.m_XQueryCommand.ExecuteNonQuery();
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
