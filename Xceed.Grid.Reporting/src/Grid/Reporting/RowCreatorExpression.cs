/*
 * Builds the paper-report elements for one grid row during report setup, picking the row from a
 * shared row list at the current index of an index expression. EvaluateElementCollectionCore first
 * emits page breaks driven by the previous and current rows. It then merges the row's styles into
 * a per-row clone of the inherited property manager, and dispatches by row type to builders for
 * cell rows, summary rows, text rows, group manager rows and spacer rows. Cells become labels,
 * images or image-and-text groups through CreateCell and CreateElementFromCellViewer, with widths
 * from CalculateColumnWidth. m_currentRowProperties is shared working state that the per-column
 * builders overwrite and then restore before returning.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Data.SqlTypes;
using System.Drawing.Drawing2D;
using Xceed.Grid;
using Xceed.Grid.Collections;
using Xceed.Grid.Viewers;
using Xceed.Reporting.Paper;
using Xceed.Reporting.Paper.Render;
using Xceed.UI;
using Xceed.Utils.Collections;

using HorizontalAlignment = Xceed.Grid.HorizontalAlignment;
using VerticalAlignment = Xceed.Grid.VerticalAlignment;

namespace Xceed.Grid.Reporting
{
	/// <summary>
	/// Setup-time expression yielding the elements for the row at m_indexForExpression.Index in
	/// m_rowList. It writes the row-kind flags straight onto the PropertyManager handed to the
	/// constructor, so they stay set on that object after evaluation. All other style merging goes
	/// to m_currentRowProperties.
	/// </summary>
	internal class RowCreatorExpression : ElementCollectionExpression
	{
		/// <summary>
		/// Default-constructed style, read only for its ImageAutoSize when neither the viewer's
		/// report style nor anything else defines one.
		/// </summary>
		private static readonly CellViewerManagerReportStyle CellViewerManagerReportStyleDefaults = new CellViewerManagerReportStyle();

		private static readonly Type IListType = typeof(IList);
		private static readonly Type ByteArrayType = typeof(byte[]);
		/// <summary>
		/// Passed as the data type for titles, group titles and text rows, so their default
		/// horizontal alignment resolves to Left.
		/// </summary>
		private static readonly Type StringType = typeof(string);
		/// <summary>
		/// Compared with GetType() equality, so only an exact CheckBoxViewer gets checkbox
		/// rendering; a subclass takes the generic image path.
		/// </summary>
		private static readonly Type CheckBoxViewerType = typeof(CheckBoxViewer);

		/// <summary>
		/// Stores the given objects as they are; the index object is read again on every
		/// evaluation, so one instance can serve successive rows as that index advances.
		/// </summary>
		public RowCreatorExpression(
			IndexForExpression indexForExpression,
			IList rowList,
			Report report,
			RowLocation rowLocation,
			PropertyManager properties)
		{
			m_indexForExpression = indexForExpression;
			m_rowList = rowList;
			m_report = report;
			m_rowLocation = rowLocation;
			m_inheritedProperties = properties;
		}

		/// <summary>
		/// OnSetup means the elements are produced once, when the renderer is set up, rather than
		/// on every render pass.
		/// </summary>
		public override ExpressionSchedule EvaluationSchedule
		{
			get
			{
				return ExpressionSchedule.OnSetup;
			}
		}

		/// <summary>
		/// Returns null for an invisible renderer, otherwise a collection that may start with up to
		/// two PageBreak elements followed by the row's content. Rows of an unhandled kind, such as
		/// InsertionRow, yield only the page breaks or an empty collection.
		/// </summary>
		protected override ElementCollection EvaluateElementCollectionCore( ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment )
		{
			if( !elementRenderer.Visible )
				return null;

			ElementCollection elements = new ElementCollection();
			Row row = null;

			// The previous row is examined first: a PageBreak of AfterPrevious or BeforeAndAfter
			// on it adds a break ahead of this row. Index 0 has no previous row, so only the
			// current row's setting can add a break there.
			if( m_indexForExpression.Index > 0 )
			{
				PageBreak pageBreak = PageBreak.None;
				row = (Row)m_rowList[m_indexForExpression.Index - 1];

				RowReportStyle rowReportStyle = row.IsReportStyleDefined ? row.ReportStyle : null;

				// The kind flags are set to the previous row's kind before the lookup so that
				// GetValue resolves PageBreak for that kind; the next block overwrites them for
				// the current row.
				m_inheritedProperties.UseColumnManagerRow = ( row is ColumnManagerRow );
				m_inheritedProperties.UseGroupManagerRow  = ( row is GroupManagerRow  );
				m_inheritedProperties.UseSummaryRow       = ( row is SummaryRow       );

				// The row's own report style wins when it defines PageBreak; otherwise the
				// inherited value for this location is used, and a null result leaves
				// PageBreak.None.
				if( ( rowReportStyle != null ) && rowReportStyle.IsPageBreakDefined )
				{
					pageBreak = rowReportStyle.PageBreak;
				}
				else
				{
					object ov = m_inheritedProperties.GetValue( m_rowLocation, PropertyManager.PageBreak );
					if( ov != null )
						pageBreak = (PageBreak)ov;
				}

				if( ( pageBreak == PageBreak.AfterPrevious ) || ( pageBreak == PageBreak.BeforeAndAfter ) )
				{
					elements.Add( new Xceed.Reporting.Paper.PageBreak() );
				}
			}

			{
				// Same resolution for the current row, but the values that add a break here are
				// BeforePrevious and BeforeAndAfter. If both rows use BeforeAndAfter, two
				// PageBreak elements end up back to back.
				PageBreak pageBreak = PageBreak.None;
				row = (Row)m_rowList[m_indexForExpression.Index];

				RowReportStyle rowReportStyle = row.IsReportStyleDefined ? row.ReportStyle : null;

				// These flags are left pointing at the current row's kind; they feed both the
				// clone below and every later lookup that branches on row kind.
				m_inheritedProperties.UseColumnManagerRow = ( row is ColumnManagerRow );
				m_inheritedProperties.UseGroupManagerRow  = ( row is GroupManagerRow  );
				m_inheritedProperties.UseSummaryRow       = ( row is SummaryRow       );

				if( ( rowReportStyle != null ) && rowReportStyle.IsPageBreakDefined )
				{
					pageBreak = rowReportStyle.PageBreak;
				}
				else
				{
					object ov = m_inheritedProperties.GetValue( m_rowLocation, PropertyManager.PageBreak );
					if( ov != null )
						pageBreak = (PageBreak)ov;
				}

				if( ( pageBreak == PageBreak.BeforePrevious ) || ( pageBreak == PageBreak.BeforeAndAfter ) )
				{
					elements.Add( new Xceed.Reporting.Paper.PageBreak() );
				}
			}

			// All row, data-row and column styling below is merged into this clone rather than
			// into m_inheritedProperties.
			m_currentRowProperties = m_inheritedProperties.Clone();

			CellRow cellRow = row as CellRow;
			// Only DataRow instances take part in alternating data-row styles; header, summary and
			// other cell rows skip both the style and the counter.
			if( ( cellRow != null ) && ( cellRow is DataRow ) )
			{
				DetailGrid detailGrid = row.ParentGrid;

				// The row's own grid style is used only if it defines at least one data-row style;
				// otherwise the inherited GridReportStyle is tried instead.
				GridReportStyle gridReportStyle = detailGrid.IsReportStyleDefined ? detailGrid.ReportStyle : null;

				if( ( gridReportStyle == null ) || ( gridReportStyle.DataRowCount == 0 ) )
				{
					gridReportStyle = m_currentRowProperties.GridReportStyle;
				}

				if( ( gridReportStyle != null ) && ( gridReportStyle.DataRowCount > 0 ) )
				{
					// Styles alternate by DataRowIndex modulo the style count. For example, with 3
					// styles and DataRowIndex 4, style 4 % 3 = 1 is merged into the body-row
					// table.
					PropertyManager.UpdatePropertyTable( m_currentRowProperties.BodyRow, gridReportStyle.DataRows[ m_currentRowProperties.DataRowIndex % gridReportStyle.DataRows.Count ] );
					m_currentRowProperties.RemoveNonAmbientProperties( m_rowLocation );
				}

				// The counter advances for every data row, even when no alternating styles exist.
				m_currentRowProperties.DataRowIndex++;
			}

			// The row's own style is merged after any alternating data-row style, into the table
			// matching the row kind. Ordinary rows pick the header, footer or body table from
			// m_rowLocation.
			if( row.IsReportStyleDefined )
			{
				if( m_currentRowProperties.UseColumnManagerRow )
				{
					PropertyManager.UpdatePropertyTable( m_currentRowProperties.ColumnManagerRow, row.ReportStyle );
				}
				else if( m_currentRowProperties.UseGroupManagerRow )
				{
					PropertyManager.UpdatePropertyTable( m_currentRowProperties.GroupManagerRow, row.ReportStyle );
				}
				else if( m_currentRowProperties.UseSummaryRow )
				{
					PropertyManager.UpdatePropertyTable( m_currentRowProperties.SummaryRow, row.ReportStyle );
				}
				else
				{
					switch( m_rowLocation )
					{
						case RowLocation.Header :
							PropertyManager.UpdatePropertyTable( m_currentRowProperties.HeaderRow, row.ReportStyle );
							break;
						case RowLocation.Footer :
							PropertyManager.UpdatePropertyTable( m_currentRowProperties.FooterRow, row.ReportStyle );
							break;
						default :
							PropertyManager.UpdatePropertyTable( m_currentRowProperties.BodyRow, row.ReportStyle );
							break;
					}
				}
			}

			m_currentRowProperties.RemoveNonAmbientProperties( m_rowLocation );

			// Cell rows are built column by column; InsertionRow produces no content. Summary rows
			// take a separate path because their cells carry titles and stat-field borders.
			if( cellRow != null )
			{
				SummaryRow summaryRow = cellRow as SummaryRow;
				if( summaryRow == null )
				{
					if( !( cellRow is InsertionRow ) )
						AddCellRow( elements, cellRow );
				}
				else
				{
					// With a TextFormat, the summary text becomes a label in this row and the
					// column cells go into a nested ReportRow. The renderer's layouter is switched
					// to LayeredLayouter only when some column cell is actually shown.
					if( summaryRow.TextFormat.Length > 0 )
					{
						ElementCollection childRowElements = new ElementCollection();

						Border topMargin;
						Border bottomMargin;
						bool usesColumns = AddSummaryRow( childRowElements, summaryRow, (ReportRowRenderer)elementRenderer, out topMargin, out bottomMargin );

						// The text label receives the same stat-field spacer margins as the cells,
						// so its height accounts for the top and bottom grid lines.
						Label label = CreateLabel( summaryRow.Text, StringType );
						if( topMargin != null )
							label.Borders.Add( topMargin );

						if( bottomMargin != null )
							label.Borders.Add( bottomMargin );

						elements.Add( label );

						if( usesColumns )
						{
							elementRenderer.Layouter = Layouters.LayeredLayouter;

							ReportRow childRow = new ReportRow( m_report, childRowElements );
							elements.Add( childRow );
						}
					}
					else
					{
						Border topMargin;
						Border bottomMargin;
						// Without a TextFormat, cells go straight into this row; when no column
						// shows a statistic the renderer height is set to 0, so the row takes no
						// vertical space.
						bool usesColumns = AddSummaryRow( elements, summaryRow, (ReportRowRenderer)elementRenderer, out topMargin, out bottomMargin );

						if( !usesColumns )
							elementRenderer.Height = 0;
					}
				}
			}
			else
			{
				// Non-cell rows: a TextRow becomes a title group spanning the visible columns, a
				// GroupManagerRow becomes a single title label, and a SpacerRow becomes fixed-size
				// spacers. Any other kind adds nothing.
				Element element = null;

				TextRow textRow = row as TextRow;
				if( textRow != null )
				{
					CreateTextRowElements( textRow, elements );
				}
				else
				{
					GroupManagerRow groupManagerRow = row as GroupManagerRow;
					if( groupManagerRow != null )
					{
						element = CreateLabel( groupManagerRow.Title, StringType );
					}
					else
					{
						SpacerRow spacerRow = row as SpacerRow;
						if( spacerRow != null )
						{
							CreateSpacerRowElements( spacerRow, elements );
						}
					}
				}

				if( element != null )
					elements.Add( element );
			}
			return elements;
		}

		/// <summary>
		/// Builds one cell element. An invisible cell still gets an empty label with the full
		/// column width, so the following cells keep their horizontal positions; it receives no
		/// viewer, image or fill. first adds the group side margins to the width.
		/// </summary>
		private Element CreateCell(
			Cell cell,
			Row row,
			bool visible,
			bool first )
		{
			Element reportCell;

			CellViewerManager cellViewer = cell.CellViewerManager;
			// Alignments come from m_currentRowProperties, so callers must already have merged the
			// column and cell styles into it.
			HorizontalAlignment horAlign = GetHorizontalAlignment( cell.ParentColumn.DataType );
			VerticalAlignment verAlign = GetVerticalAlignment( cell.ParentColumn.DataType );

			if( visible )
			{
				reportCell = CreateLabel( cell.GetDisplayText(), cell.ParentColumn.DataType, horAlign, verAlign );
			}
			else
			{
				reportCell = new Xceed.Reporting.Paper.Label( "" );
			}

			// Width

			Column column = cell.ParentColumn;
			float width = CalculateColumnWidth( column, row, first );

			ColumnReportStyle columnReportStyle = column.IsReportStyleDefined ? column.ReportStyle : null;

			// Cell viewer manager

			if( visible && ( cellViewer != null ) )
			{
				// The viewer may replace reportCell through ref with an image or a horizontal
				// group. The width is assigned afterwards, so it lands on whatever element ends up
				// as the cell.
				CreateElementFromCellViewer( ref reportCell, cell, cellViewer, verAlign, horAlign );
			}

			// Width

			reportCell.Width = width;

			// Layers

			if( visible == true )
			{
				// A background image comes from the cell's own style. The fill comes from the
				// cell's back color, or else from the column style's back color. Any colour with
				// alpha 0 is ignored, so a fully transparent back color adds no layer.
				Layer layerWithImage = CreateBackgroundImageLayer( cell, row.IsReportStyleDefined ? row.ReportStyle : null );
				Layer fillLayer      = CreateBackColorLayer( cell );

				if( ( fillLayer == null ) && ( columnReportStyle != null ) && columnReportStyle.IsBackColorDefined )
				{
					Color backColor = columnReportStyle.BackColor;

					if( backColor.A > 0 )
						fillLayer = new Layer( new Fill( backColor ) );
				}

				if( layerWithImage != null )
				{
					reportCell.Borders.Add( layerWithImage );
					// The image layer's element is given the column width, so the image area spans
					// the whole cell rather than its content.
					layerWithImage.Element.Width = width;
				}

				if( fillLayer != null )
					reportCell.Borders.Add( fillLayer );
			}

			return reportCell;
		}

		/// <summary>
		/// Width of the cell's parent column, computed by CalculateColumnWidth.
		/// </summary>
		private float CalculateCellWidth( Cell cell, Row row, bool first )
		{
			Column column = cell.ParentColumn;

			return CalculateColumnWidth( column, row, first );
		}

		/// <summary>
		/// Base width comes from the column's report style as given, or else from the column's grid
		/// width converted by Report.ConvertWidth. With AutoFit it is scaled: for example, 120 ×
		/// 0.75 = 90. Only the first visible column then gains side margins.
		/// </summary>
		private float CalculateColumnWidth( Column column, Row row, bool first )
		{
			float width;

			{
				ColumnReportStyle columnReportStyle = column.IsReportStyleDefined ? column.ReportStyle : null;

				if( columnReportStyle != null )
				{
					width = columnReportStyle.Width;
				}
				else
				{
					width = Report.ConvertWidth( column.Width );
				}
			}

			if( m_currentRowProperties.AutoFit )
				width = (float)( width * m_currentRowProperties.AutoFitRatio );

			// The starting margin is looked up by walking up from the row's parent group. At each
			// level a group's own style is checked first, then the grid's GroupLevels entry for
			// that level. The first explicit value found ends the search; with none found, the
			// value comes from the grid style or from Report defaults.
			if( first == true )
			{
				GroupBase groupBase = row.ParentGroup;
				GroupBase oldGroupBase = groupBase;

				int sideMarginWidth = Report.GroupReportStyleDefaults.SideMarginWidth;

				if( m_currentRowProperties.GridReportStyle.IsSideMarginWidthDefined )
				{
					sideMarginWidth = m_currentRowProperties.GridReportStyle.SideMarginWidth;
				}

				while( groupBase != null )
				{
					GroupReportStyle groupReportStyle = groupBase.IsReportStyleDefined ? groupBase.ReportStyle : null;

					if( ( groupReportStyle != null ) && groupReportStyle.IsSideMarginWidthDefined )
					{
						sideMarginWidth = groupReportStyle.SideMarginWidth;
						break;
					}

					// Level is checked against 0 and GroupLevelCount before indexing GroupLevels.
					if(    ( groupBase.Level >= 0 )
						&& (  m_currentRowProperties.GridReportStyle.GroupLevelCount > groupBase.Level ) )
					{
						GroupReportStyle levelReportStyle = m_currentRowProperties.GridReportStyle.GroupLevels[ groupBase.Level ];
						if( levelReportStyle.IsSideMarginWidthDefined )
						{
							sideMarginWidth = levelReportStyle.SideMarginWidth;
							break;
						}
					}

					groupBase = groupBase.ParentGroup;
				}

				// Walks down the first-child chain below the row's parent group, adding one margin
				// per level. A level's explicit margin replaces the running value for that level
				// and deeper ones. For example, two nested first children with no overrides and a
				// margin of 10 add 20; a parent group without subgroups adds nothing.
				oldGroupBase = ( oldGroupBase.Groups.Count > 0 ) ? oldGroupBase.Groups[ 0 ] : null;
				while( oldGroupBase != null )
				{
					GroupReportStyle groupReportStyle = oldGroupBase.IsReportStyleDefined ? oldGroupBase.ReportStyle : null;

					if( ( groupReportStyle != null ) && groupReportStyle.IsSideMarginWidthDefined )
					{
						sideMarginWidth = groupReportStyle.SideMarginWidth;
					}
					else if( m_currentRowProperties.GridReportStyle.GroupLevelCount > oldGroupBase.Level )
					{
						GroupReportStyle levelReportStyle = m_currentRowProperties.GridReportStyle.GroupLevels[ oldGroupBase.Level ];
						if( levelReportStyle.IsSideMarginWidthDefined )
							sideMarginWidth = levelReportStyle.SideMarginWidth;
					}

					width += sideMarginWidth;

					oldGroupBase = ( oldGroupBase.Groups.Count > 0 ) ? oldGroupBase.Groups[ 0 ] : null;
				}
			}

			return width;
		}

		/// <summary>
		/// Turns a cell viewer's settings into report elements. Viewer properties are the base and
		/// any value the viewer's report style defines overrides them. Text padding is applied to
		/// the text element first. Checkboxes always use the image-only area and their own checked
		/// or unchecked bitmaps.
		/// </summary>
		private void CreateElementFromCellViewer(
			ref Element reportCell,
			Cell cell,
			CellViewerManager cellViewer,
			VerticalAlignment verAlign,
			HorizontalAlignment horAlign )
		{
			CellViewerManagerReportStyle style = cellViewer.IsReportStyleDefined ? cellViewer.ReportStyle : null;

			Margins viewerPadding = cellViewer.TextPadding;
			ImageArea viewerImageArea = cellViewer.ImageArea;
			ViewerImageAlignment viewerImageAlignment = cellViewer.ImageAlignment;
			SizeD imageSize = SizeD.Empty;
			ImageStyle viewerImageStyle = cellViewer.ImageStyle;
			bool viewerPreserveImageAspectRatio = cellViewer.PreserveImageAspectRatio;
			bool isCheckBox = ( cellViewer.GetType() == CheckBoxViewerType );
			
			if( style != null )
			{
				if( style.IsImageAlignmentDefined )
					viewerImageAlignment = style.ImageAlignment;

				if( style.IsImageAreaDefined )
					viewerImageArea = style.ImageArea;

				if( style.IsImageStyleDefined )
					viewerImageStyle = style.ImageStyle;

				if( style.IsPreserveImageAspectRatioDefined )
					viewerPreserveImageAspectRatio = style.PreserveImageAspectRatio;
			}

			AddPaddingToCellElement
			(
				viewerPadding,
				( ( style != null ) && style.IsTextPaddingDefined ) ? style.TextPadding : Margins.Empty,
				( ( style != null ) && style.IsTextPaddingDefined ),
				reportCell
			);

			if( isCheckBox )
				viewerImageArea = ImageArea.Image;

			// ImageArea.None leaves the padded text label as the cell.
			if( viewerImageArea != ImageArea.None )
			{
				// Alignment
				ContentAlignment alignment = ContentAlignment.TopLeft;

				// Any preset image alignment is cast straight to ContentAlignment, so the two
				// enums must share numeric values. Custom instead combines the cell's vertical and
				// horizontal alignment; unmatched combinations stay TopLeft.
				if( viewerImageAlignment != ViewerImageAlignment.Custom )
				{
					alignment = (ContentAlignment)viewerImageAlignment;
				}
				else
				{
					switch( verAlign )
					{
						case VerticalAlignment.Top :
							switch( horAlign )
							{
								case HorizontalAlignment.Left :
									alignment = ContentAlignment.TopLeft;
									break;
								case HorizontalAlignment.Center :
									alignment = ContentAlignment.TopCenter;
									break;
								case HorizontalAlignment.Right :
									alignment = ContentAlignment.TopRight;
									break;
							}
							break;
						case VerticalAlignment.Center :
							switch( horAlign )
							{
								case HorizontalAlignment.Left :
									alignment = ContentAlignment.MiddleLeft;
									break;
								case HorizontalAlignment.Center :
									alignment = ContentAlignment.MiddleCenter;
									break;
								case HorizontalAlignment.Right :
									alignment = ContentAlignment.MiddleRight;
									break;
							}
							break;
						case VerticalAlignment.Bottom :
							switch( horAlign )
							{
								case HorizontalAlignment.Left :
									alignment = ContentAlignment.BottomLeft;
									break;
								case HorizontalAlignment.Center :
									alignment = ContentAlignment.BottomCenter;
									break;
								case HorizontalAlignment.Right :
									alignment = ContentAlignment.BottomRight;
									break;
							}
							break;
					}
				}

				System.Drawing.Image image = null;

				// A null or DBNull value, or one that converts to false with the cell's format
				// provider, shows the unchecked box. Both bitmaps are loaded from resources next
				// to the Report type on first use and then reused by every instance. Checkbox
				// image padding is cleared.
				if( isCheckBox )
				{
					object cellValue = cell.Value;
					IFormatProvider formatProvider = cell.FormatProvider;

					if( ( cellValue != null ) && ( cellValue != DBNull.Value ) && Convert.ToBoolean( cellValue, formatProvider ) )
					{
						if( s_checkedImage == null )
							s_checkedImage = new Bitmap( typeof( Report ), "CheckboxChecked.png" );

						image = s_checkedImage;
					}
					else
					{
						if( s_uncheckedImage == null )
							s_uncheckedImage = new Bitmap( typeof( Report ), "CheckboxUnchecked.png" );

						image = s_uncheckedImage;
					}

					viewerPadding = Margins.Empty;
				}
				else
				{
					// For other viewers, the image size comes from the style's ImageSize if
					// defined. Otherwise the viewer's ImageSize is used, or the image's own pixel
					// size when that is empty.
					image = cellViewer.GetImage( cell.Value );
					viewerPadding = cellViewer.ImagePadding;

					if( ( style != null ) && style.IsImageSizeDefined )
					{
						imageSize = (SizeD)style.ImageSize;
					}
					else
					{
						Size imageSizeAutoSizeCellViewerImageSize = Size.Empty;

						ImageAutoSize viewerImageAutoSize =
							CellViewerManagerReportStyleDefaults.ImageAutoSize;

						if( cellViewer.ImageSize.IsEmpty )
						{
							if( image != null )
							{
								imageSizeAutoSizeCellViewerImageSize.Width = image.Width;
								imageSizeAutoSizeCellViewerImageSize.Height = image.Height;
							}
						}
						else
						{
							imageSizeAutoSizeCellViewerImageSize.Width = cellViewer.ImageSize.Width;
							imageSizeAutoSizeCellViewerImageSize.Height = cellViewer.ImageSize.Height;
						}

						if( ( style != null ) && style.IsImageAutoSizeDefined )
							viewerImageAutoSize = style.ImageAutoSize;

						// Points mode converts the pixel size with Report.ConvertWidth/Height.
						// Otherwise pixels are divided by the image DPI and scaled to hundredths
						// of an inch: 96 px at 96 DPI gives 100. With no image in that mode the
						// size stays empty.
						if( viewerImageAutoSize == ImageAutoSize.Points )
						{
							imageSize = new SizeD( Report.ConvertWidth( imageSizeAutoSizeCellViewerImageSize.Width ), Report.ConvertHeight( imageSizeAutoSizeCellViewerImageSize.Height ) );
						}
						else if( image != null )
						{
							imageSize = new SizeD( (double)imageSizeAutoSizeCellViewerImageSize.Width * 100.0 / image.HorizontalResolution, (double)imageSizeAutoSizeCellViewerImageSize.Height * 100.0 / image.VerticalResolution );
						}
					}
				}

				if( image != null )
				{
					Xceed.Reporting.Paper.Image reportImage = new Xceed.Reporting.Paper.Image( image );

					// Style ImagePadding is never used for checkboxes; their padding is
					// Margins.Empty, so no spacer borders are added to the checkbox image.
					AddPaddingToCellElement
					(
						viewerPadding,
						( ( style != null ) && style.IsImagePaddingDefined && !isCheckBox ) ? style.ImagePadding : Margins.Empty,
						( ( style != null ) && style.IsImagePaddingDefined && !isCheckBox ),
						reportImage
					);

					// Image-only replaces the text with the image. Otherwise the text and image
					// share a zero-spacing horizontal group with the image at weight 0.
					// ImageFollowedByText places the image first and ImagePrecededByText places it
					// last.
					if( viewerImageArea == ImageArea.Image )
					{
						reportCell = reportImage;
					}
					else
					{
						Element oldReportCell = reportCell;
						HorizontalGroup reportHorGroup = new HorizontalGroup();

						reportImage.Weight = 0;

						reportCell = reportHorGroup;
						reportHorGroup.Spacing = 0F;
						reportHorGroup.FavorPhysicalHeight = true;

						if( viewerImageArea == ImageArea.ImageFollowedByText )
							reportHorGroup.Elements.Add( reportImage );

						reportHorGroup.Elements.Add( oldReportCell );

						if( viewerImageArea == ImageArea.ImagePrecededByText )
							reportHorGroup.Elements.Add( reportImage );
					}

					// An empty size leaves the Image element's own sizing in effect.
					if( !imageSize.IsEmpty() )
						reportImage.ImageSize = imageSize;

					// Min, default and max image areas all track the image size. Stretch then
					// re-centres the image and makes the sizing flexible, honouring the
					// aspect-ratio setting. Tile anchors it top-left and repeats it. Every other
					// style keeps a fixed, clamped image at the chosen alignment.
					reportImage.AutoOffset = alignment;
					reportImage.MinImageAreaWidth = ImageAreaSizing.ImageSize;
					reportImage.MinImageAreaHeight = ImageAreaSizing.ImageSize;
					reportImage.DefaultImageAreaWidth = ImageAreaSizing.ImageSize;
					reportImage.DefaultImageAreaHeight = ImageAreaSizing.ImageSize;
					reportImage.MaxImageAreaWidth = ImageAreaSizing.ImageSize;
					reportImage.MaxImageAreaHeight = ImageAreaSizing.ImageSize;
					reportImage.FavorPhysicalHeight = true;

					switch( viewerImageStyle )
					{
						case ImageStyle.Stretch :
							reportImage.AutoOffset = ContentAlignment.MiddleCenter;
							reportImage.ImageSizing = ImageSizing.Flexible;
							reportImage.PreserveAspectRatio = viewerPreserveImageAspectRatio;
							break;

						case ImageStyle.Tile :
							reportImage.AutoOffset = ContentAlignment.TopLeft;
							reportImage.ImageSizing = ImageSizing.Flexible;
							reportImage.WrapMode = WrapMode.Tile;
							reportImage.FavorPhysicalHeight = true;
							break;

						default :
							reportImage.ImageSizing = ImageSizing.Fixed;
							reportImage.WrapMode = WrapMode.Clamp;
							break;
					}
				}
			}
		}

		/// <summary>
		/// Style padding is used as given. Viewer padding is converted per side and truncated to
		/// int. Only sides above 1 become spacer borders: for example, Left 1 and Top 3 produce
		/// just a top spacer of 3.
		/// </summary>
		private void AddPaddingToCellElement( Margins viewerPadding, Margins stylePadding, bool stylePaddingDefined, Element element )
		{
			Margins padding;

			if( stylePaddingDefined )
			{
				padding = stylePadding;
			}
			else
			{
				padding = new Margins
				(
					(int)Report.ConvertWidth( viewerPadding.Left ),
					(int)Report.ConvertWidth( viewerPadding.Right ),
					(int)Report.ConvertHeight( viewerPadding.Top ),
					(int)Report.ConvertHeight( viewerPadding.Bottom )
				);
			}

			if( !padding.IsEmpty )
			{
				if( padding.Top > 1 )
					element.Borders.AddTopBorder( new Spacer( new SizeLimits( 0.0, padding.Top ) ), 0.0F, true );

				if( padding.Bottom > 1 )
					element.Borders.AddBottomBorder( new Spacer( new SizeLimits( 0.0, padding.Bottom ) ), 0.0F, true );

				if( padding.Left > 1 )
					element.Borders.AddLeftBorder( new Spacer( new SizeLimits( padding.Left, 0.0 ) ), 0.0F, true );

				if( padding.Right > 1 )
					element.Borders.AddRightBorder( new Spacer( new SizeLimits( padding.Right, 0.0 ) ), 0.0F, true );
			}
		}

		/// <summary>
		/// A Default alignment, or one never set, falls back to the default for the data type.
		/// </summary>
		private HorizontalAlignment GetHorizontalAlignment( Type dataType )
		{
			object ov;
			HorizontalAlignment horizontalAlignment = HorizontalAlignment.Default;

			ov = m_currentRowProperties.GetValue( m_rowLocation, PropertyManager.HorizontalAlignment );
			if( ov != null )
				horizontalAlignment = (HorizontalAlignment)ov;

			if( horizontalAlignment == HorizontalAlignment.Default )
				horizontalAlignment = GetDefaultHorizontalAlignment( dataType );

			return horizontalAlignment;
		}

		private VerticalAlignment GetVerticalAlignment( Type dataType )
		{
			object ov;
			VerticalAlignment verticalAlignment = VerticalAlignment.Default;

			ov = m_currentRowProperties.GetValue( m_rowLocation, PropertyManager.VerticalAlignment );
			if( ov != null )
				verticalAlignment = (VerticalAlignment)ov;

			if( verticalAlignment == VerticalAlignment.Default )
				verticalAlignment = GetDefaultVerticalAlignment( dataType );

			return verticalAlignment;
		}

		private Label CreateLabel( string text, Type dataType )
		{
			return CreateLabel( text, dataType, GetHorizontalAlignment( dataType ), GetVerticalAlignment( dataType ) );
		}

		/// <summary>
		/// Uses forcedHorAlign unless it is Default, in which case the normal property lookup
		/// applies; vertical alignment is always looked up.
		/// </summary>
		private Label CreateLabel( string text, Type dataType, HorizontalAlignment forcedHorAlign )
		{
			return CreateLabel( text, dataType, forcedHorAlign == HorizontalAlignment.Default ? GetHorizontalAlignment( dataType ) : forcedHorAlign, GetVerticalAlignment( dataType ) );
		}

		/// <summary>
		/// Any RowHeightExpansion other than None gets a MultiLineLabel with its matching renderer;
		/// None gets a plain Label. Boolean properties count as true only when the stored object is
		/// PropertyManager.TrueValue. A Default alignment reaching the switches leaves the label's
		/// own alignment untouched.
		/// </summary>
		private Label CreateLabel( string text, Type dataType, HorizontalAlignment horAlign, VerticalAlignment verAlign )
		{
			Label label = null;

			bool wordWrap    = Report.RowReportStyleDefaults.WordWrap;
			bool clipPartial = Report.RowReportStyleDefaults.ClipPartialLine;
			RowHeightExpansion rowHeightExpansion = Report.RowReportStyleDefaults.RowHeightExpansion;

			object ov;
			ov = m_currentRowProperties.GetValue( m_rowLocation, PropertyManager.WordWrap );
			if( ov != null )
				wordWrap = ( ov == PropertyManager.TrueValue );

			ov = m_currentRowProperties.GetValue( m_rowLocation, PropertyManager.RowHeightExpansion );
			if( ov != null )
				rowHeightExpansion = (RowHeightExpansion)ov;

			if( rowHeightExpansion != RowHeightExpansion.None )
			{
				label = new MultiLineLabel( text );
				label.RendererType = typeof(Report.MultiLineLabelRenderer);
			}
			else
			{
				label = new Xceed.Reporting.Paper.Label( text );
				label.RendererType = typeof(Report.LabelRenderer);
			}

			label.FavorPhysicalHeight = true;
			label.WordWrap = wordWrap;

			ov = m_currentRowProperties.GetValue( m_rowLocation, PropertyManager.ClipPartialLine );
			if( ov != null )
				clipPartial = ( ov == PropertyManager.TrueValue );

			label.ClipPartialLine = clipPartial;

			ov = m_currentRowProperties.GetValue( m_rowLocation, PropertyManager.ForeColor );
			if( ov != null )
				label.Color = (Color)ov;

			// Without a Font property, Report.DefaultFont is used instead of the label's own
			// default.
			ov = m_currentRowProperties.GetValue( m_rowLocation, PropertyManager.Font );
			if( ov != null )
				label.Font = (Font)ov;
			else
				label.Font = Report.DefaultFont;

			ov = m_currentRowProperties.GetValue( m_rowLocation, PropertyManager.Trimming );
			if( ov != null )
				label.Trimming = (StringTrimming)ov;

			switch( horAlign )
			{
				case HorizontalAlignment.Left :
					label.HorizontalAlignment = StringAlignment.Near;
					break;
				case HorizontalAlignment.Center :
					label.HorizontalAlignment = StringAlignment.Center;
					break;
				case HorizontalAlignment.Right :
					label.HorizontalAlignment = StringAlignment.Far;
					break;
			}

			switch( verAlign )
			{
				case VerticalAlignment.Top :
					label.VerticalAlignment = StringAlignment.Near;
					break;
				case VerticalAlignment.Center :
					label.VerticalAlignment = StringAlignment.Center;
					break;
				case VerticalAlignment.Bottom :
					label.VerticalAlignment = StringAlignment.Far;
					break;
			}

			return label;
		}

		/// <summary>
		/// The text label sits in a title group sized to all visible columns. The width starts at
		/// minus one spacing, so n columns give their sum plus (n−1) spacings. One step rule per
		/// column lets SummaryRowTitleGroup drop whole leading columns when space is short.
		/// </summary>
		private void CreateTextRowElements( TextRow row, ElementCollection elements )
		{
			ElementCollection titles = new ElementCollection();

			Label label = CreateLabel( row.Text, StringType );
			titles.Add( label );

			double accumulatedWidth = -ReportRow.DefaultSpacing;
			StepRuleCollection accumulatedWidths = new StepRuleCollection();

			int currentVisibleColumnsIndex = -1;


			ColumnList columns = row.ParentGrid.Columns;
			for( int i = 0, count = columns.Count; i < count; i++ )
			{
				// Columns are visited in visible order. The column style's Visible, when defined,
				// overrides the column's own Visible.
				Column column = columns.GetColumnAtVisibleIndex( i );
				bool visibleColumn = column.Visible;

			ColumnReportStyle columnReportStyle = ( column.IsReportStyleDefined ? column.ReportStyle : null );
			if( columnReportStyle != null && columnReportStyle.IsVisibleDefined )
			{
				visibleColumn = columnReportStyle.Visible;
			}

			if( visibleColumn )
			{
				currentVisibleColumnsIndex++;

				double width = CalculateColumnWidth( column, row, currentVisibleColumnsIndex == 0 );

				double previousAccumulatedWidth = accumulatedWidth;

				width += ReportRow.DefaultSpacing;

				accumulatedWidth += width;

				// The first rule uses its end width for all three values; later rules hold the
				// previous end, the new end and the column's step. For example, widths 100 and 50
				// with spacing 5 give (100,100,100) then (100,155,55).
				if( accumulatedWidths.Count > 0 )
				{
					accumulatedWidths.Add( previousAccumulatedWidth, accumulatedWidth, width );
				}
				else
				{
					accumulatedWidths.Add( accumulatedWidth, accumulatedWidth, accumulatedWidth );
				}
			}
		}

		HorizontalGroup titleGroup = CreateTitleGroup( titles, accumulatedWidth, accumulatedWidths );
		elements.Add( titleGroup );
	}

	/// <summary>
	/// Emits one fixed-size spacer per visible column, with the column width (plus side margins for
	/// the first one) and the row's converted height.
	/// </summary>
	private void CreateSpacerRowElements( SpacerRow row, ElementCollection elements )
	{
		int currentVisibleColumnsIndex = -1;

		ColumnList columns = row.ParentGrid.Columns;
		for( int i = 0, count = columns.Count; i < count; i++ )
		{
			Column column = columns.GetColumnAtVisibleIndex( i );
			bool visibleColumn = column.Visible;

			ColumnReportStyle columnReportStyle = ( column.IsReportStyleDefined ? column.ReportStyle : null );
			if( columnReportStyle != null && columnReportStyle.IsVisibleDefined )
			{
				visibleColumn = columnReportStyle.Visible;
			}

			if( visibleColumn )
			{
				currentVisibleColumnsIndex++;

				float width = CalculateColumnWidth( column, row, currentVisibleColumnsIndex == 0 );

				Spacer spacer = new Spacer();
				spacer.SizeLimits.FixedWidth = width;
				spacer.SizeLimits.FixedHeight = Report.ConvertHeight( row.Height );

				elements.Add( spacer );
			}
		}
	}

	/// <summary>
	/// Builds the summary cells and their titles. Consecutive columns that show nothing are merged
	/// into one gap title group that holds Left/Top titles of the next shown cell. Top and bottom
	/// stat-field margins are returned so the caller can give the summary text label the same
	/// height. Returns whether any column cell was shown.
	/// </summary>
	private bool AddSummaryRow(ElementCollection elements, SummaryRow summaryRow, ReportRowRenderer elementRenderer, out Border topMargin, out Border bottomMargin )
	{
		bool usesColumns = false;
		int currentVisibleColumnsIndex = -1;

		ElementCollection currentTitles = null;

		HorizontalGroup currentTitleGroup = null;
		HorizontalGroup oldTitleGroup = null;

		Label label;

		topMargin   = null;
		bottomMargin = null;

		SummaryCell summaryCell = null;
		Column column = null;

		bool visibleColumn = true;
		Element cell = null;

		GridLine topGridLine = null;
		GridLine bottomGridLine = null;

		double accumulatedWidth = -ReportRow.DefaultSpacing;
		StepRuleCollection accumulatedWidths = new StepRuleCollection();

		PropertyManager inheritedRowProperties;

		// Stat-field borders are added only on sides where the row renderer has no border. The row
		// style wins, then the inherited property. A border of thickness None is ignored.
		if( elementRenderer.IsTopBorderEmpty )
		{
			ReportLine statFieldTopBorder = null;

			if( ( summaryRow.ReportStyle != null ) && summaryRow.ReportStyle.IsStatFieldTopBorderDefined )
			{
				statFieldTopBorder = summaryRow.ReportStyle.StatFieldTopBorder;
			}
			else
			{
				object ov = m_currentRowProperties.GetValue( m_rowLocation, PropertyManager.StatFieldTopBorder );
				if( ov != null )
					statFieldTopBorder = (ReportLine)ov;
			}

			if( ( statFieldTopBorder != null ) && ( statFieldTopBorder.Thickness != ReportLineThickness.None ) )
			{
				topGridLine = RowBordersExpression.GetGridLine( statFieldTopBorder );

				// The spacer has NaN width and the grid line's height, reserving vertical room for
				// the line on labels that carry it.
				if( topMargin == null )
					topMargin = new TopBorder( new Spacer( new SizeLimits( Double.NaN, topGridLine.Height ) ), 0.0F, true );
			}
		}

		if( elementRenderer.IsBottomBorderEmpty )
		{
			ReportLine statFieldBottomBorder = null;

			if( ( summaryRow.ReportStyle != null ) && summaryRow.ReportStyle.IsStatFieldBottomBorderDefined )
			{
				statFieldBottomBorder = summaryRow.ReportStyle.StatFieldBottomBorder;
			}
			else
			{
				object ov = m_currentRowProperties.GetValue( m_rowLocation, PropertyManager.StatFieldBottomBorder );
				if( ov != null )
					statFieldBottomBorder = (ReportLine)ov;
			}

			if( ( statFieldBottomBorder != null ) && ( statFieldBottomBorder.Thickness != ReportLineThickness.None ) )
			{
				bottomGridLine = RowBordersExpression.GetGridLine( statFieldBottomBorder );

				if( bottomMargin == null )
					bottomMargin = new BottomBorder( new Spacer( new SizeLimits( Double.NaN, bottomGridLine.Height ) ), 0.0F, true );
			}
		}

		ColumnList columns = summaryRow.ParentGrid.Columns;

		// Per column, m_currentRowProperties starts from the row's properties and is cloned on the
		// first style change. The row's properties are restored before returning, so later calls
		// see them unchanged.
		inheritedRowProperties = m_currentRowProperties;

		for( int i = 0, count = columns.Count; i < count; i++ )
		{
			column = columns.GetColumnAtVisibleIndex( i );

			visibleColumn = column.Visible;
			ColumnReportStyle columnReportStyle = ( column.IsReportStyleDefined ? column.ReportStyle : null );
			if( columnReportStyle != null && columnReportStyle.IsVisibleDefined )
			{
				visibleColumn = columnReportStyle.Visible;
			}

			if( visibleColumn )
			{
				summaryCell = (SummaryCell)summaryRow.Cells[ column.Index ];

				// A cell whose StatFunction is None is treated as hidden, but an explicit Visible
				// property below overrides that in either direction.
				visibleColumn = ( summaryCell.StatFunction != StatFunction.None );

				currentVisibleColumnsIndex++;

				m_currentRowProperties = inheritedRowProperties;

				if( column.IsReportStyleDefined )
				{
					if( m_currentRowProperties == inheritedRowProperties )
						m_currentRowProperties = inheritedRowProperties.Clone();

					PropertyManager.UpdatePropertyTable( m_currentRowProperties.BodyRow, column.ReportStyle );
				}

				if( summaryCell.IsReportStyleDefined )
				{
					if( m_currentRowProperties == inheritedRowProperties )
						m_currentRowProperties = inheritedRowProperties.Clone();

					PropertyManager.UpdatePropertyTable( m_currentRowProperties.BodyRow, summaryCell.ReportStyle );
				}

				{
					object ov = m_currentRowProperties.GetValue( m_rowLocation, PropertyManager.Visible );
					if( ov != null )
						visibleColumn = ( ov == PropertyManager.TrueValue );
				}

				cell = CreateCell( summaryCell, summaryRow, visibleColumn, currentVisibleColumnsIndex == 0 );
				cell.Tag = summaryCell;

				// Hidden cells add their width plus one spacing to the running gap and its step
				// rules, using the same scheme as text rows, and add no element.
				if( !visibleColumn )
				{
					double previousAccumulatedWidth = accumulatedWidth;
					double currentWidth = cell.Width + ReportRow.DefaultSpacing;

					accumulatedWidth += currentWidth;

					if(accumulatedWidths.Count > 0)
					{
						accumulatedWidths.Add(previousAccumulatedWidth, accumulatedWidth, currentWidth);
					}
					else
					{
						accumulatedWidths.Add(accumulatedWidth, accumulatedWidth, accumulatedWidth);
					}

					continue;
				}

				usesColumns = true;

				if( currentTitles == null )
				{
					currentTitles = new ElementCollection();
				}

				TitlePosition titlePosition = summaryCell.TitlePosition;

				// A Left title cannot go left of the first visible column or into a gap with no
				// width, so it becomes Right. Top and Left titles are added before the gap is
				// flushed and land in the gap group. On the first column, a Top title gets no
				// label.
				if( summaryCell.TitleFormat.Length > 0 )
				{
					if( ( currentVisibleColumnsIndex == 0 ) && ( titlePosition == TitlePosition.Left ) )
						titlePosition = TitlePosition.Right;

					if( ( titlePosition == TitlePosition.Left ) && ( accumulatedWidth <= 0 ) )
						titlePosition = TitlePosition.Right;

					if( currentVisibleColumnsIndex > 0 )
					{
						if( ( titlePosition == TitlePosition.Top ) || ( titlePosition == TitlePosition.Left ) )
						{
							label = AddSummaryRowCreateTitleLabel( summaryCell, HorizontalAlignment.Right, topMargin, bottomMargin );
							currentTitles.Add( label );
						}
					}
				}

				// Flushes the gap preceding this cell. Titles added afterwards (Bottom/Right) wait
				// in currentTitles for the gap after this cell.
				AddSummaryRowEmptyTitleListToTheLeft( accumulatedWidth, accumulatedWidths, ref currentTitles, ref currentTitleGroup, oldTitleGroup, elements );

				if( summaryCell.TitleFormat.Length > 0 )
				{
					if( ( titlePosition == TitlePosition.Bottom ) || ( titlePosition == TitlePosition.Right ) )
					{
						label = AddSummaryRowCreateTitleLabel( summaryCell, HorizontalAlignment.Left, topMargin, bottomMargin );
						currentTitles.Add( label );
					}
				}

				// A positive gap with no titles still gets an empty title group, keeping this cell
				// at its column position.
				if( ( currentTitleGroup == null ) && ( accumulatedWidth > 0 ) )
				{
					currentTitleGroup = AddSummaryRowCreateTitleGroup( null, accumulatedWidth, accumulatedWidths );
					elements.Add( currentTitleGroup );
				}

				// The gap restarts empty after each shown cell. oldTitleGroup remembers the last
				// gap group, so Bottom titles can move into it when the next gap is empty.
				oldTitleGroup = currentTitleGroup;
				currentTitleGroup = null;
				accumulatedWidth = -ReportRow.DefaultSpacing;
				accumulatedWidths.Clear();

				{
					if( topGridLine != null )
						cell.Borders.AddTopBorder( topGridLine, 0.0F, true, true );

					if( bottomGridLine != null )
						cell.Borders.AddBottomBorder( bottomGridLine, 0.0F, true, true );
				}

				elements.Add( cell );
			}
		}

		// Trailing titles are flushed into the final gap, or an empty group fills any trailing
		// width.
		if( ( currentTitles != null ) && !currentTitles.IsEmpty )
		{
			AddSummaryRowEmptyTitleListToTheLeft( accumulatedWidth, accumulatedWidths, ref currentTitles, ref currentTitleGroup, oldTitleGroup, elements );
		}
		else
		{
			if( accumulatedWidth > 0 )
			{
				currentTitleGroup = AddSummaryRowCreateTitleGroup( null, accumulatedWidth, accumulatedWidths );
				elements.Add( currentTitleGroup );
			}
		}

		m_currentRowProperties = inheritedRowProperties;

		return usesColumns;
	}

	/// <summary>
	/// With a positive gap and pending titles, the titles become a new gap group and the title list
	/// restarts. With no gap, Bottom titles move into the previous gap group, right-aligned, if
	/// that group has width; every other pending title is discarded by Clear. Element tags must be
	/// SummaryCells, as set by AddSummaryRowCreateTitleLabel.
	/// </summary>
	private void AddSummaryRowEmptyTitleListToTheLeft( double accumulatedWidth, StepRuleCollection accumulatedWidths, ref ElementCollection titles, ref HorizontalGroup titleGroup, HorizontalGroup oldTitleGroup, IList elements )
	{
		if( accumulatedWidth > 0 )
		{
			if( ( titles != null ) && ( titles.Count > 0 ) )
			{
				titleGroup = AddSummaryRowCreateTitleGroup( titles, accumulatedWidth, accumulatedWidths );
				titles = new ElementCollection();
				elements.Add( titleGroup );
			}
		}
		else
		{
			if( ( titles != null ) && ( oldTitleGroup != null ) && ( oldTitleGroup.Width > 0 ) )
			{
				foreach( Element element in titles )
				{
					SummaryCell summaryCell = (SummaryCell)element.Tag;
					if( summaryCell.TitlePosition == TitlePosition.Bottom )
					{
						oldTitleGroup.Elements.Add( element );

						Label label = element as Label;
						if( label != null )
							label.HorizontalAlignment = StringAlignment.Far;
					}
				}
			}

			titles.Clear();
		}
	}

	private HorizontalGroup AddSummaryRowCreateTitleGroup( ElementCollection elements, double accumulatedWidth, StepRuleCollection accumulatedWidths )
	{
		return CreateTitleGroup( elements, accumulatedWidth, accumulatedWidths );
	}

	/// <summary>
	/// Renderer for title and gap groups. When it is horizontally short of space, it snaps the
	/// width to step-rule boundaries and drops leading column steps.
	/// </summary>
	private class SummaryRowTitleGroup : GroupRenderer
	{
		public SummaryRowTitleGroup( Xceed.Reporting.Paper.Group group )
			: base( group )
		{
		}

		protected override void OnInadequateSizeLimitsPosted( AreaResults sender, SizeLimitsPostedEventArgs eventArgs )
		{
			if( ( eventArgs.NeededSpaceAxes & Axis.Horizontal ) != 0 )
			{
				IList layoutables = this.GroupArea.Layoutables;
				int viewCount, i, removedWidthsCount;

				StepRuleCollection hStepRules = this.HorizontalStepRules;
				SizeLimits sizeLimits = eventArgs.SizeLimits;

				// The posted limits are forced within the sender's constraints before snapping.
				sizeLimits.ForceFit( sender.Constraints, eventArgs.NeededSpaceAxes );

				double minWidth;
				// The snap floor is the first rule's From, capped at the maximum allowed width;
				// with no rules it is 0.
				if( hStepRules.Count > 0 )
				{
					minWidth = hStepRules[0].From;
					if( minWidth > sender.Constraints.MaxSize.Width )
						minWidth = sender.Constraints.MaxSize.Width;
				}
				else
				{
					minWidth = 0.0;
				}

				// Snap reports how many leading widths to drop; the group is then fixed at the
				// snapped minimum width.
				hStepRules.Snap( ref sizeLimits.MinSize.Width, out removedWidthsCount, minWidth, sizeLimits.MaxSize.Width );
				sizeLimits.FixedWidth = sizeLimits.MinSize.Width;

				viewCount = layoutables.Count;
				if( viewCount > 0 )
				{
					// A single child needs no extra width. The first child's label, whether
					// wrapped in a BorderRootRenderer or not, picks an index: a Near label gets 0
					// if nothing was removed and 1 otherwise, any other alignment gets 0, and no
					// label gets -1.
					if( viewCount == 1)
						eventArgs.NeededSpace.Width = 0.0;

					Label label;
					ILayoutable layoutable = (ILayoutable)layoutables[0];

					BorderRootRenderer borderRootRenderer;
					ElementRenderer elementRenderer;

					if( ( borderRootRenderer = layoutable as BorderRootRenderer ) != null )
					{
						label = ( ( elementRenderer = borderRootRenderer.MainElementRenderer as ElementRenderer ) != null ) ? (Label)elementRenderer.Element : null;
					}
					else
					{
						label = ( ( elementRenderer = layoutable as ElementRenderer ) != null ) ? (Label)elementRenderer.Element : null;
					}

					int horizontalAlignmentIndex;
					if( label != null )
					{
						horizontalAlignmentIndex = -1;
						if( label.HorizontalAlignment == StringAlignment.Near )
						{
							if( removedWidthsCount == 0 )
								horizontalAlignmentIndex = 0;
							else
								horizontalAlignmentIndex = 1;
						}
						else
						{
							horizontalAlignmentIndex = 0;
						}
					}
					else
					{
						horizontalAlignmentIndex = -1;
					}

					MaxItemsList maxPrimaryAxisItemsList = GroupArea.MaxPrimaryAxisItemsList;
					if( maxPrimaryAxisItemsList == null )
					{
						GroupArea.MaxPrimaryAxisItemsList = maxPrimaryAxisItemsList = new MaxItemsList( false );
					}
					else
					{
						maxPrimaryAxisItemsList.ClearAll();
					}

					// The chosen index goes into a one-item sequence followed by a -1 sequence,
					// and the stored position is reset.
					maxPrimaryAxisItemsList.AddNewSequence( 1, new int[] { horizontalAlignmentIndex } );
					maxPrimaryAxisItemsList.AddNewSequence( -1, new int[] { -1 } );

					GroupArea.MaxPrimaryAxisItemsPosition = null;
				}

				// Leading widths are removed only after the item list is set up; the fit is then
				// re-evaluated and the sender's failure count reset.
				for( i = 0; i < removedWidthsCount; i++ )
				{
					this.RemoveFirstWidth();
				}

				eventArgs.Fit = sizeLimits.DoesFit( sender.Constraints );
				sender.ResetSizeLimitsFailureCount();
			}
		}

		/// <summary>
		/// Subtracts the first step from the element width and shifts every remaining rule left by
		/// it; bounds that reach 0 or below become the rule's step. For example, removing 100 from
		/// (100,100,100),(100,155,55) leaves width 55 and the rule (55,55,55).
		/// </summary>
		private void RemoveFirstWidth()
		{
			StepRuleCollection hStepRules = this.HorizontalStepRules;

			if( hStepRules.Count > 0 )
			{
				Element element = this.Element;
				double removedWidth = hStepRules[0].Step;
				element.Width -= removedWidth;
				hStepRules.RemoveAt( 0 );
				foreach( StepRule stepRule in hStepRules )
				{
					stepRule.From -= removedWidth;
					stepRule.To -= removedWidth;

					if( stepRule.From <= 0.0 )
						stepRule.From = stepRule.Step;

					if( stepRule.To <= 0.0 )
						stepRule.To = stepRule.Step;
				}
			}
		}
	}

	/// <summary>
	/// The group keeps its width even when empty and may split. It is rendered by
	/// SummaryRowTitleGroup with step rules built from the accumulated ones, since callers clear
	/// their collection afterwards.
	/// </summary>
	private HorizontalGroup CreateTitleGroup( ElementCollection elements, double accumulatedWidth, StepRuleCollection accumulatedWidths )
	{
		HorizontalGroup titleGroup = new HorizontalGroup( elements );

		titleGroup.Spacing = ReportRow.DefaultSpacingList;
		titleGroup.KeepTogether = false;
		titleGroup.RenderEvenWhenEmpty = true;
		titleGroup.UseRemovedChildrenSizeLimits = true;
		titleGroup.HorizontalSizeLimitsInterpretation = SizeLimitsInterpretation.Box;
		titleGroup.RendererType = typeof( SummaryRowTitleGroup );

		titleGroup.Width = accumulatedWidth;
		titleGroup.HorizontalStepRules = new StepRuleCollection( accumulatedWidths );
		titleGroup.FavorPhysicalHeight = true;

		return titleGroup;
	}

	private Label AddSummaryRowCreateTitleLabel( SummaryCell cell, HorizontalAlignment horizontalAlignment, Border topMargin, Border bottomMargin )
	{
		return CreateTitleLabel( cell.Title, cell, horizontalAlignment, topMargin, bottomMargin );
	}

	/// <summary>
	/// The title label may shrink to zero width with an ellipsis. Its weight equals its character
	/// count, so "Total" weighs 5. It carries the stat-field margins so its height matches the
	/// cells.
	/// </summary>
	private Label CreateTitleLabel( string text, object tag, HorizontalAlignment horizontalAlignment, Border topMargin, Border bottomMargin )
	{
		Label label = CreateLabel( text, StringType, horizontalAlignment );

		label.Tag = tag;
		label.MinWidth = 0.0;
		label.Trimming = StringTrimming.EllipsisCharacter;

		label.Weight = label.Text.Length;

		if( topMargin != null )
			label.Borders.Add( topMargin );

		if( bottomMargin != null )
			label.Borders.Add( bottomMargin );

		return label;
	}

	/// <summary>
	/// Builds one element per visible column. Column then cell styles are merged into the table
	/// matching the row kind. The first cell is detected against the element count on entry,
	/// because page breaks may already be in the collection; hidden cells still add an element, so
	/// the first column always gets the side margins.
	/// </summary>
	private void AddCellRow( ElementCollection elements, CellRow cellRow )
	{
		ColumnList columns = cellRow.ParentGrid.Columns;
		Cell cell = null;
		int count = columns.Count;
		Column column = null;
		bool visibleColumn = true;

		PropertyManager inheritedRowProperties = m_currentRowProperties;
		int firstElementIndex = elements.Count;

		for( int i = 0; i < count; i++ )
		{
			column = columns.GetColumnAtVisibleIndex( i );

			visibleColumn = column.Visible;
			ColumnReportStyle columnReportStyle = ( column.IsReportStyleDefined ? column.ReportStyle : null );
			if( columnReportStyle != null && columnReportStyle.IsVisibleDefined )
			{
				visibleColumn = columnReportStyle.Visible;
			}

			if( visibleColumn )
			{
				cell = cellRow.Cells[ column.Index ];

				m_currentRowProperties = inheritedRowProperties;

				if( column.IsReportStyleDefined )
				{
					if( m_currentRowProperties == inheritedRowProperties )
						m_currentRowProperties = inheritedRowProperties.Clone();

					if( m_currentRowProperties.UseColumnManagerRow )
					{
						PropertyManager.UpdatePropertyTable( m_currentRowProperties.ColumnManagerRow, column.ReportStyle );
					}
					else if( m_currentRowProperties.UseGroupManagerRow )
					{
						PropertyManager.UpdatePropertyTable( m_currentRowProperties.GroupManagerRow, column.ReportStyle );
					}
					else if( m_currentRowProperties.UseSummaryRow )
					{
						PropertyManager.UpdatePropertyTable( m_currentRowProperties.SummaryRow, column.ReportStyle );
					}
					else
					{
						PropertyManager.UpdatePropertyTable( m_currentRowProperties.BodyRow, column.ReportStyle );
					}
				}

				if( cell.IsReportStyleDefined )
				{
					if( m_currentRowProperties == inheritedRowProperties )
						m_currentRowProperties = inheritedRowProperties.Clone();

					if( m_currentRowProperties.UseColumnManagerRow )
					{
						PropertyManager.UpdatePropertyTable( m_currentRowProperties.ColumnManagerRow, cell.ReportStyle );
					}
					else if( m_currentRowProperties.UseGroupManagerRow )
					{
						PropertyManager.UpdatePropertyTable( m_currentRowProperties.GroupManagerRow, cell.ReportStyle );
					}
					else if( m_currentRowProperties.UseSummaryRow )
					{
						PropertyManager.UpdatePropertyTable( m_currentRowProperties.SummaryRow, cell.ReportStyle );
					}
					else
					{
						PropertyManager.UpdatePropertyTable( m_currentRowProperties.BodyRow, cell.ReportStyle );
					}
				}

				{
					object ov = m_currentRowProperties.GetValue( m_rowLocation, PropertyManager.Visible );
					if( ov != null )
						visibleColumn = ( ov == PropertyManager.TrueValue );
				}

				elements.Add( CreateCell( cell, cellRow, visibleColumn, ( elements.Count == firstElementIndex ) ) );
			}
		}

		m_currentRowProperties = inheritedRowProperties;
	}

		/// <summary>
		/// Only a back color defined on the element's own style with alpha above 0 gives a layer.
		/// </summary>
		private Layer CreateBackColorLayer( GridElement source )
		{
			GridElementReportStyle style;

			style = source.IsReportStyleDefined ? source.ReportStyle : null;

			Layer layer = null;

			if( ( style != null ) && style.IsBackColorDefined )
			{
				Color backColor = style.BackColor;
				if( backColor.A > 0 )
					layer = new Layer( new Fill( backColor ), true );
			}

			return layer;
		}

		/// <summary>
		/// Builds a layer from the element's background image. The height depends on the
		/// RowHeightExpansion mode: None uses the row height, Forced uses the expansion limit, and
		/// other modes use 0. For each value the row style wins over the inherited property.
		/// </summary>
		private Layer CreateBackgroundImageLayer( VisualGridElement source, RowReportStyle rowReportStyle )
		{
			VisualGridElementReportStyle style;

			style = source.IsReportStyleDefined ? source.ReportStyle : null;

			Layer layer = null;

			if( ( style != null ) && style.IsBackgroundImageDefined )
			{
				System.Drawing.Image image = style.BackgroundImage;
				if( image != null )
				{
					RowHeightExpansion rowHeightExpansion = Report.RowReportStyleDefaults.RowHeightExpansion;
					int height = 0;

					if( ( rowReportStyle != null ) && rowReportStyle.IsRowHeightExpansionDefined )
					{
						rowHeightExpansion = rowReportStyle.RowHeightExpansion;
					}
					else
					{
						object ov = m_currentRowProperties.GetValue( m_rowLocation, PropertyManager.RowHeightExpansion );
						if( ov != null )
							rowHeightExpansion = (RowHeightExpansion)ov;
					}

					if( rowHeightExpansion == RowHeightExpansion.None )
					{
						if( ( rowReportStyle != null ) && rowReportStyle.IsRowHeightDefined )
						{
							height = rowReportStyle.RowHeight;
						}
						else
						{
							object ov = m_currentRowProperties.GetValue( m_rowLocation, PropertyManager.RowHeight );
							if( ov != null )
								height = (int)ov;
						}
					}
					else if( rowHeightExpansion == RowHeightExpansion.Forced )
					{
						if( ( rowReportStyle != null ) && rowReportStyle.IsRowHeightExpansionLimitDefined )
						{
							height = rowReportStyle.RowHeightExpansionLimit;
						}
						else
						{
							object ov = m_currentRowProperties.GetValue( m_rowLocation, PropertyManager.RowHeightExpansionLimit );
							if( ov != null )
								height = (int)ov;
						}
					}

					layer = Report.CreateImageLayer( image, style.BackgroundImageStyle, style.BackgroundImageAlignment, -1, height, false );
				}
			}

			return layer;
		}

		/// <summary>
		/// Numeric CLR and SqlTypes types align right and bool centres. Everything else aligns
		/// left, including nullable numerics, since typeof(int?) is not typeof(int).
		/// </summary>
		private HorizontalAlignment GetDefaultHorizontalAlignment( Type dataType )
		{
			if(    ( dataType == typeof( Int16 ) )
				|| ( dataType == typeof( Int32 ) )
				|| ( dataType == typeof( Int64 ) )
				|| ( dataType == typeof( Byte ) )
				|| ( dataType == typeof( Decimal ) )
				|| ( dataType == typeof( Double ) )
				|| ( dataType == typeof( SByte ) )
				|| ( dataType == typeof( Single ) )
				|| ( dataType == typeof( UInt16 ) )
				|| ( dataType == typeof( UInt32 ) )
				|| ( dataType == typeof( UInt64 ) )
				|| ( dataType == typeof( SqlInt16 ) )
				|| ( dataType == typeof( SqlInt32 ) )
				|| ( dataType == typeof( SqlInt64 ) )
				|| ( dataType == typeof( SqlByte ) )
				|| ( dataType == typeof( SqlDecimal ) )
				|| ( dataType == typeof( SqlDouble ) )
				|| ( dataType == typeof( SqlSingle ) ) )
			{
				return HorizontalAlignment.Right;
			}

			if( dataType == typeof( bool ) )
				return HorizontalAlignment.Center;

			return HorizontalAlignment.Left;
		}

		/// <summary>
		/// Always Top, whatever the data type.
		/// </summary>
		private VerticalAlignment GetDefaultVerticalAlignment( Type dataType )
		{
			return VerticalAlignment.Top;
		}

		/// <summary>
		/// Read at every evaluation, so the expression builds whichever row the index currently
		/// points to.
		/// </summary>
		private IndexForExpression m_indexForExpression;
		private IList m_rowList;
		private Report m_report;
		private RowLocation m_rowLocation;

		/// <summary>
		/// Shared manager whose row-kind flags this class writes; the base for each row's clone.
		/// </summary>
		private PropertyManager m_inheritedProperties;
		/// <summary>
		/// Working properties for the row or column being built; replaced per column and restored
		/// by the cell and summary builders.
		/// </summary>
		private PropertyManager m_currentRowProperties;

		/// <summary>
		/// Loaded on the first checkbox cell and then reused by every instance of this class.
		/// </summary>
		private static System.Drawing.Image s_checkedImage;
		private static System.Drawing.Image s_uncheckedImage;
	}
}
