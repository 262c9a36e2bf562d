/*
 * Base class for expressions that yield a SizeF value. Subclasses implement EvaluateSizeFCore.
 * EvaluateSizeF, marked with ExpressionEvaluationMethod, returns that result unchanged.
 */
using System;
using System.Drawing;

using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Reporting.Paper
{
	internal abstract class SizeFExpression : TypedExpression
	{
		protected abstract SizeF EvaluateSizeFCore( ElementRenderer elementRenderer, Environment environment );

		[ ExpressionEvaluationMethod ]
		public SizeF EvaluateSizeF( ElementRenderer elementRenderer, Environment environment )
		{
			SizeF result = EvaluateSizeFCore( elementRenderer, environment );
			
			return result;
		}
	}
}
