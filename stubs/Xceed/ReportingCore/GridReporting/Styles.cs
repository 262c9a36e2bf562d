/*
 * Stand-in for the report-style classes of Xceed Grid for .NET (Xceed.Grid.Reporting): each
 * setting with its Is...Defined flag, which turns true once the setting is assigned, plus the
 * report line, grid line, margins and the enums Xceed.Grid.Reporting reads.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Xceed.Grid;
using Xceed.Reporting.Paper;
using Image = System.Drawing.Image;

namespace Xceed.Grid.Reporting
{
	public enum PageBreak { None, Before, After, BeforeAndAfter, BeforePrevious, AfterPrevious }
	public enum RowLocation { Header, Body, Footer, Group }
	public enum RowHeightExpansion { None, Limited, Forced }
	public enum ReportLineThickness { None, Thin, Medium, Thick }

	public class GridElementReportStyle
	{
		private Color m_backColor;
		private bool m_backColorDefined;
		public Color BackColor { get { return this.m_backColor; } set { this.m_backColor = value; this.m_backColorDefined = true; } }
		public bool IsBackColorDefined { get { return this.m_backColorDefined; } }

		private bool m_clipPartialLine;
		private bool m_clipPartialLineDefined;
		public bool ClipPartialLine { get { return this.m_clipPartialLine; } set { this.m_clipPartialLine = value; this.m_clipPartialLineDefined = true; } }
		public bool IsClipPartialLineDefined { get { return this.m_clipPartialLineDefined; } }

		private Font m_font;
		private bool m_fontDefined;
		public Font Font { get { return this.m_font; } set { this.m_font = value; this.m_fontDefined = true; } }
		public bool IsFontDefined { get { return this.m_fontDefined; } }

		private Color m_foreColor;
		private bool m_foreColorDefined;
		public Color ForeColor { get { return this.m_foreColor; } set { this.m_foreColor = value; this.m_foreColorDefined = true; } }
		public bool IsForeColorDefined { get { return this.m_foreColorDefined; } }

		private HorizontalAlignment m_horizontalAlignment = HorizontalAlignment.Default;
		private bool m_horizontalAlignmentDefined;
		public HorizontalAlignment HorizontalAlignment { get { return this.m_horizontalAlignment; } set { this.m_horizontalAlignment = value; this.m_horizontalAlignmentDefined = true; } }
		public bool IsHorizontalAlignmentDefined { get { return this.m_horizontalAlignmentDefined; } }

		private StringTrimming m_trimming = StringTrimming.EllipsisCharacter;
		private bool m_trimmingDefined;
		public StringTrimming Trimming { get { return this.m_trimming; } set { this.m_trimming = value; this.m_trimmingDefined = true; } }
		public bool IsTrimmingDefined { get { return this.m_trimmingDefined; } }

		private VerticalAlignment m_verticalAlignment = VerticalAlignment.Default;
		private bool m_verticalAlignmentDefined;
		public VerticalAlignment VerticalAlignment { get { return this.m_verticalAlignment; } set { this.m_verticalAlignment = value; this.m_verticalAlignmentDefined = true; } }
		public bool IsVerticalAlignmentDefined { get { return this.m_verticalAlignmentDefined; } }

		private bool m_visible = true;
		private bool m_visibleDefined;
		public bool Visible { get { return this.m_visible; } set { this.m_visible = value; this.m_visibleDefined = true; } }
		public bool IsVisibleDefined { get { return this.m_visibleDefined; } }

		private bool m_wordWrap;
		private bool m_wordWrapDefined;
		public bool WordWrap { get { return this.m_wordWrap; } set { this.m_wordWrap = value; this.m_wordWrapDefined = true; } }
		public bool IsWordWrapDefined { get { return this.m_wordWrapDefined; } }
	}

	public class VisualGridElementReportStyle : GridElementReportStyle
	{
		private Image m_backgroundImage;
		private bool m_backgroundImageDefined;
		public Image BackgroundImage { get { return this.m_backgroundImage; } set { this.m_backgroundImage = value; this.m_backgroundImageDefined = true; } }
		public bool IsBackgroundImageDefined { get { return this.m_backgroundImageDefined; } }

		private ContentAlignment m_backgroundImageAlignment = ContentAlignment.TopLeft;
		private bool m_backgroundImageAlignmentDefined;
		public ContentAlignment BackgroundImageAlignment { get { return this.m_backgroundImageAlignment; } set { this.m_backgroundImageAlignment = value; this.m_backgroundImageAlignmentDefined = true; } }
		public bool IsBackgroundImageAlignmentDefined { get { return this.m_backgroundImageAlignmentDefined; } }

		private ImageStyle m_backgroundImageStyle = ImageStyle.Stretch;
		private bool m_backgroundImageStyleDefined;
		public ImageStyle BackgroundImageStyle { get { return this.m_backgroundImageStyle; } set { this.m_backgroundImageStyle = value; this.m_backgroundImageStyleDefined = true; } }
		public bool IsBackgroundImageStyleDefined { get { return this.m_backgroundImageStyleDefined; } }
	}

	public class RowReportStyle : VisualGridElementReportStyle
	{
		private bool m_indented;
		private bool m_indentedDefined;
		public bool Indented { get { return this.m_indented; } set { this.m_indented = value; this.m_indentedDefined = true; } }
		public bool IsIndentedDefined { get { return this.m_indentedDefined; } }

		private int m_rowHeight;
		private bool m_rowHeightDefined;
		public int RowHeight { get { return this.m_rowHeight; } set { this.m_rowHeight = value; this.m_rowHeightDefined = true; } }
		public bool IsRowHeightDefined { get { return this.m_rowHeightDefined; } }

		private int m_rowHeightExpansionLimit;
		private bool m_rowHeightExpansionLimitDefined;
		public int RowHeightExpansionLimit { get { return this.m_rowHeightExpansionLimit; } set { this.m_rowHeightExpansionLimit = value; this.m_rowHeightExpansionLimitDefined = true; } }
		public bool IsRowHeightExpansionLimitDefined { get { return this.m_rowHeightExpansionLimitDefined; } }

		private RowHeightExpansion m_rowHeightExpansion;
		private bool m_rowHeightExpansionDefined;
		public RowHeightExpansion RowHeightExpansion { get { return this.m_rowHeightExpansion; } set { this.m_rowHeightExpansion = value; this.m_rowHeightExpansionDefined = true; } }
		public bool IsRowHeightExpansionDefined { get { return this.m_rowHeightExpansionDefined; } }

		private PageBreak m_pageBreak;
		private bool m_pageBreakDefined;
		public PageBreak PageBreak { get { return this.m_pageBreak; } set { this.m_pageBreak = value; this.m_pageBreakDefined = true; } }
		public bool IsPageBreakDefined { get { return this.m_pageBreakDefined; } }

		private bool m_repeatOnEachPage;
		private bool m_repeatOnEachPageDefined;
		public bool RepeatOnEachPage { get { return this.m_repeatOnEachPage; } set { this.m_repeatOnEachPage = value; this.m_repeatOnEachPageDefined = true; } }
		public bool IsRepeatOnEachPageDefined { get { return this.m_repeatOnEachPageDefined; } }

		private bool m_visibleWhenCollapsed;
		private bool m_visibleWhenCollapsedDefined;
		public bool VisibleWhenCollapsed { get { return this.m_visibleWhenCollapsed; } set { this.m_visibleWhenCollapsed = value; this.m_visibleWhenCollapsedDefined = true; } }
		public bool IsVisibleWhenCollapsedDefined { get { return this.m_visibleWhenCollapsedDefined; } }

		private int m_topMargin;
		private bool m_topMarginDefined;
		public int TopMargin { get { return this.m_topMargin; } set { this.m_topMargin = value; this.m_topMarginDefined = true; } }
		public bool IsTopMarginDefined { get { return this.m_topMarginDefined; } }

		private int m_bottomMargin;
		private bool m_bottomMarginDefined;
		public int BottomMargin { get { return this.m_bottomMargin; } set { this.m_bottomMargin = value; this.m_bottomMarginDefined = true; } }
		public bool IsBottomMarginDefined { get { return this.m_bottomMarginDefined; } }

		private ReportLine m_topBorder = new ReportLine();
		private bool m_topBorderDefined;
		public ReportLine TopBorder { get { return this.m_topBorder; } set { this.m_topBorder = value; this.m_topBorderDefined = true; } }
		public bool IsTopBorderDefined { get { return this.m_topBorderDefined; } }

		private ReportLine m_bottomBorder = new ReportLine();
		private bool m_bottomBorderDefined;
		public ReportLine BottomBorder { get { return this.m_bottomBorder; } set { this.m_bottomBorder = value; this.m_bottomBorderDefined = true; } }
		public bool IsBottomBorderDefined { get { return this.m_bottomBorderDefined; } }
	}

	public class SummaryRowReportStyle : RowReportStyle
	{
		private ReportLine m_statFieldTopBorder = new ReportLine();
		private bool m_statFieldTopBorderDefined;
		public ReportLine StatFieldTopBorder { get { return this.m_statFieldTopBorder; } set { this.m_statFieldTopBorder = value; this.m_statFieldTopBorderDefined = true; } }
		public bool IsStatFieldTopBorderDefined { get { return this.m_statFieldTopBorderDefined; } }

		private ReportLine m_statFieldBottomBorder = new ReportLine();
		private bool m_statFieldBottomBorderDefined;
		public ReportLine StatFieldBottomBorder { get { return this.m_statFieldBottomBorder; } set { this.m_statFieldBottomBorder = value; this.m_statFieldBottomBorderDefined = true; } }
		public bool IsStatFieldBottomBorderDefined { get { return this.m_statFieldBottomBorderDefined; } }
	}

	public class ColumnReportStyle : VisualGridElementReportStyle
	{
		private int m_width;
		private bool m_widthDefined;
		public int Width { get { return this.m_width; } set { this.m_width = value; this.m_widthDefined = true; } }
		public bool IsWidthDefined { get { return this.m_widthDefined; } }
	}

	public class GroupReportStyle : VisualGridElementReportStyle
	{
		private ReportLine m_topBorder = new ReportLine();
		private bool m_topBorderDefined;
		public ReportLine TopBorder { get { return this.m_topBorder; } set { this.m_topBorder = value; this.m_topBorderDefined = true; } }
		public bool IsTopBorderDefined { get { return this.m_topBorderDefined; } }

		private ReportLine m_bottomBorder = new ReportLine();
		private bool m_bottomBorderDefined;
		public ReportLine BottomBorder { get { return this.m_bottomBorder; } set { this.m_bottomBorder = value; this.m_bottomBorderDefined = true; } }
		public bool IsBottomBorderDefined { get { return this.m_bottomBorderDefined; } }

		private bool m_collapsed;
		private bool m_collapsedDefined;
		public bool Collapsed { get { return this.m_collapsed; } set { this.m_collapsed = value; this.m_collapsedDefined = true; } }
		public bool IsCollapsedDefined { get { return this.m_collapsedDefined; } }

		private bool m_keepTogether;
		private bool m_keepTogetherDefined;
		public bool KeepTogether { get { return this.m_keepTogether; } set { this.m_keepTogether = value; this.m_keepTogetherDefined = true; } }
		public bool IsKeepTogetherDefined { get { return this.m_keepTogetherDefined; } }

		private PageBreak m_pageBreak;
		private bool m_pageBreakDefined;
		public PageBreak PageBreak { get { return this.m_pageBreak; } set { this.m_pageBreak = value; this.m_pageBreakDefined = true; } }
		public bool IsPageBreakDefined { get { return this.m_pageBreakDefined; } }

		private int m_sideMarginWidth;
		private bool m_sideMarginWidthDefined;
		public int SideMarginWidth { get { return this.m_sideMarginWidth; } set { this.m_sideMarginWidth = value; this.m_sideMarginWidthDefined = true; } }
		public bool IsSideMarginWidthDefined { get { return this.m_sideMarginWidthDefined; } }

		private int m_rowHeight;
		private bool m_rowHeightDefined;
		public int RowHeight { get { return this.m_rowHeight; } set { this.m_rowHeight = value; this.m_rowHeightDefined = true; } }
		public bool IsRowHeightDefined { get { return this.m_rowHeightDefined; } }

		private int m_rowHeightExpansionLimit;
		private bool m_rowHeightExpansionLimitDefined;
		public int RowHeightExpansionLimit { get { return this.m_rowHeightExpansionLimit; } set { this.m_rowHeightExpansionLimit = value; this.m_rowHeightExpansionLimitDefined = true; } }
		public bool IsRowHeightExpansionLimitDefined { get { return this.m_rowHeightExpansionLimitDefined; } }

		private RowHeightExpansion m_rowHeightExpansion;
		private bool m_rowHeightExpansionDefined;
		public RowHeightExpansion RowHeightExpansion { get { return this.m_rowHeightExpansion; } set { this.m_rowHeightExpansion = value; this.m_rowHeightExpansionDefined = true; } }
		public bool IsRowHeightExpansionDefined { get { return this.m_rowHeightExpansionDefined; } }

		private int m_topMargin;
		private bool m_topMarginDefined;
		public int TopMargin { get { return this.m_topMargin; } set { this.m_topMargin = value; this.m_topMarginDefined = true; } }
		public bool IsTopMarginDefined { get { return this.m_topMarginDefined; } }

		private int m_bottomMargin;
		private bool m_bottomMarginDefined;
		public int BottomMargin { get { return this.m_bottomMargin; } set { this.m_bottomMargin = value; this.m_bottomMarginDefined = true; } }
		public bool IsBottomMarginDefined { get { return this.m_bottomMarginDefined; } }

		private RowReportStyle m_groupManagerRow = new RowReportStyle();
		private bool m_groupManagerRowDefined;
		public RowReportStyle GroupManagerRow { get { return this.m_groupManagerRow; } set { this.m_groupManagerRow = value; this.m_groupManagerRowDefined = true; } }
		public bool IsGroupManagerRowDefined { get { return this.m_groupManagerRowDefined; } }

		private SummaryRowReportStyle m_summaryRow = new SummaryRowReportStyle();
		private bool m_summaryRowDefined;
		public SummaryRowReportStyle SummaryRow { get { return this.m_summaryRow; } set { this.m_summaryRow = value; this.m_summaryRowDefined = true; } }
		public bool IsSummaryRowDefined { get { return this.m_summaryRowDefined; } }

		private RowReportStyle m_headerRow = new RowReportStyle();
		private bool m_headerRowDefined;
		public RowReportStyle HeaderRow { get { return this.m_headerRow; } set { this.m_headerRow = value; this.m_headerRowDefined = true; } }
		public bool IsHeaderRowDefined { get { return this.m_headerRowDefined; } }

		private RowReportStyle m_footerRow = new RowReportStyle();
		private bool m_footerRowDefined;
		public RowReportStyle FooterRow { get { return this.m_footerRow; } set { this.m_footerRow = value; this.m_footerRowDefined = true; } }
		public bool IsFooterRowDefined { get { return this.m_footerRowDefined; } }
	}

	public class GridReportStyle : GroupReportStyle
	{
		private RowReportStyle m_columnManagerRow = new RowReportStyle();
		private bool m_columnManagerRowDefined;
		public RowReportStyle ColumnManagerRow { get { return this.m_columnManagerRow; } set { this.m_columnManagerRow = value; this.m_columnManagerRowDefined = true; } }
		public bool IsColumnManagerRowDefined { get { return this.m_columnManagerRowDefined; } }

		private readonly List<RowReportStyle> m_dataRows = new List<RowReportStyle> { new RowReportStyle() };
		private readonly List<GroupReportStyle> m_groupLevels = new List<GroupReportStyle>();
		private readonly List<GridReportStyle> m_detailGrids = new List<GridReportStyle>();

		/// <summary>Styles the data rows take in turn (row i takes DataRows[i % DataRowCount]).</summary>
		public IList<RowReportStyle> DataRows { get { return this.m_dataRows; } }
		public int DataRowCount { get { return this.m_dataRows.Count; } }
		public IList<GroupReportStyle> GroupLevels { get { return this.m_groupLevels; } }
		public int GroupLevelCount { get { return this.m_groupLevels.Count; } }
		public IList<GridReportStyle> DetailGrids { get { return this.m_detailGrids; } }
		public int DetailGridCount { get { return this.m_detailGrids.Count; } }
	}

	public class CellViewerManagerReportStyle
	{
		private Margins m_textPadding;
		private bool m_textPaddingDefined;
		public Margins TextPadding { get { return this.m_textPadding; } set { this.m_textPadding = value; this.m_textPaddingDefined = true; } }
		public bool IsTextPaddingDefined { get { return this.m_textPaddingDefined; } }

		private Margins m_imagePadding;
		private bool m_imagePaddingDefined;
		public Margins ImagePadding { get { return this.m_imagePadding; } set { this.m_imagePadding = value; this.m_imagePaddingDefined = true; } }
		public bool IsImagePaddingDefined { get { return this.m_imagePaddingDefined; } }

		private ImageAutoSize m_imageAutoSize;
		private bool m_imageAutoSizeDefined;
		public ImageAutoSize ImageAutoSize { get { return this.m_imageAutoSize; } set { this.m_imageAutoSize = value; this.m_imageAutoSizeDefined = true; } }
		public bool IsImageAutoSizeDefined { get { return this.m_imageAutoSizeDefined; } }

		private ViewerImageAlignment m_imageAlignment;
		private bool m_imageAlignmentDefined;
		public ViewerImageAlignment ImageAlignment { get { return this.m_imageAlignment; } set { this.m_imageAlignment = value; this.m_imageAlignmentDefined = true; } }
		public bool IsImageAlignmentDefined { get { return this.m_imageAlignmentDefined; } }

		private ImageArea m_imageArea;
		private bool m_imageAreaDefined;
		public ImageArea ImageArea { get { return this.m_imageArea; } set { this.m_imageArea = value; this.m_imageAreaDefined = true; } }
		public bool IsImageAreaDefined { get { return this.m_imageAreaDefined; } }

		private ImageStyle m_imageStyle;
		private bool m_imageStyleDefined;
		public ImageStyle ImageStyle { get { return this.m_imageStyle; } set { this.m_imageStyle = value; this.m_imageStyleDefined = true; } }
		public bool IsImageStyleDefined { get { return this.m_imageStyleDefined; } }

		private bool m_preserveImageAspectRatio;
		private bool m_preserveImageAspectRatioDefined;
		public bool PreserveImageAspectRatio { get { return this.m_preserveImageAspectRatio; } set { this.m_preserveImageAspectRatio = value; this.m_preserveImageAspectRatioDefined = true; } }
		public bool IsPreserveImageAspectRatioDefined { get { return this.m_preserveImageAspectRatioDefined; } }

		private Size m_imageSize;
		private bool m_imageSizeDefined;
		public Size ImageSize { get { return this.m_imageSize; } set { this.m_imageSize = value; this.m_imageSizeDefined = true; } }
		public bool IsImageSizeDefined { get { return this.m_imageSizeDefined; } }
	}

	public class ReportLine
	{
		private DashStyle m_dashStyle;
		private bool m_dashStyleDefined;
		public DashStyle DashStyle { get { return this.m_dashStyle; } set { this.m_dashStyle = value; this.m_dashStyleDefined = true; } }
		public bool IsDashStyleDefined { get { return this.m_dashStyleDefined; } }

		private Color m_foreColor;
		private bool m_foreColorDefined;
		public Color ForeColor { get { return this.m_foreColor; } set { this.m_foreColor = value; this.m_foreColorDefined = true; } }
		public bool IsForeColorDefined { get { return this.m_foreColorDefined; } }

		private ReportLineThickness m_thickness = ReportLineThickness.None;
		private bool m_thicknessDefined;
		public ReportLineThickness Thickness { get { return this.m_thickness; } set { this.m_thickness = value; this.m_thicknessDefined = true; } }
		public bool IsThicknessDefined { get { return this.m_thicknessDefined; } }
	}

	/// <summary>The grid control's style: the grid style a style sheet holds.</summary>
	public class GridControlReportStyle : GridReportStyle
	{
		public GridControlReportStyle() { }
	}

	/// <summary>Spacing inside a cell, in grid pixels.</summary>
	public struct Margins
	{
		public int Left, Right, Top, Bottom;

		public static readonly Margins Empty = new Margins();

		public Margins( int left, int right, int top, int bottom ) { this.Left = left; this.Right = right; this.Top = top; this.Bottom = bottom; }

		public bool IsEmpty { get { return this.Left == 0 && this.Right == 0 && this.Top == 0 && this.Bottom == 0; } }

		public static implicit operator Margins( System.Drawing.Printing.Margins margins )
		{
			return margins == null ? Empty : new Margins( margins.Left, margins.Right, margins.Top, margins.Bottom );
		}

		public static implicit operator System.Drawing.Printing.Margins( Margins margins )
		{
			return new System.Drawing.Printing.Margins( margins.Left, margins.Right, margins.Top, margins.Bottom );
		}
	}

	/// <summary>A report line turned into a drawable element: its pen, height and whether it is doubled.</summary>
	internal class GridLine : Element
	{
		public Pen Pen;
		public bool Double;
		public float DoubleGap;
		public float Height;

		public GridLine( ReportLine reportLine )
		{
			float width = reportLine.Thickness == ReportLineThickness.Thick ? 3f : reportLine.Thickness == ReportLineThickness.Medium ? 2f : 1f;
			this.Pen = new Pen( reportLine.IsForeColorDefined ? reportLine.ForeColor : Color.Black, width );
			if( reportLine.IsDashStyleDefined )
				this.Pen.DashStyle = reportLine.DashStyle;
			this.Double = false;
			this.DoubleGap = 0f;
			this.Height = reportLine.Thickness == ReportLineThickness.None ? 0f : width;
		}
	}

	public class GenerateReportProgressionEventArgs : EventArgs
	{
		public GenerateReportProgressionEventArgs( GenerateReportStatus status, int pageNumber, bool isPageCountKnown )
		{
			this.Status = status; this.PageNumber = pageNumber; this.IsPageCountKnown = isPageCountKnown;
		}
		public GenerateReportStatus Status { get; private set; }
		public int PageNumber { get; private set; }
		public bool IsPageCountKnown { get; private set; }
		public bool Cancel { get; set; }
	}
}

namespace Xceed.Grid.Reporting.Design
{
	[AttributeUsage( AttributeTargets.All )]
	public class EndUserDisplayNameAttribute : Attribute { public EndUserDisplayNameAttribute( string name ) { this.Name = name; } public string Name; }

	[AttributeUsage( AttributeTargets.All )]
	public class EndUserBrowsableAttribute : Attribute { public EndUserBrowsableAttribute( bool browsable ) { this.Browsable = browsable; } public bool Browsable; }

	/// <summary>A property seen by an end user: shown under its EndUserDisplayName.</summary>
	internal class EndUserPropertyDescriptor : System.ComponentModel.PropertyDescriptor
	{
		private readonly System.ComponentModel.PropertyDescriptor m_property;

		public EndUserPropertyDescriptor( System.ComponentModel.PropertyDescriptor property ) : base( property ) { m_property = property; }

		public override string DisplayName
		{
			get
			{
				EndUserDisplayNameAttribute name = ( EndUserDisplayNameAttribute )m_property.Attributes[ typeof( EndUserDisplayNameAttribute ) ];
				return name != null ? name.Name : m_property.DisplayName;
			}
		}

		public override Type ComponentType { get { return m_property.ComponentType; } }
		public override bool IsReadOnly { get { return m_property.IsReadOnly; } }
		public override Type PropertyType { get { return m_property.PropertyType; } }
		public override bool CanResetValue( object component ) { return m_property.CanResetValue( component ); }
		public override object GetValue( object component ) { return m_property.GetValue( component ); }
		public override void ResetValue( object component ) { m_property.ResetValue( component ); }
		public override void SetValue( object component, object value ) { m_property.SetValue( component, value ); }
		public override bool ShouldSerializeValue( object component ) { return m_property.ShouldSerializeValue( component ); }
	}

	internal class ReportLineConverter : System.ComponentModel.ExpandableObjectConverter { }
}
