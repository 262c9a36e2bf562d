/*
 * Renderer set that acts as a group in layout. It wraps an ILayoutable whose Area must be a
 * GroupArea and gives that area the RenderingRendererList, so layout works on the child renderers
 * being rendered. Area, Results and GetMinMax are forwarded to the wrapped layoutable. Setup and
 * prepare follow the base stages but can succeed with an empty child list when
 * ProceedOnEmptyChildList is set, and preparing fails while Visible is false. Layout callbacks
 * arrive through explicit interface members and go through protected virtual methods to Engine; a
 * cut off is also passed on to each rendering child.
 */
using System;
using System.Collections;
using Xceed.Reporting.Paper;
using Xceed.Utils.Collections;

namespace Xceed.Reporting.Paper.Render
{
  internal class GenericGroupRenderer : RendererSet, IGroup, IRepeatWithRenderer, ILayoutableRenderer, IRenderer, ILayoutable, IRendererResults, IBorderMainRenderer,
    AreaResults.IInadequateSizeLimitsPosted, AreaResults.ICutOff, GroupAreaResults.IKeepTogetherFailed,
    GroupAreaResults.IPartialChildrenSizeLimitsPosted, GroupAreaResults.IAllChildrenCutOff
  {
    #region Constructors

    /// <summary>
    /// The parameterless and item-array constructors build a default
    /// GenericReportingGroupLayoutable over a GroupAreaResultsNonCopying results object.
    /// </summary>
    public GenericGroupRenderer()
    {
      this.Initialize( new GenericReportingGroupLayoutable( new GroupAreaResultsNonCopying() ), null );
    }

    public GenericGroupRenderer( params ILayoutableRenderer[] items )
    {
      this.Initialize( new GenericReportingGroupLayoutable( new GroupAreaResultsNonCopying() ), items );
    }

    public GenericGroupRenderer( ILayoutable layoutable, params ILayoutableRenderer[] items )
    {
      this.Initialize( layoutable, items );
    }

    /// <summary>
    /// The list is given to the base constructor before Initialize links the group area to
    /// RenderingRendererList.
    /// </summary>
    public GenericGroupRenderer( IList renderingRendererList ) :
      base( renderingRendererList )
    {
      this.Initialize( new GenericReportingGroupLayoutable( new GroupAreaResultsNonCopying() ), null );
    }

    public GenericGroupRenderer( ILayoutable layoutable, ICollection items )
    {
      this.Initialize( layoutable, items );
    }

    public GenericGroupRenderer( ILayoutable layoutable, IList renderingRendererList )
      : base( renderingRendererList )
    {
      this.Initialize( layoutable, null );
    }

    /// <summary>
    /// Throws ArgumentNullException for a null layoutable and ArgumentException when its Area is
    /// not a GroupArea; PropertyTable is already assigned when the second check runs.
    /// </summary>
    private void Initialize( ILayoutable layoutable, ICollection items )
    {
      if( layoutable == null )
      {
        throw new ArgumentNullException();
      }

      // PropertyTable
      this.PropertyTable = new LightHashtable();

      GroupArea groupArea = layoutable.Area as GroupArea;
      if( groupArea == null )
        throw new ArgumentException();

      // init Layoutables
      groupArea.Layoutables = this.RenderingRendererList;

      this.LayoutableInternal = layoutable;

      // Initial items go into Renderers; the list-based constructors pass null, so nothing is
      // added for them.
      if( items != null )
        this.Renderers.AddRange( items );

      this.Name = null;

      // By default the group is visible and still proceeds when it has no children.
      this.ProceedOnEmptyChildList = true;
      this.Visible = true;
    }

    #endregion Constructors

    #region Overrides of BoolRenderer

    public override bool SetupRender( Environment environment )
    {
      bool setupRenderResult = base.SetupRender( environment );

      // A failed base setup is overridden only when RendererList is empty. For example, with no
      // children and ProceedOnEmptyChildList true, this returns true even though the base returned
      // false.
      if( !setupRenderResult && ( this.RendererList.Count <= 0 ) )
      {
        setupRenderResult = this.ProceedOnEmptyChildList;
      }

      return setupRenderResult;
    }

    public override bool PrepareRender( Environment environment )
    {
      bool prepareRenderResult;

      // An invisible group returns false without calling the base PrepareRender.
      if( prepareRenderResult = this.Visible )
      {
        prepareRenderResult = base.PrepareRender( environment );

        // Here the empty check uses RenderingRendererList, whereas SetupRender checks
        // RendererList.
        if( !prepareRenderResult
          && ( this.RenderingRendererList.Count <= 0 ) )
        {
          prepareRenderResult = this.ProceedOnEmptyChildList;
        }

        // Visible is read again after the base has run, so a change to it during preparation still
        // makes this stage fail.
        if( prepareRenderResult && !this.Visible )
        {
          prepareRenderResult = false;
        }
      }

      return prepareRenderResult;
    }

    public void GetMinMax( MinMax minmax, MinMax constraints, LayoutableCollection parentList, object context )
    {
      this.LayoutableInternal.GetMinMax( minmax, constraints, parentList, context );
    }

    #endregion Overrides of BoolRenderer

    #region Interface IRenderer

    public Area Area
    {
      get
      {
        return this.LayoutableInternal.Area;
      }
    }

    public AreaResults Results
    {
      get
      {
        return this.LayoutableInternal.Results;
      }
    }

    /// <summary>
    /// These stage result properties only store values; nothing else in this class reads them.
    /// </summary>
    public BooleanObject SetupRenderResult
    {
      get
      {
        return this.m_setupRenderResult;
      }
      set
      {
        this.m_setupRenderResult = value;
      }
    }

    public BooleanObject PrepareRenderResult
    {
      get
      {
        return this.m_prepareRenderResult;
      }
      set
      {
        this.m_prepareRenderResult = value;
      }
    }

    public BooleanObject RenderResult
    {
      get
      {
        return this.m_renderResult;
      }
      set
      {
        this.m_renderResult = value;
      }
    }

    public bool ExportResult
    {
      get
      {
        return this.m_exportResult;
      }
      set
      {
        this.m_exportResult = value;
      }
    }

    public BooleanObject EndRenderResult
    {
      get
      {
        return this.m_endRenderResult;
      }
      set
      {
        this.m_endRenderResult = value;
      }
    }

    public bool EndRenderResultInconclusive
    {
      get
      {
        return this.m_endRenderResultInconclusive;
      }
      set
      {
        this.m_endRenderResultInconclusive = value;
      }
    }

    #endregion

    #region Interface IRepeatWithRenderer

    public IRepeatWithRenderer RepeatWith
    {
      get
      {
        return this.m_repeatWith;
      }
      set
      {
        this.m_repeatWith = value;
      }
    }
    #endregion

    /// <summary>
    /// Creates an ArrayList on first read and stores it in PropertyTable, so later reads return the
    /// same list.
    /// </summary>
    public IList BorderElementRenderers
    {
      get
      {
        IList borderList = (IList)this.PropertyTable[GenericGroupRenderer.BorderElementRenderersPropertyKey];
        if( borderList == null )
        {
          borderList = new ArrayList();
          this.PropertyTable[GenericGroupRenderer.BorderElementRenderersPropertyKey] = borderList;
        }
        return borderList;
      }

    }

    public BorderRootRenderer BorderRootRenderer
    {
      get
      {
        // Returns null until a value has been set.
        BorderRootRenderer borderRender = (BorderRootRenderer)this.PropertyTable[GenericGroupRenderer.BorderRootRendererPropertyKey];
        return borderRender;
      }
      set
      {
        this.PropertyTable[GenericGroupRenderer.BorderRootRendererPropertyKey] = value;
      }
    }

    /// <summary>
    /// Empty virtual hook that subclasses can override.
    /// </summary>
    public virtual void OnBorderKeepTogetherFailed( GroupAreaResults sender, KeepTogetherEventArgs eventArgs )
    {
      // do nothing
    }

    /// <summary>
    /// Private object instances used as keys, so these entries cannot collide with keys from other
    /// code.
    /// </summary>
    private static readonly object BorderElementRenderersPropertyKey = new object();
    private static readonly object BorderRootRendererPropertyKey = new object();

    #region Interface IGroup

    /// <summary>
    /// IGroup exposes Renderers, not RenderingRendererList.
    /// </summary>
    IList IGroup.Items
    {
      get
      {
        return this.Renderers;
      }
    }

    #endregion

    #region Interface IAreaResults.IInadequateSizeLimitsPosted

    /// <summary>
    /// Each explicit interface member forwards to a protected virtual method, so subclasses can
    /// change the handling.
    /// </summary>
    void AreaResults.IInadequateSizeLimitsPosted.OnInadequateSizeLimitsPosted( AreaResults sender, SizeLimitsPostedEventArgs eventArgs )
    {
      this.OnInadequateSizeLimitsPosted( sender, eventArgs );
    }

    protected virtual void OnInadequateSizeLimitsPosted(
      AreaResults sender,
      SizeLimitsPostedEventArgs eventArgs )
    {
      Engine.OnInadequateSizeLimitsPosted( this, sender, eventArgs );
    }

    #endregion

    #region Interface IAreaResults.ICutOff

    void AreaResults.ICutOff.OnCutOff( AreaResults sender, LayoutEventArgs eventArgs )
    {
      this.OnCutOff( sender, eventArgs );
    }

    /// <summary>
    /// Engine is notified first. Then each rendering child's results get TriggerCutOff with the
    /// same eventArgs, with Layoutable set to that child, so after the loop it refers to the last
    /// child.
    /// </summary>
    protected virtual void OnCutOff( AreaResults sender, LayoutEventArgs eventArgs )
    {
      Engine.OnCutOffFromPage( this, sender, eventArgs );

      foreach( ILayoutableRenderer renderer in this.RenderingRendererList )
      {
        AreaResults results = renderer.Results;
        eventArgs.Layoutable = renderer;

        results.TriggerCutOff( eventArgs );
      }
    }

    #endregion

    #region Interface IGroupAreaResults.IPartialChildrenSizeLimitsPosted

    void GroupAreaResults.IPartialChildrenSizeLimitsPosted.OnPartialChildrenSizeLimitsPosted(
      GroupAreaResults sender,
      ChildrenSizeLimitsPostedEventArgs eventArgs )
    {
      this.OnPartialChildrenSizeLimitsPosted( sender, eventArgs );
    }

    protected virtual void OnPartialChildrenSizeLimitsPosted(
      GroupAreaResults sender,
      ChildrenSizeLimitsPostedEventArgs eventArgs )
    {
      Engine.OnPartialChildrenSizeLimitsPosted( this, sender, eventArgs );
    }

    #endregion

    #region Interface IGroupAreaResults.IKeepTogetherFailed

    void GroupAreaResults.IKeepTogetherFailed.OnKeepTogetherFailed( GroupAreaResults sender, KeepTogetherEventArgs eventArgs )
    {
      this.OnKeepTogetherFailed( sender, eventArgs );
    }

    protected virtual void OnKeepTogetherFailed( GroupAreaResults sender, KeepTogetherEventArgs eventArgs )
    {
      Engine.OnKeepTogetherFailed( this, sender, eventArgs );
    }

    #endregion

    #region Interface IGroupAreaResults.IAllChildrenCutOff

    void GroupAreaResults.IAllChildrenCutOff.OnAllChildrenCutOff(
      GroupAreaResults sender,
      LayoutEventArgs eventArgs )
    {
      this.OnAllChildrenCutOff( sender, eventArgs );
    }

    protected virtual void OnAllChildrenCutOff( GroupAreaResults sender, LayoutEventArgs eventArgs )
    {
      Engine.OnAllChildrenCutOff( this, sender, eventArgs );
    }

    #endregion

    /// <summary>
    /// Initialize requires a GroupArea, so this cast yields one unless LayoutableInternal is
    /// replaced later.
    /// </summary>
    public GroupArea GroupArea
    {
      get
      {
        return this.LayoutableInternal.Area as GroupArea;
      }
    }

    /// <summary>
    /// Initialize does not check the Results type, so this can be null.
    /// </summary>
    public GroupAreaResults GroupAreaResults
    {
      get
      {
        return this.LayoutableInternal.Results as GroupAreaResults;
      }
    }

    public ILayoutable Layoutable
    {
      get
      {
        return this.LayoutableInternal;
      }
    }

    /// <summary>
    /// Read at both ends of PrepareRender.
    /// </summary>
    public bool Visible;

    protected ILayoutable LayoutableInternal;
    public bool ProceedOnEmptyChildList;
    public string Name;

    /// <summary>
    /// A LightHashtable created in Initialize that holds the optional border values under the
    /// static keys.
    /// </summary>
    protected IDictionary PropertyTable;

    /// <summary>
    /// Per-stage results stored for other code to read and write through the IRenderer properties.
    /// </summary>
    protected BooleanObject m_setupRenderResult;
    protected BooleanObject m_prepareRenderResult;
    protected BooleanObject m_renderResult;

    protected bool m_exportResult;
    protected BooleanObject m_endRenderResult;
    protected bool m_endRenderResultInconclusive;

    protected IRepeatWithRenderer m_repeatWith;
  }
}
