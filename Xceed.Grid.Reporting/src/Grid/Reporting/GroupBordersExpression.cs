using System;
using System.Drawing;

using Xceed.Grid;
using Xceed.Grid.Collections;
using Xceed.Reporting.Paper;
using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Grid.Reporting
{
	class GroupBordersExpression : BorderCollectionExpression
	{
		// A grid may have an infinite number of groups so the expression for a
		// group has a pointer to the current group index that is to be changed
		// whenever the group elements are next evaluated.
		private IndexForExpression m_indexForExpression;

		private ReadOnlyGroupList m_groupList;
		private BooleanExpression m_visibleExp;
		private PropertyManager m_properties;

		public GroupBordersExpression( IndexForExpression indexForExpression, ReadOnlyGroupList groupList, BooleanExpression visibleExp, PropertyManager properties )
		{
			m_indexForExpression	= indexForExpression;
			m_groupList				= groupList;
			m_visibleExp			= visibleExp;
			m_properties			= properties;
		}

		public override ExpressionSchedule EvaluationSchedule
		{
			get
			{
				return ExpressionSchedule.OnCreation;
			}
		}

		protected override BorderCollection EvaluateBorderCollectionCore( ElementRenderer elementRenderer, Environment environment )
		{
			// Don't need any borders if the group is not to be shown.
			if( !m_visibleExp.EvaluateBoolean( elementRenderer, environment ) )
			{
				return null;
			}

			BorderCollection newBorders = null;
			Color backColor = Color.Empty;


			Group group = m_groupList[ m_indexForExpression.Index ];
			GroupReportStyle reportStyle = group.GetReportStyleCore() as GroupReportStyle;

			// Get the top margin size.
			int size = 0;

			if( ( reportStyle != null ) && reportStyle.IsTopMarginDefined )
			{
				size = reportStyle.TopMargin;
			}
			else
			{
				object value = m_properties.GetValue( RowLocation.Group, PropertyManager.TopMargin );

				if( value != null )
				{
					size = ( int )value;
				}
			}

			if( size > 0 )
			{
				if( newBorders == null )
				{
					newBorders = new BorderCollection();
				}

				newBorders.AddTopBorder( new Spacer( new SizeLimits( 0f, size, float.NaN, size, 0, 0 ) ), 0, true, true );
			}

			// Get the bottom margin size.
			size = 0;

			if( ( reportStyle != null ) && reportStyle.IsBottomMarginDefined )
			{
				size = reportStyle.BottomMargin;
			}
			else
			{
				object value = m_properties.GetValue( RowLocation.Group, PropertyManager.BottomMargin );

				if( value != null )
				{
					size = ( int )value;
				}
			}

			if( size > 0 )
			{
				if( newBorders == null )
				{
					newBorders = new BorderCollection();
				}

				newBorders.AddBottomBorder( new Spacer( new SizeLimits( 0f, size, float.NaN, size, 0, 0 ) ), 0, true, true );
			}

			// Get the backColor.
			if( ( reportStyle != null ) && reportStyle.IsBackColorDefined )
			{
				backColor = reportStyle.BackColor;
			}
			else
			{
				object value = m_properties.GetValue( RowLocation.Group, PropertyManager.BackColor );

				if( value != null )
				{
					backColor = ( Color )value;
				}
			}

			// Create a background fill if the backColor is not transparent.
			if( backColor.A > 0 )
			{
				if( newBorders == null )
				{
					newBorders = new BorderCollection();
				}

				newBorders.AddLayer( new Fill( backColor ), true );
			}

			// Add the top border
			ReportLine topBorder = null;

			if( ( reportStyle != null ) && reportStyle.IsTopBorderDefined )
			{
				topBorder = reportStyle.TopBorder;

				// This makes sure that the ReportLine properties are not
				// defaulted.
				if( !topBorder.IsDashStyleDefined &&
					!topBorder.IsForeColorDefined &&
					!topBorder.IsThicknessDefined )
				{
					
					topBorder = null;
				}
			}

			if( topBorder == null )
			{
				object value = m_properties.GetValue( RowLocation.Group, PropertyManager.TopBorder );

				if( value != null )
				{
					topBorder = ( ReportLine )value;
				}
			}

			if( ( topBorder != null ) && ( topBorder.Thickness != ReportLineThickness.None ) )
			{
				if( newBorders == null )
				{
					newBorders = new BorderCollection();
				}

				newBorders.AddTopBorder( RowBordersExpression.GetGridLine( topBorder ), 0, true, true );
			}
			


			// Add the bottom border.
			ReportLine bottomBorder = null;

			if( ( reportStyle != null ) && reportStyle.IsBottomBorderDefined )
			{
				bottomBorder = reportStyle.BottomBorder;

				// This makes sure that the ReportLine properties are not
				// defaulted.
				if( ( bottomBorder.IsDashStyleDefined != true ) &&
					( bottomBorder.IsForeColorDefined != true ) &&
					( bottomBorder.IsThicknessDefined != true ) )
				{
					bottomBorder = null;
				}
			}

			if( bottomBorder == null )
			{
				object value = m_properties.GetValue( RowLocation.Group, PropertyManager.BottomBorder );

				if( value != null )
				{
					bottomBorder = ( ReportLine )value;
				}
			}

			if( ( bottomBorder != null ) && ( bottomBorder.Thickness != ReportLineThickness.None ) )
			{
				if( newBorders == null )
				{
					newBorders = new BorderCollection();
				}

				newBorders.AddBottomBorder( RowBordersExpression.GetGridLine( bottomBorder ), 0, true, true );
			}


			return newBorders;
		}
	}
}
