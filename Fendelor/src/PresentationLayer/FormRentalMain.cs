/*
 * The rental overview: rentals by client (FormSelClient, rental clients), creation dates, status
 * (group SelectRental) and employee; New and Details open FormRentalDetail with the overview's
 * state (StatusRentalMain), which comes back here through AutoFill and EntryStatus.
 */
using System;
using System.Data;
using StoreManApp.BusinessLayer;
using StoreManApp.PresentationLayer.Forms;

namespace StoreManApp.PresentationLayer
{
	/// <summary>
	/// Fills in the hooks of FormRentalMainBase for rentals: the id column, title key, status
	/// group, the list query, its own columns, and the restore and detail steps. The shared panel
	/// does the reading and showing of criteria.
	/// </summary>
	public class FormRentalMain : FormRentalMainBase
	{
		/// <summary>
		/// Null on a first opening, so RestoreCriteria keeps the panel defaults and
		/// RestoreSelectedId gives -1. It is set when the screen is reopened from a detail.
		/// </summary>
		private StatusRentalMain entryStatus;

		public FormRentalMain()
		{
			this.Name = "FormRentalMain";
			this.Text = "Verhuur";
			entryStatus = null;
		}

		public StatusRentalMain EntryStatus
		{
			get { return entryStatus; }
			set { entryStatus = value; }
		}

		protected override string IdColumn
		{
			get { return "RentalId"; }
		}

		protected override string TitleKey
		{
			get { return "VERHUUROVERZICHT"; }
		}

		protected override string StatusGroupCode
		{
			get { return "SelectRental"; }
		}

		private BlRentalCrit GetCriteria()
		{
			BlRentalCrit crits = new BlRentalCrit();
			// ReadCriteria writes straight into the fields of crits. StatusSystemCode and
			// EmployeeId are passed by ref, so they keep the defaults of BlRentalCrit when the
			// panel has "all" status or no employee value.
			ReadCriteria(out crits.FromDate, out crits.ToDate, ref crits.StatusSystemCode, ref crits.EmployeeId, out crits.selClient);
			return crits;
		}

		protected override DataTable GetList()
		{
			// Of the returned DataSet, only the table named Rental is used.
			return BlRental.GetRentalsByCriteria(GetCriteria()).Tables[NC("Rental")];
		}

		protected override void FormatOwnColumns()
		{
			// The contract id stays hidden. Users see the contract through UIRentalContractNr.
			grdMain.Columns[NC("RentalContractId")].Visible = false;
			grdMain.Columns[NC("UIRentalNr")].Title = GetString("VERHUURNUMMER");
			grdMain.Columns[NC("CreationDate")].Title = GetString("DATUM1");
			grdMain.Columns[NC("ActualRentalDate")].Title = GetString("VERHUURDATUM");
			grdMain.Columns[NC("ExpReturnDate")].Title = GetString("RETOURDATUM");
			grdMain.Columns[NC("AmtRented")].Title = GetString("AANTAL");
			grdMain.Columns[NC("UIRentalContractNr")].Title = GetString("CONTRACTNUMMER");
		}

		protected override void RestoreCriteria()
		{
			if (entryStatus == null)
				return;
			RestoreWindow(entryStatus.WindowLocation, entryStatus.WindowSize);
			BlRentalCrit crits = entryStatus.ScreenCrits;
			if (crits != null)
				ShowCriteria(crits.FromDate, crits.ToDate, crits.StatusSystemCode, crits.EmployeeId, crits.selClient);
		}

		protected override int RestoreSelectedId
		{
			get { return entryStatus == null ? -1 : entryStatus.SelectedId; }
		}

		protected override void OpenDetail(int id)
		{
			// Takes a snapshot of the window position and size, the current criteria and the
			// chosen id. When the detail hands it back, RestoreCriteria and RestoreSelectedId
			// rebuild this screen from it.
			StatusRentalMain status = new StatusRentalMain();
			status.WindowLocation = this.Location;
			status.WindowSize = this.Size;
			status.ScreenCrits = GetCriteria();
			status.SelectedId = id;
			// ReturnForm is set so that FormRentalDetail knows to send the saved state back to
			// this overview rather than to the rental return screen.
			status.ReturnForm = NC("FormRentalMain");

			FormRentalDetail details = new FormRentalDetail();
			details.ReturnStatus = status;
			details.RentalId = id;
			ShowDetail(details);
		}
	}
}
