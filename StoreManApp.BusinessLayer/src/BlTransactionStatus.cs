/*
 * Adds status history rows for an entity and edits their remarks through a DlTransactionStatus.
 * Each public Add method fixes one status system code (New, Changed, Cancelled, Completed or
 * Corrected). It passes that code to the private AddTransactionStatus together with the entity id,
 * employee id, entity type and remark.
 */
using LORROLIO.Support.BusinessLayer;
using StoreManApp.DataLayer;

namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// Status history of an entity (Receipt, Shipment, Inventory, ...), wrapper of DlTransactionStatus.
	/// </summary>
	public class BlTransactionStatus : BusinessObjectBase
	{
		public static void AddTransactionNewStatus(int EntityId, int EmplId, string EntityType, string Remark)
		{
			AddTransactionStatus(EntityId, EmplId, EntityType, "New", Remark);
		}

		public static void AddTransactionChangedStatus(int EntityId, int EmplId, string EntityType, string Remark)
		{
			AddTransactionStatus(EntityId, EmplId, EntityType, "Changed", Remark);
		}

		public static void AddTransactionCancelledStatus(int EntityId, int EmplId, string EntityType, string Remark)
		{
			AddTransactionStatus(EntityId, EmplId, EntityType, "Cancelled", Remark);
		}

		public static void AddTransactionCompletedStatus(int EntityId, int EmplId, string EntityType, string Remark)
		{
			AddTransactionStatus(EntityId, EmplId, EntityType, "Completed", Remark);
		}

		public static void AddTransactionCorrectedStatus(int EntityId, int EmplId, string EntityType, string Remark)
		{
			AddTransactionStatus(EntityId, EmplId, EntityType, "Corrected", Remark);
		}

		public static void UpdTransactionStatusRemark(int TransactionStatusId, string Remark)
		{
			DlTransactionStatus dl = new DlTransactionStatus();
			dl.UpdTransactionStatusRemark(TransactionStatusId, Remark);
			dl.Dispose();
		}

		/// <summary>
		/// Creates one data object per call and disposes it after the write. Nothing is returned,
		/// so a caller cannot tell from here whether a row was added.
		/// </summary>
		private static void AddTransactionStatus(int EntityId, int EmplId, string EntityType, string StatusSystemCode, string Remark)
		{
			DlTransactionStatus dl = new DlTransactionStatus();
			dl.AddTransactionStatus(EntityId, EmplId, EntityType, StatusSystemCode, Remark);
			dl.Dispose();
		}
	}
}
