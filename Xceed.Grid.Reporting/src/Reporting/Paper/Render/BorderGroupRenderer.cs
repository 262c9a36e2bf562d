/*
 * Groups renderers like its base RendererWrapper and also keeps the main element renderer they
 * border. When keep-together fails on the group, the failure can then be reported to that renderer
 * too. Every constructor ends in Initialize, which only stores that reference.
 */
namespace Xceed.Reporting.Paper.Render
{
  /// <summary>
  /// Wraps an ILayoutableRendererCollection that have the ability to handle Border Renderers with a LayoutableRenderer object.
  /// </summary>
  internal class BorderGroupRenderer : RendererWrapper
  {
    public IRepeatWithRenderer MainElementRenderer;

    public BorderGroupRenderer( IRepeatWithRenderer mainElementRenderer )
    {
      this.Initialize( mainElementRenderer );
    }

    public BorderGroupRenderer( IRepeatWithRenderer mainElementRenderer,
      params ILayoutableRenderer[] layoutableRenderers ) : base( layoutableRenderers )
    {
      this.Initialize( mainElementRenderer );
    }

    protected BorderGroupRenderer( IRepeatWithRenderer mainElementRenderer, ILayoutable layoutable, System.Collections.ICollection items ) :
      base( layoutable, items )
    {
      this.Initialize( mainElementRenderer );
    }

    private void Initialize( IRepeatWithRenderer mainElementRenderer )
    {
      this.MainElementRenderer = mainElementRenderer;
    }

    /// <summary>
    /// Runs the base handling first, then forwards the same sender and arguments to the main
    /// renderer, but only when it implements IBorderMainRenderer. A main renderer of any other
    /// kind, or a null one, is not told.
    /// </summary>
    protected override void OnKeepTogetherFailed( GroupAreaResults sender, KeepTogetherEventArgs eventArgs )
    {
      base.OnKeepTogetherFailed( sender, eventArgs );

      IBorderMainRenderer mainRenderer = this.MainElementRenderer as IBorderMainRenderer;

      if( mainRenderer != null )
      {
        mainRenderer.OnBorderKeepTogetherFailed( sender, eventArgs );
      }
    }
  }
}
