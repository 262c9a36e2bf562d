/*
 * Stand-in for Xceed Grid for .NET: GridControl, a Control hosting a DataGridView for the data
 * rows (bound to a DataTable, DataView or DataSet + DataMember, a jagged object[][], or unbound) and a second one
 * docked below it for the footer rows (value, text and insertion rows).
 * Mono notes: the inner grid gets its own BindingContext (rows appear as soon as DataSource is
 * set); column order is applied by re-inserting columns, not through DisplayIndex.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid.Collections;

namespace Xceed.Grid
{
	/// <summary>
	/// Shows tabular data through two inner DataGridViews: one fills the control and holds the data
	/// rows, and one is docked at the bottom and holds the visible footer rows, with its columns,
	/// widths and horizontal scroll kept in step with the first. Each inner data row is wrapped in
	/// a DataRow object kept in rowMap, keyed by its System.Data.DataRow, its object[] item, or the
	/// inner row itself when unbound, so a wrapper survives sorting and rebinding. Bind resolves
	/// the source to a table or jagged array, adjusts the Column list, rebuilds the inner columns
	/// and rows, and then re-applies hidden rows and heights. The suppress counter silences the
	/// change, width and selection handlers while the code itself writes to the inner grids. A
	/// cell's own editor control is laid over the cell and commits or cancels through
	/// EndHostedEdit.
	/// </summary>
	public class GridControl : Control, ISupportInitialize
	{
		private readonly DataGridView dgv;
		private readonly DataGridView footer;
		private readonly ColumnList columns;
		private readonly RowList headerRows, footerRows;
		private readonly ReadOnlyDataRowList dataRows;
		private readonly ReadOnlyRowList selectedRows;
		private readonly SortedColumnList sortedColumns;
		private readonly DetailGrid detail;
		private readonly List<Column> displayOrder = new List<Column>();
		private readonly List<Column> sortList = new List<Column>();
		private readonly Dictionary<object, DataRow> rowMap = new Dictionary<object, DataRow>();
		private readonly Dictionary<DataRow, System.Data.DataRow> pendingNew = new Dictionary<DataRow, System.Data.DataRow>();
		// Rows added through the insertion row: last in DataRows until the rows are sorted or bound again.
		private readonly List<object> insertedLast = new List<object>();
		private List<DataRow> rowCache;
		private Dictionary<object, int> rowIndex;
		private object dataSource;
		private string dataMember = "";
		private DataRow dataRowTemplate;
		private bool readOnly, initializing;
		private int suppress;
		private SelectionMode selectionMode = SelectionMode.MultiExtended;
		private Control hosted;
		private Cell hostedCell;
		private object hostedEditor;
		private Cell lastMouseCell;
		private List<Row> lastSelection;
		private bool recheckPending;
		private System.ComponentModel.IBindingList boundList;
		private static readonly Bitmap Blank = new Bitmap(1, 1);

		public GridControl()
		{
			columns = new ColumnList(this);
			headerRows = new RowList(this, false);
			footerRows = new RowList(this, true);
			dataRows = new ReadOnlyDataRowList(this);
			selectedRows = new ReadOnlyRowList(this);
			sortedColumns = new SortedColumnList(this);
			detail = new DetailGrid(this);
			FixedColumnSplitter = new FixedColumnSplitter();

			dgv = NewView();
			dgv.Dock = DockStyle.Fill;
			dgv.ColumnHeadersVisible = false;
			dgv.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.True;
			footer = NewView();
			footer.Dock = DockStyle.Bottom;
			footer.ColumnHeadersVisible = false;
			footer.ScrollBars = ScrollBars.None;
			footer.Visible = false;
			Controls.Add(dgv);
			Controls.Add(footer);

			dgv.CellFormatting += Dgv_CellFormatting;
			dgv.CellPainting += Dgv_CellPainting;
			dgv.CellBeginEdit += Dgv_CellBeginEdit;
			dgv.CellValidating += Dgv_CellValidating;
			dgv.CellValueChanged += Dgv_CellValueChanged;
			dgv.CurrentCellDirtyStateChanged += (s, e) => { if (dgv.CurrentCell is DataGridViewCheckBoxCell) dgv.CommitEdit(DataGridViewDataErrorContexts.Commit); };
			dgv.CellMouseEnter += (s, e) => MouseEvent(dgv, e.RowIndex, e.ColumnIndex, 0, null);
			dgv.CellMouseLeave += (s, e) => MouseEvent(dgv, e.RowIndex, e.ColumnIndex, 1, null);
			dgv.CellMouseDown += (s, e) => MouseEvent(dgv, e.RowIndex, e.ColumnIndex, 2, new MouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta));
			dgv.CellMouseMove += (s, e) => MouseEvent(dgv, e.RowIndex, e.ColumnIndex, 3, new MouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta));
			dgv.CellClick += (s, e) => MouseEvent(dgv, e.RowIndex, e.ColumnIndex, 4, null);
			dgv.CellDoubleClick += (s, e) => MouseEvent(dgv, e.RowIndex, e.ColumnIndex, 5, null);
			dgv.SelectionChanged += Dgv_SelectionChanged;
			dgv.DataBindingComplete += (s, e) => { rowCache = null; ReapplyRows(); };
			dgv.RowsAdded += (s, e) => rowCache = null;
			dgv.RowsRemoved += (s, e) => rowCache = null;
			dgv.Sorted += Dgv_Sorted;
			dgv.ColumnWidthChanged += Dgv_ColumnWidthChanged;
			dgv.Scroll += (s, e) => { EndHostedEdit(true); SyncFooterScroll(); };
			dgv.MouseDown += (s, e) => OnMouseDown(Translate(dgv, e));
			dgv.MouseUp += Dgv_MouseUp;
			dgv.MouseMove += (s, e) => OnMouseMove(Translate(dgv, e));
			dgv.MouseLeave += (s, e) => OnMouseLeave(e);
			dgv.Click += (s, e) => OnClick(e);
			dgv.DoubleClick += (s, e) => OnDoubleClick(e);
			dgv.KeyDown += (s, e) => OnKeyDown(e);
			dgv.KeyUp += (s, e) => OnKeyUp(e);
			dgv.KeyPress += (s, e) => { TypeIntoEditor(e); OnKeyPress(e); };

			footer.CellFormatting += Footer_CellFormatting;
			footer.CellBeginEdit += Footer_CellBeginEdit;
			footer.CellValueChanged += Footer_CellValueChanged;
			footer.CellMouseEnter += (s, e) => MouseEvent(footer, e.RowIndex, e.ColumnIndex, 0, null);
			footer.CellMouseLeave += (s, e) => MouseEvent(footer, e.RowIndex, e.ColumnIndex, 1, null);
			footer.CellMouseDown += (s, e) => MouseEvent(footer, e.RowIndex, e.ColumnIndex, 2, new MouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta));
			footer.CellClick += (s, e) => MouseEvent(footer, e.RowIndex, e.ColumnIndex, 4, null);
			footer.CellDoubleClick += (s, e) => MouseEvent(footer, e.RowIndex, e.ColumnIndex, 5, null);
			footer.RowLeave += (s, e) => EndInsertion(e.RowIndex);
			footer.KeyDown += Footer_KeyDown;
			footer.MouseLeave += (s, e) => { foreach (Row r in footerRows.items) r.OnMouseLeave(EventArgs.Empty); };
			footer.SelectionChanged += (s, e) => { foreach (Row r in footerRows.items) if (r is InsertionRow) r.OnIsSelectedChanged(); };
		}

		/// <summary>The inner grid: in a read-only grid Enter is the form's accept button, as in the Xceed grid.</summary>
		private class View : DataGridView
		{
			protected override bool ProcessDataGridViewKey(KeyEventArgs e)
			{
				GridControl grid = Parent as GridControl;
				Form form = FindForm();
				if (e.KeyData == Keys.Enter && grid != null && grid.ReadOnly && form != null && form.AcceptButton != null)
				{
					form.AcceptButton.PerformClick();
					return true;
				}
				return base.ProcessDataGridViewKey(e);
			}
		}

		private static DataGridView NewView()
		{
			DataGridView v = new View();
			v.AutoGenerateColumns = false;
			v.AllowUserToAddRows = false;
			v.AllowUserToDeleteRows = false;
			v.AllowUserToResizeRows = false;
			v.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			v.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
			v.RowHeadersWidth = 22;
			v.BackgroundColor = SystemColors.Window;
			v.BorderStyle = BorderStyle.None;
			v.BindingContext = new BindingContext();
			v.DataError += (s, e) => e.ThrowException = false;
			return v;
		}

		// ------------------------------------------------------------------ properties

		public ColumnList Columns { get { return columns; } }
		public ReadOnlyDataRowList DataRows { get { return dataRows; } }
		public ReadOnlyRowList SelectedRows { get { return selectedRows; } }
		public RowList FixedHeaderRows { get { return headerRows; } }
		public RowList FooterRows { get { return footerRows; } }
		public SortedColumnList SortedColumns { get { return sortedColumns; } }
		public FixedColumnSplitter FixedColumnSplitter { get; private set; }
		internal DetailGrid Detail { get { return detail; } }
		internal Control EditingControl { get { return hosted ?? dgv.EditingControl; } }

		public StringTrimming Trimming { get; set; } = StringTrimming.Character;
		public bool AllowCellNavigation { get; set; } = true;
		public ImageStyle BackgroundImageStyle { get; set; }
		public string ValueMember { get; set; }

		public DataRow DataRowTemplate
		{
			get { return dataRowTemplate; }
			set { dataRowTemplate = value; if (value != null) value.grid = this; RefreshView(); }
		}

		public object DataSource { get { return dataSource; } set { dataSource = value; Bind(); } }

		public string DataMember { get { return dataMember; } set { dataMember = value ?? ""; if (dataSource != null) Bind(); } }

		/// <summary>Cells are read-only unless they, their row or their column say otherwise.</summary>
		public bool ReadOnly { get { return readOnly; } set { readOnly = value; } }

		public SelectionMode SelectionMode
		{
			get { return selectionMode; }
			set
			{
				selectionMode = value;
				// MultiSimple gets the same inner multi-select as MultiExtended, so in this stub a
				// plain click replaces the selection and Ctrl is needed to add rows, unlike
				// SelectionMode.MultiSimple, where each click toggles a row without a modifier
				// key.
				dgv.MultiSelect = value == SelectionMode.MultiExtended || value == SelectionMode.MultiSimple;
				if (value == SelectionMode.None)
					dgv.ClearSelection();
			}
		}

		public Row CurrentRow
		{
			get { DataGridViewRow r = dgv.CurrentRow; return r == null || r.Index < 0 ? null : WrapperOf(r); }
			set
			{
				DataGridViewRow r = value is DataRow ? RowOf((DataRow)value) : null;
				if (r == null || !r.Visible)
					return;
				foreach (DataGridViewColumn c in dgv.Columns)
					if (c.Visible)
					{
						try { dgv.CurrentCell = r.Cells[c.Index]; } catch (InvalidOperationException) { }
						break;
					}
			}
		}

		public Cell CurrentCell
		{
			get
			{
				DataGridViewCell c = dgv.CurrentCell;
				if (c == null || c.RowIndex < 0 || c.ColumnIndex < 0)
					return null;
				return WrapperOf(dgv.Rows[c.RowIndex]).GetCell((Column)dgv.Columns[c.ColumnIndex].Tag);
			}
			set
			{
				DataGridViewCell c = value is DataCell ? DgvCellOf(value) : null;
				if (c != null && c.Visible)
					try { dgv.CurrentCell = c; } catch (InvalidOperationException) { }
			}
		}

		public DataRow FirstVisibleRow
		{
			get { int i = dgv.FirstDisplayedScrollingRowIndex; return i < 0 ? null : WrapperOf(dgv.Rows[i]); }
			set { DataGridViewRow r = value == null ? null : RowOf(value); if (r != null && r.Visible) dgv.FirstDisplayedScrollingRowIndex = r.Index; }
		}

		/// <summary>The ValueMember field of the current (else the first selected) row.</summary>
		public object SelectedValue
		{
			get
			{
				Row row = CurrentRow;
				if (!(row is DataRow) && SelectedRows.Count > 0)
					row = SelectedRows[0];
				if (!(row is DataRow) || string.IsNullOrEmpty(ValueMember))
					return null;
				Cell c = ((DataRow)row).Cells[ValueMember];
				return c == null ? null : c.Value;
			}
			set
			{
				if (string.IsNullOrEmpty(ValueMember))
					return;
				foreach (DataRow row in DataRowsInternal())
				{
					Cell c = row.Cells[ValueMember];
					if (c != null && (Equals(c.Value, value) || Convert.ToString(c.Value) == Convert.ToString(value)))
					{
						ClearSelection();
						CurrentRow = row;
						SelectRow(row, true);
						ScrollTo(row);
						return;
					}
				}
			}
		}

		public event EventHandler SelectedRowsChanged;

		// ------------------------------------------------------------------ ISupportInitialize

		public void BeginInit() { initializing = true; }

		public void EndInit()
		{
			initializing = false;
			FixedRowsChanged(false);
			FixedRowsChanged(true);
		}

		/// <summary>Removes the data source, the columns and the rows.</summary>
		public void Clear()
		{
			EndHostedEdit(false);
			dataSource = null;
			dataMember = "";
			columns.items.Clear();
			displayOrder.Clear();
			sortList.Clear();
			Bind();
		}

		// ------------------------------------------------------------------ binding

		private DataTable ResolveTable()
		{
			if (dataSource is DataView) return ((DataView)dataSource).Table;
			if (dataSource is DataTable) return (DataTable)dataSource;
			if (dataSource is DataSet)
			{
				DataSet ds = (DataSet)dataSource;
				if (dataMember.Length > 0 && ds.Tables.Contains(dataMember)) return ds.Tables[dataMember];
				return ds.Tables.Count > 0 ? ds.Tables[0] : null;
			}
			return null;
		}

		private void Bind()
		{
			EndHostedEdit(false);
			suppress++;
			try
			{
				DataTable table = ResolveTable();
				object[][] array = dataSource as object[][];
				int items = 0;
				if (array != null)
					foreach (object[] item in array)
						items = Math.Max(items, item == null ? 0 : item.Length);
				if (table != null || array != null)
					foreach (Column c in columns.items.ToArray())
						if ((c.IsBound && (table == null || !table.Columns.Contains(c.FieldName))) || (c.Item >= 0 && c.Item >= items))
						{
							columns.items.Remove(c);
							displayOrder.Remove(c);
						}
				if (table != null)
				{
					foreach (DataColumn dc in table.Columns)
					{
						Column c = columns[dc.ColumnName];
						if (c == null)
						{
							c = new Column(dc.ColumnName, dc.DataType, true);
							c.grid = this;
							columns.items.Add(c);
							displayOrder.Add(c);
						}
						c.IsBound = true;
					}
				}
				// A jagged array: one row per inner array, one column per index; cells read and write the array.
				for (int i = 0; i < items; i++)
				{
					Column c = columns[i.ToString()];
					if (c == null)
					{
						object first = array[0] != null && i < array[0].Length ? array[0][i] : null;
						c = new Column(i.ToString(), first == null ? typeof(object) : first.GetType());
						c.grid = this;
						columns.items.Add(c);
						displayOrder.Add(c);
					}
					c.Item = i;
				}
				rowMap.Clear();
				pendingNew.Clear();
				insertedLast.Clear();
				rowCache = null;
				foreach (Column c in sortList)
					c.SetSortDirection(SortDirection.None);
				sortList.Clear();
				dgv.DataSource = null;
				dgv.Rows.Clear();
				BuildColumns();
				if (array != null)
					foreach (object[] item in array)
						dgv.Rows[dgv.Rows.Add()].Tag = item;
				else if (dataSource is DataSet)
				{
					// A view of the member table: Mono's DataGridView, once shown, binds a DataSet + DataMember
					// to the DataSet's own one-item list (one empty row).
					if (table != null)
						dgv.DataSource = ((DataSet)dataSource).DefaultViewManager.CreateDataView(table);
				}
				else if (dataSource != null)
					dgv.DataSource = dataSource;
				if (boundList != null)
					boundList.ListChanged -= BoundList_ListChanged;
				CurrencyManager cm = Manager();
				boundList = cm == null ? null : cm.List as System.ComponentModel.IBindingList;
				if (boundList != null)
					boundList.ListChanged += BoundList_ListChanged;
				lastSelection = SelectedRowsInternal();
				rowCache = null;
				ReapplyRows();
			}
			finally { suppress--; }
			RebuildFooter();
		}

		private DataGridViewColumn NewDgvColumn(Column c)
		{
			DataGridViewColumn col;
			if (c.DataType != null && typeof(Image).IsAssignableFrom(c.DataType))
			{
				DataGridViewImageColumn ic = new DataGridViewImageColumn();
				ic.DefaultCellStyle.NullValue = null;
				col = ic;
			}
			else if (c.DataType == typeof(bool) && c.CellEditor == null)
				col = new DataGridViewCheckBoxColumn();
			else
			{
				col = new DataGridViewTextBoxColumn();
				if (c.DataType != null)
					col.ValueType = c.DataType;
			}
			col.Name = c.FieldName;
			col.Tag = c;
			return col;
		}

		private void BuildColumns()
		{
			suppress++;
			try
			{
				// Clearing the columns drops the rows of a jagged array: they are added again.
				object[][] array = dataSource as object[][];
				bool rowsOfArray = array != null && dgv.Rows.Count > 0;
				dgv.Columns.Clear();
				foreach (Column c in displayOrder)
				{
					DataGridViewColumn col = NewDgvColumn(c);
					if (c.IsBound)
						col.DataPropertyName = c.FieldName;
					c.dgvColumn = col;
					dgv.Columns.Add(col);
					ApplyColumn(c);
				}
				if (rowsOfArray && dgv.Rows.Count == 0)
				{
					foreach (object[] item in array)
						dgv.Rows[dgv.Rows.Add()].Tag = item;
					rowCache = null;
					ReapplyRows();
				}
			}
			finally { suppress--; }
		}

		/// <summary>Re-creates the inner columns (after an editor change), keeping order and settings.</summary>
		internal void RebuildColumns()
		{
			EndHostedEdit(false);
			BuildColumns();
			RebuildFooter();
		}

		internal void AddColumn(Column c)
		{
			c.grid = this;
			columns.items.Add(c);
			displayOrder.Add(c);
			suppress++;
			try
			{
				DataGridViewColumn col = NewDgvColumn(c);
				if (c.IsBound)
					col.DataPropertyName = c.FieldName;
				c.dgvColumn = col;
				dgv.Columns.Add(col);
				ApplyColumn(c);
			}
			finally { suppress--; }
			RebuildFooter();
		}

		internal void ApplyColumn(Column c)
		{
			DataGridViewColumn col = c.dgvColumn;
			if (col == null || col.DataGridView == null)
				return;
			suppress++;
			try
			{
				col.HeaderText = c.Title;
				col.MinimumWidth = Math.Max(2, Math.Min(c.MinWidth, c.StoredWidth));
				col.Width = Math.Max(col.MinimumWidth, c.StoredWidth);
				col.Visible = c.Visible;
				col.DefaultCellStyle.Format = c.FormatSpecifier ?? "";
				if (c.AlignmentSet)
					col.DefaultCellStyle.Alignment = c.HorizontalAlignment == HorizontalAlignment.Center ? DataGridViewContentAlignment.MiddleCenter
						: c.HorizontalAlignment == HorizontalAlignment.Right ? DataGridViewContentAlignment.MiddleRight : DataGridViewContentAlignment.MiddleLeft;
				col.DefaultCellStyle.BackColor = c.BackColor;
				col.DefaultCellStyle.ForeColor = c.ForeColor;
				if (c.OwnFont != null)
					col.DefaultCellStyle.Font = c.OwnFont;
				bool sortable = c.CanBeSorted && c.IsBound && AllowSort();
				col.SortMode = sortable ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable;
			}
			finally { suppress--; }
			SyncFooterColumns();
		}

		private bool AllowSort()
		{
			foreach (Row r in headerRows.items)
				if (r is ColumnManagerRow)
					return ((ColumnManagerRow)r).AllowSort;
			return true;
		}

		internal int GetVisibleIndex(Column c)
		{
			int n = 0;
			foreach (Column x in displayOrder)
			{
				if (x == c) return n;
				if (x.Visible) n++;
			}
			return -1;
		}

		/// <summary>Moves a column to a position among the visible columns.</summary>
		internal void SetVisibleIndex(Column c, int index)
		{
			if (!displayOrder.Remove(c))
				return;
			List<Column> visible = displayOrder.FindAll(x => x.Visible);
			int pos;
			if (index <= 0) pos = 0;
			else if (index < visible.Count) pos = displayOrder.IndexOf(visible[index]);
			else pos = visible.Count == 0 ? displayOrder.Count : displayOrder.IndexOf(visible[visible.Count - 1]) + 1;
			displayOrder.Insert(pos, c);
			ReorderColumns();
		}

		/// <summary>Applies the column order by re-creating the inner columns (Mono's DisplayIndex is unreliable).</summary>
		private void ReorderColumns()
		{
			EndHostedEdit(true);
			DataGridViewCell current = dgv.CurrentCell;
			int currentRow = current == null ? -1 : current.RowIndex;
			Column currentColumn = current == null ? null : dgv.Columns[current.ColumnIndex].Tag as Column;
			BuildColumns();
			if (currentRow >= 0 && currentRow < dgv.Rows.Count && currentColumn != null && currentColumn.dgvColumn.Visible && dgv.Rows[currentRow].Visible)
				try { dgv.CurrentCell = dgv.Rows[currentRow].Cells[currentColumn.dgvColumn.Index]; } catch (InvalidOperationException) { }
			RebuildFooter();
		}

		/// <summary>Measured here: Mono's GetPreferredWidth gives next to nothing for bound columns.</summary>
		internal int GetFittedWidth(Column c)
		{
			int w = TextRenderer.MeasureText(c.Title, Font).Width;
			foreach (DataRow r in DataRowsInternal())
				w = Math.Max(w, TextRenderer.MeasureText(Convert.ToString(r.GetCell(c).Value), Font).Width);
			return w + 8;
		}

		// ------------------------------------------------------------------ rows

		private static object KeyOf(DataGridViewRow r)
		{
			DataRowView drv = r.DataBoundItem as DataRowView;
			return drv != null ? (object)drv.Row : r.Tag as object[] ?? (object)r;
		}

		internal DataRow WrapperOf(DataGridViewRow r)
		{
			object key = KeyOf(r);
			DataRow w;
			if (!rowMap.TryGetValue(key, out w))
				rowMap[key] = w = new DataRow(this, key);
			return w;
		}

		internal List<DataRow> DataRowsInternal()
		{
			if (rowCache == null)
			{
				List<DataRow> list = new List<DataRow>();
				Dictionary<object, int> index = new Dictionary<object, int>();
				foreach (DataGridViewRow r in dgv.Rows)
				{
					if (r.IsNewRow)
						continue;
					DataRow w = WrapperOf(r);
					index[w.key] = r.Index;
					list.Add(w);
				}
				foreach (object key in insertedLast)
				{
					DataRow w;
					if (rowMap.TryGetValue(key, out w) && list.Remove(w))
						list.Add(w);
				}
				rowCache = list;
				rowIndex = index;
			}
			return rowCache;
		}

		/// <summary>After the inner grid re-reads the list (sort, filter, reset), hidden rows are hidden again.</summary>
		private void BoundList_ListChanged(object sender, ListChangedEventArgs e)
		{
			rowCache = null;
			if (e.ListChangedType == ListChangedType.Reset || e.ListChangedType == ListChangedType.ItemAdded)
				ReapplyRows();
		}

		internal DataGridViewRow RowOf(DataRow w)
		{
			if (w.key is DataGridViewRow)
			{
				DataGridViewRow r = (DataGridViewRow)w.key;
				return r.DataGridView == dgv ? r : null;
			}
			DataRowsInternal();
			int i;
			if (w.key != null && rowIndex.TryGetValue(w.key, out i) && i < dgv.Rows.Count && KeyOf(dgv.Rows[i]) == w.key)
				return dgv.Rows[i];
			rowCache = null;
			DataRowsInternal();
			return w.key != null && rowIndex.TryGetValue(w.key, out i) ? dgv.Rows[i] : null;
		}

		private DataGridViewCell DgvCellOf(Cell cell)
		{
			DataRow w = cell.ParentRow as DataRow;
			DataGridViewRow r = w == null ? null : RowOf(w);
			DataGridViewColumn col = cell.ParentColumn.dgvColumn;
			return r == null || col == null || col.DataGridView != dgv ? null : r.Cells[col.Index];
		}

		private CurrencyManager Manager()
		{
			if (dgv.DataSource == null) return null;
			return dgv.BindingContext[dgv.DataSource, dgv.DataMember] as CurrencyManager;
		}

		internal object ReadBound(DataRow w, Column c)
		{
			object[] item = w.key as object[];
			if (item != null)
				return c.Item < item.Length ? item[c.Item] ?? DBNull.Value : DBNull.Value;
			System.Data.DataRow dr = (System.Data.DataRow)w.key;
			if (dr.RowState == DataRowState.Deleted || !dr.Table.Columns.Contains(c.FieldName))
				return DBNull.Value;
			return dr[c.FieldName];
		}

		internal void WriteBound(DataRow w, Column c, object v)
		{
			System.Data.DataRow dr = w.key as System.Data.DataRow;
			suppress++;
			try { if (dr != null) dr[c.FieldName] = v; else ((object[])w.key)[c.Item] = v; }
			finally { suppress--; }
			DataGridViewRow r = RowOf(w);
			if (r != null)
				dgv.InvalidateRow(r.Index);
		}

		/// <summary>Keeps an unbound row's value in the inner cell too, so sorting sees it.</summary>
		internal void WriteUnbound(DataRow w, Column c, object v)
		{
			DataGridViewRow r = w.key as DataGridViewRow;
			if (r == null || r.DataGridView != dgv || c.dgvColumn == null || c.dgvColumn.DataGridView != dgv)
				return;
			suppress++;
			try { r.Cells[c.dgvColumn.Index].Value = v is DBNull ? null : v; }
			catch (Exception) { }
			finally { suppress--; }
		}

		internal DataRow AddNewRow()
		{
			CurrencyManager cm = Manager();
			DataView view = cm == null ? null : cm.List as DataView;
			if (view != null && view.Table != null)
			{
				// A detached row: it joins the table (and the grid) on EndEdit.
				System.Data.DataRow dr = view.Table.NewRow();
				DataRow w = new DataRow(this, dr);
				rowMap[dr] = w;
				pendingNew[w] = dr;
				return w;
			}
			int i = dgv.Rows.Add();
			rowCache = null;
			return WrapperOf(dgv.Rows[i]);
		}

		internal void CommitRowEdit(DataRow w)
		{
			System.Data.DataRow dr;
			if (pendingNew.TryGetValue(w, out dr))
			{
				pendingNew.Remove(w);
				dr.Table.Rows.Add(dr);
				insertedLast.Add(dr);
			}
			else
			{
				DataGridViewRow r = RowOf(w);
				if (r != null && dgv.CurrentRow == r)
				{
					dgv.EndEdit();
					CurrencyManager cm = Manager();
					if (cm != null) cm.EndCurrentEdit();
				}
			}
			rowCache = null;
		}

		internal void CancelRowEdit(CellRow row)
		{
			DataRow w = row as DataRow;
			if (w != null && pendingNew.ContainsKey(w))
			{
				pendingNew.Remove(w);
				rowMap.Remove(w.key);
			}
			else if (w != null)
			{
				dgv.CancelEdit();
				CurrencyManager cm = Manager();
				if (cm != null) cm.CancelCurrentEdit();
			}
			rowCache = null;
		}

		internal void RemoveDataRow(DataRow w)
		{
			EndHostedEdit(false);
			if (w.key is System.Data.DataRow)
			{
				if (pendingNew.ContainsKey(w))
					pendingNew.Remove(w);
				else if (((System.Data.DataRow)w.key).RowState != DataRowState.Deleted)
					((System.Data.DataRow)w.key).Delete();
			}
			else
			{
				DataGridViewRow r = RowOf(w);
				if (r != null) dgv.Rows.Remove(r);
			}
			rowMap.Remove(w.key);
			rowCache = null;
		}

		internal void ClearDataRows()
		{
			EndHostedEdit(false);
			if (dataSource != null)
			{
				dataSource = null;
				Bind();
			}
			else
			{
				dgv.Rows.Clear();
				rowMap.Clear();
				rowCache = null;
			}
		}

		/// <summary>Shows or hides a data row; the current row is moved off first.</summary>
		internal void ApplyRowVisible(DataRow w)
		{
			DataGridViewRow r = RowOf(w);
			if (r == null || r.Visible == w.Visible)
				return;
			suppress++;
			try
			{
				if (!w.Visible && dgv.CurrentCell != null && dgv.CurrentCell.RowIndex == r.Index)
				{
					EndHostedEdit(true);
					dgv.EndEdit();
					dgv.CurrentCell = null;
				}
				try { r.Visible = w.Visible; }
				catch (InvalidOperationException)
				{
					CurrencyManager cm = Manager();
					if (cm == null) throw;
					cm.SuspendBinding();
					r.Visible = w.Visible;
					cm.ResumeBinding();
				}
			}
			finally { suppress--; }
		}

		/// <summary>After the inner grid re-reads its rows: hidden rows, heights.</summary>
		private void ReapplyRows()
		{
			int height = dataRowTemplate != null && dataRowTemplate.HasHeight ? dataRowTemplate.Height : -1;
			if (height > 0)
				dgv.RowTemplate.Height = height;
			foreach (DataGridViewRow r in dgv.Rows)
			{
				if (r.IsNewRow) continue;
				if (height > 0 && r.Height != height) r.Height = height;
				DataRow w;
				if (rowMap.TryGetValue(KeyOf(r), out w) && !w.Visible && r.Visible)
					ApplyRowVisible(w);
			}
			if (selectionMode == SelectionMode.None)
				dgv.ClearSelection();
		}

		internal void ScrollTo(DataRow w)
		{
			DataGridViewRow r = RowOf(w);
			if (r != null && r.Visible && !r.Displayed)
				try { dgv.FirstDisplayedScrollingRowIndex = r.Index; } catch (InvalidOperationException) { }
		}

		internal void ShowFixedRow(Row row) { }

		// ------------------------------------------------------------------ selection

		internal List<Row> SelectedRowsInternal()
		{
			List<Row> list = new List<Row>();
			List<int> indexes = new List<int>();
			foreach (DataGridViewRow r in dgv.SelectedRows)
				if (!r.IsNewRow) indexes.Add(r.Index);
			indexes.Sort();
			foreach (int i in indexes)
				list.Add(WrapperOf(dgv.Rows[i]));
			return list;
		}

		internal void SelectRow(Row row, bool selected)
		{
			DataRow w = row as DataRow;
			DataGridViewRow r = w == null ? null : RowOf(w);
			if (r == null || !row.CanBeSelected || selectionMode == SelectionMode.None)
				return;
			if (selected && !dgv.MultiSelect)
				dgv.ClearSelection();
			r.Selected = selected;
		}

		internal void ClearSelection() { dgv.ClearSelection(); }

		private void Dgv_SelectionChanged(object sender, EventArgs e)
		{
			if (selectionMode == SelectionMode.None && dgv.SelectedRows.Count > 0)
			{
				dgv.ClearSelection();
				return;
			}
			if (suppress > 0)
				return;
			List<Row> now = SelectedRowsInternal();
			if (lastSelection != null && now.Count == lastSelection.Count && now.TrueForAll(lastSelection.Contains))
				return;
			if (now.Count == 0 && IsHandleCreated)
			{
				// The inner grid empties its selection for a moment while it re-reads rows: look again later.
				if (!recheckPending)
				{
					recheckPending = true;
					BeginInvoke(new MethodInvoker(() => { recheckPending = false; RaiseIfSelectionChanged(); }));
				}
				return;
			}
			RaiseIfSelectionChanged();
		}

		private void RaiseIfSelectionChanged()
		{
			List<Row> now = SelectedRowsInternal();
			if (lastSelection != null && now.Count == lastSelection.Count && now.TrueForAll(lastSelection.Contains))
				return;
			lastSelection = now;
			SelectedRowsChanged?.Invoke(this, EventArgs.Empty);
		}

		// ------------------------------------------------------------------ sorting

		internal void SortBy(Column c, SortDirection d)
		{
			sortList.Remove(c);
			if (d != SortDirection.None)
				sortList.Add(c);
			c.SetSortDirection(d);
			ApplySort();
		}

		internal void ClearSort()
		{
			foreach (Column c in sortList)
				c.SetSortDirection(SortDirection.None);
			sortList.Clear();
			ApplySort();
		}

		private void ApplySort()
		{
			insertedLast.Clear();
			CurrencyManager cm = Manager();
			DataView view = cm == null ? null : cm.List as DataView;
			List<string> parts = new List<string>();
			foreach (Column c in sortList)
				if (c.IsBound)
					parts.Add("[" + c.FieldName + "]" + (c.SortDirection == SortDirection.Descending ? " DESC" : " ASC"));
			// Only a DataView source is sorted by every column in the sort list, and columns
			// without a bound field are left out of that sort; otherwise the inner grid sorts by
			// the first column of the list alone, unlike the Xceed grid, which orders rows by all
			// the columns in SortedColumns.
			if (view != null)
				view.Sort = string.Join(", ", parts.ToArray());
			else if (sortList.Count > 0 && sortList[0].dgvColumn != null && sortList[0].dgvColumn.DataGridView == dgv)
				dgv.Sort(sortList[0].dgvColumn, sortList[0].SortDirection == SortDirection.Descending ? ListSortDirection.Descending : ListSortDirection.Ascending);
			foreach (Column c in columns.items)
				if (c.dgvColumn != null && c.dgvColumn.DataGridView == dgv)
					c.dgvColumn.HeaderCell.SortGlyphDirection = c.SortDirection == SortDirection.Ascending ? System.Windows.Forms.SortOrder.Ascending
						: c.SortDirection == SortDirection.Descending ? System.Windows.Forms.SortOrder.Descending : System.Windows.Forms.SortOrder.None;
			rowCache = null;
			ReapplyRows();
		}

		private void Dgv_Sorted(object sender, EventArgs e)
		{
			rowCache = null;
			DataGridViewColumn col = dgv.SortedColumn;
			if (col == null || !(col.Tag is Column) || suppress > 0)
				return;
			foreach (Column c in sortList)
				c.SetSortDirection(SortDirection.None);
			sortList.Clear();
			Column sorted = (Column)col.Tag;
			sorted.SetSortDirection(dgv.SortOrder == System.Windows.Forms.SortOrder.Descending ? SortDirection.Descending : SortDirection.Ascending);
			sortList.Add(sorted);
			ReapplyRows();
		}

		// ------------------------------------------------------------------ fixed rows

		internal void FixedRowsChanged(bool isFooter)
		{
			if (isFooter)
				RebuildFooter();
			else
				RefreshView();
		}

		internal void RefreshView()
		{
			ColumnManagerRow cmr = null;
			foreach (Row r in headerRows.items)
				if (r is ColumnManagerRow && r.Visible)
					cmr = (ColumnManagerRow)r;
			dgv.ColumnHeadersVisible = cmr != null;
			if (cmr != null && cmr.HasHeight && cmr.Height > 3)
			{
				dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
				dgv.ColumnHeadersHeight = cmr.Height;
			}
			if (cmr != null && cmr.BackColor != Color.Empty)
			{
				dgv.EnableHeadersVisualStyles = false;
				dgv.ColumnHeadersDefaultCellStyle.BackColor = cmr.BackColor;
			}
			if (!initializing)
				ReapplyRows();
			dgv.Invalidate();
			footer.Invalidate();
		}

		internal void RefreshFooter() { footer.Invalidate(); }

		internal void RefreshCell(Cell cell)
		{
			DataGridViewCell c = cell is DataCell ? DgvCellOf(cell) : null;
			if (c != null)
				dgv.InvalidateCell(c);
			else
				footer.Invalidate();
		}

		private void RebuildFooter()
		{
			if (initializing)
				return;
			footer.Rows.Clear();
			footer.Columns.Clear();
			List<Row> rows = footerRows.items.FindAll(r => r.Visible);
			if (rows.Count == 0)
			{
				footer.Visible = false;
				return;
			}
			foreach (Column c in displayOrder)
			{
				DataGridViewColumn col = NewDgvColumn(c);
				col.SortMode = DataGridViewColumnSortMode.NotSortable;
				footer.Columns.Add(col);
			}
			SyncFooterColumns();
			int height = 2;
			foreach (Row r in rows)
			{
				int i = footer.Rows.Add();
				footer.Rows[i].Tag = r;
				if (r.HasHeight && r.Height > 3)
					footer.Rows[i].Height = r.Height;
				if (r is InsertionRow)
					footer.Rows[i].HeaderCell.Value = "*";
				height += footer.Rows[i].Height;
			}
			footer.Height = height;
			footer.Visible = true;
			footer.ClearSelection();
			SyncFooterScroll();
		}

		private void SyncFooterColumns()
		{
			if (footer.Columns.Count != displayOrder.Count)
				return;
			footer.RowHeadersVisible = dgv.RowHeadersVisible;
			footer.RowHeadersWidth = dgv.RowHeadersWidth;
			for (int i = 0; i < displayOrder.Count; i++)
			{
				DataGridViewColumn src = displayOrder[i].dgvColumn, dst = footer.Columns[i];
				if (src == null) continue;
				dst.MinimumWidth = src.MinimumWidth;
				dst.Width = src.Width;
				dst.Visible = src.Visible;
				dst.DefaultCellStyle = src.DefaultCellStyle.Clone();
			}
		}

		private void SyncFooterScroll()
		{
			if (footer.Visible && footer.Columns.Count > 0)
				try { footer.HorizontalScrollingOffset = dgv.HorizontalScrollingOffset; } catch (Exception) { }
		}

		private void Dgv_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
		{
			Column c = e.Column.Tag as Column;
			if (c != null && suppress == 0)
				c.StoredWidth = e.Column.Width;
			SyncFooterColumns();
		}

		private CellRow FooterRow(int rowIndex)
		{
			return rowIndex < 0 || rowIndex >= footer.Rows.Count ? null : footer.Rows[rowIndex].Tag as CellRow;
		}

		private void Footer_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
			Row row = footer.Rows[e.RowIndex].Tag as Row;
			Column c = footer.Columns[e.ColumnIndex].Tag as Column;
			if (row == null || c == null) return;
			Cell cell = row is CellRow ? ((CellRow)row).GetCell(c) : null;
			object v = cell == null || cell.Value is DBNull ? null : cell.Value;
			if (footer.Columns[e.ColumnIndex] is DataGridViewImageColumn && !(v is Image))
				v = Blank;
			if (v != null && !(v is Image) && cell.ParentColumn.DataType != null && v.GetType() != cell.ParentColumn.DataType && !(v is string) && cell.CellViewerManager == null)
				v = Convert.ToString(v);
			else if (v is string || (cell != null && cell.CellViewerManager != null && v != null))
			{
				e.Value = Convert.ToString(v);
				e.FormattingApplied = true;
				ApplyStyle(e.CellStyle, cell, row);
				e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
				e.CellStyle.SelectionForeColor = e.CellStyle.ForeColor;
				return;
			}
			e.Value = v;
			ApplyStyle(e.CellStyle, cell, row);
			e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
			e.CellStyle.SelectionForeColor = e.CellStyle.ForeColor;
		}

		private void Footer_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			CellRow row = FooterRow(e.RowIndex);
			Cell cell = row == null ? null : row.GetCell((Column)footer.Columns[e.ColumnIndex].Tag);
			if (!(row is InsertionRow) || cell == null || cell.IsReadOnlyEffective || !cell.OnEnteringEdit())
			{
				e.Cancel = true;
				return;
			}
			suppress++;
			try { footer.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = cell.Value is DBNull ? null : cell.Value; }
			finally { suppress--; }
			object editor = cell.CellEditor ?? cell.ParentColumn.CellEditor;
			if (editor != null)
			{
				e.Cancel = true;
				HostEditor(footer, e.ColumnIndex, e.RowIndex, cell, editor);
			}
		}

		private void Footer_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			if (suppress > 0 || e.RowIndex < 0 || e.ColumnIndex < 0) return;
			CellRow row = FooterRow(e.RowIndex);
			if (row == null) return;
			Cell cell = row.GetCell((Column)footer.Columns[e.ColumnIndex].Tag);
			// An edit left empty gives no value: the insertion row is then not being edited.
			object value = footer.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
			cell.Value = value == null || "".Equals(value) ? DBNull.Value : value;
		}

		private void Footer_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter && footer.CurrentCell != null)
			{
				footer.EndEdit();
				EndInsertion(footer.CurrentCell.RowIndex);
				e.Handled = true;
			}
			else if (e.KeyCode == Keys.Escape && FooterRow(footer.CurrentCell == null ? -1 : footer.CurrentCell.RowIndex) is InsertionRow)
				FooterRow(footer.CurrentCell.RowIndex).CancelEdit();
		}

		private int footerMoving;

		private void EndInsertion(int rowIndex)
		{
			InsertionRow row = FooterRow(rowIndex) as InsertionRow;
			if (row != null && row.IsBeingEdited)
			{
				footerMoving++;
				try { row.EndEdit(); }
				finally { footerMoving--; }
			}
		}

		// ------------------------------------------------------------------ cells: look, editing, events

		private void ApplyStyle(DataGridViewCellStyle style, Cell cell, Row row)
		{
			Color back = cell != null && cell.BackColor != Color.Empty ? cell.BackColor
				: row.BackColor != Color.Empty ? row.BackColor
				: row is DataRow && dataRowTemplate != null && dataRowTemplate.BackColor != Color.Empty ? dataRowTemplate.BackColor : Color.Empty;
			if (back != Color.Empty) style.BackColor = back;
			Color fore = cell != null && cell.ForeColor != Color.Empty ? cell.ForeColor
				: row.ForeColor != Color.Empty ? row.ForeColor
				: row is DataRow && dataRowTemplate != null && dataRowTemplate.ForeColor != Color.Empty ? dataRowTemplate.ForeColor : Color.Empty;
			if (fore != Color.Empty) { style.ForeColor = fore; style.SelectionForeColor = fore; }
			Font font = cell != null && cell.OwnFont != null ? cell.OwnFont : row.OwnFont ?? (row is DataRow && dataRowTemplate != null ? dataRowTemplate.OwnFont : null);
			if (font != null) style.Font = font;
			if (cell != null && cell.FormatSpecifier != null) style.Format = cell.FormatSpecifier;
		}

		private void Dgv_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (e.RowIndex < 0 || e.ColumnIndex < 0 || e.RowIndex >= dgv.Rows.Count) return;
			Column c = dgv.Columns[e.ColumnIndex].Tag as Column;
			if (c == null) return;
			DataRow row = WrapperOf(dgv.Rows[e.RowIndex]);
			Cell cell = c.Item >= 0 ? row.GetCell(c) : row.FindCell(c);
			if (!c.IsBound)
				e.Value = cell == null || cell.Value is DBNull ? null : cell.Value;
			if ((e.Value == null || e.Value is DBNull) && cell != null && cell.NullValue != null)
				e.Value = cell.NullValue;
			if (dgv.Columns[e.ColumnIndex] is DataGridViewImageColumn && !(e.Value is Image))
				e.Value = Blank;
			object viewer = (cell == null ? null : cell.CellViewerManager) ?? c.CellViewer;
			ListControl list = viewer as ListControl;
			if (list != null && e.Value != null && !(e.Value is DBNull))
			{
				string text = DisplayText(list, e.Value);
				if (text != null) { e.Value = text; e.FormattingApplied = true; }
			}
			ApplyStyle(e.CellStyle, cell, row);
		}

		/// <summary>The display text a combo box shows for a value, through its data source.</summary>
		private static string DisplayText(ListControl list, object value)
		{
			if (string.IsNullOrEmpty(list.ValueMember) || string.IsNullOrEmpty(list.DisplayMember) || list.ValueMember == list.DisplayMember)
				return null;
			System.Collections.IEnumerable items = list is ComboBox ? (System.Collections.IEnumerable)((ComboBox)list).Items : null;
			if (items == null) return null;
			foreach (object item in items)
			{
				DataRowView drv = item as DataRowView;
				if (drv != null && Equals(drv[list.ValueMember], value))
					return Convert.ToString(drv[list.DisplayMember]);
			}
			return null;
		}

		private void Dgv_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
			Column c = dgv.Columns[e.ColumnIndex].Tag as Column;
			if (c == null) return;
			Cell cell = WrapperOf(dgv.Rows[e.RowIndex]).FindCell(c);
			ICellViewer viewer = (cell == null ? null : cell.CellViewerManager as ICellViewer) ?? c.CellViewer as ICellViewer;
			Image image = cell == null ? null : cell.BackgroundImage;
			if (viewer == null && image == null) return;
			bool selected = (e.State & DataGridViewElementStates.Selected) != 0;
			e.PaintBackground(e.ClipBounds, selected);
			if (image != null)
				e.Graphics.DrawImage(image, e.CellBounds.X + (e.CellBounds.Width - image.Width) / 2, e.CellBounds.Y + (e.CellBounds.Height - image.Height) / 2, image.Width, image.Height);
			if (viewer == null || !viewer.PaintCellValue(new GridPaintEventArgs(e.Graphics, e.CellBounds), cell ?? WrapperOf(dgv.Rows[e.RowIndex]).GetCell(c)))
				e.PaintContent(e.ClipBounds);
			e.Handled = true;
		}

		private void Dgv_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			Column c = dgv.Columns[e.ColumnIndex].Tag as Column;
			DataRow row = WrapperOf(dgv.Rows[e.RowIndex]);
			Cell cell = c == null ? null : row.GetCell(c);
			if (cell == null || cell.IsReadOnlyEffective || !cell.CanBeCurrent || !cell.OnEnteringEdit())
			{
				e.Cancel = true;
				return;
			}
			object editor = cell.CellEditor ?? c.CellEditor;
			if (editor != null)
			{
				e.Cancel = true;
				HostEditor(dgv, e.ColumnIndex, e.RowIndex, cell, editor);
			}
			else if (!c.IsBound)
			{
				suppress++;
				try { dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = cell.Value is DBNull ? null : cell.Value; }
				finally { suppress--; }
			}
		}

		private void Dgv_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			if (!dgv.IsCurrentCellInEditMode || !dgv.IsCurrentCellDirty || e.RowIndex < 0) return;
			Column c = dgv.Columns[e.ColumnIndex].Tag as Column;
			if (c == null) return;
			Cell cell = WrapperOf(dgv.Rows[e.RowIndex]).GetCell(c);
			object v = ConvertTo(e.FormattedValue, c.DataType);
			bool keepOld;
			if (!cell.OnLeavingEdit(v, out keepOld))
			{
				e.Cancel = true;
				return;
			}
			if (keepOld || !cell.RaiseValueChanging(v))
				dgv.CancelEdit();
		}

		private void Dgv_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			if (suppress > 0 || e.RowIndex < 0 || e.ColumnIndex < 0) return;
			Column c = dgv.Columns[e.ColumnIndex].Tag as Column;
			if (c == null) return;
			DataRow row = WrapperOf(dgv.Rows[e.RowIndex]);
			Cell cell = row.GetCell(c);
			if (!c.IsBound)
			{
				suppress++;
				object v = dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Value ?? DBNull.Value;
				try { if (c.Item >= 0) ((DataCell)cell).SetValueCore(v); else ((DataCell)cell).StoreValue(v); }
				finally { suppress--; }
			}
			cell.OnValueChanged();
		}

		/// <summary>Shows the cell's own editor control over the cell, filled with the cell value.</summary>
		private void HostEditor(DataGridView view, int columnIndex, int rowIndex, Cell cell, object editor)
		{
			Control ctl = editor is ICellEditor ? ((ICellEditor)editor).Control : editor as Control;
			// The inner grid asks again for the cell it is already editing (before and after the key that started it).
			if (ctl == null || (ctl == hosted && cell == hostedCell)) return;
			EndHostedEdit(true);
			if (ctl.Parent != view)
			{
				view.Controls.Add(ctl);
				ctl.Leave += (s, e) => { if (hosted == s) EndHostedEdit(true); };
				// PreviewKeyDown: Mono's text box raises no KeyDown for Enter and Escape.
				ctl.PreviewKeyDown += (s, e) =>
				{
					if (hosted != s) return;
					if (e.KeyCode == Keys.Enter) EndHostedEdit(true);
					else if (e.KeyCode == Keys.Escape) EndHostedEdit(false);
				};
			}
			ctl.Bounds = view.GetCellDisplayRectangle(columnIndex, rowIndex, false);
			object value = cell.Value;
			if (editor is ICellEditor)
			{
				((ICellEditor)editor).SetControlValue(value, null);
				((ICellEditor)editor).ActivateControl(cell);
			}
			else if (ctl is ComboBox && !string.IsNullOrEmpty(((ComboBox)ctl).ValueMember) && ((ComboBox)ctl).DataSource != null)
			{
				try { ((ComboBox)ctl).SelectedValue = value; } catch (Exception) { }
			}
			else
				ctl.Text = value is DBNull || value == null ? "" : Convert.ToString(value);
			hosted = ctl;
			hostedCell = cell;
			hostedEditor = editor;
			ctl.Visible = true;
			ctl.BringToFront();
			ctl.Focus();
		}

		/// <summary>The key that started a cell's own text editor goes into it (the inner grid gets that key, not the editor).</summary>
		private void TypeIntoEditor(KeyPressEventArgs e)
		{
			TextBoxBase box = hosted as TextBoxBase;
			if (box == null || char.IsControl(e.KeyChar))
				return;
			e.Handled = true;
			if (!(box is Editors.GridNumericTextBox) || ((Editors.GridNumericTextBox)box).Takes(e.KeyChar))
				box.SelectedText = e.KeyChar.ToString();
		}

		private void EndHostedEdit(bool commit)
		{
			if (hosted == null) return;
			Control ctl = hosted;
			Cell cell = hostedCell;
			object editor = hostedEditor;
			bool focused = ctl.ContainsFocus;
			hosted = null;
			hostedCell = null;
			hostedEditor = null;
			if (commit)
			{
				object v;
				ComboBox cb = ctl as ComboBox;
				if (editor is ICellEditor) v = ((ICellEditor)editor).GetControlValue();
				else if (cb != null && !string.IsNullOrEmpty(cb.ValueMember) && cb.SelectedValue != null) v = cb.SelectedValue;
				else v = ctl.Text;
				v = ConvertTo(v, cell.ParentColumn.DataType);
				bool keepOld;
				if (!cell.OnLeavingEdit(v, out keepOld))
				{
					hosted = ctl;
					hostedCell = cell;
					hostedEditor = editor;
					ctl.Focus();
					return;
				}
				if (!keepOld)
				{
					try { cell.Value = v; }
					catch (Exception ex) { MessageBox.Show(ex.Message, Text); }
				}
			}
			ctl.Visible = false;
			// Also when a message box (a refused value) took the focus: the hidden editor would get it back.
			if (focused || ctl.ContainsFocus)
				dgv.Focus();
		}

		private static object ConvertTo(object v, Type type)
		{
			string s = v as string;
			if (s == null || type == null || type == typeof(string) || type == typeof(object))
				return v;
			if (s.Trim().Length == 0)
				return DBNull.Value;
			try { return Convert.ChangeType(s, type); }
			catch (Exception) { return v; }
		}

		internal void EnterEdit(Cell cell)
		{
			if (cell is DataCell)
			{
				DataGridViewCell c = DgvCellOf(cell);
				if (c == null || !c.Visible) return;
				dgv.Focus();
				dgv.CurrentCell = c;
				dgv.BeginEdit(true);
				return;
			}
			for (int i = 0; i < footer.Rows.Count; i++)
				if (footer.Rows[i].Tag == cell.ParentRow)
					foreach (DataGridViewColumn col in footer.Columns)
						if (col.Tag == cell.ParentColumn && col.Visible)
						{
							DataGridViewCell target = footer.Rows[i].Cells[col.Index];
							// Asked while the footer moves its current cell (a row's RowInserted after
							// Enter): the move ends first, then the cell is edited.
							if (footerMoving > 0 && footer.IsHandleCreated)
							{
								footer.BeginInvoke(new MethodInvoker(() => { footer.Focus(); footer.CurrentCell = target; footer.BeginEdit(true); }));
								return;
							}
							footer.Focus();
							footer.CurrentCell = target;
							footer.BeginEdit(true);
							return;
						}
		}

		/// <summary>Raises a cell's (and row selector's or header cell's) mouse events.</summary>
		private void MouseEvent(DataGridView view, int rowIndex, int columnIndex, int kind, MouseEventArgs args)
		{
			VisualGridElement element = null;
			Row row = null;
			if (rowIndex >= 0 && rowIndex < view.Rows.Count)
			{
				row = view == dgv ? WrapperOf(dgv.Rows[rowIndex]) : footer.Rows[rowIndex].Tag as Row;
				if (row == null) return;
				Column c = columnIndex >= 0 ? view.Columns[columnIndex].Tag as Column : null;
				element = c == null ? (VisualGridElement)row.RowSelector : row is CellRow ? ((CellRow)row).GetCell(c) : (VisualGridElement)row;
			}
			else if (rowIndex == -1 && columnIndex >= 0)
			{
				Column c = view.Columns[columnIndex].Tag as Column;
				foreach (Row r in headerRows.items)
					if (r is ColumnManagerRow && c != null)
						element = ((ColumnManagerRow)r).GetCell(c);
			}
			if (element == null) return;
			switch (kind)
			{
				case 0: element.OnMouseEnter(EventArgs.Empty); if (row != null && view == dgv) row.OnMouseEnter(EventArgs.Empty); lastMouseCell = element as Cell; break;
				case 1: element.OnMouseLeave(EventArgs.Empty); if (row != null && view == dgv) row.OnMouseLeave(EventArgs.Empty); break;
				case 2: element.OnMouseDown(args); break;
				case 3: element.OnMouseMove(args); break;
				case 4: element.OnClick(EventArgs.Empty); if (row != null && !(element is Row)) row.OnClick(EventArgs.Empty); break;
				case 5: element.OnDoubleClick(EventArgs.Empty); if (row != null && !(element is Row)) row.OnDoubleClick(EventArgs.Empty); break;
			}
		}

		/// <summary>The cell, row selector or column header cell under a point of this control.</summary>
		public VisualGridElement GetVisualGridElementAtPoint(Point point)
		{
			Point screen = PointToScreen(point);
			if (footer.Visible && footer.Bounds.Contains(point))
			{
				Point fp = footer.PointToClient(screen);
				DataGridView.HitTestInfo fh = footer.HitTest(fp.X, fp.Y);
				if (fh.RowIndex < 0) return null;
				Row fr = footer.Rows[fh.RowIndex].Tag as Row;
				if (fh.ColumnIndex >= 0 && fr is CellRow)
					return ((CellRow)fr).GetCell((Column)footer.Columns[fh.ColumnIndex].Tag);
				return fr == null ? null : fr.RowSelector;
			}
			Point dp = dgv.PointToClient(screen);
			DataGridView.HitTestInfo h = dgv.HitTest(dp.X, dp.Y);
			switch (h.Type)
			{
				case DataGridViewHitTestType.Cell:
					return WrapperOf(dgv.Rows[h.RowIndex]).GetCell((Column)dgv.Columns[h.ColumnIndex].Tag);
				case DataGridViewHitTestType.RowHeader:
					return WrapperOf(dgv.Rows[h.RowIndex]).RowSelector;
				case DataGridViewHitTestType.ColumnHeader:
					foreach (Row r in headerRows.items)
						if (r is ColumnManagerRow)
							return ((ColumnManagerRow)r).GetCell((Column)dgv.Columns[h.ColumnIndex].Tag);
					return null;
			}
			return null;
		}

		// ------------------------------------------------------------------ control plumbing

		private MouseEventArgs Translate(Control from, MouseEventArgs e)
		{
			Point p = PointToClient(from.PointToScreen(e.Location));
			return new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta);
		}

		/// <summary>The grid's context menu pops up with the grid as its source control.</summary>
		private void Dgv_MouseUp(object sender, MouseEventArgs e)
		{
			MouseEventArgs t = Translate(dgv, e);
			OnMouseUp(t);
			if (e.Button == MouseButtons.Right && ContextMenu != null)
				ContextMenu.Show(this, t.Location);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			dgv.Focus();
		}

		protected override void OnBackColorChanged(EventArgs e)
		{
			base.OnBackColorChanged(e);
			dgv.BackgroundColor = BackColor;
			footer.BackgroundColor = BackColor;
		}

		protected override Size DefaultSize { get { return new Size(300, 200); } }
	}
}
