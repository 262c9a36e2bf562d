/*
 * Base class for expressions that yield a PointD value. Subclasses implement EvaluatePointDCore.
 * EvaluatePointD, marked with ExpressionEvaluationMethod, returns that result unchanged.
 */
using System;
using Xceed.Drawing;

using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Reporting.Paper
{
	internal abstract class PointDExpression : TypedExpression
	{
		protected abstract PointD EvaluatePointDCore( ElementRenderer elementRenderer, Environment environment );

		[ ExpressionEvaluationMethod ]
		public PointD EvaluatePointD( ElementRenderer elementRenderer, Environment environment )
		{
			PointD result = EvaluatePointDCore( elementRenderer, environment );
			
			return result;
		}
	}
}
