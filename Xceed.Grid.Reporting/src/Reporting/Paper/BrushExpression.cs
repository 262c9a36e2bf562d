/*
 * Abstract expression that produces a System.Drawing Brush. Subclasses supply EvaluateBrushCore,
 * and the public EvaluateBrush, marked with ExpressionEvaluationMethod, forwards the renderer and
 * environment and returns the result unchanged.
 */
using System;
using System.Drawing;
using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
	internal abstract class BrushExpression : TypedExpression
	{
		#region [[Element Rendering]]

		protected abstract Brush EvaluateBrushCore( ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment );

		[ExpressionEvaluationMethod]
		public Brush EvaluateBrush( ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment )
		{
			Brush result = this.EvaluateBrushCore( elementRenderer, environment );
			return ( result );
		}
		#endregion //[[Element Rendering]]
	}
}
