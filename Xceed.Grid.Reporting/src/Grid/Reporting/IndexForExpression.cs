/*
 * Counts from 0 up to, but not including, the maximum given to the constructor. With maxItems 3
 * the condition holds for Index 0, 1 and 2 and fails at 3. A maxItems of 0 or less fails on the
 * first check.
 */
using Xceed.Reporting.Paper;
using Xceed.Reporting.Paper.Render;

namespace Xceed.Grid.Reporting
{
	internal class IndexForExpression : ForExpression
	{
		public IndexForExpression( int maxItems )
			: base()
		{
			m_maxItems = maxItems;
		}

		public override ForExpression Clone()
		{
			// Copies only the limit; the clone's Index starts at 0 whatever this instance has
			// reached.
			return new IndexForExpression( m_maxItems );
		}

		public int Index
		{
			get
			{
				return m_index;
			}

			set
			{
				m_index = value;
			}
		}

		protected override void EvaluateInitializerCore( ElementRenderer elementRenderer, Environment environment )
		{
			m_index = 0;
		}

		protected override bool EvaluateConditionCore( ElementRenderer elementRenderer, Environment environment )
		{
			return ( m_index < m_maxItems );
		}

		protected override void EvaluateIteratorCore( ElementRenderer elementRenderer, Environment environment )
		{
			m_index++;
		}

		private int m_index = 0;
		private int m_maxItems = 0;		
	}
}
