/*
 * Reads area records through named statements of the inherited QueryManager and holds one area row
 * in private fields. Each method fetches a statement by its QryStoreMan id, adds typed
 * SqlParameters to its command, runs it and disposes the query manager before returning. LoadById
 * uses the AreaId field as its key and overwrites every field from the first row, or resets them
 * when no row comes back. LoadAreaIdByName and GetAreaDS leave the fields untouched and return an
 * id or a DataSet instead. Missing values are -1 for ints and null for strings throughout.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using LORROLIO.Support;
using LORROLIO.Support.DataLayer;
using LORROLIO.Support.DataLayer.QueryManager;
using QueryManager = LORROLIO.Support.DataLayer.QueryManager;

namespace StoreManApp.DataLayer
{
	/// <summary>
	/// Summary description for the DlArea class.
	/// </summary>
	public class DlArea : DataObjectBaseForms
	{
		#region ' Attributes '

		/// <summary>
		/// Key read by LoadById; -1 means nothing is loaded, and LoadById replaces it with the
		/// row's AreaId or -1.
		/// </summary>
		private int			nAreaId;
		private int			nAreaTypeId;
		private string		sAreaName;
		/// <summary>
		/// -1 stands both for a NULL ParentAreaId and for nothing loaded, so the two cannot be told
		/// apart from this field.
		/// </summary>
		private int			nParentAreaId;
		private string		sIPUCountryCode;
		/// <summary>
		/// Kept as the raw string from the IsDeleted column; nothing in this class turns it into a
		/// bool.
		/// </summary>
		private string		sIsDeleted;

		#endregion


		#region ' Public methods '

		#region class constructor with initialisation of the attributes

		/// <summary>
		/// These starting values match what LoadById writes when no row is found, so a new object
		/// and a failed load look the same.
		/// </summary>
		public DlArea() : base ()
		{
			nAreaId = -1;
			nAreaTypeId = -1;
			sAreaName = null;
			nParentAreaId = -1;
			sIPUCountryCode = null;
			sIsDeleted = null;
		}

		#endregion

		#region class properties

		public int AreaId
		{
			set { nAreaId = value; }
			get { return nAreaId; }
		}
		public int AreaTypeId
		{
			set { nAreaTypeId = value; }
			get { return nAreaTypeId; }
		}
		public string AreaName
		{
			set { sAreaName = value; }
			get { return sAreaName; }
		}
		public int ParentAreaId
		{
			set { nParentAreaId = value; }
			get { return nParentAreaId; }
		}
		public string IPUCountryCode
		{
			set { sIPUCountryCode = value; }
			get { return sIPUCountryCode; }
		}
		public string IsDeleted
		{
			set { sIsDeleted = value; }
			get { return sIsDeleted; }
		}

		#endregion class properties

		#region public methods

		// *****************************************
		// public methods
		// *****************************************

		public bool LoadById ()
		{
			// Returns true when the statement yields a row and false otherwise; only the first row
			// is read and any further rows are ignored.
			bool retValue = true;

			QueryManager.XQueryManager.XQueryStatement statement = this.QueryManager.GetStatement ((int)QryStoreMan.QR_DLAREA_LOADBYID);
			
			SqlParameter sqlParameter = statement.m_XQueryCommand.CreateParameter ();
			sqlParameter.ParameterName = "@AreaId";
			sqlParameter.SqlDbType = SqlDbType.Int;
			sqlParameter.Value = nAreaId;
			statement.m_XQueryCommand.Parameters.Add (sqlParameter);

			// execute the query statement;
			SqlDataReader reader = statement.m_XQueryCommand.ExecuteReader();

			// Each column is checked for NULL by ordinal before its cast; an absent column name
			// makes GetOrdinal throw, and a column of another type makes the cast throw.
			if (reader.Read())
			{
				// bind columns to attribute fields
				if (reader.IsDBNull (reader.GetOrdinal ("AreaId")))
				{
					nAreaId = -1;
				}
				else
				{
					nAreaId = (int)reader["AreaId"];
				}
				if (reader.IsDBNull (reader.GetOrdinal ("AreaTypeId")))
				{
					nAreaTypeId = -1;
				}
				else
				{
					nAreaTypeId = (int)reader["AreaTypeId"];
				}
				if (reader.IsDBNull (reader.GetOrdinal ("AreaName")))
				{
					sAreaName = null;
				}
				else
				{
					sAreaName = (string)reader["AreaName"];
				}
				if (reader.IsDBNull (reader.GetOrdinal ("ParentAreaId")))
				{
					nParentAreaId = -1;
				}
				else
				{
					nParentAreaId = (int)reader["ParentAreaId"];
				}
				if (reader.IsDBNull (reader.GetOrdinal ("IPUCountryCode")))
				{
					sIPUCountryCode = null;
				}
				else
				{
					sIPUCountryCode = (string)reader["IPUCountryCode"];
				}
				if (reader.IsDBNull (reader.GetOrdinal ("IsDeleted")))
				{
					sIsDeleted = null;
				}
				else
				{
					sIsDeleted = (string)reader["IsDeleted"];
				}
				retValue =  true;
			}
			else
			{
				// With no row every field is reset, the AreaId key included, so after a failed
				// load AreaId reads -1 rather than the id that was asked for.
				nAreaId = -1;
				nAreaTypeId = -1;
				sAreaName = null;
				nParentAreaId = -1;
				sIPUCountryCode = null;
				sIsDeleted = null;
				retValue =  false;
			}

			// The reader is closed before the query manager is disposed.
			reader.Close ();
			this.QueryManager.Dispose ();

			return retValue;
		}
		#region LoadAreaIdByName

		/// <summary>
		/// Method to get the Area.Id, given Area.Name.
		/// </summary>
		/// <param name="AreaName">The area.Name.</param>
		/// <returns>The area.Id</returns>
		public int LoadAreaIdByName (string AreaName)
		{
			QueryManager.XQueryManager.XQueryStatement statement;
			SqlParameter				sqlParameter;
			SqlDataReader				reader;
			// -1 is returned both when no row matches and when the first row's AreaId is NULL; the
			// object's own fields are never changed here.
			int							retValue = -1;

			statement = this.QueryManager.GetStatement ((int)QryStoreMan.QR_DLAREA_LOADAREAIDBYNAME);
			
			sqlParameter = statement.m_XQueryCommand.CreateParameter ();
			sqlParameter.ParameterName = "@AreaName";
			sqlParameter.SqlDbType = SqlDbType.VarChar;
			sqlParameter.Value = AreaName;
			statement.m_XQueryCommand.Parameters.Add (sqlParameter);

			reader = statement.m_XQueryCommand.ExecuteReader();

			if (reader.Read())
			{
				if (!reader.IsDBNull (reader.GetOrdinal ("AreaId")))
				{
					retValue = (int)reader["AreaId"];
				}
			}

			reader.Close ();
			this.QueryManager.Dispose ();

			return retValue;
		}

		#endregion LoadAreaIdByName


		#region GetAreaDS

		/// <summary>
		/// Method to Load the Area DataSet.
		/// </summary>
		/// <returns>DataSet with Area</returns>
		public DataSet GetAreaDS (bool IncludeDeleteds)
		{
			QueryManager.XQueryManager.XQueryStatement statement;
			SqlParameter				sqlParameter;
			DataSet						dataSet;
			SqlDataAdapter				dataAdapter;

			statement = this.QueryManager.GetStatement ((int)QryStoreMan.QR_DLAREA_GETAREADS);
			
			sqlParameter = statement.m_XQueryCommand.CreateParameter ();
			sqlParameter.ParameterName = "@IncludeDeleteds";
			sqlParameter.SqlDbType = SqlDbType.Char;
			// The flag is sent as a single char, 'T' for true and 'F' for false.
			if (IncludeDeleteds)
			{
				sqlParameter.Value = 'T';
			}
			else
			{
				sqlParameter.Value = 'F';
			}
			statement.m_XQueryCommand.Parameters.Add (sqlParameter);

			// Create the DataAdapter & DataSet.
			dataAdapter = new SqlDataAdapter (statement.m_XQueryCommand);
				
			SqlCommandBuilder areaCB = new SqlCommandBuilder (dataAdapter);
				
			dataSet = new DataSet ();
			
			// Set the DataSetName.
			dataSet.DataSetName = "Area";
				
			// Fill builds the table "Area" inside the DataSet "Area" from whatever columns the
			// statement returns, opening and closing the connection itself if it finds it closed.
			dataAdapter.Fill(dataSet, "Area");

			this.QueryManager.Dispose();

			// The DataSet is disconnected and keeps its rows after the query manager has been
			// disposed.
			return dataSet;
		}

		#endregion GetAreaDS

		#endregion public methods

		#endregion ' Public methods '

		#region ' Private methods '

		#endregion private methods

	}	// class DlArea
}	// namespace StoreManApp.DataLayer
