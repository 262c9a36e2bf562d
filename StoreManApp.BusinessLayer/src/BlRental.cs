using System;
using System.Data;

using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.Tools;
using StoreManApp.DataLayer;

namespace StoreManApp.BusinessLayer
{
	public class BlRental : BusinessObjectBase 
	{
		private int nRentalId;
		private int nRentalContractId;
		private int nRentalNr;
		private int nStatusId;
		private string sUIRentalNr;
		private string sStatus;
		private int clientId;
		private DateTime sActualRentalDate;
		private string sIsDeleted;

		#region Public Properties
		/// <summary>
		/// Returns the Id which can be used to find a reference to the Rental Object in the database.
		/// </summary>
		public override int RecId 
		{
			get
			{
				return nRentalId;
			}
		}
		/// <summary>
		/// Returns the Id which can be used to find a reference to the Rental Object in the database.
		/// </summary>
		public int RentalId
		{
			set
			{
				nRentalId = value;
			}
			get
			{
				return nRentalId;
			}
		}

		public int RentalContractId
		{
			set
			{
				nRentalContractId = value;
			}
			get
			{
				return nRentalContractId;
			}
		}

		public int RentalNr
		{
			set
			{
				nRentalNr = value;
			}
			get
			{
				return nRentalNr;
			}
		}

		public string UIRentalNr
		{
			set
			{
				sUIRentalNr = value;
			}
			get
			{
				return sUIRentalNr;
			}
		}
		/// <summary>
		/// The Status Description that describes what status the Rental is in
		/// </summary>
		public string Status
		{
			set
			{
				sStatus = value;
			}
			get
			{
				return sStatus;
			}
		}

		public int ClientId
		{
			set
			{
				clientId = value;
			}
			get
			{
				return clientId;
			}
		}

		public  DateTime ActualRentalDate
		{
			set
			{
				sActualRentalDate = value;
			}
			get
			{
				return sActualRentalDate;
			}
		}

		public string IsDeleted
		{
			set
			{
				sIsDeleted = value;
			}
			get
			{
				return sIsDeleted;
			}
		}

		#endregion Public Properties

		#region Public Functions

		public BlRental()
		{
			nRentalId = -1;
			nRentalContractId = -1;
			nRentalNr = -1;
			sUIRentalNr = null;
			sStatus = null;
			clientId = -1;
			nStatusId = -1;
			sActualRentalDate = DateTime.MinValue;
			sIsDeleted = null;  
		}

		/// <summary>
		/// Loads this instance of Rental into memory by its internal identifier, that was obtained by
		/// using either GetById or GetRentalsByCriteria.
		/// </summary>
		/// <returns>
		/// True if successful, False otherwise.
		/// </returns>
		public bool LoadById()
		{
			bool success = true;
			DlRental rental = new DlRental();
			
			rental.RentalId = nRentalId;

			if (rental.LoadById())
			{
				nRentalId = rental.RentalId;
				nRentalNr = rental.RentalNr;
				sUIRentalNr = rental.UIRentalNr;
				sStatus = rental.Status;
				clientId = rental.ClientId;
				nRentalContractId = rental.RentalContractId;
				nStatusId = rental.StatusId;
				sActualRentalDate = rental.ActualRentalDate;
				sIsDeleted = rental.IsDeleted;
				success=true;
			}
			else
			{
				nRentalId = -1;
				nRentalNr = -1;
				sUIRentalNr = null;
				sStatus = null;
				clientId = -1;
				nRentalContractId = -1;
				nStatusId = -1;
				sActualRentalDate = DateTime.MinValue;
				sIsDeleted = null;
				success=false;
			}
			rental.Dispose();
			return success;
		}
		/// <summary>
		/// Overloaded version of the LoadById method.
		/// Gets an instance of the Rental and places its internal identifier into loaded memory.
		/// </summary>
		/// <param name="nRentalId">The identifier of the rental to retreive</param>
		/// <returns>
		/// True if successful, False otherwise.
		/// </returns>
		public bool LoadById(int nRentalId)
		{
			this.RentalId = nRentalId;
			return this.LoadById();
		}

		public static DataSet GetRentalNrs()
		{
			DlRental rental = new StoreManApp.DataLayer.DlRental();
			return rental.GetRentalNrs();
		}
		/// <summary>
		/// This method returns all rentals which
		/// adhere to the specified search criteria.
		/// It calls the appropriate method, dependant on the specified search criteria of the Rental, that will return
		/// the DataSetView which contains the list of results.
		/// </summary>
		/// <param name="crits">You need to set the search properties for the DlRentalCrit Class to specify how you wish the
		/// results to be fetched.</param>
		/// <returns>a DataSetView that contains the list of results</returns>
		public static DataSet GetRentalsByCriteria ( BlRentalCrit crits )
		{
			DlRental rental = new DlRental();
			return rental.GetRentalsByCriteria ( crits );
		}

		public static DataSet GetRentalByRentalId(int RentalId)
		{
			DlRental rental = new DlRental();
			return rental.GetRentalByRentalId( RentalId);
		}

		public static DataSet GetRentalStatusList(int RentalId)
		{
			DlRental rental = new DlRental();
			return rental.GetRentalStatusList(RentalId);
		}

		/// <summary>
		/// This method updates a Rental with the specified Rental Id.
		/// </summary>
		/// <param name="RentalId">Id of the Rental to change</param>
		/// <param name="ExpirationDate">The SAP expiration date for al items of this rate</param>
		public static void ChgRental( int RentalId, DateTime ExpirationDate, int RentalTypeId )
		{
			DlRental rental = new DlRental();
			rental.ChgRental(RentalId, ExpirationDate, RentalTypeId);
		}

		/// <summary>
		/// This method updates the status of a rent.
		/// </summary>
		/// <param name="RentalId">Id of the rent to change.</param>
		/// <param name="StatusSystemCode">Status to change to.</param>
		public static void ChgRentalStatus( int RentalId, string StatusSystemCode )
		{
			DlRental rental = new DlRental();
			rental.ChgRentalStatus(RentalId, StatusSystemCode);
		}

		/// <summary>
		/// This method adds a new Rental with a main rental number.
		/// </summary>
		/// <param name="RentalNr">Main Rental Number that is used to group a set of items that need to be transferred</param>
		/// <param name="RentalContractId">Rental Id that the rate will reffer.</param>
		/// <returns>The newly generated Rental Id</returns>
		public static int AddRental(int RentalNr, int RentalContractId)
		{
			DlRental rental = new DlRental();
			return rental.AddRental(RentalNr, RentalContractId);
		}

		/// <summary>
		/// This method adds a new Rental with a main rental number within a transaction.
		/// </summary>
		/// <returns>The newly generated Rental Id</returns>
		public static int AddRentalWithLock(int RentalNr, int RentalContractId)
		{
			int rentalId = -1;
			GlobalSettings globalSettings = GlobalSettings.GetInstance();
			var employeeId = globalSettings.EmployeeId;
			DlRental rental = new DlRental();
			try
			{
				rental.BeginTransaction();
				rentalId = rental.AddRental(RentalNr, RentalContractId);
				rental.Commit();
			}
			catch
			{
				rental.Rollback();
				throw;
			}
			finally
			{
				rental.Dispose();
			}
			return rentalId;
		}

		/// <summary>
		/// Adds a new rate row
		/// </summary>
		/// <param name="RentalId">An exisiting rental Id</param>
		/// <returns>The Id of the newly generated RentalRow</returns>
		public static int AddRentalRow(int RentalId, string SkuNumber, int AmtRented, int RentalTypeId, string Note, string Remark, out int UnknownSkuId)
		{
			DlRental rentalRow = new DlRental();
			return rentalRow.AddRentalRow(RentalId, SkuNumber, AmtRented, RentalTypeId, Note, Remark, out UnknownSkuId);
		}

		public static void DelRentalRow(int RentalRowId)
		{
			DlRental rentalRow = new DlRental();
			rentalRow.DelRentalRow(RentalRowId);
		}

		public static void UpdRentalRow(int RentalRowId, int AmtRented, int RentalTypeId, string SkuNumber, string Note, string Remark)
		{
			DlRental rentalRow = new DlRental();
			rentalRow.UpdRentalRow(RentalRowId, AmtRented, RentalTypeId, SkuNumber, Note,Remark);
		}

		/// <summary>
		/// This method cancels a rent.
		/// The rent is cancelled and about everything that happened with the rent is logged.
		/// </summary>
		/// <param name="RentalId">The ID of the rental to cancel.</param>
		/// <param name="EmployeeLogName">The logname of the employee that did the Rental ajustement.</param>
		public static void CancelRental( int RentalId, string EmployeeLogName, string Remark )
		{
			DlRental rental = new DlRental();
			rental.CancelRental( RentalId, EmployeeLogName, Remark );
		}


		public static string CompleteRental( int RentalId, string EmployeeLogName, string Remark )
		{
			DlRental rental = new DlRental();
			return rental.CompleteRental( RentalId, EmployeeLogName, Remark );
		}


		public static int MakeRentalNr(out string UIRentalNr)
		{
			DlRental rental = new DlRental();
			return rental.MakeRentalNr(out UIRentalNr);
		}



		public static void DeleteRental(int RentalId)
		{
			DlRental rental = new DlRental();
			rental.DeleteRental(RentalId);
		}


		public static string RentalCorrection( int RentalId, string EmployeeLogName, string Remark )
		{
			DlRental rental = new DlRental();
			return rental.RentalCorrection( RentalId, EmployeeLogName, Remark );

		}



		public static DataSet GetRentalRowsPerItem(int RentalId, bool Met0Regels)
		{
			DlRental rental = new DlRental();
			return rental.GetRentalRowsPerItem(RentalId, Met0Regels);
		}

		public static DataSet GetRentalRowsPerArticle(int RentalId, int LanguageId)
		{
			DlRental rental = new DlRental();
			return rental.GetRentalRowsPerArticle(RentalId, LanguageId);
		}


		/// <summary>
		/// Returns the ammount of open rentals.
		/// </summary>
		/// <returns>Ammount of open rentals</returns>
		public static int CountOpenRentals()
		{
			DlRental rental = new DlRental();
			return rental.CountOpenRentals();
		}


		/// <summary>
		/// Returns the amount of complete rentals.
		/// </summary>
		/// <returns>Ammount of complete rentals</returns>
		public static int CountCompleteRentals()
		{
			DlRental rental = new DlRental();
			return rental.CountCompleteRentals();
		}


		/// <summary>
		/// This method can be used to delete all amounts from all lines of a rental.
		/// </summary>
		/// <param name="RentalId">The ID of the rental.</param>
		public static void RentalDeleteAmounts( int RentalId )
		{
			DlRental rental = new DlRental();
			rental.RentalDeleteAmounts( RentalId );
		}



		public int GetOpenRentalOfClient(int ClientId)
		{
			DlRental openRental = new DlRental();
			return openRental.GetOpenRentalOfClient(ClientId);
		}


		/// <summary>
		/// Get the Rental Types.
		/// </summary>
		/// <param name="LanguageId"> Language Id</param>
		/// <returns>Dataset of Rental Types.</returns>
		public static DataSet GetRentalTypes(int LanguageId)
		{
			DlRental rentalType = new DlRental();
			return rentalType.GetRentalTypes(LanguageId);
		}


		/// <summary>
		/// this method checks the amounts in the rental row
		/// </summary>
		/// <param name="AmtOrdered">Amount ordered</param>
		/// <param name="AmtRequested">Amount requested</param>
		/// <param name="AmtCorrected">Amount corrected</param>
		/// <returns>True if the amounts are valid, false otherwise. </returns>
		// Checks that the amounts are valid
		public static bool CheckAmounts(int AmtOrdered, int AmtRequested, int AmtCorrected)
		{
			bool valid = true;

			// Calculate availablequantity
			int remainingAmt = 0;
			if ((AmtOrdered - AmtRequested) <= 0)
			{
				remainingAmt = 0;
			}
			else
			{
				remainingAmt = AmtOrdered - AmtRequested;
			}

			// Check that correction is not bigger than availablequantity
			if ( AmtCorrected > remainingAmt) 
			{
				valid = false;
			}


			// Chekc that all amounts are valid
			if (AmtCorrected < 0 || AmtRequested < 0 || AmtOrdered < 0)
			{
				valid = false;
			}

			return valid;
		}

		/// <summary>
		/// This method counts the amount of articles
		/// that have been rent for other rentals.
		/// With this information it is possible to indicate that an article will not be in stock
		/// when the amounts that will be rent on accepting this rental have already been rent on other
		/// rentals.
		/// </summary>
		/// <returns>A string indicating that some articles will be unavailable.</returns>
		public static string CountSkuOtherRented(int RentalRowId, int SkuSerialId, out int AmtRented)
		{
			AmtRented = 0;
			DlRental rental = new DlRental();
			DataSet ds = rental.CountSkuOtherRented(RentalRowId, SkuSerialId);

			DataRow dr = ds.Tables[0].Rows[0];

			int AmtRows = 0;
			if(!(dr["AmtRows"] == System.DBNull.Value))
			{
				AmtRows = (int) dr["AmtRows"];
			}

			if (!(dr["AmtRented"] == System.DBNull.Value))
			{
				AmtRented = (int) dr["AmtRented"];
			}

		    if (!(dr["UIRentalNr"] == System.DBNull.Value))
				return (string ) dr["UIRentalNr"];

			else
				return "";
		}

		
		public static decimal GetRentalFinePrice()
		{
			DlRental rental = new DlRental();
			return rental.GetRentalFinePrice();
		}

		#endregion Public Functions
	}

}
