/*
 * Base class for expressions that yield an ImageSizing value. Subclasses implement
 * EvaluateImageSizingCore. EvaluateImageSizing, marked with ExpressionEvaluationMethod, returns
 * that result unchanged.
 */
using System;
using Xceed.Drawing;

using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Reporting.Paper
{
	internal abstract class ImageSizingExpression : TypedExpression
	{
		protected abstract ImageSizing EvaluateImageSizingCore( ElementRenderer elementRenderer, Environment environment );

		[ ExpressionEvaluationMethod ]
		public ImageSizing EvaluateImageSizing( ElementRenderer elementRenderer, Environment environment )
		{
			ImageSizing result = EvaluateImageSizingCore( elementRenderer, environment );
			
			return result;
		}
	}
}
