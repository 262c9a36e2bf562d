/*
 * Typed list of synchronizers that runs Reset or Synchronize on each entry in insertion order. The
 * same root renderer is measured again for every synchronizer, and the individual results are
 * discarded.
 */
using System.Collections;

using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
  internal class SynchronizerCollection : CollectionBase
  {
    #region Overrides Method(s) and related stuffs

    public void Reset()
    {
      foreach (Synchronizer synchronizer in this.List)
      {
        synchronizer.Reset();
      }
    }
    #endregion Overrides Method(s) and related stuffs

    #region Add Method

    /// <summary>
    /// Null is ignored and returns -1 instead of an index.
    /// </summary>
    public int Add(Synchronizer item)
    {
      int retVal = -1;

      if (item != null)
      {
        retVal = this.List.Add(item);
      }

      return retVal;
    }
    #endregion Add Method

    #region Remove Method

    public void Remove(Synchronizer item)
    {
      if (item != null)
      {
        this.List.Remove(item);
      }
    }
    #endregion Remove Method

    #region Synchronize Method

    /// <summary>
    /// One failed synchronizer does not stop the others, since return values are ignored.
    /// </summary>
    public void Synchronize(PageRenderer pageRenderer, ILayoutableRenderer rootRenderer, Environment environment)
    {
      foreach (Synchronizer synchronizer in this.List)
      {
        synchronizer.Synchronize(pageRenderer, rootRenderer, environment);
      }
    }
    #endregion Synchronize Method
  }
}
