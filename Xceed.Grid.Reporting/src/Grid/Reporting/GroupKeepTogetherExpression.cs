using System;

using Xceed.Grid;
using Xceed.Grid.Collections;
using Xceed.Reporting.Paper;
using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Grid.Reporting
{
	class GroupKeepTogetherExpression : BooleanExpression
	{
		// A grid may have an infinite number of groups so the expression for a
		// group has a pointer to the current group index that is to be changed
		// whenever the group elements are next evaluated.
		private IndexForExpression m_indexForExpression;
		private ReadOnlyGroupList m_groupList;
		private PropertyManager m_properties;

		public GroupKeepTogetherExpression( IndexForExpression indexForExpression, ReadOnlyGroupList groupList, PropertyManager properties )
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
			bool result = false;

			Group group = m_groupList[ m_indexForExpression.Index ];
			GroupReportStyle reportStyle = group.GetReportStyleCore() as GroupReportStyle;

			if( ( reportStyle != null ) && reportStyle.IsKeepTogetherDefined )
			{
				result = reportStyle.KeepTogether;
			}
			else
			{
				object value = m_properties.GetValue( RowLocation.Group, PropertyManager.KeepTogether );

				if( value != null )
				{
					result = ( value == PropertyManager.TrueValue );
				}
			}

			return result;
		}
	}
}
