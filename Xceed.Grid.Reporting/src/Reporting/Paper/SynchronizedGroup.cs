/*
 * Groups elements so they can share size limits during layout. Adding an element subscribes to its
 * ElementRendererCreated event, and each renderer created afterwards lands in m_layoutables.
 * GroupArea lays out that same collection, together with nested groups added directly. After
 * measuring, SetElementSizeLimits walks this tree and combines the group's masked size limits into
 * every element's overrides. Reset clears renderers recursively but keeps the nested group
 * structure, so it can be reused on the next pass.
 */
using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
  internal class SynchronizedGroup : GenericReportingGroupLayoutable
  {
    #region Constructor(s) and related stuffs

    /// <summary>
    /// Defaults to horizontal, like HorizontalSynchronizedGroup.
    /// </summary>
    public SynchronizedGroup()
      : base(new GroupAreaResultsNonCopying())
    {
      this.Initialize(true, new ElementCollection());
    }

    public SynchronizedGroup(bool horizontal)
      : base(new GroupAreaResultsNonCopying())
    {
      this.Initialize(horizontal, new ElementCollection());
    }


    /// <summary>
    /// The same collection object goes to GroupArea, so later additions are seen by layout without
    /// reassigning.
    /// </summary>
    private void Initialize(bool horizontal, ElementCollection elements)
    {
      this.Horizontal = horizontal;

      this.Elements = elements;
      this.m_layoutables = new LayoutableCollection();

      this.GroupArea.Layoutables = this.m_layoutables;
    }

    #endregion Constructor(s) and related stuffs

    #region Reset Method

    /// <summary>
    /// Walks backward so RemoveAt does not shift entries not yet visited. For [renderer, group,
    /// renderer]: index 2 is removed, index 1 is reset and kept, index 0 is removed, leaving
    /// [group].
    /// </summary>
    public void Reset()
    {
      for (int i = this.m_layoutables.Count - 1; i >= 0; i--)
      {
        SynchronizedGroup group = this.m_layoutables[i] as SynchronizedGroup;

        if (group != null)
        {
          group.Reset();
          continue;
        }

        this.m_layoutables.RemoveAt(i);
      }
    }
    #endregion Reset Method

    #region AddElement Method

    protected ElementCollection Elements;

    /// <summary>
    /// Returns -1 and adds nothing for null. Each call subscribes again, so adding one element
    /// twice attaches the handler twice.
    /// </summary>
    public int AddElement(Element element)
    {
      int retVal = -1;

      if (element != null)
      {
        retVal = this.Elements.Add(element);
        element.ElementRendererCreated += new ElementRendererEventHandler(this.NewElementRendererCreated);
      }

      return retVal;
    }

    public void RemoveElement(Element element)
    {
      if (element != null)
      {
        // A new delegate removes the earlier one because delegate equality compares target and
        // method.
        element.ElementRendererCreated -= new ElementRendererEventHandler(this.NewElementRendererCreated);
        this.Elements.Remove(element);
      }
    }

    /// <summary>
    /// The index is read before the null check, so an out-of-range index fails before anything is
    /// removed.
    /// </summary>
    public void RemoveElementAt(int index)
    {
      Element element = this.Elements[index];

      if (element != null)
      {
        element.ElementRendererCreated -= new ElementRendererEventHandler(this.NewElementRendererCreated);
        this.Elements.RemoveAt(index);
      }
    }
    #endregion AddElement Method

    #region m_layoutables Field

	protected LayoutableCollection m_layoutables;
    #endregion m_layoutables Field

    #region AddSynchronizedGroup Method

    /// <summary>
    /// Nested groups go straight into the layoutables and are not subscribed to any event.
    /// </summary>
    public int AddSynchronizedGroup(SynchronizedGroup group)
    {
      int retVal = -1;

      if (group != null)
      {
        retVal = this.m_layoutables.Add(group);
      }

      return retVal;
    }

    #endregion AddSynchronizedGroup Method

    #region AddElementRenderer Method

	public int AddElementRenderer(ElementRenderer elementRenderer)
    {
      int retVal = -1;

      if (elementRenderer != null)
      {
        retVal = this.m_layoutables.Add(elementRenderer);
      }

      return retVal;
    }
    #endregion AddElementRenderer Method

    #region SetElementSizeLimits Method

    /// <summary>
    /// Each nested group applies its own mask rather than this one. Entries that are neither groups
    /// nor element renderers are skipped.
    /// </summary>
    public void SetElementSizeLimits()
    {
      SizeLimits mask = this.GetEffectiveSizeLimits();

      Element element;
      ElementRenderer elementRenderer;
      SynchronizedGroup group;

      foreach (ILayoutable layoutable in this.m_layoutables)
      {
        group = layoutable as SynchronizedGroup;

        if (group != null)
        {
          group.SetElementSizeLimits();
          continue;
        }

        elementRenderer = layoutable as ElementRenderer;

        if (elementRenderer != null)
        {
          element = elementRenderer.Element;
          // Combined with the mask through the & operator of the overrides type.
          element.SizeLimitOverrides &= mask;
        }
      }
    }

    /// <summary>
    /// Starts from this group's measured results, so it is meaningful only after measuring. Virtual
    /// so derived groups can pick other components.
    /// </summary>
    protected virtual SizeLimits GetEffectiveSizeLimits()
    {
      SizeLimits retVal = this.Results.SizeLimits;

      // Horizontal groups mask with the height components, vertical ones with the width
      // components.
      if (this.Horizontal)
      {
        retVal.Mask(MinMax.Components.AllHeight);
      }
      else
      {
        retVal.Mask(MinMax.Components.AllWidth);
      }

      return retVal;
    }
    #endregion SetElementSizeLimits Method

    #region Horizontal Property

    private bool m_horizontal;

	/// <summary>
	/// True selects the vertical layouter and false the horizontal one.
	/// </summary>
	public bool Horizontal
    {
      get { return m_horizontal; }

      set
      {
        this.m_horizontal = value;

        if (value)
        {
          this.Area.Layouter = Layouters.VerticalLayouter;
        }
        else
        {
          this.Area.Layouter = Layouters.HorizontalLayouter;
        }
      }
    }
    #endregion Horizontal Property

    #region Event Handling

    /// <summary>
    /// Raised once per renderer created for a subscribed element, adding it to the layoutables.
    /// </summary>
    private void NewElementRendererCreated(object sender, ElementRendererEventArgs eventArgs)
    {
      #pragma warning disable 618
      this.AddElementRenderer(eventArgs.ElementRenderer);
      #pragma warning restore 618
    }
    #endregion Event Handling
  }
}
