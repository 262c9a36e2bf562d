/*
 * Renders a Spacer, whose work is all in size negotiation. A normal spacer adds its own size
 * limits, while one that demands maximum size takes the space offered.
 */
using System;

namespace Xceed.Reporting.Paper.Render
{

  internal class SpacerRenderer : ElementRenderer
  {
    public SpacerRenderer( Spacer spacer ) : base( spacer )
    {
    }

    /// <summary>
    /// On a finite page, a maximum-size spacer raises its minimum by the constraints' maximum and
    /// its maximum to infinity. On an infinite page it adds nothing beyond the base limits.
    /// Example: a 300 by 100 maximum adds 300 to the minimum width and 100 to the minimum height.
    /// </summary>
    public override void GetMinMax( MinMax sizeLimits, MinMax constraints,
      LayoutableCollection parentList, object context )
    {
      Spacer spacer = this.Spacer;
      Environment environment = ( Environment )context;

      base.GetMinMax( sizeLimits, constraints, parentList, context );
      if ( !spacer.DemandMaximumSize )
      {
        sizeLimits.Add( spacer.SizeLimits );
      }
      else
      {
        // we want to fill our cells
        bool isInfinite = environment.IsCurrentPageInfinite();

        if ( !isInfinite )
        {
          sizeLimits.MinSize.Width += constraints.MaxSize.Width;
          sizeLimits.MinSize.Height += constraints.MaxSize.Height;

          // allow 0-width and 0-height recomputation when we are in column/row mode.
          sizeLimits.MaxSize.Width += double.PositiveInfinity;
          sizeLimits.MaxSize.Height += double.PositiveInfinity;
        }
      }
    }

    public override bool Render( Environment environment )
    {
      bool cutMade = base.Render( environment );

      return cutMade;
    }

    public Spacer Spacer
    {
      get
      {
        return ( Spacer )this.ElementInternal;
      }
    }
  }
}
