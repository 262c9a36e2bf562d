/*
 * Builds a loop from three expressions evaluated by Engine, in the manner of a for statement: an
 * initializer, a boolean condition and an iterator. The condition result is unboxed to bool, so it
 * must evaluate to a boolean. Clone copies each non-null expression so that edits to a copy do not
 * reach the original.
 */
using System;

using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Reporting.Paper
{
	internal class GenericForExpression : ForExpression
	{
		public GenericForExpression( Expression initializer, BooleanExpression condition, Expression iterator )
		{
			m_initializer = initializer;
			m_condition = condition;
			m_iterator = iterator;
		}

		/// <summary>
		/// The initializer and iterator are left null. A null iterator is skipped, but the null
		/// initializer is still passed to Engine.
		/// </summary>
		public GenericForExpression( BooleanExpression condition )
		{
			m_initializer = null;
			m_condition = condition;
			m_iterator = null;
		}

		protected override void EvaluateInitializerCore( ElementRenderer elementRenderer, Environment environment )
		{
			Engine.EvaluateExpression( m_initializer, elementRenderer, environment );
		}

		protected override bool EvaluateConditionCore( ElementRenderer elementRenderer, Environment environment )
		{
			// The unboxing throws if the result is not a bool, including when it is null.
			bool result = ( bool )Engine.EvaluateExpression( m_condition, elementRenderer, environment );
			
			return result;
		}

		protected override void EvaluateIteratorCore( ElementRenderer elementRenderer, Environment environment )
		{
			if( m_iterator != null )
				Engine.EvaluateExpression( m_iterator, elementRenderer, environment );
		}

		public override ForExpression Clone()
		{
			// MemberwiseClone copies only references; the steps below replace each one with its
			// own copy.
			GenericForExpression result = ( GenericForExpression )MemberwiseClone();

			if( m_initializer != null )
				result.m_initializer = m_initializer.Clone();

			if( m_condition != null )
				result.m_condition = ( BooleanExpression )m_condition.Clone();

			if( m_iterator != null )
				result.m_iterator = m_iterator.Clone();

			return result;
		}

		public Expression InitializerExpression
		{
			get
			{
				return m_initializer;
			}
			set
			{
				m_initializer = value;
			}
		}

		public BooleanExpression ConditionExpression
		{
			get
			{
				return m_condition;
			}
			set
			{
				m_condition = value;
			}
		}

		public Expression IteratorExpression
		{
			get
			{
				return m_iterator;
			}
			set
			{
				m_iterator = value;
			}
		}

		protected Expression m_initializer;
		protected BooleanExpression m_condition;
		protected Expression m_iterator;
	}
}
