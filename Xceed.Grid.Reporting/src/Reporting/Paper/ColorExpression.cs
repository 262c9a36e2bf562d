/*
 * Abstract expression that produces a System.Drawing Color. Subclasses supply EvaluateColorCore,
 * and the public EvaluateColor, marked with ExpressionEvaluationMethod, forwards the renderer and
 * environment and returns the result unchanged.
 */
using System;
using System.Drawing;
using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
	internal abstract class ColorExpression : TypedExpression
	{
		#region [[Element Rendering]]

		protected abstract Color EvaluateColorCore( ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment );

		[ExpressionEvaluationMethod]
		public Color EvaluateColor( ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment )
		{
			Color result = this.EvaluateColorCore( elementRenderer, environment );
			return ( result );
		}
		#endregion //[[Element Rendering]]
	}
}
