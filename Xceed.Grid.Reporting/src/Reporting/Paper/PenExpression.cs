/*
 * Base class for expressions that yield a System.Drawing.Pen. Subclasses implement
 * EvaluatePenCore. EvaluatePen, marked with ExpressionEvaluationMethod, returns that result
 * unchanged.
 */
using System;
using System.Drawing;

using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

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
