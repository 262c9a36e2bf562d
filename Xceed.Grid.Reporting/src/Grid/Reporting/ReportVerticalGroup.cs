/*
 * A vertical group that uses ReportVerticalGroupRenderer by default and adds nothing else.
 */
namespace Xceed.Grid.Reporting
{
  using Xceed.Reporting.Paper;

  [DefaultRenderer( typeof( ReportVerticalGroupRenderer ) )]
  internal class ReportVerticalGroup : VerticalGroup
  {
    public ReportVerticalGroup()
      : base()
    {
    }
  }

} // namespace Xceed.Grid.Reporting
