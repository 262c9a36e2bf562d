/*
 * Holds one inventory row, plus its status and reason lookup values, in private fields and runs
 * the inventory statements of the inherited QueryManager: loading by id, listing, creating,
 * counting and adding blocks, browsing and single-column updates. Each method takes a statement by
 * its QryStoreMan id, or executes one directly, binds typed SqlParameters, runs it and disposes
 * the query manager before returning. Most lookups and updates key on the InventoryId field, so a
 * caller sets it, loads or creates the inventory first. AddInventoryBlocks and TestInitInventory
 * take the id as an argument instead. -1, null and DateTime.MinValue mark missing values, and
 * several queries turn -1 ids into DBNull parameters.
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
	/// Business Object Class for the Inventory table.
	/// </summary>
	public class DlInventory : DataObjectBaseForms
	{
		#region ' Attributes and constants '

		/// <summary>
		/// Key used by LoadById, the Update methods, HasBlocksOpen, GetBlockCount, GetStatusList,
		/// GetBlockCountInfo and GetNextInventory; CreateInventory fills it from the new row.
		/// </summary>
		private int				nInventoryId;
		private int				nStatusId;
		private string			sInventoryDesc;
		private DateTime		dtCreationDate;
		private int				nInventoryNr;
		/// <summary>
		/// Raw "T"/"F" form of the info-only flag; both property setters keep it in step with
		/// isForInfoOnlyBool, but LoadById fills each from its own column.
		/// </summary>
		private string			sIsForInfoOnly;
		private int				nUserIdManager;
		private int				nInventoryReasonId;
		private string			sIsDeleted;
		/// <summary>
		/// Read-only to callers; only LoadById sets it, from the CurrentStoreId column.
		/// </summary>
		private int				currentStoreId;
		/// <summary>
		/// Inventory number as text from the database, filled by LoadById from InventoryNrCooked
		/// and by CreateInventory from UIInventoryNr.
		/// </summary>
		private string			inventoryNrCooked;
		private bool			isForInfoOnlyBool;
		private string			statusSystemCode;			// " sub-SELECT
		private string			statusDesc;					// " sub-SELECT
		private int				languageId;
		private string			inventoryReasonSystemCode;	// " sub-SELECT
		private string			inventoryReasonDesc;		// " sub-SELECT


		/// <summary>
		/// GetNextInventory sends Next as "Next" and every other value, Previous included, as
		/// "Prev".
		/// </summary>
		public enum InventoryBrowseDirections
		{
			Next,
			Previous
		};

		#endregion

		#region ' Public methods '

		#region class constructor with initialisation of the attributes

		/// <summary>
		/// These starting values equal those LoadById writes when no row is found, so a new object
		/// and a failed load look the same.
		/// </summary>
		public DlInventory() : base ()
		{
			nInventoryId = -1;
			nStatusId = -1;
			sInventoryDesc = null;
			dtCreationDate = DateTime.MinValue;
			nInventoryNr = -1;
			sIsForInfoOnly = null;
			nUserIdManager = -1;
			nInventoryReasonId = -1;
			sIsDeleted = null;
			languageId = 1043;
			statusDesc = string.Empty;
			statusSystemCode = string.Empty;
			this.isForInfoOnlyBool = false;
			this.inventoryNrCooked = string.Empty;
			this.currentStoreId = -1;
			this.inventoryReasonSystemCode = string.Empty;
			this.inventoryReasonDesc = string.Empty;
		}

		#endregion

		#region class properties
		/// <summary>
		/// The lookup properties are read-only; their fields change only in LoadById, and
		/// inventoryNrCooked also in CreateInventory.
		/// </summary>
		public string InventoryReasonSystemCode
		{
			get { return inventoryReasonSystemCode; }
		}
		public string InventoryReasonDesc
		{
			get { return inventoryReasonDesc; }
		}
		public int CurrentStoreId
		{
			get { return currentStoreId; }
		}

		public string InventoryNrCooked
		{
			get { return inventoryNrCooked; }
		}

		/// <summary>
		/// Setting the bool also writes sIsForInfoOnly as "T" or "F", so CreateInventory and
		/// UpdateForInfoOnly see the change.
		/// </summary>
		public bool IsForInfoOnlyBool
		{
			get	{ return isForInfoOnlyBool; }
			set
				{ 
					this.isForInfoOnlyBool = value;
					if (this.isForInfoOnlyBool)
					{
						sIsForInfoOnly =  "T";
					}
					else
					{
						sIsForInfoOnly = "F";
					}
				}
		}
		
		public string StatusSystemCode
		{
			get { return statusSystemCode; }
		}

		public string StatusDesc
		{
			get { return statusDesc; }
		}

		public int LanguageId
		{
			set { languageId = value; }
			get { return languageId; }
		}

		public int InventoryId
		{
			set { nInventoryId = value; }
			get { return nInventoryId; }
		}
		public int StatusId
		{
			set { nStatusId = value; }
			get { return nStatusId; }
		}
		public string InventoryDesc
		{
			set { sInventoryDesc = value; }
			get { return sInventoryDesc; }
		}
		public DateTime CreationDate
		{
			set { dtCreationDate = value; }
			get { return dtCreationDate; }
		}
		public int InventoryNr
		{
			set { nInventoryNr = value; }
			get { return nInventoryNr; }
		}
		public string IsForInfoOnly
		{
			set 
			{ 
				sIsForInfoOnly = value;
				// The check is case-sensitive: only exactly "T" makes the bool true, while "t",
				// "F", null or anything else makes it false.
				if ("T".Equals(this.sIsForInfoOnly))
				{
					this.isForInfoOnlyBool = true;
				}
				else
				{
					this.isForInfoOnlyBool = false;
				}
			}
			get { return sIsForInfoOnly; }
		}
		public int UserIdManager
		{
			set { nUserIdManager = value; }
			get { return nUserIdManager; }
		}
		public int InventoryReasonId
		{
			set { nInventoryReasonId = value; }
			get { return nInventoryReasonId; }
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
		#region public method LoadById

		public bool LoadById ()
		{
			// Returns true and overwrites every loaded field from the first row when the statement
			// yields one; otherwise resets them all, the InventoryId key included, and returns
			// false.
			bool retValue = true;

			QueryManager.XQueryManager.XQueryStatement statement = this.QueryManager.GetStatement ((int)QryStoreMan.QR_DLINVENTORY_LOADBYID);
			
			SqlParameter sqlParameter = statement.m_XQueryCommand.CreateParameter ();
			sqlParameter.ParameterName = "@InventoryId";
			sqlParameter.SqlDbType = SqlDbType.Int;
			sqlParameter.Value = nInventoryId;
			statement.m_XQueryCommand.Parameters.Add (sqlParameter);

			// Besides the key, LanguageId is the only input to this statement.
			sqlParameter = statement.m_XQueryCommand.CreateParameter ();
			sqlParameter.ParameterName = "@LanguageId";
			sqlParameter.SqlDbType = SqlDbType.Int;
			sqlParameter.Value = languageId;
			statement.m_XQueryCommand.Parameters.Add (sqlParameter);

			// execute the query statement;
			SqlDataReader reader = statement.m_XQueryCommand.ExecuteReader();

			// Fields are assigned directly rather than through the properties, so the
			// IsForInfoOnly string and IsForInfoOnlyBool come from two separate columns and will
			// differ if the data does.
			if (reader.Read())
			{
				// bind columns to attribute fields
				if (reader.IsDBNull (reader.GetOrdinal ("InventoryId")))
				{
					nInventoryId = -1;
				}
				else
				{
					nInventoryId = (int)reader["InventoryId"];
				}
				if (reader.IsDBNull (reader.GetOrdinal ("StatusId")))
				{
					nStatusId = -1;
				}
				else
				{
					nStatusId = (int)reader["StatusId"];
				}
				if (reader.IsDBNull (reader.GetOrdinal ("InventoryDesc")))
				{
					sInventoryDesc = null;
				}
				else
				{
					sInventoryDesc = (string)reader["InventoryDesc"];
				}
				if (reader.IsDBNull (reader.GetOrdinal ("CreationDate")))
				{
					dtCreationDate = DateTime.MinValue;
				}
				else
				{
					dtCreationDate = (DateTime)reader["CreationDate"];
				}
				if (reader.IsDBNull (reader.GetOrdinal ("InventoryNr")))
				{
					nInventoryNr = -1;
				}
				else
				{
					nInventoryNr = (int)reader["InventoryNr"];
				}
				if (reader.IsDBNull (reader.GetOrdinal ("IsForInfoOnly")))
				{
					sIsForInfoOnly = null;
				}
				else
				{
					sIsForInfoOnly = (string)reader["IsForInfoOnly"];
				}
				if (reader.IsDBNull (reader.GetOrdinal ("UserIdManager")))
				{
					nUserIdManager = -1;
				}
				else
				{
					nUserIdManager = (int)reader["UserIdManager"];
				}
				if (reader.IsDBNull (reader.GetOrdinal ("InventoryReasonId")))
				{
					nInventoryReasonId = -1;
				}
				else
				{
					nInventoryReasonId = (int)reader["InventoryReasonId"];
				}
				if (reader.IsDBNull (reader.GetOrdinal ("IsDeleted")))
				{
					sIsDeleted = null;
				}
				else
				{
					sIsDeleted = (string)reader["IsDeleted"];
				}
				if (reader.IsDBNull (reader.GetOrdinal ("CurrentStoreId")))
				{
					this.currentStoreId = -1;
				}
				else
				{
					this.currentStoreId = (int)reader["CurrentStoreId"];
				}
				// On a found row a NULL text column gives null, while the constructor and the
				// no-row branch use string.Empty, so callers testing these strings must handle
				// both.
				if (reader.IsDBNull (reader.GetOrdinal ("InventoryNrCooked")))
				{
					inventoryNrCooked = null;
				}
				else 
				{
					this.inventoryNrCooked = (string)reader["InventoryNrCooked"];
				}
				if (reader.IsDBNull (reader.GetOrdinal ("IsForInfoOnlyBit")))
				{
					this.isForInfoOnlyBool = false;
				}
				else
				{
					// IsForInfoOnlyBit must come back as a SQL bit for this bool cast to succeed.
					this.isForInfoOnlyBool = (bool)reader["IsForInfoOnlyBit"];
				}
				if (reader.IsDBNull (reader.GetOrdinal ("StatusSystemCode")))
				{
					this.statusSystemCode = null;
				}
				else
				{
					this.statusSystemCode = (string)reader["StatusSystemCode"];
				}
				if (reader.IsDBNull (reader.GetOrdinal ("StatusDesc")))
				{
					this.statusDesc = null;
				}
				else
				{
					this.statusDesc = (string)reader["StatusDesc"];
				}
				if (reader.IsDBNull (reader.GetOrdinal ("InventoryReasonSystemCode")))
				{
					this.inventoryReasonSystemCode = null;
				}
				else
				{
					this.inventoryReasonSystemCode = (string)reader["InventoryReasonSystemCode"];
				}
				if (reader.IsDBNull (reader.GetOrdinal ("InventoryReasonDesc")))
				{
					this.inventoryReasonDesc = null;
				}
				else
				{
					this.inventoryReasonDesc = (string)reader["InventoryReasonDesc"];
				}
				retValue =  true;
			}
			else
			{
				nInventoryId = -1;
				nStatusId = -1;
				sInventoryDesc = null;
				dtCreationDate = DateTime.MinValue;
				nInventoryNr = -1;
				sIsForInfoOnly = null;
				nUserIdManager = -1;
				nInventoryReasonId = -1;
				sIsDeleted = null;
				this.statusDesc = string.Empty;
				this.statusSystemCode = string.Empty;
				this.isForInfoOnlyBool = false;
				this.inventoryNrCooked = string.Empty;
				this.currentStoreId = -1;
				this.inventoryReasonSystemCode = string.Empty;
				this.inventoryReasonDesc = string.Empty;
				retValue =  false;
			}

			// The reader is closed before the query manager is disposed.
			reader.Close ();
			this.QueryManager.Dispose ();

			return retValue;
		}

		#endregion public method LoadById

		public DataSet GetStatusList()
		{
			QueryManager.XQueryManager.XQueryStatement statement = this.QueryManager.GetStatement ((int)QryStoreMan.QR_DLINVENTORY_STATUSLIST);
			
			SqlParameter sqlParameter = statement.m_XQueryCommand.CreateParameter ();
			sqlParameter.ParameterName = "@InventoryId";
			sqlParameter.SqlDbType = SqlDbType.Int;
			// An InventoryId of -1 means nothing is loaded and is sent as DBNull rather than -1.
			if (this.InventoryId == -1)
			{
				sqlParameter.Value = System.DBNull.Value;
			}
			else
			{
				sqlParameter.Value = this.InventoryId;
			}
			statement.m_XQueryCommand.Parameters.Add (sqlParameter);

			SqlDataAdapter dataAdapter = new SqlDataAdapter (statement.m_XQueryCommand);
				
			SqlCommandBuilder statusListCB = new SqlCommandBuilder (dataAdapter);
				
			DataSet myDataSet = new DataSet ();
			
			// Set the DataSetName.
			myDataSet.DataSetName = "InventoryStatus";
				
			dataAdapter.Fill(myDataSet, "InventoryStatus");

			// The adapter is disposed before the query manager; the filled DataSet stays usable
			// because it holds its rows in memory.
			dataAdapter.Dispose();
			this.QueryManager.Dispose();

			return myDataSet;
		}

		public DataSet GetBlockCountInfo()
		{
			QueryManager.XQueryManager.XQueryStatement statement = this.QueryManager.GetStatement ((int)QryStoreMan.QR_DLINVENTORY_GETBLOCKCNTINFO);
			
			SqlParameter sqlParameter = statement.m_XQueryCommand.CreateParameter ();
			sqlParameter.ParameterName = "@InventoryId";
			sqlParameter.SqlDbType = SqlDbType.Int;
			// Same -1 to DBNull rule as GetStatusList; the rows land in the table
			// "InventoryBlocks".
			if (this.InventoryId == -1)
			{
				sqlParameter.Value = System.DBNull.Value;
			}
			else
			{
				sqlParameter.Value = this.InventoryId;
			}
			statement.m_XQueryCommand.Parameters.Add (sqlParameter);

			SqlDataAdapter dataAdapter = new SqlDataAdapter (statement.m_XQueryCommand);
				
			SqlCommandBuilder statusListCB = new SqlCommandBuilder (dataAdapter);
				
			DataSet myDataSet = new DataSet ();
			
			// Set the DataSetName.
			myDataSet.DataSetName = "InventoryBlocks";
				
			dataAdapter.Fill(myDataSet, "InventoryBlocks");

			dataAdapter.Dispose();
			this.QueryManager.Dispose();

			return myDataSet;
		}

		/// <summary>
		/// Method to find inventories by a certain criteria.
		/// </summary>
		/// <param name="crits">The definition of the searchcriteria</param>
		/// <returns>A dataset with inventories</returns>
		public DataSet GetInventoryListByCriteria(DlInventorySelectionCriteria crits)
		{
				
			// crits must not be null, since its properties are read directly.
			QueryManager.XQueryManager.XQueryStatement statement = this.QueryManager.GetStatement ((int)QryStoreMan.QR_DLINVENTORY_GETINVENTORYLISTBYCRITERIA);
			
			SqlParameter sqlParameter = statement.m_XQueryCommand.CreateParameter ();
			sqlParameter.ParameterName = "@InventoryNr";
			sqlParameter.SqlDbType = SqlDbType.Int;
			// -1, the default in DlInventorySelectionCriteria, leaves the number out by sending
			// DBNull.
			if (crits.InventoryNumber == -1)
			{
				sqlParameter.Value = System.DBNull.Value;
			}
			else
			{
				sqlParameter.Value = crits.InventoryNumber;
			}
			statement.m_XQueryCommand.Parameters.Add (sqlParameter);

			sqlParameter = statement.m_XQueryCommand.CreateParameter ();
			sqlParameter.ParameterName = "@FromDate";
			sqlParameter.SqlDbType = SqlDbType.DateTime;
			// FromDate and StatusGroupCode go unchanged; when the caller sets nothing, the
			// criteria defaults are the current time and "SelectInventory".
			sqlParameter.Value = crits.FromDate;
			statement.m_XQueryCommand.Parameters.Add (sqlParameter);

			sqlParameter = statement.m_XQueryCommand.CreateParameter ();
			sqlParameter.ParameterName = "@StatusGroupCode";
			sqlParameter.SqlDbType = SqlDbType.VarChar;
			sqlParameter.Value = crits.StatusGroupCode;
			statement.m_XQueryCommand.Parameters.Add (sqlParameter);

			sqlParameter = statement.m_XQueryCommand.CreateParameter ();
			sqlParameter.ParameterName = "@StatusSystemCode";
			sqlParameter.SqlDbType = SqlDbType.VarChar;
			// A null status code and an empty one are both sent as DBNull.
			if (crits.StatusSystemCode == null || crits.StatusSystemCode == string.Empty)
			{
				sqlParameter.Value = System.DBNull.Value;
			}
			else
			{
				sqlParameter.Value = crits.StatusSystemCode;
			}
			statement.m_XQueryCommand.Parameters.Add (sqlParameter);

			SqlDataAdapter dataAdapter = new SqlDataAdapter (statement.m_XQueryCommand);
				
			SqlCommandBuilder statusListCB = new SqlCommandBuilder (dataAdapter);
				
			DataSet myDataSet = new DataSet ();
			
			// Set the DataSetName.
			myDataSet.DataSetName = "Inventory";
				
			dataAdapter.Fill(myDataSet, "Inventory");

			dataAdapter.Dispose();
			this.QueryManager.Dispose();

			return myDataSet;
		}

		public bool CreateInventory(ref int numblocks)
		{
			// numblocks goes in as @Blocks and, when a row comes back, is overwritten with its
			// NumBlocks; InventoryId and InventoryNrCooked come from the same row. With no row the
			// method returns false and leaves numblocks and the fields unchanged.
			bool retValue = true;
		
			QueryManager.XQueryManager.XQueryStatement statement = this.QueryManager.GetStatement ((int)QryStoreMan.QR_DLINVENTORY_CREATEINVENTORY);
			
			SqlParameter sqlParameter = statement.m_XQueryCommand.CreateParameter ();
			sqlParameter.ParameterName = "@Descr";
			sqlParameter.SqlDbType = SqlDbType.VarChar;
			// Null and empty descriptions are both sent as DBNull.
			if (this.InventoryDesc == null || this.InventoryDesc.Length == 0)
			{
				sqlParameter.Value = System.DBNull.Value;
			}
			else
			{
				sqlParameter.Value = this.InventoryDesc;
			}
			statement.m_XQueryCommand.Parameters.Add (sqlParameter);

 
			sqlParameter = statement.m_XQueryCommand.CreateParameter ();
			sqlParameter.ParameterName = "@IsForInfoOnly";
			sqlParameter.SqlDbType = SqlDbType.VarChar;
			// Only exactly "T" is sent as "T"; null or any other value, such as "t" or "X", is
			// sent as "F".
			if (this.IsForInfoOnly != null && this.IsForInfoOnly == "T")
			{
				sqlParameter.Value = IsForInfoOnly;
			}
			else
			{
				sqlParameter.Value = "F";
			}
			statement.m_XQueryCommand.Parameters.Add (sqlParameter);


			sqlParameter = statement.m_XQueryCommand.CreateParameter ();
			sqlParameter.ParameterName = "@CreationDate";
			sqlParameter.SqlDbType = SqlDbType.DateTime;
			// CreationDate is sent as set; SQL datetime starts in 1753, so the constructor's
			// DateTime.MinValue has to be replaced before this call.
			sqlParameter.Value = CreationDate;
			statement.m_XQueryCommand.Parameters.Add (sqlParameter);

			
			sqlParameter = statement.m_XQueryCommand.CreateParameter ();
			sqlParameter.ParameterName = "@Blocks";
			sqlParameter.SqlDbType = SqlDbType.Int;
			sqlParameter.Value = numblocks;
			statement.m_XQueryCommand.Parameters.Add (sqlParameter);

			
			sqlParameter = statement.m_XQueryCommand.CreateParameter ();
			sqlParameter.ParameterName = "@EmployeeId";
			sqlParameter.SqlDbType = SqlDbType.Int;
			// UserIdManager is sent as @EmployeeId, -1 included if it was never set.
			sqlParameter.Value = UserIdManager;
			statement.m_XQueryCommand.Parameters.Add (sqlParameter);

			
			sqlParameter = statement.m_XQueryCommand.CreateParameter ();
			sqlParameter.ParameterName = "@InventoryReasonId";
			sqlParameter.SqlDbType = SqlDbType.Int;
			// A reason id of -1 means unset and is sent as DBNull.
			if (this.InventoryReasonId == -1)
			{
				sqlParameter.Value = System.DBNull.Value;
			}
			else
			{
				sqlParameter.Value = this.InventoryReasonId;
			}
			statement.m_XQueryCommand.Parameters.Add (sqlParameter);

							// execute the query statement;
			SqlDataReader reader = statement.m_XQueryCommand.ExecuteReader();
				
			if (reader.Read())
			{
				// These columns are cast without NULL checks, so the statement must return
				// non-null NumBlocks, InventoryId and UIInventoryNr.
				numblocks = (int)reader["NumBlocks"];
				this.InventoryId = (int)reader["InventoryId"];
				this.inventoryNrCooked = (string)reader["UIInventoryNr"];
				retValue = true;
			}
			else
			{
				retValue = false;
			}
		
			reader.Close();
			this.QueryManager.Dispose ();

			return retValue;
		}

		public bool GetBlockCount(ref int NumBlocks, ref int ParketBlocks)
		{

			// Returns true whether or not a row is found; with no row both ref arguments keep the
			// values the caller passed in, so callers should initialise them.
			QueryManager.XQueryManager.XQueryStatement statement = this.QueryManager.GetStatement ((int)QryStoreMan.QR_DLINVENTORY_GETBLOCKCOUNT);
			
			SqlParameter sqlParameter = statement.m_XQueryCommand.CreateParameter ();
			sqlParameter.ParameterName = "@InventoryId";
			sqlParameter.SqlDbType = SqlDbType.Int;
			sqlParameter.Value = this.InventoryId;
			statement.m_XQueryCommand.Parameters.Add (sqlParameter);

							// execute the query statement;
			SqlDataReader reader = statement.m_XQueryCommand.ExecuteReader();
				
			if (reader.Read())
			{
				NumBlocks = (int)reader["NumBlocks"];
				ParketBlocks = (int)reader["ParketBlocks"];
			}

			reader.Close();
			this.QueryManager.Dispose ();

			return true;
		}

		public bool AddInventoryBlocks(int newBlockCount, int employeeId, int inventoryId)
		{
			// Uses its inventoryId argument, not the InventoryId field, and returns true once
			// ExecuteNonQuery completes; database errors arrive as exceptions from the command.
			QueryManager.XQueryManager.XQueryStatement statement = this.QueryManager.GetStatement ((int)QryStoreMan.QR_DLINVENTORY_ADDINVENTORYBLOCKS);
			
			SqlParameter sqlParameter = statement.m_XQueryCommand.CreateParameter ();
			sqlParameter.ParameterName = "@InventoryId";
			sqlParameter.SqlDbType = SqlDbType.Int;
			sqlParameter.Value = inventoryId;
			statement.m_XQueryCommand.Parameters.Add (sqlParameter);

			sqlParameter = statement.m_XQueryCommand.CreateParameter ();
			sqlParameter.ParameterName = "@EmployeeId";
			sqlParameter.SqlDbType = SqlDbType.Int;
			sqlParameter.Value = employeeId;
			statement.m_XQueryCommand.Parameters.Add (sqlParameter);

			sqlParameter = statement.m_XQueryCommand.CreateParameter ();
			sqlParameter.ParameterName = "@newBlockCount";
			sqlParameter.SqlDbType = SqlDbType.Int;
			sqlParameter.Value = newBlockCount;
			statement.m_XQueryCommand.Parameters.Add (sqlParameter);

		
			statement.m_XQueryCommand.ExecuteNonQuery();
			this.QueryManager.Dispose ();
			return true;
		}
		
		public DateTime GetDefaultDate()
		{
			// Local machine time is the fallback when the statement returns no row; otherwise the
			// first row's Date column is returned.
			DateTime returnDateTime = System.DateTime.Now;

			// execute the query statement:
			SqlDataReader reader = this.QueryManager.ExecuteReader((int)QryStoreMan.QR_DLINVENTORY_GETDEFAULTDATE);

			if (reader.Read())
			{
				returnDateTime = (DateTime) reader["Date"];
			}
		
			reader.Close ();
			this.QueryManager.Dispose ();

			return returnDateTime;
		}
		
		public bool UpdateStatus(string statusSystemCode)
		{
			// The statusSystemCode argument hides the field of the same name; the argument is
			// sent, and the cached StatusSystemCode and StatusDesc keep their old values until the
			// next LoadById.
			bool retValue = true;

			QueryManager.XQueryManager.XQueryStatement statement = this.QueryManager.GetStatement ((int)QryStoreMan.QR_DLINVENTORY_UPDATESTATUS);
			
			SqlParameter sqlParameter = statement.m_XQueryCommand.CreateParameter ();
			sqlParameter.ParameterName = "@InventoryId";
			sqlParameter.SqlDbType = SqlDbType.Int;
			sqlParameter.Value = nInventoryId;
			statement.m_XQueryCommand.Parameters.Add (sqlParameter);

			sqlParameter = statement.m_XQueryCommand.CreateParameter ();
			sqlParameter.ParameterName = "@StatusSystemCode";
			sqlParameter.SqlDbType = SqlDbType.VarChar;
			sqlParameter.Value = statusSystemCode;
			statement.m_XQueryCommand.Parameters.Add (sqlParameter);

			// The row count from ExecuteNonQuery is not checked, so the method returns true even
			// when the id matches no row.
			statement.m_XQueryCommand.ExecuteNonQuery();
				
			this.QueryManager.Dispose ();

			return retValue;
		}

		public bool UpdateInventoryReasonId()
		{
			bool retValue = true;

			QueryManager.XQueryManager.XQueryStatement statement = this.QueryManager.GetStatement ((int)QryStoreMan.QR_DLINVENTORY_UPDATEINVENTORYREASONID);
			
			SqlParameter sqlParameter = statement.m_XQueryCommand.CreateParameter ();
			sqlParameter.ParameterName = "@InventoryId";
			sqlParameter.SqlDbType = SqlDbType.Int;
			sqlParameter.Value = nInventoryId;
			statement.m_XQueryCommand.Parameters.Add (sqlParameter);

			sqlParameter = statement.m_XQueryCommand.CreateParameter ();
			sqlParameter.ParameterName = "@InventoryReasonId";
			sqlParameter.SqlDbType = SqlDbType.Int;
			// The field is sent as it stands; unlike CreateInventory, a reason id of -1 is not
			// turned into DBNull here.
			sqlParameter.Value = this.nInventoryReasonId;
			statement.m_XQueryCommand.Parameters.Add (sqlParameter);

			statement.m_XQueryCommand.ExecuteNonQuery();
				
			this.QueryManager.Dispose ();

			return retValue;
		}

		public bool UpdateDescription()
		{
			bool retValue = true;

			QueryManager.XQueryManager.XQueryStatement statement = this.QueryManager.GetStatement ((int)QryStoreMan.QR_DLINVENTORY_UPDATEDESCRIPTION);
			
			SqlParameter sqlParameter = statement.m_XQueryCommand.CreateParameter ();
			sqlParameter.ParameterName = "@InventoryId";
			sqlParameter.SqlDbType = SqlDbType.Int;
			sqlParameter.Value = nInventoryId;
			statement.m_XQueryCommand.Parameters.Add (sqlParameter);

			sqlParameter = statement.m_XQueryCommand.CreateParameter ();
			sqlParameter.ParameterName = "@Description";
			sqlParameter.SqlDbType = SqlDbType.VarChar;
			// Unlike CreateInventory, a null or empty description is not turned into DBNull here.
			sqlParameter.Value = sInventoryDesc;
			statement.m_XQueryCommand.Parameters.Add (sqlParameter);

			statement.m_XQueryCommand.ExecuteNonQuery();
				
			this.QueryManager.Dispose ();

			return retValue;
		}

		public bool UpdateForInfoOnly()
		{
			bool retValue = true;

			QueryManager.XQueryManager.XQueryStatement statement = this.QueryManager.GetStatement ((int)QryStoreMan.QR_DLINVENTORY_UPDATEFORINFOONLY);
			
			SqlParameter sqlParameter = statement.m_XQueryCommand.CreateParameter ();
			sqlParameter.ParameterName = "@InventoryId";
			sqlParameter.SqlDbType = SqlDbType.Int;
			sqlParameter.Value = nInventoryId;
			statement.m_XQueryCommand.Parameters.Add (sqlParameter);

			sqlParameter = statement.m_XQueryCommand.CreateParameter ();
			sqlParameter.ParameterName = "@IsForInfoOnly";
			sqlParameter.SqlDbType = SqlDbType.VarChar;
			// sIsForInfoOnly is sent as is, so set IsForInfoOnly or IsForInfoOnlyBool first; after
			// LoadById it holds the raw column value.
			sqlParameter.Value = this.sIsForInfoOnly;
			statement.m_XQueryCommand.Parameters.Add (sqlParameter);

			statement.m_XQueryCommand.ExecuteNonQuery();
				
			this.QueryManager.Dispose ();

			return retValue;
		}

		/// <summary>
		/// Method to get if the inventory got block open
		/// </summary>
		/// <returns>true if any, false otherwise</returns>
		public bool HasBlocksOpen()
		{
			// get the query statement from the query manager:
			QueryManager.XQueryManager.XQueryStatement statement = this.QueryManager.GetStatement ((int)QryStoreMan.QR_DLINVENTORY_HASBLOCKSOPEN);
			
			SqlParameter sqlParameter = statement.m_XQueryCommand.CreateParameter ();
			sqlParameter.ParameterName = "@InventoryId";
			sqlParameter.SqlDbType = SqlDbType.Int;
			sqlParameter.Value = nInventoryId;
			statement.m_XQueryCommand.Parameters.Add (sqlParameter);

			bool retValue;

			// execute the query statement;
			SqlDataReader reader = statement.m_XQueryCommand.ExecuteReader();

			// Example: an OpenBlocks of 0 gives false and 3 gives true; when the statement returns
			// no row at all the answer is true.
			if (reader.Read())
			{
				int openBlocks = (int)reader["OpenBlocks"];
				if (openBlocks > 0)
				{
					retValue = true;
				}
				else
				{
					retValue = false;
				}
			}
			else
			{
				retValue = true;
			}

			reader.Close ();
			this.QueryManager.Dispose ();
			return retValue;
		}

		public bool ExistOpenInventory()
		{
			// execute the query statement;
			SqlDataReader reader = this.QueryManager.ExecuteReader((int)QryStoreMan.QR_DLINVENTORY_EXISTOPENINVENTORY);

			bool retValue;
			// Same rule without parameters: an OpenInventories above 0, or no row at all, gives
			// true.
			if (reader.Read())
			{
				int openInventories = (int)reader["OpenInventories"];
				if (openInventories > 0)
				{
					retValue = true;
				}
				else
				{
					retValue = false;
				}
			}
			else
			{
				retValue = true;
			}

			reader.Close ();
			this.QueryManager.Dispose ();
			return retValue;
		}

		public int GetNextInventory(InventoryBrowseDirections direction) 
		{
			// get the query statement from the query manager:
			QueryManager.XQueryManager.XQueryStatement statement = this.QueryManager.GetStatement ((int)QryStoreMan.QR_DLINVENTORY_GETNEXTINVENTORY);
			// The current InventoryId is the starting point; the field itself is not moved, so the
			// returned id must be loaded to browse further.
			SqlParameter sqlParameter = statement.m_XQueryCommand.CreateParameter ();
			sqlParameter.ParameterName = "@InventoryId";
			sqlParameter.SqlDbType = SqlDbType.Int;
			sqlParameter.Value = nInventoryId;
			statement.m_XQueryCommand.Parameters.Add (sqlParameter);

			string dir;
			if (direction == InventoryBrowseDirections.Next)
			{
				dir = "Next";
			}
			else
			{
				dir = "Prev";
			}

			sqlParameter = statement.m_XQueryCommand.CreateParameter ();
			sqlParameter.ParameterName = "@Direction";
			sqlParameter.SqlDbType = SqlDbType.VarChar;
			sqlParameter.Value = dir;
			statement.m_XQueryCommand.Parameters.Add (sqlParameter);

			SqlDataReader reader = statement.m_XQueryCommand.ExecuteReader ();

			// if we found a (first) row retrieve the result:
			int retValue;
			// -1 is returned both when no row comes back and when the Inventory column is NULL.
			if (reader.Read())
			{
				if (reader.IsDBNull (reader.GetOrdinal ("Inventory")))
				{
					retValue = -1;
				}
				else
				{
					retValue = (int)reader["Inventory"];
				}
			}
			else
			{
				retValue = -1;
			}

			reader.Close ();
			this.QueryManager.Dispose ();
			return retValue;
		}

		/// <summary>
		/// Method to get all inventories for list
		/// </summary>
		/// <param name="IncludeDeleteds">Include deleteds</param>
		public DataSet GetInventoryForList(bool IncludeDeleteds)
		{
			QueryManager.XQueryManager.XQueryStatement statement = this.QueryManager.GetStatement ((int)QryStoreMan.QR_DLINVENTORY_GETINVENTORYFORLIST);
			SqlParameter sqlParameter = statement.m_XQueryCommand.CreateParameter ();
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
			SqlDataAdapter dataAdapter = new SqlDataAdapter (statement.m_XQueryCommand);
				
			SqlCommandBuilder statusListCB = new SqlCommandBuilder (dataAdapter);
				
			DataSet myDataSet = new DataSet ();
			
			// Set the DataSetName.
			myDataSet.DataSetName = "Inventories";
				
			dataAdapter.Fill(myDataSet, "Inventories");

			// Clean up objects.
			dataAdapter.Dispose();
			this.QueryManager.Dispose();

			return myDataSet;
		}

		/// <summary>
		/// Method to get all inventoryNumbers for list that got blocks regisitered.
		/// </summary>
		public DataSet GetInventoryNrsWithBlocks()
		{
			// This statement takes no parameters; the rows land in the table "InventoryNrs".
			QueryManager.XQueryManager.XQueryStatement statement = this.QueryManager.GetStatement ((int)QryStoreMan.QR_DLINVENTORY_GETINVENTORYWITHBLOCKS);
	
			// Create the DataAdapter & DataSet.
			SqlDataAdapter dataAdapter = new SqlDataAdapter (statement.m_XQueryCommand);
				
			SqlCommandBuilder statusListCB = new SqlCommandBuilder (dataAdapter);
				
			DataSet myDataSet = new DataSet ();
			
			// Set the DataSetName.
			myDataSet.DataSetName = "InventoryNrs";
				
			dataAdapter.Fill(myDataSet, "InventoryNrs");

			// Clean up objects.
			dataAdapter.Dispose();
			this.QueryManager.Dispose();

			return myDataSet;
		}

		/// <summary>
		/// The purpose of this method is to make tests, dont use this method.
		/// Method to clean an Inventory so its looks exactly the same as it did before the inventory.
		/// Clean up for test purpose.
		/// </summary>
		/// <param name="InventoryId">The inventory to clean up</param>
		public void TestInitInventory(int InventoryId)
		{
			// Uses the InventoryId argument, not the field, and returns nothing; errors arrive as
			// exceptions from ExecuteNonQuery.
			QueryManager.XQueryManager.XQueryStatement statement = this.QueryManager.GetStatement ((int)QryStoreMan.QR_DLINVENTORY_TESTINITINVENTORY);
			SqlParameter sqlParameter = statement.m_XQueryCommand.CreateParameter ();
			sqlParameter.ParameterName = "@InventoryId";
			sqlParameter.SqlDbType = SqlDbType.Int;
			sqlParameter.Value = InventoryId;
			statement.m_XQueryCommand.Parameters.Add (sqlParameter);

			statement.m_XQueryCommand.ExecuteNonQuery();
			this.QueryManager.Dispose ();
		}

		#endregion public methods

		#endregion public methods

		#region ' Private methods '

		#endregion private methods

	}	// class DlInventory
}	// namespace StoreManApp.DataLayer
