using System;
using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// This class represents an expression that can be evaluated to allow
	///  dynamic element creation.
	/// </summary>
	abstract class StringExpression : TypedExpression
	{
		protected StringExpression() : base()
		{
		}

		protected abstract string EvaluateStringCore( ElementRenderer elementRenderer, Environment environment );

		[ExpressionEvaluationMethod]
		public string EvaluateString( ElementRenderer elementRenderer, Environment environment )
		{
			string result = this.EvaluateStringCore( elementRenderer, environment );
			return result;
		}
	}
}
