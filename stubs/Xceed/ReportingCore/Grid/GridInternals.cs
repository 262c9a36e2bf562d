/*
 * Stand-in for the parts of Xceed Grid for .NET that only its reporting uses: group nodes,
 * summary, group-manager and spacer rows, the check-box viewer, and the reporting members of the
 * grid's elements (report styles, group tree, visible-column order, display text), given to the
 * Xceed.Grid stand-in's types as extension members. The Xceed.Grid stand-in does not group rows,
 * so every grid's group tree is its root node alone (level -1, no sub-groups), and it has no
 * detail grids.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.CompilerServices;
using Xceed.Grid.Collections;
using Xceed.Grid.Reporting;

namespace Xceed.Grid
{
	/// <summary>A node of the group tree: a group, or the grid itself as root.</summary>
	public class GroupBase : GridElement
	{
		private readonly ReadOnlyGroupList m_groups = new ReadOnlyGroupList();
		private GroupReportStyle m_reportStyle;

		internal GroupBase( GroupBase parentGroup, int level ) { this.ParentGroup = parentGroup; this.Level = level; }

		public GroupBase ParentGroup { get; private set; }
		/// <summary>Depth in the tree; the root is -1, top-level groups 0.</summary>
		public int Level { get; private set; }
		public ReadOnlyGroupList Groups { get { return m_groups; } }

		public GroupReportStyle ReportStyle
		{
			get { if( m_reportStyle == null ) m_reportStyle = new GroupReportStyle(); return m_reportStyle; }
			set { m_reportStyle = value; }
		}

		public bool IsReportStyleDefined { get { return m_reportStyle != null; } }

		internal GridElementReportStyle GetReportStyleCore() { return m_reportStyle; }
	}

	public class Group : GroupBase
	{
		internal Group( GroupBase parentGroup ) : base( parentGroup, parentGroup.Level + 1 ) { }
	}

	public class SummaryRow : CellRow
	{
		public string Text { get; set; }
		public string TextFormat { get; set; } = string.Empty;
	}

	public class SummaryCell : Cell
	{
		internal SummaryCell( CellRow row, Column column ) : base( row, column ) { }

		public string Title { get; set; }
		public string TitleFormat { get; set; } = string.Empty;
		public TitlePosition TitlePosition { get; set; }
		public StatFunction StatFunction { get; set; }
	}

	public class GroupManagerRow : CellRow
	{
		public string Title { get; set; }
	}

	public class SpacerRow : Row { }

	public enum ImageArea { None, Image, ImageFollowedByText, ImagePrecededByText }
	public enum ImageAutoSize { None, Points }
	public enum ViewerImageAlignment { Custom }
	public enum TitlePosition { Left, Right, Top, Bottom }
	public enum StatFunction { None }

	public class GridException : Exception
	{
		public GridException( string message ) : base( message ) { }
		public GridException( string message, Exception innerException ) : base( message, innerException ) { }
	}

	internal class GridInternalException : Exception
	{
		public GridInternalException() { }
		public GridInternalException( string message ) : base( message ) { }
	}

	public class DetailGridCollection : ReadOnlyCollectionBase
	{
		public DetailGrid this[ int index ] { get { return ( DetailGrid )this.InnerList[ index ]; } }
	}

	/// <summary>The title, variables and report style a grid's reports use.</summary>
	public class ReportSettings
	{
		public string Title { get; set; } = string.Empty;
		public System.Collections.Specialized.NameValueCollection CustomVariables { get; } = new System.Collections.Specialized.NameValueCollection();
		public GridControlReportStyle ReportStyle { get; set; } = new GridControlReportStyle();
	}

	/// <summary>The reporting members of the grid's elements.</summary>
	internal static class GridReportingExtensions
	{
		private static readonly ConditionalWeakTable<object, object> styles = new ConditionalWeakTable<object, object>();
		private static readonly ConditionalWeakTable<DetailGrid, GroupBase> roots = new ConditionalWeakTable<DetailGrid, GroupBase>();
		private static readonly ConditionalWeakTable<GridControl, ReportSettings> settings = new ConditionalWeakTable<GridControl, ReportSettings>();

		private static T Style<T>( object element ) where T : class, new() { return ( T )styles.GetValue( element, key => new T() ); }
		private static object DefinedStyle( object element ) { object style; return styles.TryGetValue( element, out style ) ? style : null; }

		extension( GridElement element )
		{
			public GridElementReportStyle ReportStyle { get { return Style<GridElementReportStyle>( element ); } }
			public bool IsReportStyleDefined { get { return DefinedStyle( element ) != null; } }
			public GridElementReportStyle GetReportStyleCore() { return DefinedStyle( element ) as GridElementReportStyle; }
		}

		extension( VisualGridElement element )
		{
			public VisualGridElementReportStyle ReportStyle { get { return Style<VisualGridElementReportStyle>( element ); } }
		}

		extension( Row row )
		{
			public RowReportStyle ReportStyle { get { return Style<RowReportStyle>( row ); } }
			/// <summary>The group holding the row: here always the root of its grid's group tree.</summary>
			public GroupBase ParentGroup { get { return row.ParentGrid == null ? null : row.ParentGrid.RootGroup; } }
		}

		extension( SummaryRow row )
		{
			public SummaryRowReportStyle ReportStyle { get { return Style<SummaryRowReportStyle>( row ); } }
		}

		extension( DataRow row )
		{
			public DetailGridCollection DetailGrids { get { return new DetailGridCollection(); } }
		}

		extension( Column column )
		{
			public ColumnReportStyle ReportStyle { get { return Style<ColumnReportStyle>( column ); } }
		}

		extension( Cell cell )
		{
			public VisualGridElementReportStyle ReportStyle { get { return Style<VisualGridElementReportStyle>( cell ); } }
			public IFormatProvider FormatProvider { get { return System.Globalization.CultureInfo.CurrentCulture; } }

			/// <summary>The cell's value as text, formatted by its own or its column's format specifier.</summary>
			public string GetDisplayText()
			{
				object value = cell.Value;
				if( value == null || value == DBNull.Value )
					return string.Empty;
				string format = !string.IsNullOrEmpty( cell.FormatSpecifier ) ? cell.FormatSpecifier : cell.ParentColumn.FormatSpecifier;
				IFormattable formattable = value as IFormattable;
				if( formattable != null && !string.IsNullOrEmpty( format ) )
					return formattable.ToString( format, System.Globalization.CultureInfo.CurrentCulture );
				return Convert.ToString( value, System.Globalization.CultureInfo.CurrentCulture );
			}
		}

		extension( DetailGrid grid )
		{
			public GridReportStyle ReportStyle { get { return grid.GridControl.ReportSettings.ReportStyle; } }
			public bool IsReportStyleDefined { get { return true; } }
			public GridElementReportStyle GetReportStyleCore() { return grid.GridControl.ReportSettings.ReportStyle; }
			internal GroupBase RootGroup { get { return roots.GetValue( grid, key => new GroupBase( null, -1 ) ); } }
			public ReadOnlyGroupList Groups { get { return grid.RootGroup.Groups; } }
		}

		extension( GridControl grid )
		{
			public ReportSettings ReportSettings { get { return settings.GetValue( grid, key => new ReportSettings() ); } }
		}

		extension( ColumnList columns )
		{
			/// <summary>The visible column at a place in the visible order, or null.</summary>
			public Column GetColumnAtVisibleIndex( int visibleIndex )
			{
				System.Collections.Generic.List<Column> visible = new System.Collections.Generic.List<Column>();
				foreach( Column column in columns )
					if( column.Visible )
						visible.Add( column );
				visible.Sort( ( a, b ) => a.VisibleIndex.CompareTo( b.VisibleIndex ) );
				return ( visibleIndex >= 0 && visibleIndex < visible.Count ) ? visible[ visibleIndex ] : null;
			}
		}

		extension( CellViewerManager viewer )
		{
			public CellViewerManagerReportStyle ReportStyle { get { return Style<CellViewerManagerReportStyle>( viewer ); } }
			public bool IsReportStyleDefined { get { return DefinedStyle( viewer ) != null; } }
			public Reporting.Margins TextPadding { get { return Reporting.Margins.Empty; } }
			public Reporting.Margins ImagePadding { get { return Reporting.Margins.Empty; } }
			public ImageArea ImageArea { get { return ImageArea.None; } }
			public ViewerImageAlignment ImageAlignment { get { return ViewerImageAlignment.Custom; } }
			public ImageStyle ImageStyle { get { return ImageStyle.Stretch; } }
			public bool PreserveImageAspectRatio { get { return true; } }
			public Size ImageSize { get { return Size.Empty; } }
			/// <summary>The image a viewer shows for a value: the value itself when it is one.</summary>
			public Image GetImage( object value ) { return value as Image; }
		}
	}
}

namespace Xceed.Grid.Viewers
{
	public class CheckBoxViewer : CellViewerManager { }
}

namespace Xceed.Grid.Collections
{
	public class ReadOnlyGroupList : ReadOnlyCollectionBase
	{
		public Group this[ int index ] { get { return ( Group )this.InnerList[ index ]; } }
	}
}
