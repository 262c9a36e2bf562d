/*
 * Something that reports its minimum and maximum size within constraints, and exposes its Area and
 * results.
 */
namespace Xceed.Reporting.Paper
{
    using Xceed.Reporting.Paper;
    using Xceed.Reporting.Paper.Render;

    interface ILayoutable
    {
        void GetMinMax( MinMax minmax, MinMax constraints, LayoutableCollection parentList, object context);
		Area Area
		{
			get;
		}

		AreaResults Results
		{
			get;
		}
    }
}//end namespace;
