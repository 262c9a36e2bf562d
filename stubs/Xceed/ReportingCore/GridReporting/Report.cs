/*
 * Stand-in for the public Xceed.Grid.Reporting.Report class of Xceed Grid for .NET: it turns a
 * GridControl into a paper report through Xceed.Grid.Reporting's element creators (PropertyManager,
 * RowCreatorExpression, ReportVerticalGroup, InternalReport) and hands it to Xceed.Grid.Reporting's render engine.
 * Style defaults, unit conversion (grid pixels to hundredths of an inch), progress and
 * variable-text events are kept here, as Xceed.Grid.Reporting reads them.
 */
using System;
using System.Collections;
using System.Drawing;
using Xceed.Grid;
using Xceed.Reporting.Paper;
using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Grid.Reporting
{
	public class Report
	{
		internal class LabelRenderer : Xceed.Reporting.Paper.Render.LabelRenderer { public LabelRenderer( Label label ) : base( label ) { } }
		internal class MultiLineLabelRenderer : Xceed.Reporting.Paper.Render.LabelRenderer { public MultiLineLabelRenderer( Label label ) : base( label ) { } }

		#region Defaults

		public static readonly GridReportStyle GridReportStyleDefaults = new GridReportStyle();
		public static readonly GroupReportStyle GroupReportStyleDefaults = CreateGroupDefaults();
		public static readonly RowReportStyle RowReportStyleDefaults = CreateRowDefaults();
		public static readonly Font DefaultFont = new Font( FontFamily.GenericSansSerif, 8.25f );

		private static GroupReportStyle CreateGroupDefaults()
		{
			GroupReportStyle style = new GroupReportStyle();
			style.SideMarginWidth = 20;
			return style;
		}

		private static RowReportStyle CreateRowDefaults()
		{
			RowReportStyle style = new RowReportStyle();
			style.WordWrap = false;
			style.ClipPartialLine = true;
			style.RowHeightExpansion = RowHeightExpansion.None;
			return style;
		}

		/// <summary>Grid pixels (96 a inch) to report units (100 an inch).</summary>
		internal static float ConvertWidth( int pixels ) { return pixels * 100f / 96f; }
		internal static float ConvertHeight( int pixels ) { return pixels * 100f / 96f; }

		#endregion

		private readonly GridControl m_gridControl;
		private int m_totalPages;

		public Report( GridControl gridControl )
		{
			if( gridControl == null )
				throw new ArgumentNullException( "gridControl" );
			m_gridControl = gridControl;
		}

		public GridControl GridControl { get { return m_gridControl; } }

		/// <summary>Whether the page count is worked out first, for "page n of m" texts.</summary>
		public bool CalculateTotalPages { get; set; }

		public int TotalPages { get { return m_totalPages; } }

		public event GenerateReportProgressionEventHandler GenerateReportProgression;
		public event QueryVariableTextEventHandler QueryVariableText;

		internal void InvokeQueryVariableText( QueryVariableTextEventArgs e )
		{
			if( this.QueryVariableText != null )
				this.QueryVariableText( this, e );
		}

		/// <summary>Reports progress; returns whether the handler asked to cancel.</summary>
		internal bool ReportRowProgression( GenerateReportStatus status, int pageNumber, bool isCurrentPageInfinite )
		{
			m_totalPages = Math.Max( m_totalPages, pageNumber );
			if( this.GenerateReportProgression == null )
				return false;
			GenerateReportProgressionEventArgs e = new GenerateReportProgressionEventArgs( status, pageNumber, !isCurrentPageInfinite );
			this.GenerateReportProgression( this, e );
			return e.Cancel;
		}

		internal static void OnKeepTogetherFailed( GroupAreaResults sender, KeepTogetherEventArgs eventArgs )
		{
			// A group that does not fit on one page is split over pages rather than dropped.
			eventArgs.KeptTogether = false;
		}

		/// <summary>A layer holding a background image, sized to the given height (-1: the row's).</summary>
		internal static Layer CreateImageLayer( System.Drawing.Image image, ImageStyle imageStyle, ContentAlignment alignment, int width, int height, bool favorPhysicalSize )
		{
			Xceed.Reporting.Paper.Image element = new Xceed.Reporting.Paper.Image( image, ImageSizing.Flexible );
			element.Weight = 0;
			if( height >= 0 )
				element.SizeLimitOverrides.FixedHeight = ConvertHeight( height );
			if( width >= 0 )
				element.Width = ConvertWidth( width );
			return new Layer( element, false, favorPhysicalSize );
		}

		/// <summary>Puts the grid's background colour behind a group of elements.</summary>
		internal static void ApplyGridBackground( BorderCollection borders, PropertyManager properties )
		{
			object backColor = properties.GetValue( RowLocation.Body, PropertyManager.BackColor );
			if( backColor is Color && ( ( Color )backColor ).A != 0 )
				borders.Add( new Layer( new Fill( ( Color )backColor ), true ) );
		}

		/// <summary>
		/// Fills a group's elements with the grid's rows: header rows, data rows and footer rows,
		/// each list repeated row by row: a ReportRow whose cells a RowCreatorExpression makes for
		/// the row an IndexForExpression points at.
		/// </summary>
		internal void PopulateGroup( Element containingElement, DetailGrid detailGrid, ElementCollection elements, PropertyManager properties, bool isRoot )
		{
			GridControl grid = detailGrid.GridControl;
			AddRows( elements, ToList( grid.FixedHeaderRows ), RowLocation.Header, properties );
			AddRows( elements, ToList( grid.DataRows ), RowLocation.Body, properties );
			AddRows( elements, ToList( grid.FooterRows ), RowLocation.Footer, properties );
		}

		/// <summary>Fills a grid group's elements with its rows (the stand-in grid has no groups).</summary>
		internal void PopulateGroup( Element containingElement, Xceed.Grid.Group group, ElementCollection elements, PropertyManager properties, bool isRoot )
		{
		}

		private void AddRows( ElementCollection elements, IList rows, RowLocation location, PropertyManager properties )
		{
			if( rows.Count == 0 )
				return;
			IndexForExpression index = new IndexForExpression( rows.Count );
			ReportRow row = new ReportRow( this );
			row.ElementsExpression = new RowCreatorExpression( index, rows, this, location, properties );
			elements.Add( new RepeatElement( index, row ) );
		}

		private static IList ToList( IEnumerable rows )
		{
			ArrayList list = new ArrayList();
			foreach( object row in rows )
				list.Add( row );
			return list;
		}

		#region Generating

		/// <summary>Builds the report's single page: its root group filled from the grid.</summary>
		internal InternalReport CreateInternalReport()
		{
			PropertyManager properties = new PropertyManager( m_gridControl.ReportSettings.ReportStyle );
			ReportVerticalGroup root = new ReportVerticalGroup();
			ApplyGridBackground( root.Borders, properties );
			this.PopulateGroup( root, m_gridControl.Detail, root.Elements, properties, true );
			return new InternalReport( properties, new Xceed.Reporting.Paper.Page( root ) );
		}

		/// <summary>
		/// Lays the report out page by page on the given paper (hundredths of an inch) and hands
		/// each page to the exporter; returns the number of pages.
		/// </summary>
		internal int Generate( Exporter exporter, Rectangle pageBounds, Action<int> startPage, int maxPages )
		{
			InternalReport report = this.CreateInternalReport();
			GridReportEnvironment environment = new GridReportEnvironment( this );
			environment.IsExport = true;
			using( Bitmap bitmap = new Bitmap( 1, 1 ) )
			using( Graphics graphics = Graphics.FromImage( bitmap ) )
			{
				graphics.PageUnit = GraphicsUnit.Display;
				environment.MeasurementGraphics = graphics;
				environment.Graphics = graphics;
				environment.PageBounds = pageBounds;
				environment.MarginBounds = pageBounds;

				ReportRenderer renderer;
				int pages = 0;
				if( !Engine.SetupRender( environment, report, out renderer ) )
					return pages;
				try
				{
					Engine.ResetRender( environment, renderer );
					bool more = true;
					while( more && !environment.Cancel && pages < maxPages )
					{
						if( !Engine.PrepareRender( environment, renderer ) )
							break;
						environment.PageNumber = ++pages;
						if( startPage != null )
							startPage( pages );
						Engine.Export( exporter, environment, renderer );
						bool inconclusive = false;
						more = Engine.EndRender( environment, renderer, ref inconclusive );
					}
				}
				finally
				{
					Engine.CleanupRender( environment, renderer );
				}
				m_totalPages = pages;
				return pages;
			}
		}

		/// <summary>
		/// Exports the report to a PDF file on letter paper with half-inch margins, at most
		/// maxPages pages (a guard: a row taller than a page would never be placed).
		/// </summary>
		public void ExportToPdf( string fileName, int maxPages = 10 )
		{
			PdfExporter exporter = new PdfExporter();
			this.Generate( exporter, new Rectangle( 50, 50, 750, 1000 ), page => exporter.AddPage( 850, 1100 ), maxPages );
			exporter.SaveDocument( fileName );
		}

		#endregion
	}
}
