/*
 * Builds, during setup, the elements for one body data row of a grid report: a report row for the
 * data row's own cells and, when visible, one vertical group per detail grid of that row. The
 * current row is taken from the shared row list at the index expression's current value. Each
 * detail grid gets its own property manager, derived from the inherited one and overridden by the
 * detail grid's report style when it has one. Indentation, top and bottom margins and background
 * are added as borders around each group before the report fills it with the detail grid's
 * content.
 */
using System;
using System.Collections;
using Xceed.Reporting.Paper;
using Xceed.Reporting.Paper.Render;

namespace Xceed.Grid.Reporting
{
	internal class DetailGridCreatorExpression : ElementCollectionExpression
	{
		public DetailGridCreatorExpression( IndexForExpression indexForExpression, IList rowList, Report report, BooleanExpression visibleExpression, 
			PropertyManager properties )
		{
			m_indexForExpression = indexForExpression;
			m_rowList = rowList;
			m_report = report;
			m_inheritedProperties = properties;
			m_visibleExpression = visibleExpression;

			// Reads the first entry of the row list, so the list must be non-empty and hold
			// DataRow objects; detail grids are indented only when that first row belongs to a
			// group.
			m_shouldIndent = ( ( ( Row )( DataRow )m_rowList[ 0 ] ).ParentGroup != null );
		}

		public override ExpressionSchedule EvaluationSchedule
		{
			get
			{
				return ExpressionSchedule.OnSetup;
			}
		}

		protected override ElementCollection EvaluateElementCollectionCore( ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment )
		{
			// A hidden renderer yields null rather than an empty collection, so nothing at all is
			// created for it.
			if( !elementRenderer.Visible )
				return null;

			ElementCollection elements = new ElementCollection();

			// The data row element is added first and regardless of the visible expression, which
			// it receives itself; detail grid groups follow it in order.
			AddDataRow( elements );
			// Reset before the loop below, which calls CreateNextDetailGridPropertyManager once
			// for each detail grid of this row.
			m_inheritedProperties.ResetDetailGridIndex();

			if( m_visibleExpression.EvaluateBoolean( elementRenderer, environment ) )
			{
				// Create the DetailGridCollection.
				Xceed.Reporting.Paper.Element containingElement = elementRenderer.Element;
				// The index expression's current value selects which row in the list this
				// evaluation describes.
				DataRow row = ( DataRow )m_rowList[ m_indexForExpression.Index ];
				DetailGridCollection detailGrids = row.DetailGrids;

				foreach( DetailGrid detailGrid in detailGrids )
				{
					// The row's parent grid is passed so the detail grid's property manager is
					// derived from it.
					this.AddDetailGrid( containingElement, elements, detailGrid, ( ( GridElement )( row ) ).ParentGrid, environment );
				}
			}

			return elements;
		}

		private void AddDataRow( ElementCollection elements )
		{
			ReportRow rowElement = new ReportRow( m_report );

			// Cells, borders and height limits are separate expressions sharing the same index,
			// list and Body location, so all of them resolve against the same current row.
			rowElement.ElementsExpression = new RowCreatorExpression( m_indexForExpression, m_rowList, m_report, RowLocation.Body, m_inheritedProperties );
			rowElement.VisibleExpression = m_visibleExpression;
			rowElement.BordersExpression = new RowBordersExpression( m_indexForExpression, m_rowList, RowLocation.Body, m_visibleExpression, m_inheritedProperties, m_shouldIndent );
			rowElement.MaxHeightExpression = new RowMaxHeightExpression( m_indexForExpression, m_rowList, RowLocation.Body, m_inheritedProperties );
			rowElement.MinHeightExpression = new RowMinHeightExpression( m_indexForExpression, m_rowList, RowLocation.Body, m_inheritedProperties );

			elements.Add( rowElement );
		}

		private void AddDetailGrid( Xceed.Reporting.Paper.Element containingElement, ElementCollection elements, DetailGrid detailGrid, DetailGrid parentGrid, Xceed.Reporting.Paper.Render.Environment environment )
		{
			int indent = 0;

			// Add a left border if we are indenting.
			object sideMarginWidth;
			// The indent starts from the inherited body side margin, or the group default when
			// unset, only when rows are grouped; otherwise it starts at zero.
			if( m_shouldIndent )
			{
				sideMarginWidth = m_inheritedProperties.GetValue( RowLocation.Body, PropertyManager.SideMarginWidth );

				if( sideMarginWidth == null )
				{
					indent = Report.GroupReportStyleDefaults.SideMarginWidth;
				}
				else
				{
					indent = ( int )sideMarginWidth;
				}
			}

			// Create the propertyManager
			PropertyManager detailGridPropertyManager = m_inheritedProperties.CreateNextDetailGridPropertyManager( parentGrid );

			// If the detail grid's GridReportStyle is not null, override the PropertyManger for that detail grid.
			GridReportStyle reportStyle = ( ( GridElement )detailGrid ).GetReportStyleCore() as GridReportStyle;

			if( reportStyle != null )
			{
				// The body row takes the whole style, while header, footer, group manager and
				// column manager rows are overridden only when the style defines them.
				PropertyManager.UpdatePropertyTable( detailGridPropertyManager.BodyRow, reportStyle );

				if( reportStyle.IsHeaderRowDefined )
				{
					PropertyManager.UpdatePropertyTable( detailGridPropertyManager.HeaderRow, reportStyle.HeaderRow );
				}

				if( reportStyle.IsFooterRowDefined )
				{
					PropertyManager.UpdatePropertyTable( detailGridPropertyManager.FooterRow, reportStyle.FooterRow );
				}

				if( reportStyle.IsGroupManagerRowDefined )
				{
					PropertyManager.UpdatePropertyTable( detailGridPropertyManager.GroupManagerRow, reportStyle.GroupManagerRow );
				}

				if( reportStyle.IsColumnManagerRowDefined )
				{
					PropertyManager.UpdatePropertyTable( detailGridPropertyManager.ColumnManagerRow, reportStyle.ColumnManagerRow );
				}
			}

			// Returns before adding anything when the detail grid's body Visible value is the
			// shared FalseValue.
			if( detailGridPropertyManager.GetValue(
						RowLocation.Body,
						PropertyManager.Visible )
						== PropertyManager.FalseValue )
			{
				// No need to render the group, it is not visible.
				return;
			}

			// The detail grid's own side margin is added to the indent; for example an inherited
			// 10 plus a detail value of 15 gives a left spacer 25 wide.
			sideMarginWidth = detailGridPropertyManager.GetValue(
								RowLocation.Body,
								PropertyManager.SideMarginWidth );

			if( sideMarginWidth == null )
			{
				indent += Report.GroupReportStyleDefaults.SideMarginWidth;
			}
			else
			{
				indent += ( int )sideMarginWidth;
			}

			// Set up auto-fit.
			if( detailGridPropertyManager.AutoFit )
			{
				// Only the detail grid's own side margin, not the inherited part, widens the
				// auto-fit margin before the ratio is calculated.
				if( sideMarginWidth == null )
				{
					detailGridPropertyManager.AutoFitMargin += Report.GroupReportStyleDefaults.SideMarginWidth;
				}
				else
				{
					detailGridPropertyManager.AutoFitMargin += ( int )sideMarginWidth;
				}
				AutoFitHandler.CalculateRatio( detailGrid, detailGridPropertyManager, environment );
			}

			VerticalGroup insideElements = new VerticalGroup();

			insideElements.Weight = 0;

			// See if we need to add margins.
			int margin = Report.GridReportStyleDefaults.TopMargin;
			object marginObject = detailGridPropertyManager.GetValue(
									RowLocation.Body,
									PropertyManager.TopMargin );

			if( marginObject != null )
			{
				margin = ( int )marginObject;
			}

			// A zero or negative top margin adds no spacer.
			if( margin > 0 )
			{
				insideElements.Borders.AddTopBorder( new Xceed.Reporting.Paper.Spacer( new SizeLimits( 0, margin ) ), 0, false );
			}

			// Bottom margin
			margin = Report.GridReportStyleDefaults.BottomMargin;
			marginObject = detailGridPropertyManager.GetValue(
							RowLocation.Body,
							PropertyManager.BottomMargin );

			if( marginObject != null )
			{
				margin = ( int )marginObject;
			}

			if( margin > 0 )
			{
				insideElements.Borders.AddBottomBorder( new Xceed.Reporting.Paper.Spacer( new SizeLimits( 0, margin ) ), 0, false );
			}

			// The summed indent becomes a left border spacer of that width.
			if( indent > 0 )
			{
				Xceed.Reporting.Paper.Spacer spacer = new Xceed.Reporting.Paper.Spacer();
				spacer.Width = indent;
				insideElements.Borders.Add( new LeftBorder( spacer, 0 ) );
			}

			Report.ApplyGridBackground( insideElements.Borders, detailGridPropertyManager );
			// The background is applied to the borders before the report fills the group's
			// elements with the detail grid's content; the group is then appended after the data
			// row.
			m_report.PopulateGroup( containingElement, detailGrid, insideElements.Elements, detailGridPropertyManager, false );

			elements.Add( insideElements );
		}

		/// <summary>
		/// Fixed in the constructor from the first row and used both for the row borders and for
		/// detail grid indentation.
		/// </summary>
		private bool m_shouldIndent;
		private IList m_rowList;
		private IndexForExpression m_indexForExpression;
		private Report m_report;
		private PropertyManager m_inheritedProperties;
		private Xceed.Reporting.Paper.BooleanExpression m_visibleExpression;
	}
}
