/*
 * Stand-in for Xceed Grid for .NET: the grid elements (rows, cells, columns, row selectors).
 * They are lasting wrapper objects: a data row is keyed by its System.Data.DataRow (or, in an
 * unbound grid, by its DataGridViewRow), so handlers hooked on its cells outlive re-sorting.
 * Their look (colours, fonts, read-only, visibility) is applied by the GridControl as it paints.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid.Collections;

namespace Xceed.Grid
{
	public class GridElement : ISupportInitialize
	{
		internal GridControl grid;

		public object Tag { get; set; }

		public GridControl GridControl { get { return grid; } }

		public DetailGrid ParentGrid { get { return grid == null ? null : grid.Detail; } }

		public void BeginInit() { }

		public void EndInit() { }
	}

	/// <summary>The grid seen as the parent of its rows and cells.</summary>
	public class DetailGrid : GridElement
	{
		internal DetailGrid(GridControl grid) { this.grid = grid; }

		public ColumnList Columns { get { return grid.Columns; } }
	}

	public class VisualGridElement : GridElement
	{
		private Color backColor = Color.Empty, foreColor = Color.Empty;
		private Font font;
		private bool visible = true;

		public string AccessibleName { get; set; }
		public string AccessibleDescription { get; set; }
		public string AccessibleDefaultActionDescription { get; set; }

		public virtual Color BackColor { get { return backColor; } set { backColor = value; Changed(); } }
		public virtual Color ForeColor { get { return foreColor; } set { foreColor = value; Changed(); } }
		public virtual Font Font { get { return font ?? (grid != null ? grid.Font : Control.DefaultFont); } set { font = value; Changed(); } }
		internal Font OwnFont { get { return font; } }
		private bool? readOnly;
		/// <summary>Read-only; when never set, taken from the parent (column, row, grid).</summary>
		public virtual bool ReadOnly { get { return readOnly ?? false; } set { readOnly = value; } }
		internal bool? ReadOnlySet { get { return readOnly; } }
		public virtual bool Visible { get { return visible; } set { visible = value; Changed(); } }
		public bool CanBeCurrent { get; set; } = true;

		public event EventHandler Click;
		public event EventHandler DoubleClick;
		public event EventHandler MouseEnter;
		public event EventHandler MouseLeave;
		public event MouseEventHandler MouseDown;
		public event MouseEventHandler MouseMove;

		internal virtual void Changed() { if (grid != null) grid.RefreshView(); }

		internal virtual void OnClick(EventArgs e) { Click?.Invoke(this, e); }
		internal virtual void OnDoubleClick(EventArgs e) { DoubleClick?.Invoke(this, e); }
		internal virtual void OnMouseEnter(EventArgs e) { MouseEnter?.Invoke(this, e); }
		internal virtual void OnMouseLeave(EventArgs e) { MouseLeave?.Invoke(this, e); }
		internal virtual void OnMouseDown(MouseEventArgs e) { MouseDown?.Invoke(this, e); }
		internal virtual void OnMouseMove(MouseEventArgs e) { MouseMove?.Invoke(this, e); }

		internal void RaiseDoubleClickAs(object sender, EventArgs e) { DoubleClick?.Invoke(sender, e); }
	}

	/// <summary>The row header; hit-testing a row header returns this element.</summary>
	public class RowSelector : VisualGridElement
	{
		internal RowSelector(Row row) { Row = row; grid = row.grid; }
		public Row Row { get; private set; }
	}

	public class FixedColumnSplitter : VisualGridElement
	{
		public StringTrimming Trimming { get; set; }
	}

	public abstract class Row : VisualGridElement
	{
		private RowSelector selector;
		private int height = -1;

		public RowSelector RowSelector { get { if (selector == null) selector = new RowSelector(this); return selector; } }
		public bool CanBeSelected { get; set; } = true;
		public virtual int Height { get { return height; } set { height = value; Changed(); } }
		public virtual int Index { get { return -1; } }
		internal bool HasHeight { get { return height >= 0; } }

		public event EventHandler IsSelectedChanged;
		internal void OnIsSelectedChanged() { IsSelectedChanged?.Invoke(this, EventArgs.Empty); }

		internal virtual void Attach(GridControl g) { grid = g; if (selector != null) selector.grid = g; }

		public virtual void BringIntoView() { if (grid != null) grid.ShowFixedRow(this); }

		/// <summary>Takes a fixed row out of its grid's header or footer rows.</summary>
		public virtual void Remove()
		{
			if (grid != null && !grid.FooterRows.Remove(this))
				grid.FixedHeaderRows.Remove(this);
		}
	}

	public abstract class CellRow : Row
	{
		private readonly Dictionary<Column, Cell> cells = new Dictionary<Column, Cell>();
		private CellList cellList;

		public CellList Cells { get { if (cellList == null) cellList = new CellList(this); return cellList; } }
		public bool AllowCellNavigation { get; set; } = true;
		public bool IsBeingEdited { get; internal set; }

		public event CancelEventHandler EndingEdit;
		public event EventHandler EditEnded;

		internal virtual Cell CreateCell(Column column) { return new Cell(this, column); }

		/// <summary>One cell per grid column, in column order.</summary>
		internal List<Cell> CellsInternal()
		{
			List<Cell> list = new List<Cell>();
			if (grid == null)
				return list;
			foreach (Column c in grid.Columns.items)
			{
				Cell cell;
				if (!cells.TryGetValue(c, out cell))
					cells[c] = cell = CreateCell(c);
				list.Add(cell);
			}
			return list;
		}

		internal Cell GetCell(Column column)
		{
			Cell cell;
			if (!cells.TryGetValue(column, out cell))
				cells[column] = cell = CreateCell(column);
			return cell;
		}

		internal Cell FindCell(Column column)
		{
			Cell cell;
			return cells.TryGetValue(column, out cell) ? cell : null;
		}

		internal Cell DetachedCell(string fieldName) { return null; }

		public virtual void EndEdit()
		{
			CancelEventArgs e = new CancelEventArgs();
			EndingEdit?.Invoke(this, e);
			if (e.Cancel)
				return;
			CommitEdit();
			IsBeingEdited = false;
			EditEnded?.Invoke(this, EventArgs.Empty);
		}

		public virtual void CancelEdit()
		{
			if (grid != null)
				grid.CancelRowEdit(this);
			IsBeingEdited = false;
		}

		internal virtual void CommitEdit() { }
	}

	public class DataRow : CellRow
	{
		internal object key;

		public DataRow() { }

		internal DataRow(GridControl g, object key) { grid = g; this.key = key; }

		internal bool IsTemplate { get { return key == null; } }

		internal override Cell CreateCell(Column column) { return new DataCell(this, column); }

		public override int Index { get { return grid == null || key == null ? -1 : grid.DataRowsInternal().IndexOf(this); } }

		public override bool Visible
		{
			get { return base.Visible; }
			set { if (base.Visible != value) { base.Visible = value; if (grid != null && key != null) grid.ApplyRowVisible(this); } }
		}

		internal override void Changed() { if (grid != null) grid.RefreshView(); }

		internal override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			if (grid != null && grid.DataRowTemplate != null && grid.DataRowTemplate != this)
				grid.DataRowTemplate.RaiseDoubleClickAs(this, e);
		}

		public override void BringIntoView() { if (grid != null) grid.ScrollTo(this); }

		/// <summary>Deletes the row from the grid (and from its data source).</summary>
		public override void Remove() { if (grid != null && key != null) grid.RemoveDataRow(this); }

		internal override void CommitEdit() { if (grid != null && key != null) grid.CommitRowEdit(this); }
	}

	/// <summary>A fixed row whose cells hold values the code sets (totals).</summary>
	public class ValueRow : CellRow
	{
		internal override void Changed() { if (grid != null) grid.RefreshFooter(); }
	}

	/// <summary>A fixed row showing text only (here an empty spacer row).</summary>
	public class TextRow : Row
	{
		/// <summary>
		/// This text is never painted in this stub: the footer fills the cells of a row that has no
		/// cells with empty values, and header rows other than the column header row are not drawn.
		/// Xceed Grid shows a text row's Text across the row.
		/// </summary>
		public string Text { get; set; }

		internal override void Changed() { if (grid != null) grid.RefreshFooter(); }
	}

	/// <summary>A fixed row in which the user types a new row; ending its edit adds the row.</summary>
	public class InsertionRow : CellRow
	{
		public event RowInsertedEventHandler RowInserted;

		internal override void Changed() { if (grid != null) grid.RefreshFooter(); }

		internal override void CommitEdit()
		{
			if (grid == null || !IsBeingEdited)
				return;
			DataRow row = grid.AddNewRow();
			foreach (Cell c in CellsInternal())
				if (c.ParentColumn.IsBound && c.HasValue)
					row.Cells[c.ParentColumn.FieldName].Value = c.Value;
			grid.CommitRowEdit(row);
			foreach (Cell c in CellsInternal())
				c.ClearValue();
			// The row is in the grid: the insertion row is no longer being edited when RowInserted comes.
			IsBeingEdited = false;
			RowInserted?.Invoke(this, new RowInsertedEventArgs(row));
			grid.RefreshFooter();
		}

		public override void CancelEdit()
		{
			foreach (Cell c in CellsInternal())
				c.ClearValue();
			base.CancelEdit();
			if (grid != null)
				grid.RefreshFooter();
		}
	}

	/// <summary>The column header row.</summary>
	public class ColumnManagerRow : CellRow
	{
		public bool AllowSort { get; set; } = true;

		internal override Cell CreateCell(Column column) { return new ColumnManagerCell(this, column); }
	}

	/// <summary>The grouping area; grouping is not offered, the row stays hidden.</summary>
	public class GroupByRow : Row
	{
		/// <summary>
		/// This stub never groups rows and never draws this row, so NoGroupText only stores a
		/// string. In Xceed Grid the group-by row shows this text while no column is grouped, and
		/// the user groups the data rows by dragging column headers onto it.
		/// </summary>
		public string NoGroupText { get; set; }
	}

	public class Cell : VisualGridElement
	{
		private object value = DBNull.Value;
		private bool hasValue;

		internal Cell(CellRow row, Column column)
		{
			ParentRow = row;
			ParentColumn = column;
			grid = row.grid;
		}

		public CellRow ParentRow { get; private set; }
		public Column ParentColumn { get; private set; }
		public object NullValue { get; set; }
		public string FormatSpecifier { get; set; }
		public Image BackgroundImage { get; set; }
		public object CellEditor { get; set; }
		public CellViewerManager CellViewerManager { get; set; }
		internal bool HasValue { get { return hasValue; } }

		/// <summary>The control editing this cell: its own editor, else its column's, else the grid's text box.</summary>
		public Control CellEditorControl
		{
			get
			{
				object editor = CellEditor ?? ParentColumn.CellEditor;
				if (editor is ICellEditor)
					return ((ICellEditor)editor).Control;
				if (editor is Control)
					return (Control)editor;
				return grid == null ? null : grid.EditingControl;
			}
		}

		public event EventHandler ValueChanged;
		public event ValueChangingEventHandler ValueChanging;
		public event EnteringEditEventHandler EnteringEdit;
		public event LeavingEditEventHandler LeavingEdit;
		public event CellValidationErrorEventHandler ValidationError;

		internal override void Changed() { if (grid != null) grid.RefreshCell(this); }

		public object Value
		{
			get { return GetValueCore(); }
			set
			{
				object v = value ?? DBNull.Value;
				if (Equals(v, GetValueCore()))
					return;
				ValueChangingEventArgs e = new ValueChangingEventArgs(v);
				ValueChanging?.Invoke(this, e);
				if (e.Cancel)
					return;
				SetValueCore(e.NewValue ?? DBNull.Value);
				OnValueChanged();
			}
		}

		internal virtual object GetValueCore() { return value; }

		internal virtual void SetValueCore(object v)
		{
			value = v;
			hasValue = true;
			if (ParentRow is InsertionRow)
				ParentRow.IsBeingEdited = true;
			Changed();
		}

		internal void ClearValue() { value = DBNull.Value; hasValue = false; }

		internal void StoreValue(object v) { value = v; hasValue = true; }

		internal bool RaiseValueChanging(object newValue)
		{
			ValueChangingEventArgs e = new ValueChangingEventArgs(newValue);
			ValueChanging?.Invoke(this, e);
			return !e.Cancel;
		}

		internal void OnValueChanged() { ValueChanged?.Invoke(this, EventArgs.Empty); }

		/// <summary>Ends an edit with a new value: false when the edit must go on.</summary>
		internal bool OnLeavingEdit(object newValue, out bool keepOldValue)
		{
			keepOldValue = false;
			try
			{
				LeavingEditEventArgs e = new LeavingEditEventArgs(newValue);
				LeavingEdit?.Invoke(this, e);
				return !e.Cancel;
			}
			catch (Exception ex)
			{
				CellValidationErrorEventArgs v = new CellValidationErrorEventArgs(ex);
				if (ValidationError == null)
					MessageBox.Show(ex.Message);
				ValidationError?.Invoke(this, v);
				keepOldValue = v.CancelEdit;
				return v.CancelEdit;
			}
		}

		internal bool OnEnteringEdit()
		{
			EnteringEditEventArgs e = new EnteringEditEventArgs();
			EnteringEdit?.Invoke(this, e);
			return !e.Cancel;
		}

		/// <summary>Makes this cell current and starts editing it.</summary>
		public void EnterEdit() { if (grid != null) grid.EnterEdit(this); }

		public Color GetForeColorToPaint()
		{
			if (ForeColor != Color.Empty) return ForeColor;
			if (ParentRow.ForeColor != Color.Empty) return ParentRow.ForeColor;
			if (ParentColumn.ForeColor != Color.Empty) return ParentColumn.ForeColor;
			return grid != null ? grid.ForeColor : SystemColors.ControlText;
		}

		internal bool IsReadOnlyEffective
		{
			get
			{
				if (ReadOnlySet.HasValue) return ReadOnlySet.Value;
				bool? r = ParentRow.ReadOnlySet, c = ParentColumn.ReadOnlySet;
				if (r == true || c == true) return true;
				if (r == false || c == false) return false;
				if (ParentRow is DataRow && grid != null && grid.DataRowTemplate != null && grid.DataRowTemplate.ReadOnlySet.HasValue)
					return grid.DataRowTemplate.ReadOnlySet.Value;
				return grid != null && grid.ReadOnly && !(ParentRow is InsertionRow);
			}
		}
	}

	public class DataCell : Cell
	{
		internal DataCell(DataRow row, Column column) : base(row, column) { }

		public new DataRow ParentRow { get { return (DataRow)base.ParentRow; } }

		internal override object GetValueCore()
		{
			DataRow row = (DataRow)base.ParentRow;
			if (grid != null && ((row.key is System.Data.DataRow && ParentColumn.IsBound) || (row.key is object[] && ParentColumn.Item >= 0)))
				return grid.ReadBound(row, ParentColumn);
			return base.GetValueCore();
		}

		internal override void SetValueCore(object v)
		{
			DataRow row = (DataRow)base.ParentRow;
			if (grid != null && ((row.key is System.Data.DataRow && ParentColumn.IsBound) || (row.key is object[] && ParentColumn.Item >= 0)))
			{
				grid.WriteBound(row, ParentColumn, v);
				Changed();
			}
			else
			{
				base.SetValueCore(v);
				if (grid != null)
					grid.WriteUnbound(row, ParentColumn, v);
			}
		}
	}

	/// <summary>A column header cell; its value is the column title.</summary>
	public class ColumnManagerCell : Cell
	{
		internal ColumnManagerCell(CellRow row, Column column) : base(row, column) { }

		internal override object GetValueCore() { return ParentColumn.Title; }

		internal override void SetValueCore(object v) { ParentColumn.Title = Convert.ToString(v); }
	}

	public class Column : VisualGridElement
	{
		internal DataGridViewColumn dgvColumn;
		private string title;
		private int width = 100, defaultWidth = 100, minWidth = 5, maxWidth = int.MaxValue;
		private bool canBeSorted = true;
		private SortDirection sortDirection = SortDirection.None;
		private object cellEditor;
		private HorizontalAlignment alignment = HorizontalAlignment.Left;
		private bool alignmentSet;
		private string format;
		private int visibleIndex = -1;

		public Column(string fieldName, Type dataType)
		{
			FieldName = fieldName;
			DataType = dataType;
		}

		internal Column(string fieldName, Type dataType, bool bound) : this(fieldName, dataType) { IsBound = bound; }

		public string FieldName { get; private set; }
		public Type DataType { get; private set; }
		internal bool IsBound { get; set; }
		/// <summary>The index this column reads in each inner array of a jagged-array source, else -1.</summary>
		internal int Item { get; set; } = -1;

		public int Index { get { return grid == null ? -1 : grid.Columns.items.IndexOf(this); } }

		public string Title { get { return title ?? FieldName; } set { title = value; Changed(); } }

		public int Width
		{
			get { return dgvColumn != null ? dgvColumn.Width : width; }
			set { width = Math.Max(minWidth, Math.Min(maxWidth, value)); Changed(); }
		}

		internal int StoredWidth { get { return width; } set { width = value; } }

		public int MinWidth { get { return minWidth; } set { minWidth = Math.Max(2, value); if (width < minWidth) width = minWidth; Changed(); } }
		public int MaxWidth { get { return maxWidth; } set { maxWidth = value; if (width > maxWidth) width = maxWidth; Changed(); } }

		/// <summary>Position among the visible columns.</summary>
		public int VisibleIndex
		{
			get { return grid == null ? visibleIndex : grid.GetVisibleIndex(this); }
			set { visibleIndex = value; if (grid != null) grid.SetVisibleIndex(this, value); }
		}

		public override bool ReadOnly { get { return base.ReadOnly; } set { base.ReadOnly = value; Changed(); } }

		public string FormatSpecifier { get { return format; } set { format = value; Changed(); } }

		public HorizontalAlignment HorizontalAlignment { get { return alignment; } set { alignment = value; alignmentSet = true; Changed(); } }
		internal bool AlignmentSet { get { return alignmentSet; } }

		public bool CanBeSorted { get { return canBeSorted; } set { canBeSorted = value; Changed(); } }
		/// <summary>
		/// This value is stored only and has no effect, because this stub never groups rows. Xceed
		/// Grid uses it to allow or refuse grouping by this column.
		/// </summary>
		public bool CanBeGrouped { get; set; } = true;
		/// <summary>
		/// This comparer is stored only and is never called. Sorting here goes through the
		/// DataView's Sort string or the inner DataGridView's own comparison of cell values. Xceed
		/// Grid compares the column's values with this comparer when it sorts by the column.
		/// </summary>
		public System.Collections.IComparer DataComparer { get; set; }

		public SortDirection SortDirection
		{
			get { return sortDirection; }
			set { if (grid != null) grid.SortBy(this, value); else sortDirection = value; }
		}

		internal void SetSortDirection(SortDirection d) { sortDirection = d; }

		public void ResetSortDirection() { SortDirection = SortDirection.None; }

		public object CellEditor { get { return cellEditor; } set { cellEditor = value; if (grid != null) grid.RebuildColumns(); } }
		public object CellViewer { get; set; }

		/// <summary>The width that shows the title and every value in full.</summary>
		public int GetFittedWidth() { return grid == null ? width : grid.GetFittedWidth(this); }

		public void ResetWidth() { Width = defaultWidth; }

		internal override void Changed() { if (grid != null) grid.ApplyColumn(this); }
	}
}
