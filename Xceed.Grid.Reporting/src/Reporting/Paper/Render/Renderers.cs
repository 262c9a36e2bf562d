/*
 * Renderers that turn report elements into laid-out, drawn or exported output on paper. The
 * renderers share a lifecycle of setup, reset, prepare, render or export, end and cleanup, and
 * GenericLayoutableRenderer supplies default steps for it plus storage for their results.
 * Per-renderer overrides of element values, such as a fill's brush or a group's element list, live
 * in a PropertyTable under private static key objects. Those overrides are written when an
 * element's expression is evaluated at its scheduled stage. GroupRenderer drives a child
 * ElementSet through each lifecycle step and hands the set's renderer list to its GroupArea for
 * layout, while layout notifications such as cut-off are passed on to static Engine handlers.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Collections;

namespace Xceed.Reporting.Paper.Render
{
  #region LayoutableRendererDictionary Class

  /// <summary>
  /// Typed wrapper over DictionaryBase that maps one renderer to another. Lookup goes through the
  /// inner Hashtable, so a missing key reads back as null rather than throwing.
  /// </summary>
  internal class LayoutableRendererDictionary : DictionaryBase
  {
    public ILayoutableRenderer this[ ILayoutableRenderer key ]
    {
      get
      {
        // The cast only succeeds for values stored as ILayoutableRenderer; this indexer's setter
        // guarantees that for entries it adds.
        return ( ILayoutableRenderer )Dictionary[ key ];
      }
      set
      {
        Dictionary[ key ] = value;
      }
    }
  }

  #endregion

  #region FillRenderer class

  /// <summary>
  /// Renderer for a Fill element: it paints its bounds with a brush and can stretch to any size.
  /// </summary>
  internal class FillRenderer : ElementRenderer
  {
    /// <summary>
    /// Private identity key, so the brush override cannot collide with other entries in the shared
    /// PropertyTable.
    /// </summary>
    private static readonly object BrushPropertyKey = new object();

    public FillRenderer( Fill fill ) :
      base( fill )
    {
    }

    public override void GetMinMax( MinMax minmax, MinMax constraints, LayoutableCollection parentList, object context )
    {
      // Minimum and default sizes keep the base values because zero is added to them. The maximum
      // becomes positive infinity, so layout may stretch a fill to whatever space its container
      // gives it.
      base.GetMinMax( minmax, constraints, parentList, context );

      // Increase minimum size by 0 element size.
      minmax.MinSize.Width += 0;
      minmax.MinSize.Height += 0;

      // Increase default size by 0 element size.
      minmax.DefaultSize.Width += 0;
      minmax.DefaultSize.Height += 0;

      // Increase maximum size by 0 element size.
      minmax.MaxSize.Width += double.PositiveInfinity;
      minmax.MaxSize.Height += double.PositiveInfinity;
    }

    public override bool Render( Environment environment )
    {
      base.Render( environment );

      Graphics graphics = environment.Graphics;

      // Compositing settings are changed only inside a saved state and restored after the fill, so
      // later renderers drawing on the same Graphics are not affected.
      GraphicsState originalGraphicsState = graphics.Save();
      graphics.CompositingMode = CompositingMode.SourceOver;
      graphics.CompositingQuality = CompositingQuality.HighQuality;
      graphics.FillRectangle( this.Brush, ( System.Drawing.Rectangle )this.Results.Bounds );
      graphics.Restore( originalGraphicsState );

      // A fill finishes in one pass, so this reports false whatever the base call returned.
      return false;
    }

    public override bool Export( Exporter exporter, Environment environment )
    {
      bool result = base.Export( exporter, environment );

      // The brush must be on the exporter before ExportFill, which takes the brush from the
      // exporter rather than as an argument.
      exporter.Brush = this.Brush;
      exporter.ExportFill();

      return result;
    }

    /// <summary>
    /// Reads the renderer's override first and falls back to the Fill element's own brush. The
    /// override is set by EvaluateExpressions or by any direct assignment.
    /// </summary>
    [ BindToElementExpression( "BrushExpression", "BrushExpressionSchedule" ) ]
    public Brush Brush
    {
      get
      {
        if( this.PropertyTable.Contains( BrushPropertyKey ) )
        {
          Brush result = ( Brush )this.PropertyTable[ BrushPropertyKey ];
          return result;
        }

        return this.Fill.Brush;
      }
      set
      {
        // Stores the brush only for this renderer; the shared Fill element is left unchanged.
        this.PropertyTable[ BrushPropertyKey ] = value;
      }
    }

    public Fill Fill
    {
      get
      {
        return ( Fill )this.ElementInternal;
      }
    }

    /// <summary>
    /// Evaluates the brush expression only at its own scheduled stage. A schedule of Automatic
    /// defers to the Fill's BrushExpressionSchedule. For example, Automatic with a Fill schedule of
    /// RecordRendering evaluates only when currentTime equals RecordRendering, and every other
    /// stage leaves the brush alone.
    /// </summary>
    public override void EvaluateExpressions( ExpressionSchedule currentTime, Environment environment )
    {
      Fill fill = this.Fill;
      base.EvaluateExpressions( currentTime, environment );

      BrushExpression brushExpression = fill.BrushExpression;
      if( brushExpression != null )
      {
        ExpressionSchedule schedule = brushExpression.EvaluationSchedule;
        if( schedule == ExpressionSchedule.Automatic )
          schedule = fill.BrushExpressionSchedule;

        if( schedule == currentTime )
        {
          Brush brush = brushExpression.EvaluateBrush( this, environment );
          this.Brush = brush;
        }
      }
    }
  }
  #endregion

  #region GenericLayoutableRenderer Class

  /// <summary>
  /// Base layoutable renderer with default lifecycle steps, result storage and a property table. It
  /// also relays layout notifications to the static Engine.
  /// </summary>
  internal class GenericLayoutableRenderer : GenericLayoutable, IRepeatWithRenderer, ILayoutableRenderer, IRenderer, ILayoutable,
    IRendererResults,
    IBorderMainRenderer,
    AreaResults.IInadequateSizeLimitsPosted,
    AreaResults.ICutOff
  {

    #region Implementation of IRepeatWithRenderer
    /// <summary>
    /// Holds the renderer this one repeats with; it is exposed and changed only through RepeatWith.
    /// </summary>
    protected IRepeatWithRenderer RepeatWithRenderInternal;
    #endregion

    public string Name;
    /// <summary>
    /// Sparse per-instance store for override values, keyed by static key objects declared on the
    /// renderer classes.
    /// </summary>
    protected IDictionary PropertyTable;


    public GenericLayoutableRenderer()
    {
      this.Initialize();
    }

    public GenericLayoutableRenderer( Area area, AreaResults areaResults ) :
      base( area, areaResults )
    {
      this.Initialize();
    }

    public GenericLayoutableRenderer( AreaResults areaResults ) :
      base( areaResults )
    {
      this.Initialize();
    }

    /// <summary>
    /// Every constructor runs this, so PropertyTable is never null once construction finishes.
    /// </summary>
    private void Initialize()
    {
      PropertyTable = new Xceed.Utils.Collections.LightHashtable();
      Name = null;
    }

    // ILayoutableRenderer
    #region Implementation of ILayoutableRenderer

    public virtual bool SetupRender( Environment environment )
    {
      // Rendering is wanted only when both an area and its results are attached; a renderer
      // missing either one is skipped.
      bool reRenderingWanted = ( this.AreaInternal != null ) && ( this.ResultsInternal != null );

      return reRenderingWanted;
    }

    public virtual void ResetRender( Environment environment )
    {
    }

    /// <summary>
    /// The default keeps the renderer in play; subclasses return false to drop out.
    /// </summary>
    public virtual bool PrepareRender( Environment environment )
    {
      bool result = true;
      return result;
    }

    /// <summary>
    /// False means nothing remains to render in later passes.
    /// </summary>
    public virtual bool Render( Environment environment )
    {
      return false;
    }

    public virtual bool Export( Exporter exporter, Environment environment )
    {
      // Publishes this renderer's laid-out bounds so export code that follows knows where to
      // write.
      exporter.Bounds = this.ResultsInternal.Bounds;

      return false;
    }

    /// <summary>
    /// The default leaves inconclusive as passed in and reports that nothing is pending.
    /// </summary>
    public virtual bool EndRender( Environment environment, ref bool inconclusive )
    {
      return false;
    }

    public virtual void CleanupRender( Environment environment )
    {

    }

    #endregion

    #region Implementation of IRendererResults
    /// <summary>
    /// The result fields below are plain storage with no logic here; they are set through their
    /// properties.
    /// </summary>
    protected BooleanObject m_setupRenderResult;
    public BooleanObject SetupRenderResult
    {
      get
      {
        return ( m_setupRenderResult );
      }

      set
      {
        m_setupRenderResult = value;
      }
    }

    protected BooleanObject m_prepareRenderResult;
    public BooleanObject PrepareRenderResult
    {
      get
      {
        return ( m_prepareRenderResult );
      }

      set
      {
        m_prepareRenderResult = value;
      }
    }


    protected BooleanObject m_renderResult;
    public BooleanObject RenderResult
    {
      get
      {
        return ( m_renderResult );
      }

      set
      {
        m_renderResult = value;
      }
    }


    protected bool m_exportResult;
    public bool ExportResult
    {
      get
      {
        return ( m_exportResult );
      }

      set
      {
        m_exportResult = value;
      }
    }

    protected BooleanObject m_endRenderResult;
    public BooleanObject EndRenderResult
    {
      get
      {
        return ( m_endRenderResult );
      }

      set
      {
        m_endRenderResult = value;
      }
    }

    protected bool m_endRenderResultInconclusive;
    public bool EndRenderResultInconclusive
    {
      get
      {
        return ( m_endRenderResultInconclusive );
      }

      set
      {
        m_endRenderResultInconclusive = value;
      }
    }
    #endregion

    #region Implementation of IRepeatWithRenderer
    public IRepeatWithRenderer RepeatWith
    {
      get
      {
        return this.RepeatWithRenderInternal;
      }
      set
      {
        this.RepeatWithRenderInternal = value;
      }
    }
    #endregion

    #region Implementation of IBorderMainRenderer
    private static readonly object BorderElementRenderersPropertyKey = new object();

    /// <summary>
    /// Created on first access and then cached in PropertyTable, so every later call returns the
    /// same list instance. The getter treats a missing entry as null.
    /// </summary>
    public IList BorderElementRenderers
    {
      get
      {
        IList result = ( IList )this.PropertyTable[ BorderElementRenderersPropertyKey ];
        if( result == null )
        {
          result = new ArrayList();
          this.PropertyTable[ BorderElementRenderersPropertyKey ] = result;
        }
        return result;
      }
    }

    private static readonly object BorderRootRendererPropertyKey = new object();

    /// <summary>
    /// Returns null until a root renderer has been assigned.
    /// </summary>
    public BorderRootRenderer BorderRootRenderer
    {
      get
      {
        BorderRootRenderer result = ( BorderRootRenderer )this.PropertyTable[ BorderRootRendererPropertyKey ];
        return result;
      }
      set
      {
        this.PropertyTable[ BorderRootRendererPropertyKey ] = value;
      }
    }

    /// <summary>
    /// The default ignores a failed keep-together on borders; subclasses override it to react.
    /// </summary>
    public virtual void OnBorderKeepTogetherFailed( GroupAreaResults sender, KeepTogetherEventArgs eventArgs )
    {
    }

    #endregion

    #region Implementation of IInadequateSizeLimitsPosted
    /// <summary>
    /// The explicit interface entry point forwards to a protected virtual, so subclasses can extend
    /// the handling while callers still reach it through the interface.
    /// </summary>
    void AreaResults.IInadequateSizeLimitsPosted.OnInadequateSizeLimitsPosted( AreaResults sender, SizeLimitsPostedEventArgs eventArgs )
    {
      this.OnInadequateSizeLimitsPosted( sender, eventArgs );
    }
    protected virtual void OnInadequateSizeLimitsPosted( AreaResults sender, SizeLimitsPostedEventArgs eventArgs )
    {
      // The default hands the event to the static Engine along with this renderer as the source
      // layoutable.
      Engine.OnInadequateSizeLimitsPosted( this, sender, eventArgs );
    }
    #endregion

    #region Implementation of ICutOff
    /// <summary>
    /// Same forwarding pattern as above. GroupRenderer overrides OnCutOff to pass the cut-off on to
    /// its children.
    /// </summary>
    void AreaResults.ICutOff.OnCutOff( AreaResults sender, LayoutEventArgs eventArgs )
    {
      this.OnCutOff( sender, eventArgs );
    }
    protected virtual void OnCutOff( AreaResults sender, LayoutEventArgs eventArgs )
    {
      Engine.OnCutOffFromPage( this, sender, eventArgs );
    }
    #endregion
  }
  #endregion

  #region GenericReportingGroupLayoutable Class

  /// <summary>
  /// Group layoutable that relays size-limit, cut-off, partial-children and keep-together
  /// notifications to the static Engine. Each one goes through an overridable protected method.
  /// </summary>
  internal class GenericReportingGroupLayoutable : GenericGroupLayoutable,
    AreaResults.IInadequateSizeLimitsPosted,
    AreaResults.ICutOff,
    GroupAreaResults.IKeepTogetherFailed,
    GroupAreaResults.IPartialChildrenSizeLimitsPosted
  {
    public GenericReportingGroupLayoutable()
    {
      this.Initialize();
    }

    public GenericReportingGroupLayoutable( GroupArea groupArea, GroupAreaResults groupAreaResults ) :
      base( groupArea, groupAreaResults )
    {
      this.Initialize();
    }

    public GenericReportingGroupLayoutable( GroupAreaResults groupAreaResults ) :
      base( groupAreaResults )
    {
      this.Initialize();
    }

    private void Initialize()
    {
      // Keep-together starts off for every instance. GroupRenderer.PrepareRender later sets the
      // real value on its own area.
      this.GroupArea.KeepTogether = false;
    }

    #region Implementation of IInadequateSizeLimitsPosted
    void AreaResults.IInadequateSizeLimitsPosted.OnInadequateSizeLimitsPosted( AreaResults sender, SizeLimitsPostedEventArgs eventArgs )
    {
      this.OnInadequateSizeLimitsPosted( sender, eventArgs );
    }
    protected virtual void OnInadequateSizeLimitsPosted( AreaResults sender, SizeLimitsPostedEventArgs eventArgs )
    {
      Engine.OnInadequateSizeLimitsPosted( this, sender, eventArgs );
    }
    #endregion

    #region Implementation of ICutOff
    void AreaResults.ICutOff.OnCutOff( AreaResults sender, LayoutEventArgs eventArgs )
    {
      this.OnCutOff( sender, eventArgs );
    }
    protected virtual void OnCutOff( AreaResults sender, LayoutEventArgs eventArgs )
    {
      Engine.OnCutOffFromPage( this, sender, eventArgs );
    }
    #endregion

    #region Implementation of IPartialChildrenSizeLimitsPosted
    void GroupAreaResults.IPartialChildrenSizeLimitsPosted.OnPartialChildrenSizeLimitsPosted( GroupAreaResults sender, ChildrenSizeLimitsPostedEventArgs eventArgs )
    {
      this.OnPartialChildrenSizeLimitsPosted( sender, eventArgs );
    }
    protected virtual void OnPartialChildrenSizeLimitsPosted( GroupAreaResults sender, ChildrenSizeLimitsPostedEventArgs eventArgs )
    {
      Engine.OnPartialChildrenSizeLimitsPosted( this, sender, eventArgs );
    }
    #endregion

    #region Implementation of IKeepTogetherFailed
    void GroupAreaResults.IKeepTogetherFailed.OnKeepTogetherFailed( GroupAreaResults sender, KeepTogetherEventArgs eventArgs )
    {
      this.OnKeepTogetherFailed( sender, eventArgs );
    }
    protected virtual void OnKeepTogetherFailed( GroupAreaResults sender, KeepTogetherEventArgs eventArgs )
    {
      Engine.OnKeepTogetherFailed( this, sender, eventArgs );
    }
    #endregion
  }

  #endregion

  #region GroupRenderer Class
  /// <summary>
  /// Renderer for a Group: it lays out a set of child element renderers inside a GroupArea and
  /// forwards each lifecycle step to that set.
  /// </summary>
  internal class GroupRenderer : ElementContainerRenderer
  {
    static readonly object ElementsPropertyKey = new object();

    /// <summary>
    /// Child renderer set. It is owned by this renderer from SetupRender until CleanupRender.
    /// </summary>
    protected ElementSet m_set;

    public GroupRenderer( Group group ) :
      base( group )
    {
      this.m_set = new ElementSet();
      // A group starts with no position in a container list.
      this.ElementContainerListPositionInternal = null;
    }

    // ILayoutableRenderer
    #region Implementation of ILayoutableRenderer

    public override bool SetupRender( Environment environment )
    {
      bool reRenderingWanted;
      // The children are set up only when the base agrees that rendering is wanted.
      if( reRenderingWanted = base.SetupRender( environment ) )
      {
        m_set.Owner = this;
        // The current element list, which may be an expression override, is copied into the set;
        // the set then decides whether any child wants to render.
        this.m_set.PaperElements.AddRange( this.Elements );
        reRenderingWanted = m_set.SetupRender( environment );

        if( RenderEvenWhenEmpty )
        {
          reRenderingWanted = true;
        }

        // With no child wanting to render, the group still stays in play when its elements
        // expression runs after RecordRendering. Those elements are not known yet, so dropping the
        // group now would lose them.
        if( !reRenderingWanted )
        {
          ExpressionSchedule currentTime;
          Expression groupElementsExpression = Group.ElementsExpression;
          if( groupElementsExpression != null )
          {
            ExpressionSchedule schedule = groupElementsExpression.EvaluationSchedule;

            // Schedules at or below Automatic fall back to the group's ElementsExpressionSchedule.
            // Comparisons here treat ExpressionSchedule values as ordered stages.
            if( schedule <= ExpressionSchedule.Automatic )
              currentTime = Group.ElementsExpressionSchedule;
            else
              currentTime = schedule;

            if( currentTime > ExpressionSchedule.RecordRendering )
              reRenderingWanted = true;
          }
        }
      }

      return reRenderingWanted;
    }

    public override void ResetRender( Environment environment )
    {
      GroupArea groupArea = this.GroupArea;
      // Spacing is copied back onto the area before the set and base reset, so each pass starts
      // from the renderer's configured spacing.
      groupArea.HorizontalSpacing = base.HorizontalSpacing;
      groupArea.VerticalSpacing = base.VerticalSpacing;

      m_set.ResetRender( environment );
      base.ResetRender( environment );
    }

    public override bool PrepareRender( Environment environment )
    {
      bool result;
      GroupArea groupArea = this.Area;

      if( result = base.PrepareRender( environment ) )
      {
        ExpressionSchedule currentTime;
        Expression groupElementsExpression = Group.ElementsExpression;

        if( groupElementsExpression != null )
        {
          ExpressionSchedule schedule = groupElementsExpression.EvaluationSchedule;

          if( schedule <= ExpressionSchedule.Automatic )
            currentTime = Group.ElementsExpressionSchedule;
          else
            currentTime = schedule;

          // For a late elements expression, each current element is brought up to the prepare
          // stage individually before the whole set prepares.
          if( currentTime > ExpressionSchedule.RecordRendering )
          {
            foreach( Element element in this.Elements )
              m_set.AddUpToPrepareRenderStage( element, environment );
          }
        }

        // The set's result replaces the base result; the base result only decided whether this
        // block ran.
        result = this.m_set.PrepareRender( environment );

        if( this.RenderEvenWhenEmpty )
        {
          result = true;
        }

        // Layout options are pushed onto the area only when the group will render. The set's
        // RenderingRendererList becomes the area's layoutables, and that is what GroupArea
        // arranges.
        if( result )
        {
          groupArea.HorizontalSizeLimitsInterpretation = HorizontalSizeLimitsInterpretation;
          groupArea.VerticalSizeLimitsInterpretation = VerticalSizeLimitsInterpretation;
          groupArea.KeepTogether = KeepTogether;
          groupArea.MinMaxIsBox = MinMaxIsBox;
          groupArea.ZeroMinMaxIsBox = ZeroMinMaxIsBox;
          groupArea.RightToLeft = this.RightToLeft;
          groupArea.BottomToTop = BottomToTop;
          groupArea.UseRemovedChildrenSizeLimits = UseRemovedChildrenSizeLimits;
          groupArea.MaxPrimaryAxisItems = MaxElementsOnPrimaryAxis;
          groupArea.MaxSecondaryAxisItems = MaxElementsOnSecondaryAxis;
          groupArea.Layoutables = this.m_set.RenderingRendererList;
        }
      }

      return result;
    }

    public override bool Render( Environment environment )
    {
      // The group's own drawing comes first and children are drawn over it. The base return value
      // is ignored, so only the children decide whether another pass is needed.
      base.Render( environment );

      bool result = this.m_set.Render( environment );
      return result;
    }

    public override bool Export( Exporter exporter, Environment environment )
    {
      // Base export runs first, which sets exporter state such as bounds before the children
      // export.
      base.Export( exporter, environment );

      bool result = this.m_set.Export( exporter, environment );
      return result;
    }

    public override bool EndRender( Environment environment, ref bool inconclusive )
    {
      bool result = base.EndRender( environment, ref inconclusive );
      // Children of an invisible group are not ended, and the base result stands.
      if( Visible == true )
      {
        result = this.m_set.EndRender( environment, ref inconclusive );
      }
      // Copied on every call, visible or not, so the area sees the position recorded in the last
      // layout results.
      GroupArea.MaxPrimaryAxisItemsPosition = GroupAreaResults.MaxPrimaryAxisItemsPosition;
      return result;
    }

    public override void CleanupRender( Environment environment )
    {
      // Teardown runs in reverse of setup: children first, then the owner link is cleared, then
      // the base.
      m_set.CleanupRender( environment );
      m_set.Owner = null;
      base.CleanupRender( environment );
    }

    #endregion

    // GroupListContainer
    #region Implementation of GroupListContainer

    public override System.Collections.IList Items
    {
      get
      {
        // The list container's items are the child renderers held by the set, not the Element
        // objects.
        return this.ElementRenderers;
      }
    }

    protected override void OnCutOff( AreaResults sender, LayoutEventArgs eventArgs )
    {
      base.OnCutOff( sender, eventArgs );

      // The same event args object is reused. Layoutable is set to each child before its cut-off
      // is triggered, so after the loop it refers to the last child.
      foreach( ILayoutableRenderer childLayoutable in m_set.RenderingRendererList )
      {
        AreaResults childAreaResults = childLayoutable.Results;
        eventArgs.Layoutable = childLayoutable;
        childAreaResults.TriggerCutOff( eventArgs );
      }
    }

    #endregion

    public ElementRendererCollection ElementRenderers
    {
      get
      {
        return m_set.Elements;
      }
    }

    /// <summary>
    /// The Area and GroupArea casts below rely on this method creating a GroupArea.
    /// </summary>
    public override Area CreateArea( Environment environment )
    {
      Area result = new GroupArea();
      return result;
    }

    public override AreaResults CreateAreaResults( Area area, Environment environment )
    {
      // The results type created here is what the Results and GroupAreaResults casts expect.
      GroupAreaResults result = new GroupAreaResultsNonCopying();
      return result;
    }

    /// <summary>
    /// Only an exact Automatic defers to the group's ElementsExpressionSchedule here. The evaluated
    /// collection is stored as this renderer's override and is picked up by the next SetupRender.
    /// </summary>
    public override void EvaluateExpressions( ExpressionSchedule currentTime, Environment environment )
    {
      Group group = this.Group;
      base.EvaluateExpressions( currentTime, environment );

      ElementCollectionExpression elementsExpression = group.ElementsExpression;
      if( elementsExpression != null )
      {
        ExpressionSchedule schedule = elementsExpression.EvaluationSchedule;
        if( schedule == ExpressionSchedule.Automatic )
          schedule = group.ElementsExpressionSchedule;

        if( schedule == currentTime )
        {
          ElementCollection elements = elementsExpression.EvaluateElementCollection( this, environment );
          this.Elements = elements;
        }
      }
    }

    /// <summary>
    /// Override-first lookup: the evaluated collection wins, and otherwise the Group's own elements
    /// are used.
    /// </summary>
    [ BindToElementExpression( "ElementsExpression", "ElementsExpressionSchedule" ) ]
    public ElementCollection Elements
    {
      get
      {
        if( this.PropertyTable.Contains( ElementsPropertyKey ) )
        {
          ElementCollection result = ( ElementCollection )this.PropertyTable[ ElementsPropertyKey ];
          return result;
        }

        return this.Group.Elements;
      }
      set
      {
        this.PropertyTable[ ElementsPropertyKey ] = value;
      }
    }

    public Group Group
    {
      get
      {
        return ( Group )this.ElementInternal;
      }
    }

    /// <summary>
    /// Area and GroupArea return the same object; Results and GroupAreaResults likewise share one
    /// instance.
    /// </summary>
    public GroupArea Area
    {
      get
      {
        return ( GroupArea )this.AreaInternal;
      }
    }

    public GroupAreaResults Results
    {
      get
      {
        return ( GroupAreaResults )this.ResultsInternal;
      }
    }

    public GroupArea GroupArea
    {
      get
      {
        return ( GroupArea )this.AreaInternal;
      }
    }

    public GroupAreaResults GroupAreaResults
    {
      get
      {
        return ( GroupAreaResults )this.ResultsInternal;
      }
    }
  }
  #endregion
}
