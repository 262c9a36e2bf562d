/*
 * Group renderer that records the main element renderer it stands for and a SpanningLayer flag,
 * which every constructor sets to false. SpanningLayoutableRendererCollection matches entries
 * through that MainElementRenderer reference.
 */
using System.Collections;

namespace Xceed.Reporting.Paper.Render
{
  internal class SpanGroupRenderer : GenericGroupRenderer
  {
    public ILayoutableRenderer MainElementRenderer;
    public bool SpanningLayer;

    public SpanGroupRenderer( ILayoutableRenderer mainElementRenderer )
    {
      this.Initialize( mainElementRenderer );
    }

    public SpanGroupRenderer( ILayoutableRenderer mainElementRenderer,
      params ILayoutableRenderer[] layoutableRenderers ) : base( layoutableRenderers )
    {
      this.Initialize( mainElementRenderer );
    }

    protected SpanGroupRenderer( ILayoutableRenderer mainElementRenderer,
      ILayoutable layoutable, ICollection items )
      : base( layoutable, items )
    {
      this.Initialize( mainElementRenderer );
    }

    private void Initialize( ILayoutableRenderer mainElementRenderer )
    {
      this.MainElementRenderer = mainElementRenderer;
      this.SpanningLayer = false;
    }
  }
}
