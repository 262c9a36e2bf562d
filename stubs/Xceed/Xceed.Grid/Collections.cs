/*
 * Stand-in for Xceed Grid for .NET: the row, column and cell collections (Xceed.Grid.Collections),
 * views over the GridControl's hosted DataGridView.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Xceed.Grid.Collections
{
	/// <summary>The grid's columns in the order they were added; looked up by field name or index.</summary>
	public class ColumnList : IEnumerable
	{
		private readonly GridControl grid;
		internal readonly List<Column> items = new List<Column>();

		internal ColumnList(GridControl grid) { this.grid = grid; }

		public int Count { get { return items.Count; } }

		public Column this[int index] { get { return items[index]; } }

		/// <summary>The column with this field name, or null.</summary>
		public Column this[string fieldName]
		{
			get
			{
				foreach (Column c in items)
					if (string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase))
						return c;
				return null;
			}
		}

		public int IndexOf(string fieldName)
		{
			Column c = this[fieldName];
			return c == null ? -1 : items.IndexOf(c);
		}

		public int Add(Column column)
		{
			grid.AddColumn(column);
			return items.Count - 1;
		}

		public IEnumerator GetEnumerator() { return items.ToArray().GetEnumerator(); }
	}

	/// <summary>The cells of a row, one per grid column.</summary>
	public class CellList : IEnumerable
	{
		private readonly CellRow row;

		internal CellList(CellRow row) { this.row = row; }

		public int Count { get { return row.CellsInternal().Count; } }

		public Cell this[int index] { get { return row.CellsInternal()[index]; } }

		public Cell this[string fieldName]
		{
			get
			{
				foreach (Cell c in row.CellsInternal())
					if (string.Equals(c.ParentColumn.FieldName, fieldName, StringComparison.OrdinalIgnoreCase))
						return c;
				return row.DetachedCell(fieldName);
			}
		}

		public IEnumerator GetEnumerator() { return row.CellsInternal().GetEnumerator(); }
	}

	/// <summary>The selected rows; adding a row selects it, clearing unselects all.</summary>
	public class ReadOnlyRowList : IEnumerable
	{
		private readonly GridControl grid;

		internal ReadOnlyRowList(GridControl grid) { this.grid = grid; }

		internal virtual List<Row> Rows() { return grid.SelectedRowsInternal(); }

		public int Count { get { return Rows().Count; } }

		public Row this[int index] { get { return Rows()[index]; } }

		public void Add(Row row) { grid.SelectRow(row, true); }

		public void Clear() { grid.ClearSelection(); }

		public IEnumerator GetEnumerator() { return Rows().GetEnumerator(); }
	}

	/// <summary>The data rows of the grid in display order.</summary>
	public class ReadOnlyDataRowList : IEnumerable
	{
		private readonly GridControl grid;

		internal ReadOnlyDataRowList(GridControl grid) { this.grid = grid; }

		public int Count { get { return grid.DataRowsInternal().Count; } }

		public DataRow this[int index] { get { return grid.DataRowsInternal()[index]; } }

		/// <summary>Adds a row (to the data source when bound); values are kept on EndEdit.</summary>
		public DataRow AddNew() { return grid.AddNewRow(); }

		public void Remove(DataRow row) { row.Remove(); }

		public void Clear() { grid.ClearDataRows(); }

		public IEnumerator GetEnumerator() { return grid.DataRowsInternal().GetEnumerator(); }
	}

	/// <summary>Fixed header or footer rows.</summary>
	public class RowList : IEnumerable
	{
		private readonly GridControl grid;
		private readonly bool footer;
		internal readonly List<Row> items = new List<Row>();

		internal RowList(GridControl grid, bool footer) { this.grid = grid; this.footer = footer; }

		public int Count { get { return items.Count; } }

		public Row this[int index] { get { return items[index]; } }

		public int Add(Row row)
		{
			items.Add(row);
			row.Attach(grid);
			grid.FixedRowsChanged(footer);
			return items.Count - 1;
		}

		public void AddRange(Row[] rows)
		{
			foreach (Row r in rows)
			{
				items.Add(r);
				r.Attach(grid);
			}
			grid.FixedRowsChanged(footer);
		}

		internal bool Remove(Row row)
		{
			bool removed = items.Remove(row);
			if (removed)
				grid.FixedRowsChanged(footer);
			return removed;
		}

		public void Clear()
		{
			items.Clear();
			grid.FixedRowsChanged(footer);
		}

		public IEnumerator GetEnumerator() { return items.ToArray().GetEnumerator(); }
	}

	/// <summary>The columns the rows are sorted by.</summary>
	public class SortedColumnList
	{
		private readonly GridControl grid;

		internal SortedColumnList(GridControl grid) { this.grid = grid; }

		public void Add(string fieldName, bool ascending)
		{
			Column c = grid.Columns[fieldName];
			if (c != null)
				c.SortDirection = ascending ? SortDirection.Ascending : SortDirection.Descending;
		}

		public void Clear() { grid.ClearSort(); }
	}
}
