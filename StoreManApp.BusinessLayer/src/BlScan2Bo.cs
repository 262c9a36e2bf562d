/*
 * Keeps one scanned message line in memory and passes work to StoreManApp.DataLayer.DlScan2Bo. The
 * line has the message fields, with the M_ prefix, plus processing columns. Most methods create a
 * fresh data object for a single call; LoadById copies a row into the fields and AddScan2Bo sends
 * them out. UpdateHeaderDocNo and UpdateHeaderRemark can instead run on one data object shared
 * across calls. BeginTransaction creates and stores that object, those two updates reuse it, and
 * Commit or RollBack finish on it. Equals and Kopie compare and copy a chosen subset of the
 * message fields.
 */
namespace StoreManApp.BusinessLayer
{
	using System;
	using System.Data;
	using LORROLIO.Support.BusinessLayer;

	/// <summary>
	///		Wrapper object for the DlScan2Bo.
	/// </summary>
	public class BlScan2Bo:LORROLIO.Support.BusinessLayer.BusinessObjectBase
	{
		
		/// <summary>
		/// Int fields use -1 and DateTime fields use DateTime.MinValue as the unset value, which is
		/// what the constructor and a failed LoadById leave behind.
		/// </summary>
		private int nScan2BoId;
		private int nScanMessageCodeId;
		private string sSessionSerialNumber;
		private int nRecordSequenceNumber;
		private int nProcessingStatus;
		private int	nErrorNumber;
		private string sM_MessageCode;
		private DateTime dM_ScanDateTime;
		private DateTime dM_TransactionDate;
		private string sM_SourceStoreNr;
		private string sM_TargetStoreNr;
		private string sM_ReceivingStoreNr;
		private string sM_Employee;
		private string sM_ScanCode;
		private int nM_Amount;
		private string sM_Other;
		/// <summary>
		/// Set to true only by BeginTransaction and not reset anywhere in this class; while true,
		/// the header updates run on dlInTransaction instead of on a new data object.
		/// </summary>
		private bool IsTransactional;
		/// <summary>
		/// The data object created by BeginTransaction; Commit and RollBack dereference it, so
		/// calling either before BeginTransaction throws a NullReferenceException.
		/// </summary>
		private StoreManApp.DataLayer.DlScan2Bo dlInTransaction;

		
		/// <summary>
		///		Constructor of the class.
		///	</summary>
		///	<remarks>Defaults all values.</remarks>
		public BlScan2Bo()
		{
			nScan2BoId=-1;
			nScanMessageCodeId=-1;
			sSessionSerialNumber=null;
			nRecordSequenceNumber=-1;
			nProcessingStatus=-1;
			sM_MessageCode=null;
			dM_ScanDateTime=DateTime.MinValue;
			nErrorNumber=-1;
			dM_TransactionDate=DateTime.MinValue;
			sM_SourceStoreNr=null;
			sM_TargetStoreNr=null;
			sM_ReceivingStoreNr=null;
			sM_Employee=null;
			sM_ScanCode=null;
			nM_Amount=-1;
			sM_Other=null;
			IsTransactional=false;
			dlInTransaction=null;
		}
		#region object properties
		/// <summary>
		///		Property for nScan2BoId.
		///	</summary>
		public int Scan2BoId
		{
			get
			{
				return nScan2BoId;
			}
			set
			{
				nScan2BoId=value;
			}
		}
		/// <summary>
		///		Property for nScanMessageCodeId.
		///	</summary>
		public int ScanMessageCodeId
		{
			get
			{
				return nScanMessageCodeId;
			}
			set
			{
				nScanMessageCodeId=value;
			}
		}
		/// <summary>
		///		Property for sSessionSerialNumber.
		///	</summary>
		public string SessionSerialNumber
		{
			get
			{
				return sSessionSerialNumber;
			}
			set
			{
				sSessionSerialNumber=value;
			}
		}
		/// <summary>
		///		Property for nRecordSequenceNumber.
		///	</summary>
		public int RecordSequenceNumber
		{
			get
			{
				return nRecordSequenceNumber;
			}
			set
			{
				nRecordSequenceNumber=value;
			}
		}
		/// <summary>
		///		Property for nProcessingStatus.
		///	</summary>
		public int ProcessingStatus
		{
			get
			{
				return nProcessingStatus;
			}
			set
			{
				nProcessingStatus=value;
			}
		}
		/// <summary>
		///		Property for sM_MessageCode.
		///	</summary>
		public string M_MessageCode
		{
			get
			{
				return sM_MessageCode;
			}
			set
			{
				sM_MessageCode=value;
			}
		}
		/// <summary>
		///		Property for dM_ScanDateTime.
		///	</summary>
		public DateTime M_ScanDateTime
		{
			get
			{
				return dM_ScanDateTime;
			}
			set
			{
				dM_ScanDateTime=value;
			}
		}

		/// <summary>
		///		Property for nErrorNumber.
		///	</summary>
		public int ErrorNumber
		{
			get
			{
				return nErrorNumber;
			}
			set
			{
				nErrorNumber=value;
			}
		}
		/// <summary>
		///		Property for dM_TransactionDate.
		///	</summary>
		public DateTime M_TransactionDate
		{
			get
			{
				return dM_TransactionDate;
			}
			set
			{
				dM_TransactionDate=value;
			}
		}
		/// <summary>
		///		Property for sM_SourceStoreNr.
		///	</summary>
		public string M_SourceStoreNr
		{
			get
			{
				return sM_SourceStoreNr;
			}
			set
			{
				sM_SourceStoreNr=value;
			}
		}
		/// <summary>
		///		Property for sM_TargetStoreNr.
		///	</summary>
		public string M_TargetStoreNr
		{
			get
			{
				return sM_TargetStoreNr;
			}
			set
			{
				sM_TargetStoreNr=value;
			}
		}
		/// <summary>
		///		Property for sM_ReceivingStoreNr.
		///	</summary>

		public string M_ReceivingStoreNr
		{
			get
			{
				return sM_ReceivingStoreNr;
			}
			set
			{
				sM_ReceivingStoreNr=value;
			}
		}

		/// <summary>
		///		Property for sM_Employee.
		///	</summary>
		public string M_Employee
		{
			get
			{
				return sM_Employee;
			}
			set
			{
				sM_Employee=value;
			}
		}
		/// <summary>
		///		Property for sM_ScanCode.
		///	</summary>
		public string M_ScanCode
		{
			get
			{
				return sM_ScanCode;
			}
			set
			{
				sM_ScanCode=value;
			}
		}
		/// <summary>
		///		Property for nM_Amount.
		///	</summary>
		public int M_Amount
		{
			get
			{
				return nM_Amount;
			}
			set
			{
				nM_Amount=value;
			}
		}
		/// <summary>
		///		Property for sM_Other.
		///	</summary>
		public string M_Other
		{
			get
			{
				return sM_Other;
			}
			set
			{
				sM_Other=value;
			}
		}

		#endregion

		#region object methods


		#endregion

		#region object equality

		/// <summary>
		///		Returns true if the object's relevant properties are equal to the supplied bl.
		///	</summary>
		public Boolean Equals( BlScan2Bo bl )
		{
			// Compares seven fields with ==, which for strings and DateTime compares values. The
			// id, message code, scan time, amount, Other and status fields are ignored, so two
			// lines with the same session, transaction date, stores, employee and scan code count
			// as equal. bl must not be null.
			return(
				(sSessionSerialNumber == bl.SessionSerialNumber) 
				&& (dM_TransactionDate == bl.M_TransactionDate) 
				&& (sM_SourceStoreNr == bl.M_SourceStoreNr) 
				&& (sM_TargetStoreNr == bl.M_TargetStoreNr) 
				&& (sM_ReceivingStoreNr == bl.M_ReceivingStoreNr) 
				&& (sM_Employee == bl.M_Employee) 
				&& (sM_ScanCode == bl.M_ScanCode)
				);
		}
		public BlScan2Bo Kopie()
		{
			// The copy gets the message code, session number, both dates, the three store numbers,
			// the employee and the scan code. Every other field keeps its constructor default, so
			// the copy's Scan2BoId and M_Amount read -1 and it is not in a transaction.
			BlScan2Bo n=new BlScan2Bo();

			n.M_MessageCode=M_MessageCode;
			n.SessionSerialNumber=SessionSerialNumber;
			n.M_ScanDateTime=M_ScanDateTime;
			n.M_TransactionDate=M_TransactionDate;
			n.M_SourceStoreNr=M_SourceStoreNr;
			n.M_TargetStoreNr=M_TargetStoreNr;
			n.M_ReceivingStoreNr=M_ReceivingStoreNr;
			n.M_Employee=M_Employee;
			n.M_ScanCode=M_ScanCode;
			return n;
		}
		#endregion

		#region database methods
		/// <summary>
		///		Loads the instance from the database by its primary key.
		///	</summary>
		public bool LoadById()
		{
			bool bResult=true;

			StoreManApp.DataLayer.DlScan2Bo dlScan2Bo=new StoreManApp.DataLayer.DlScan2Bo();
			dlScan2Bo.Scan2BoId=nScan2BoId;
			// Only Scan2BoId is set on the data object before the lookup.
			if(  dlScan2Bo.LoadById() )
			{
				nScan2BoId=dlScan2Bo.Scan2BoId;
				nScanMessageCodeId=dlScan2Bo.ScanMessageCodeId;
				sSessionSerialNumber=dlScan2Bo.SessionSerialNumber;
				nRecordSequenceNumber=dlScan2Bo.RecordSequenceNumber;
				nProcessingStatus=dlScan2Bo.ProcessingStatus;
				sM_MessageCode=dlScan2Bo.M_MessageCode;
				dM_ScanDateTime = dlScan2Bo.M_ScanDateTime;
				nErrorNumber=dlScan2Bo.ErrorNumber;
				dM_TransactionDate = dlScan2Bo.M_TransactionDate;
				sM_SourceStoreNr=dlScan2Bo.M_SourceStoreNr;
				sM_TargetStoreNr=dlScan2Bo.M_TargetStoreNr;
				sM_ReceivingStoreNr=dlScan2Bo.M_ReceivingStoreNr;
				sM_Employee=dlScan2Bo.M_Employee;
				sM_ScanCode=dlScan2Bo.M_ScanCode;
				nM_Amount=dlScan2Bo.M_Amount;
				sM_Other=dlScan2Bo.M_Other;
				bResult=true;
			}
			else
			{
				// On a miss every field returns to its default, the id included; IsTransactional
				// and dlInTransaction are left untouched in both branches.
				nScan2BoId=-1;
				nScanMessageCodeId=-1;
				sSessionSerialNumber=null;
				nRecordSequenceNumber=-1;
				nProcessingStatus=-1;
				sM_MessageCode=null;
				dM_ScanDateTime = DateTime.MinValue;
				nErrorNumber=-1;
				dM_TransactionDate = DateTime.MinValue;
				sM_SourceStoreNr=null;
				sM_TargetStoreNr=null;
				sM_ReceivingStoreNr=null;
				sM_Employee=null;
				sM_ScanCode=null;
				nM_Amount=-1;
				sM_Other=null;
				bResult=false;
			}
			dlScan2Bo.Dispose();
			return bResult;
		}

		/// <summary>
		///		Loads the instance from the database by its primary key.
		///	</summary>
		///	<param name="nScan2BoId">An id</param>
		public bool LoadById( int nScan2BoId )
		{
			Scan2BoId=nScan2BoId;
			return LoadById();
		}

		/// <summary>
		///		"Adds" the instance to the database. 
		///</summary>
		public int AddScan2Bo(string StatusSystemCode)
		{
			// Sends the message fields plus the session number, record sequence and error number,
			// but not Scan2BoId, ScanMessageCodeId or ProcessingStatus. StatusSystemCode goes to
			// the data call as its own argument, and the int result is passed back unchanged.
			StoreManApp.DataLayer.DlScan2Bo dlScan2Bo=new StoreManApp.DataLayer.DlScan2Bo();
			dlScan2Bo.M_MessageCode=M_MessageCode;
			dlScan2Bo.SessionSerialNumber=SessionSerialNumber;
			dlScan2Bo.RecordSequenceNumber=RecordSequenceNumber;
			dlScan2Bo.ErrorNumber=ErrorNumber;

			dlScan2Bo.M_ScanDateTime=M_ScanDateTime;
			dlScan2Bo.M_TransactionDate=M_TransactionDate;
			dlScan2Bo.M_SourceStoreNr=M_SourceStoreNr;
			dlScan2Bo.M_TargetStoreNr=M_TargetStoreNr;
			dlScan2Bo.M_ReceivingStoreNr=M_ReceivingStoreNr;
			dlScan2Bo.M_Employee=M_Employee;
			dlScan2Bo.M_ScanCode=M_ScanCode;
			dlScan2Bo.M_Amount=M_Amount;
			dlScan2Bo.M_Other=M_Other;
			int nResult=dlScan2Bo.AddScan2Bo(StatusSystemCode);
			dlScan2Bo.Dispose();
			return nResult;

		}
		public void  ChgSessionStatus( int SesId, string StatusSystemCode)
		{
			// Works only from its arguments; no field of this instance is read.
			StoreManApp.DataLayer.DlScan2Bo dlScan2Bo=new StoreManApp.DataLayer.DlScan2Bo();
			dlScan2Bo.ChgSessionStatus(SesId,StatusSystemCode);
		}
		public void xChgSessionStatus( string Sesnr, string StatusSystemCode)
		{
		}
		public void DeleteSession( int SesId )
		{
			StoreManApp.DataLayer.DlScan2Bo dlScan2Bo=new StoreManApp.DataLayer.DlScan2Bo();
			dlScan2Bo.DeleteSession(SesId);
		}
		public int SessionExists( String Sesnr)
		{
			StoreManApp.DataLayer.DlScan2Bo dlScan2Bo=new StoreManApp.DataLayer.DlScan2Bo();
			return dlScan2Bo.SessionExists(Sesnr);
		}
		public void ChgLineStatus(string MsgCode, string StatusSystemCode)
		{
			StoreManApp.DataLayer.DlScan2Bo dlScan2Bo=new StoreManApp.DataLayer.DlScan2Bo();
			dlScan2Bo.ChgLineStatus(MsgCode,StatusSystemCode);
		}
		public DataRow CountRetryLines()
		{
			StoreManApp.DataLayer.DlScan2Bo dlScan2Bo=new StoreManApp.DataLayer.DlScan2Bo();
			return dlScan2Bo.CountRetryLines();
		}
		public DataSet GetHeadersOnRetry(int LanguageId)
		{
			// The one-argument form is the two-argument one with scan2BoId fixed at -1.
			return GetHeadersOnRetry(LanguageId,-1);
		}
		public DataSet GetHeadersOnRetry(int LanguageId, int scan2BoId)
		{
			StoreManApp.DataLayer.DlScan2Bo dlScan2Bo=new StoreManApp.DataLayer.DlScan2Bo();
			return dlScan2Bo.GetHeadersOnRetry(LanguageId,scan2BoId);
		}
		public int GetScan2BoCount(int id)
		{
			StoreManApp.DataLayer.DlScan2Bo dlScan2Bo=new StoreManApp.DataLayer.DlScan2Bo();
			return dlScan2Bo.GetScan2BoCount(id);
		}
		public int GetScan2BoCount()
		{
			StoreManApp.DataLayer.DlScan2Bo dlScan2Bo=new StoreManApp.DataLayer.DlScan2Bo();
			// Uses this instance's nScan2BoId, which is -1 until it is set or a LoadById succeeds.
			return dlScan2Bo.GetScan2BoCount(nScan2BoId);
		}
		public bool UpdateHeaderDocNo(int sbId, string docnr)
		{
			StoreManApp.DataLayer.DlScan2Bo dlScan2Bo=null;
			// Inside a transaction the shared data object is used and is not disposed here,
			// because Commit or RollBack still need it. Outside one, a new object is made and
			// disposed right after the call.
			if (IsTransactional)
			{
				dlScan2Bo=dlInTransaction;
			}
			else
			{
				dlScan2Bo=new StoreManApp.DataLayer.DlScan2Bo();
			}
			bool bResult=dlScan2Bo.UpdateHeaderDocNo(sbId,docnr);
			if (!IsTransactional)
			{
				dlScan2Bo.Dispose();
			}
			return bResult;
		}
		public bool UpdateHeaderRemark(int sbId, string remark)
		{
			// Same routing as UpdateHeaderDocNo: the shared object while IsTransactional is true,
			// otherwise a fresh one that is disposed after use.
			StoreManApp.DataLayer.DlScan2Bo dlScan2Bo=null;
			if (IsTransactional)
			{
				dlScan2Bo=dlInTransaction;
			}
			else
			{
				dlScan2Bo=new StoreManApp.DataLayer.DlScan2Bo();
			}
			bool bResult=dlScan2Bo.UpdateHeaderRemark(sbId,remark);
			if (!IsTransactional)
			{
				dlScan2Bo.Dispose();
			}
			return bResult;
		}

		public bool BeginTransaction()
		{
			StoreManApp.DataLayer.DlScan2Bo dlScan2Bo=new StoreManApp.DataLayer.DlScan2Bo();
			// The object is stored and the flag set before the data layer's BeginTransaction runs,
			// so both are in place even when that call returns false.
			dlInTransaction=dlScan2Bo;
			IsTransactional=true;
			return dlScan2Bo.BeginTransaction();
		}

		public bool Commit()
		{
			// The flag is handed to the data object before committing. Neither Commit nor RollBack
			// clears IsTransactional or dlInTransaction, so later header updates on this instance
			// keep using the same data object.
			dlInTransaction.IsTransactional=IsTransactional;
			return dlInTransaction.Commit();
		}

		public bool RollBack()
		{
			// Mirrors Commit, ending on the data object's Rollback.
			dlInTransaction.IsTransactional=IsTransactional;
			return dlInTransaction.Rollback();
		}

		public DataSet GetSessionPart( int nId )
		{
			StoreManApp.DataLayer.DlScan2Bo dlScan2Bo=new StoreManApp.DataLayer.DlScan2Bo();
			// The id is given to the data object as its Scan2BoId rather than as an argument; the
			// parameterless overload passes this instance's own id.
			dlScan2Bo.Scan2BoId=nId;
			return dlScan2Bo.GetSessionPart();

		}
		public DataSet GetSessionPart()
		{
			return GetSessionPart(this.nScan2BoId);
		}
		public bool UpdateSourceStore( int id, string sourcestorenumber )
		{
			// Both store updates take the row id as an argument and ignore this instance's fields.
			StoreManApp.DataLayer.DlScan2Bo dlScan2Bo=new StoreManApp.DataLayer.DlScan2Bo();
			return dlScan2Bo.UpdateSourceStore(id,sourcestorenumber);

		}
		public bool UpdateTargetStore( int id, string targetstorenumber )
		{
			StoreManApp.DataLayer.DlScan2Bo dlScan2Bo=new StoreManApp.DataLayer.DlScan2Bo();
			return dlScan2Bo.UpdateTargetStore(id,targetstorenumber);

		}

		#region Toon Scanerrors
		public bool ExistScanErrors(  )
		{
			StoreManApp.DataLayer.DlScan2Bo dlScan2Bo=new StoreManApp.DataLayer.DlScan2Bo();
			return dlScan2Bo.ExistScanErrors();

		}		
		#endregion

		#region Inboort
		/// <summary>
		/// Scan2BoAllowBlok and Scan2BoCancelBlok only forward the given id; neither changes this
		/// instance.
		/// </summary>
		public void Scan2BoAllowBlok( Int32 Scan2BoId )
		{			
			StoreManApp.DataLayer.DlScan2Bo dlScan2Bo = new StoreManApp.DataLayer.DlScan2Bo();
			dlScan2Bo.Scan2BoAllowBlok( Scan2BoId );
		}
		public void Scan2BoCancelBlok( Int32 Scan2BoId )
		{
			StoreManApp.DataLayer.DlScan2Bo dlScan2Bo = new StoreManApp.DataLayer.DlScan2Bo();
			dlScan2Bo.Scan2BoCancelBlok( Scan2BoId );

		}
		/// <summary>
		/// Status is an out value filled by the data layer call and returned to the caller together
		/// with its Boolean result.
		/// </summary>
		public Boolean SetSessieInProgress( Int32 Scan2BoId, out Int32 Status )
		{			
			StoreManApp.DataLayer.DlScan2Bo dlScan2Bo = new StoreManApp.DataLayer.DlScan2Bo();
			return dlScan2Bo.SetSessieInProgress( Scan2BoId, out Status );		
		}
		#endregion

		#endregion


	}
}
