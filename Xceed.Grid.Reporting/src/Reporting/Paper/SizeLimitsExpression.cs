/*
 * Base class for expressions that yield a SizeLimits value. Subclasses implement
 * EvaluateSizeLimitsCore. EvaluateSizeLimits, marked with ExpressionEvaluationMethod, returns that
 * result unchanged.
 */
using System;
using Xceed.Drawing;

using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Reporting.Paper
{
	internal abstract class SizeLimitsExpression : TypedExpression
	{
		protected abstract SizeLimits EvaluateSizeLimitsCore( ElementRenderer elementRenderer, Environment environment );

		[ ExpressionEvaluationMethod ]
		public SizeLimits EvaluateSizeLimits( ElementRenderer elementRenderer, Environment environment )
		{
			SizeLimits result = EvaluateSizeLimitsCore( elementRenderer, environment );
			
			return result;
		}
	}
}
