/*
 * Base class for expressions that yield a PointF value. Subclasses implement EvaluatePointFCore.
 * EvaluatePointF, marked with ExpressionEvaluationMethod, returns that result unchanged.
 */
using System;
using System.Drawing;

using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Reporting.Paper
{
	internal abstract class PointFExpression : TypedExpression
	{
		protected abstract PointF EvaluatePointFCore( ElementRenderer elementRenderer, Environment environment );

		[ ExpressionEvaluationMethod ]
		public PointF EvaluatePointF( ElementRenderer elementRenderer, Environment environment )
		{
			PointF result = EvaluatePointFCore( elementRenderer, environment );
			
			return result;
		}
	}
}
