/*
 * Builds the per-row expressions that a paged report layout evaluates to style each grid row: its
 * borders, margins, background, height limits, page repetition and visibility, plus the auto-fit
 * width ratio. Each expression reads the row at the shared index holder's current Index from its
 * row list. It then sets row-kind flags on the shared PropertyManager before any lookup. Most
 * values are resolved in the same order: the row's own report style, then for data rows the grid's
 * data-row style picked by DataRowIndex, then PropertyManager.GetValue for the row location. Grid
 * lines for borders come from a static cache that all instances share.
 */
using System.Collections;
using System.Drawing;

namespace Xceed.Grid.Reporting
{
	using Paper = Xceed.Reporting.Paper;
	using Render = Xceed.Reporting.Paper.Render;

	/// <summary>
	/// Produces the border collection for a row: top and bottom margin spacers, a background image
	/// layer, a fill layer, top and bottom lines, and an optional left indentation spacer. It
	/// returns null when the row is hidden or when no part applies.
	/// </summary>
	internal class RowBordersExpression : Paper.BorderCollectionExpression
	{
		/// <summary>
		/// Shared position holder; the row evaluated is whichever one its Index points at when
		/// evaluation runs.
		/// </summary>
		private IndexForExpression m_indexForExpression;
		private IList m_rowList;
		private RowLocation m_rowLocation;
		private Paper.BooleanExpression m_visibleExp;
		private PropertyManager m_properties;
		/// <summary>
		/// When false, no indentation spacer is ever added, whatever the styles say.
		/// </summary>
		private bool m_shouldIndent;
		/// <summary>
		/// Built once in the constructor and reused for every row; it stays null when the side
		/// margin width is zero or negative.
		/// </summary>
		private Paper.LeftBorder m_leftBorder;

		/// <summary>
		/// Maps each ReportLine to a weak reference to its GridLine, shared across all instances;
		/// see GetGridLine.
		/// </summary>
		private static Hashtable s_gridLines = new Hashtable();

		public RowBordersExpression( IndexForExpression indexForExpression, IList rowList, RowLocation rowLocation, Paper.BooleanExpression visibleExp, PropertyManager properties, bool shouldIndent )
		{
			m_indexForExpression = indexForExpression;
			m_rowList = rowList;
			m_rowLocation = rowLocation;
			m_visibleExp = visibleExp;
			m_properties = properties;
			m_shouldIndent = shouldIndent;

			// The default side margin is replaced by the body-row property when one is set, so the
			// indentation width is fixed when the expression is built, not per row.
			int sideMarginWidth = Report.GroupReportStyleDefaults.SideMarginWidth;

			if( m_properties.BodyRow.Contains( PropertyManager.SideMarginWidth ) )
				sideMarginWidth = ( int )m_properties.BodyRow[ PropertyManager.SideMarginWidth ];

			if( sideMarginWidth > 0 )
			{
				Paper.Spacer spacer = new Paper.Spacer();
				spacer.Width = sideMarginWidth;
				m_leftBorder = new Paper.LeftBorder( spacer, 0f );
			}
		}

		public override Paper.ExpressionSchedule EvaluationSchedule
		{
			get
			{
				return Paper.ExpressionSchedule.OnCreation;
			}
		}

		protected override Paper.BorderCollection EvaluateBorderCollectionCore( Render.ElementRenderer elementRenderer, Render.Environment environment )
		{
			// Checked first so a hidden row gets no margins or lines at all; the null result means
			// no borders.
			if( !m_visibleExp.EvaluateBoolean( elementRenderer, environment ) )
				return null;

			Paper.BorderCollection borders = null;
			Row row = ( Row )m_rowList[ m_indexForExpression.Index ];
			RowReportStyle rowStyle = row.GetReportStyleCore() as RowReportStyle;

			// These flags are set before any GetValue call below, so the lookups run with flags
			// matching this row's kind.
			m_properties.UseColumnManagerRow = row is ColumnManagerRow;
			m_properties.UseGroupManagerRow = row is GroupManagerRow;
			m_properties.UseSummaryRow = row is SummaryRow;

			Color backColor = Color.Empty;
			System.Drawing.Image backgroundImage = null;
			RowReportStyle dataRowStyle = null;

			// Only data rows get a fallback style. If the parent grid has no data-row styles, the
			// PropertyManager's grid style is used instead. The index wraps with modulo: with 2
			// data-row styles and DataRowIndex 5, 5 % 2 = 1 picks the second style, so styles
			// alternate across rows.
			if( row is DataRow )
			{
				GridReportStyle gridStyle = row.ParentGrid.GetReportStyleCore() as GridReportStyle;

				if( gridStyle == null || gridStyle.DataRowCount == 0 )
					gridStyle = m_properties.GridReportStyle;

				if( gridStyle != null && gridStyle.DataRowCount > 0 )
					dataRowStyle = gridStyle.DataRows[ m_properties.DataRowIndex % gridStyle.DataRows.Count ];
			}

			// Top margin
			int margin = 0;

			if( rowStyle != null && rowStyle.IsTopMarginDefined )
			{
				margin = rowStyle.TopMargin;
			}
			else if( dataRowStyle != null && dataRowStyle.IsTopMarginDefined )
			{
				margin = dataRowStyle.TopMargin;
			}
			else
			{
				object topMarginValue = m_properties.GetValue( m_rowLocation, PropertyManager.TopMargin );

				if( topMarginValue != null )
					margin = ( int )topMarginValue;
			}

			// A zero or negative margin adds nothing, so no spacer is created.
			if( margin > 0 )
			{
				if( borders == null )
					borders = new Paper.BorderCollection();

				borders.AddTopBorder( new Paper.Spacer( new Paper.SizeLimits( 0d, margin, double.NaN, margin, 0d, 0d ) ), 0f, true, true );
			}

			// Bottom margin
			margin = 0;

			if( rowStyle != null && rowStyle.IsBottomMarginDefined )
			{
				margin = rowStyle.BottomMargin;
			}
			else if( dataRowStyle != null && dataRowStyle.IsBottomMarginDefined )
			{
				margin = dataRowStyle.BottomMargin;
			}
			else
			{
				object bottomMarginValue = m_properties.GetValue( m_rowLocation, PropertyManager.BottomMargin );

				if( bottomMarginValue != null )
					margin = ( int )bottomMarginValue;
			}

			if( margin > 0 )
			{
				if( borders == null )
					borders = new Paper.BorderCollection();

				borders.AddBottomBorder( new Paper.Spacer( new Paper.SizeLimits( 0d, margin, double.NaN, margin, 0d, 0d ) ), 0f, true, true );
			}

			// Background image
			if( rowStyle != null && rowStyle.IsBackgroundImageDefined )
			{
				backgroundImage = rowStyle.BackgroundImage;
			}
			else if( dataRowStyle != null && dataRowStyle.IsBackgroundImageDefined )
			{
				backgroundImage = dataRowStyle.BackgroundImage;
			}
			else
			{
				object imageValue = m_properties.GetValue( m_rowLocation, PropertyManager.BackgroundImage );

				if( imageValue != null )
					backgroundImage = ( System.Drawing.Image )imageValue;
			}

			// The image's height depends on the expansion mode. None uses the row height, Limited
			// uses the expansion limit, and any other mode leaves 0. The -1 passed as width below
			// is left for CreateImageLayer to interpret.
			if( backgroundImage != null )
			{
				ContentAlignment alignment = ContentAlignment.TopLeft;
				ImageStyle imageStyle = ImageStyle.Tiled;
				RowHeightExpansion heightExpansion = Report.RowReportStyleDefaults.RowHeightExpansion;
				int imageHeight = 0;

				if( rowStyle != null && rowStyle.IsBackgroundImageAlignmentDefined )
				{
					alignment = rowStyle.BackgroundImageAlignment;
				}
				else if( dataRowStyle != null && dataRowStyle.IsBackgroundImageAlignmentDefined )
				{
					alignment = dataRowStyle.BackgroundImageAlignment;
				}
				else
				{
					object alignmentValue = m_properties.GetValue( m_rowLocation, PropertyManager.BackgroundImageAlignment );

					if( alignmentValue != null )
						alignment = ( ContentAlignment )alignmentValue;
				}

				if( rowStyle != null && rowStyle.IsBackgroundImageStyleDefined )
				{
					imageStyle = rowStyle.BackgroundImageStyle;
				}
				else if( dataRowStyle != null && dataRowStyle.IsBackgroundImageStyleDefined )
				{
					imageStyle = dataRowStyle.BackgroundImageStyle;
				}
				else
				{
					object imageStyleValue = m_properties.GetValue( m_rowLocation, PropertyManager.BackgroundImageStyle );

					if( imageStyleValue != null )
						imageStyle = ( ImageStyle )imageStyleValue;
				}

				if( rowStyle != null && rowStyle.IsRowHeightExpansionDefined )
				{
					heightExpansion = rowStyle.RowHeightExpansion;
				}
				else if( dataRowStyle != null && dataRowStyle.IsRowHeightExpansionDefined )
				{
					heightExpansion = dataRowStyle.RowHeightExpansion;
				}
				else
				{
					object expansionValue = m_properties.GetValue( m_rowLocation, PropertyManager.RowHeightExpansion );

					if( expansionValue != null )
						heightExpansion = ( RowHeightExpansion )expansionValue;
				}

				if( heightExpansion == RowHeightExpansion.None )
				{
					if( rowStyle != null && rowStyle.IsRowHeightDefined )
					{
						imageHeight = rowStyle.RowHeight;
					}
					else if( dataRowStyle != null && dataRowStyle.IsRowHeightDefined )
					{
						imageHeight = dataRowStyle.RowHeight;
					}
					else
					{
						object heightValue = m_properties.GetValue( m_rowLocation, PropertyManager.RowHeight );

						if( heightValue != null )
							imageHeight = ( int )heightValue;
					}
				}
				else if( heightExpansion == RowHeightExpansion.Limited )
				{
					if( rowStyle != null && rowStyle.IsRowHeightExpansionLimitDefined )
					{
						imageHeight = rowStyle.RowHeightExpansionLimit;
					}
					else if( dataRowStyle != null && dataRowStyle.IsRowHeightExpansionLimitDefined )
					{
						imageHeight = dataRowStyle.RowHeightExpansionLimit;
					}
					else
					{
						object limitValue = m_properties.GetValue( m_rowLocation, PropertyManager.RowHeightExpansionLimit );

						if( limitValue != null )
							imageHeight = ( int )limitValue;
					}
				}

				if( borders == null )
					borders = new Paper.BorderCollection();

				// This image layer is added before the fill layer below.
				borders.Add( Report.CreateImageLayer( backgroundImage, imageStyle, alignment, -1, imageHeight, false ) );
			}

			// Background color
			if( rowStyle != null && rowStyle.IsBackColorDefined )
			{
				backColor = rowStyle.BackColor;
			}
			else if( dataRowStyle != null && dataRowStyle.IsBackColorDefined )
			{
				backColor = dataRowStyle.BackColor;
			}
			else
			{
				object backColorValue = m_properties.GetValue( m_rowLocation, PropertyManager.BackColor );

				if( backColorValue != null )
					backColor = ( Color )backColorValue;
			}

			// Color.Empty and fully transparent colors have alpha 0, so no fill layer is created
			// for them.
			if( backColor.A > 0 )
			{
				if( borders == null )
					borders = new Paper.BorderCollection();

				borders.Add( new Paper.Layer( new Paper.Fill( backColor ), true ) );
			}

			// Top border
			ReportLine topBorder = null;

			// A line that is marked defined but has none of dash style, color or thickness defined
			// is treated as absent. The lookup then falls through to the data-row style and then
			// to the property value.
			if( rowStyle != null && rowStyle.IsTopBorderDefined )
			{
				topBorder = rowStyle.TopBorder;

				if( !topBorder.IsDashStyleDefined && !topBorder.IsForeColorDefined && !topBorder.IsThicknessDefined )
					topBorder = null;
			}

			if( topBorder == null )
			{
				if( dataRowStyle != null && dataRowStyle.IsTopBorderDefined )
				{
					topBorder = dataRowStyle.TopBorder;

					if( !topBorder.IsDashStyleDefined && !topBorder.IsForeColorDefined && !topBorder.IsThicknessDefined )
						topBorder = null;
				}

				if( topBorder == null )
				{
					object topBorderValue = m_properties.GetValue( m_rowLocation, PropertyManager.TopBorder );

					if( topBorderValue != null )
						topBorder = ( ReportLine )topBorderValue;
				}
			}

			// A resolved line with thickness None still suppresses the border; it does not fall
			// back further.
			if( topBorder != null && topBorder.Thickness != ReportLineThickness.None )
			{
				if( borders == null )
					borders = new Paper.BorderCollection();

				borders.AddTopBorder( GetGridLine( topBorder ), 0f, true, true );

				// Summary rows report to their renderer that a top line exists. The cast requires
				// the renderer to be a ReportRowRenderer.
				if( row is SummaryRow )
					( ( ReportRowRenderer )elementRenderer ).IsTopBorderEmpty = false;
			}

			// Bottom border
			ReportLine bottomBorder = null;

			if( rowStyle != null && rowStyle.IsBottomBorderDefined )
			{
				bottomBorder = rowStyle.BottomBorder;

				if( !bottomBorder.IsDashStyleDefined && !bottomBorder.IsForeColorDefined && !bottomBorder.IsThicknessDefined )
					bottomBorder = null;
			}

			// Same three-level fallback as the top line, including treating a line with nothing
			// defined as absent.
			if( bottomBorder == null )
			{
				if( dataRowStyle != null && dataRowStyle.IsBottomBorderDefined )
				{
					bottomBorder = dataRowStyle.BottomBorder;

					if( !bottomBorder.IsDashStyleDefined && !bottomBorder.IsForeColorDefined && !bottomBorder.IsThicknessDefined )
						bottomBorder = null;
				}

				if( bottomBorder == null )
				{
					object bottomBorderValue = m_properties.GetValue( m_rowLocation, PropertyManager.BottomBorder );

					if( bottomBorderValue != null )
						bottomBorder = ( ReportLine )bottomBorderValue;
				}
			}

			if( bottomBorder != null && bottomBorder.Thickness != ReportLineThickness.None )
			{
				if( borders == null )
					borders = new Paper.BorderCollection();

				borders.AddBottomBorder( GetGridLine( bottomBorder ), 0f, true, true );

				if( row is SummaryRow )
					( ( ReportRowRenderer )elementRenderer ).IsBottomBorderEmpty = false;
			}

			// Indentation
			if( m_shouldIndent && m_leftBorder != null )
			{
				// By default every row is indented except group manager rows.
				bool indented = !( row is GroupManagerRow );

				if( rowStyle != null && rowStyle.IsIndentedDefined )
				{
					indented = rowStyle.Indented;
				}
				else if( dataRowStyle != null && dataRowStyle.IsIndentedDefined )
				{
					indented = dataRowStyle.Indented;
				}
				else
				{
					object indentedValue = m_properties.GetValue( m_rowLocation, PropertyManager.Indented );

					// Only a value that is the same object as PropertyManager.TrueValue counts as
					// true, because == on object compares references.
					if( indentedValue != null )
						indented = indentedValue == PropertyManager.TrueValue;
				}

				if( indented )
				{
					if( borders == null )
						borders = new Paper.BorderCollection();

					borders.Add( m_leftBorder );
				}
			}

			return borders;
		}

		/// <summary>
		/// Returns a GridLine for the ReportLine, reusing a cached one while it is still alive. The
		/// cache holds the GridLine only weakly, so it can be collected. The entry is then kept and
		/// pointed at a new GridLine on the next request. Keys use the Hashtable's Equals and
		/// GetHashCode on ReportLine, and they are held strongly.
		/// </summary>
		internal static GridLine GetGridLine( ReportLine reportLine )
		{
			GridLine gridLine = null;

			if( s_gridLines.Contains( reportLine ) )
			{
				System.WeakReference reference = ( System.WeakReference )s_gridLines[ reportLine ];

				if( reference.Target != null )
					return ( GridLine )reference.Target;

				gridLine = new GridLine( reportLine );
				reference.Target = gridLine;
			}
			else
			{
				gridLine = new GridLine( reportLine );
				s_gridLines.Add( reportLine, new System.WeakReference( gridLine ) );
			}

			return gridLine;
		}
	}

	/// <summary>
	/// Gives the row's maximum height, or NaN when no limit applies.
	/// </summary>
	internal class RowMaxHeightExpression : Paper.DoubleExpression
	{
		private IndexForExpression m_indexForExpression;
		private IList m_rowList;
		private RowLocation m_rowLocation;
		private PropertyManager m_properties;

		public RowMaxHeightExpression( IndexForExpression indexForExpression, IList rowList, RowLocation rowLocation, PropertyManager properties )
		{
			m_indexForExpression = indexForExpression;
			m_rowList = rowList;
			m_rowLocation = rowLocation;
			m_properties = properties;
		}

		public override Paper.ExpressionSchedule EvaluationSchedule
		{
			get
			{
				return Paper.ExpressionSchedule.OnSetup;
			}
		}

		protected override double EvaluateDoubleCore( Render.ElementRenderer elementRenderer, Render.Environment environment )
		{
			// -1 marks "nothing found" and becomes NaN at the end.
			int maxHeight = -1;
			bool found = false;
			Row row = ( Row )m_rowList[ m_indexForExpression.Index ];
			RowReportStyle rowStyle = row.GetReportStyleCore() as RowReportStyle;

			m_properties.UseColumnManagerRow = row is ColumnManagerRow;
			m_properties.UseGroupManagerRow = row is GroupManagerRow;
			m_properties.UseSummaryRow = row is SummaryRow;

			if( rowStyle != null )
			{
				// A positive expansion limit wins only when the mode is Limited. A defined row
				// height caps the row only when the mode is None. In any other case the row style
				// gives no maximum. Example: Limited with limit 40 gives 40, and None with height
				// 25 gives 25.
				if( rowStyle.IsRowHeightExpansionLimitDefined && rowStyle.RowHeightExpansion == RowHeightExpansion.Limited && rowStyle.RowHeightExpansionLimit > 0 )
				{
					maxHeight = rowStyle.RowHeightExpansionLimit;
					found = true;
				}
				else if( rowStyle.IsRowHeightDefined && rowStyle.RowHeightExpansion == RowHeightExpansion.None )
				{
					maxHeight = rowStyle.RowHeight;
					found = true;
				}
			}

			if( !found )
			{
				// The data-row style, chosen by DataRowIndex modulo its count, is tried with the
				// same two rules as the row's own style.
				if( row is DataRow )
				{
					GridReportStyle gridStyle = row.ParentGrid.GetReportStyleCore() as GridReportStyle;

					if( gridStyle == null || gridStyle.DataRowCount == 0 )
						gridStyle = m_properties.GridReportStyle;

					if( gridStyle != null && gridStyle.DataRowCount > 0 )
					{
						rowStyle = gridStyle.DataRows[ m_properties.DataRowIndex % gridStyle.DataRows.Count ];

						if( rowStyle.IsRowHeightExpansionLimitDefined && rowStyle.RowHeightExpansion == RowHeightExpansion.Limited && rowStyle.RowHeightExpansionLimit > 0 )
						{
							maxHeight = rowStyle.RowHeightExpansionLimit;
							found = true;
						}
						else if( rowStyle.IsRowHeightDefined && rowStyle.RowHeightExpansion == RowHeightExpansion.None )
						{
							maxHeight = rowStyle.RowHeight;
							found = true;
						}
					}
				}

				if( !found )
				{
					object expansionValue = m_properties.GetValue( m_rowLocation, PropertyManager.RowHeightExpansion );
					object limitValue = m_properties.GetValue( m_rowLocation, PropertyManager.RowHeightExpansionLimit );

					// At the property level, Limited takes the limit as is, with no positive
					// check. A height is used only if it is positive and the mode is None or
					// unset.
					if( limitValue != null && expansionValue != null && ( RowHeightExpansion )expansionValue == RowHeightExpansion.Limited )
					{
						maxHeight = ( int )limitValue;
						found = true;
					}
					else
					{
						object heightValue = m_properties.GetValue( m_rowLocation, PropertyManager.RowHeight );

						if( heightValue != null && ( int )heightValue > 0 )
						{
							if( expansionValue == null || ( RowHeightExpansion )expansionValue == RowHeightExpansion.None )
							{
								maxHeight = ( int )heightValue;
								found = true;
							}
						}
					}
				}
			}

			if( maxHeight != -1 )
				return maxHeight;

			return double.NaN;
		}
	}

	/// <summary>
	/// Gives the row's minimum height: the first defined row height from the row style, the
	/// data-row style or the property. This ignores the expansion mode, and the result is NaN when
	/// no level defines one.
	/// </summary>
	internal class RowMinHeightExpression : Paper.DoubleExpression
	{
		private IndexForExpression m_indexForExpression;
		private IList m_rowList;
		private RowLocation m_rowLocation;
		private PropertyManager m_properties;

		public RowMinHeightExpression( IndexForExpression indexForExpression, IList rowList, RowLocation rowLocation, PropertyManager properties )
		{
			m_indexForExpression = indexForExpression;
			m_rowList = rowList;
			m_rowLocation = rowLocation;
			m_properties = properties;
		}

		public override Paper.ExpressionSchedule EvaluationSchedule
		{
			get
			{
				return Paper.ExpressionSchedule.OnSetup;
			}
		}

		protected override double EvaluateDoubleCore( Render.ElementRenderer elementRenderer, Render.Environment environment )
		{
			double minHeight = double.NaN;
			Row row = ( Row )m_rowList[ m_indexForExpression.Index ];
			RowReportStyle rowStyle = row.GetReportStyleCore() as RowReportStyle;

			m_properties.UseColumnManagerRow = row is ColumnManagerRow;
			m_properties.UseGroupManagerRow = row is GroupManagerRow;
			m_properties.UseSummaryRow = row is SummaryRow;

			if( rowStyle != null && rowStyle.IsRowHeightDefined )
			{
				minHeight = rowStyle.RowHeight;
			}
			else
			{
				bool found = false;

				if( row is DataRow )
				{
					GridReportStyle gridStyle = row.ParentGrid.GetReportStyleCore() as GridReportStyle;

					if( gridStyle == null || gridStyle.DataRowCount == 0 )
						gridStyle = m_properties.GridReportStyle;

					if( gridStyle != null && gridStyle.DataRowCount > 0 )
					{
						rowStyle = gridStyle.DataRows[ m_properties.DataRowIndex % gridStyle.DataRows.Count ];

						if( rowStyle.IsRowHeightDefined )
						{
							minHeight = rowStyle.RowHeight;
							found = true;
						}
					}
				}

				if( !found )
				{
					object heightValue = m_properties.GetValue( m_rowLocation, PropertyManager.RowHeight );

					if( heightValue != null )
						minHeight = ( int )heightValue;
				}
			}

			return minHeight;
		}
	}

	/// <summary>
	/// Returns the element supplied at construction when the row should repeat on each page,
	/// otherwise null. Unlike the other expressions, it skips the data-row style level.
	/// </summary>
	internal class RowRepeatWithExpression : Paper.ElementExpression
	{
		private IndexForExpression m_indexForExpression;
		private IList m_rowList;
		private RowLocation m_rowLocation;
		private Paper.Element m_repeatWith;
		private PropertyManager m_properties;

		public RowRepeatWithExpression( IndexForExpression indexForExpression, IList rowList, RowLocation rowLocation, PropertyManager properties, Paper.Element repeatWith )
		{
			m_indexForExpression = indexForExpression;
			m_rowList = rowList;
			m_rowLocation = rowLocation;
			m_repeatWith = repeatWith;
			m_properties = properties;
		}

		public override Paper.ExpressionSchedule EvaluationSchedule
		{
			get
			{
				return Paper.ExpressionSchedule.OnSetup;
			}
		}

		protected override Paper.Element EvaluateElementCore( Render.ElementRenderer elementRenderer, Render.Environment environment )
		{
			bool repeat = false;
			Row row = ( Row )m_rowList[ m_indexForExpression.Index ];
			RowReportStyle rowStyle = row.GetReportStyleCore() as RowReportStyle;

			m_properties.UseColumnManagerRow = row is ColumnManagerRow;
			m_properties.UseGroupManagerRow = row is GroupManagerRow;
			m_properties.UseSummaryRow = row is SummaryRow;

			if( rowStyle != null && rowStyle.IsRepeatOnEachPageDefined )
			{
				repeat = rowStyle.RepeatOnEachPage;
			}
			else
			{
				object repeatValue = m_properties.GetValue( m_rowLocation, PropertyManager.RepeatOnEachPage );

				// Only the PropertyManager.TrueValue object itself counts as true here, because
				// the comparison is by reference.
				if( repeatValue != null )
					repeat = repeatValue == PropertyManager.TrueValue;
			}

			if( !repeat )
				return null;

			return m_repeatWith;
		}
	}

	/// <summary>
	/// Decides whether the row is shown. It starts from the row's own Visible setting and then
	/// applies its parent group's collapsed state.
	/// </summary>
	internal class RowVisibleExpression : Paper.BooleanExpression
	{
		private IndexForExpression m_indexForExpression;
		private IList m_rowList;
		private RowLocation m_rowLocation;
		private PropertyManager m_properties;

		public RowVisibleExpression( IndexForExpression indexForExpression, IList rowList, RowLocation rowLocation, PropertyManager properties )
		{
			m_indexForExpression = indexForExpression;
			m_rowList = rowList;
			m_rowLocation = rowLocation;
			m_properties = properties;
		}

		public override Paper.ExpressionSchedule EvaluationSchedule
		{
			get
			{
				return Paper.ExpressionSchedule.OnSetup;
			}
		}

		protected override bool EvaluateBooleanCore( Render.ElementRenderer elementRenderer, Render.Environment environment )
		{
			// A row is visible unless its style or the property says otherwise.
			bool visible = true;
			Row row = ( Row )m_rowList[ m_indexForExpression.Index ];
			RowReportStyle rowStyle = row.GetReportStyleCore() as RowReportStyle;

			m_properties.UseColumnManagerRow = row is ColumnManagerRow;
			m_properties.UseGroupManagerRow = row is GroupManagerRow;
			m_properties.UseSummaryRow = row is SummaryRow;

			if( rowStyle != null && rowStyle.IsVisibleDefined )
			{
				visible = rowStyle.Visible;
			}
			else
			{
				object visibleValue = m_properties.GetValue( m_rowLocation, PropertyManager.Visible );

				if( visibleValue != null )
					visible = visibleValue == PropertyManager.TrueValue;
			}

			// Collapse only matters for rows that are otherwise visible; a hidden row stays
			// hidden.
			if( visible )
			{
				bool collapsed = false;
				GroupBase parentGroup = row.ParentGroup;
				GroupReportStyle groupStyle = parentGroup.GetReportStyleCore() as GroupReportStyle;

				if( groupStyle != null && groupStyle.IsCollapsedDefined )
				{
					collapsed = groupStyle.Collapsed;
				}
				else
				{
					// The group-level fallback always reads the Body location, not this row's
					// location.
					object collapsedValue = m_properties.GetValue( RowLocation.Body, PropertyManager.Collapsed );

					if( collapsedValue != null )
						collapsed = collapsedValue == PropertyManager.TrueValue;
				}

				if( collapsed )
				{
					// Inside a collapsed group only group manager rows stay visible by default;
					// VisibleWhenCollapsed from the row style or the property can override this
					// either way.
					visible = row is GroupManagerRow;

					if( rowStyle != null && rowStyle.IsVisibleWhenCollapsedDefined )
					{
						visible = rowStyle.VisibleWhenCollapsed;
					}
					else
					{
						object visibleWhenCollapsedValue = m_properties.GetValue( m_rowLocation, PropertyManager.VisibleWhenCollapsed );

						if( visibleWhenCollapsedValue != null )
							visible = visibleWhenCollapsedValue == PropertyManager.TrueValue;
					}
				}
			}

			return visible;
		}
	}

	/// <summary>
	/// Computes the ratio that scales column widths so the visible columns and group side margins
	/// fit the page's margin bounds.
	/// </summary>
	internal class AutoFitHandler
	{
		private GridControl m_gridControl;
		private PropertyManager m_properties;

		public AutoFitHandler( GridControl gridControl, PropertyManager properties )
		{
			m_gridControl = gridControl;
			m_properties = properties;
		}

		/// <summary>
		/// Event handler. AutoFitMargin is reset first because CalculateRatio only adds to it, and
		/// any other caller must reset it the same way.
		/// </summary>
		public void CreatingElementRenderer( object sender, Paper.ElementRendererEventArgs eventArgs )
		{
			m_properties.AutoFitMargin = 0;
			CalculateRatio( m_gridControl.DataRowTemplate.ParentGrid, m_properties, eventArgs.Environment );
		}

		/// <summary>
		/// Sums side margins down the chain of first child groups, then sums visible column widths,
		/// and divides the width left over by that total. Example: margin bounds 801 wide gives 800
		/// available. Three visible columns of widths 100, 150 and 250 subtract two spacings, s,
		/// and total 500. With one group level of margin 20, the ratio is (780 - 2s) / 500.
		/// </summary>
		public static void CalculateRatio( DetailGrid detailGrid, PropertyManager properties, Render.Environment environment )
		{
			double totalWidth = 0d;
			int availableWidth = environment.MarginBounds.Width - 1;
			int sideMarginWidth = Report.GroupReportStyleDefaults.SideMarginWidth;

			// Only the first group at each level is followed, one per nesting depth, down to the
			// deepest level.
			GroupBase group = detailGrid.Groups.Count > 0 ? detailGrid.Groups[ 0 ] : null;

			while( group != null )
			{
				// sideMarginWidth is not reset each pass. A width set at one level carries into
				// deeper levels unless the group-level style or the group's own style replaces it.
				// GridReportStyle is dereferenced here without a null check.
				if( properties.GridReportStyle.GroupLevelCount > group.Level
					&& properties.GridReportStyle.GroupLevels[ group.Level ].IsSideMarginWidthDefined )
				{
					sideMarginWidth = properties.GridReportStyle.GroupLevels[ group.Level ].SideMarginWidth;
				}

				GroupReportStyle groupStyle = group.GetReportStyleCore() as GroupReportStyle;

				if( groupStyle != null && groupStyle.IsSideMarginWidthDefined )
					sideMarginWidth = groupStyle.SideMarginWidth;

				properties.AutoFitMargin += sideMarginWidth;
				group = group.Groups.Count > 0 ? group.Groups[ 0 ] : null;
			}

			for( int i = 0; i < detailGrid.Columns.Count; i++ )
			{
				Column column = detailGrid.Columns.GetColumnAtVisibleIndex( i );
				bool visible = column.Visible;
				ColumnReportStyle columnStyle = column.GetReportStyleCore() as ColumnReportStyle;

				// A column style's Visible setting overrides the column's own visibility.
				if( columnStyle != null && columnStyle.IsVisibleDefined )
					visible = columnStyle.Visible;

				if( visible )
				{
					// Spacing is subtracted only once some width has been counted, so it falls
					// between columns and not before the first one.
					if( totalWidth > 0d )
						availableWidth -= ReportRow.DefaultSpacing;

					// A style width is added directly; otherwise the column's own width is
					// converted with Report.ConvertWidth first.
					if( columnStyle != null && columnStyle.IsWidthDefined )
						totalWidth += columnStyle.Width;
					else
						totalWidth += Report.ConvertWidth( column.Width );
				}
			}

			// With no visible width the ratio is left unchanged, which avoids division by zero.
			if( totalWidth > 0d )
				properties.AutoFitRatio = ( availableWidth - properties.AutoFitMargin ) / totalWidth;
		}
	}
}

/// <summary>
/// Groups string constants; the class has no instance state, and its constructor does nothing.
/// </summary>
internal class _XceedVersionInfo
{
	public const string BaseVersion = "3.7";
	public const string Version = "3.7.8125.15060";
	public const string DesignFullName = "Xceed.Grid.Design,Version=3.7.8125.15060,Culture=neutral,PublicKeyToken=ba83ff368b7563c6";
	public const string FrameworkVersion = "1.0.5000.0";
	public const string PublicKey = "002400000480000094000000060200000024000052534131000400000100010071E9D3E8FB4B521B04EA8F76D94C5FE657793FF51E88DD9DD1AD6D056525454770A74B63478A1B63ED2AD979E65BEE25DE44BA686242CE430F0C7DF1475C18BEB5467555F740961A969E5E411CA4567C73B471F32815041356C9A106309D46EF9F232CB4BB0B0746475B5DB8CE1D4FCF17D99A80A0F7205DFD03D43B109583C2";

	public _XceedVersionInfo()
	{
	}
}
