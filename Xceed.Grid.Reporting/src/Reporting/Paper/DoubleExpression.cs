using System;
using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// This class represents an expression that can be evaluated to allow
	///  dynamic element creation.
	/// </summary>
	abstract class DoubleExpression : TypedExpression
	{
		protected DoubleExpression() : base()
		{
		}

		protected abstract double EvaluateDoubleCore( ElementRenderer elementRenderer, Environment environment );

		[ExpressionEvaluationMethod]
		public double EvaluateDouble( ElementRenderer elementRenderer, Environment environment )
		{
			double result = this.EvaluateDoubleCore( elementRenderer, environment );
			return result;
		}
	}
}
