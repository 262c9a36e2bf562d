using System;

using Xceed.Grid;
using Xceed.Grid.Collections;
using Xceed.Reporting.Paper;
using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Grid.Reporting
{
	/// <summary>
	/// Used to query if a Group should be displayed or not.
	/// </summary>
	class GroupVisibleExp : BooleanExpression
	{
		// A grid may have an infinite number of groups so the expression for a
		// group expression has a pointer to the current group index that is to be changed
		// whenever the group elements are next evaluated.
		private IndexForExpression m_indexForExpression;
		private ReadOnlyGroupList m_groupList;
		private PropertyManager m_properties;

		public GroupVisibleExp( IndexForExpression indexForExpression, ReadOnlyGroupList groupList, PropertyManager properties )
		{
			m_indexForExpression	= indexForExpression;
			m_groupList				= groupList;
			m_properties			= properties;
		}

		public override ExpressionSchedule EvaluationSchedule
		{
			get
			{
				return ExpressionSchedule.OnSetup;
			}
		}
		protected override bool EvaluateBooleanCore( ElementRenderer elementRenderer, Environment environment )
		{
			bool result = true;

			Group group = m_groupList[ m_indexForExpression.Index ];
			GridElementReportStyle reportStyle = group.GetReportStyleCore();

			if( ( reportStyle != null ) && reportStyle.IsVisibleDefined )
			{
				result = reportStyle.Visible;
			}
			else
			{
				object value = m_properties.GetValue( RowLocation.Group, PropertyManager.Visible );

				if( value != null )
				{
					result = ( value == PropertyManager.TrueValue );
				}
			}

			return result;
		}
	}
}
