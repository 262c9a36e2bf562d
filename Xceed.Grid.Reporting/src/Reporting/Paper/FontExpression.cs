/*
 * Abstract expression that produces a System.Drawing Font. Subclasses supply EvaluateFontCore, and
 * the public EvaluateFont, marked with ExpressionEvaluationMethod, forwards the renderer and
 * environment and returns the result unchanged.
 */
using System;
using System.Drawing;
using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
	internal abstract class FontExpression : TypedExpression
	{
		#region [[Element Rendering]]

		protected abstract Font EvaluateFontCore( ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment );

		[ExpressionEvaluationMethod]
		public Font EvaluateFont( ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment )
		{
			Font result = this.EvaluateFontCore( elementRenderer, environment );
			return ( result );
		}
		#endregion //[[Element Rendering]]
	}
}
