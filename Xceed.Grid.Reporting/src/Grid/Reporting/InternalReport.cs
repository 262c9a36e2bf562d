/*
 * Pairs one page with a PropertyManager; its DefaultRenderer attribute names
 * InternalReportRenderer, which resets the manager's DataRowIndex before rendering.
 */
using Xceed.Reporting.Paper;

namespace Xceed.Grid.Reporting
{
	[Xceed.Reporting.Paper.DefaultRenderer( typeof( Xceed.Grid.Reporting.InternalReportRenderer ) )]
	internal class InternalReport : Xceed.Reporting.Paper.Report
	{
		public InternalReport( PropertyManager properties, Page page )
			: base( page )
		{
			m_properties = properties;
		}

		public PropertyManager Properties
		{
			get
			{
				return m_properties;
			}
		}

		private PropertyManager m_properties;
	}
}
