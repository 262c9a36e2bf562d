/*
 * Wraps a DlExport data object so that export sessions, their text lines, status, serial number
 * and deletion can share one transaction. A caller starts the transaction with
 * ExportSessionBeginTransaction and must assign the returned object to ExportTransactionObject,
 * because commit, rollback and the session methods all read that property.
 */
using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.DataLayer;

namespace Scan2Bo
{
	public class BlExport : BusinessObjectBase
	{
		/// <summary>
		/// Starts at -1 until a caller assigns an id.
		/// </summary>
		private  int                nExportId;
		private DlExport			dlExportTransactionObject;
		private DlExport			dlExport;
		public BlExport()
		{
			nExportId = -1;
		}
		public  int ExportId
		{
			get { return nExportId; }
			set { nExportId = value; }
		}
		public object ExportTransactionObject
		{
			get { return dlExportTransactionObject; }
			// The cast throws InvalidCastException for anything that is neither a DlExport nor
			// null.
			set { dlExportTransactionObject = (DlExport)value; }
		}
		public object ExportSessionBeginTransaction()
		{
			dlExport  = new DlExport();
			dlExport.BeginTransaction();
			return dlExport;
		}
		public void ExportSessionCommit()
		{
			DlExport    tmpDl          = (DlExport)ExportTransactionObject;
			tmpDl.Commit();
		}

		public void ExportSessionsRollBack()
		{
			DlExport tmpDl = (DlExport)ExportTransactionObject;
			tmpDl.Rollback();
		}
		public int  AddExportSession(string SessionSerialNumber, string StatusSystemCode)
		{
			DlExport  tmpDl;
			// If no shared transaction object is set, a new DlExport is used, so a session can
			// also be added outside a transaction.
			if (ExportTransactionObject == null)
				tmpDl = new DlExport();
			else
				tmpDl = (DlExport)ExportTransactionObject;
			return tmpDl.AddExportSession(SessionSerialNumber, StatusSystemCode);
		}
		public void  AddExportTxtLine(int SessionId, string Txt)
		{
			DlExport  tmpDl = (DlExport)ExportTransactionObject;
			tmpDl.AddExportTxtLine(SessionId, Txt);
		}
		public void ChgExportSessionStatus(int SessionId, string StatusSystemCode)
		{
			DlExport tmpDl = (DlExport)ExportTransactionObject;
			tmpDl.ChgExportSessionStatus(SessionId, StatusSystemCode);
		}
		public void ExportSessionFillSerialNr(int SessionId, string SessionSerialNumber)
		{
			DlExport tmpDl = (DlExport)ExportTransactionObject;
			tmpDl.ExportSessionFillSerialNr(SessionId, SessionSerialNumber);
		}
		public void DeleteExportSession(int SessionId)
		{
			DlExport tmpDl = (DlExport)ExportTransactionObject;
			tmpDl.DeleteExportSession(SessionId);
		}
		public void AddExportSessionLog(int SessionId, int MsgNo, string FoutMelding, int S2BSesId)
		{
			// Uses its own DlExport instead of ExportTransactionObject, so this call does not need
			// a transaction object to be set.
			DlExport  tmpDl = new DlExport();
			tmpDl.AddExportSessionLog(SessionId, MsgNo, FoutMelding, S2BSesId);
		}
	}
}
