/*
 * Extends the render environment with the report being produced and an IsExport flag, which starts
 * false, so renderers can reach report-level state.
 */
using System;
using System.Drawing.Printing;

using Xceed.Reporting.Paper.Render;

using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Grid.Reporting
{
    internal class GridReportEnvironment :
    Environment
    {
        public Report           GridReport;
        public bool             IsExport;


        public GridReportEnvironment( Report gridReport )
        {
            this.GridReport = gridReport;
            this.IsExport   = false;
        }
    }
}
