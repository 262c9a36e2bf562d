/*
 * Base class for expressions that yield a StepRuleCollection. Subclasses implement
 * EvaluateStepRuleCollectionCore. EvaluateStepRuleCollection, marked with
 * ExpressionEvaluationMethod, returns that result unchanged.
 */
using System;
using Xceed.Drawing;

using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Reporting.Paper
{
	internal abstract class StepRuleCollectionExpression : TypedExpression
	{
		protected abstract StepRuleCollection EvaluateStepRuleCollectionCore( ElementRenderer elementRenderer, Environment environment );

		[ ExpressionEvaluationMethod ]
		public StepRuleCollection EvaluateStepRuleCollection( ElementRenderer elementRenderer, Environment environment )
		{
			StepRuleCollection result = EvaluateStepRuleCollectionCore( elementRenderer, environment );
			
			return result;
		}
	}
}
