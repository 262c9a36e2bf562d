using System;
using System.Drawing;

using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
	internal abstract class PenExpression : TypedExpression
	{
		protected abstract Pen EvaluatePenCore( ElementRenderer elementRenderer, Environment environment );

		[ ExpressionEvaluationMethod ]
		public Pen EvaluatePen( ElementRenderer elementRenderer, Environment environment )
		{
			Pen result = EvaluatePenCore( elementRenderer, environment );
			
			return result;
		}
	}
}
