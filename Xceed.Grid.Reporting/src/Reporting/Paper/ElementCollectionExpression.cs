/*
 * Base for expressions that produce an element collection: the public evaluation method, marked
 * with ExpressionEvaluationMethod, passes its renderer and environment to the subclass's core
 * method and returns that result unchanged, including null.
 */
using System;
using Xceed.Reporting.Paper;
using System.Windows.Forms;
using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
	internal abstract class ElementCollectionExpression : TypedExpression
	{
		[ExpressionEvaluationMethod]
		public ElementCollection EvaluateElementCollection( ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment )
		{
			ElementCollection returnValue = this.EvaluateElementCollectionCore( elementRenderer, environment );

			return returnValue;
		}

		protected abstract ElementCollection EvaluateElementCollectionCore( ElementRenderer elementRenderer, Xceed.Reporting.Paper.Render.Environment environment );
	}
}
