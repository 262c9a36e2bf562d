/*
 * Loads one inventory block by id and changes its status, description or user through a
 * DlInventoryBlock; GetParkedBlocks lists parked blocks without needing an instance. LoadById
 * fills all ten fields from the data object. The three update methods send only the four fields
 * that ToDl copies, so set the id and the field being changed on this object before calling them.
 */
using System;
using System.Data;

using LORROLIO.Support.BusinessLayer;
using StoreManApp.DataLayer;

namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// Block (counting area) of an inventory, wrapper of DlInventoryBlock.
	/// </summary>
	public class BlInventoryBlock : BusinessObjectBase
	{
		private int			nInventoryBlockId;
		private int			nInventoryId;
		private int			nStatusId;
		private DateTime	sEntryDate;
		private int			nInventoryBlockNr;
		private string		sInventoryBlockDesc;
		private int			nUserId;
		private string		sOriginalStoreCode;
		private int			nOriginalBlockNr;
		private string		sIsDeleted;

		public BlInventoryBlock()
		{
			nInventoryBlockId	= -1;
			nInventoryId		= -1;
			nStatusId			= -1;
			sEntryDate			= DateTime.MinValue;
			nInventoryBlockNr	= -1;
			sInventoryBlockDesc	= null;
			nUserId				= -1;
			sOriginalStoreCode	= null;
			nOriginalBlockNr	= -1;
			sIsDeleted			= null;
		}

		#region Properties
		public int InventoryBlockId { get { return nInventoryBlockId; } set { nInventoryBlockId = value; } }
		public int InventoryId { get { return nInventoryId; } set { nInventoryId = value; } }
		public int StatusId { get { return nStatusId; } set { nStatusId = value; } }
		public DateTime EntryDate { get { return sEntryDate; } set { sEntryDate = value; } }
		public int InventoryBlockNr { get { return nInventoryBlockNr; } set { nInventoryBlockNr = value; } }
		public string InventoryBlockDesc { get { return sInventoryBlockDesc; } set { sInventoryBlockDesc = value; } }
		public int UserId { get { return nUserId; } set { nUserId = value; } }
		public string OriginalStoreCode { get { return sOriginalStoreCode; } set { sOriginalStoreCode = value; } }
		public int OriginalBlockNr { get { return nOriginalBlockNr; } set { nOriginalBlockNr = value; } }
		public string IsDeleted { get { return sIsDeleted; } set { sIsDeleted = value; } }
		#endregion

		public bool LoadById()
		{
			DlInventoryBlock dl = new DlInventoryBlock();
			dl.InventoryBlockId = nInventoryBlockId;
			// All fields are taken from the data object whether or not the row was found, so check
			// the returned flag before trusting them.
			bool fSuccess = dl.LoadById();
			nInventoryBlockId	= dl.InventoryBlockId;
			nInventoryId		= dl.InventoryId;
			nStatusId			= dl.StatusId;
			sEntryDate			= dl.EntryDate;
			nInventoryBlockNr	= dl.InventoryBlockNr;
			sInventoryBlockDesc	= dl.InventoryBlockDesc;
			nUserId				= dl.UserId;
			sOriginalStoreCode	= dl.OriginalStoreCode;
			nOriginalBlockNr	= dl.OriginalBlockNr;
			sIsDeleted			= dl.IsDeleted;
			dl.Dispose();
			return fSuccess;
		}

		public bool StatusChange(string statusSystemCode)
		{
			DlInventoryBlock dl = ToDl();
			// The new status is named by its system code. StatusId on this object is not sent and
			// is not changed by this call, so call LoadById afterwards to see the new StatusId.
			bool fSuccess = dl.StatusChange(statusSystemCode);
			dl.Dispose();
			return fSuccess;
		}

		public bool UpdateDescription()
		{
			DlInventoryBlock dl = ToDl();
			bool fSuccess = dl.UpdateDescription();
			dl.Dispose();
			return fSuccess;
		}

		public bool UpdateUserid()
		{
			DlInventoryBlock dl = ToDl();
			bool fSuccess = dl.UpdateUserid();
			dl.Dispose();
			return fSuccess;
		}

		public static DataSet GetParkedBlocks()
		{
			return new DlInventoryBlock().GetParkedBlocks();
		}

		/// <summary>
		/// Builds the data object for the updates from InventoryBlockId, InventoryId,
		/// InventoryBlockDesc and UserId only. The status, entry date, block numbers and original
		/// store code are not copied.
		/// </summary>
		private DlInventoryBlock ToDl()
		{
			DlInventoryBlock dl = new DlInventoryBlock();
			dl.InventoryBlockId		= nInventoryBlockId;
			dl.InventoryId			= nInventoryId;
			dl.InventoryBlockDesc	= sInventoryBlockDesc;
			dl.UserId				= nUserId;
			return dl;
		}
	}
}
