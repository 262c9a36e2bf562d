/*
 * Defines an abstract expression that yields an Axis during element rendering. Subclasses
 * implement EvaluateAxisCore, and the public EvaluateAxis, marked with ExpressionEvaluationMethod,
 * passes the renderer and environment through and returns that result unchanged.
 */
using System;
using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
	internal abstract class AxisExpression : TypedExpression
	{
		#region [[Element Rendering]]

		protected abstract Axis EvaluateAxisCore( ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment );

		[ExpressionEvaluationMethod]
		public Axis EvaluateAxis( ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment )
		{
			Axis result = this.EvaluateAxisCore( elementRenderer, environment );
			return ( result );
		}
		#endregion //[[Element Rendering]]
	}
}
