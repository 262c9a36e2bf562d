/*
 * How an image area sizes itself: zero, image size, or infinite.
 */
namespace Xceed.Reporting.Paper
{
    internal enum ImageAreaSizing
    {
        Zero,
        ImageSize,
        Infinite,
        Constant
    }//end enum
}
