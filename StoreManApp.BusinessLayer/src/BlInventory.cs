/*
 * Business-layer form of one inventory record. It keeps the record's fields in memory and sends
 * each database operation to a new DlInventory instance. LoadById copies every field from that
 * instance, including the read-only status, reason, store and cooked-number values. If the load
 * fails, it resets them to the constructor defaults. CreateInventory and UpdateStatus reload after
 * writing, so the in-memory copy matches the stored row; the description, reason and info-only
 * updates write without reloading. Instance queries use the current InventoryId, and GetStatusList
 * and GetBlockCountInfo throw while it is still -1.
 */
using System;
using System.Data;

using LORROLIO.Support.BusinessLayer;
using StoreManApp.DataLayer;

namespace StoreManApp.BusinessLayer
{
	public class BlInventory : BusinessObjectBase 
	{
		/// <summary>
		/// -1 means no inventory is selected; GetStatusList and GetBlockCountInfo reject that
		/// value, and a failed LoadById puts it back.
		/// </summary>
		private int nInventoryId;
		private int nStatusId;
		private string sInventoryDesc;
		private DateTime dtCreationDate;
		private int nInventoryNr;
		/// <summary>
		/// Holds "T" or "F" in step with isForInfoOnlyBool. Both property setters update the pair,
		/// while LoadById copies both from the data layer separately.
		/// </summary>
		private string sIsForInfoOnly;
		private int nUserIdManager;
		private int nInventoryReasonId;
		private string sIsDeleted;

		/// <summary>
		/// Only LoadById fills this and the next two fields; callers cannot set them.
		/// </summary>
		private int currentStoreId;
		private string inventoryNrCooked;
		private bool isForInfoOnlyBool;

		/// <summary>
		/// MayChangeStatusTo compares this code, case-sensitively, with "New", "Changed",
		/// "Completed" and "Cancelled".
		/// </summary>
		private string statusSystemCode;
		private string statusDesc;

		/// <summary>
		/// Starts as Dutch. It is sent to DlInventory.LoadById and replaced by the value that load
		/// returns.
		/// </summary>
		int languageId;

		/// <summary>
		/// This pair is set only by LoadById and is cleared to empty when a load fails.
		/// </summary>
		string inventoryReasonSystemCode;
		string inventoryReasonDesc;

		public string InventoryReasonSystemCode
		{
			get { return inventoryReasonSystemCode; }
		}

		
		public string InventoryReasonDesc
		{
			get {	return inventoryReasonDesc; }
		}


		public int CurrentStoreId
		{
			get {	return currentStoreId; }
		}

		public string InventoryNrCooked
		{
			get {	return inventoryNrCooked; }
		}

		public bool IsForInfoOnlyBool
		{
			get {	return isForInfoOnlyBool; } 
			// Also writes the "T"/"F" string, because CreateInventory sends the string form while
			// UpdateForInfoOnly sends the bool.
			set
			{
				isForInfoOnlyBool = value;
				if (isForInfoOnlyBool)
				{
					sIsForInfoOnly = "T";
				}
				else
				{
					sIsForInfoOnly = "F";
				}
			}
		}

		public string StatusSystemCode
		{
			get {return statusSystemCode;}
		}

		public string StatusDesc
		{
			get  {return statusDesc;}
		}

		public int LanguageId
		{
			get {	return languageId;  } 
			set {	languageId = value; }
		}

		
		#region Public Properties
		/// <summary>
		/// Returns InventoryId
		/// </summary>
		public int InventoryId
		{
			set
			{
				nInventoryId = value;
			}
			get
			{
				return nInventoryId;
			}
		}
		/// <summary>
		/// Returns StatusId
		/// </summary>
		public int StatusId
		{
			set
			{
				nStatusId = value;
			}
			get
			{
				return nStatusId;
			}
		}
		/// <summary>
		/// Returns InventoryDesc
		/// </summary>
		public string InventoryDesc
		{
			set
			{
				sInventoryDesc = value;
			}
			get
			{
				return sInventoryDesc;
			}
		}
		/// <summary>
		/// Returns CreationDate
		/// </summary>
		public DateTime CreationDate
		{
			set
			{
				dtCreationDate = value;
			}
			get
			{
				return dtCreationDate;
			}
		}
		/// <summary>
		/// Returns InventoryNr
		/// </summary>
		public int InventoryNr
		{
			set
			{
				nInventoryNr = value;
			}
			get
			{
				return nInventoryNr;
			}
		}
		/// <summary>
		/// Returns IsForInfoOnly
		/// </summary>
		public string IsForInfoOnly
		{
			// Only the exact, case-sensitive string "T" makes the bool true. Null, "t" or "Y" all
			// give false, yet the string is stored as given, so "Y" leaves IsForInfoOnly as "Y"
			// with the bool false.
			set
			{
				sIsForInfoOnly = value;
				if ("T".Equals(sIsForInfoOnly))
				{
					isForInfoOnlyBool = true;
				}
				else
				{
					isForInfoOnlyBool = false;
				}
			}
			get
			{
				return sIsForInfoOnly;
			}
		}
		/// <summary>
		/// Returns UserIdManager
		/// </summary>
		public int UserIdManager
		{
			set
			{
				nUserIdManager = value;
			}
			get
			{
				return nUserIdManager;
			}
		}
		/// <summary>
		/// Returns InventoryReasonId
		/// </summary>
		public int InventoryReasonId
		{
			set
			{
				nInventoryReasonId = value;
			}
			get
			{
				return nInventoryReasonId;
			}
		}
		/// <summary>
		/// Returns IsDeleted
		/// </summary>
		public string IsDeleted
		{
			set
			{
				sIsDeleted = value;
			}
			get
			{
				return sIsDeleted;
			}
		}
		#endregion Public Properties

		/// <summary>
		/// -1, null and DateTime.MinValue mark an unloaded record. The derived display strings
		/// start empty rather than null.
		/// </summary>
		public BlInventory()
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

			languageId = (int)BlLanguage.LanguageIds.Dutch;

			statusDesc = string.Empty;
			statusSystemCode = string.Empty;
			isForInfoOnlyBool = false;
			inventoryNrCooked = string.Empty;
			currentStoreId = -1;

			inventoryReasonSystemCode = string.Empty;
			inventoryReasonDesc = string.Empty;

		}

		/// <summary>
		/// Loads by InventoryId and languageId. On success every field, including the language,
		/// takes the stored value; on failure all fields, InventoryId too, go back to the
		/// constructor defaults, so the previous key is lost.
		/// </summary>
		public bool LoadById()
		{
			bool success = true;
			DlInventory inventory = new DlInventory();

			inventory.InventoryId  = nInventoryId;
			inventory.LanguageId = languageId;

			if (inventory.LoadById())
			{
				nInventoryId = inventory.InventoryId;
				nStatusId = inventory.StatusId;
				sInventoryDesc = inventory.InventoryDesc;
				dtCreationDate = inventory.CreationDate;
				nInventoryNr = inventory.InventoryNr;
				sIsForInfoOnly = inventory.IsForInfoOnly;
				nUserIdManager = inventory.UserIdManager;
				nInventoryReasonId = inventory.InventoryReasonId;
				sIsDeleted = inventory.IsDeleted;

				languageId = inventory.LanguageId;
				statusDesc = inventory.StatusDesc;
				statusSystemCode =  inventory.StatusSystemCode;
				isForInfoOnlyBool = inventory.IsForInfoOnlyBool;
				inventoryNrCooked = inventory.InventoryNrCooked;
				currentStoreId = inventory.CurrentStoreId;

				inventoryReasonSystemCode = inventory.InventoryReasonSystemCode;
				inventoryReasonDesc = inventory.InventoryReasonDesc;

				success = true;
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

				languageId = (int)BlLanguage.LanguageIds.Dutch;

				statusDesc = string.Empty;
				statusSystemCode = string.Empty;
				isForInfoOnlyBool = false;
				inventoryNrCooked = string.Empty;
				currentStoreId = -1;

				inventoryReasonSystemCode = string.Empty;
				inventoryReasonDesc = string.Empty;

				success = false;
			}
			inventory.Dispose();
			return success;
		}

		// overloaded version of LoadById
		public bool LoadById(int nInventoryId, int nLanguageId)
		{
			// Sets the key through the property and the language straight into the field, then
			// uses the parameterless load.
			this.InventoryId = nInventoryId;
			this.languageId = nLanguageId;
			return this.LoadById();
		}

		/// <summary>
		/// status must not be null, because Equals is called on it. "*" means any status and is
		/// sent to the criteria as an empty string.
		/// </summary>
		public DataSet GetInventoryListByCriteria(DateTime fromDate, int inventoryNumber, string status)
		{
			BlInventorySelectionCriteria crit = new  BlInventorySelectionCriteria();
			if (status.Equals("*"))
			{
				status = string.Empty;
			}
			crit.StatusSystemCode = status;
			crit.FromDate = fromDate;
			crit.InventoryNumber = inventoryNumber;
			return GetInventoryListByCriteria(crit);
		}

		
		public DataSet GetInventoryListByCriteria(BlInventorySelectionCriteria crits)
		{
			DlInventory inventory = new DlInventory();
			return inventory.GetInventoryListByCriteria(crits);
		}

		public DataSet GetStatusList()
		{
			// Only -1 is rejected here; any other id goes to the data layer unchecked.
			if (InventoryId == -1)
			{
				throw new LORROLIOBusinessLogicException("Select InventoryId first.");
			}

			DlInventory inventory = new DlInventory();
			inventory.InventoryId = this.InventoryId;
			return inventory.GetStatusList();
		}

		public DataSet GetBlockCountInfo()
		{
			if (InventoryId == -1)
			{
				throw new LORROLIOBusinessLogicException("Select InventoryId first.");
			}

			DlInventory inventory = new DlInventory();
			inventory.InventoryId = this.InventoryId;
			return inventory.GetBlockCountInfo();
		}

		/// <summary>
		/// Throws while any open inventory exists. Otherwise it copies the writable fields to the
		/// data layer, creates the record and reloads it. numblocks is passed by ref to
		/// DlInventory.CreateInventory, so the caller gets back whatever that call leaves in it.
		/// </summary>
		public bool CreateInventory(ref int numblocks)
		{
			bool success;

			if (ExistOpenInventory())
			{
				success = false;
				throw new 
					LORROLIOBusinessLogicException("Cannot create new inventory. There already exists another open inventory.");
			}


			DlInventory inventory = new DlInventory();
			inventory.InventoryId = this.InventoryId;
			inventory.StatusId = this.StatusId;
			inventory.InventoryDesc = this.InventoryDesc;
			inventory.CreationDate = this.CreationDate;
			inventory.InventoryNr = this.InventoryNr;
			inventory.IsForInfoOnly = this.IsForInfoOnly;
			inventory.UserIdManager = this.UserIdManager;
			inventory.InventoryReasonId = this.InventoryReasonId;
			inventory.IsDeleted = this.IsDeleted;
			success = inventory.CreateInventory(ref numblocks);
			// The id comes from the data object after the insert, so the reload below reads the
			// new record and not the pre-create id.
			this.InventoryId = inventory.InventoryId;


			// A failed reload resets all fields and returns false even when the insert itself
			// succeeded.
			if (!this.LoadById())
			{
				success = false;
			}
		
			return success;
		}

		/// <summary>
		/// Both counts are filled by the data layer through ref for the current InventoryId.
		/// </summary>
		public bool GetBlockCount ( ref int NumBlocks, ref int ParketBlocks)
		{

			DlInventory inventory = new DlInventory();
			inventory.InventoryId = this.InventoryId;

			return inventory.GetBlockCount(ref NumBlocks, ref ParketBlocks);

		}

		/// <summary>
		/// Sends the current InventoryId both on the data object and as an argument. The static
		/// overload below does the same with an explicit id.
		/// </summary>
		public bool AddInventoryBlocks(int newBlockCount, int employeeId)
		{
			DlInventory inventory = new DlInventory();
			inventory.InventoryId = this.InventoryId;
			return inventory.AddInventoryBlocks(newBlockCount, employeeId, this.InventoryId);
		}

		public static bool AddInventoryBlocks(int newBlockCount, int employeeId, int inventoryId)
		{
			DlInventory inventory = new DlInventory();
			inventory.InventoryId = inventoryId;
			return inventory.AddInventoryBlocks(newBlockCount, employeeId, inventoryId);
		}

		public static DateTime GetDefaultDate()
		{
			DlInventory inventory = new DlInventory();
			return inventory.GetDefaultDate();
		}

		
		/// <summary>
		/// Updates the Status of the inventory.
		/// </summary>
		/// <param name="statusSystemCode">The new SystemCode for the status</param>
		/// <returns>True if successfull, False otherwise</returns>
		public bool UpdateStatus(string statusSystemCode) 
		{
			DlInventory inventory = new DlInventory();
			inventory.InventoryId = this.InventoryId;
			// The status is given by system code, not by StatusId.
			bool success = inventory.UpdateStatus(statusSystemCode);

			if (success)
			{
				// The reload refreshes StatusSystemCode and StatusDesc. Its own result is ignored,
				// so true is returned even if the reload fails and the fields were reset.
				LoadById();
			}
			return success;
		}

		/// <summary>
		/// Updates the Discription of the inventory.
		/// </summary>
		/// <returns>True if successfull, False otherwise</returns>
		public bool UpdateDescription()
		{
			// Writes the current InventoryDesc and does not reload. The overload that takes a
			// string sends that text without changing InventoryDesc.
			DlInventory inventory = new DlInventory();
			inventory.InventoryId = this.InventoryId;
			inventory.InventoryDesc = this.InventoryDesc;
			return inventory.UpdateDescription();
		}

		/// <summary>
		/// Updates the InventoryReasonId ofthe inventory.
		/// </summary>
		/// <returns>True if successfull, False otherwise</returns>
		public bool UpdateInventoryReasonId()
		{
			// Writes the in-memory InventoryReasonId without reloading, so
			// InventoryReasonSystemCode and InventoryReasonDesc keep their old values until the
			// next load.
			DlInventory inventory = new DlInventory();
			inventory.InventoryId = this.InventoryId;
			inventory.InventoryReasonId = this.InventoryReasonId;
			return inventory.UpdateInventoryReasonId();
		}

		/// <summary>
		/// Updates the Description of the inventory.
		/// </summary>
		/// <param name="description">The new description for the inventory.</param>
		/// <returns>True if successful, False otherwise</returns>
		public bool UpdateDescription(string description)
		{
			DlInventory inventory = new DlInventory();
			inventory.InventoryId = this.InventoryId;
			inventory.InventoryDesc = description;
			return inventory.UpdateDescription();
		}

		/// <summary>
		/// Updates the ForInfoOnly status of the inventory.
		/// </summary>
		public bool UpdateForInfoOnly()
		{
			// Sends the bool form of the flag. Neither overload reloads, and the overload with a
			// parameter leaves the local flag unchanged.
			DlInventory inventory;
			inventory=new DlInventory();
			inventory.InventoryId = this.InventoryId;
			inventory.IsForInfoOnlyBool = this.IsForInfoOnlyBool;
			return inventory.UpdateForInfoOnly();
		}

		/// <summary>
		/// Updates the ForInfoOnly status of the inventory.
		/// </summary>
		/// <param name="isForInfoOnly">boolean value if the inventory is for info only, True if inventory is for info only, False if the inventory is NOT for info only.</param>
		public bool UpdateForInfoOnly(bool isForInfoOnly)
		{
			DlInventory inventory = new DlInventory();
			inventory.InventoryId = this.InventoryId;
			inventory.IsForInfoOnlyBool = isForInfoOnly;
			return inventory.UpdateForInfoOnly();
		}

		public bool HasBlocksOpen()
		{
			DlInventory inventory = new DlInventory();
			inventory.InventoryId = this.InventoryId;

			return inventory.HasBlocksOpen();
		}
		
		/// <summary>
		/// Determines if this Inventory can change its status to a certain other status.
		/// </summary>
		/// <param name="statSystemCode">The status you wish to change the Inventories' status to</param>
		/// <returns>A value specifying if the Inventory status can be changed to the specified status:  0 - No | 1 - Yes | 5 - Still open Inventory Blocks | 9 - Error</returns>
		public int MayChangeStatusTo(string statSystemCode)
		{
			int status = 0;
			// Reloads first, which discards any unsaved property changes. If the load fails, the
			// result is 9.
			if (LoadById())
			{
				// A change to the current status is always allowed (1). The comparison is
				// case-sensitive.
				if (this.StatusSystemCode.Equals(statSystemCode))
				{
                    status = 1;
					return status;
				}
				else
				{
					switch (this.StatusSystemCode)
					{
						// From New, only Completed can be reached: 5 while blocks are open, 1
						// otherwise. Any other target stays 0.
						case "New":
							status = 0;
							if (statSystemCode.Equals("Completed"))
							{
								if (HasBlocksOpen())
								{
									status = 5;
								}
								else
								{
									status = 1;
								}
							}
							break;
						// From Changed, New is allowed at once. For any other target, open blocks
						// give 5. Without open blocks, Completed gives 1 and the rest stay 0. For
						// example, Changed to Cancelled gives 5 with open blocks and 0 without.
						case "Changed":
							if (statSystemCode.Equals("New"))
							{
								status = 1;
							}
							else
							{
								if (HasBlocksOpen())
								{
									status = 5;
								}
								else if (statSystemCode.Equals("Completed"))
								{
									status = 1;
								}
							}
							break;
						// Completed returns 2 and Cancelled returns 3 for every target other than
						// itself. Any status code not listed keeps 0.
						case "Completed":
							status = 2;
							break;
						case "Cancelled":
							status = 3;
							break;
					}
				}
			}
			else
			{
				status = 9;
			}
			return status;
		}
		
		/// <summary>
		/// Static, so CreateInventory can check it before any record exists.
		/// </summary>
		public static bool ExistOpenInventory()
		{
			DlInventory inventory = new DlInventory();
			return inventory.ExistOpenInventory();
		}
		
		public enum InventoryBrowseDirections
		{
            Next = 0,
			Previous = 1
		}

		public int GetNextInventory(InventoryBrowseDirections direction)
		{
			return GetNextInventory(InventoryId, direction);
		}

		/// <summary>
		/// Maps the business enum to DlInventory's enum. Any value other than Next, including an
		/// undefined cast, browses Previous.
		/// </summary>
		public static int GetNextInventory(int curInventoryId, InventoryBrowseDirections direction)
		{
			DlInventory inventory = new DlInventory();
			if (direction == InventoryBrowseDirections.Next)
			{
				inventory.InventoryId = curInventoryId;
				return inventory.GetNextInventory(DlInventory.InventoryBrowseDirections.Next);
			}
			else
			{
			inventory.InventoryId = curInventoryId;
			return inventory.GetNextInventory(DlInventory.InventoryBrowseDirections.Previous);
			}
		}
		
		//Just calls GetInventoryForList with IncludeDeleteds set to false
		public DataSet GetInventoryForList()
		{
			DlInventory inventory = new DlInventory();
			return inventory.GetInventoryForList(false);
		}
		
		/// <summary>
		/// The parameterless overload above is the same call with the flag set to false.
		/// </summary>
		public DataSet GetInventoryForList(bool IncludeDeleteds)
		{
			DlInventory inventory = new DlInventory();
			return inventory.GetInventoryForList(IncludeDeleteds);
		}

		public DataSet GetInventoryNrsWithBlocks()
		{
			DlInventory inventory = new DlInventory();
			return inventory.GetInventoryNrsWithBlocks();
		}
		//This function is used for automated testing of blocks for inventories.
		public void TestInitInventory(int InventoryId)
		{
			// Uses the id passed in, not this object's InventoryId.
			DlInventory inventory = new DlInventory();
			inventory.TestInitInventory(InventoryId);
		}
	}
}
