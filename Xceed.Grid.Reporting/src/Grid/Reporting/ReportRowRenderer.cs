/*
 * Renders report rows and, on each of three passes (measuring, rendering and exporting), reports
 * progress to the owning report through ReportRowProgression, storing its answer in the
 * environment's Cancel flag. Every pass casts the context or environment it receives to
 * GridReportEnvironment, so it must be one. Two border flags are kept in the renderer's property
 * table under private static keys.
 */
namespace Xceed.Grid.Reporting
{
  using System;
  using Xceed.Grid.Editors;
  using Xceed.Reporting.Paper;
  using Xceed.Reporting.Paper.Render;

  internal class ReportRowRenderer : GroupRenderer
  {
    public ReportRowRenderer( ReportRow row ) : base ( row )
    {
    }

    public ReportRow ReportRow
    {
      get
      {
        return ( ReportRow ) this.Element;
      }
    }

    /// <summary>
    /// Reads as true while no value is stored, so a row counts as having an empty top border until
    /// it is set false; the setter stores the shared TrueValue or FalseValue objects.
    /// </summary>
    public bool IsTopBorderEmpty
    {
      get
      {
        return ( !this.PropertyTable.Contains( ReportRowRenderer.IsTopBorderEmptyPropertyKey ) )
          || ( this.PropertyTable[ ReportRowRenderer.IsTopBorderEmptyPropertyKey ] == PropertyManager.TrueValue );
      }

      set
      {
        this.PropertyTable[ ReportRowRenderer.IsTopBorderEmptyPropertyKey ] = ( value ) ? PropertyManager.TrueValue : PropertyManager.FalseValue;
      }
    }
    public bool IsBottomBorderEmpty
    {
      get
      {
        return ( !this.PropertyTable.Contains( ReportRowRenderer.IsBottomBorderEmptyPropertyKey ) )
          || ( this.PropertyTable[ ReportRowRenderer.IsBottomBorderEmptyPropertyKey ] == PropertyManager.TrueValue );
      }

      set
      {
        this.PropertyTable[ ReportRowRenderer.IsBottomBorderEmptyPropertyKey ] = ( value ) ? PropertyManager.TrueValue : PropertyManager.FalseValue;
      }
    }

    public override void GetMinMax( MinMax minmax, MinMax constraints, LayoutableCollection parentList, object context )
    {
      GridReportEnvironment environment = ( GridReportEnvironment ) context;
      Report report = environment.GridReport;
      environment.Cancel = report.ReportRowProgression( GenerateReportStatus.Preparing, environment.PageNumber, environment.IsCurrentPageInfinite() );

      base.GetMinMax( minmax, constraints, parentList, context );

      // To kill the parent (ReportContent) because the source cannot be interrupted if infinite.
      if ( environment.Cancel )
      {
        // Adding the largest double to both bounds makes the row's measured size impossible to
        // fit; this runs after base.GetMinMax, so it adds onto the base measure.
        minmax.Add( double.MaxValue, double.MaxValue );
      }
    }
    
    public override bool Render( Xceed.Reporting.Paper.Render.Environment environment )
    {
      GridReportEnvironment gridReportEnvironment = ( GridReportEnvironment ) environment;
      Report report = gridReportEnvironment.GridReport;

      // The mode is chosen from IsExport, so a render pass made during an export reports Exporting
      // rather than Rendering.
      GenerateReportStatus generateReportStatus
        = ( gridReportEnvironment.IsExport ) ? GenerateReportStatus.Exporting
        : GenerateReportStatus.Rendering;

      bool isCurrentPageInfinite = gridReportEnvironment.IsCurrentPageInfinite();
      gridReportEnvironment.Cancel = report.ReportRowProgression( generateReportStatus, gridReportEnvironment.PageNumber, isCurrentPageInfinite );

      return base.Render( environment );
    }

    public override bool Export( Exporter exporter, Xceed.Reporting.Paper.Render.Environment environment )
    {
      // For a NullExporter no progress is reported and Cancel keeps whatever value it already had.
      if ( !( exporter is NullExporter ) )
      {
        GridReportEnvironment gridReportEnvironment = ( GridReportEnvironment ) environment;
        Report report = gridReportEnvironment.GridReport;
        gridReportEnvironment.Cancel = report.ReportRowProgression( GenerateReportStatus.Exporting, gridReportEnvironment.PageNumber, gridReportEnvironment.IsCurrentPageInfinite() );
      }

      return base.Export( exporter, environment );
    }

    static private readonly object IsTopBorderEmptyPropertyKey = new object();
    static private readonly object IsBottomBorderEmptyPropertyKey = new object();
  }
}
