/*
 * Spacer whose only setting is a fixed height taken from its constructor.
 */
namespace Xceed.Reporting.Paper
{
  internal class VerticalSpacer : Spacer
  {
    #region Constructor(s) and related stuffs

    public VerticalSpacer(float fixedHeight)
    {
      this.SizeLimitsInternal.FixedHeight = fixedHeight;
    }
    #endregion Constructor(s) and related stuffs
  }
}
