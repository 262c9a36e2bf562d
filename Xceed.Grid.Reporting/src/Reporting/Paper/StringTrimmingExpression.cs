/*
 * Base class for expressions that yield a System.Drawing StringTrimming value. Subclasses
 * implement EvaluateStringTrimmingCore. EvaluateStringTrimming, marked with
 * ExpressionEvaluationMethod, returns that result unchanged.
 */
using System;
using System.Drawing;

using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Reporting.Paper
{
	internal abstract class StringTrimmingExpression : TypedExpression
	{
		protected abstract StringTrimming EvaluateStringTrimmingCore( ElementRenderer elementRenderer, Environment environment );

		[ ExpressionEvaluationMethod ]
		public StringTrimming EvaluateStringTrimming( ElementRenderer elementRenderer, Environment environment )
		{
			StringTrimming result = EvaluateStringTrimmingCore( elementRenderer, environment );
			
			return result;
		}
	}
}
