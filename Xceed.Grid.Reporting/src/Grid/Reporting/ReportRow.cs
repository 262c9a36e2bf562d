/*
 * A horizontal group that lays out one report row, spacing its children by a fixed amount and
 * asking the layout to keep the whole row on one page.
 */
namespace Xceed.Grid.Reporting
{
  using System;
  using Xceed.Reporting.Paper;

  
  
  [DefaultRenderer( typeof( ReportRowRenderer ) )]
  internal class ReportRow : HorizontalGroup
  {
    public ReportRow( Report report )
    {
      Initialize( report );
    }

    public ReportRow( Report report, ElementCollection elements )
      : base( elements )
    {
      Initialize( report );
    }

    private void Initialize( Report report )
    {
      if ( report == null )
        throw new ArgumentNullException( "report" );

      this.HorizontalSpacing = DefaultSpacingList;
      this.KeepTogether = true;

      // when the row does not fit on the page, the cells are removed 
      // from this element and added to another Row.
      this.UseRemovedChildrenSizeLimits = true;
    }

    internal static readonly int DefaultSpacing = 4;
    /// <summary>
    /// The integer spacing of 4 is converted to a float and then to a SpacingList; Initialize
    /// assigns this one static value to every row's HorizontalSpacing.
    /// </summary>
    internal static readonly SpacingList DefaultSpacingList
      = ( SpacingList ) ( float ) DefaultSpacing;
  }

} // namespace Xceed.Grid.Reporting
