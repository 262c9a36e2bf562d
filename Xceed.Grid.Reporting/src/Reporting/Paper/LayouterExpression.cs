/*
 * Base class for expressions that yield a Layouter. Subclasses implement EvaluateLayouterCore.
 * EvaluateLayouter, marked with ExpressionEvaluationMethod, returns that result unchanged.
 */
using System;

using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Reporting.Paper
{
	internal abstract class LayouterExpression : TypedExpression
	{
		protected abstract Layouter EvaluateLayouterCore( ElementRenderer elementRenderer, Environment environment );

		[ ExpressionEvaluationMethod ]
		public Layouter EvaluateLayouter( ElementRenderer elementRenderer, Environment environment )
		{
			Layouter result = EvaluateLayouterCore( elementRenderer, environment );

			return result;
		}
	}
}
