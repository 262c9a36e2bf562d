/*
 * Synchronized group built with horizontal false, so it uses the horizontal layouter.
 */
namespace Xceed.Reporting.Paper
{
  internal class VerticalSynchronizedGroup : SynchronizedGroup
  {
    #region Constructor(s) and related stuffs

    public VerticalSynchronizedGroup()
      : base(false)
    {
    }
    #endregion Constructor(s) and related stuffs
  }
}
