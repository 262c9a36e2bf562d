using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// This class represents an expression that can be evaluated to allow
	/// dynamic element creation.
	/// </summary>
	abstract class BorderCollectionExpression : TypedExpression
	{
		protected BorderCollectionExpression() : base()
		{
		}

		protected abstract BorderCollection EvaluateBorderCollectionCore( ElementRenderer elementRenderer, Environment environment );

		[ExpressionEvaluationMethod]
		public BorderCollection EvaluateBorderCollection( ElementRenderer elementRenderer, Environment environment )
		{
			BorderCollection result = this.EvaluateBorderCollectionCore( elementRenderer, environment );
			return result;
		}
	}
}
