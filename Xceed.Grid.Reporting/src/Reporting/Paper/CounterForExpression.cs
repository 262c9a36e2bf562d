/*
 * Runs a countdown loop. The initializer copies Count into Current, the condition holds while
 * Current is above zero, and each iteration subtracts one. A count of 3 passes the condition with
 * Current at 3, 2 and 1, then fails at 0.
 */
using System;

using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Reporting.Paper
{
	internal class CounterForExpression : ForExpression
	{
		public CounterForExpression( int count )
		{
			CountInternal = count;
		}

		protected override void EvaluateInitializerCore( ElementRenderer elementRenderer, Environment environment )
		{
			CurrentInternal = CountInternal;
		}

		protected override bool EvaluateConditionCore( ElementRenderer elementRenderer, Environment environment )
		{
			// A zero or negative count fails on the first check.
			return CurrentInternal > 0;
		}

		protected override void EvaluateIteratorCore( ElementRenderer elementRenderer, Environment environment )
		{
			CurrentInternal--;
		}

		public override ForExpression Clone()
		{
			CounterForExpression result = ( CounterForExpression )MemberwiseClone();

			return result;
		}

		public int Count
		{
			get
			{
				return CountInternal;
			}
			set
			{
				CountInternal = value;
			}
		}

		public int Current
		{
			get
			{
				return CurrentInternal;
			}
		}

		protected int CountInternal;
		protected int CurrentInternal;
	}
}
