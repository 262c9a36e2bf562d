/*
 * Base class for expressions that yield a RectangleFlags value. Subclasses implement
 * EvaluateRectangleFlagsCore. EvaluateRectangleFlags, marked with ExpressionEvaluationMethod,
 * returns that result unchanged.
 */
using System;
using Xceed.Drawing;

using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Reporting.Paper
{
	internal abstract class RectangleFlagsExpression : TypedExpression
	{
		protected abstract RectangleFlags EvaluateRectangleFlagsCore( ElementRenderer elementRenderer, Environment environment );

		[ ExpressionEvaluationMethod ]
		public RectangleFlags EvaluateRectangleFlags( ElementRenderer elementRenderer, Environment environment )
		{
			RectangleFlags result = EvaluateRectangleFlagsCore( elementRenderer, environment );
			
			return result;
		}
	}
}
