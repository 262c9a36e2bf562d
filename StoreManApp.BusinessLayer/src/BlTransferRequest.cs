/*
 * Business-layer access to transfer requests and their rows through DlTransferRequest. An instance
 * holds the id, number and display number of one request, filled by LoadById, which clears them to
 * -1 or null on a miss. Most static methods create a fresh DlTransferRequest and forward to it.
 * CheckAmounts validates three quantities without touching the data layer. One MatrixUpdate
 * overload unpacks a MatrixCellTag, calls the other, and writes a newly created row id back into
 * the tag. The criteria and client-selection classes derive from their data-layer counterparts so
 * they can be passed down as they are.
 */
using System;
using System.Data;
using StoreManApp.DataLayer;

namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// BlTransferRequest
	/// </summary>
	public class BlTransferRequest: LORROLIO.Support.BusinessLayer.BusinessObjectBase
	{
		#region Members
		/// <summary>
		/// Key sent to the data layer by LoadById; -1 means unset or not found.
		/// </summary>
		private int nTransferRequestId;
		/// <summary>
		/// Numeric request number; the display form is kept separately in sUITransferRequestNr.
		/// </summary>
		private int nTransferRequestNr;
		private string sUITransferRequestNr;
		#endregion

		#region Constructor & Destructor
		/// <summary>
		/// Default constructor, inits members.
		/// </summary>
		public BlTransferRequest() { //Constr()
			// -1 for both numbers and null for the display number mark an unloaded request, and
			// LoadById restores the same values on a miss.
			nTransferRequestId=-1;
			nTransferRequestNr=-1;
			sUITransferRequestNr=null;
		}//Constr()
		#endregion

		#region Public properties
		/// <summary>
		/// Gets/sets TransferRequestId.
		/// </summary>
		public int TransferRequestId { get{return nTransferRequestId;} set{nTransferRequestId=value;} }
		/// <summary>
		/// Gets/sets TransferRequestNr.
		/// </summary>
		public int TransferRequestNr { get{return nTransferRequestNr;} set{nTransferRequestNr=value;} }
		/// <summary>
		/// Gets/sets UITransferRequestNr.
		/// </summary>
		public string UITransferRequestNr { get{return sUITransferRequestNr;} set{sUITransferRequestNr=value;} }
		#endregion
		#region LoadById
		/// <summary>
		/// LoadById()
		/// </summary>
		public bool LoadById() {
			// Overwritten on both branches, so its initial true never reaches the caller.
			bool lSuccess= true;
			DlTransferRequest oDlTransferRequest = new DlTransferRequest();
			// The key has to be on the data-layer object before its LoadById, which takes no
			// argument.
			oDlTransferRequest.TransferRequestId=this.nTransferRequestId;
			if (oDlTransferRequest.LoadById()) {
				// Assigning the id back from the data layer lets a successful load overwrite the
				// requested key with the stored one.
				nTransferRequestId=oDlTransferRequest.TransferRequestId;
				nTransferRequestNr=oDlTransferRequest.TransferRequestNr;
				sUITransferRequestNr=oDlTransferRequest.UITransferRequestNr;
				lSuccess=true;
			}//if
			else {
				// On a miss all three fields go back to their defaults, so TransferRequestId no
				// longer shows which key was requested.
				nTransferRequestId=-1;
				nTransferRequestNr=-1;
				sUITransferRequestNr=null;
				lSuccess=false;
			}//else
			// Disposed after copying; an exception thrown from the load call would skip this step.
			oDlTransferRequest.Dispose();
			return lSuccess;	
		}//LoadById
		/// <summary>
		/// LoadById
		/// </summary>
		public bool LoadById(int nTransferRequestId) {
			// Sets the key through the property and then runs the parameterless load.
			TransferRequestId=nTransferRequestId;
			return LoadById();
		}//LoadById()
		#endregion
		#region Functies
		/// <summary>
		/// GetTransferReqNrs
		/// </summary>
		public static DataSet GetTransferReqNrs() {
			DlTransferRequest dlTransferRequest = new DlTransferRequest();
			// The finally block disposes the data-layer object even when the query throws; the
			// DataSet is obtained before the disposal runs.
			try {
				return dlTransferRequest.GetTransferReqNrs();
			}
			finally {
				dlTransferRequest.Dispose();
			}
		} //GetTransferReqNrs()
		/// <summary>
		/// GetTransferReqsByCriteria
		/// </summary>
		public static DataSet GetTransferReqsByCriteria(BlTransferReqCrit crits) {
			DlTransferRequest dlTransferRequest = new DlTransferRequest();
			// The criteria object passes straight through, since BlTransferReqCrit derives from
			// DlTransferReqCrit.
			return dlTransferRequest.GetTransferReqsByCriteria(crits);
		}//GetTransferReqsByCriteria
		/// <summary>
		/// GetTransferReqByTransferReqId
		/// </summary>
		public static DataSet GetTransferReqByTransferReqId(int TransferRequestId) {
			DlTransferRequest dlTransferRequest = new DlTransferRequest();
			return dlTransferRequest.GetTransferReqByTransferReqId(TransferRequestId);
		}//GetTransferReqByTransferReqId()
		/// <summary>
		/// GetTransferReqStatusList
		/// </summary>
		public static DataSet GetTransferReqStatusList(int TransferRequestId) {
			DlTransferRequest dlTransferRequest = new DlTransferRequest();
			return dlTransferRequest.GetTransferReqStatusList(TransferRequestId);
		}//GetTransferReqStatusList()
		/// <summary>
		/// ChgTransferReq
		/// </summary>
		public static void ChgTransferReq(int TransferRequestId, DateTime TransferReqDate, string ReceiptClientAction, int StatusIdClientAction, int SnoozeDays) {
			DlTransferRequest dlTransferRequest = new DlTransferRequest();
			// All change parameters, including SnoozeDays and the client-action values, go to the
			// data layer unchanged; nothing is validated here.
			dlTransferRequest.ChgTransferReq(TransferRequestId, TransferReqDate, ReceiptClientAction, StatusIdClientAction, SnoozeDays);
		}//ChgTransferReq()
		/// <summary>
		/// ChgTransferReqClient
		/// </summary>
		public static void ChgTransferReqClient(int TransferRequestId, int LocalClientId, int OsClientId, string OsClientNumber, string OsClientName) {
			DlTransferRequest dlTransferRequest = new DlTransferRequest();
			dlTransferRequest.ChgTransferReqClient(TransferRequestId, LocalClientId, OsClientId, OsClientNumber, OsClientName);
		}//ChgTransferReqClient()
		/// <summary>
		/// ChgTransferReqStatus
		/// </summary>
		public static void ChgTransferReqStatus(int TransferRequestId, string StatusSystemCode) {
			DlTransferRequest dlTransferRequest = new DlTransferRequest();
			dlTransferRequest.ChgTransferReqStatus(TransferRequestId, StatusSystemCode);
		}//ChgTransferReqStatus()
		/// <summary>
		/// AddTransferReq
		/// </summary>
		public static int AddTransferReq(int TransferRequestNr, int LocalClientId, int ClientId, string ClientNumber, string ClientName, string ReceiptClientAction, DateTime TransferRequestDate) {
			DlTransferRequest dlTransferRequest = new DlTransferRequest();
			// Returns the data layer's integer result for the new request unchanged.
			return dlTransferRequest.AddTransferReq(TransferRequestNr, LocalClientId, ClientId, ClientNumber, ClientName, ReceiptClientAction, TransferRequestDate);
		}//AddTransferReq()
		/// <summary>
		/// DelTransferRequestRow
		/// </summary>
		public static void DelTransferRequestRow(int TransferRequestRowId) {
			DlTransferRequest dlTransferRequest = new DlTransferRequest();
			dlTransferRequest.DelTransferRequestRow(TransferRequestRowId);
		}//DelTransferRequestRow()
		/// <summary>
		/// DelTransferReqItemRows
		/// </summary>
		public static void DelTransferReqItemRows(int TransferRequestId, int ItemId) {
			DlTransferRequest dlTransferRequest = new DlTransferRequest();
			dlTransferRequest.DelTransferReqItemRows(TransferRequestId, ItemId);
		}//DelTransferReqItemRows()
		/// <summary>
		/// AddTransferRequestRow
		/// </summary>
		public static int AddTransferRequestRow(int TransferRequestId, string SkuNumber, int AmtRequested, string Remark) {
			DlTransferRequest dlTransferRequest = new DlTransferRequest();
			// Row additions take a SKU number, not a SKU id; the integer result comes back
			// unchanged.
			return dlTransferRequest.AddTransferRequestRow(TransferRequestId, SkuNumber, AmtRequested, Remark);
		}//AddTransferRequestRow()
		/// <summary>
		/// UpdTransferRequestRow
		/// </summary>
		public static void UpdTransferRequestRow(int TransferRequestRowId, int AmtRequested, string Remark) {
			DlTransferRequest dlTransferRequest = new DlTransferRequest();
			dlTransferRequest.UpdTransferRequestRow(TransferRequestRowId, AmtRequested, Remark);
		}//UpdTransferRequestRow()
		/// <summary>
		/// UpdTransferRequestRowSkuNr
		/// </summary>
		public static void UpdTransferRequestRowSkuNr(int TransferRequestRowId, string SkuNumber) {
			DlTransferRequest dlTransferRequest = new DlTransferRequest();
			dlTransferRequest.UpdTransferRequestRowSkuNr(TransferRequestRowId, SkuNumber);
		}//UpdTransferRequestRowSkuNr()
		/// <summary>
		/// TransferRequestRowMerge
		/// </summary>
		public static void TransferRequestRowMerge(int TransferRequestRowId1, int TransferRequestRowId2) {
			DlTransferRequest dlTransferRequest = new DlTransferRequest();
			// Both row ids are forwarded in the given order.
			dlTransferRequest.TransferRequestRowMerge(TransferRequestRowId1, TransferRequestRowId2);
		}//TransferRequestRowMerge()
		/// <summary>
		/// CancelTransferReq
		/// </summary>
		public static void CancelTransferReq(int TransferRequestId, string EmployeeLogName, string Remark) {
			DlTransferRequest dlTransferRequest = new DlTransferRequest();
			dlTransferRequest.CancelTransferReq(TransferRequestId, EmployeeLogName, Remark);
		}//CancelTransferReq()
		/// <summary>
		/// CompleteTransferReq
		/// </summary>
		public static string CompleteTransferReq(int TransferRequestId, string EmployeeLogName, string Remark) {
			DlTransferRequest dlTransferRequest = new DlTransferRequest();
			// Like CancelTransferReq, takes the employee log name and remark, but also returns the
			// data layer's string result.
			return dlTransferRequest.CompleteTransferReq(TransferRequestId, EmployeeLogName, Remark);
		}//CompleteTransferReq()
		/// <summary>
		/// MakeTransferReqNr
		/// </summary>
		public static int MakeTransferReqNr(out string UITransferRequestNr) {
			DlTransferRequest dlTransferRequest = new DlTransferRequest();
			// Returns the numeric request number and gives its display form through the out
			// parameter, matching the two number fields of this class.
			return dlTransferRequest.MakeTransferReqNr(out UITransferRequestNr);
		}//MakeTransferReqNr()
		/// <summary>
		/// InsTransferReqDetail
		/// </summary>
		public static void InsTransferReqDetail(int TransferRequestId, int TransferRequestOrderId) {
			DlTransferRequest dlTransferRequest = new DlTransferRequest();
			dlTransferRequest.InsTransferReqDetail(TransferRequestId, TransferRequestOrderId);
		}//InsTransferReqDetail()
		/// <summary>
		/// DeleteTransferReq
		/// </summary>
		public static void DeleteTransferReq(int TransferRequestId) {
			DlTransferRequest dlTransferRequest = new DlTransferRequest();
			dlTransferRequest.DeleteTransferReq(TransferRequestId);
		}//DeleteTransferReq()
		/// <summary>
		/// GetTransferRequestRowsPerItem()
		/// </summary>
		public static DataSet GetTransferRequestRowsPerItem(int TransferRequestId, bool Met0Regels) {
			DlTransferRequest dlTransferRequest = new DlTransferRequest();
			// Met0Regels is forwarded as given to choose the row set the data layer returns.
			return dlTransferRequest.GetTransferRequestRowsPerItem(TransferRequestId, Met0Regels);
		}//GetTransferRequestRowsPerItem()
		/// <summary>
		/// GetTransferRequestRowsPerArticle()
		/// </summary>
		public static DataSet GetTransferRequestRowsPerArticle(int TransferRequestId, int LanguageId) {
			DlTransferRequest dlTransferRequest = new DlTransferRequest();
			return dlTransferRequest.GetTransferRequestRowsPerArticle(TransferRequestId, LanguageId);
		}//GetTransferRequestRowsPerArticle()
		/// <summary>
		/// GetTransferRequestRowsPerMatrix()
		/// </summary>
		public static DataSet GetTransferRequestRowsPerMatrix(int ItemId, int TransferRequestId, int CharTypeIdTab, string CharValueTab, int CharTypeIdHorz) {
			DlTransferRequest dlTransferRequest = new DlTransferRequest();
			// The tab characteristic type and value and the horizontal characteristic type pick
			// which matrix slice of the item's rows comes back.
			return dlTransferRequest.GetTransferRequestRowsPerMatrix(ItemId, TransferRequestId, CharTypeIdTab, CharValueTab, CharTypeIdHorz);
		}//GetTransferRequestRowsPerMatrix()
		/// <summary>
		/// CountOpenTransferReqs
		/// </summary>
		public static int CountOpenTransferReqs() {
			DlTransferRequest dlTransferRequest = new DlTransferRequest();
			return dlTransferRequest.CountOpenTransferReqs();
		}//CountOpenTransferReqs()
		/// <summary>
		/// TransferRequestDeleteAmounts
		/// </summary>
		public static void TransferRequestDeleteAmounts(int TransferRequestId, int ItemId, int CharTypeId, string CharValueTab) {
			DlTransferRequest dlTransferRequest = new DlTransferRequest();
			// Clears amounts for one item, narrowed by a characteristic type and a tab value.
			dlTransferRequest.TransferRequestDeleteAmounts(TransferRequestId, ItemId, CharTypeId, CharValueTab);
		}//TransferRequestDeleteAmounts()
		/// <summary>
		/// MatrixUpdate
		/// </summary>
		public static bool MatrixUpdate(int mtxItemId, int mtxTransferRequestId, ref MatrixCellTag RequestedTag, LORROLIO.Support.Tools.LORROLIOResourceManager ACARM) {
			// Always set by the call below.
			bool lSuccess;							
			int mtxNewTransferRequestRowId = -1;
			// The tag's SKU id, row id, amount and characteristic strings feed the explicit
			// overload; the request id goes in the position named mtxReceiptId.
			lSuccess=BlTransferRequest.MatrixUpdate(mtxItemId, mtxTransferRequestId, RequestedTag.SkuId, RequestedTag.ReceiptRowId, RequestedTag.Amount, 
				RequestedTag.CharTypeStr, RequestedTag.CharValueStr, out mtxNewTransferRequestRowId);
				// A row id of -1 means the cell had no row yet, so the id reported back replaces
				// it; an existing id, for example 12, stays 12 whatever comes back. This
				// write-back happens even when the update reports failure, and because the tag is
				// passed by ref the caller's tag sees it.
				if (RequestedTag.ReceiptRowId== -1)
					RequestedTag.ReceiptRowId = mtxNewTransferRequestRowId;
			return lSuccess;		
		}//MatrixUpdate()

		/// <summary>
		/// CheckAmounts
		/// </summary>
		public static bool CheckAmounts(int AmtOrdered, int AmtRequested, int AmtCorrected) {
			//All Ok ?
			bool lSuccess = true;
			//Calculate the remaining amt. to be received:
			int Remaining = 0;
			// Remaining is AmtOrdered minus AmtRequested, floored at 0: ordered 10 and requested 4
			// give 6, while ordered 3 and requested 5 give 0.
			if ((AmtOrdered-AmtRequested) <= 0)
				Remaining = 0;
			else
				Remaining = AmtOrdered-AmtRequested;
			//All Ok ?
			if (AmtCorrected > Remaining) 
				lSuccess = false;
			//none of the 3 may be negative
			if (AmtCorrected < 0   || AmtRequested < 0 || AmtOrdered < 0)
				lSuccess = false;
			// True only when AmtCorrected is no more than Remaining and none of the three values
			// is negative; with ordered 10 and requested 4 a correction of 6 passes, 7 fails and
			// -1 fails.
			return lSuccess;
		}//CheckAmounts()
		/// <summary>
		/// MatrixUpdate
		/// </summary>
		public static bool MatrixUpdate(int mtxItemId, int mtxReceiptId, int mtxSkuId, int mtxReceiptRowId, 
			int mtxAmountRequested, string mtxCharTypeStr, string mtxCharValueStr, out int mtxNewReceiptRowId) {
			// Does the actual write for the tag-based overload; the new row id comes back through
			// mtxNewReceiptRowId.
			DlTransferRequest dlTransferRequest = new DlTransferRequest();
			return dlTransferRequest.MatrixUpdate(mtxItemId, mtxReceiptId, mtxSkuId, mtxReceiptRowId, mtxAmountRequested, mtxCharTypeStr, mtxCharValueStr, 
				out mtxNewReceiptRowId);
		}//MatrixUpdate()
		/// <summary>
		/// ClientLoadByClientNo
		/// </summary>
		public static DataSet ClientLoadByClientNo(string ClientNo, int LanguageId) {
			DlTransferRequest dlTransferRequest = new DlTransferRequest();
			// Looks up a client by number in the given language; the search happens entirely in
			// the data layer.
			return dlTransferRequest.ClientLoadByClientNo(ClientNo, LanguageId);
		}//public static DataSet ClientLoadByClientNo()
		/// <summary>
		/// ClientLoadByClientId
		/// </summary>
		public static DataSet ClientLoadByClientId(int ClientId, int LanguageId) {
			DlTransferRequest dlTransferRequest = new DlTransferRequest();
			// Same lookup as ClientLoadByClientNo, but keyed by client id.
			return dlTransferRequest.ClientLoadByClientId(ClientId, LanguageId);
		}//public static DataSet ClientLoadByClientId()
		#endregion


	}//class BlTransferRequest

	/// <summary>
	/// BlTransferReqCrit
	/// </summary>
	public class BlTransferReqCrit: StoreManApp.DataLayer.DlTransferReqCrit
	{
		/// <summary>
		/// Ctr
		/// </summary>
		public BlTransferReqCrit() {
		}//ctr
	}//class BlTransferReqCrit

	/// <summary>
	/// BlSelClient
	/// </summary>
	public class BlSelClient: StoreManApp.DataLayer.DlSelClient
	{
		/// <summary>
		/// Ctr
		/// </summary>
		public BlSelClient() {
		}//ctr
	}//class BlSelClient
}//namespace StoreManApp.BusinessLayer
