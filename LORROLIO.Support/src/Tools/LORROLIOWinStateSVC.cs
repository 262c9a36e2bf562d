/*
 * Persists a form's position, size and window state per employee, together with the sort
 * direction, visible index and width of the columns of registered grids, and restores them when
 * the form loads. Setting Parent hooks the form's Load, Move, Resize and Closing events. Move and
 * Resize keep the normal bounds in a LORROLIOWinStateData, OnLoad applies the stored values, and
 * OnClosing saves them, stores grid state through BlFormGridState and BlFormGridColumnState, then
 * unhooks itself. Everything is gated by HasState, which can only become true when the
 * SaveWindowState app setting reads TRUE, so HasState must be set before grids are registered.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.ComponentModel;
using LORROLIO.Support;
using LORROLIO.Support.BusinessLayer;
using LORROLIO.Support.DataLayer;
using LORROLIO.Support.DataLayer.QueryManager;
using Xceed.Grid;
using Xceed.Utils;
using System.Collections.Specialized;


namespace LORROLIO.Support.Tools
{
	/// <summary>
	/// Summary description for LORROLIOWinStateSVC.
	/// </summary>
	public class LORROLIOWinStateSVC : System.ComponentModel.Component
	{
		private System.ComponentModel.Container components;

		private bool bRoamingProfile;
		private bool bHasState;
		/// <summary>
		/// Holds LORROLIOWinStateGridDataElement entries; SafeGridState and RestoreAllGridState
		/// walk them in list order.
		/// </summary>
		private System.Collections.ArrayList gridList;

		public delegate void WindowStateDelegate(object sender, bool success);
		/// <summary>
		/// Backing delegates for the two events. LoadStateEvent reports success or failure, while
		/// SaveStateEvent is raised only after a successful save.
		/// </summary>
		private WindowStateDelegate myLoadStateDelegate = null;
		private WindowStateDelegate mySaveStateDelegate = null;
		public event WindowStateDelegate LoadStateEvent
		{
			add{myLoadStateDelegate = (WindowStateDelegate)Delegate.Combine(myLoadStateDelegate, value);}
			remove{myLoadStateDelegate = (WindowStateDelegate)Delegate.Remove(myLoadStateDelegate, value);}
		}

		public event WindowStateDelegate SaveStateEvent
		{
			add{mySaveStateDelegate = (WindowStateDelegate)Delegate.Combine(mySaveStateDelegate, value);}
			remove{mySaveStateDelegate = (WindowStateDelegate)Delegate.Remove(mySaveStateDelegate, value);}
		}
		private System.Windows.Forms.Form m_parent;
		private string m_sFormSubName;
		private bool m_allowSaveMinimized;
		private bool m_allowSaveMaximized;
		/// <summary>
		/// Defaults to true; the AllowSave setters and this flag switch each other off.
		/// </summary>
		private bool m_allowSystemManagedMaxMin = true;
		/// <summary>
		/// When true, RestoreGridState rejects stored state whose column count differs from the
		/// grid's.
		/// </summary>
		private bool m_bCheckColCount = true;
		/// <summary>
		/// Fixed in the constructor from the SaveWindowState setting; neither HasState nor Parent
		/// can override it.
		/// </summary>
		private bool m_bMayHaveState;

		/// <summary>
		/// Holds the current bounds and window state, plus the FormName, SubName and EmployeeId
		/// that key every stored row.
		/// </summary>
		private LORROLIOWinStateData stateData;

		public LORROLIOWinStateSVC(System.ComponentModel.IContainer container) : this()
		{
			// Lets the designer's container dispose this component together with the form.
			container.Add(this);
		}

		public LORROLIOWinStateSVC()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			InitializeComponent();

			stateData = new LORROLIOWinStateData();
			m_sFormSubName = "main";
			// Default HasState = false;
			bHasState = false;
			// A missing setting counts as false, and the uppercase comparison means "true" and
			// "True" both enable state.
			string SaveWindowState = LORROLIO.Support.Tools.GlobalSettings.GetAppSetting("SaveWindowState");
			if (SaveWindowState == null)
				SaveWindowState = "false";

			SaveWindowState = SaveWindowState.ToUpper();

			if (SaveWindowState.Equals("TRUE"))
				m_bMayHaveState = true;
			else
				m_bMayHaveState = false;

			gridList = new ArrayList();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				gridList.Clear();
				// Setting Parent to null also unhooks the form's handlers when state is allowed.
				this.Parent = null;
			}
			base.Dispose( disposing );
		}


		public void AddManagedGrid(GridControl g)
		{
			// Grids added while HasState is false are dropped without notice, so HasState must be
			// set first.
			if (bHasState)
			{
				LORROLIOWinStateGridDataElement loElem = new LORROLIOWinStateGridDataElement(g);
				gridList.Add(loElem);
			}
		}
		
		public void AddManagedGrid(GridControl g, StringCollection colFieldNamesToManage)
		{
			if (bHasState)
			{
				LORROLIOWinStateGridDataElement loElem = new LORROLIOWinStateGridDataElement(g, colFieldNamesToManage);
				gridList.Add(loElem);
			}
		}

		/// <summary>
		/// The grid will normally contain all columns known by the ORM layer. This is, the fields 
		/// in the select statement used in the presentation layer tied to the class. When the users
		/// wants less columns in the grid, this method supports that.
		/// It's dependent on the RestoreGridState() function on RestoreAllGridState(). 
		/// </summary>
		/// <param name="g"></param>
		/// <param name="colNewCollection"></param>
		public void ReplaceManagedGridFieldNames(GridControl g, StringCollection colNewCollection)
		{
			if (bHasState)
			{
				// Removing inside the foreach only works because the loop breaks straight after.
				// The replacement goes to the end of the list, which changes the order in which
				// grids are saved and restored.
				foreach (LORROLIOWinStateGridDataElement loElem in gridList)
				{
					if (loElem.ManagedGrid == g)
					{
						gridList.Remove(loElem);
						gridList.Add(new LORROLIOWinStateGridDataElement(g, colNewCollection));
						break;
					}
				}
			}
		}

		public void ManagedGridAddManagedColumn(GridControl g, string sFieldName)
		{
			if (bHasState)
			{
				// There is no break here, so if a grid was registered twice, every entry for it
				// gets the column.
				foreach (LORROLIOWinStateGridDataElement loElem in gridList)
				{
					if (loElem.ManagedGrid == g)
					{
						loElem.AddManagedColumn(sFieldName);
					}
				}
			}
		}
		public void ManagedGridRemoveManagedColumn(GridControl g, string sFieldName)
		{
			if (bHasState)
			{
				// As with adding, every entry for the grid is changed, not only the first.
				foreach (LORROLIOWinStateGridDataElement loElem in gridList)
				{
					if (loElem.ManagedGrid == g)
					{
						loElem.RemoveManagedColumn(sFieldName);
					}
				}
			}
		}
		public void RemoveManagedGrid(GridControl g)
		{
			if (bHasState)
			{
				// Only the first entry for the grid is removed.
				foreach (LORROLIOWinStateGridDataElement loElem in gridList)
				{
					if (loElem.ManagedGrid == g)
					{
						gridList.Remove(loElem);
						break;
					}
				}
			}
		}

		public void ResetManagedGridList()
		{
			// Unlike the other grid methods, this clears the list even when HasState is false.
			gridList.Clear();
		}

		public bool CheckGridColumnCount
		{
			get{return m_bCheckColCount;}
			set{m_bCheckColCount = value;}
		}

		public bool RoamingProfile
		{
			get {return bRoamingProfile;}
			set {bRoamingProfile=value;}
		}

		public bool HasState
		{
			get {return bHasState;}
			set 
			{
				// Requests to enable state are ignored unless the SaveWindowState setting allowed
				// it.
				if (m_bMayHaveState)
					bHasState=value;
				else
					bHasState=false;
			}
		}


		public int EmployeeId
		{
			set {stateData.EmployeeId = value;}
		}

		/// <summary>
		/// property to see if settings may be saved if the window is minimized.
		/// default = false
		/// </summary>
		public bool AllowSaveMinimized
		{
			// Turning this on turns AllowSystemManagedMaxMin off, so the later of the two calls
			// wins.
			set
			{
				m_allowSaveMinimized = value;
				if (m_allowSaveMinimized)
					m_allowSystemManagedMaxMin = false;
			}
		}
		/// <summary>
		/// property to see if settings may be saved if the window is maximized.
		/// default = false
		/// </summary>
		public bool AllowSaveMaximized
		{
			set
			{
				m_allowSaveMaximized = value;
				if (m_allowSaveMaximized)
					m_allowSystemManagedMaxMin = false;
			}
		}
		/// <summary>
		/// Determines whether the maximized/minimized state is managed by the system: an MDI child
		/// form then takes the state of the first form of its MDI parent.
		/// default = true
		/// </summary>
		public bool AllowSystemManagedMaxMin
		{
			get{return m_allowSystemManagedMaxMin;}
			// Example: setting AllowSaveMaximized = true and then AllowSystemManagedMaxMin = true
			// leaves both AllowSave flags false.
			set 
			{
				m_allowSystemManagedMaxMin = value;
				if (m_allowSystemManagedMaxMin)
				{
					m_allowSaveMinimized = false;
					m_allowSaveMaximized = false;
				}
			}
		}


		private void OnResize(object sender, System.EventArgs e)
		{
			if (bHasState)
			{
				ShowInfo("OnResize");
				// Only a normal-state size is recorded, so a maximized or minimized form keeps the
				// last normal size to restore into.
				if (m_parent.WindowState == FormWindowState.Normal)
				{
					stateData.NormalWidth = m_parent.Width;
					stateData.NormalHeight = m_parent.Height;
				}
			}
		}

		private void OnMove(object sender, System.EventArgs e)
		{
			if (bHasState)
			{
				ShowInfo("OnMove");
				if (m_parent.WindowState == FormWindowState.Normal)
				{
					stateData.NormalLeft = m_parent.Left;
					stateData.NormalTop = m_parent.Top;
				}
				// stateData.WindowState is taken from the form only here, not in OnResize.
				stateData.WindowState = m_parent.WindowState;
			}
		}

		private void ShowInfo(string caller)
		{
		}

		private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (bHasState)
			{
				ShowInfo("OnClosing");
				m_parent.Cursor = Cursors.WaitCursor;
				//
				// If WindowState can be managed out of here (can be savable) Save state of the
				// mainFormChild as: FIRSTFORM\MAIN
				//
				if ( m_allowSystemManagedMaxMin &&
					(m_parent.MdiParent != null &&
					m_parent.MdiParent.MdiChildren.Length == 1) )
				{
					// Only the sole MDI child of its parent records its window state under
					// FIRSTFORM/MAIN with zeroed bounds; a later system-managed child reads it
					// back in OnLoad.
					LORROLIOWinStateData wsdFirst = new LORROLIOWinStateData();
					wsdFirst.FormName = "FIRSTFORM";
					wsdFirst.SubName = "MAIN";

					wsdFirst.NormalHeight = 0;
					wsdFirst.NormalLeft = 0;
					wsdFirst.NormalWidth = 0;
					wsdFirst.NormalTop = 0;
					wsdFirst.WindowState = m_parent.WindowState;
					wsdFirst.SaveState();
				}
				//
				// General rule: Hide system known screen parameters.
				// If this form my not be saved in this condition revert to the Normal State.
				//
				if ((!m_allowSaveMinimized) && (stateData.WindowState == FormWindowState.Minimized))
					stateData.WindowState = FormWindowState.Normal;

				if ((!m_allowSaveMaximized) && (stateData.WindowState == FormWindowState.Maximized))
					stateData.WindowState = FormWindowState.Normal;
				
				// Grid state is stored only when the window state was saved, and SaveStateEvent
				// fires only on that success.
				if (bHasState && stateData.SaveState())
				{
					if (mySaveStateDelegate != null)
						mySaveStateDelegate(this, true);
					this.SafeGridState();
				}
				m_parent.Cursor = Cursors.Default;

				// eliminate all event handlers, 
				// if not done side effects will occur.
				m_parent.Closing -= new CancelEventHandler(this.OnClosing);
				// Removing with new delegate instances works because delegates compare equal by
				// target and method.
				m_parent.Resize -= new System.EventHandler(this.OnResize);
				m_parent.Move -= new System.EventHandler(this.OnMove);
				m_parent.Load -= new System.EventHandler(this.OnLoad);
				// After closing, Save, Reload and the grid methods do nothing until HasState is
				// set again.
				bHasState = false;
			}
		}

		public void Reload()
		{
			if (bHasState)
			{
				Cursor oldCursor = m_parent.Cursor;
				m_parent.Cursor = Cursors.WaitCursor;
				if (stateData.LoadState())
				{
					FormWindowState LoadState = stateData.WindowState;		
					// Bounds are applied before WindowState so that they become the normal bounds.
					// Unlike OnLoad, this applies the stored state without checking the AllowSave
					// flags.
					m_parent.Location = new Point(stateData.NormalLeft, stateData.NormalTop);
					m_parent.Size = new Size(stateData.NormalWidth, stateData.NormalHeight);
					m_parent.WindowState = LoadState;
					if (myLoadStateDelegate != null)
						myLoadStateDelegate(this, true);
				}
				else
				{
					if (myLoadStateDelegate != null)
						myLoadStateDelegate(this, false);
				}
				m_parent.Cursor = oldCursor;
			}
		}

		/// <summary>
		/// Works like the save in OnClosing, but leaves the handlers attached, skips the FIRSTFORM
		/// record and restores the caller's cursor.
		/// </summary>
		public void Save()
		{
			if (bHasState)
			{
				Cursor oldCursor = m_parent.Cursor;
				//
				// General rule: Hide system known screen parameters.
				// If this form my not be saved in this condition revert to the Normal State.
				//
				if ((!m_allowSaveMinimized) && (stateData.WindowState == FormWindowState.Minimized))
					stateData.WindowState = FormWindowState.Normal;

				if ((!m_allowSaveMaximized) && (stateData.WindowState == FormWindowState.Maximized))
					stateData.WindowState = FormWindowState.Normal;

				m_parent.Cursor = Cursors.WaitCursor;
				if (stateData.SaveState())
				{
					if (mySaveStateDelegate != null)
						mySaveStateDelegate(this, true);
					SafeGridState();
				}
				m_parent.Cursor = oldCursor;
			}
		}
		
		protected bool SafeGridState()
		{
			if (bHasState && gridList.Count > 0)
			{
				foreach (LORROLIOWinStateGridDataElement loElem in gridList)
				{
					GridControl g = loElem.ManagedGrid;
					int nColCount = g.Columns.Count;
					// Grids are keyed by parent form name and grid name; a form named Orders with
					// grid gridMain gives "Orders\gridMain", and FormName, SubName and EmployeeId
					// complete the key.
					string sFullGridName = Parent.Name + @"\" + g.Name;

					// The column count is stored so RestoreGridState can detect a changed grid
					// layout.
					BlFormGridState.Store(stateData.FormName, stateData.SubName, sFullGridName, stateData.EmployeeId, "ColumnCount", nColCount.ToString());

					foreach (Column c in g.Columns)
					{
						string sColumnName = c.FieldName;
						// SortDirection is stored as its integer value and cast back to the enum
						// on restore.
						BlFormGridColumnState.Store(stateData.FormName, stateData.SubName, sFullGridName, sColumnName, stateData.EmployeeId, "SortDirection", ((int )c.SortDirection).ToString());
						BlFormGridColumnState.Store(stateData.FormName, stateData.SubName, sFullGridName, sColumnName, stateData.EmployeeId, "VisibleIndex", c.VisibleIndex.ToString());
						BlFormGridColumnState.Store(stateData.FormName, stateData.SubName, sFullGridName, sColumnName, stateData.EmployeeId, "Width", c.Width.ToString());					
					}
				}
			}
			return true;
		}

		public BlForm GetForm()
		{
			BlForm loForm = new BlForm();
			loForm.FormName = stateData.FormName;
			loForm.FormSubName = stateData.SubName;

			// -1 marks a form that has no stored row; GetFormGrid and GetFormGridColumn use the
			// same convention.
			if (loForm.LoadByName() == false)
				loForm.FormId = -1;

			return loForm;
		}

		public BlFormGrid GetFormGrid(int nFormId, GridControl g)
		{
			// Uses the same key format as SafeGridState and needs Parent to be set.
			string sFullGridName = Parent.Name + @"\" + g.Name;
			BlFormGrid loFormGrid = new BlFormGrid();
			loFormGrid.FormId = nFormId;
			loFormGrid.FormGridName = sFullGridName;

			if (loFormGrid.LoadByFGn() == false)
				loFormGrid.FormGridId = -1;
			
			return loFormGrid;
		}


		public BlFormGridColumn GetFormGridColumn(int nFormGridId, Column c)
		{
			BlFormGridColumn loFormGridColumn = new BlFormGridColumn();
			loFormGridColumn.FormColumnName = c.FieldName;
			loFormGridColumn.FormGridId = nFormGridId;

			if (loFormGridColumn.LoadByGridColumnName() == false)
				loFormGridColumn.FormGridColumnId = -1;
			
			return loFormGridColumn;
		}

		public bool RestoreGridState(GridControl g) 
		{
			int nColCount = g.Columns.Count;
			string sFullGridName, sStoredValue;
			int nColCountInDB;
			bool bLRetv = true;

			// Without state the method returns true and leaves the grid untouched.
			if (bHasState)
			{
				Cursor oldCursor = m_parent.Cursor;
				m_parent.Cursor = Cursors.WaitCursor;
				sFullGridName = Parent.Name + @"\" + g.Name;
				BlFormGridState loFormGridState = new BlFormGridState();

				if (loFormGridState.LoadByName(stateData.FormName, stateData.SubName, sFullGridName, stateData.EmployeeId, "ColumnCount"))
					sStoredValue = loFormGridState.FormGridPropertyValue;
				else
					sStoredValue = "0";

				// No stored count, or a stored 0, means nothing was saved for this grid: the
				// cursor is restored and false is returned.
				nColCountInDB = int.Parse(sStoredValue);
				if (nColCountInDB == 0) 
				{
					m_parent.Cursor = oldCursor;
					return false;
				}
				if (m_bCheckColCount == true) 
				{	// If there's a differnce in column count of grid and the state store return false. 
					// Example: 5 columns stored but 6 in the grid returns false and applies
					// nothing, unless CheckGridColumnCount is false.
					if (nColCountInDB != nColCount)
						bLRetv = false;
				}
				if (bLRetv)
				{
					// BeginInit and EndInit batch the column changes into one update.
					g.BeginInit();
					foreach (Column c in g.Columns) 
					{
						String sColumnName = c.FieldName;
						BlFormGridColumnState loFormGridColumnState;
						BlFormGridColumn loFormGridColumn = new BlFormGridColumn();
						// The column row is found through the FormGridId of the grid state loaded
						// above plus the field name; columns without a stored row keep their
						// defaults.
						loFormGridColumn.FormGridId = loFormGridState.FormGridId;
						loFormGridColumn.FormColumnName = sColumnName;

						if (loFormGridColumn.LoadByGridColumnName())
						{
							loFormGridColumnState = new BlFormGridColumnState();
							loFormGridColumnState.FormGridColumnId = loFormGridColumn.FormGridColumnId;
							loFormGridColumnState.FormGridColumnEmployeeId = stateData.EmployeeId;
							loFormGridColumnState.FormGridColumnPropertyName = "SortDirection";
							// One state object serves all three properties, with the property name
							// changed before each LoadById.
							if (loFormGridColumnState.LoadById())
							{
								sStoredValue = loFormGridColumnState.FormGridColumnPropertyValue;
								int nSortDirection;
								// TryParse skips a non-numeric sort value instead of throwing.
								if (int.TryParse(sStoredValue, out nSortDirection))
									c.SortDirection = (SortDirection)nSortDirection;
							}
							loFormGridColumnState.FormGridColumnPropertyName = "VisibleIndex";
							if (loFormGridColumnState.LoadById())
							{
								sStoredValue = loFormGridColumnState.FormGridColumnPropertyValue;
								// nColCountInDB is reused here as a scratch integer for the stored
								// value.
								nColCountInDB = int.Parse(sStoredValue);
								try
								{
									c.VisibleIndex = nColCountInDB;
								}
								catch(Exception)
								{
									// Er zijn klanten die een onjuiste waarde opgeslagen hebben 
									// waardoor de applicatie niet meer op kan starten. Als hier
									// een fout optreed wordt deze ondervangen, zodat wel het 
									// scherm opent, zij het in de default indeling.  
								}
							}
							loFormGridColumnState.FormGridColumnPropertyName = "Width";
							if (loFormGridColumnState.LoadById())
							{
								sStoredValue = loFormGridColumnState.FormGridColumnPropertyValue;
								nColCountInDB = int.Parse(sStoredValue);
								try
								{
									c.Width = nColCountInDB;
								}
								catch(System.ArgumentOutOfRangeException)
								{
									// Een onjuiste opgeslagen breedte mag het opstarten
									// van het programma niet verhinderen.  
								}
							}
						}
					}
					g.EndInit();
				}
				m_parent.Cursor = oldCursor;
			}
			return bLRetv;
		}

		public bool RestoreAllGridState()
		{
			bool bLRetv = true;

			if (bHasState && gridList.Count > 0)
			{
				foreach (LORROLIOWinStateGridDataElement loElem in gridList)
				{
					GridControl g = loElem.ManagedGrid;
					// A failing grid does not stop the loop; the result is false if any grid
					// failed.
					if (RestoreGridState(g) == false)
						bLRetv = false;
				}
			}
			return bLRetv;
		}

		private void OnLoad(object sender, System.EventArgs e)
		{
			if (bHasState)
			{
				Cursor oldCursor = m_parent.Cursor;
				m_parent.Cursor = Cursors.WaitCursor;
				try
				{
					if (stateData.LoadState())
					{
						FormWindowState LoadState = stateData.WindowState;		
						m_parent.Location = new Point(stateData.NormalLeft, stateData.NormalTop);
						m_parent.Size = new Size(stateData.NormalWidth, stateData.NormalHeight);

						// The stored maximized or minimized state is applied only if an AllowSave
						// flag is set; otherwise the form keeps its current WindowState at the
						// stored bounds.
						if ( (m_allowSaveMaximized) || (m_allowSaveMinimized) )
							m_parent.WindowState = LoadState;

						//
						// If WindowState can be managed out of here (can be savable) Save state of the
						// mainFormChild as: FIRSTFORM\MAIN
						//
						if ( m_allowSystemManagedMaxMin &&
							(m_parent.MdiParent != null &&
							m_parent.MdiParent.MdiChildren.Length == 1) )
						{
							LORROLIOWinStateData wsdFirst = new LORROLIOWinStateData();
							wsdFirst.FormName = "FIRSTFORM";
							wsdFirst.SubName = "MAIN";

							wsdFirst.NormalHeight = 0;
							wsdFirst.NormalLeft = 0;
							wsdFirst.NormalWidth = 0;
							wsdFirst.NormalTop = 0;

							// As the only MDI child, the form takes the window state last saved by
							// a sole child when it closed.
							if (wsdFirst.LoadState())
							{
								m_parent.WindowState = wsdFirst.WindowState;
							}
						}
						if (myLoadStateDelegate != null)
							myLoadStateDelegate(this, true);
					}
					else
					{
						if (myLoadStateDelegate != null)
							myLoadStateDelegate(this, false);
					}
				}
				catch (System.Data.SqlClient.SqlException sqlExc)
				{
					// Other forms show the SQL error, while a form named MainForm turns state off
					// instead, so its later Move, Resize and Closing handlers do nothing.
					if (!Parent.Name.Equals("MainForm"))
					{
						MessageBox.Show(sqlExc.Message);
					}else
					{   // This form doesn't have the ability to handle a state towards the database.
						bHasState = false;
					}// MainForm and not correct
				}
				finally
				{
					m_parent.Cursor = oldCursor;
				}// finally
			}//if
		}

		public string SubName
		{
			get
			{
				return m_sFormSubName;
			}
			set
			{
				m_sFormSubName = value;
				// Kept in both places because the Parent setter copies m_sFormSubName into
				// stateData again.
				stateData.SubName = value;
			}
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		public Form Parent
		{
			get
			{
				return m_parent;
			}
			set
			{
				if (m_bMayHaveState)
				{
					if (value != null)
					{
						m_parent = value;
						this.m_parent.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
						this.m_parent.Resize += new System.EventHandler(this.OnResize);
						this.m_parent.Move += new System.EventHandler(this.OnMove);
						this.m_parent.Load += new System.EventHandler(this.OnLoad);
						// Seeds the normal size so a save before any Resize event still has the
						// form's dimensions.
						stateData.NormalWidth = m_parent.Width;
						stateData.NormalHeight = m_parent.Height;
						Type objParentTyp = m_parent.GetType();
						// FormName is the form's full type name, namespace included, so all
						// instances of one form class share stored state unless SubName differs.
						this.stateData.FormName = objParentTyp.ToString();
						this.stateData.SubName = this.m_sFormSubName;
					}
					else
					{
						if (m_parent != null)
						{
							this.m_parent.Closing -= new System.ComponentModel.CancelEventHandler(this.OnClosing);
							this.m_parent.Resize -= new System.EventHandler(this.OnResize);
							this.m_parent.Move -= new System.EventHandler(this.OnMove);
							this.m_parent.Load -= new System.EventHandler(this.OnLoad);

							m_parent = null;
						}
					}
				}else
				{  // must force system to do a double check of the parent == null.
					// Without the SaveWindowState setting no form is ever attached, so no handler
					// is hooked.
					m_parent = null;
				}
			}
		}

		public bool ResetFormState()
		{
			bool bRetv = true;

			if (bHasState)
			{
				LORROLIO.Support.BusinessLayer.BlForm loForm = new LORROLIO.Support.BusinessLayer.BlForm();
				loForm.FormName = stateData.FormName;
				loForm.FormSubName = stateData.SubName;

				if (loForm.LoadByName())
				{
					// Resets the stored state for this form and employee; the result is false only
					// when the form has no row, and true when state is off.
					BlFormState.ResetForm(loForm.FormId, stateData.EmployeeId);
			
				}else
				{
					bRetv = false;
				}
			}
			return bRetv;
		}
	}
}
