/*
 * Draws a horizontal grid line, single or double, across the width of a layout element. It draws
 * either onto a page's Graphics or through a report exporter. The renderer wraps a GridLine
 * element and reads its pen, its Double flag and DoubleGap. GetMinMax lets the width stretch
 * without bound, and Render places the strokes within the laid-out bounds. Export repeats the same
 * vertical placement, using a thinner temporary pen that is assigned to the exporter only for the
 * length of the call.
 */
using System;
using System.Drawing;

using Xceed.Reporting;
using Xceed.Reporting.Paper;
using Xceed.Reporting.Paper.Render;
using Xceed.Reporting.Paper.Text;
using Xceed.Grid.ExcelConversion;

using Environment = Xceed.Reporting.Paper.Render.Environment;



namespace Xceed.Grid.Reporting
{
    internal class GridLineRenderer :
    ElementRenderer
    {
        //
        // Construction
        //

        public GridLineRenderer( GridLine line )
            : base( line )
        {
        }

        //
        // GridLine properties
        //

        public GridLine GridLine
        {
            get
            {
                // The element passed to the base constructor is stored as ElementInternal; the
                // cast holds because the constructor only accepts a GridLine.
                return ( GridLine )this.ElementInternal;
            }
        }

        //
        // Sizing
        //

        public override void GetMinMax( MinMax minmax, MinMax constraints,
            LayoutableCollection parentList, object context )
        {
            base.GetMinMax( minmax, constraints, parentList, context );


            minmax.MinSize.Width += 0.0;


            minmax.DefaultSize.Width += 0.0;

            // Adding positive infinity to any finite width gives infinity, so the maximum width is
            // unbounded while the minimum and default widths keep what the base computed.
            minmax.MaxSize.Width += double.PositiveInfinity;
        }


        //
        // Rendering
        //

        public override bool Render( Environment environment )
        {
            base.Render( environment );

            RectangleF bounds = ( RectangleF )this.Results.Bounds;
            GridLine gridLine = this.GridLine;
            Pen gridLinePen = gridLine.Pen;

            if( gridLine.Double == true )
            {
                // A pen stroke is centred on its coordinate, so offsetting by half the pen width
                // puts the top edge of the stroke on bounds.Top.
                float lineTop = bounds.Top + ( gridLinePen.Width / 2 );

                environment.Graphics.DrawLine( gridLinePen,
                    bounds.Left,
                    lineTop,
                    bounds.Right,
                    lineTop );


                // The second stroke starts one pen width plus DoubleGap below the top edge of the
                // first; with a width of 2 and a gap of 1, the centres sit at Top+1 and Top+4.
                lineTop = bounds.Top + ( gridLinePen.Width * 1.5f ) + GridLine.DoubleGap;

                environment.Graphics.DrawLine( gridLinePen,
                    bounds.Left,
                    lineTop,
                    bounds.Right,
                    lineTop );
            }
            else
            {
                float lineTop = ( bounds.Top + ( gridLinePen.Width / 2 ) );

                environment.Graphics.DrawLine( gridLinePen,
                    bounds.Left,
                    lineTop,
                    bounds.Right,
                    lineTop );
            }

            return false;
        }

        public override bool Export( Exporter exporter, Environment environment )
        {
            base.Export( exporter, environment );

            // A clone is assigned so that thinning it leaves the GridLine's own pen unchanged,
            // since Render keeps using that pen; the clone is disposed and cleared at the end.
            exporter.Pen = ( Pen )this.GridLine.Pen.Clone();

            //We need to draw the lines a little thinner in Excel
            exporter.Pen.Width = exporter.Pen.Width * 0.6f;


            GridLine gridLine = this.GridLine;

            // The positions below use the unscaled pen width, so exported lines sit where Render
            // places them even though they are drawn thinner.
            Pen gridLinePen = gridLine.Pen;

            if( gridLine.Double == true )
            {

                double lineTop = ( exporter.Bounds.Top + ( gridLinePen.Width / 2 ) );

                exporter.ExportLine(
                    exporter.Bounds.Left,
                    lineTop,
                    exporter.Bounds.Right,
                    lineTop );


                lineTop = ( exporter.Bounds.Top + ( gridLinePen.Width * 1.5f ) + GridLine.DoubleGap );

                exporter.ExportLine(
                    exporter.Bounds.Left,
                    lineTop,
                    exporter.Bounds.Right,
                    lineTop );
            }
            else
            {
                double lineTop = ( exporter.Bounds.Top + ( gridLinePen.Width / 2 ) );

                exporter.ExportLine(
                    exporter.Bounds.Left,
                    lineTop,
                    exporter.Bounds.Right,
                    lineTop );

            }

            exporter.Pen.Dispose();
            exporter.Pen = null;

            return false;
        }
    }
}
