/*
 * Group preset to the vertical layouter; every constructor passes it to the base, except the
 * collection overload, which assigns it after the base runs.
 */
#pragma warning disable 1591

namespace Xceed.Reporting.Paper
{
  [DefaultRenderer(typeof(Xceed.Reporting.Paper.Render.GroupRenderer))]
  internal class VerticalGroup : Group
  {
    #region Constructor(s) and related stuffs

    public VerticalGroup()
      : base(Layouters.VerticalLayouter)
    {
    }

    public VerticalGroup(params Element[] elements)
      : base(Layouters.VerticalLayouter, elements)
    {
    }

    public VerticalGroup(SpacingList spacing, params Element[] elements)
      : base(Layouters.VerticalLayouter, spacing, elements)
    {
    }

    /// <summary>
    /// Passes null as the element list, leaving the group empty.
    /// </summary>
    public VerticalGroup(SpacingList spacing)
      : base(Layouters.VerticalLayouter, spacing, null)
    {
    }

    /// <summary>
    /// The base takes only the collection, so the layouter is overwritten afterward.
    /// </summary>
    public VerticalGroup(ElementCollection elements)
      : base(elements)
    {
      this.LayouterInternal = Layouters.VerticalLayouter;
    }
    #endregion Constructor(s) and related stuffs
  }
}
