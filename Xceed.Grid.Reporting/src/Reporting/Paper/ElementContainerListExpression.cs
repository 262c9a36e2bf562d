/*
 * Abstract expression that yields an ElementContainerList during rendering. Subclasses implement
 * EvaluateElementContainerListCore, and the public EvaluateElementContainerList, marked with
 * ExpressionEvaluationMethod, forwards the renderer and environment and returns that list
 * unchanged.
 */
using System;
using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
	internal abstract class ElementContainerListExpression : TypedExpression
	{
		#region [[Element Rendering]]

		protected abstract ElementContainerList EvaluateElementContainerListCore( ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment );

		[ExpressionEvaluationMethod]
		public ElementContainerList EvaluateElementContainerList( ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment )
		{
			ElementContainerList result = this.EvaluateElementContainerListCore( elementRenderer, environment );
			return ( result );
		}
		#endregion //[[Element Rendering]]
	}
}
