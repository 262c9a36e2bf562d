/*
 * The rental return overview: returns by client (FormSelClient, rental clients), dates, status
 * (group SelectRentalReturn) and employee; New and Details open FormRentalReturnDetail with the
 * overview's state (StatusRentalReturnMain), which comes back here through AutoFill and EntryStatus.
 */
using System;
using System.Data;
using StoreManApp.BusinessLayer;

namespace StoreManApp.PresentationLayer.Forms
{
	/// <summary>
	/// Fills in the hooks of FormRentalMainBase for rental returns: the id column, title key,
	/// status group, list query and own columns, plus the restore and detail steps.
	/// </summary>
	public class FormRentalReturnMain : FormRentalMainBase
	{
		/// <summary>
		/// Null on a first opening. RestoreCriteria then leaves the panel defaults and
		/// RestoreSelectedId gives -1.
		/// </summary>
		private StatusRentalReturnMain entryStatus;

		public FormRentalReturnMain()
		{
			this.Name = "FormRentalReturnMain";
			this.Text = "Verhuurretour";
			entryStatus = null;
		}

		public StatusRentalReturnMain EntryStatus
		{
			get { return entryStatus; }
			set { entryStatus = value; }
		}

		protected override string IdColumn
		{
			get { return "RentalReturnId"; }
		}

		protected override string TitleKey
		{
			get { return "VERHUURRETOUROVERZICHT"; }
		}

		protected override string StatusGroupCode
		{
			get { return "SelectRentalReturn"; }
		}

		private BlRentalReturnCrit GetCriteria()
		{
			BlRentalReturnCrit crits = new BlRentalReturnCrit();
			// ReadCriteria fills the fields of crits directly. The by-ref status and employee keep
			// their BlRentalReturnCrit defaults when the panel has no choice for them.
			ReadCriteria(out crits.FromDate, out crits.ToDate, ref crits.StatusSystemCode, ref crits.EmployeeId, out crits.selClient);
			return crits;
		}

		protected override DataTable GetList()
		{
			// Only the table named RentalReturn is taken from the result.
			return BlRentalReturn.GetRentalReturnsByCriteria(GetCriteria()).Tables[NC("RentalReturn")];
		}

		protected override void FormatOwnColumns()
		{
			// The raw return number stays hidden. UIRentalReturnNr is the one shown.
			grdMain.Columns[NC("RentalReturnNr")].Visible = false;
			grdMain.Columns[NC("UIRentalReturnNr")].Title = GetString("RETOURNUMMER");
			grdMain.Columns[NC("RentalReturnDate")].Title = GetString("DATUM1");
			grdMain.Columns[NC("AmtReturned")].Title = GetString("RETOUR");
			grdMain.Columns[NC("Fine")].Title = GetString("BEDRAG");
		}

		protected override void RestoreCriteria()
		{
			if (entryStatus == null)
				return;
			RestoreWindow(entryStatus.WindowLocation, entryStatus.WindowSize);
			BlRentalReturnCrit crits = entryStatus.ScreenCrits;
			if (crits != null)
				ShowCriteria(crits.FromDate, crits.ToDate, crits.StatusSystemCode, crits.EmployeeId, crits.selClient);
		}

		protected override int RestoreSelectedId
		{
			get { return entryStatus == null ? -1 : entryStatus.SelectedId; }
		}

		protected override void OpenDetail(int id)
		{
			// Captures the window, the current criteria and the chosen id. FormRentalReturnDetail
			// hands this back so the overview reopens as it was left.
			StatusRentalReturnMain status = new StatusRentalReturnMain();
			status.WindowLocation = this.Location;
			status.WindowSize = this.Size;
			status.ScreenCrits = GetCriteria();
			status.SelectedId = id;
			// ReturnForm tells the detail which overview to reopen with this state.
			status.ReturnForm = NC("FormRentalReturnMain");

			FormRentalReturnDetail details = new FormRentalReturnDetail();
			details.ReturnStatus = status;
			details.RentalReturnId = id;
			ShowDetail(details);
		}
	}
}
