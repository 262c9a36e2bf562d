/*
 * Shows scan records loaded by BlScan2Bo.GetHeadersOnRetry in a grid and turns each row's error
 * number into a readable description. From the selected row the user can open a correction form,
 * approve the record or put it back and print a list. Every action on a record follows the same
 * order: claim its session with SetSessieInProgress, re-read the record with RefreshRowChanged and
 * stop if it no longer matches the grid, then hand the session back with ChgSessionStatus. Rows
 * with processing status 4, 34 or 35 are colored Peru and set MoetVerwerken, and when that flag is
 * set, closing the form starts the external post-processing program.
 */
using LORROLIO.Support.BusinessLayer;
using StoreManApp.BusinessLayer;
using StoreManApp.PresentationLayer;
using StoreManApp.PresentationLayer.Forms;
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;
using DataRow = Xceed.Grid.DataRow;

namespace StoreManApp
{
	/// <summary>
	/// Uses GetString from StoreManBaseForm for every visible text, and uses stateSVC to save and
	/// restore the grid layout.
	/// </summary>
	public class FormScan2BoCorrectDocNumbers : StoreManBaseForm
	{
		private IContainer components;

		private GridControl grdScan2Bo;

		private DataRow dataRowTemplate1;

		private GroupByRow groupByRow1;

		private ColumnManagerRow columnManagerRow1;

		private Button butOK;

		private Button butCancel;

		private Button butDetails;

		private GroupBox groupBox1;

		private RadioButton rbZonderOpmerking;

		private RadioButton rbAlle;

		private Button btnGoedkeuren;

		private Button btnTerugleglijst;

		/// <summary>
		/// Set by SetGewijzigd and cleared by butOK_Click. FormClosing reads it so that the
		/// post-processing program starts at most once when the form closes.
		/// </summary>
		private bool MoetVerwerken;

		private int nLanguageId;

		/// <summary>
		/// The data set behind the grid from the last successful load. RefreshRowChanged finds rows
		/// in its first table by Scan2BoId, so the grid and this field must come from the same
		/// load.
		/// </summary>
		private DataSet dsGrid;

		private ToolTip toolTip1;

		/// <summary>
		/// Keeps the MetArtikelInfo choice from one put-back dialog to the next while this form is
		/// open, starting at true.
		/// </summary>
		private bool OvzMetArtikelInfo;

		public FormScan2BoCorrectDocNumbers()
		{
			this.MoetVerwerken = false;
			this.OvzMetArtikelInfo = true;
			this.InitializeComponent();
			// HasState is turned on only at run time, so the designer does not try to save or
			// restore grid state.
			if (!base.DesignMode)
			{
				base.HasState = true;
			}
		}

		/// <summary>
		/// Starts Scan2BoPostProc.exe from the application folder and does not wait for it to
		/// finish. If it fails to start, the message is shown and the form still closes.
		/// </summary>
		private void butOK_Click(object sender, EventArgs e)
		{
			Process process = new Process();
			process.StartInfo.FileName = System.IO.Path.Combine(Application.StartupPath, "Scan2BoPostProc.exe");
			try
			{
				process.Start();
			}
			catch (Exception exception)
			{
				MessageBox.Show(exception.Message);
			}
			// Clearing the flag before Close stops FormClosing from calling this handler a second
			// time.
			this.MoetVerwerken = false;
			base.Close();
		}

		/// <summary>
		/// Returns true while another program is busy with the scan data: a process matching the
		/// post-processor name, or a "fendelor" process other than this one. Names are lower-cased
		/// before comparison, so "Fendelor.exe" running as process "Fendelor" also matches.
		/// SetSessieInProgress uses this to decide whether waiting is worthwhile.
		/// </summary>
		private bool Scan2BoPPExeBezig()
		{
			Process[] processes = Process.GetProcesses();
			Process currentProcess = Process.GetCurrentProcess();
			int currentId = currentProcess.Id;
			Process[] processArray = processes;
			for (int i = 0; i < processArray.Length; i++)
			{
				Process process = processArray[i];
				if (process.ProcessName.ToLower() == base.NC("scan2bopostproc"))
				{
					return true;
				}
				// Only the fendelor check skips the current process id, so this application does
				// not count itself as busy.
				int processId = process.Id;
				if (process.ProcessName.ToLower() == "fendelor" && processId != currentId)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The language id must be set before RefreshGrid, because both the query and the
		/// descriptions depend on it. Checking rbAlle after the grid is filled makes any filter
		/// pass see the loaded rows and show all of them.
		/// </summary>
		private void FormScan2BoCorrectDocNumbers_Load(object sender, EventArgs e)
		{
			this.nLanguageId = SecurityCache.GetInstance().LanguageId;
			this.RefreshGrid();
			this.SetFormTeksten();
			this.rbAlle.Checked = true;
			this.SetButtons();
		}

		/// <summary>
		/// Returns true when loading failed and an error was shown, and false otherwise. It
		/// remembers the index of a single selected row and selects the row at that index after
		/// reloading, so selection follows position, not the record. For example, if row 3 was
		/// selected and row 1 disappears, the record that was in row 4 becomes selected.
		/// </summary>
		private bool RefreshGrid()
		{
			BlScan2Bo blScan2Bo = new BlScan2Bo();
			this.dsGrid = null;
			base.Cursor = Cursors.WaitCursor;
			int index = 0;
			// The index is kept only when exactly one row is selected; otherwise it stays 0 and
			// the first row is selected after loading.
			if (this.grdScan2Bo.SelectedRows.Count == 1)
			{
				DataRow item = (DataRow)this.grdScan2Bo.SelectedRows[0];
				index = item.Index;
			}
			try
			{
				this.dsGrid = blScan2Bo.GetHeadersOnRetry(this.nLanguageId);
			}
			catch (Exception exception)
			{
				MessageBox.Show(exception.Message);
				base.Cursor = Cursors.Default;
				return true;
			}
			DataView dataView = null;
			if (this.dsGrid.Tables.Count > 0)
			{
				dataView = new DataView(this.dsGrid.Tables[0]);
				this.grdScan2Bo.DataSource = dataView;
				this.columnManagerRow1.Height = 30;
				// ErrDescr is not a data column but is filled in by code below. The null check
				// keeps a later refresh from adding the column a second time.
				if (this.grdScan2Bo.Columns["ErrDescr"] == null)
				{
					Xceed.Grid.Column column = new Xceed.Grid.Column(base.NC("ErrDescr"), typeof(string));
					column.Title = base.NC("ErrDescr");
					this.grdScan2Bo.Columns.Add(column);
				}
				this.grdScan2Bo.Columns["M_SourceStoreNr"].Title = string.Concat(base.GetString("FILIAAL3"), "\n", base.GetString("VAN1"));
				this.grdScan2Bo.Columns["M_TargetStoreNr"].Title = string.Concat(base.GetString("FILIAAL3"), "\n", base.GetString("VOORIN"));
				this.grdScan2Bo.Columns["M_ScanCode"].Title = string.Concat(base.GetString("HUIDIG"), "\n", base.GetString("OPDRACHTNR1"));
				this.grdScan2Bo.Columns["ProcessingStatus"].Visible = false;
				this.grdScan2Bo.Columns["M_MessageCode"].Visible = false;
				this.grdScan2Bo.Columns["InsertionDate"].Visible = false;
				this.grdScan2Bo.Columns["M_ScanDateTime"].Visible = false;
				this.grdScan2Bo.Columns["ScanMessageCodeDesc"].Title = base.GetString("TRANSACTIE");
				this.grdScan2Bo.Columns["SessionId"].Title = base.GetString("SESSIE");
				this.grdScan2Bo.Columns["Scan2BoId"].Title = base.GetString("REGEL3");
				this.grdScan2Bo.Columns["ErrorNumber"].Visible = false;
				this.grdScan2Bo.Columns["M_Employee"].Visible = false;
				this.grdScan2Bo.Columns["M_TransactionDate"].Title = string.Concat(base.GetString("TRANSACTIE"), base.NC("-\n"), base.GetString("DATUM1"));
				this.grdScan2Bo.Columns["M_TransactionDate"].FormatSpecifier = base.NC("d");
				this.grdScan2Bo.Columns["M_TransactionDate"].HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
				this.grdScan2Bo.Columns["Amount"].Title = base.GetString("AANTAL");
				this.grdScan2Bo.Columns["ErrDescr"].Title = base.GetString("Omschrijving");
				this.grdScan2Bo.Columns["Remark"].Title = base.GetString("OPMERKING");
				this.grdScan2Bo.Columns["Remark"].ForeColor = Color.Blue;
				this.grdScan2Bo.SelectionMode = System.Windows.Forms.SelectionMode.One;
				this.grdScan2Bo.SelectionMode = System.Windows.Forms.SelectionMode.One;
				// A failure on one row, such as a cast from a DBNull status, is shown in a message
				// box and the loop moves on to the next row.
				foreach (DataRow dataRow in this.grdScan2Bo.DataRows)
				{
					try
					{
						int processingStatus = (int)dataRow.Cells["ProcessingStatus"].Value;
						int errorNumber = 0;
						// A null ErrorNumber counts as 0, which falls through to the default case
						// and shows "0".
						errorNumber = (dataRow.Cells["ErrorNumber"].Value == DBNull.Value ? 0 : (int)dataRow.Cells["ErrorNumber"].Value);
						string scanCode = (string)dataRow.Cells["M_ScanCode"].Value;
						string description = "";
						// These statuses get an empty description and go through SetGewijzigd,
						// which colors the row and blocks approve and put-back for it.
						if (processingStatus == 4 || processingStatus == 34 || processingStatus == 35)
						{
							dataRow.Cells["ErrDescr"].Value = "";
							this.SetGewijzigd(dataRow);
						}
						else
						{
							switch (errorNumber)
							{
								case 138:
								{
									if (scanCode != "")
									{
										dataRow.Cells["ErrDescr"].Value = string.Format(base.GetString("OPDRACHTNUMMER0NIETGEVONDENTIJDENSVERWERKING"), scanCode);
										break;
									}
									else
									{
										dataRow.Cells["ErrDescr"].Value = base.GetString("GEENOPDRACHTNUMMERINGEGEVEN");
										break;
									}
								}
								case 139:
								{
									if (scanCode != "")
									{
										description = string.Format(base.GetString("OPDRACHTNUMMER0ONBEKEND"), scanCode);
									}
									else
									{
										description = base.GetString("GEENOPDRACHTNUMMERINGEGEVEN");
									}
									// Code 139 joins three texts with spaces: the scan code text
									// (or the no-number text when ScanCode is empty), the target
									// store text and KIESTERUGLEGGEN.
									description = string.Concat(description, " ", string.Format(base.GetString("VERZENDENNAARFILIAAL0NIETTOEGESTAAN1"), (string)dataRow.Cells["M_TargetStoreNr"].Value));
									dataRow.Cells["ErrDescr"].Value = string.Concat(description, " ", base.GetString("KIESTERUGLEGGEN"));
									break;
								}
								case 140:
								{
									dataRow.Cells["ErrDescr"].Value = base.GetString("ARTIKELENNIETVOLGENSOPDRACHTGESCANDKIESTE");
									break;
								}
								case 141:
								{
									dataRow.Cells["ErrDescr"].Value = string.Format(base.GetString("VERZENDOPDRACHT0REEDSGESLOTEN"), scanCode);
									break;
								}
								case 142:
								{
									// The closed-order text and a space are formatted with the
									// scan code first, then the target store text is appended
									// directly after it.
									description = string.Concat(string.Format(string.Concat(base.GetString("VERZENDOPDRACHT0REEDSGESLOTEN"), " "), scanCode), string.Format(base.GetString("VERZENDENNAARFILIAAL0NIETTOEGESTAAN1"), (string)dataRow.Cells["M_TargetStoreNr"].Value));
									dataRow.Cells["ErrDescr"].Value = description;
									break;
								}
								case 143:
								{
									dataRow.Cells["ErrDescr"].Value = string.Format(string.Concat(base.GetString("DEORDERISREEDSGESLOTEN"), " ({0})"), scanCode);
									break;
								}
								case 5014:
								{
									dataRow.Cells["ErrDescr"].Value = string.Format(string.Concat(base.GetString("ONBEKENDFILIAAL1"), ": {0}."), (string)dataRow.Cells["M_TargetStoreNr"].Value, scanCode);
									break;
								}
								case 5017:
								{
									dataRow.Cells["ErrDescr"].Value = string.Format(string.Concat(base.GetString("ONBEKENDFILIAAL1"), ": {0}."), (string)dataRow.Cells["M_SourceStoreNr"].Value, scanCode);
									break;
								}
								case 5128:
								{
									dataRow.Cells["ErrDescr"].Value = string.Format(base.GetString("VOORFILIAAL0KOMTNIETOVEREENMETVERZENDOPDRACHT1"), dataRow.Cells["M_TargetStoreNr"].Value, scanCode);
									break;
								}
								case 5129:
								{
									dataRow.Cells["ErrDescr"].Value = string.Format(base.GetString("VANFILIAAL0KOMTNIETOVEREENMETONTVANGSTBERICHT1"), dataRow.Cells["M_SourceStoreNr"].Value, scanCode);
									break;
								}
								default:
								{
									// Any error number without its own case shows just the number,
									// for example 5000 shows as "5000".
									dataRow.Cells["ErrDescr"].Value = errorNumber.ToString();
									break;
								}
							}
						}
					}
					catch (Exception exception)
					{
						MessageBox.Show(exception.Message);
					}
				}
				// Attaches the double-click handler to each cell of the newly bound rows, so a
				// double-click anywhere in a row opens the correction form for the selected row.
				foreach (DataRow dataRow1 in this.grdScan2Bo.DataRows)
				{
					foreach (Cell item in (IEnumerable)dataRow1.Cells)
					{
						item.DoubleClick += new EventHandler(this.c_DoubleClick);
					}
				}
				this.Cursor = Cursors.Default;
			}
			// Applies the default column order first and then the saved grid state, so a user's
			// stored layout wins over the defaults.
			this.ResetKolommen();
			this.stateSVC.RestoreGridState(this.grdScan2Bo);
			this.stateSVC.AddManagedGrid(this.grdScan2Bo);
			this.grdScan2Bo.SelectedRows.Clear();
			// If the list shrank below the remembered index, no row is selected and the buttons
			// stay disabled.
			if (this.grdScan2Bo.DataRows.Count > index)
			{
				this.grdScan2Bo.CurrentRow = (Xceed.Grid.Row)this.grdScan2Bo.DataRows[index];
				this.grdScan2Bo.SelectedRows.Add((Xceed.Grid.Row)this.grdScan2Bo.DataRows[index]);
			}
			return false;
		}

		/// <summary>
		/// The Peru color marks a row as handled. The mouse handlers are attached only when the row
		/// is not Peru yet, so calling this again for the same row does not add duplicate tooltip
		/// handlers. Approve and put-back are disabled every time it is called.
		/// </summary>
		private void SetGewijzigd(DataRow dr)
		{
			if (dr.ForeColor != Color.Peru)
			{
				foreach (DataCell cell in (IEnumerable)dr.Cells)
				{
					cell.MouseEnter += new EventHandler(this.cel_MouseEnter);
					cell.MouseLeave += new EventHandler(this.cel_MouseLeave);
				}
				dr.ForeColor = Color.Peru;
			}
			this.MoetVerwerken = true;
			this.btnGoedkeuren.Enabled = false;
			this.btnTerugleglijst.Enabled = false;
		}

		private void cel_MouseLeave(object sender, EventArgs e)
		{
			this.toolTip1.RemoveAll();
		}

		/// <summary>
		/// Picks the tooltip from the row's processing status. Status 4 shows TERUGGELEGD. Status
		/// 34 shows TERUGGELEGD for error 140 and GOEDGEKEURD otherwise. Status 35 shows
		/// TERUGGELEGD for error 140 and GECORRIGEERD otherwise. Any other status gives an empty
		/// tooltip.
		/// </summary>
		private void cel_MouseEnter(object sender, EventArgs e)
		{
			DataRow parentRow = (DataRow)((DataCell)sender).ParentRow;
			int processingStatus = (int)parentRow.Cells["ProcessingStatus"].Value;
			int errorNumber = (int)parentRow.Cells["ErrorNumber"].Value;
			string toolTipText = "";
			if (processingStatus != 4)
			{
				if (processingStatus != 34)
				{
					if (processingStatus == 35)
					{
						toolTipText = (errorNumber == 140 ? base.GetString("TERUGGELEGD") : base.GetString("GECORRIGEERD"));
					}
				}
				else
				{
					toolTipText = (errorNumber == 140 ? base.GetString("TERUGGELEGD") : base.GetString("GOEDGEKEURD"));
				}
			}
			else
			{
				toolTipText = base.GetString("TERUGGELEGD");
			}
			this.toolTip1.SetToolTip(this.grdScan2Bo, toolTipText);
		}

		/// <summary>
		/// Works on the selected row, not on the row of the clicked cell. The session is handed
		/// back whether the dialog returns OK or not. The grid reloads only when the dialog returns
		/// OK and OpdrachtGewijzigd is true.
		/// </summary>
		private void c_DoubleClick(object sender, EventArgs e)
		{
			if (this.grdScan2Bo.SelectedRows.Count == 0)
			{
				return;
			}
			DataRow item = (DataRow)this.grdScan2Bo.SelectedRows[0];
			BlScan2Bo blScan2Bo = new BlScan2Bo();
			int scan2BoId = (int)item.Cells["Scan2BoId"].Value;
			int sessionId = (int)item.Cells["SessionId"].Value;
			if (!this.SetSessieInProgress(scan2BoId, sessionId))
			{
				return;
			}
			// When the record has changed, RefreshRowChanged has already shown a message and
			// reloaded the grid, so only the session still needs to be handed back.
			if (this.RefreshRowChanged(scan2BoId))
			{
				blScan2Bo.ChgSessionStatus(sessionId, base.NC("Retry Later"));
				return;
			}
			FormScan2BoCorrectionForm formScan2BoCorrectionForm = new FormScan2BoCorrectionForm()
			{
				CurDataRow = item
			};
			bool gewijzigd = formScan2BoCorrectionForm.ShowDialog() == DialogResult.OK && formScan2BoCorrectionForm.OpdrachtGewijzigd;
			blScan2Bo.ChgSessionStatus(sessionId, base.NC("Retry Later"));
			if (gewijzigd)
			{
				this.RefreshGrid();
			}
		}

		/// <summary>
		/// Restores the default window size and column order and clears all sort directions. The
		/// null check covers a call made before the grid exists.
		/// </summary>
		public override void SetInitialState()
		{
			base.SetInitialState();
			base.Size = new Size(936, 351);
			if (this.grdScan2Bo != null)
			{
				foreach (Xceed.Grid.Column column in this.grdScan2Bo.Columns)
				{
					column.ResetSortDirection();
				}
				this.ResetKolommen();
			}
		}

		/// <summary>
		/// Sets the visible order from 0 to 9 with fixed widths. Hidden columns are not placed. All
		/// ten named columns must exist, which they do once RefreshGrid has bound the data.
		/// </summary>
		private void ResetKolommen()
		{
			int index = 0;
			this.grdScan2Bo.Columns["ScanMessageCodeDesc"].VisibleIndex = index++;
			this.grdScan2Bo.Columns["ScanMessageCodeDesc"].Width = 110;
			this.grdScan2Bo.Columns["SessionId"].VisibleIndex = index++;
			this.grdScan2Bo.Columns["SessionId"].Width = 50;
			this.grdScan2Bo.Columns["Scan2BoId"].VisibleIndex = index++;
			this.grdScan2Bo.Columns["Scan2BoId"].Width = 50;
			this.grdScan2Bo.Columns["M_ScanCode"].VisibleIndex = index++;
			this.grdScan2Bo.Columns["M_ScanCode"].Width = 70;
			this.grdScan2Bo.Columns["M_SourceStoreNr"].VisibleIndex = index++;
			this.grdScan2Bo.Columns["M_SourceStoreNr"].Width = 40;
			this.grdScan2Bo.Columns["M_TargetStoreNr"].VisibleIndex = index++;
			this.grdScan2Bo.Columns["M_TargetStoreNr"].Width = 50;
			this.grdScan2Bo.Columns["M_TransactionDate"].VisibleIndex = index++;
			this.grdScan2Bo.Columns["M_TransactionDate"].Width = 70;
			this.grdScan2Bo.Columns["Amount"].VisibleIndex = index++;
			this.grdScan2Bo.Columns["Amount"].Width = 50;
			this.grdScan2Bo.Columns["ErrDescr"].VisibleIndex = index++;
			this.grdScan2Bo.Columns["ErrDescr"].Width = 310;
			this.grdScan2Bo.Columns["Remark"].VisibleIndex = index++;
			this.grdScan2Bo.Columns["Remark"].Width = 270;
		}

		private void SetFormTeksten()
		{
			this.Text = base.GetString("AFGEKEURDEOPDRACHTENCORRIGEREN");
			this.butCancel.Text = base.GetString("SLUITEN1");
			this.butOK.Text = base.GetString("VERWERKEN");
			this.butDetails.Text = base.GetString("DETAILS");
			this.groupBox1.Text = base.GetString("TONEN");
			this.rbAlle.Text = base.GetString("ALLE");
			this.rbZonderOpmerking.Text = base.GetString("AFGEKEURDEOPDRACHTENZONDEROPMERKING");
			this.btnGoedkeuren.Text = base.GetString("GOEDKEUREN");
			this.btnTerugleglijst.Text = base.GetString("TERUGLEGGEN");
		}

		private void butCancel_Click(object sender, EventArgs e)
		{
			base.Close();
		}

		private void butDetails_Click(object sender, EventArgs e)
		{
			if (this.grdScan2Bo.SelectedRows.Count <= 0)
			{
				return;
			}
			this.c_DoubleClick(sender, e);
		}

		private void grdScan2Bo_SelectedRowsChanged(object sender, EventArgs e)
		{
			this.SetButtons();
		}

		/// <summary>
		/// Details is enabled for any selection. Approve is enabled only for message code F with
		/// error 138, and put-back only for F with errors 139 to 142. A Peru row loses both. For
		/// example, an F row with error 140 gets Details and put-back, and after it turns Peru it
		/// keeps only Details.
		/// </summary>
		private void SetButtons()
		{
			if (this.grdScan2Bo.SelectedRows.Count == 0)
			{
				this.butDetails.Enabled = false;
				this.btnGoedkeuren.Enabled = false;
				this.btnTerugleglijst.Enabled = false;
				return;
			}
			this.butDetails.Enabled = true;
			this.btnGoedkeuren.Enabled = false;
			this.btnTerugleglijst.Enabled = false;
			DataRow item = (DataRow)this.grdScan2Bo.SelectedRows[0];
			if ((string)item.Cells["M_MessageCode"].Value == base.NC("F"))
			{
				int errorNumber = (int)item.Cells["ErrorNumber"].Value;
				// Error numbers above 5014 other than 5128 and 5129 keep the defaults set above:
				// only Details enabled.
				if (errorNumber <= 5014)
				{
					switch (errorNumber)
					{
						case 138:
						{
							this.butDetails.Enabled = true;
							this.btnGoedkeuren.Enabled = true;
							this.btnTerugleglijst.Enabled = false;
							break;
						}
						case 139:
						{
							this.butDetails.Enabled = true;
							this.btnGoedkeuren.Enabled = false;
							this.btnTerugleglijst.Enabled = true;
							break;
						}
						case 140:
						{
							this.butDetails.Enabled = true;
							this.btnGoedkeuren.Enabled = false;
							this.btnTerugleglijst.Enabled = true;
							break;
						}
						case 141:
						{
							this.butDetails.Enabled = true;
							this.btnGoedkeuren.Enabled = false;
							this.btnTerugleglijst.Enabled = true;
							break;
						}
						case 142:
						{
							this.butDetails.Enabled = true;
							this.btnTerugleglijst.Enabled = true;
							this.btnGoedkeuren.Enabled = false;
							break;
						}
						case 143:
						{
							this.butDetails.Enabled = true;
							this.btnGoedkeuren.Enabled = false;
							this.btnTerugleglijst.Enabled = false;
							break;
						}
						default:
						{
							if (errorNumber != 5014)
							{
								break;
							}
							this.butDetails.Enabled = true;
							this.btnGoedkeuren.Enabled = false;
							this.btnTerugleglijst.Enabled = false;
							break;
						}
					}
				}
				else if (errorNumber == 5128 || errorNumber == 5129)
				{
					this.butDetails.Enabled = true;
					this.btnGoedkeuren.Enabled = false;
					this.btnTerugleglijst.Enabled = false;
				}
			}
			// Makes Enter act like the Details button once a row is selected.
			this.AcceptButton = this.butDetails;
			if (item.ForeColor == Color.Peru)
			{
				this.btnGoedkeuren.Enabled = false;
				this.btnTerugleglijst.Enabled = false;
			}
		}

		/// <summary>
		/// Also runs when rbAlle is checked, because that unchecks this radio button. Rows with a
		/// non-empty Remark are hidden unless rbAlle is checked. A hidden selected row is
		/// deselected first, so the buttons cannot act on a row the user cannot see.
		/// </summary>
		private void rbZonderOpmerking_CheckedChanged(object sender, EventArgs e)
		{
			foreach (DataRow dataRow in this.grdScan2Bo.DataRows)
			{
				if ((string)dataRow.Cells["Remark"].Value != string.Empty && !this.rbAlle.Checked)
				{
					if (this.grdScan2Bo.SelectedRows.Count > 0 && (object)this.grdScan2Bo.SelectedRows[0] == (object)dataRow)
					{
						this.grdScan2Bo.SelectedRows.Clear();
					}
					dataRow.Visible = false;
				}
				else
				{
					dataRow.Visible = true;
				}
			}
			this.grdScan2Bo.Focus();
		}

		/// <summary>
		/// Re-reads one record and returns true when it is gone from the database, missing from
		/// dsGrid, or any field from index 1 onward differs when compared as text. For example,
		/// Remark changing from "" to "x" gives true. Fields are matched by position, so both
		/// result sets must have the same column order. On true it shows a message and reloads the
		/// grid.
		/// </summary>
		private bool RefreshRowChanged(int scan2BoId)
		{
			bool flag = false;
			BlScan2Bo blScan2Bo = new BlScan2Bo();
			DataSet headersOnRetry = null;
			base.Cursor = Cursors.WaitCursor;
			headersOnRetry = blScan2Bo.GetHeadersOnRetry(this.nLanguageId, scan2BoId);
			if (headersOnRetry.Tables[0].Rows.Count == 0)
			{
				flag = true;
			}
			else
			{
				System.Data.DataRow item = null;
				foreach (System.Data.DataRow row in this.dsGrid.Tables[0].Rows)
				{
					if ((int)row["Scan2BoId"] != scan2BoId)
					{
						continue;
					}
					item = row;
					break;
				}
				if (item == null)
				{
					flag = true;
				}
				else
				{
					System.Data.DataRow dataRow = headersOnRetry.Tables[0].Rows[0];
					// The comparison starts at index 1, so field 0 is never compared.
					int num = 1;
					while (num < dataRow.ItemArray.Length)
					{
						if (dataRow[num].ToString() == item[num].ToString())
						{
							num++;
						}
						else
						{
							flag = true;
							break;
						}
					}
				}
			}
			if (flag)
			{
				MessageBox.Show(string.Concat(base.GetString("DEOPDRACHTISGEWIJZIGDBUITENDEZEFUNCTIE"), "\n", base.GetString("OPNIEUWBEKIJKEN")));
				this.RefreshGrid();
			}
			base.Cursor = Cursors.Default;
			return flag;
		}

		/// <summary>
		/// Runs claim, check, dialog, then hand-back. If a list was printed, the session is handed
		/// back and the grid reloads. If the dialog or the output choice is cancelled, the session
		/// is only handed back.
		/// </summary>
		private void btnTerugleglijst_Click(object sender, EventArgs e)
		{
			BlScan2Bo blScan2Bo = new BlScan2Bo();
			// Relies on a selected row; SetButtons disables this button when there is none.
			DataRow item = (DataRow)this.grdScan2Bo.SelectedRows[0];
			int scan2BoId = (int)item.Cells["Scan2BoId"].Value;
			int sessionId = (int)item.Cells["SessionId"].Value;
			if (!this.SetSessieInProgress(scan2BoId, sessionId))
			{
				return;
			}
			if (this.RefreshRowChanged(scan2BoId))
			{
				blScan2Bo.ChgSessionStatus(sessionId, base.NC("Retry Later"));
				return;
			}
			int errorNumber = (int)item.Cells["ErrorNumber"].Value;
			FormTerugleggen formTerugleggen = new FormTerugleggen()
			{
				Scan2BoId = scan2BoId,
				MetArtikelInfo = this.OvzMetArtikelInfo,
				ErrorNumber = errorNumber
			};
			if (formTerugleggen.ShowDialog() == DialogResult.OK)
			{
				// The choice is saved even if printing is cancelled later, so the next put-back
				// dialog starts with it.
				this.OvzMetArtikelInfo = formTerugleggen.MetArtikelInfo;
				if (this.PrintTerugleglijst(scan2BoId, formTerugleggen.MetArtikelInfo))
				{
					blScan2Bo.ChgSessionStatus(sessionId, base.NC("Retry Later"));
					this.RefreshGrid();
					return;
				}
			}
			blScan2Bo.ChgSessionStatus(sessionId, base.NC("Retry Later"));
		}

		/// <summary>
		/// Calls Scan2BoCancelBlok for the record. PrintTerugleglijst calls this before showing the
		/// report in both printer branches.
		/// </summary>
		private void SetStatusCancelled(int Scan2BoId)
		{
			(new BlScan2Bo()).Scan2BoCancelBlok(Scan2BoId);
		}

		/// <summary>
		/// Keeps trying BlScan2Bo.SetSessieInProgress. Any error code other than 15 shows
		/// STATUSPROBLEEM with the code and returns false. Code 15 while Scan2BoPPExeBezig is true
		/// offers Retry or Cancel; Retry tries again and Cancel returns false. Code 15 with nothing
		/// busy leaves the loop and returns true, the same result as success.
		/// </summary>
		private bool SetSessieInProgress(int Scan2BoId, int sesId)
		{
			base.Cursor = Cursors.WaitCursor;
			int errorCode = 0;
			BlScan2Bo blScan2Bo = new BlScan2Bo();
			while (!blScan2Bo.SetSessieInProgress(Scan2BoId, out errorCode))
			{
				base.Cursor = Cursors.Default;
				if (errorCode != 15)
				{
					MessageBox.Show(string.Concat(base.GetString("STATUSPROBLEEM"), errorCode.ToString()));
					return false;
				}
				if (!this.Scan2BoPPExeBezig())
				{
					break;
				}
				if (MessageBox.Show(base.GetString("VERWERKINGVANSCANGEGEVENSBEZIGBUITENDEZEF"), "", MessageBoxButtons.RetryCancel) == DialogResult.Cancel)
				{
					return false;
				}
				base.Cursor = Cursors.WaitCursor;
			}
			base.Cursor = Cursors.Default;
			return true;
		}

		private bool PrintTerugleglijst(int Scan2BoId, bool MetArtikelInfo)
		{
			bool flag = false;
			FormSelectOutputFormat formSelectOutputFormat = new FormSelectOutputFormat();
			if (formSelectOutputFormat.ShowDialog() == DialogResult.OK)
			{
				string str;
				int metArtikelInfo = (!MetArtikelInfo ? 0 : 1);
				if (formSelectOutputFormat.PrinterType == FormSelectOutputFormat.PrinterTypes.WindowsPrinter)
				{
					this.SetStatusCancelled(Scan2BoId);
					str = base.NC((MetArtikelInfo ? "CRS2BPutBk" : "CRS2BPutBk"));
					AutoReportBase autoReportBase = new AutoReportBase()
					{
						ReportCode = str,
						MdiParent = base.MdiParent,
						ACARM = base.ACARM
					};
					BlRepSelCrits selCrits = autoReportBase.SelCrits;
					// The LanguageId criterion is set only when the report defines it, before the
					// selection formula is built from the criteria.
					if (selCrits != null && selCrits.Contains(base.NC("LanguageId")))
					{
						selCrits["LanguageId"].Value = this.nLanguageId;
					}
					CrystalDecisions.Shared.ParameterFields parameterFields = new CrystalDecisions.Shared.ParameterFields();
					CrystalDecisions.Shared.ParameterDiscreteValue parameterDiscreteValue = new CrystalDecisions.Shared.ParameterDiscreteValue();
					CrystalDecisions.Shared.ParameterField parameterField = new CrystalDecisions.Shared.ParameterField();
					CrystalDecisions.Shared.ParameterValues parameterValues = new CrystalDecisions.Shared.ParameterValues();
					parameterDiscreteValue.Value = this.nLanguageId;
					parameterValues.Add(parameterDiscreteValue);
					parameterField.ParameterFieldName = base.NC("@LanguageId");
					parameterField.CurrentValues = parameterValues;
					parameterFields.Add(parameterField);
					// Each report parameter needs its own new field, value and value list; reusing
					// them would change the parameter that was already added.
					parameterDiscreteValue = new CrystalDecisions.Shared.ParameterDiscreteValue();
					parameterField = new CrystalDecisions.Shared.ParameterField();
					parameterValues = new CrystalDecisions.Shared.ParameterValues();
					parameterDiscreteValue.Value = Scan2BoId;
					parameterValues.Add(parameterDiscreteValue);
					parameterField.ParameterFieldName = base.NC("@Scan2BoId");
					parameterField.CurrentValues = parameterValues;
					parameterFields.Add(parameterField);
					parameterDiscreteValue = new CrystalDecisions.Shared.ParameterDiscreteValue();
					parameterField = new CrystalDecisions.Shared.ParameterField();
					parameterValues = new CrystalDecisions.Shared.ParameterValues();
					parameterDiscreteValue.Value = metArtikelInfo;
					parameterValues.Add(parameterDiscreteValue);
					parameterField.ParameterFieldName = base.NC("@Details");
					parameterField.CurrentValues = parameterValues;
					parameterFields.Add(parameterField);
					autoReportBase.ParameterFields = parameterFields;
					if (selCrits != null)
					{
						selCrits.GetSelectionFormula();
						autoReportBase.SelectionFormula = selCrits.GetSelectionFormula();
					}
					autoReportBase.ShowReport();
				}
				else if (formSelectOutputFormat.PrinterType == FormSelectOutputFormat.PrinterTypes.ReceiptPrinter)
				{
					this.SetStatusCancelled(Scan2BoId);
					SecurityCache.GetInstance();
					str = base.NC("LPS2BPutBk");
					AutoReportLinePrinter autoReportLinePrinter = new AutoReportLinePrinter()
					{
						ReportCode = str,
						MdiParent = base.MdiParent,
						ACARM = base.ACARM
					};
					SqlParameter sqlParameter;
					ArrayList arrayLists = new ArrayList();
					sqlParameter = new SqlParameter();
					sqlParameter.ParameterName = base.NC("@Scan2BoId");
					sqlParameter.SqlDbType = SqlDbType.Int;
					sqlParameter.Value = Scan2BoId;
					arrayLists.Add(sqlParameter);
					sqlParameter = new SqlParameter();
					sqlParameter.ParameterName = base.NC("@LanguageId");
					sqlParameter.SqlDbType = SqlDbType.Int;
					sqlParameter.Value = this.nLanguageId;
					arrayLists.Add(sqlParameter);
					sqlParameter = new SqlParameter();
					sqlParameter.ParameterName = base.NC("@Details");
					sqlParameter.SqlDbType = SqlDbType.Int;
					sqlParameter.Value = metArtikelInfo;
					arrayLists.Add(sqlParameter);
					autoReportLinePrinter.Parameters = arrayLists;
					autoReportLinePrinter.ShowReport();
				}
				flag = true;
			}
			formSelectOutputFormat.Dispose();
			return flag;
		}

		/// <summary>
		/// Shows a confirmation text for errors 138, 140 and 141, and an empty prompt for any other
		/// number. Cancel only hands the session back. OK calls Scan2BoAllowBlok, hands the session
		/// back and reloads the grid.
		/// </summary>
		private void btnGoedkeuren_Click(object sender, EventArgs e)
		{
			string str = "";
			BlScan2Bo blScan2Bo = new BlScan2Bo();
			DataRow item = (DataRow)this.grdScan2Bo.SelectedRows[0];
			int scan2BoId = (int)item.Cells["Scan2BoId"].Value;
			int sessionId = (int)item.Cells["SessionId"].Value;
			if (!this.SetSessieInProgress(scan2BoId, sessionId))
			{
				return;
			}
			if (this.RefreshRowChanged(scan2BoId))
			{
				blScan2Bo.ChgSessionStatus(sessionId, base.NC("Retry Later"));
				return;
			}
			int errorNumber = (int)item.Cells["ErrorNumber"].Value;
			switch (errorNumber)
			{
				case 138:
				{
					str = base.GetString("WILTUDEARTIKELENTOCHVERZENDENMETONBEKENDO");
					break;
				}
				case 140:
				{
					str = base.GetString("WILTUDEARTIKELENDIENIETOVEREENKOMENMETDEVTV");
					break;
				}
				case 141:
				{
					str = base.GetString("WILTUDEARTIKELENVOORGESLOTENVERZENDOPDRACHTTV");
					break;
				}
			}
			if (MessageBox.Show(str, "", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
			{
				blScan2Bo.ChgSessionStatus(sessionId, base.NC("Retry Later"));
				return;
			}
			BlScan2Bo blScan2Bo1 = new BlScan2Bo();
			int allowId = (int)item.Cells["Scan2BoId"].Value;
			blScan2Bo1.Scan2BoAllowBlok(allowId);
			blScan2Bo.ChgSessionStatus(sessionId, base.NC("Retry Later"));
			this.RefreshGrid();
		}

		/// <summary>
		/// When a row was marked during loading, closing the form in any way starts the
		/// post-processing program.
		/// </summary>
		private void FormScan2BoCorrectDocNumbers_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (this.MoetVerwerken)
			{
				this.butOK_Click(null, null);
			}
		}

		/// <summary>
		/// Disposes the grid along with the designer container.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
				this.grdScan2Bo.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The grid is read-only and its group-by row and the Close button are hidden. Only
		/// rbZonderOpmerking has a CheckedChanged handler; checking rbAlle reaches that handler
		/// through the automatic unchecking of rbZonderOpmerking.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.grdScan2Bo = new GridControl();
			this.dataRowTemplate1 = new Xceed.Grid.DataRow();
			this.groupByRow1 = new GroupByRow();
			this.columnManagerRow1 = new ColumnManagerRow();
			this.butOK = new Button();
			this.butCancel = new Button();
			this.butDetails = new Button();
			this.groupBox1 = new GroupBox();
			this.rbAlle = new RadioButton();
			this.rbZonderOpmerking = new RadioButton();
			this.btnGoedkeuren = new Button();
			this.btnTerugleglijst = new Button();
			this.toolTip1 = new ToolTip(this.components);
			((ISupportInitialize)this.grdScan2Bo).BeginInit();
			((ISupportInitialize)this.dataRowTemplate1).BeginInit();
			((ISupportInitialize)this.columnManagerRow1).BeginInit();
			this.groupBox1.SuspendLayout();
			base.SuspendLayout();
			this.grdScan2Bo.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.grdScan2Bo.DataRowTemplate = this.dataRowTemplate1;
			this.grdScan2Bo.FixedHeaderRows.Add(this.groupByRow1);
			this.grdScan2Bo.FixedHeaderRows.Add(this.columnManagerRow1);
			this.grdScan2Bo.Location = new System.Drawing.Point(13, 13);
			this.grdScan2Bo.Name = "grdScan2Bo";
			this.grdScan2Bo.ReadOnly = true;
			this.grdScan2Bo.Size = new System.Drawing.Size(903, 234);
			this.grdScan2Bo.TabIndex = 0;
			this.grdScan2Bo.Trimming = StringTrimming.EllipsisCharacter;
			this.grdScan2Bo.SelectedRowsChanged += new EventHandler(this.grdScan2Bo_SelectedRowsChanged);
			this.groupByRow1.Visible = false;
			this.butOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.butOK.Location = new System.Drawing.Point(849, 282);
			this.butOK.Name = "butOK";
			this.butOK.Size = new System.Drawing.Size(67, 23);
			this.butOK.TabIndex = 1;
			this.butOK.Text = "&OK";
			this.butOK.UseVisualStyleBackColor = true;
			this.butOK.Click += new EventHandler(this.butOK_Click);
			this.butCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.butCancel.Location = new System.Drawing.Point(805, 260);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(75, 23);
			this.butCancel.TabIndex = 2;
			this.butCancel.Text = "&Sluiten";
			this.butCancel.UseVisualStyleBackColor = true;
			this.butCancel.Visible = false;
			this.butCancel.Click += new EventHandler(this.butCancel_Click);
			this.butDetails.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.butDetails.Location = new System.Drawing.Point(273, 260);
			this.butDetails.Name = "butDetails";
			this.butDetails.Size = new System.Drawing.Size(75, 23);
			this.butDetails.TabIndex = 3;
			this.butDetails.Text = "Details";
			this.butDetails.UseVisualStyleBackColor = true;
			this.butDetails.Click += new EventHandler(this.butDetails_Click);
			this.groupBox1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.groupBox1.Controls.Add(this.rbAlle);
			this.groupBox1.Controls.Add(this.rbZonderOpmerking);
			this.groupBox1.Location = new System.Drawing.Point(13, 251);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(234, 62);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Tonen";
			this.rbAlle.AutoSize = true;
			this.rbAlle.Location = new System.Drawing.Point(7, 38);
			this.rbAlle.Name = "rbAlle";
			this.rbAlle.Size = new System.Drawing.Size(42, 17);
			this.rbAlle.TabIndex = 1;
			this.rbAlle.TabStop = true;
			this.rbAlle.Text = "Alle";
			this.rbAlle.UseVisualStyleBackColor = true;
			this.rbZonderOpmerking.AutoSize = true;
			this.rbZonderOpmerking.Location = new System.Drawing.Point(7, 15);
			this.rbZonderOpmerking.Name = "rbZonderOpmerking";
			this.rbZonderOpmerking.Size = new System.Drawing.Size(224, 17);
			this.rbZonderOpmerking.TabIndex = 0;
			this.rbZonderOpmerking.TabStop = true;
			this.rbZonderOpmerking.Text = "Afgekeurde opdrachten zonder opmerking";
			this.rbZonderOpmerking.UseVisualStyleBackColor = true;
			this.rbZonderOpmerking.CheckedChanged += new EventHandler(this.rbZonderOpmerking_CheckedChanged);
			this.btnGoedkeuren.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.btnGoedkeuren.Location = new System.Drawing.Point(375, 287);
			this.btnGoedkeuren.Name = "btnGoedkeuren";
			this.btnGoedkeuren.Size = new System.Drawing.Size(75, 23);
			this.btnGoedkeuren.TabIndex = 5;
			this.btnGoedkeuren.Text = "Goedkeuren";
			this.btnGoedkeuren.UseVisualStyleBackColor = true;
			this.btnGoedkeuren.Click += new EventHandler(this.btnGoedkeuren_Click);
			this.btnTerugleglijst.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.btnTerugleglijst.Location = new System.Drawing.Point(375, 260);
			this.btnTerugleglijst.Name = "btnTerugleglijst";
			this.btnTerugleglijst.Size = new System.Drawing.Size(75, 23);
			this.btnTerugleglijst.TabIndex = 6;
			this.btnTerugleglijst.Text = "Terugleggen";
			this.btnTerugleglijst.UseVisualStyleBackColor = true;
			this.btnTerugleglijst.Click += new EventHandler(this.btnTerugleglijst_Click);
			base.ClientSize = new System.Drawing.Size(928, 317);
			base.Controls.Add(this.btnTerugleglijst);
			base.Controls.Add(this.btnGoedkeuren);
			base.Controls.Add(this.groupBox1);
			base.Controls.Add(this.butDetails);
			base.Controls.Add(this.butCancel);
			base.Controls.Add(this.butOK);
			base.Controls.Add(this.grdScan2Bo);
			base.Name = "FormScan2BoCorrectDocNumbers";
			this.Text = "Corrigeren opdrachten";
			base.Load += new EventHandler(this.FormScan2BoCorrectDocNumbers_Load);
			base.FormClosing += new FormClosingEventHandler(this.FormScan2BoCorrectDocNumbers_FormClosing);
			((ISupportInitialize)this.grdScan2Bo).EndInit();
			((ISupportInitialize)this.dataRowTemplate1).EndInit();
			((ISupportInitialize)this.columnManagerRow1).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			base.ResumeLayout(false);
		}
	}
}
