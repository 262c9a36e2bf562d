/*
 * Names the stage a report generation is in: preparing, printing or exporting.
 */
namespace Xceed.Grid.Reporting
{
    public enum GenerateReportStatus
    {
        Preparing,
        Printing,
        Exporting,
        Rendering
    }
}
