/*
 * Image export scale factors; TiffPrintController multiplies pixel size and DPI by these.
 */
namespace Xceed.Grid.Reporting
{
    public enum ImageExportResolution
    {
        Standard = 1,
        Fine = 2,
        SuperFine = 3
    }
}
