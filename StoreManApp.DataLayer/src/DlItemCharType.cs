using System;
using System.Data;
using System.Data.SqlClient;
using LORROLIO.Support.DataLayer;
using LORROLIO.Support.DataLayer.QueryManager;
using XQueryStatement = LORROLIO.Support.DataLayer.QueryManager.XQueryManager.XQueryStatement;

namespace StoreManApp.DataLayer
{
	public class DlItemCharType : DataObjectBaseForms
	{
		// used for SELECT, DELETE, UPDATE
		private int nItemId;
		private int nCharTypeId;
		private int nSequence;
		private string sIsDeleted;

		public DlItemCharType()
		{
			nItemId = -1;
			nCharTypeId = -1;
			nSequence = -1;

			sIsDeleted = null;
		}
		#region

		public int ItemId
		{
			get { return nItemId;	}
			set	{ nItemId = value; }
		}
		public int CharTypeId
		{
			get { return nCharTypeId;	}
			set	{ nCharTypeId = value; }
		}
		public int Sequence
		{
			get { return nSequence;	}
			set	{ nSequence = value; }
		}
 
		public string IsDeleted
		{
			get { return sIsDeleted; }
			set	{ sIsDeleted = value; }
		}

		#endregion

		/// <class>DlItemCharType</class>
		/// <method>GetCharTypeOfSequence</method>
		/// <stereotype>service</stereotype>
		public bool GetCharTypeOfSequence()
		{
			bool bFound = true;
			// Get statement.Custom_Type
			XQueryStatement objStmt = QueryManager.GetStatement(1122);
	
			SqlParameter sqlparam = objStmt.m_XQueryCommand.CreateParameter();
			sqlparam.ParameterName = "@ItemId";
			sqlparam.SqlDbType = System.Data.SqlDbType.Int;
			sqlparam.Value = nItemId;
			objStmt.m_XQueryCommand.Parameters.Add( sqlparam );

			sqlparam = objStmt.m_XQueryCommand.CreateParameter();
			sqlparam.ParameterName = "@Sequence";
			sqlparam.SqlDbType = System.Data.SqlDbType.Int;
			sqlparam.Value = nSequence;
			objStmt.m_XQueryCommand.Parameters.Add( sqlparam );

			// Execute Reader
			SqlDataReader reader = objStmt.m_XQueryCommand.ExecuteReader();
			
			// Read one result.
			if( reader.Read() ) // Found
			{
				if( reader.IsDBNull( reader.GetOrdinal("ItemId")) == true )
				{
					nItemId = -1;
				}
				else
				{
					nItemId = (int) reader["ItemId"];
				}
				if( reader.IsDBNull( reader.GetOrdinal("CharTypeId")) == true )
				{
					nCharTypeId = -1;
				}
				else
				{
					nCharTypeId = (int) reader["CharTypeId"];
				}
				if( reader.IsDBNull( reader.GetOrdinal("Sequence")) == true )
				{
					nSequence = -1;
				}
				else
				{
					nSequence = (int) reader["Sequence"];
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
				nItemId = -1;
				nCharTypeId = -1;
				nSequence = -1;
 
				sIsDeleted = null;
				bFound = false;
			}

			// Check if another one is read...
			if(reader.Read()) 
			{
				System.Windows.Forms.MessageBox.Show("Data may not be shown in the way you intended.\nPositions are double filled. Random choice is applied.");
			}

			// close reader
			reader.Close();
			// Close SqlObjects
			QueryManager.Dispose();
			return bFound;
		}

		/// <summary>
		/// Load a ItemCharType by the ItemId and CharTypeId.
		/// </summary>
		/// <returns>bool. True if found, False if not found</returns>
		/// <class>DlItemCharType</class>
		/// <method>LoadById</method>
		/// <stereotype>service</stereotype>
		public bool LoadById()
		{
			bool bFound = true;
			// Get statement.Custom_Type
			XQueryStatement objStmt = QueryManager.GetStatement(1121);

			// Fill the CommandParameter.
			SqlParameter sqlparam = objStmt.m_XQueryCommand.CreateParameter();
			sqlparam.ParameterName = "@ItemId";
			sqlparam.SqlDbType = System.Data.SqlDbType.Int;
			sqlparam.Value = nItemId;
			objStmt.m_XQueryCommand.Parameters.Add( sqlparam );

			sqlparam = objStmt.m_XQueryCommand.CreateParameter();
			sqlparam.ParameterName = "@CharTypeId";
			sqlparam.SqlDbType = System.Data.SqlDbType.Int;
			sqlparam.Value = nCharTypeId;
			objStmt.m_XQueryCommand.Parameters.Add( sqlparam );

			// Execute Reader
			SqlDataReader reader = objStmt.m_XQueryCommand.ExecuteReader();
			
			// Read one result.
			if( reader.Read() ) // Found
			{
				if( reader.IsDBNull( reader.GetOrdinal("ItemId")) == true )
				{
					nItemId = -1;
				}
				else
				{
					nItemId = (int) reader["ItemId"];
				}
				if( reader.IsDBNull( reader.GetOrdinal("CharTypeId")) == true )
				{
					nCharTypeId = -1;
				}
				else
				{
					nCharTypeId = (int) reader["CharTypeId"];
				}
				if( reader.IsDBNull( reader.GetOrdinal("Sequence")) == true )
				{
					nSequence = -1;
				}
				else
				{
					nSequence = (int) reader["Sequence"];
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
				nItemId = -1;
				nCharTypeId = -1;
				nSequence = -1;
 
				sIsDeleted = null;
				bFound = false;
			}

			// close reader
			reader.Close();
			// Close SqlObjects
			QueryManager.Dispose();
			return bFound;
		}

		/// <returns>DataSet containing the item charTypes sorted by Sequence, 
		/// EMPTY if not found.</returns>
		/// <class>DlItemCharType</class>
		/// <method>GetItemCharTypesBySkuLanguage</method>
		/// <stereotype>service</stereotype>
		public DataSet GetItemCharTypesBySkuLanguage(int SkuId, int LanguageId)
		{
			nItemId = ItemId;

			// Get statement.Custom_Type
			XQueryStatement objStmt = QueryManager.GetStatement(1129);

			// Fill the CommandParameter.
			SqlParameter sqlparam = objStmt.m_XQueryCommand.CreateParameter();
			sqlparam.ParameterName = "@SkuId";
			sqlparam.SqlDbType = System.Data.SqlDbType.Int;
			sqlparam.Value = SkuId;
			objStmt.m_XQueryCommand.Parameters.Add( sqlparam );

			sqlparam = objStmt.m_XQueryCommand.CreateParameter();
			sqlparam.ParameterName = "@LanguageId";
			sqlparam.SqlDbType = System.Data.SqlDbType.Int;
			sqlparam.Value = LanguageId;
			objStmt.m_XQueryCommand.Parameters.Add( sqlparam );

			// Create a DataAdapter
			// Give the queyCommand to the adapter and create a commandBuilder.
			SqlDataAdapter da = new SqlDataAdapter(objStmt.m_XQueryCommand);
			SqlCommandBuilder cmBuilder = new SqlCommandBuilder(da);	
 
			DataSet ds = new DataSet();
			ds.DataSetName="ItemCharTypeDesc";		

			// Fill the DataSet.
			da.Fill(ds,"ItemCharTypeDesc");
			// Close the DataAdapter
			da.Dispose();
		
			// Close SqlObjects
			QueryManager.Dispose();
			return ds;
		}

		/// <returns>DataSet containing the item charTypes sorted by Sequence, 
		/// EMPTY if not found.</returns>
		/// <class>DlItemCharType</class>
		/// <method>GetItemCharTypesByItemLanguage</method>
		/// <stereotype>service</stereotype>
		public DataSet GetItemCharTypesByItemLanguage(int ItemId, int LanguageId)
		{
			nItemId = ItemId;

			// Get statement.Custom_Type
			XQueryStatement objStmt = QueryManager.GetStatement(1123);

			// Fill the CommandParameter.
			SqlParameter sqlparam = objStmt.m_XQueryCommand.CreateParameter();
			sqlparam.ParameterName = "@ItemId";
			sqlparam.SqlDbType = System.Data.SqlDbType.Int;
			sqlparam.Value = ItemId;
			objStmt.m_XQueryCommand.Parameters.Add( sqlparam );

			sqlparam = objStmt.m_XQueryCommand.CreateParameter();
			sqlparam.ParameterName = "@LanguageId";
			sqlparam.SqlDbType = System.Data.SqlDbType.Int;
			sqlparam.Value = LanguageId;
			objStmt.m_XQueryCommand.Parameters.Add( sqlparam );

			// Create a DataAdapter
			// Give the queyCommand to the adapter and create a commandBuilder.
			SqlDataAdapter da = new SqlDataAdapter(objStmt.m_XQueryCommand);
			SqlCommandBuilder cmBuilder = new SqlCommandBuilder(da);	
 
			DataSet ds = new DataSet();
			ds.DataSetName="ItemCharTypeDesc";		

			// Fill the DataSet.
			da.Fill(ds,"ItemCharTypeDesc");
			// Close the DataAdapter
			da.Dispose();
		
			// Close SqlObjects
			QueryManager.Dispose();
			return ds;
		}

		/// <returns>DataSet containing the item charValues sorted by Sequence, EMPTY if not found.</returns>
		/// <class>DlItemCharType</class>
		/// <method>GetCharValuesByCharType</method>
		/// <stereotype>service</stereotype>
		public DataSet GetCharValuesByCharType(int nnCharTypeId)
		{
			// Get statement.
			XQueryStatement objStmt = QueryManager.GetStatement(1135);
	
			// Fill the CommandParameter.
			SqlParameter sqlparam = objStmt.m_XQueryCommand.CreateParameter();
			sqlparam.ParameterName = "@CharTypeId";
			sqlparam.SqlDbType = System.Data.SqlDbType.Int;
			sqlparam.Value = nnCharTypeId;
			objStmt.m_XQueryCommand.Parameters.Add( sqlparam );

			// Create a DataAdapter
			// Give the queyCommand to the adapter and create a commandBuilder.
			SqlDataAdapter da = new SqlDataAdapter(objStmt.m_XQueryCommand);
			SqlCommandBuilder cmBuilder = new SqlCommandBuilder(da);	
 
			DataSet ds = new DataSet();
			ds.DataSetName="CharValueOfType";		

			// Fill the DataSet.
			da.Fill(ds,"CharValueOfType");
			// Close the DataAdapter
			da.Dispose();
		
			// Close SqlObjects
			QueryManager.Dispose();
			return ds;
		}

		/// <returns>DataSet containing the item charValues sorted by Sequence, EMPTY if not found.</returns>
		/// <class>DlItemCharType</class>
		/// <method>GetCharValuesOfItemByItemCharType</method>
		/// <stereotype>service</stereotype>
		public DataSet GetCharValuesOfItemByItemCharType(int nnItemId, int nnCharTypeId)
		{
			nItemId = nnItemId;
			// Get statement.
			XQueryStatement objStmt = QueryManager.GetStatement(1125);

			// Fill the CommandParameter.
			SqlParameter sqlparam = objStmt.m_XQueryCommand.CreateParameter();
			sqlparam.ParameterName = "@ItemId";
			sqlparam.SqlDbType = System.Data.SqlDbType.Int;
			sqlparam.Value = ItemId;
			objStmt.m_XQueryCommand.Parameters.Add( sqlparam );

			sqlparam = objStmt.m_XQueryCommand.CreateParameter();
			sqlparam.ParameterName = "@CharTypeId";
			sqlparam.SqlDbType = System.Data.SqlDbType.Int;
			sqlparam.Value = nnCharTypeId;
			objStmt.m_XQueryCommand.Parameters.Add( sqlparam );

			// Create a DataAdapter
			// Give the queyCommand to the adapter and create a commandBuilder.
			SqlDataAdapter da = new SqlDataAdapter(objStmt.m_XQueryCommand);
			SqlCommandBuilder cmBuilder = new SqlCommandBuilder(da);
		
			DataSet ds = new DataSet();
			ds.DataSetName="ItemCharValueOfType";		

			// Fill the DataSet.
			da.Fill(ds,"ItemCharValueOfType");
			// Close the DataAdapter
			da.Dispose();
				
			// Close SqlObjects
			QueryManager.Dispose();
			return ds;

		}

		/// <summary>
		/// Update the dlItemCharType object by using the key (ItemId, CharTypeId)
		/// </summary>
		/// <returns>bool. True if updated, False if not updated</returns>
		/// <class>DlItemCharType</class>
		/// <method>UpdateByKey</method>
		/// <stereotype>service</stereotype>
		public bool UpdateByKey()
		{
			// Get statement.
			XQueryStatement objStmt = QueryManager.GetStatement(1126);

			// Fill query command parameters.
			SqlParameter sqlparam = objStmt.m_XQueryCommand.CreateParameter();
			sqlparam.ParameterName = "@ItemId";
			sqlparam.SqlDbType = System.Data.SqlDbType.Int;
			sqlparam.Value = ItemId;
			objStmt.m_XQueryCommand.Parameters.Add( sqlparam );

			sqlparam = objStmt.m_XQueryCommand.CreateParameter();
			sqlparam.ParameterName = "@CharTypeId";
			sqlparam.SqlDbType = System.Data.SqlDbType.Int;
			sqlparam.Value = CharTypeId;
			objStmt.m_XQueryCommand.Parameters.Add( sqlparam );

			sqlparam = objStmt.m_XQueryCommand.CreateParameter();
			sqlparam.ParameterName = "@Sequence";
			sqlparam.SqlDbType = System.Data.SqlDbType.Int;
			sqlparam.Value = Sequence;
			objStmt.m_XQueryCommand.Parameters.Add( sqlparam );
			
			// Execute the query.
			int updatevalue = objStmt.m_XQueryCommand.ExecuteNonQuery();

			// Close SqlObjects
			QueryManager.Dispose();

			// Return whether the ItemCharType is updated or not
			return (updatevalue > 0);
		}
	}
}
