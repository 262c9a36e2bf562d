/*
 * Base class for expressions that yield a System.Drawing.Image. Subclasses implement
 * EvaluateImageCore. EvaluateImage, marked with ExpressionEvaluationMethod, returns that result
 * unchanged.
 */
using System;
using System.Drawing;

using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Reporting.Paper
{
	internal abstract class ImageExpression : TypedExpression
	{
		protected abstract System.Drawing.Image EvaluateImageCore( ElementRenderer elementRenderer, Environment environment );

		[ ExpressionEvaluationMethod ]
		public System.Drawing.Image EvaluateImage( ElementRenderer elementRenderer, Environment environment )
		{
			System.Drawing.Image result = EvaluateImageCore( elementRenderer, environment );
			
			return result;
		}
	}
}
