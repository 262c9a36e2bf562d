/*
 * Expands one grid group into report elements during setup. Each evaluation reads the current
 * position from a shared IndexForExpression and picks that group from the read-only list. It then
 * derives a property manager for the group from the parent's properties and the group's report
 * style. Finally it has the Report populate a new element collection anchored on the renderer's
 * element.
 */
using System;

using Xceed.Grid;
using Xceed.Grid.Collections;
using Xceed.Grid.Expressions;
using Xceed.Reporting.Paper;
using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;


namespace Xceed.Grid.Reporting
{
    internal class GroupCreatorExpression :
    ElementCollectionExpression
    {
        public GroupCreatorExpression( IndexForExpression indexForExpression, Xceed.Grid.Collections.ReadOnlyGroupList groups,
            Report report, PropertyManager groupProperties )
        {
            m_indexForExpression = indexForExpression;
            m_groups = groups;
            m_report = report;
            m_groupProperties = groupProperties;
        }

        public override ExpressionSchedule EvaluationSchedule
        {
            get
            {
                return ExpressionSchedule.OnSetup;
            }
        }

        protected override ElementCollection EvaluateElementCollectionCore( ElementRenderer elementRenderer,
            Environment environment )
        {
            // An invisible renderer gets no elements, and null is returned rather than an empty
            // collection.
            if( !elementRenderer.Visible )
            {
                return null;
            }

            ElementCollection elementCollectionResult = new ElementCollection();
            // The index is read at evaluation time, not at construction, so whatever position
            // IndexForExpression holds when setup evaluates decides the group.
            Group group = m_groups[ m_indexForExpression.Index ];
            // The 'as' cast yields null when the style is not a GroupReportStyle, and that null is
            // passed on to CreateSubGroupPropertyManager.
            GroupReportStyle groupReportStyle = group.GetReportStyleCore() as GroupReportStyle;

            PropertyManager newGroupProperties =
                m_groupProperties.CreateSubGroupPropertyManager( groupReportStyle );

            Element anchorGroupElement = elementRenderer.Element;

            m_report.PopulateGroup( anchorGroupElement, group, elementCollectionResult, newGroupProperties, false );

            return elementCollectionResult;
        }


        private IndexForExpression                          m_indexForExpression;
        private Xceed.Grid.Collections.ReadOnlyGroupList    m_groups;
        private Report                                      m_report;
        private PropertyManager                             m_groupProperties;
    }
}
