using System;
using System.Collections;
using Xceed.Grid;

namespace LORROLIO.Support.Tools
{
	/// <summary>
	/// Holds the column layout (order, width, visibility) of a grid, so that another grid with
	/// the same columns can be given the same layout.
	/// </summary>
	public class LORROLIOGrdColumnCollection : CollectionBase
	{
		private class ColumnLayout
		{
			public string FieldName;
			public int VisibleIndex;
			public int Width;
			public bool Visible;
		}

		public LORROLIOGrdColumnCollection()
		{
		}

		public void BuildFromGrid(GridControl grid)
		{
			InnerList.Clear();
			foreach (Column col in grid.Columns)
			{
				ColumnLayout layout = new ColumnLayout();
				layout.FieldName = col.FieldName;
				layout.VisibleIndex = col.VisibleIndex;
				layout.Width = col.Width;
				layout.Visible = col.Visible;
				InnerList.Add(layout);
			}
		}

		public void ApplyToGrid(GridControl grid)
		{
			foreach (ColumnLayout layout in InnerList)
			{
				if (grid.Columns.IndexOf(layout.FieldName) < 0)
					continue;
				Column col = grid.Columns[layout.FieldName];
				col.Visible = layout.Visible;
				col.Width = layout.Width;
				col.VisibleIndex = layout.VisibleIndex;
			}
		}
	}
}
