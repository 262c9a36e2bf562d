/*
 * Whether an image keeps a fixed size or is flexible.
 */
namespace Xceed.Reporting.Paper
{
    enum ImageSizing
    {
        Fixed,
        Flexible,
        Natural
    }//end enum
}
