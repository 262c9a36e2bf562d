/*
 * Base class for expressions that yield a System.Drawing StringAlignment value. Subclasses
 * implement EvaluateStringAlignmentCore. EvaluateStringAlignment, marked with
 * ExpressionEvaluationMethod, returns that result unchanged.
 */
using System;
using System.Drawing;

using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Reporting.Paper
{
	internal abstract class StringAlignmentExpression : TypedExpression
	{
		protected abstract StringAlignment EvaluateStringAlignmentCore( ElementRenderer elementRenderer, Environment environment );

		[ ExpressionEvaluationMethod ]
		public StringAlignment EvaluateStringAlignment( ElementRenderer elementRenderer, Environment environment )
		{
			StringAlignment result = EvaluateStringAlignmentCore( elementRenderer, environment );
			
			return result;
		}
	}
}
