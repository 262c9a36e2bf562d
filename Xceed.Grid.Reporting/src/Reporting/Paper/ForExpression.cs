/*
 * Models a for loop as three steps: initializer, condition and iterator. Each step is evaluated
 * against an element renderer and the render environment, and subclasses supply the step logic
 * through the Core methods. The two skip flags let a caller suppress the initializer or the
 * iterator for a pass, while the condition is always evaluated. Both flags start false and remain
 * set until a caller clears them.
 */
using System;
using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Reporting.Paper
{
	internal abstract class ForExpression : ICloneable
	{
		public ForExpression()
		{
			m_skipEvaluateInitializer = false;
			m_skipEvaluateIterator = false;
		}

        #region ICloneable Members

		/// <summary>
		/// Forwards to the typed Clone, so both clone paths return the same kind of object.
		/// </summary>
		object ICloneable.Clone()
		{
			return this.Clone();
		}

		#endregion

		public abstract ForExpression Clone();

		/// <summary>
		/// While SkipEvaluateInitializer is true this does nothing, so loop state from an earlier
		/// pass is kept.
		/// </summary>
		public virtual void EvaluateInitializer( ElementRenderer elementRenderer, Environment environment )
		{
			if( !m_skipEvaluateInitializer )
			{
				this.EvaluateInitializerCore( elementRenderer, environment );
			}
		}

		public bool SkipEvaluateInitializer
		{
			get
			{
				return m_skipEvaluateInitializer;
			}

			set
			{
				m_skipEvaluateInitializer = value;
			}
		}

		public virtual bool EvaluateCondition( ElementRenderer elementRenderer, Environment environment )
		{
			return this.EvaluateConditionCore( elementRenderer, environment );
		}

		public virtual void EvaluateIterator( ElementRenderer elementRenderer, Environment environment )
		{
			if( !m_skipEvaluateIterator )
			{
				this.EvaluateIteratorCore( elementRenderer, environment );
			}
		}

		public bool SkipEvaluateIterator
		{
			get
			{
				return m_skipEvaluateIterator;
			}

			set
			{
				m_skipEvaluateIterator = value;
			}
		}

		protected abstract void EvaluateInitializerCore( ElementRenderer elementRenderer, Environment environment );
		protected abstract bool EvaluateConditionCore( ElementRenderer elementRenderer, Environment environment );
		protected abstract void EvaluateIteratorCore( ElementRenderer elementRenderer, Environment environment );

		protected bool m_skipEvaluateInitializer;
		protected bool m_skipEvaluateIterator;
	}
}
