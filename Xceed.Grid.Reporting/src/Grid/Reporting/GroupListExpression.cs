/*
 * Emits, on every page evaluation, either the paper group for the grid group at the shared index
 * or a page-break element before and/or after it, as that group's PageBreak setting asks. The
 * group's own report style wins when it defines PageBreak; otherwise the value kept for
 * RowLocation.Group in the property manager is used, and None applies when neither has one. Two
 * flags carry state between calls, so a before-break and its group take two evaluations and an
 * after-break takes one more.
 */
using System;

using Xceed.Grid.Collections;
using Xceed.Reporting.Paper;
using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Grid.Reporting
{
	class GroupListExpression : ElementExpression
	{
		// A grid may have an infinite number of groups so the expression for a
		// group has a pointer to the current group index that is to be changed
		// whenever the group elements are next evaluated.
		private IndexForExpression                  m_indexForExpression;
		private Xceed.Reporting.Paper.Group         m_group;
		private ReadOnlyGroupList                   m_groupList;
		private PropertyManager                     m_groupProperties;
		private Xceed.Reporting.Paper.PageBreak     m_pageBreakElement;
		private bool                                m_beforePageBreakSent;
		/// <summary>
		/// Set once a group has been returned with an After or BeforeAndAfter break, so the next
		/// evaluation returns that break instead of reading a group.
		/// </summary>
		private bool                                m_addPageBreak;

		public GroupListExpression( IndexForExpression indexForExpression, ReadOnlyGroupList groupList, Xceed.Reporting.Paper.Group group, PropertyManager groupProperties )
		{
			m_indexForExpression  = indexForExpression;
			m_groupList           = groupList;
			m_group               = group;
			m_groupProperties     = groupProperties;
		}

		/// <summary>
		/// Clears both pending-break flags so a new pass cannot begin by emitting a break left over
		/// from the previous one.
		/// </summary>
		public void Reset()
		{
			m_addPageBreak = false;
			m_beforePageBreakSent = false;
		}

		public override ExpressionSchedule EvaluationSchedule
		{
			get
			{
				return ExpressionSchedule.EveryPage;
			}
		}

        protected override Element EvaluateElementCore( ElementRenderer elementRenderer, Environment environment )
		{
			// A pending after-break is handled before the index is read; the index is lowered by
			// one, as for a before-break, so returning the break does not consume a group
			// position.
			if( m_addPageBreak )
			{
				m_addPageBreak = false;
                m_indexForExpression.Index--;
                return PageBreakElement;
			}

			GroupBase group = m_groupList[ m_indexForExpression.Index ];

			if( ! m_beforePageBreakSent )
            {
                PageBreak pageBreak = PageBreak.None;
                GroupReportStyle groupStyle = group.GetReportStyleCore() as GroupReportStyle;

                if( ( groupStyle != null ) && groupStyle.IsPageBreakDefined )
                {
                    pageBreak = groupStyle.PageBreak;
                }
                else
                {
                    object value = m_groupProperties.GetValue( RowLocation.Group, PropertyManager.PageBreak );

                    if( value != null )
                    {
                        pageBreak = ( PageBreak )value;
                    }
                }

                // Example: a BeforeAndAfter group yields break, group, break over three calls; the
                // flag set here stops the before-break from being sent twice for the same group.
                if( ( pageBreak == PageBreak.Before ) || ( pageBreak == PageBreak.BeforeAndAfter ) )
                {
                    m_indexForExpression.Index--;
                    m_beforePageBreakSent = true;
                    return PageBreakElement;
                }
            }

            PageBreak rowPageBreak = PageBreak.None;
            GroupReportStyle rowGroupStyle = group.GetReportStyleCore() as GroupReportStyle;

            if( ( rowGroupStyle != null ) && rowGroupStyle.IsPageBreakDefined )
            {
                rowPageBreak = rowGroupStyle.PageBreak;
            }
            else
            {
                object value = m_groupProperties.GetValue( RowLocation.Group, PropertyManager.PageBreak );

                if( value != null )
                {
                    rowPageBreak = ( PageBreak )value;
                }
            }

            if( ( rowPageBreak == PageBreak.After ) || ( rowPageBreak == PageBreak.BeforeAndAfter ) )
            {
                m_addPageBreak = true;
            }

            // Cleared so the next group gets its own before-break check.
            m_beforePageBreakSent = false;

			return m_group;
		}

		/// <summary>
		/// Created once and reused, so every break returned by this instance is the same element.
		/// </summary>
		private Xceed.Reporting.Paper.PageBreak PageBreakElement
		{
			get
			{
				if( m_pageBreakElement == null )
				{
					m_pageBreakElement = new Xceed.Reporting.Paper.PageBreak();
				}

				return m_pageBreakElement;
			}
		}
	}
}
