/*
 * Base class for expressions that yield a SpacingList. Subclasses implement
 * EvaluateSpacingListCore. EvaluateSpacingList, marked with ExpressionEvaluationMethod, returns
 * that result unchanged.
 */
using System;
using Xceed.Drawing;

using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Reporting.Paper
{
	internal abstract class SpacingListExpression : TypedExpression
	{
		protected abstract SpacingList EvaluateSpacingListCore( ElementRenderer elementRenderer, Environment environment );

		[ ExpressionEvaluationMethod ]
		public SpacingList EvaluateSpacingList( ElementRenderer elementRenderer, Environment environment )
		{
			SpacingList result = EvaluateSpacingListCore( elementRenderer, environment );
			
			return result;
		}
	}
}
