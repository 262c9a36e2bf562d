/*
 * Abstract expression that produces a ContentAlignment value during rendering. Subclasses
 * implement EvaluateContentAlignmentCore, and the public EvaluateContentAlignment, marked with
 * ExpressionEvaluationMethod, forwards the renderer and environment and returns that value
 * unchanged.
 */
using System;
using System.Drawing;
using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
	internal abstract class ContentAlignmentExpression : TypedExpression
	{
		#region [[Element Rendering]]

		protected abstract ContentAlignment EvaluateContentAlignmentCore( ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment );

		[ExpressionEvaluationMethod]
		public ContentAlignment EvaluateContentAlignment( ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment )
		{
			ContentAlignment result = this.EvaluateContentAlignmentCore( elementRenderer, environment );
			return ( result );
		}
		#endregion //[[Element Rendering]]
	}
}
