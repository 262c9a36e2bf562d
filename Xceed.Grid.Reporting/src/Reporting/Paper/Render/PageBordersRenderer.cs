/*
 * Declares a group renderer type that adds no behavior of its own. Each constructor passes its
 * layoutable, items or rendering list straight to the matching GenericGroupRenderer constructor.
 */
using System.Collections;

namespace Xceed.Reporting.Paper.Render
{
  internal class PageBordersRenderer : GenericGroupRenderer
  {
    public PageBordersRenderer()
    {
    }

    public PageBordersRenderer( ILayoutable layoutable ) :
      base( layoutable )
    {
    }

    public PageBordersRenderer( params ILayoutableRenderer[] items ) :
      base( items )
    {
    }

    public PageBordersRenderer( ILayoutable layoutable,
      params ILayoutableRenderer[] items ) : base( layoutable, items )
    {
    }

    public PageBordersRenderer( IList renderingRendererList ) :
      base( renderingRendererList )
    {
    }

    public PageBordersRenderer( ILayoutable layoutable, ICollection items ) :
      base( layoutable, items )
    {
    }
  }
}
