/*
 * Holds one rental contract record loaded through DlRentalContract and exposes the contract
 * operations of the data layer. An instance is filled by LoadById, which uses the id already set
 * on it as the key. Most static methods create a new DlRentalContract and pass their arguments
 * straight through to the method of the same name. AddRentalContractWithLock runs the insert
 * inside a transaction. CheckAmounts validates row amounts locally, without touching the database.
 */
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
	/// Summary description for BlRentalContract.
	/// </summary>
	public class BlRentalContract : BusinessObjectBase
	{
		private int    nRentalContractId;		
		private int    nRentalContractNr;		
		private string sUIRentalContractNr;	
		private string sStatus;				
		private int    clientId;				
		/// <summary>
		/// Has no public property; it is set only by LoadById, from the data object's StatusId.
		/// </summary>
		private int nStatusId;				
		private string sRentalContractDate;	
		private string sIsDeleted;				

		/// <summary>
		/// Constructor
		/// </summary>
		public BlRentalContract() 
		{
			// -1 for ids and null for strings mark an object that holds no loaded record; LoadById
			// resets every field to these values when the lookup fails.
			nRentalContractId = -1;
			nRentalContractNr = -1;
			sUIRentalContractNr = null; 
			sStatus = null; 
			clientId = -1; 
			nStatusId = -1; 
			sRentalContractDate = null; 
			sIsDeleted = null; 
		}

		/// <summary>
		/// Gives the base class the contract id as this object's record id; it always returns the
		/// same value as RentalContractId.
		/// </summary>
		public override int RecId  
		{
			get { return nRentalContractId; }
		}

		public int RentalContractId 
		{
			get { return nRentalContractId; }
			set { nRentalContractId = value; } 
		}

		public int RentalContractNr 
		{
			get { return nRentalContractNr; }
			set { nRentalContractNr = value; } 
		}

		public string UIRentalContractNr  
		{
			get { return sUIRentalContractNr; }
			set { sUIRentalContractNr = value; } 
		}

		public string Status  
		{
			get { return sStatus; }
			set { sStatus = value; } 
		}

		public int ClientId 
		{
			get { return clientId; }
			set { clientId = value; } 
		}

		public string RentalContractDate  
		{
			get { return sRentalContractDate; }
			set { sRentalContractDate = value; } 
		}
		
		public string IsDeleted  
		{
			get { return sIsDeleted; }
			set { sIsDeleted = value; } 
		}

		/// <summary>
		/// Uses the current nRentalContractId as the key, so RentalContractId must be set first,
		/// either directly or through the int overload. On success it copies all eight fields from
		/// the data object and returns true; otherwise it returns false and the object is left in
		/// its unloaded state.
		/// </summary>
		public bool LoadById()	    
		{
			bool blnLoaded =true;

			DlRentalContract     dlRentalContract  = new DlRentalContract();

			dlRentalContract.RentalContractId = nRentalContractId; 

			// A match overwrites every field, including nStatusId, so nothing from an earlier load
			// survives a successful load.
			if (dlRentalContract.LoadById() ) 
			{
				nRentalContractId = dlRentalContract.RentalContractId; 
				nRentalContractNr = dlRentalContract.RentalContractNr; 
				sUIRentalContractNr = dlRentalContract.UIRentalContractNr; 
				sStatus = dlRentalContract.Status; 
				clientId = dlRentalContract.ClientId; 
				nStatusId = dlRentalContract.StatusId; 
				sRentalContractDate = dlRentalContract.RentalContractDate; 
				sIsDeleted = dlRentalContract.IsDeleted; 

				blnLoaded = true;
			}
			else 
			{ 
				//Object (Bl)
				nRentalContractId = -1; 
				nRentalContractNr = -1; 
				sUIRentalContractNr = null; 
				sStatus = null; 
				clientId = -1; 
				nStatusId = -1; 
				sRentalContractDate = null; 
				sIsDeleted = null; 

				blnLoaded = false;
			}
			dlRentalContract.Dispose();
			return blnLoaded;
		}

		/// <summary>
		/// The parameter has the same name as the field and hides it, so the id is stored through
		/// the property before the parameterless overload reads the field.
		/// </summary>
		public bool LoadById(int nRentalContractId) 
		{
			RentalContractId = nRentalContractId; 

			return LoadById();
		}


		public static DataSet GetRentalContractNrs()
		{
			DlRentalContract dlRentalContract  = new DlRentalContract();
			return dlRentalContract.GetRentalContractNrs();
		}

		/// <summary>
		/// Change the status of RentalContract header
		/// </summary>
		public static void ChgRentalContractStatus(int RentalContractId, string StatusSystemCode)
		{
			DlRentalContract dlRentalContract  = new DlRentalContract();
			dlRentalContract.ChgRentalContractStatus(RentalContractId, StatusSystemCode);
		}

		/// <summary>
		/// Create a RentalContract
		/// </summary>
		public static int AddRentalContract(int RentalContractNr, int ClientId, string ClientNumber, 
			string ClientName)
		{
			DlRentalContract dlRentalContract  = new DlRentalContract();
			return dlRentalContract.AddRentalContract(RentalContractNr, ClientId, ClientNumber, ClientName);
		}

		/// <summary>
		/// Uses a single data object for the begin, insert and commit. Any exception rolls the
		/// transaction back and is rethrown, so the caller only ever receives the value returned by
		/// AddRentalContract after a successful commit.
		/// </summary>
		public static int AddRentalContractWithLock(int RentalContractNr, int ClientId, string ClientNumber, 
			string ClientName)
		{
			int retval = -1;

			GlobalSettings gSettings = GlobalSettings.GetInstance();
			int empId = gSettings.EmployeeId;

			DlRentalContract dlRentalContract  = new DlRentalContract();
			try
			{
				dlRentalContract.BeginTransaction();
				retval = dlRentalContract.AddRentalContract(RentalContractNr, ClientId, 
					ClientNumber, ClientName);
				dlRentalContract.Commit();
			}
			catch
			{
				dlRentalContract.Rollback();
				// A bare throw rethrows the original exception with its stack trace after the
				// rollback has run.
				throw;
			}
			finally
			{
				// Runs after both the commit path and the rollback path, so the data object is
				// disposed whichever way the method exits.
				dlRentalContract.Dispose();
			}

			return retval;
		}

		/// <summary>
		/// Deletes a RentalContractRow
		/// </summary>
		public static void DelRentalContractRow(int RentalContractRowId)
		{
			DlRentalContract dlRentalContract  = new DlRentalContract();
			dlRentalContract.DelRentalContractRow(RentalContractRowId);
		}

		/// <summary>
		/// Adds a RentalContractRow
		/// </summary>
		public static int AddRentalContractRow(int RentalContractId, 
			string SkuNumber, int AmtRequested, string Remark)
		{
			DlRentalContract dlRentalContract  = new DlRentalContract();
			return dlRentalContract.AddRentalContractRow(RentalContractId, 
				SkuNumber, AmtRequested, Remark);
		}

		/// <summary>
		/// Updates a RentalContractRow
		/// </summary>
		public static void UpdRentalContractRow(int RentalContractRowId, int AmtRequested, string Remark)
		{
			DlRentalContract dlRentalContract  = new DlRentalContract();
			dlRentalContract.UpdRentalContractRow(RentalContractRowId, AmtRequested, Remark);
		}

		/// <summary>
		/// Updates SkuNumber on a RentalContractRow
		/// </summary>
		public static void UpdRentalContractRowSkuNr(int RentalContractRowId, string SkuNumber)
		{
			DlRentalContract dlRentalContract  = new DlRentalContract();
			dlRentalContract.UpdRentalContractRowSkuNr(RentalContractRowId, SkuNumber);
		}

		public static void UpdRentalContractRowActionStatus(int RentalContractRowId,
			int ClientActionId, string Remark)
		{
			DlRentalContract dlRentalContract  = new DlRentalContract();
			dlRentalContract.UpdRentalContractRowActionStatus(RentalContractRowId,
				ClientActionId, Remark);
		}

		public static void RentalContractRowMerge(int RentalContractRowId1, int RentalContractRowId2) 
		{
			DlRentalContract dlRentalContract  = new DlRentalContract();
			dlRentalContract.RentalContractRowMerge(RentalContractRowId1, RentalContractRowId2);
		}

		public static void CancelRentalContract(int RentalContractId, string EmployeeLogName, string Remark)
		{
			DlRentalContract dlRentalContract  = new DlRentalContract();
			dlRentalContract.CancelRentalContract(RentalContractId, EmployeeLogName, Remark);
		}

		/// <summary>
		/// Complete RentalContract
		/// </summary>
		public static string CompleteRentalContract(int RentalContractId, string EmployeeLogName, 
			DateTime RentalContractDate, DateTime ExpectedRentalDate, string Remark)
		{
			DlRentalContract dlRentalContract  = new DlRentalContract();
			return dlRentalContract.CompleteRentalContract(RentalContractId, EmployeeLogName, 
				RentalContractDate, ExpectedRentalDate, Remark);
		}

		/// <summary>
		/// Create a new RentalContractNr and UIRentalContractNr
		/// </summary>
		public static int MakeRentalContractNr(out string UIRentalContractNr)
		{
			DlRentalContract dlRentalContract  = new DlRentalContract();
			return dlRentalContract.MakeRentalContractNr(out UIRentalContractNr);
		}

		public static void DeleteRentalContract(int RentalContractId)
		{
			DlRentalContract dlRentalContract  = new DlRentalContract();
			dlRentalContract.DeleteRentalContract(RentalContractId);
		}

		/// <summary>
		/// Checks whether a correction fits what is still open. The open amount is ordered minus
		/// requested, floored at zero, and the correction may not exceed it. For example, ordered
		/// 10 and requested 7 leave 3 open, so a correction of 3 passes and 4 fails. With ordered 5
		/// and requested 8 the open amount is 0, so any positive correction fails.
		/// </summary>
		public static bool CheckAmounts(int AmtOrdered, int AmtRequested, int AmtCorrected)
		{
			bool retval = true;
			int amtToBeShipped = 0;

			// Floors the open amount at zero, so an over-request never produces a negative
			// allowance.
			if (AmtOrdered - AmtRequested <= 0)
			{
				amtToBeShipped = 0;
			}
			else
			{
				amtToBeShipped = AmtOrdered - AmtRequested;
			}

			if (AmtCorrected > amtToBeShipped)
			{
				retval = false;
			}
			// This check is independent of the one above: any negative input returns false, even
			// when the correction fits the open amount.
			if (AmtCorrected < 0 || AmtRequested < 0 || AmtOrdered < 0)
			{
				retval = false;
			}
			return retval;
		}
	}
}
