/*
 * Example for Xceed.Grid.Reporting (Xceed grid reporting over the stand-in core): fills a GridControl from a
 * DataTable, builds a Report from it and exports the report to a PDF file.
 * Usage: XceedReportExample.exe [output.pdf]
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Grid.Reporting;

namespace XceedReportExample
{
	internal static class Program
	{
		[STAThread]
		private static int Main( string[] args )
		{
			string output = args.Length > 0 ? args[ 0 ] : "grid-report.pdf";

			DataTable table = new DataTable( "Articles" );
			table.Columns.Add( "Article", typeof( string ) );
			table.Columns.Add( "Description", typeof( string ) );
			table.Columns.Add( "Stock", typeof( int ) );
			table.Columns.Add( "Price", typeof( decimal ) );
			for( int i = 1; i <= 40; i++ )
				table.Rows.Add( "ART" + i.ToString( "000" ), "Article number " + i, i * 7 % 23, 1.25m * i );

			using( Form form = new Form() )
			{
				GridControl grid = new GridControl();
				grid.Dock = DockStyle.Fill;
				grid.FixedHeaderRows.Add( new ColumnManagerRow() );
				form.Controls.Add( grid );
				grid.DataSource = table.DefaultView;
				form.CreateControl();
				grid.Columns[ "Price" ].FormatSpecifier = "0.00";
				Console.WriteLine( "Grid: {0} columns, {1} data rows", grid.Columns.Count, grid.DataRows.Count );

				Report report = new Report( grid );
				report.GenerateReportProgression += ( sender, e ) => Console.WriteLine( "  {0} page {1}", e.Status, e.PageNumber );
				try
				{
					report.ExportToPdf( output );
					Console.WriteLine( "Exported {0} page(s) to {1} ({2} bytes)", report.TotalPages, output, new FileInfo( output ).Length );
					return 0;
				}
				catch( Exception exception )
				{
					Console.WriteLine( "The report stopped: {0}", exception );
					return 1;
				}
			}
		}
	}
}
