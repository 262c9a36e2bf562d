/*
 * Wraps DlReceiptNotice for the business layer. An instance keeps the order number, e-order flag,
 * counters and status of one receipt notice filled by GetReceiptNotice. Each static method creates
 * its own DlReceiptNotice and forwards the call, returning the data layer's result or out values
 * as they are. External and internal variants share one data-layer method and differ only in the
 * literal "E" or "I" they pass. BlReceiptNoticeCrit derives from the data-layer criteria class, so
 * a criteria object built in the business layer is handed to the data layer as it is.
 */
using System.Data;
using StoreManApp.DataLayer;
namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// Summary description for BlReceiptNotice.
	/// </summary>
	public class BlReceiptNotice: LORROLIO.Support.BusinessLayer.BusinessObjectBase
	{
		#region Members
		/// <summary>
		/// Holds the order number passed to the last successful GetReceiptNotice, and null after a
		/// failed one or before any load.
		/// </summary>
		private string intOrderNr;
		/// <summary>
		/// Starts at -1 and has only a getter, so GetReceiptNotice is the only way it changes.
		/// </summary>
		private int receiptNoticeId;
		private bool isE_Order;
		/// <summary>
		/// The four counters start at 0 and are overwritten on every GetReceiptNotice call,
		/// whatever that call returns.
		/// </summary>
		private int toReceive;
		private int countedReceipts;
		private int amtReceived;
		private int amtCorrected;
		private string statusSystemCode;
		private string statusDesc;
		#endregion

		#region CtrDter
		/// <summary>
		/// CtrDter
		/// </summary>
		public BlReceiptNotice() { //CtrDter()
			// Defaults mark an unloaded notice: null order number, id -1, not an e-order, all
			// counters 0 and no status.
			intOrderNr=null;receiptNoticeId=-1;
			isE_Order=false;	toReceive=0;countedReceipts=0;amtReceived=0;amtCorrected=0;
			statusSystemCode=null;statusDesc=null;
		}//CtrDter()
		#endregion

		#region Properties

		/// <summary>
		/// IntOrderNr
		/// </summary>
		public string IntOrderNr{ get{return intOrderNr;} 
			set{intOrderNr=value;} 
		}
		/// <summary>
		/// IsE_Order
		/// </summary>
		public bool IsE_Order{ get{return isE_Order;} 
			set{isE_Order=value;} 
		}
		/// <summary>
		/// ReceiptNoticeId
		/// </summary>
		public int ReceiptNoticeId{ get{return receiptNoticeId;} 
		}
		/// <summary>
		/// ToReceive
		/// </summary>
		public int ToReceive{ get{return toReceive;} 
			set{toReceive=value;} 
		}
		/// <summary>
		/// CountedReceipts
		/// </summary>
		public int CountedReceipts{ get{return countedReceipts;} 
			set{countedReceipts=value;} 
		}
		/// <summary>
		/// AmtReceived
		/// </summary>
		public int AmtReceived{ get{return amtReceived;} 
			set{amtReceived=value;} 
		}
		/// <summary>
		/// AmtCorrected
		/// </summary>
		public int AmtCorrected{ get{return amtCorrected;} 
			set{amtCorrected=value;} 
		}
		/// <summary>
		/// StatusSystemCode
		/// </summary>
		public string StatusSystemCode{ get{return statusSystemCode;} 
			set{statusSystemCode=value;} 
		}
		/// <summary>
		/// StatusDesc
		/// </summary>
		public string StatusDesc{ get{return statusDesc;} 
			set{statusDesc=value;} 
		}
		#endregion
		#region LoadById
		/// <summary>
		/// GetReceiptNotice
		/// </summary>
		public bool GetReceiptNotice(string pIntOrderNr, int LanguageId) {
			// Stays false unless the data-layer lookup reports success.
			bool lOk=false;

			// A fresh data-layer object is used for each call; nothing from an earlier lookup
			// carries over into it.
			DlReceiptNotice loDLREceiptNotice = new DlReceiptNotice();
			if (loDLREceiptNotice.GetReceiptNotice(pIntOrderNr,LanguageId)) {
				// The order number stored is the argument as passed, not a value read back from
				// the data layer.
				intOrderNr=pIntOrderNr;
				lOk=true;
			}
			else {
				// Clearing the order number is the only change made here on a failed lookup; the
				// copying below still runs.
				intOrderNr=null;
				lOk=false;
			}
			// These copies run on success and on failure alike, so after a failed lookup the
			// fields hold whatever the data-layer object exposes and only IntOrderNr shows the
			// failure.
			isE_Order=loDLREceiptNotice.IsE_Order;
			receiptNoticeId=loDLREceiptNotice.ReceiptNoticeId;
			toReceive=loDLREceiptNotice.ToReceive;
			countedReceipts=loDLREceiptNotice.CountedReceipts;
			amtReceived=loDLREceiptNotice.AmtReceived;
			amtCorrected=loDLREceiptNotice.AmtCorrected;
			statusSystemCode=loDLREceiptNotice.StatusSystemCode;
			statusDesc=loDLREceiptNotice.StatusDesc;
			// True only when the data layer found the notice for this order number and language.
			return lOk;
		}//GetReceiptNotice()
		#endregion
		#region Functies
		/// <summary>
		/// CanReceiptNoticeBeClosed
		/// </summary>
		public static bool CanReceiptNoticeBeClosed(string pIntOrderNr, out string OpenReceiptNr, out string OpenReceiptStatus, out bool ReceiptAmtOk) {
			// The three out parameters are filled by the data layer and reach the caller on both
			// return paths; the return value mirrors the data-layer result.
			DlReceiptNotice dlReceiptNotice = new DlReceiptNotice();
			if (dlReceiptNotice.CanReceiptNoticeBeClosed(pIntOrderNr, out OpenReceiptNr, out OpenReceiptStatus, out ReceiptAmtOk)) {
				return true;
			}
			else {
				return false;
			}
		}//CanReceiptNoticeBeClosed()
		/// <summary>
		/// CloseReceiptNotice
		/// </summary>
		public static void CloseReceiptNotice(string pIntOrderNr, bool ReceiptStatusOk, bool ReceiptAmtOk) {
			// Both flags are forwarded unchanged; this wrapper does no check of its own before the
			// close.
			DlReceiptNotice dlReceiptNotice = new DlReceiptNotice();
			dlReceiptNotice.CloseReceiptNotice(pIntOrderNr, ReceiptStatusOk, ReceiptAmtOk);
		}//CloseReceiptNotice()
		/// <summary>
		/// CancelReceipt
		/// </summary>
		public static void CancelReceipt(int ReceiptId, string EmployeeLogName, string Remark) {
			DlReceiptNotice dlReceiptNotice = new DlReceiptNotice();
			dlReceiptNotice.CancelReceipt(ReceiptId, EmployeeLogName, Remark);
		}//CancelReceipt()
		/// <summary>
		/// CompleteReceipt
		/// </summary>
		public static string CompleteReceipt(int ReceiptId, string EmployeeLogName, string Remark, out int ExecStatus) {
			// Both the returned string and ExecStatus come straight from the data layer.
			DlReceiptNotice dlReceiptNotice = new DlReceiptNotice();
			return dlReceiptNotice.CompleteReceipt(ReceiptId, EmployeeLogName, Remark, out ExecStatus);
		}//CompleteReceipt()
		/// <summary>
		/// CanUseE_Order
		/// </summary>
		public static int CanUseE_Order(int ReceiptNoticeId) {
			// Returns the data layer's integer result for the given notice id unchanged.
			DlReceiptNotice dlReceiptNotice = new DlReceiptNotice();
			return dlReceiptNotice.CanUseE_Order(ReceiptNoticeId);
		}//CanUseE_Order()
		/// <summary>
		/// ExistReceiptNotices
		/// </summary>
		public static bool ExistReceiptNotices() {
			// Takes no filter; the answer comes entirely from the data layer.
			DlReceiptNotice dlReceiptNotice = new DlReceiptNotice();
			return dlReceiptNotice.ExistReceiptNotices();
		}//ExistReceiptNotices()
		/// <summary>
		/// GetReceiptNoticeInfo
		/// </summary>
		public static DataRow GetReceiptNoticeInfo(string InternalNr, int LanguageId) {
			// Returns one DataRow rather than a DataSet, for the given internal number and
			// language.
			DlReceiptNotice dlReceiptNotice = new DlReceiptNotice();
			return dlReceiptNotice.GetReceiptNoticeInfo(InternalNr, LanguageId);
		}//GetReceiptNoticeInfo()
		/// <summary>
		/// GetExtReceiptNoticeNrs
		/// </summary>
		public static DataSet GetExtReceiptNoticeNrs() {
			DlReceiptNotice dlReceiptNotice = new DlReceiptNotice();
			// The literal "E" selects external notice numbers from the shared data-layer query;
			// GetIntReceiptNoticeNrs passes "I" to the same method.
			return dlReceiptNotice.GetReceiptNoticeNrs("E");

		}//GetExtReceiptNoticeNrs()
		/// <summary>
		/// GetIntReceiptNoticeNrs
		/// </summary>
		public static DataSet GetIntReceiptNoticeNrs() {
			DlReceiptNotice dlReceiptNotice = new DlReceiptNotice();
			// Same query as GetExtReceiptNoticeNrs, with "I" in place of "E".
			return dlReceiptNotice.GetReceiptNoticeNrs("I");

		}//GetIntReceiptNoticeNrs()
		/// <summary>
		/// GetReceiptNoticeRowsByInternalNr()
		/// </summary>
		public static DataSet GetReceiptNoticeRowsByInternalNr(string InternalNr) {
			DlReceiptNotice dlReceiptNotice = new DlReceiptNotice();
			return dlReceiptNotice.GetReceiptNoticeRowsByInternalNr(InternalNr);
		}//GetReceiptNoticeRowsByInternalNr()
		/// <summary>
		/// FIFOExtReceipt
		/// </summary>
		public static DataSet FIFOExtReceipt(int ReceiptId, int ThirdPartyId, int TargetStoreId, out string InternNrMetOpenReceipt) {
			DlReceiptNotice dlReceiptNotice = new DlReceiptNotice();
			// The third-party id goes in the same position as the source store id in
			// FIFOIntReceipt; only the "E" literal tells the data layer which kind it is.
			return dlReceiptNotice.FIFOReceipt(ReceiptId, ThirdPartyId, TargetStoreId, "E", out InternNrMetOpenReceipt);
		}//FIFOExtReceipt()
		/// <summary>
		/// FIFOINtReceipt
		/// </summary>
		public static DataSet FIFOIntReceipt(int ReceiptId, int SourceStoreId, int TargetStoreId, out string InternNrMetOpenReceipt) {
			DlReceiptNotice dlReceiptNotice = new DlReceiptNotice();
			// Shares FIFOReceipt with the external variant; here the second argument is a source
			// store and the kind literal is "I".
			return dlReceiptNotice.FIFOReceipt(ReceiptId, SourceStoreId, TargetStoreId, "I", out InternNrMetOpenReceipt);
		}//FIFOIntReceipt()
		/// <summary>
		/// GetExtReceiptNoticesByCriteria
		/// </summary>
		public static DataSet GetExtReceiptNoticesByCriteria(BlReceiptNoticeCrit crits) {
			DlReceiptNotice dlReceiptNotice = new DlReceiptNotice();
			// The criteria object is passed on as is, because BlReceiptNoticeCrit is a
			// DlReceiptNoticeCrit.
			return dlReceiptNotice.GetExtReceiptNoticesByCriteria(crits);
		}//GetExtReceiptNoticesByCriteria()
		/// <summary>
		/// GetIntReceiptNoticesByCriteria
		/// </summary>
		public static DataSet GetIntReceiptNoticesByCriteria(BlReceiptNoticeCrit crits) {
			DlReceiptNotice dlReceiptNotice = new DlReceiptNotice();
			// Internal counterpart of GetExtReceiptNoticesByCriteria, calling a separate
			// data-layer method.
			return dlReceiptNotice.GetIntReceiptNoticesByCriteria(crits);
		}//GetIntReceiptNoticesByCriteria()
		/// <summary>
		/// GetExtReceiptNoticeById
		/// </summary>
		public static DataSet GetExtReceiptNoticeById(int ReceiptNoticeId) {
			DlReceiptNotice dlReceiptNotice = new DlReceiptNotice();
			// Looks up one external notice by id and returns it as a DataSet; the internal variant
			// below uses a separate data-layer method.
			return dlReceiptNotice.GetExtReceiptNoticeById(ReceiptNoticeId);
		}//GetExtReceiptNoticeById()
		/// <summary>
		/// GetIntReceiptNoticeById
		/// </summary>
		public static DataSet GetIntReceiptNoticeById(int ReceiptNoticeId) {
			DlReceiptNotice dlReceiptNotice = new DlReceiptNotice();
			return dlReceiptNotice.GetIntReceiptNoticeById(ReceiptNoticeId);
		}//GetIntReceiptNoticeById()
		/// <summary>
		/// GetExternalOrderNrs
		/// </summary>
		public static DataSet GetExternalOrderNrs() {
			DlReceiptNotice dlDispatchOrder = new DlReceiptNotice();
			// Takes no parameters and returns the data layer's DataSet unchanged.
			return dlDispatchOrder.GetExternalOrderNrs();
		}//GetExternalOrderNrs()
		#endregion

	}//class BlReceiptNotice
	/// <summary>
	/// BlReceiptNoticeCrit
	/// </summary>
	public class BlReceiptNoticeCrit: StoreManApp.DataLayer.DlReceiptNoticeCrit
	{
		/// <summary>
		/// Ctr
		/// </summary>
		public BlReceiptNoticeCrit() {
		}//ctr
	}
}//namespace BusinessLayer
