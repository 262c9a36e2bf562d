/*
 * Synchronized group built with horizontal set to true, so its area gets the vertical layouter.
 */
namespace Xceed.Reporting.Paper
{
  internal class HorizontalSynchronizedGroup : SynchronizedGroup
  {
    #region Constructor(s) and related stuffs

    public HorizontalSynchronizedGroup()
      : base(true)
    {
    }
    #endregion Constructor(s) and related stuffs
  }
}
