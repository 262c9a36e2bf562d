using System;
using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// This class represents an expression that can be evaluated to allow
	/// dynamic element creation.
	/// </summary>
	abstract class BooleanExpression : TypedExpression
	{
		protected BooleanExpression() : base()
		{
		}

		protected abstract bool EvaluateBooleanCore( ElementRenderer elementRenderer, Environment environment );

		[ExpressionEvaluationMethod]
		public bool EvaluateBoolean( ElementRenderer elementRenderer, Environment environment )
		{
			bool result = this.EvaluateBooleanCore( elementRenderer, environment );
			return result;
		}
	}
}
