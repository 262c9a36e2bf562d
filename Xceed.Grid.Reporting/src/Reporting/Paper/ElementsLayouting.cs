/*
 * Names three ways of placing elements: vertical, horizontal or layered.
 */
namespace Xceed.Reporting.Paper
{
	using Xceed.Reporting.Paper;

    internal enum ElementsLayouting
    {
        Vertical,
        Horizontal,
        Layered
    }
}//end namespace;
