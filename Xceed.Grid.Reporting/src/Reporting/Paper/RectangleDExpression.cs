/*
 * Base class for expressions that yield a RectangleD value. Subclasses implement
 * EvaluateRectangleDCore. EvaluateRectangleD, marked with ExpressionEvaluationMethod, returns that
 * result unchanged.
 */
using System;
using Xceed.Drawing;

using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Reporting.Paper
{
	internal abstract class RectangleDExpression : TypedExpression
	{
		protected abstract RectangleD EvaluateRectangleDCore( ElementRenderer elementRenderer, Environment environment );

		[ ExpressionEvaluationMethod ]
		public RectangleD EvaluateRectangleD( ElementRenderer elementRenderer, Environment environment )
		{
			RectangleD result = EvaluateRectangleDCore( elementRenderer, environment );
			
			return result;
		}
	}
}
