/*
 * Base class for expressions that yield a SizeD value. Subclasses implement EvaluateSizeDCore.
 * EvaluateSizeD, marked with ExpressionEvaluationMethod, returns that result unchanged.
 */
using System;
using Xceed.Drawing;

using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Reporting.Paper
{
	internal abstract class SizeDExpression : TypedExpression
	{
		protected abstract SizeD EvaluateSizeDCore( ElementRenderer elementRenderer, Environment environment );

		[ ExpressionEvaluationMethod ]
		public SizeD EvaluateSizeD( ElementRenderer elementRenderer, Environment environment )
		{
			SizeD result = EvaluateSizeDCore( elementRenderer, environment );
			
			return result;
		}
	}
}
