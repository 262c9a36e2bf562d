/*
 * Selects whether progress values count pages or rows.
 */
namespace Xceed.Grid.Reporting
{
    public enum ProgressionValueType
    {
        PageNumber,
        RowNumber
    }
}
