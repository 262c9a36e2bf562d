/*
 * Renders vertical report groups. Whenever a keep-together request for the group or its border
 * fails, the base renderer handles it first, and then the same sender and arguments go to the
 * static Report.OnKeepTogetherFailed.
 */
namespace Xceed.Grid.Reporting
{
  using Xceed.Grid.Editors;
  using Xceed.Reporting.Paper;
  using Xceed.Reporting.Paper.Render;

  internal class ReportVerticalGroupRenderer : GroupRenderer
  {
    public ReportVerticalGroupRenderer( ReportVerticalGroup ReportVerticalGroup ) : base( ReportVerticalGroup )
    {
    }

    public ReportVerticalGroup ReportVerticalGroup
    {
      get
      {
        return ( ReportVerticalGroup ) this.Element;
      }
    }

    protected override void OnKeepTogetherFailed( GroupAreaResults sender, KeepTogetherEventArgs eventArgs )
    {
      base.OnKeepTogetherFailed( sender, eventArgs );
      Report.OnKeepTogetherFailed( sender, eventArgs );
    }

    protected override void OnBorderKeepTogetherFailed( GroupAreaResults sender, KeepTogetherEventArgs eventArgs )
    {
      base.OnBorderKeepTogetherFailed( sender, eventArgs );
      // Border failures go to the same Report handler as content failures.
      Report.OnKeepTogetherFailed( sender, eventArgs );
    }
  }
}
