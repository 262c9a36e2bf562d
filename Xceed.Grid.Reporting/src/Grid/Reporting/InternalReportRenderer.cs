/*
 * Resets the report's DataRowIndex to 0 before the base setup, so every rendering pass starts from
 * the first data row.
 */
using System;
using Xceed.Reporting.Paper;
using Xceed.Reporting.Paper.Render;

namespace Xceed.Grid.Reporting
{
	internal class InternalReportRenderer : Xceed.Reporting.Paper.Render.ReportRenderer
	{
		public InternalReportRenderer( InternalReport internalReport )
			: base( internalReport )
		{
		}

		public override bool SetupRender( Xceed.Reporting.Paper.Render.Environment environment )
		{
			( ( InternalReport )this.Report ).Properties.DataRowIndex = 0;

			return base.SetupRender( environment );
		}
	}
}
