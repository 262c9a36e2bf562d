/*
 * Drives one synchronized group tree. Synchronize measures the page's root renderer at infinite
 * size, and only if that succeeds measures the Root group and pushes its size limits into the
 * elements. Root must be set before Reset or Synchronize, since the default constructor leaves it
 * null.
 */
using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
  internal class Synchronizer
  {
    #region Constructor(s) and related stuffs

    public Synchronizer()
    {
      this.Initialize(null);
    }

    public Synchronizer(SynchronizedGroup root)
    {
      this.Initialize(root);
    }


    private void Initialize(SynchronizedGroup root)
    {
      this.Root = root;
    }

    #endregion Constructor(s) and related stuffs

    #region Reset Method

    public void Reset()
    {
      this.Root.Reset();
    }
    #endregion Reset Method

    #region Root Property

	public SynchronizedGroup Root;
    #endregion Root Property

    #region Synchronize Method

    /// <summary>
    /// Returns the second measurement's result, or false when the first fails; pageRenderer and the
    /// measured sizes are not used.
    /// </summary>
    public bool Synchronize(PageRenderer pageRenderer, ILayoutableRenderer rootRenderer, Environment environment)
    {
      ILayoutable layoutable = rootRenderer;
      bool measured = false;
      Layouter layouter = layoutable.Area.Layouter;

      SizeD availableSize;
      measured = layouter.AskMinMax(environment, layoutable, Limits.InfiniteSize, out availableSize);

      if (measured)
      {
        layoutable = this.Root;
        layouter = layoutable.Area.Layouter;
        measured = layouter.AskMinMax(environment, layoutable, Limits.InfiniteSize, out availableSize);

        this.Root.SetElementSizeLimits();
      }

      return measured;
    }
    #endregion Synchronize Method
  }
}
