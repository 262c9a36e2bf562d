/*
 * Abstract expression that produces a System.Drawing FontStyle value. Subclasses implement
 * EvaluateFontStyleCore, and the public EvaluateFontStyle, marked with ExpressionEvaluationMethod,
 * forwards the renderer and environment and returns that style unchanged.
 */
using System;
using System.Drawing;
using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
	internal abstract class FontStyleExpression : TypedExpression
	{
		#region [[Element Rendering]]

		protected abstract System.Drawing.FontStyle EvaluateFontStyleCore( ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment );

		[ExpressionEvaluationMethod]
		public System.Drawing.FontStyle EvaluateFontStyle( ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment )
		{
			System.Drawing.FontStyle result = this.EvaluateFontStyleCore( elementRenderer, environment );
			return ( result );
		}
		#endregion //[[Element Rendering]]
	}
}
