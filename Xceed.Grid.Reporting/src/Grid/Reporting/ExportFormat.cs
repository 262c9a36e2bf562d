/*
 * Lists the formats a report can be exported to: PDF, HTML, TIFF, JPEG.
 */
namespace Xceed.Grid.Reporting
{
    public enum ExportFormat
    {
        Pdf,
        Html,
        Tiff,
        Jpeg
    }
}
