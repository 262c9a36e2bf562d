/*
 * Base class for expressions that yield a RectangleF value. Subclasses implement
 * EvaluateRectangleFCore. EvaluateRectangleF, marked with ExpressionEvaluationMethod, returns that
 * result unchanged.
 */
using System;
using System.Drawing;

using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Reporting.Paper
{
	internal abstract class RectangleFExpression : TypedExpression
	{
		protected abstract RectangleF EvaluateRectangleFCore( ElementRenderer elementRenderer, Environment environment );

		[ ExpressionEvaluationMethod ]
		public RectangleF EvaluateRectangleF( ElementRenderer elementRenderer, Environment environment )
		{
			RectangleF result = EvaluateRectangleFCore( elementRenderer, environment );
			
			return result;
		}
	}
}
