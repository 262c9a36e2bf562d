using System;
using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// This class represents an expression that can be evaluated to allow
	/// dynamic element creation.
	/// </summary>
	abstract class ElementExpression : TypedExpression
	{
		protected ElementExpression() : base()
		{
		}

		protected abstract Element EvaluateElementCore( ElementRenderer elementRenderer, Environment environment );

		[ExpressionEvaluationMethod]
		public Element EvaluateElement( ElementRenderer elementRenderer, Environment environment )
		{
			Element result = this.EvaluateElementCore( elementRenderer, environment );
			return result;
		}
	}
}
