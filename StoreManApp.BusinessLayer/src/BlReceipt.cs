/*
 * Wraps receipt data access. An instance loads one receipt's id, number and display number through
 * DlReceipt. Most of the work is done by static methods that each create a new DlReceipt and pass
 * their arguments through. A few of them add logic: the current store id comes from DlStore where
 * no store is given, row inserts and updates look up the "Correct" condition status through
 * BlStatus, and matrix edits must pass CheckAmounts before they are written. The tag-based
 * MatrixUpdate copies newly created row ids back into the cell tags, so later edits of the same
 * cell reach the same row.
 */
using System;
using System.Data;

using StoreManApp.DataLayer;
using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.Tools;

namespace StoreManApp.BusinessLayer { 
	public class BlReceipt : BusinessObjectBase {
		/// <summary>
		/// The values -1 and null mean not loaded. LoadById restores them when the receipt is not
		/// found.
		/// </summary>
		public BlReceipt() {
			nReceiptId = -1;
			nReceiptNr = -1;
			sUIReceiptNr = null;
		}

		#region Properties
		// ReceiptId
		private int nReceiptId;
		public int ReceiptId {
			get {
				return nReceiptId;
			}
			set {
				nReceiptId = value;
			}
		}

		// ReceiptNr
		private int nReceiptNr;
		public int ReceiptNr {
			get {
				return nReceiptNr;
			}
			set {
				nReceiptNr = value;
			}
		}

		// UIReceiptNr
		private string sUIReceiptNr;
		public string UIReceiptNr {
			get {
				return sUIReceiptNr;
			}
			set {
				sUIReceiptNr = value;
			}
		}
		#endregion // Properties

		
		#region Methods

		/// <summary>
		/// Declared with new, so it hides the base member: a call through a BusinessObjectBase
		/// reference does not reach this code. Only ReceiptId is sent as the key. On success the
		/// id, number and display number are copied back. On failure all three are reset, so stale
		/// values from an earlier load do not remain.
		/// </summary>
		public new bool LoadById() {
			bool returnValue = true;
			DlReceipt dlReceipt = new DlReceipt();
			dlReceipt.ReceiptId = nReceiptId;
		
			if (dlReceipt.LoadById()) {
				nReceiptId = dlReceipt.ReceiptId;
				nReceiptNr = dlReceipt.ReceiptNr;
				sUIReceiptNr = dlReceipt.UIReceiptNr;
				returnValue = true;
			}
			else {
				nReceiptId = -1;
				nReceiptNr = -1;
				sUIReceiptNr = null;
				returnValue = false;
			}
		dlReceipt.Dispose();
		return (returnValue);
		}

		/// <summary>
		/// Sets ReceiptId through the property and then uses the parameterless LoadById, with the
		/// same reset on failure.
		/// </summary>
		public bool LoadById(int nReceiptId) {
			ReceiptId = nReceiptId;
			return LoadById();
		}

		/// <summary>
		/// Like most static methods below, this creates a fresh DlReceipt per call and returns its
		/// result unchanged. No state is shared between calls.
		/// </summary>
		public static DataSet GetReceiptNrs(string InternExtern) {
			DlReceipt dlReceipt = new DlReceipt();
			return dlReceipt.GetReceiptNrs(InternExtern);
		}

		public static DataSet GetInternalNrs(string InternExtern) {
			DlReceipt dlReceipt = new DlReceipt();
			return dlReceipt.GetInternalNrs(InternExtern);
		}

		/// <summary>
		/// Always filters on the current store from DlStore and on the status "New". For "E" the id
		/// goes in the first filter slot with -1 in the third. Any other value, not only "I", swaps
		/// the two and passes "I". Example: id 12 with "I" gives (-1, store, 12, "New", "I").
		/// </summary>
		public static DataSet GetReceiptNoticeListByOntvangenVan(int OntvangenVanId, string IntExt) {
			DlStore dlStore = new DlStore();
			int CurrentStoreId = dlStore.GetCurrentStoreId();
			DlReceipt	dlReceipt = new DlReceipt();
			if(IntExt == "E") {
				return dlReceipt.GetReceiptNoticeListByOntvangenVan(OntvangenVanId, CurrentStoreId, -1, "New", "E");
			}
			else {
				return dlReceipt.GetReceiptNoticeListByOntvangenVan(-1, CurrentStoreId, OntvangenVanId, "New", "I");
			}
		}

		public static DataSet GetExternalOrderNrs() {
			DlReceipt dlReceipt = new DlReceipt();
			return dlReceipt.GetExternalOrderNrs();
		}

		public static DataSet GetExtReceiptByCriteria(BlReceiptCrit crits) {
			DlReceipt dlReceipt = new DlReceipt();
			return dlReceipt.GetExtReceiptByCriteria(crits);
		}

		public static DataSet GetIntReceiptByCriteria(BlReceiptCrit crits) {
			DlReceipt dlReceipt = new DlReceipt();
			return dlReceipt.GetIntReceiptByCriteria(crits);
		}

		public static DataSet GetExtReceiptByReceiptId(int ReceiptId) {
			DlReceipt dlReceipt = new DlReceipt();
			return dlReceipt.GetExtReceiptByReceiptId(ReceiptId);
		}

		public static DataSet GetIntReceiptByReceiptId(int ReceiptId) {
			DlReceipt dlReceipt = new DlReceipt();
			return dlReceipt.GetIntReceiptByReceiptId(ReceiptId);
		}

		public static DataSet GetReceiptStatusList(int ReceiptId) {
			DlReceipt dlReceipt = new DlReceipt();
			return dlReceipt.GetReceiptStatusList(ReceiptId);
		}

		public static DataSet GetReceiptNoticeStatusList(int ReceiptNoticeId) {
			DlReceipt dlReceipt = new DlReceipt();
			return dlReceipt.GetReceiptNoticeStatusList(ReceiptNoticeId);
		}


		public static DataSet GetReceiptMatrixTabAmounts(int ItemId, int ReceiptId, int CharTypeId, string CharValueTab) {
			DlReceipt dlReceipt = new DlReceipt();
			return dlReceipt.GetReceiptMatrixTabAmounts(ItemId, ReceiptId, CharTypeId, CharValueTab);
		}

		public static void ReceiptReceiveAll(int ReceiptId, int ItemId, int CharTypeId, string CharValueTab) {
			DlReceipt dlReceipt = new DlReceipt();
			dlReceipt.ReceiptReceiveAll(ReceiptId, ItemId, CharTypeId, CharValueTab);
		}

		public static void ReceiptDeleteAmounts(int ReceiptId, int ItemId, int CharTypeId, string CharValueTab) {
			DlReceipt dlReceipt = new DlReceipt();
			dlReceipt.ReceiptDeleteAmounts(ReceiptId, ItemId, CharTypeId, CharValueTab);
		}




		public static void ChgExtReceipt(int ReceiptId, int ReceiptNoticeId, int ThirdPartyId, string InternalNr, string ExternalOrderNr, string ExternalPackingNr, DateTime ReceivedDate, string TargetStoreNr) {
			DlReceipt dlReceipt = new DlReceipt();
			dlReceipt.ChgExtReceipt(ReceiptId, ReceiptNoticeId, ThirdPartyId, InternalNr, ExternalOrderNr, ExternalPackingNr, ReceivedDate, TargetStoreNr);
		}

		/// <summary>
		/// A TargetStoreId of -1 is replaced by the current store id from DlStore before the
		/// update. Any other value is passed unchanged.
		/// </summary>
		public static void ChgIntReceipt(int ReceiptId, int ReceiptNoticeId, int SourceStoreId, string InternalNr, DateTime ReceivedDate, int TargetStoreId) {
			if(TargetStoreId == -1) {
				DlStore dlStore = new DlStore();
				int CurrentStoreId = dlStore.GetCurrentStoreId();
				TargetStoreId = CurrentStoreId;
			}
			DlReceipt dlReceipt = new DlReceipt();
			dlReceipt.ChgIntReceipt(ReceiptId, ReceiptNoticeId, SourceStoreId, InternalNr, ReceivedDate, TargetStoreId);
		}

		public static void ChgReceiptStatus(int ReceiptId, string StatusSystemCode) {
			DlReceipt dlReceipt = new DlReceipt();
			dlReceipt.ChgReceiptStatus(ReceiptId, StatusSystemCode);
		}

		public static int AddExtReceipt(int ReceiptNr,                
                     string InternalNr, 
                     int ThirdPartyId, 
                     string ExternalOrderNr, 
                     string ExternalPackingNr, 
                     DateTime ReceivedDate, 
                     string TargetStoreNr) 
		{
			DlReceipt dlReceipt = new DlReceipt();
			return dlReceipt.AddExtReceipt(ReceiptNr, InternalNr, ThirdPartyId, ExternalOrderNr, ExternalPackingNr, ReceivedDate, TargetStoreNr);
		}

		public static int AddIntReceipt(int ReceiptNr, string InternalNr, int SourceStoreId, DateTime ReceivedDate, int TargetStoreId) {
			DlReceipt dlReceipt = new DlReceipt();
			return dlReceipt.AddIntReceipt(ReceiptNr, InternalNr, SourceStoreId, ReceivedDate, TargetStoreId);
		}

		/// <summary>
		/// The condition status id for "Correct" is looked up on every call and passed to the data
		/// layer, so the caller cannot choose the row's condition. The new unknown SKU id is read
		/// into a local and then assigned to the out parameter.
		/// </summary>
		public static int AddReceiptRow(int ReceiptId, 
                         string SkuNumber, 
                         int AmtReceived, 
                         int AmtCorrected, 
                         int SourceId, 
                         int StoreId, 
                         string Note, 
                         string Remark, 
                         int TargetStoreId, 
                         out int UnknownSkuId) 
		{
			int intRc;
			int intUnknownSkuId;
			
			BlStatus blStatus = new BlStatus();
			intRc = blStatus.GetConditionStatusId("Correct");

			DlReceipt dlReceipt = new DlReceipt();
			
			int returnValue = dlReceipt.AddReceiptRow(ReceiptId, SkuNumber, AmtReceived, AmtCorrected, intRc, SourceId, StoreId, Note, Remark, TargetStoreId, out intUnknownSkuId);
			UnknownSkuId = intUnknownSkuId;
			return returnValue;
		}

		/// <summary>
		/// Like AddReceiptRow, this always stores the "Correct" condition status id. It is looked
		/// up here and inserted among the arguments in the data layer's order.
		/// </summary>
		public static void UpdReceiptRow(int ReceiptRowId, int AmtReceived, int AmtCorrected, string SkuNumber, string Note, int SourceId, string Remark) {
			int intRc;

			BlStatus blStatus = new BlStatus();
			intRc = blStatus.GetConditionStatusId("Correct");

			DlReceipt dlReceipt = new DlReceipt();
			dlReceipt.UpdReceiptRow(ReceiptRowId, AmtReceived, AmtCorrected, SkuNumber, intRc, Note, SourceId, Remark);
		}

		public static void DelReceiptRow(int ReceiptRowId) {
			DlReceipt dlReceipt = new DlReceipt();
			dlReceipt.DelReceiptRow(ReceiptRowId);
		}

		public static void DelExtReceiptItemRows(int ReceiptId, int ItemId) {
			DlReceipt dlReceipt = new DlReceipt();
			dlReceipt.DelExtReceiptItemRows(ReceiptId, ItemId);
		}


		public static int MakeReceiptNr(string InExt, out string UIReceiptNr) {
			DlReceipt dlReceipt = new DlReceipt();
			return dlReceipt.MakeReceiptNr(InExt, out UIReceiptNr);
		}


		public static int MakeCorrectionReceipt(string InternalNr, string InExt) {
			DlReceipt dlReceipt = new DlReceipt();
			return dlReceipt.MakeCorrectionReceipt(InternalNr, InExt);
		}

		public static void InsReceiptDetail(int ReceiptId, int ReceiptNoticeId) {
			DlReceipt dlReceipt = new DlReceipt();
			dlReceipt.InsReceiptDetail(ReceiptId, ReceiptNoticeId);
		}

		public static void DeleteReceipt(int ReceiptId) {
			DlReceipt dlReceipt = new DlReceipt();
			dlReceipt.DeleteReceipt(ReceiptId);
		}

		public static DataSet GetReceiptRowsPerItem(int ReceiptId, bool Met0Regels) {
			DlReceipt dlReceipt = new DlReceipt();
			return dlReceipt.GetReceiptRowsPerItem(ReceiptId, Met0Regels);
		}

		public static DataSet GetReceiptRowsPerArticle(int ReceiptId, int LanguageId) {
			DlReceipt dlReceipt = new DlReceipt();
			return dlReceipt.GetReceiptRowsPerArticle(ReceiptId, LanguageId);
		}

		public static DataSet GetReceiptRowsPerMatrix(int ItemId, int ReceiptId, int CharTypeIdTab, string CharValueTab, int CharTypeIdHorz) {
			DlReceipt dlReceipt = new DlReceipt();
			return dlReceipt.GetReceiptRowsPerMatrix(ItemId, ReceiptId, CharTypeIdTab, CharValueTab, CharTypeIdHorz);
		}

		public static int GetReceiptMatrixTabOrderAmt(int ItemId, int ReceiptId, int CharTypeId, int CharRefValueId) {
			DlReceipt dlReceipt = new DlReceipt();
			return dlReceipt.GetReceiptMatrixTabOrderAmt(ItemId, ReceiptId, CharTypeId, CharRefValueId);
		}

		public static int CountOpenReceipts(string InExt) {
			DlReceipt dlReceipt = new DlReceipt();
			return dlReceipt.CountOpenReceipts(InExt);
		}

		/// <summary>
		/// true maps to 'E' and false to 'I'. Only the first row of the first table is read, so an
		/// empty result throws on the index. Amounts stay 0 when their column is DBNull. The
		/// display receipt number is returned, or an empty string when it is DBNull.
		/// </summary>
		public static string CountSkuOtherReceived(int ReceiptRowId, int SkuSerialId, bool ExternIntern, out int AmtReceived, out int AmtCorrected) {
			AmtReceived = 0;
			AmtCorrected = 0;
			char ExtInt;

			DlReceipt dlReceipt = new DlReceipt();
			if(ExternIntern) {
				ExtInt = 'E';
			}
			else {
				ExtInt = 'I';
			}
			DataSet ds = dlReceipt.CountSkuOtherReceived(ReceiptRowId, SkuSerialId, ExtInt);
			DataRow dr = ds.Tables[0].Rows[0];
			if(dr["AmtRows"] != System.DBNull.Value) {
				int nAmtRows = (int)dr["AmtRows"];
			}
			if(dr["AmtReceived"] != System.DBNull.Value) {
				AmtReceived = (int)dr["AmtReceived"];
			}
			if(dr["AmtCorrected"] != System.DBNull.Value) {
				AmtCorrected = (int)dr["AmtCorrected"];
			}
			if(dr["UIReceiptNr"] != System.DBNull.Value) {
				return (string)dr["UIReceiptNr"];
			}
			else {
				return "";
			}
		}

		/// <summary>
		/// Sends the ordered tag's SKU, unknown SKU, row ids and characteristic strings, the
		/// received and corrected amounts, the ordered amount for validation, a note read from the
		/// resource key "INGEGEVENVIAORDERMATRIX" and an empty SKU number. If the amounts fail the
		/// check, the exception leaves all tags untouched.
		/// </summary>
		public static bool MatrixUpdate(int mtxItemId, int mtxReceiptId, ref MatrixCellTag OrderedTag, ref MatrixCellTag ReceivedTag, ref MatrixCellTag CorrectedTag, LORROLIOResourceManager ACARM) {
			bool returnValue;
			int mtxNewReceiptRowId = -1;
			int mtxNewUnknownSkuId = -1;
			returnValue = MatrixUpdate(mtxItemId, mtxReceiptId, OrderedTag.SkuSerialId, OrderedTag.UnknownSkuId, OrderedTag.ReceiptRowId, ReceivedTag.Amount, CorrectedTag.Amount, OrderedTag.Amount, ACARM.GetString("INGEGEVENVIAORDERMATRIX"), string.Empty, OrderedTag.CharTypeStr, OrderedTag.CharValueStr, out mtxNewReceiptRowId, out mtxNewUnknownSkuId);
			// Only the ordered tag is tested for -1 (no row stored yet). When it is -1, the new
			// ids are written to all three tags so the cell's next update changes the row just
			// created instead of adding another one.
			if(OrderedTag.ReceiptRowId == -1) {
				OrderedTag.ReceiptRowId = mtxNewReceiptRowId;
				CorrectedTag.ReceiptRowId = mtxNewReceiptRowId;
				ReceivedTag.ReceiptRowId = mtxNewReceiptRowId;
			}
			if(OrderedTag.UnknownSkuId == -1) {
				OrderedTag.UnknownSkuId = mtxNewUnknownSkuId;
				CorrectedTag.UnknownSkuId = mtxNewUnknownSkuId;
				ReceivedTag.UnknownSkuId = mtxNewUnknownSkuId;
			}
			return returnValue;
		}

		/// <summary>
		/// Check the Amounts that are entered for the receipt.
		/// N.B. This function makes the assumption that AmtOrdered is the total
		/// ordered value for this receipt.
		/// </summary>
		/// <param name="AmtOrdered"></param>
		/// <param name="AmtReceived"></param>
		/// <param name="AmtCorrected"></param>
		/// <returns></returns>
		public static bool CheckAmounts(int AmtOrdered, int AmtReceived, int AmtCorrected) {
			bool returnValue = true;
			int leftover = 0;

			// The leftover is the amount still open, never below zero. Example: ordered 10 and
			// received 7 give a leftover of 3, so a correction of 3 passes and 4 fails. Ordered 5
			// and received 8 give 0, so any positive correction fails.
			if (AmtOrdered - AmtReceived <= 0)
				leftover = 0;
			else
				leftover = AmtOrdered - AmtReceived;
			
			if (AmtCorrected > leftover)
				returnValue = false;

			// Any negative amount fails, whatever the leftover is.
			if (AmtCorrected < 0 || AmtReceived < 0 || AmtOrdered < 0)
				returnValue = false;

			return returnValue;
		}

		public static bool MatrixUpdate(int mtxItemId, int mtxReceiptId, int mtxSkuSerialId, int mtxUnknownSkuId, int mtxReceiptRowId, int mtxAmountReceived, int mtxAmountCorrected, int mtxAmountOrdered, string mtxNote, string mtxSkuNumber, string mtxCharTypeStr, string mtxCharValueStr, out int mtxNewReceiptRowId, out int mtxNewUnknownSkuId) {
			// Validation runs before a DlReceipt is created, so amounts that fail are never
			// written. The ordered amount is used only for this check and is not passed to the
			// data layer.
			if (!CheckAmounts(mtxAmountOrdered, mtxAmountReceived, mtxAmountCorrected)) {
				throw new LORROLIOBusinessLogicException("Correced >= Ordered - Received");
			}

			DlReceipt dlReceipt = new DlReceipt();
			return dlReceipt.MatrixUpdate(mtxItemId, mtxReceiptId, mtxSkuSerialId, mtxUnknownSkuId, mtxReceiptRowId, mtxAmountReceived, mtxAmountCorrected, mtxNote, mtxSkuNumber, mtxCharTypeStr, mtxCharValueStr, out mtxNewReceiptRowId, out mtxNewUnknownSkuId);
		}
		#endregion // Methods
	}
}
