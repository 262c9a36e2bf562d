/*
 * Groups layoutable renderers under a new GenericReportingGroupLayoutable whose results are
 * GroupAreaResultsNonCopying. After a successful base PrepareRender, it sets the group area's
 * horizontal and vertical weights to the sums of its rendering children's weights.
 */
using System;

namespace Xceed.Reporting.Paper.Render
{

  /// <summary>
  /// Wraps an ILayoutableRendererCollection with a LayoutableRenderer object.
  /// </summary>
  internal class RendererWrapper : GenericGroupRenderer
  {
    public RendererWrapper( ) :
      this( new ILayoutableRenderer[ 0 ] )
    {
    }

    public RendererWrapper( params ILayoutableRenderer[ ] layoutableRenderers ) :
      base( new GenericReportingGroupLayoutable( new GroupAreaResultsNonCopying() ), layoutableRenderers )
    {
    }

    protected RendererWrapper( ILayoutable layoutable, System.Collections.ICollection items ) :
      base( layoutable, items )
    {
    }

    public override bool PrepareRender( Environment environment )
    {
      bool success = base.PrepareRender( environment );

      if (success)
      {
        // For example, children with horizontal weights 1 and 2 give the group a horizontal weight
        // of 3. With no rendering children, both weights become 0.
        double horizontalWeight = 0;
        double verticalWeight = 0;
        foreach ( ILayoutable layoutable in this.RenderingRendererList )
        {
          Area layoutableArea = layoutable.Area;
          horizontalWeight += layoutableArea.HorizontalWeight;
          verticalWeight += layoutableArea.VerticalWeight;
        }
        Area groupArea = Area;
        // calculate the groups weight from its renderers.
        groupArea.HorizontalWeight = horizontalWeight;
        groupArea.VerticalWeight = verticalWeight;
      }

      return success;
    }

    /// <summary>
    /// Casts the layoutable given at construction, and throws if it isn't a GenericGroupLayoutable.
    /// </summary>
    public GenericGroupLayoutable GenericGroupLayoutable
    {
      get
      {
        return ( GenericGroupLayoutable )this.LayoutableInternal;
      }
    }
  }
}
