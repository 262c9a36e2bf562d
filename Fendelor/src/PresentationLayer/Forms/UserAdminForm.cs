/*
 * User administration: a grid of the employees (statement 1019, the encoded password hidden, the
 * login code, the password's key, read-only) with buttons to add a user and change the current one
 * (UserAddForm), edit the roles (JobsForm) and the extra functions (ExFuncForm) of the current
 * one, and save the grid's changes through the same statement. A right-click on a user resets that
 * user's screens (function 10).
 */
namespace StoreManApp.PresentationLayer.Forms
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Windows.Forms;
	using LORROLIO.Support.BusinessLayer;
	using LORROLIO.Support.PresentationLayer;
	using GridControl = Xceed.Grid.GridControl;

	/// <summary>
	/// Every action maps the grid's current row to a DataRow in dsUsers by EmployeeId. Every save
	/// that succeeds reloads the whole table, so each action works on fresh data.
	/// </summary>
	public class UserAdminForm : Form
	{
		private GridControl grdUsers;
		private Panel pnlButtons;
		private Button btnAdd;
		private Button btnChange;
		private Button btnJobs;
		private Button btnExFuncs;
		private Button btnSave;
		/// <summary>
		/// LoadUsers replaces this with a new DataSet. A DataRow taken from it before a successful
		/// Save belongs to the old set afterwards.
		/// </summary>
		private DataSet dsUsers;

		public UserAdminForm()
		{
			grdUsers = new GridControl();
			pnlButtons = new Panel();
			btnAdd = new Button();
			btnChange = new Button();
			btnJobs = new Button();
			btnExFuncs = new Button();
			btnSave = new Button();
			((System.ComponentModel.ISupportInitialize)grdUsers).BeginInit();
			grdUsers.Dock = DockStyle.Fill;
			grdUsers.FixedHeaderRows.Add(new Xceed.Grid.ColumnManagerRow());
			pnlButtons.Dock = DockStyle.Bottom;
			pnlButtons.Height = 36;
			btnAdd.SetBounds(8, 6, 100, 23);
			btnAdd.Text = "Toevoegen";
			btnAdd.Click += new EventHandler(btnAdd_Click);
			btnChange.SetBounds(440, 6, 100, 23);
			btnChange.Text = "Wijzigen";
			btnChange.Click += new EventHandler(btnChange_Click);
			grdUsers.ContextMenu = new ContextMenu(new MenuItem[] {
				new MenuItem("Scherminstellingen herstellen", new EventHandler(ResetScreens_Click)) });
			grdUsers.MouseDown += new MouseEventHandler(grdUsers_MouseDown);
			btnJobs.SetBounds(116, 6, 100, 23);
			btnJobs.Text = "Rollen";
			btnJobs.Click += new EventHandler(btnJobs_Click);
			btnExFuncs.SetBounds(224, 6, 100, 23);
			btnExFuncs.Text = "Extra functies";
			btnExFuncs.Click += new EventHandler(btnExFuncs_Click);
			btnSave.SetBounds(332, 6, 100, 23);
			btnSave.Text = "Opslaan";
			btnSave.Click += new EventHandler(btnSave_Click);
			pnlButtons.Controls.AddRange(new Control[] { btnAdd, btnJobs, btnExFuncs, btnSave, btnChange });
			// The Fill grid is added before the bottom panel, so it is docked last and takes only
			// the space the panel leaves.
			Controls.Add(grdUsers);
			Controls.Add(pnlButtons);
			((System.ComponentModel.ISupportInitialize)grdUsers).EndInit();
			ClientSize = new Size(640, 400);
			Name = "UserAdminForm";
			Text = "Gebruikers";
			Load += new EventHandler(UserAdminForm_Load);
		}

		private int LanguageId
		{
			get { return SecurityCache.GetInstance().LanguageId; }
		}

		private void UserAdminForm_Load(object sender, EventArgs e)
		{
			LoadUsers();
		}

		private void LoadUsers()
		{
			// A fresh set is fetched on every load. The grid binds to its BoEmployee table, so
			// column settings below must follow the binding.
			dsUsers = new LORROLIO.Support.DataLayer.Security().GetUpdatableDataSet(LanguageId, false);
			grdUsers.DataSource = dsUsers;
			grdUsers.DataMember = "BoEmployee";
			grdUsers.Columns["Password"].Visible = false;
			// LogName can't be edited in the grid, but the Change dialog can still rewrite it.
			grdUsers.Columns["LogName"].ReadOnly = true;
			// The reset item is re-checked on each load, so it tracks the logged-on user's current
			// right.
			grdUsers.ContextMenu.MenuItems[0].Enabled = SecurityCache.GetInstance().HasAccess2(
				(int)SecurityCache.SecurityFunctions.ADMIN_RIGHT_RESET_SCREEN_FOR_OTHER);
		}

		/// <summary>
		/// Returns null when the current grid row is not a data row, or when no live row has its
		/// id. Deleted rows are skipped because their fields can't be read.
		/// </summary>
		private DataRow CurrentUser()
		{
			Xceed.Grid.DataRow row = grdUsers.CurrentRow as Xceed.Grid.DataRow;
			if (row == null)
			{
				return null;
			}
			int id = Convert.ToInt32(row.Cells["EmployeeId"].Value);
			foreach (DataRow dr in dsUsers.Tables["BoEmployee"].Rows)
			{
				if (dr.RowState != DataRowState.Deleted && Convert.ToInt32(dr["EmployeeId"]) == id)
				{
					return dr;
				}
			}
			return null;
		}

		private string UserName(DataRow user)
		{
			return user["LastName"] + ", " + user["FirstName"];
		}

		private void btnAdd_Click(object sender, EventArgs e)
		{
			// The slots follow the column order written back below: id, last name, first name,
			// login, password, language. A new user starts with id 0 and empty strings.
			object[] values = { 0, string.Empty, string.Empty, string.Empty, string.Empty, LanguageId };
			using (UserAddForm form = new UserAddForm(values))
			{
				form.ShowDialog(this);
				// A cancelled dialog leaves EmpId at 0 or below, and nothing is added or saved.
				if (form.EmpId <= 0)
				{
					return;
				}
				object[] added = form.NweWaarden;
				DataTable users = dsUsers.Tables["BoEmployee"];
				DataRow row = users.NewRow();
				row["EmployeeId"] = added[0];
				row["LastName"] = added[1];
				row["FirstName"] = added[2];
				row["LogName"] = added[3];
				row["Password"] = added[4];
				row["MsgLangId"] = added[5];
				users.Rows.Add(row);
			}
			// If Save fails, the added row stays in dsUsers as a pending change, and the next save
			// tries it again.
			Save();
		}

		/// <summary>
		/// UserAddForm in its change mode; its Cancel sets EmpId to 0.
		/// </summary>
		private void btnChange_Click(object sender, EventArgs e)
		{
			DataRow user = CurrentUser();
			if (user == null)
			{
				return;
			}
			((Xceed.Grid.DataRow)grdUsers.CurrentRow).EndEdit();
			object[] values = { user["EmployeeId"], user["LastName"], user["FirstName"], user["LogName"],
				user["Password"], user["MsgLangId"] };
			using (UserAddForm form = new UserAddForm(values))
			{
				form.ShowDialog(this);
				if (form.EmpId <= 0)
				{
					return;
				}
				object[] changed = form.NweWaarden;
				// Slot 0, the id, is not written back; the row keeps its EmployeeId.
				user["LastName"] = changed[1];
				user["FirstName"] = changed[2];
				user["LogName"] = changed[3];
				user["Password"] = changed[4];
				user["MsgLangId"] = changed[5];
			}
			Save();
		}

		/// <summary>
		/// A right-click makes the user under the mouse the current one, for the context menu.
		/// </summary>
		private void grdUsers_MouseDown(object sender, MouseEventArgs e)
		{
			// Over a header or an empty area there is no cell, so the current row stays as it was
			// and the menu acts on that user.
			Xceed.Grid.Cell cell = grdUsers.GetVisualGridElementAtPoint(e.Location) as Xceed.Grid.Cell;
			if (e.Button == MouseButtons.Right && cell != null)
			{
				grdUsers.CurrentRow = cell.ParentRow;
			}
		}

		private void ResetScreens_Click(object sender, EventArgs e)
		{
			DataRow user = CurrentUser();
			if (user != null)
			{
				// The direct cast needs EmployeeId to hold an int. CurrentUser itself uses
				// Convert.ToInt32.
				BlFormState.ResetAllForms((int)user["EmployeeId"]);
			}
		}

		private void btnJobs_Click(object sender, EventArgs e)
		{
			DataRow user = CurrentUser();
			if (user != null)
			{
				new JobsForm((int)user["EmployeeId"], UserName(user)).ShowDialog(this);
			}
		}

		private void btnExFuncs_Click(object sender, EventArgs e)
		{
			DataRow user = CurrentUser();
			if (user != null)
			{
				new ExFuncForm((int)user["EmployeeId"], UserName(user)).ShowDialog(this);
			}
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			Save();
		}

		/// <summary>
		/// Reloads only on success. On failure the edited set stays bound with its changes, ready
		/// for another Save.
		/// </summary>
		private void Save()
		{
			if (new LORROLIO.Support.DataLayer.Security().UpdateUsersByDataset(dsUsers, LanguageId))
			{
				LoadUsers();
			}
		}
	}
}
