using System;
using System.Drawing;

using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
	internal abstract class ImageExpression : TypedExpression
	{
		protected abstract Image EvaluateImageCore( ElementRenderer elementRenderer, Environment environment );

		[ ExpressionEvaluationMethod ]
		public Image EvaluateImage( ElementRenderer elementRenderer, Environment environment )
		{
			Image result = EvaluateImageCore( elementRenderer, environment );
			
			return result;
		}
	}
}
