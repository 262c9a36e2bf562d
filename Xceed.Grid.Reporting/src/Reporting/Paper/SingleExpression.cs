/*
 * Base class for expressions that yield a float. Subclasses implement EvaluateSingleCore.
 * EvaluateSingle, marked with ExpressionEvaluationMethod, returns that result unchanged.
 */
using System;

using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Reporting.Paper
{
	internal abstract class SingleExpression : TypedExpression
	{
		protected abstract float EvaluateSingleCore( ElementRenderer elementRenderer, Environment environment );

		[ ExpressionEvaluationMethod ]
		public float EvaluateSingle( ElementRenderer elementRenderer, Environment environment )
		{
			float result = EvaluateSingleCore( elementRenderer, environment );
			
			return result;
		}
	}
}
