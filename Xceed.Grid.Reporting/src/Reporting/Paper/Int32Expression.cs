/*
 * Base class for expressions that yield an int. Subclasses implement EvaluateInt32Core.
 * EvaluateInt32, marked with ExpressionEvaluationMethod, returns that result unchanged.
 */
using System;

using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Reporting.Paper
{
	internal abstract class Int32Expression : TypedExpression
	{
		protected abstract int EvaluateInt32Core( ElementRenderer elementRenderer, Environment environment );

		[ ExpressionEvaluationMethod ]
		public int EvaluateInt32( ElementRenderer elementRenderer, Environment environment )
		{
			int result = EvaluateInt32Core( elementRenderer, environment );
			
			return result;
		}
	}
}
