/*
 * Delegate for handlers that receive report generation progress arguments.
 */
namespace Xceed.Grid.Reporting
{
    public delegate void GenerateReportProgressionEventHandler( object sender, GenerateReportProgressionEventArgs e );
}
