/*
 * Gives each of several header or footer elements an equal share of the page's margin width,
 * leaving 8 units between neighbours and 1 unit of slack per element; e.g. width 800 with 3
 * elements gives (800 - 16) / 3 - 1 ≈ 260.33. On an infinite page it returns NaN instead.
 */
using System;

using Xceed.Reporting.Paper;
using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Grid.Reporting
{
	class HeaderFooterElementWidthExpression : DoubleExpression
	{
		private int m_elementCount;

		public HeaderFooterElementWidthExpression( int elementCount )
		{
			m_elementCount = elementCount;
		}

		public override ExpressionSchedule EvaluationSchedule
		{
			get
			{
				return ExpressionSchedule.OnSetup;
			}
		}

        protected override double EvaluateDoubleCore( ElementRenderer elementRenderer, Environment environment )
		{
			if( ! environment.IsCurrentPageInfinite() )
			{
				return ( ( ( environment.MarginBounds.Width - ( 8f * ( m_elementCount - 1 ) ) ) / m_elementCount ) - 1f );
			}

			return double.NaN;
		}
	}
}
