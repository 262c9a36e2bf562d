using System;
using System.Data;
using LORROLIO.Support;
using LORROLIO.Support.Tools;
using LORROLIO.Support.DataLayer;
using LORROLIO.Support.BusinessLayer;
using StoreManApp.DataLayer;

 namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// Summary description for Shipment.
	/// </summary>
	public class BlShipment : BusinessObjectBase
	{
		private int    nShipmentId;
		private int    nShipmentNr;
		private string sUIShipmentNr;

		/// <summary>
		/// Constructor
		/// </summary>
		public BlShipment() 
		{
			nShipmentId = -1;
			nShipmentNr = -1;
			sUIShipmentNr = null;
		}

		public int ShipmentId 
		{
			get { return nShipmentId; }
			set { nShipmentId = value; } 
		}

		public int ShipmentNr 
		{
			get { return nShipmentNr; }
			set { nShipmentNr = value; } 
		}

		public string UIShipmentNr  
		{
			get { return sUIShipmentNr; }
			set { sUIShipmentNr = value; } 
		}

		public bool LoadById()	    
		{
			bool blnLoaded =true;

			DlShipment     dlShipment  = new DlShipment();
			try
			{

			dlShipment.ShipmentId = nShipmentId; 

			if (dlShipment.LoadById() ) 
			{
				nShipmentId = dlShipment.ShipmentId; 
				nShipmentNr = dlShipment.ShipmentNr; 
				sUIShipmentNr = dlShipment.UIShipmentNr; 

				blnLoaded = true;
			}
			else 
			{ 
				//Object (Bl)
				nShipmentId = -1; 
				nShipmentNr = -1; 
				sUIShipmentNr = null; 

				blnLoaded = false;
			}
			}
			finally
			{
				dlShipment.Dispose();
			}
			return blnLoaded;
		}

		public bool LoadById(int nShipmentId) 
		{
			ShipmentId = nShipmentId; 

			return LoadById();
		}


		public static DataSet GetShipmentNrs(string InternExtern)
		{
			DlShipment dlShipment  = new DlShipment();
			return dlShipment.GetShipmentNrs(InternExtern);
		}

		public static DataSet GetInternalNrs(string InternExtern)
		{
			DlShipment dlShipment  = new DlShipment();
			return dlShipment.GetInternalNrs(InternExtern);
		}

		/// <summary>
		/// Get all internal shipments (DataSet with MasterBlockData) based on the given criteria
		/// </summary>
		/// <returns>DataSet</returns>
		public static DataSet GetIntShipmentsByCriteria(BlShipmentCrit crits)
		{
			DlShipment dlShipment  = new DlShipment();
			return dlShipment.GetIntShipmentsByCriteria(crits);
		}

		/// <summary>
		/// Get all internal shipments (DataSet with MasterBlockData) based on a ShipmentId
		/// </summary>
		/// <returns>DataSet</returns>
		public static DataSet GetIntShipmentByShipmentId(int ShipmentId)
		{
			DlShipment dlShipment  = new DlShipment();
			return dlShipment.GetIntShipmentByShipmentId(ShipmentId);
		}

		/// <summary>
		/// Get all Shipment Status changes
		/// </summary>
		/// <returns>DataSet</returns>
		public static DataSet GetShipmentStatusList(int ShipmentId)
		{
			DlShipment dlShipment  = new DlShipment();
			return dlShipment.GetShipmentStatusList(ShipmentId);
		}

		/// <summary>
		/// Get all Shipment Status changes related to ShipmentOrder changes
		/// </summary>
		/// <returns>DataSet</returns>
		public static DataSet GetShipmentOrderStatusList(int ShipmentOrderId)
		{
			DlShipment dlShipment  = new DlShipment();
			return dlShipment.GetShipmentOrderStatusList(ShipmentOrderId);
		}

		public static void ChgIntShipment(int ShipmentId, int ShipmentOrderId, string InternalNr,
			DateTime ShipmentDate, int TargetStoreId, int ReceivingStoreId)
		{
			DlShipment dlShipment  = new DlShipment();
			dlShipment.ChgIntShipment(ShipmentId, ShipmentOrderId, InternalNr, 
				ShipmentDate, TargetStoreId, ReceivingStoreId);
		}

		/// <summary>
		/// Change the status of Shipment header (NOT shipment order!)
		/// </summary>
		public static void ChgShipmentStatus(int ShipmentId, string StatusSystemCode)
		{
			DlShipment dlShipment  = new DlShipment();
			dlShipment.ChgShipmentStatus(ShipmentId, StatusSystemCode);
		}

		/// <summary>
		/// Create an Internal Shipment
		/// </summary>
		public static int AddIntShipment(int ShipmentNr, string InternalNr, int SourceStoreId,
			DateTime ShipmentDate, int TargetStoreId, int ReceivingStoreId)
		{
			DlShipment dlShipment  = new DlShipment();
			return dlShipment.AddIntShipment(ShipmentNr, InternalNr, SourceStoreId,
				ShipmentDate, TargetStoreId, ReceivingStoreId);
		}

		/// <summary>
		/// Deletes a ShipmentRow
		/// </summary>
		public static void DelShipmentRow(int ShipmentRowId)
		{
			DlShipment dlShipment  = new DlShipment();
			dlShipment.DelShipmentRow(ShipmentRowId);
		}

		/// <summary>
		/// Deletes all ShipmentRows for given ShipmentId and ItemId
		/// </summary>
		public static void DelShipmentItemRows(int ShipmentId, int ItemId)
		{
			DlShipment dlShipment  = new DlShipment();
			dlShipment.DelShipmentItemRows(ShipmentId, ItemId);
		}

		/// <summary>
		/// Adds a ShipmentRow
		/// When -1 is returned as Identity, the SkuNumber does not exist in DB.
		/// In this case, retrieve the UnknownSkuId (sys_GetExistingUnknownSku) and do an InsShipmentRow with valid ids.
		/// </summary>
		public static int AddShipmentRow(int ShipmentId, string SkuNumber, int AmtShipped, int AmtCorrected, 
			int SourceId, string Note, string Remark, int TargetStoreId, int ReceivingStoreId, 
			out int UnknownSkuId)
		{
			int tmpUnknownSkuId;
			DlShipment dlShipment  = new DlShipment();
			int retval = dlShipment.AddShipmentRow(ShipmentId, SkuNumber, AmtShipped, AmtCorrected, 
				SourceId, Note, Remark, TargetStoreId, ReceivingStoreId, out tmpUnknownSkuId);
			UnknownSkuId = tmpUnknownSkuId;

			return retval;
		}

		/// <summary>
		/// Updates a ShipmentRow
		/// </summary>
		public static void UpdShipmentRow(int ShipmentRowId, int AmtShipped, int AmtCorrected, string Note, int SourceId, string Remark)
		{
			DlShipment dlShipment  = new DlShipment();
			dlShipment.UpdShipmentRow(ShipmentRowId, AmtShipped, AmtCorrected, Note, SourceId, Remark);
		}

		/// <summary>
		/// Updates SkuNumber on a ShipmentRow
		/// </summary>
		public static void UpdShipmentRowSkuNr(int ShipmentRowId, string SkuNumber, string IsTrackable, string Note)
		{
			DlShipment dlShipment  = new DlShipment();
			dlShipment.UpdShipmentRowSkuNr(ShipmentRowId, SkuNumber, IsTrackable, Note);
		}

		public static void ShipmentRowMerge(int ShipmentRowId1, int ShipmentRowId2, int SourceId, string IsTrackable)
		{
			DlShipment dlShipment  = new DlShipment();
			dlShipment.ShipmentRowMerge(ShipmentRowId1, ShipmentRowId2, SourceId, IsTrackable);
		}

		public static void ShipmentRowAddTrackable(int ShipmentRowId, string SkuNumber, string Remark)
		{
			DlShipment dlShipment  = new DlShipment();
			dlShipment.ShipmentRowAddTrackable(ShipmentRowId, SkuNumber, Remark);
		}

		public static void CancelShipment(int ShipmentId, string EmployeeLogName, string Remark)
		{
			DlShipment dlShipment  = new DlShipment();
			dlShipment.CancelShipment(ShipmentId, EmployeeLogName, Remark);
		}

		/// <summary>
		/// Complete Shipment
		/// </summary>
		public static string CompleteShipment(int ShipmentId, string EmployeeLogName, string Remark)
		{
			DlShipment dlShipment  = new DlShipment();
			return dlShipment.CompleteShipment(ShipmentId, EmployeeLogName, Remark);
		}

		/// <summary>
		/// Create a new ShipmentNr and UIShipmentNr
		/// </summary>
		public static int MakeShipmentNr(string InExt, out string UIShipmentNr)
		{
			DlShipment dlShipment  = new DlShipment();
			return dlShipment.MakeShipmentNr(InExt, out UIShipmentNr);
		}

		/// <summary>
		/// Make correctionshipment for given InternalNr
		/// </summary>
		public static int MakeCorrectionShipment(string InternalNr)
		{
			DlShipment dlShipment  = new DlShipment();
			return dlShipment.MakeCorrectionShipment(InternalNr);
		}

		/// <summary>
		/// Inserts all ShipmentOrderRows as ShipmentRows
		/// </summary>
		public static void InsShipmentDetail(int ShipmentId, int ShipmentOrderId)
		{
			DlShipment dlShipment  = new DlShipment();
			dlShipment.InsShipmentDetail(ShipmentId, ShipmentOrderId);
		}

		public static void DeleteShipment(int ShipmentId)
		{
			DlShipment dlShipment  = new DlShipment();
			dlShipment.DeleteShipment(ShipmentId);
		}


		/// <summary>
		/// This function calls the stored procedure that returns shipmentrows for the selected shipment
		/// matrix.
		/// The result is accumulated per shipped item.
		/// </summary>
		/// <returns>DataSet from the stored procedure.</returns>
		public static DataSet GetShipmentRowsPerItem(int ShipmentId, bool Met0Regels)
		{
			DlShipment dlShipment  = new DlShipment();
			return dlShipment.GetShipmentRowsPerItem(ShipmentId, Met0Regels);
		}

		/// <summary>
		/// This function calls the stored procedure that returns shipmentrows for the selected shipment
		/// The result is accumulated per shipped article.
		/// </summary>
		/// <returns>DataSet from the stored procedure.</returns>
		public static DataSet GetShipmentRowsPerArticle(int ShipmentId, int LanguageId)
		{
			DlShipment dlShipment  = new DlShipment();
			return dlShipment.GetShipmentRowsPerArticle(ShipmentId, LanguageId);
		}

		/// <summary>
		/// This function calls the stored procedure that returns shipmentrows for the selected shipment matrix.
		/// The result is accumulated per shipped item.
		/// </summary>
		/// <returns>DataSet from the stored procedure.</returns>
		public static DataSet GetShipmentRowsPerMatrix(int ItemId, int ShipmentId, int CharTypeIdTab, 
			string CharValueTab, int CharTypeIdHorz)
		{
			DlShipment dlShipment  = new DlShipment();
			return dlShipment.GetShipmentRowsPerMatrix(ItemId, ShipmentId, CharTypeIdTab, CharValueTab, CharTypeIdHorz);
		}

		public static string IsIsTrackableShipped(string SkuNumber)
		{
			DlShipment dlShipment  = new DlShipment();
			return dlShipment.IsIsTrackableShipped(SkuNumber);
		}

		public static DataSet GetShippedTrackables(int ShipmentRowId)
		{
			DlShipment dlShipment  = new DlShipment();
			return dlShipment.GetShippedTrackables(ShipmentRowId);
		}

		public static void UpdShippedTrackable(int ShipmentRowId, int SkuSerialId, string Remark)
		{
			DlShipment dlShipment  = new DlShipment();
			dlShipment.UpdShippedTrackable(ShipmentRowId, SkuSerialId, Remark);
		}


		public static void DelShipmentRowTrackable(int ShipmentRowId, int SkuSerialId)
		{
			DlShipment dlShipment  = new DlShipment();
			dlShipment.DelShipmentRowTrackable(ShipmentRowId, SkuSerialId);
		}

		

		/// <summary>
		/// returns a total order amount
		/// </summary>
		public static int GetShipmentMatrixTabOrderAmt(int ItemId, int ShipmentId, int CharTypeId, 
			int CharRefValueId)
		{
			DlShipment dlShipment  = new DlShipment();
			return dlShipment.GetShipmentMatrixTabOrderAmt(ItemId, ShipmentId, CharTypeId,
				CharRefValueId);
		}

		public static int CountOpenShipments(string InExt)
		{
			DlShipment dlShipment  = new DlShipment();
			return dlShipment.CountOpenShipments(InExt);
		}

		public static void ShipmentDeleteAmounts(int ShipmentId, int ItemId, int CharTypeId, string CharValueTab)
		{
			DlShipment dlShipment  = new DlShipment();
			dlShipment.ShipmentDeleteAmounts(ShipmentId, ItemId, CharTypeId, CharValueTab);
		}

		/// <summary>
		/// Global function to be used in receipt and shipment processing.
		/// </summary>
		public static bool MatrixUpdate(int mtxItemId, int mtxShipmentId, ref MatrixCellTag OrderedTag, 
			ref MatrixCellTag ShippedTag, ref MatrixCellTag CorrectedTag, LORROLIOResourceManager ACARM)
		{
			bool retval;
			int newReceiptRowId =-1;
			int newUnknownSkuId =-1;
			retval = MatrixUpdate(mtxItemId, mtxShipmentId, OrderedTag.SkuId, OrderedTag.UnknownSkuId, 
				OrderedTag.ReceiptRowId, ShippedTag.Amount, CorrectedTag.Amount, OrderedTag.Amount, 
				ACARM.GetString("INGEGEVENVIAORDERMATRIX"), string.Empty,
				OrderedTag.CharTypeStr, OrderedTag.CharValueStr,
				out newReceiptRowId, out newUnknownSkuId);

			if (OrderedTag.ReceiptRowId == -1)
			{
				OrderedTag.ReceiptRowId = newReceiptRowId;
				CorrectedTag.ReceiptRowId = newReceiptRowId; 
				ShippedTag.ReceiptRowId = newReceiptRowId;
			}
			if (OrderedTag.UnknownSkuId == -1)
			{
				OrderedTag.UnknownSkuId = newUnknownSkuId;
				CorrectedTag.UnknownSkuId = newUnknownSkuId;
				ShippedTag.UnknownSkuId = newUnknownSkuId;
			}
			return retval;
		}

		public static bool CheckAmounts(int AmtOrdered, int AmtShipped, int AmtCorrected)
		{
			bool retval = true;
			int amtToBeShipped = 0;

			if (AmtOrdered - AmtShipped <= 0)
			{
				amtToBeShipped = 0;
			}
			else
			{
				amtToBeShipped = AmtOrdered - AmtShipped;
			}

			if (AmtCorrected > amtToBeShipped)
			{
				retval = false;
			}
			if (AmtCorrected < 0 || AmtShipped < 0 || AmtOrdered < 0)
			{
				retval = false;
			}
			return retval;
		}

		/// <summary>
		/// This function controls the updates done by the receipt matrix object.
		/// It passes the necessary values to the stored procedure which updates the
		/// database and all receiptrows belonging to this matrix object.
		/// </summary>
		/// <param name="mtxItemId">int</param>
		/// <param name="mtxReceiptId">int</param>
		/// <param name="mtxSkuId">int</param>
		/// <param name="mtxUnknownSkuId">int</param>
		/// <param name="mtxReceiptRowId">int</param>
		/// <param name="mtxAmountShipped">int</param>
		/// <param name="mtxAmountCorrected">int</param>
		/// <param name="mtxAmountOrdered">int - used for output manipulation</param>
		/// <param name="mtxNote">string</param>
		/// <param name="mtxSkuNumber">string</param>
		/// <param name="mtxCharTypeStr">string</param>
		/// <param name="mtxCharValueStr">string</param>
		/// <param name="mtxNewReceiptRowId">out int - sproc output parameter for valid References (when updating the object). So
		/// from this your know that the row needs to be inserted instead of updated.</param>
		/// <param name="mtxNewUnknownSkuId">out int - sproc output parameter for valid References (when updating the object). So
		/// it means the SKU number produces a receiptrow that cannot be inserted because it does not exists in the database.
		/// It is returned so it can be used for successive updates.</param>
		/// <returns>bool - Function returns TRUE if the update is successful</returns>
		public static bool MatrixUpdate(int mtxItemId, int mtxReceiptId, int mtxSkuId, int mtxUnknownSkuId,
			int mtxReceiptRowId, int mtxAmountShipped, int mtxAmountCorrected, 
			int mtxAmountOrdered, string mtxNote, string mtxSkuNumber,
			string mtxCharTypeStr, string mtxCharValueStr, out int mtxNewReceiptRowId,
			out int mtxNewUnknownSkuId)
		{
			if (!BlShipment.CheckAmounts(mtxAmountOrdered, mtxAmountShipped, mtxAmountCorrected))
			{
				throw new LORROLIOBusinessLogicException("Correced >= Ordered - Shipped");
			}

			DlShipment dlShipment = new DlShipment();
			return dlShipment.MatrixUpdate(mtxItemId, mtxReceiptId, mtxSkuId, 
				mtxUnknownSkuId, mtxReceiptRowId,
				mtxAmountShipped, mtxAmountCorrected, 
				mtxNote, mtxSkuNumber,
				mtxCharTypeStr, mtxCharValueStr,
				out mtxNewReceiptRowId, out mtxNewUnknownSkuId);
		}


	}
}
