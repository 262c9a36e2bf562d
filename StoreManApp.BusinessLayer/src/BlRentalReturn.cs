using System;
using System.Data;
using StoreManApp.DataLayer;
using LORROLIO.Support.DataLayer;
using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.Tools;
namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// Summary description for BlRentalReturn.
	/// </summary>
	public class BlRentalReturn: BusinessObjectBase
	{
		#region Fields
			int nRentalReturnId;
			int nRentalReturnNr;
			int nStatusId;
			string sUIRentalReturnNr;
			string sStatus;
			int clientId;
			DateTime sRentalReturnDate;
			string sIsDeleted;
		#endregion

		#region Constructors
			/// <summary>
			/// Initialize Bl-object
			/// </summary>
			public BlRentalReturn() : base()
			{
				nRentalReturnId = -1;
				nRentalReturnNr = -1;
				sUIRentalReturnNr = null;
				sStatus = null;
				clientId = -1;
				nStatusId = -1;
				sRentalReturnDate = DateTime.MinValue;
				sIsDeleted = null;
			}
		#endregion
		#region Properties
			public override int RecId
			{
				get {return nRentalReturnId; }
			}
			/// <summary>
			/// Returns RentalReturnId
			/// </summary>
			public int RentalReturnId
			{
				get {return nRentalReturnId;}
				set {nRentalReturnId = value;}
			}
			/// <summary>
			/// Returns RentalReturnNr
			/// </summary>
			public int RentalReturnNr
			{
				get {return nRentalReturnNr;}
				set {nRentalReturnNr = value;}
			}
			/// <summary>
			/// Returns UIRentalReturnNr
			/// </summary>
			public string UIRentalReturnNr
			{
				get {return sUIRentalReturnNr;}
				set {sUIRentalReturnNr = value;}
			}
			/// <summary>
			/// Returns Status
			/// </summary>
			public string Status
			{
				get {return sStatus;}
				set {sStatus = value;}
			}
			/// <summary>
			/// Returns ClientId
			/// </summary>
			public int ClientId
			{
				get {return clientId;}
				set {clientId = value;}
			}
			/// <summary>
			/// Returns RentalReturnDate
			/// </summary>
			public DateTime RentalReturnDate
			{
				get {return sRentalReturnDate;}
				set {sRentalReturnDate = value;}
			}
			/// <summary>
			/// Returns IsDeleted
			/// </summary>
			public string IsDeleted
			{
				get {return sIsDeleted;}
				set {sIsDeleted = value;}
			}
		#endregion 

		#region Methods
			/// <summary>
			/// Load RentalReturn record by RentalReturnId
			/// </summary>
			/// <returns>true when succesfully loaded</returns>
			public bool LoadById()
			{
				bool blnLoaded = true;
				DlRentalReturn objDa = new DlRentalReturn();
				try
				{
				objDa.RentalReturnId = nRentalReturnId;
				if(objDa.LoadById())
				{
					nRentalReturnId = objDa.RentalReturnId;
					nRentalReturnNr = objDa.RentalReturnNr;
					sUIRentalReturnNr = objDa.UIRentalReturnNr;
					sStatus = objDa.Status;
					clientId = objDa.ClientId;
					nStatusId = objDa.StatusId;
					sRentalReturnDate = objDa.RentalReturnDate;
					sIsDeleted = objDa.IsDeleted;
					blnLoaded = true;
				}
				else
				{
					nRentalReturnId = -1;
					nRentalReturnNr = -1;
					sUIRentalReturnNr = null;
					sStatus = null;
					clientId = -1;
					nStatusId = -1;
					sRentalReturnDate = DateTime.MinValue;
					sIsDeleted = null;
					blnLoaded = false;
				}
				}
				finally
				{
					objDa.Dispose();
				}
				return blnLoaded;
			}
		public bool LoadById(int nRentalReturnId)
		{
			RentalReturnId =nRentalReturnId ;
			return LoadById();
		}
		public static DataSet GetRentalReturnNrs()
		{
		    
		    DlRentalReturn objDa = new DlRentalReturn();
		    return objDa.GetRentalReturnNrs();
		}
		public static DataSet GetRentalReturnsByCriteria(StoreManApp.BusinessLayer.BlRentalReturnCrit  crits)
		{
			DlRentalReturn objDa= new DlRentalReturn();
			return objDa.GetRentalReturnsByCriteria(crits) ;
		}
	
		/// <summary>
		/// Gets a Dataset  from  RentalReturn,ClientStore,ClientType tables
		/// </summary>
		/// <param name="RentalReturnId">RentalReturnId</param>
		/// <returns>DataSet</returns>
		/// <remarks>
		///  Expects the following DataTables:
		///  <para>RentalReturn</para>
		///  Returns a DataSet  with the following DataTables and DataColumns:
		///  <para> RentalReturn</para>
		///  <para> ClientId RentalReturnNr Created CreatedBy Status RentalReturnDate AreaId RentalReturnId UIRentalReturnNr</para>
		///  <para> StoreName That Day</para>
		///  <Para>stockCommitment</Para>
		///  <para> StoreId BranchOfficeNr</para>
		///   <Para> ArticleRentDesc</Para>
		///   <para>ArticleRentId ArticleRentDesc</para>
		/// </remarks>
		/// 
		public static DataSet GetRentalReturnByRentalReturnId(int RentalReturnId)
		{
			DlRentalReturn objDa = new DlRentalReturn();
			return objDa.GetRentalReturnByRentalReturnId(RentalReturnId);
		}
		/// <summary>
		/// Retrieve the RentalReturnStatusList of this Rental Return Id
		/// </summary>
		/// <param name="RentalReturnId"></param>
		/// <returns>RentalReturnStatusList</returns>
		public static DataSet GetRentalReturnStatusList(int RentalReturnId)
		{
			DlRentalReturn RetStatList = new DlRentalReturn();
			return RetStatList.GetRentalReturnStatusList(RentalReturnId);
		}
		/// <summary>
		/// Change the RentalReturn status
		/// </summary>
		/// <param name="RentalReturnId"></param>
		/// <param name="StatusSystemCode"></param>
		public static void ChgRentalReturnStatus(int RentalReturnId, string StatusSystemCode)
		{
			DlRentalReturn RetStat = new DlRentalReturn();
			RetStat.ChgRentalReturnStatus(RentalReturnId,StatusSystemCode);
		}
		/// <summary>
		/// Adds header of a new RentalReturn
		/// </summary>
		/// <param name="RentalReturnNr">InternalNr under which the Pickup must be registered</param>
		/// <returns>RentalReturnId</returns>
		public static int AddRentalReturn(int RentalReturnNr)
		{
			DlRentalReturn RetAdd = new DlRentalReturn();
			return RetAdd.AddRentalReturn(RentalReturnNr);
		}
		/// <summary>
		/// Adds header of a new RentalReturn within a transaction
		/// </summary>
		/// <param name="RentalReturnNr">InternalNr under which the Pickup must be registered</param>
		/// <returns>RentalReturnId</returns>
		public static int AddRentalReturnWithLock(int RentalReturnNr)
		{
			int RetIdLocked=-1;
			GlobalSettings gs = GlobalSettings.GetInstance();
			int employeeId = gs.EmployeeId;
			DlRentalReturn DlRetLock = new DlRentalReturn();
			try
			{
				DlRetLock.BeginTransaction();
				RetIdLocked =  DlRetLock.AddRentalReturn(RentalReturnNr);
				DlRetLock.Commit();
			}
			catch
			{
				DlRetLock.Rollback();
				throw;
			}
			finally
			{
				DlRetLock.Dispose();
			}
			return RetIdLocked;
		}
		/// <summary>
		/// Adds RentalReturn rows, using the ReturnProposal of the client
		/// </summary>
		/// <param name="RentalReturnId">Has to be the open RentalReturnId</param>
		/// <param name="ClientId"></param>
		public static void AddRentalReturnRowsByClient(int RentalReturnId, int ClientId)
		{
			DlRentalReturn RetRow = new DlRentalReturn();
			RetRow.AddRentalReturnRowsByClient(RentalReturnId,ClientId);
		}
		/// <summary>
		/// Update rows in a RentalReturn
		/// </summary>
		/// <param name="RentalReturnRowId">RentalReturnRow for update</param>
		/// <param name="AmtReturned"></param>
		/// <param name="Fine"></param>
		/// <param name="Remark"></param>
		public static void UpdRentalReturnRow(int RentalReturnRowId, int AmtReturned, decimal Fine, string Remark)
		{
			DlRentalReturn RetUpd = new DlRentalReturn();
			RetUpd.UpdRentalReturnRow(RentalReturnRowId, AmtReturned, Fine, Remark);
		}
		/// <summary>
		/// Cancel a RentalReturn
		/// </summary>
		/// <param name="RentalReturnId"></param>
		/// <param name="EmployeeLogName"></param>
		/// <param name="Remark"></param>
		public static void CancelRentalReturn(int RentalReturnId,string EmployeeLogName, string Remark)
		{
			DlRentalReturn RetCan = new DlRentalReturn();
			RetCan.CancelRentalReturn(RentalReturnId, EmployeeLogName, Remark);
		}
		/// <summary>
		/// Complete or unvalid a RentalReturn
		/// </summary>
		/// <param name="RentalReturnId"></param>
		/// <param name="EmployeeLogName"></param>
		/// <param name="Remark"></param>
		public static string CompleteRentalReturn(int RentalReturnId,string EmployeeLogName, string Remark)
		{
			DlRentalReturn RetCom = new DlRentalReturn();
			return RetCom.CompleteRentalReturn(RentalReturnId, EmployeeLogName, Remark);
		}
		public static int MakeRentalReturnNr(out string UIRentalReturnNr)
		{
			DlRentalReturn RetNr = new DlRentalReturn();
			return RetNr.MakeRentalReturnNr(out UIRentalReturnNr);
		}
		/// <summary>
		/// Delete a RentalReturn.
		/// </summary>
		/// <param name="RentalReturnId"></param>
		public static void DeleteRentalReturn(int RentalReturnId)
		{
			DlRentalReturn RetDel = new DlRentalReturn();
			RetDel.DeleteRentalReturn(RentalReturnId);
		}
		/// <summary>
		/// GetRentalReturnRowsPerArticle
		/// </summary>
		/// <param name="RentalReturnId"></param>
		/// <param name="LanguageId"></param>
		/// <returns>Dataset with RentalReturnRows</returns>
		public static DataSet GetRentalReturnRowsPerArticle(int RentalReturnId, int LanguageId)
		{
			DlRentalReturn DlRetRowPerArt = new DlRentalReturn();
			return DlRetRowPerArt.GetRentalReturnRowsPerArticle(RentalReturnId, LanguageId);
		}
		/// <summary>
		/// Count all open RentalReturns
		/// </summary>
		/// <returns>count</returns>
		public static int CountOpenRentalReturns()
		{
			DlRentalReturn DlCountOpen = new DlRentalReturn();
			return DlCountOpen.CountOpenRentalReturns();
		}
		/// <summary>
		/// Count all complete RentalReturns
		/// </summary>
		/// <returns>count</returns>
		public static int CountCompleteRentalReturns()
		{
			DlRentalReturn DlCountComplete = new DlRentalReturn();
			return DlCountComplete.CountCompleteRentalReturns();
		}

		/// <summary>
		/// Delete amounts from a RentalReturn
		/// </summary>
		public static void RentalReturnDeleteAmounts(int RentalReturnId)
		{
			DlRentalReturn RetCLosed = new DlRentalReturn();
			RetCLosed.RentalReturnDeleteAmounts(RentalReturnId);
		}
		/// <summary>
		/// Total rented starndard, which are rented by Client
		/// </summary>
		/// <returns>int with count</returns>
		public int AmtRentedByClient(int ClientId)
		{
			DlRentalReturn AmtRent = new DlRentalReturn();
			return AmtRent.AmtRentedByClient(ClientId);
		}
		/// <summary>
		/// Retrieve the open RentalReturn of a client
		/// </summary>
		/// <returns>RentalReturnId</returns>
		public int GetOpenRentalReturnOfClient(int ClientId)
		{
			DlRentalReturn openReturn = new DlRentalReturn();
			return openReturn.GetOpenRentalReturnOfClient(ClientId);
		}
		/// <summary>
		/// Check the Amts on a RentalReturn
		/// </summary>
		/// <param name="AmtOrdered">Total rented</param>
		/// <param name="AmtRequested"> Minus (total Retuned - total fined)</param>
		/// <param name="AmtCorrected"> Plus Correction</param>
		/// <returns></returns>
		public static bool CheckAmounts(int AmtOrdered, int AmtRequested, int AmtCorrected)
		{
			bool resBool = true;
			int resMinus = 0;
			//---Minus
			if(AmtOrdered-AmtRequested <= 0)
			{
				resMinus = 0;
			}
			else
			{
				resMinus = AmtOrdered-AmtRequested;
			}
			//Corrected only negativ
			if(AmtCorrected > resMinus)
			{
				resBool = false;
			}
			//Zero Chech
			if(AmtCorrected < 0 || AmtRequested < 0 || AmtOrdered <0)
			{
				resBool = false;
			}
			return resBool;
		}
		#endregion
	}
}
