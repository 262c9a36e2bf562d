/*
 * Renders one report element through a fixed lifecycle. SetupRender creates the Area and
 * AreaResults and runs OnSetup expressions; PrepareRender runs EveryPage expressions and copies
 * the effective layout settings into the Area; Render, Export and EndRender are hooks for
 * subclasses; CleanupRender drops the Area and results. Every per-renderer override lives in one
 * PropertyTable keyed by private static objects, and each getter returns the stored override if
 * present and otherwise the Element's own value, so overrides never touch the Element. Expression
 * results go through those same setters. A renderer can follow another element's renderer through
 * RendererDictionary change notices, and it relays cut-off and size-limit notices to Engine.
 */
namespace Xceed.Reporting.Paper.Render
{
  using System;
  using System.Collections;
  using System.Drawing.Printing;
  using System.Drawing;

  /// <summary>
  /// Summary description for ElementRenderer.
  /// Abstract base class for all facility to render an element.
  /// </summary>
  internal abstract class ElementRenderer : IRendererEvents, IRepeatWithRenderer,
    ILayoutableRenderer, IRenderer, ILayoutable, IRendererResults, IBorderMainRenderer,
    AreaResults.IInadequateSizeLimitsPosted, AreaResults.ICutOff,
    RendererDictionary.IRendererChangedEventHandler
  {
    #region Constants

    /// <summary>
    /// Keys for border state kept in PropertyTable. Each key is a distinct object compared by
    /// identity, so no two properties can share a slot.
    /// </summary>
    private static readonly object BorderPropertyKey = new object();
    private static readonly object BorderElementRenderersPropertyKey = new object();
    private static readonly object BorderRootRendererPropertyKey = new object();

    #endregion

    #region Private Members

    /// <summary>
    /// One identity key per overridable property. A property has a per-renderer override exactly
    /// when PropertyTable contains its key; otherwise the getter falls back to the Element's value.
    /// </summary>
    private static readonly object VisiblePropertyKey = new object();
    private static readonly object FixedBoundsPropertyKey = new object();
    private static readonly object RelativeBoundsPropertyKey = new object();
    private static readonly object HeightPropertyKey = new object();
    private static readonly object SizeLimitOverridesPropertyKey = new object();
    private static readonly object WeightPropertyKey = new object();
    private static readonly object UseDefaultWidthPropertyKey = new object();
    private static readonly object UseDefaultHeightPropertyKey = new object();
    private static readonly object HorizontalStepRulesPropertyKey = new object();
    private static readonly object VerticalStepRulesPropertyKey = new object();
    private static readonly object StepRulesPropertyKey = new object();
    private static readonly object LayouterPropertyKey = new object();
    private static readonly object RepeatWithElementPropertyKey = new object();
    private static readonly object BordersPropertyKey = new object();
    private static readonly object TagPropertyKey = new object();
    #endregion

    #region Protected Members
    /// <summary>
    /// Both are created in SetupRender and set to null in CleanupRender, so they are only usable
    /// between those two calls.
    /// </summary>
    protected Area AreaInternal;
    protected AreaResults ResultsInternal;
    /// <summary>
    /// Starts at -1 in the constructor. DecrementRenderCount never takes it below zero, and leaves
    /// -1 as it is.
    /// </summary>
    public int RenderCount;

    //Results
    protected BooleanObject m_setupRenderResult = null;
    protected BooleanObject m_prepareRenderResult = null;
    protected BooleanObject m_renderResult = null;
    protected bool m_exportResult = false;
    protected BooleanObject m_endRenderResult = null;

    //EndRender Sometimes can return inconclusive values
    protected bool m_endRenderResultInconclusive = false;

    /// <summary>
    /// Renderer this one repeats with. It is found through RendererDictionary from
    /// RepeatWithElement and reset in InitializeRepeatWith.
    /// </summary>
    protected IRepeatWithRenderer m_repeatWith;
    /// <summary>
    /// Sparse storage for overrides and border state. It is created in the constructor before
    /// anything else can read it, because every property accessor goes through it.
    /// </summary>
    protected IDictionary PropertyTable;
    #endregion
    #region Element
    /// <summary>
    /// Element whose values serve as defaults for every property that has no override in
    /// PropertyTable.
    /// </summary>
    protected Element ElementInternal = null;

    /// <summary>
    /// The table must exist before any property is read. RenderCount starts at -1, which
    /// DecrementRenderCount leaves alone until someone sets a positive count.
    /// </summary>
    public ElementRenderer( Element element )
    {
      PropertyTable = new Xceed.Utils.Collections.LightHashtable();
      SetElement( element );
      RenderCount = -1;
    }

    /// <summary>
    /// Swaps the source element only. Overrides already in PropertyTable stay, so properties that
    /// have an override keep it, and all the others now read from the new element.
    /// </summary>
    public void SetElement( Element element )
    {
      ElementInternal = element;
    }
    #endregion

    #region Construction and disposal

    /// <summary>
    /// The finalizer path passes false so that subclasses release only unmanaged resources here.
    /// </summary>
    ~ElementRenderer()
    {
      this.Dispose(false);
    }

    /// <summary>
    /// Explicit disposal runs Dispose(true) and then suppresses finalization, so the cleanup does
    /// not run a second time from the finalizer.
    /// </summary>
    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Does nothing here; it is the single override point for subclass cleanup on both the explicit
    /// and the finalizer path.
    /// </summary>
    protected virtual void Dispose(bool disposeManagedResources)
    {
    }

    #endregion

    #region Operations
    /// <summary>
    /// Creates the area first, because CreateAreaResults receives it. Setup succeeds only if both
    /// factories return non-null. Only then are OnSetup expressions run and the repeat-with link
    /// set up, so a failed setup leaves every override untouched.
    /// </summary>
    public virtual bool SetupRender(Environment environment)
    {
      Element element = this.Element;
      this.AreaInternal = this.CreateArea(environment);
      this.ResultsInternal = this.CreateAreaResults(this.AreaInternal, environment);
      bool SetupRenderSucceeded = (this.AreaInternal != null) && (this.ResultsInternal != null);

      if( SetupRenderSucceeded )
      {
        this.EvaluateExpressions( ExpressionSchedule.OnSetup, environment );
        // This is read after the OnSetup evaluation so that a RepeatWithExpression scheduled
        // OnSetup decides which element gets linked.
        Element RepeatWithElement = this.RepeatWithElement;
        if( RepeatWithElement != null )
        {
          this.InitializeRepeatWith(RepeatWithElement, environment);
        }
      }

      return( SetupRenderSucceeded );
    }

    /// <summary>
    /// Hook with no base behaviour; subclasses reset per-pass state here.
    /// </summary>
    public virtual void ResetRender( Environment environment )
    {
      //Do nothing
    }

    /// <summary>
    /// Runs once per page. EveryPage expressions run first, so Visible and the layout overrides
    /// used below reflect this page. It needs AreaInternal, so SetupRender must have succeeded.
    /// Returns false when the element is hidden, and in that case the Area keeps the settings from
    /// the last visible page.
    /// </summary>
    public virtual bool PrepareRender(Environment environment)
    {
      this.EvaluateExpressions( ExpressionSchedule.EveryPage, environment );

      bool PrepareRenderSucceeded;
      bool elementVisible = this.Visible;
      // The border root follows the element's visibility on every page, including pages where the
      // element is hidden, so its borders are hidden along with it.
      if( this.BorderRootRenderer != null )
      {
        this.BorderRootRenderer.Visible = elementVisible;
      }

      // Assigns and tests in one step: the result of the method equals the element's visibility
      // for this page.
      if( PrepareRenderSucceeded = elementVisible )
      {
        // Copies every effective value, whether an override or the element default, into the Area,
        // which is what layout reads from this point on.
        this.AreaInternal.Weight = this.Weight;
        this.AreaInternal.SizeLimitOverrides = this.SizeLimitOverrides;
        this.AreaInternal.FixedBounds = this.FixedBounds;
        this.AreaInternal.RelativeBounds = this.RelativeBounds;
        this.AreaInternal.UseDefaultWidth = this.UseDefaultWidth;
        this.AreaInternal.UseDefaultHeight = this.UseDefaultHeight;
        this.AreaInternal.HorizontalStepRules = this.HorizontalStepRules;
        this.AreaInternal.VerticalStepRules = this.VerticalStepRules;
        this.AreaInternal.Layouter = this.Layouter;
        this.AreaInternal.FavorPhysicalWidth = this.FavorPhysicalWidth;
        this.AreaInternal.FavorPhysicalHeight = this.FavorPhysicalHeight;
      }
      return( PrepareRenderSucceeded );
    }

    /// <summary>
    /// The base draws nothing and reports false; subclasses supply the real drawing and result.
    /// </summary>
    public virtual bool Render(Environment environment)
    {
      // NOP
      return false;
    }

    /// <summary>
    /// Gives the exporter the bounds that layout produced. ResultsInternal must be non-null, so
    /// this may only run between SetupRender and CleanupRender.
    /// </summary>
    public virtual bool Export(Exporter exporter, Environment environment)
    {
      exporter.Bounds = this.ResultsInternal.Bounds;
      return false;
    }

    /// <summary>
    /// The base always returns false and leaves inconclusive untouched; subclasses decide both.
    /// </summary>
    public virtual bool EndRender(Environment environment, ref bool inconclusive)
    {
      return false;
    }

    /// <summary>
    /// After this call Area and Results return null until the next SetupRender, and PrepareRender
    /// or Export would then fail on the null.
    /// </summary>
    public virtual void CleanupRender(Environment environment)
    {
      //Clean up
      this.AreaInternal = null;
      this.ResultsInternal = null;
    }

    /// <summary>
    /// Factory used by SetupRender; a subclass that returns null here makes SetupRender fail.
    /// </summary>
    public virtual Area CreateArea(Environment e)
    {
      return( new Area() );
    }

    /// <summary>
    /// Factory used by SetupRender with the area just created; a subclass that returns null here
    /// also makes SetupRender fail.
    /// </summary>
    public virtual AreaResults CreateAreaResults( Area area, Environment e )
    {
      AreaResults results = new AreaResults();
      return( results );
    }

    /// <summary>
    /// Base renderer adds nothing to the min/max measurement; subclasses that have content fill
    /// minmax.
    /// </summary>
    public virtual void GetMinMax(MinMax minmax, MinMax constraints,
      LayoutableCollection parentList, object context)
    {
      //NOP
    }

    public Area Area
    {
      get
      {
        return( this.AreaInternal );
      }
    }

    public AreaResults Results
    {
      get
      {
        return( this.ResultsInternal );
      }
    }
    #endregion

    #region AreaResults.IInadequateSizeLimitsPosted

    /// <summary>
    /// Explicit interface entry that forwards to the virtual method, so subclasses can intercept
    /// without re-implementing the interface.
    /// </summary>
    void AreaResults.IInadequateSizeLimitsPosted.OnInadequateSizeLimitsPosted(
      AreaResults sender, SizeLimitsPostedEventArgs eventArgs)
    {
      this.OnInadequateSizeLimitsPosted(sender, eventArgs);
    }

    /// <summary>
    /// Default handling passes the notice, with this renderer attached, to Engine.
    /// </summary>
    protected virtual void OnInadequateSizeLimitsPosted(
      AreaResults sender, SizeLimitsPostedEventArgs eventArgs )
    {
      Engine.OnInadequateSizeLimitsPosted( this, sender, eventArgs );
    }

    #endregion

    #region RepeatWith Implementation

    /// <summary>
    /// Unregisters first, so repeated setups never leave two handlers for the same element.
    /// RepeatWith is then cleared so the handler may accept a renderer again. The handler is
    /// invoked by hand with the dictionary's current entry, which picks up a renderer that already
    /// exists; if the entry is null, RepeatWith stays null until the dictionary raises a change.
    /// </summary>
    protected void InitializeRepeatWith(Element element, Environment environment)
    {
       RendererDictionary renderers = environment.RendererDictionary;
      renderers.RemoveRendererChangedHandler(element, this);
      this.RepeatWith = null;
      if (element != null)
      {
        renderers.AddRenderedChangedHandler(element, this);
        ((RendererDictionary.IRendererChangedEventHandler)this).RendererChanged(renderers, element, null, renderers[element]);
      }
    }

    /// <summary>
    /// Accepts a renderer only for the current RepeatWithElement and only while RepeatWith is
    /// unset, so the first renderer seen wins. Later replacements are ignored until
    /// InitializeRepeatWith clears RepeatWith. The object casts force reference comparison of the
    /// elements.
    /// </summary>
    void RendererDictionary.IRendererChangedEventHandler.RendererChanged(
      RendererDictionary sender, Element key, ElementRenderer oldRenderer,
      ElementRenderer newRenderer)
    {
      if ((object)key == (object)this.RepeatWithElement && null == this.RepeatWith)
      {
        this.RepeatWith = newRenderer;
      }
    }

    #endregion

    #region IBorderMainRenderer Members

    /// <summary>
    /// Plain stored value with no fallback to the element; it reads as whatever was last assigned.
    /// </summary>
    public Border Border
    {
      get
      {
        Border border = (Border)PropertyTable[BorderPropertyKey];
        return (border);
      }
      set
      {
        PropertyTable[BorderPropertyKey] = value;
      }
    }

    /// <summary>
    /// Created lazily on first read with an initial capacity of the current Borders count, then
    /// kept for later reads. Reading it needs Borders to be non-null at that moment.
    /// </summary>
    public IList BorderElementRenderers
    {
      get
      {
        IList iList = (IList)PropertyTable[BorderElementRenderersPropertyKey];
        if (iList == null)
        {
          iList = new ArrayList(this.Borders.Count);
          PropertyTable[BorderElementRenderersPropertyKey] = iList;
        }
        return (iList);
      }
    }

    /// <summary>
    /// Stored only; PrepareRender pushes the element's visibility into it when it is set.
    /// </summary>
    public BorderRootRenderer BorderRootRenderer
    {
      get
      {
        BorderRootRenderer borderRootRenderer = (BorderRootRenderer)
          PropertyTable[BorderRootRendererPropertyKey];
        return (borderRootRenderer);
      }
      set
      {
        PropertyTable[BorderRootRendererPropertyKey] = value;
      }
    }

    /// <summary>
    /// Explicit interface entry forwarding to the virtual handler below.
    /// </summary>
    void IBorderMainRenderer.OnBorderKeepTogetherFailed(
      GroupAreaResults sender, KeepTogetherEventArgs eventArgs)
    {
      this.OnBorderKeepTogetherFailed(sender, eventArgs);
    }

    /// <summary>
    /// No default reaction; subclasses that keep their borders together override this.
    /// </summary>
    protected virtual void OnBorderKeepTogetherFailed(
      GroupAreaResults sender, KeepTogetherEventArgs eventArgs)
    {
      // NOP
    }

    #endregion // IBorderMainRenderer Members

    #region IRepeatWithRenderer member

    /// <summary>
    /// Counts down toward zero and stays there. For example, 2 returns 1, then 0, then 0 again. The
    /// initial -1 is returned unchanged because the test needs a positive count.
    /// </summary>
    public int DecrementRenderCount()
    {
      if (this.RenderCount > 0)
      {
        this.RenderCount--;
      }
      return this.RenderCount;
    }

    #endregion

    #region Results

    /// <summary>
    /// Result slots for each lifecycle phase, for callers that record outcomes.
    /// </summary>
    public Xceed.Reporting.Paper.BooleanObject SetupRenderResult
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
    public Xceed.Reporting.Paper.BooleanObject PrepareRenderResult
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
    public Xceed.Reporting.Paper.BooleanObject RenderResult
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

    public Xceed.Reporting.Paper.BooleanObject EndRenderResult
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

    #region IRendererEvents Members

    #region SetupRenderInvoked
    /// <summary>
    /// Each phase has an Invoked and a Completed event. Every On method raises its event only when
    /// a handler is attached and passes this renderer as sender. The methods are virtual so
    /// subclasses can add behaviour around the raise.
    /// </summary>
    public event RendererEventHandler SetupRenderInvoked;

    public virtual void OnSetupRenderInvoked(RendererEventArgs eventArgs)
    {
      if (SetupRenderInvoked != null)
      {
        SetupRenderInvoked(this, eventArgs);
      }
    }
    #endregion

    #region SetupRenderCompleted
    public event ResultRendererEventHandler SetupRenderCompleted;

    public virtual void OnSetupRenderCompleted(ResultRendererEventArgs eventArgs)
    {
      if (SetupRenderCompleted != null)
      {
        SetupRenderCompleted(this, eventArgs);
      }
    }

    #endregion

    #region ResetRenderInvoked
    public event RendererEventHandler ResetRenderInvoked;

    public virtual void OnResetRenderInvoked(RendererEventArgs eventArgs)
    {
      if (ResetRenderInvoked != null)
      {
        ResetRenderInvoked(this, eventArgs);
      }
    }
    #endregion

    #region ResetRenderCompleted
    public event RendererEventHandler ResetRenderCompleted;

    public virtual void OnResetRenderCompleted(RendererEventArgs eventArgs)
    {
      if (ResetRenderCompleted != null)
      {
        ResetRenderCompleted(this, eventArgs);
      }
    }
    #endregion

    #region PrepareRenderInvoked

    public event RendererEventHandler PrepareRenderInvoked;

    public virtual void OnPrepareRenderInvoked(RendererEventArgs eventArgs)
    {
      if (this.PrepareRenderInvoked != null)
      {
        this.PrepareRenderInvoked(this, eventArgs);
      }
    }
    #endregion

    #region PrepareRenderCompleted
    public event ResultRendererEventHandler PrepareRenderCompleted;

    public virtual void OnPrepareRenderCompleted(ResultRendererEventArgs eventArgs)
    {
      if (this.PrepareRenderCompleted != null)
      {
        this.PrepareRenderCompleted(this, eventArgs);
      }
    }
    #endregion

    #region RenderInvoked
    public event RendererRenderEventHandler RenderInvoked;

    public virtual void OnRenderInvoked(RendererRenderEventArgs eventArgs)
    {
      if (this.RenderInvoked != null)
      {
        this.RenderInvoked(this, eventArgs);
      }
    }
    #endregion

    #region RenderCompleted
    public event ResultRendererRenderEventHandler RenderCompleted;
    public virtual void OnRenderCompleted(ResultRendererRenderEventArgs eventArgs)
    {
      if (this.RenderCompleted != null)
      {
        this.RenderCompleted(this, eventArgs);
      }
    }
    #endregion

    #region ExportInvoked
    public event RendererRenderEventHandler ExportInvoked;

    public virtual void OnExportInvoked(RendererRenderEventArgs eventArgs)
    {
      if (this.ExportInvoked != null)
      {
        this.ExportInvoked(this, eventArgs);
      }
    }
    #endregion

    #region ExportCompleted
    public event ResultRendererRenderEventHandler ExportCompleted;

    public virtual void OnExportCompleted(ResultRendererRenderEventArgs eventArgs)
    {
      if (this.ExportCompleted != null)
      {
        this.ExportCompleted(this, eventArgs);
      }
    }
    #endregion

    #region EndRenderInvoked
    public event RendererEventHandler EndRenderInvoked;

    public virtual void OnEndRenderInvoked(RendererEventArgs eventArgs)
    {
      if (this.EndRenderInvoked != null)
      {
        this.EndRenderInvoked(this, eventArgs);
      }
    }
    #endregion

    #region EndRenderCompleted
    public event ResultResetRendererEventHandler EndRenderCompleted;

    public virtual void OnEndRenderCompleted(ResultResetRendererEventArgs eventArgs)
    {
      if (this.EndRenderCompleted != null)
      {
        this.EndRenderCompleted(this, eventArgs);
      }
    }
    #endregion

    #region CleanupRenderInvoked
    public event RendererEventHandler CleanupRenderInvoked;

    public virtual void OnCleanupRenderInvoked(RendererEventArgs eventArgs)
    {
      if (this.CleanupRenderInvoked != null)
      {
        this.CleanupRenderInvoked(this, eventArgs);
      }
    }
    #endregion

    #region CleanupRenderCompleted
    public event RendererEventHandler CleanupRenderCompleted;

    public virtual void OnCleanupRenderCompleted(RendererEventArgs eventArgs)
    {
      if (this.CleanupRenderCompleted != null)
      {
        this.CleanupRenderCompleted(this, eventArgs);
      }
    }
    #endregion
    #endregion

    #region IRepeatWithRenderer Members

    /// <summary>
    /// Backed by m_repeatWith; InitializeRepeatWith and the RendererChanged handler are what
    /// normally set it.
    /// </summary>
    public IRepeatWithRenderer RepeatWith
    {
      get
      {
        return( this.m_repeatWith );
      }
      set
      {
        this.m_repeatWith = value;
      }
    }
    #endregion

    #region AreaResults.ICutOff

    /// <summary>
    /// Explicit interface entry forwarding to the virtual cut-off handler.
    /// </summary>
    void AreaResults.ICutOff.OnCutOff(AreaResults sender, LayoutEventArgs eventArgs)
    {
      this.OnCutOff(sender,eventArgs);
    }

    /// <summary>
    /// Tells Engine first and then raises CutoffFromPage. The cast needs eventArgs.Context to be an
    /// Environment; any other non-null object throws InvalidCastException.
    /// </summary>
    protected virtual void OnCutOff(AreaResults sender,LayoutEventArgs eventArgs)
    {
      Engine.OnCutOffFromPage( this, sender, eventArgs );
      RendererEventArgs args = new RendererEventArgs((Environment)eventArgs.Context);
      this.OnCutOffFromPage(args);
    }

    public event RendererEventHandler CutoffFromPage;

    /// <summary>
    /// Raises CutoffFromPage only when a handler is attached.
    /// </summary>
    protected void OnCutOffFromPage(RendererEventArgs eventArgs)
    {
      if (CutoffFromPage != null)
      {
        CutoffFromPage(this, eventArgs);
      }
    }
    #endregion

    #region IElement Members - Bindings

    public Element Element
    {
      get
      {
        return (this.ElementInternal);
      }
    }

    /// <summary>
    /// Same as the three-argument form with DontCare as the fallback. An expression whose own
    /// schedule is DontCare then matches only when currentTime is also DontCare.
    /// </summary>
    protected bool CanEvaluateExpression( ExpressionSchedule currentTime,
      Expression expression )
    {
      bool canEvaluate = CanEvaluateExpression( currentTime, expression, ExpressionSchedule.DontCare );
      return( canEvaluate );
    }

    /// <summary>
    /// A null expression never evaluates. The expression's own schedule takes priority, and
    /// DontCare defers to the alternate. Example: an expression marked DontCare with alternate
    /// EveryPage gives true for EveryPage and false for OnSetup.
    /// </summary>
    protected bool CanEvaluateExpression( ExpressionSchedule currentTime,
      Expression expression, ExpressionSchedule alternateExpressionSchedule )
    {
      bool canEvaluateExpressionTree;

      if( canEvaluateExpressionTree = ( expression != null ) )
      {
        ExpressionSchedule EffectiveExpressionSchedule =
          expression.EvaluationSchedule;

        if( EffectiveExpressionSchedule == ExpressionSchedule.DontCare )
        {
          EffectiveExpressionSchedule = alternateExpressionSchedule;
        }

        canEvaluateExpressionTree =
          ( EffectiveExpressionSchedule == currentTime );
      }

      return( canEvaluateExpressionTree );
    }

    /// <summary>
    /// Every bound expression uses the same rule: its own EvaluationSchedule, or the element's
    /// per-property schedule when that is DontCare, must equal currentTime. Order matters, because
    /// later setters overwrite earlier ones: FixedBounds overwrites X, Y and Location;
    /// SizeLimitOverrides overwrites every width, height and size limit; UseDefaultSize overwrites
    /// both UseDefault flags; StepRules overwrites both step rule sets.
    /// </summary>
    public virtual void EvaluateExpressions( ExpressionSchedule currentTime,
      Environment environment )
    {
      ExpressionSchedule EffectiveExpressionSchedule;
      Element element = this.Element;

      //BooleanExpressions
      BooleanExpression VisibleExpression = element.VisibleExpression;
      if( VisibleExpression != null )
      {
        EffectiveExpressionSchedule = VisibleExpression.EvaluationSchedule;
        if( EffectiveExpressionSchedule == ExpressionSchedule.DontCare )
        {
          EffectiveExpressionSchedule = element.VisibleExpressionSchedule;
        }

        if( EffectiveExpressionSchedule == currentTime )
        {
          bool visible = VisibleExpression.EvaluateBoolean( this, environment );
          this.Visible = visible;
        }
      }

      // X, Y and Location each change one part of the current FixedBounds, which may still be the
      // element default, and store the result back as an override.
      DoubleExpression XExpression = element.XExpression;
      if( XExpression != null )
      {
        EffectiveExpressionSchedule = XExpression.EvaluationSchedule;
        if( EffectiveExpressionSchedule == ExpressionSchedule.DontCare )
        {
          EffectiveExpressionSchedule = element.XExpressionSchedule;
        }

        if( EffectiveExpressionSchedule == currentTime )
        {
          double X = XExpression.EvaluateDouble( this, environment );
          this.X = X;
        }
      }

      // The XExpression variable is reused for every double-valued expression from here on; each
      // block reads a different element property into it.
      XExpression = element.YExpression;
      if( XExpression != null )
      {
        EffectiveExpressionSchedule = XExpression.EvaluationSchedule;
        if( EffectiveExpressionSchedule == ExpressionSchedule.DontCare )
        {
          EffectiveExpressionSchedule = element.YExpressionSchedule;
        }

        if( EffectiveExpressionSchedule == currentTime )
        {
          double Y = XExpression.EvaluateDouble( this, environment );
          this.Y = Y;
        }
      }

      PointDExpression LocationExpression = element.LocationExpression;
      if( LocationExpression != null )
      {
        EffectiveExpressionSchedule = LocationExpression.EvaluationSchedule;
        if( EffectiveExpressionSchedule == ExpressionSchedule.DontCare )
        {
          EffectiveExpressionSchedule = element.LocationExpressionSchedule;
        }

        if( EffectiveExpressionSchedule == currentTime )
        {
          PointD location = LocationExpression.EvaluatePointD( this, environment );
          this.Location = location;
        }
      }

      // Assigns the whole rectangle, replacing any X, Y or Location result from the same pass.
      RectangleDExpression FixedBoundsExpression =
        element.FixedBoundsExpression;
      if( FixedBoundsExpression != null )
      {
        EffectiveExpressionSchedule = FixedBoundsExpression.EvaluationSchedule;
        if( EffectiveExpressionSchedule == ExpressionSchedule.DontCare )
        {
          EffectiveExpressionSchedule = element.FixedBoundsExpressionSchedule;
        }

        if( EffectiveExpressionSchedule == currentTime )
        {
          RectangleD fixedBounds =
            FixedBoundsExpression.EvaluateRectangleD( this, environment );
          this.FixedBounds = fixedBounds;
        }
      }

      // The min, max, default and fixed size expressions each change one part of the current
      // SizeLimitOverrides and store the result back.
      XExpression = element.MinWidthExpression;
      if( XExpression != null )
      {
        EffectiveExpressionSchedule = XExpression.EvaluationSchedule;
        if( EffectiveExpressionSchedule == ExpressionSchedule.DontCare )
        {
          EffectiveExpressionSchedule = element.MinWidthExpressionSchedule;
        }

        if( EffectiveExpressionSchedule == currentTime )
        {
          double minWidth = XExpression.EvaluateDouble( this, environment );
          this.MinWidth = minWidth;
        }
      }
      XExpression = element.MinHeightExpression;
      if( XExpression != null )
      {
        EffectiveExpressionSchedule = XExpression.EvaluationSchedule;
        if( EffectiveExpressionSchedule == ExpressionSchedule.DontCare )
        {
          EffectiveExpressionSchedule = element.MinHeightExpressionSchedule;
        }

        if( EffectiveExpressionSchedule == currentTime )
        {
          double minHeight = XExpression.EvaluateDouble( this, environment );
          this.MinHeight = minHeight;
        }
      }

      XExpression = element.MaxWidthExpression;
      if( XExpression != null )
      {
        EffectiveExpressionSchedule = XExpression.EvaluationSchedule;
        if( EffectiveExpressionSchedule == ExpressionSchedule.DontCare )
        {
          EffectiveExpressionSchedule = element.MaxWidthExpressionSchedule;
        }

        if( EffectiveExpressionSchedule == currentTime )
        {
          double maxWidth = XExpression.EvaluateDouble( this, environment );
          this.MaxWidth = maxWidth;
        }
      }

      XExpression = element.MaxHeightExpression;
      if( XExpression != null )
      {
        EffectiveExpressionSchedule = XExpression.EvaluationSchedule;
        if( EffectiveExpressionSchedule == ExpressionSchedule.DontCare )
        {
          EffectiveExpressionSchedule = element.MaxHeightExpressionSchedule;
        }

        if( EffectiveExpressionSchedule == currentTime )
        {
          double maxHeight = XExpression.EvaluateDouble( this, environment );
          this.MaxHeight = maxHeight;
        }
      }

      XExpression = element.DefaultWidthExpression;
      if( XExpression != null )
      {
        EffectiveExpressionSchedule = XExpression.EvaluationSchedule;
        if( EffectiveExpressionSchedule == ExpressionSchedule.DontCare )
        {
          EffectiveExpressionSchedule = element.DefaultWidthExpressionSchedule;
        }

        if( EffectiveExpressionSchedule == currentTime )
        {
          double defaultWidth = XExpression.EvaluateDouble( this, environment );
          this.DefaultWidth = defaultWidth;
        }
      }

      XExpression = element.DefaultHeightExpression;
      if( XExpression != null )
      {
        EffectiveExpressionSchedule = XExpression.EvaluationSchedule;
        if( EffectiveExpressionSchedule == ExpressionSchedule.DontCare )
        {
          EffectiveExpressionSchedule = element.DefaultHeightExpressionSchedule;
        }

        if( EffectiveExpressionSchedule == currentTime )
        {
          double defaultHeight = XExpression.EvaluateDouble( this, environment );
          this.DefaultHeight = defaultHeight;
        }
      }

      XExpression = element.WidthExpression;
      if( XExpression != null )
      {
        EffectiveExpressionSchedule = XExpression.EvaluationSchedule;
        if( EffectiveExpressionSchedule == ExpressionSchedule.DontCare )
        {
          EffectiveExpressionSchedule = element.WidthExpressionSchedule;
        }

        if( EffectiveExpressionSchedule == currentTime )
        {
          double width = XExpression.EvaluateDouble( this, environment );
          this.Width = width;
        }
      }

      XExpression = element.HeightExpression;
      if( XExpression != null )
      {
        EffectiveExpressionSchedule = XExpression.EvaluationSchedule;
        if( EffectiveExpressionSchedule == ExpressionSchedule.DontCare )
        {
          EffectiveExpressionSchedule = element.HeightExpressionSchedule;
        }

        if( EffectiveExpressionSchedule == currentTime )
        {
          double height = XExpression.EvaluateDouble( this, environment );
          this.Height = height;
        }
      }

      // Result is converted to SizeF for the Size setter, which converts it back to SizeD when
      // storing it.
      SizeDExpression SizeExpression = element.SizeExpression;
      if( SizeExpression != null )
      {
        EffectiveExpressionSchedule = SizeExpression.EvaluationSchedule;
        if( EffectiveExpressionSchedule == ExpressionSchedule.DontCare )
        {
          EffectiveExpressionSchedule = element.SizeExpressionSchedule;
        }

        if( EffectiveExpressionSchedule == currentTime )
        {
          SizeD size = SizeExpression.EvaluateSizeD( this, environment );
          this.Size = (SizeF)size;
        }
      }

      //SizeLimitsExpressions
      SizeLimitsExpression SizeLimitOverridesExpression =
        element.SizeLimitOverridesExpression;
      if( SizeLimitOverridesExpression != null )
      {
        EffectiveExpressionSchedule =
          SizeLimitOverridesExpression.EvaluationSchedule;
        if( EffectiveExpressionSchedule == ExpressionSchedule.DontCare )
        {
          EffectiveExpressionSchedule =
            element.SizeLimitOverridesExpressionSchedule;
        }

        if( EffectiveExpressionSchedule == currentTime )
        {
          SizeLimits SizeLimitOverrides =
            SizeLimitOverridesExpression.EvaluateSizeLimits( this, environment );
          this.SizeLimitOverrides = SizeLimitOverrides;
        }
      }

      //DoubleExpressions
      XExpression = element.WeightExpression;
      if( XExpression != null )
      {
        EffectiveExpressionSchedule = XExpression.EvaluationSchedule;
        if( EffectiveExpressionSchedule == ExpressionSchedule.DontCare )
        {
          EffectiveExpressionSchedule = element.WeightExpressionSchedule;
        }

        if( EffectiveExpressionSchedule == currentTime )
        {
          double weight = XExpression.EvaluateDouble( this, environment );
          this.Weight = weight;
        }
      }

      //BooleanExpressions
      BooleanExpression UseDefaultWidthExpression =
        element.UseDefaultWidthExpression;
      if( UseDefaultWidthExpression != null )
      {
        EffectiveExpressionSchedule =
          UseDefaultWidthExpression.EvaluationSchedule;
        if( EffectiveExpressionSchedule == ExpressionSchedule.DontCare )
        {
          EffectiveExpressionSchedule =
            element.UseDefaultWidthExpressionSchedule;
        }

        if( EffectiveExpressionSchedule == currentTime )
        {
          bool useDefaultWidth =
            UseDefaultWidthExpression.EvaluateBoolean( this, environment );
          this.UseDefaultWidth = useDefaultWidth;
        }
      }

      UseDefaultWidthExpression = element.UseDefaultHeightExpression;
      if( UseDefaultWidthExpression != null )
      {
        EffectiveExpressionSchedule =
          UseDefaultWidthExpression.EvaluationSchedule;
        if( EffectiveExpressionSchedule == ExpressionSchedule.DontCare )
        {
          EffectiveExpressionSchedule =
            element.UseDefaultHeightExpressionSchedule;
        }

        if( EffectiveExpressionSchedule == currentTime )
        {
          bool useDefaultHeight =
            UseDefaultWidthExpression.EvaluateBoolean( this, environment );
          this.UseDefaultHeight = useDefaultHeight;
        }
      }

      UseDefaultWidthExpression = element.UseDefaultSizeExpression;
      if( UseDefaultWidthExpression != null )
      {
        EffectiveExpressionSchedule =
          UseDefaultWidthExpression.EvaluationSchedule;
        if( EffectiveExpressionSchedule == ExpressionSchedule.DontCare )
        {
          EffectiveExpressionSchedule =
            element.UseDefaultSizeExpressionSchedule;
        }

        if( EffectiveExpressionSchedule == currentTime )
        {
          bool useDefaultSize =
            UseDefaultWidthExpression.EvaluateBoolean( this, environment );
          this.UseDefaultSize = useDefaultSize;
        }
      }

      //StepRuleCollectionExpressions
      StepRuleCollectionExpression HorizontalStepRulesExpression =
        element.HorizontalStepRulesExpression;
      if( HorizontalStepRulesExpression != null )
      {
        EffectiveExpressionSchedule =
          HorizontalStepRulesExpression.EvaluationSchedule;
        if( EffectiveExpressionSchedule == ExpressionSchedule.DontCare )
        {
          EffectiveExpressionSchedule =
            element.HorizontalStepRulesExpressionSchedule;
        }

        if( EffectiveExpressionSchedule == currentTime )
        {
          StepRuleCollection horizontalStepRules =
            HorizontalStepRulesExpression.EvaluateStepRuleCollection(
            this, environment );
          this.HorizontalStepRules = horizontalStepRules;
        }
      }

      StepRuleCollectionExpression VerticalStepRulesExpression =
        element.VerticalStepRulesExpression;
      if( VerticalStepRulesExpression != null )
      {
        EffectiveExpressionSchedule =
          VerticalStepRulesExpression.EvaluationSchedule;
        if( EffectiveExpressionSchedule == ExpressionSchedule.DontCare )
        {
          EffectiveExpressionSchedule =
            element.VerticalStepRulesExpressionSchedule;
        }

        if( EffectiveExpressionSchedule == currentTime )
        {
          StepRuleCollection verticalStepRules =
            VerticalStepRulesExpression.EvaluateStepRuleCollection(
            this, environment );
          this.VerticalStepRules = verticalStepRules;
        }
      }

      // Runs after the horizontal and vertical rules, so in the same pass its result replaces
      // both.
      StepRuleCollectionExpression StepRulesExpression = element.StepRulesExpression;
      if( StepRulesExpression != null )
      {
        EffectiveExpressionSchedule = StepRulesExpression.EvaluationSchedule;
        if( EffectiveExpressionSchedule == ExpressionSchedule.DontCare )
        {
          EffectiveExpressionSchedule = element.StepRulesExpressionSchedule;
        }

        if( EffectiveExpressionSchedule == currentTime )
        {
          StepRuleCollection stepRules = StepRulesExpression.
            EvaluateStepRuleCollection( this, environment );
          this.StepRules = stepRules;
        }
      }

      //LayouterExpressions
      LayouterExpression LayouterExpression = element.LayouterExpression;
      if( LayouterExpression != null )
      {
        EffectiveExpressionSchedule = LayouterExpression.EvaluationSchedule;
        if( EffectiveExpressionSchedule == ExpressionSchedule.DontCare )
        {
          EffectiveExpressionSchedule = element.LayouterExpressionSchedule;
        }

        if( EffectiveExpressionSchedule == currentTime )
        {
          Layouter layouter =
            LayouterExpression.EvaluateLayouter( this, environment );
          this.Layouter = layouter;
        }
      }

      //ElementExpressions
      ElementExpression RepeatWithExpression = element.RepeatWithExpression;
      if( RepeatWithExpression != null )
      {
        EffectiveExpressionSchedule = RepeatWithExpression.EvaluationSchedule;
        if( EffectiveExpressionSchedule == ExpressionSchedule.DontCare )
        {
          EffectiveExpressionSchedule = element.RepeatWithExpressionSchedule;
        }

        if( EffectiveExpressionSchedule == currentTime )
        {
          Element repeatWith = RepeatWithExpression.
            EvaluateElement( this, environment );
          this.RepeatWithElement = repeatWith;
        }
      }

      //BorderCollectionExpressions
      BorderCollectionExpression BordersExpression =
        element.BordersExpression;
      if( BordersExpression != null )
      {
        EffectiveExpressionSchedule = BordersExpression.EvaluationSchedule;
        if( EffectiveExpressionSchedule == ExpressionSchedule.DontCare )
        {
          EffectiveExpressionSchedule = element.BordersExpressionSchedule;
        }

        if( EffectiveExpressionSchedule == currentTime )
        {
          BorderCollection borders = BordersExpression.EvaluateBorderCollection(
            this, environment );
          this.Borders = borders;
        }
      }
    }

    #region properties

    #region Visible
    /// <summary>
    /// The attribute names the element's expression property and its schedule property that feed
    /// this renderer property.
    /// </summary>
    [BindToElementExpression("VisibleExpression", "VisibleExpressionSchedule")]
    public bool Visible
    {
      get
      {
        // Contains is checked rather than the stored value, so an override of false is still
        // honoured instead of falling back.
        if( PropertyTable.Contains( ElementRenderer.VisiblePropertyKey ) )
        {
          return ( (bool)( PropertyTable[ ElementRenderer.VisiblePropertyKey ] ) );
        }
        else
        {
          return ( this.Element.Visible );
        }
      }
      set
      {
        PropertyTable[ElementRenderer.VisiblePropertyKey] = value;
      }
    }
    #endregion

    #region X
    /// <summary>
    /// Write-only: X has no stored slot of its own and lives inside the FixedBounds override.
    /// </summary>
    [BindToElementExpression("XExpression", "XExpressionSchedule")]
    public double X
    {
      set
      {
        // Reads the effective bounds, which are the element's value when there is no override yet,
        // changes X and writes the result back as an override.
        RectangleD fixedBounds = FixedBounds;
        fixedBounds.X = value;
        FixedBounds = fixedBounds;
      }
    }
    #endregion

    #region Y
    [BindToElementExpression("YExpression", "YExpressionSchedule")]
    public double Y
    {
      set
      {
        RectangleD fixedBounds = FixedBounds;
        fixedBounds.Y = value;
        FixedBounds = fixedBounds;
      }
    }
    #endregion

    #region Location
    [BindToElementExpression("LocationExpression", "LocationExpressionSchedule")]
    public PointD Location
    {
      set
      {
        RectangleD fixedBounds = FixedBounds;
        fixedBounds.Location = value;
        FixedBounds = fixedBounds;
      }
    }
    #endregion

    #region FixedBounds
    /// <summary>
    /// Override for the element's fixed rectangle, read by PrepareRender and changed in part by X,
    /// Y and Location.
    /// </summary>
    [BindToElementExpression("FixedBoundsExpression", "FixedBoundsExpressionSchedule")]
    public RectangleD FixedBounds
    {
      get
      {
        if ( PropertyTable.Contains( ElementRenderer.FixedBoundsPropertyKey ) )
        {
          return ((RectangleD)( PropertyTable[ ElementRenderer.FixedBoundsPropertyKey ] ) );
        }
        else
        {
          return (this.Element.FixedBounds );
        }
      }
      set
      {
        PropertyTable[ ElementRenderer.FixedBoundsPropertyKey ] = value;
      }
    }
    #endregion

    #region RelativeBounds
    /// <summary>
    /// No expression in EvaluateExpressions sets this, so it changes only through direct
    /// assignment.
    /// </summary>
    [BindToElementExpression("RelativeBoundsExpression", "RelativeBoundsExpressionSchedule")]
    public RectangleFlags RelativeBounds
    {
      get
      {
        if ( PropertyTable.Contains( ElementRenderer.RelativeBoundsPropertyKey ) )
        {
          return ( (RectangleFlags)( PropertyTable[ ElementRenderer.RelativeBoundsPropertyKey ] ) );
        }
        else
        {
          return (this.Element.RelativeBounds );
        }
      }
      set
      {
        PropertyTable[ ElementRenderer.RelativeBoundsPropertyKey ] = value;
      }
    }
    #endregion

    #region MinWidth
    /// <summary>
    /// Write-only. The min, max, default and fixed size setters each read the effective SizeLimits,
    /// change one member and store the result as the override.
    /// </summary>
    [BindToElementExpression("MinWidthExpression", "MinWidthExpressionSchedule")]
    public double MinWidth
    {
      set
      {
        SizeLimits sizeLimitOverrides = SizeLimitOverrides;
        sizeLimitOverrides.MinSize.Width = value;
        SizeLimitOverrides = sizeLimitOverrides;
      }
    }
    #endregion

    #region MinHeight
    [BindToElementExpression("MinHeightExpression", "MinHeightExpressionSchedule")]
    public double MinHeight
    {
      set
      {
        SizeLimits sizeLimitOverrides = SizeLimitOverrides;
        sizeLimitOverrides.MinSize.Height = value;
        SizeLimitOverrides = sizeLimitOverrides;
      }
    }
    #endregion

    #region MaxWidth
    [BindToElementExpression("MaxWidthExpression", "MaxWidthExpressionSchedule")]
    public double MaxWidth
    {
      set
      {
        SizeLimits sizeLimitOverrides = SizeLimitOverrides;
        sizeLimitOverrides.MaxSize.Width = value;
        SizeLimitOverrides = sizeLimitOverrides;
      }
    }
    #endregion

    #region MaxHeight
    [BindToElementExpression("MaxHeightExpression", "MaxHeightExpressionSchedule")]
    public double MaxHeight
    {
      set
      {
        SizeLimits sizeLimitOverrides = SizeLimitOverrides;
        sizeLimitOverrides.MaxSize.Height = value;
        SizeLimitOverrides = sizeLimitOverrides;
      }
    }
    #endregion

    #region DefaultWidth
    [BindToElementExpression("DefaultWidthExpression", "DefaultWidthExpressionSchedule")]
    public double DefaultWidth
    {
      set
      {
        SizeLimits sizeLimitOverrides = SizeLimitOverrides;
        sizeLimitOverrides.DefaultSize.Width = value;
        SizeLimitOverrides = sizeLimitOverrides;
      }
    }
    #endregion

    #region DefaultHeight
    [BindToElementExpression("DefaultHeightExpression", "DefaultHeightExpressionSchedule")]
    public double DefaultHeight
    {
      set
      {
        SizeLimits sizeLimitOverrides = SizeLimitOverrides;
        sizeLimitOverrides.DefaultSize.Height = value;
        SizeLimitOverrides = sizeLimitOverrides;
      }
    }
    #endregion

    #region Width
    [BindToElementExpression("WidthExpression", "WidthExpressionSchedule")]
    public double Width
    {
      set
      {
        SizeLimits sizeLimitOverrides = SizeLimitOverrides;
        sizeLimitOverrides.FixedWidth = value;
        SizeLimitOverrides = sizeLimitOverrides;
      }
    }
    #endregion

    #region Height
    [BindToElementExpression("HeightExpression", "HeightExpressionSchedule")]
    public double Height
    {
      set
      {
        SizeLimits sizeLimitOverrides = SizeLimitOverrides;
        sizeLimitOverrides.FixedHeight = value;
        SizeLimitOverrides = sizeLimitOverrides;
      }
    }
    #endregion

    #region Size
    /// <summary>
    /// Converts the SizeF to SizeD and stores it as the fixed size in the SizeLimits override.
    /// </summary>
    [BindToElementExpression("SizeExpression", "SizeExpressionSchedule")]
    public SizeF Size
    {
      set
      {
        SizeLimits sizeLimitOverrides = SizeLimitOverrides;
        sizeLimitOverrides.FixedSizeD = (SizeD)value;
        SizeLimitOverrides = sizeLimitOverrides;
      }
    }
    #endregion

    #region SizeLimitOverrides
    /// <summary>
    /// Holds every size constraint in one override. The individual size setters write through this
    /// slot.
    /// </summary>
    [BindToElementExpression("SizeLimitOverridesExpression", "SizeLimitOverridesExpressionSchedule")]
    public SizeLimits SizeLimitOverrides
    {
      get
      {
        if ( PropertyTable.Contains( ElementRenderer.SizeLimitOverridesPropertyKey ) )
        {
          return ( (SizeLimits)( PropertyTable[ ElementRenderer.SizeLimitOverridesPropertyKey ] ) );
        }
        else
        {
          return (this.Element.SizeLimitOverrides );
        }
      }
      set
      {
        PropertyTable[ ElementRenderer.SizeLimitOverridesPropertyKey ] = value;
      }
    }
    #endregion

    #region Weight
    /// <summary>
    /// Weight is copied to Area.Weight in PrepareRender.
    /// </summary>
    [BindToElementExpression("WeightExpression", "WeightExpressionSchedule")]
    public double Weight
    {
      get
      {
        if ( PropertyTable.Contains( ElementRenderer.WeightPropertyKey ) )
        {
          return ( (double)( PropertyTable[ ElementRenderer.WeightPropertyKey ] ) );
        }
        else
        {
          return (this.Element.Weight );
        }
      }
      set
      {
        PropertyTable[ ElementRenderer.WeightPropertyKey ] = value;
      }
    }
    #endregion

    #region UseDefaultWidth
    [BindToElementExpression("UseDefaultWidthExpression", "UseDefaultWidthExpressionSchedule")]
    public bool UseDefaultWidth
    {
      get
      {
        if ( PropertyTable.Contains( ElementRenderer.UseDefaultWidthPropertyKey ) )
        {
          return ( (bool)( PropertyTable[ ElementRenderer.UseDefaultWidthPropertyKey ] ) );
        }
        else
        {
          return (this.Element.UseDefaultWidth );
        }
      }
      set
      {
        PropertyTable[ ElementRenderer.UseDefaultWidthPropertyKey ] = value;
      }
    }
    #endregion

    #region UseDefaultHeight
    [BindToElementExpression("UseDefaultHeightExpression", "UseDefaultHeightExpressionSchedule")]
    public bool UseDefaultHeight
    {
      get
      {
        if ( PropertyTable.Contains( ElementRenderer.UseDefaultHeightPropertyKey ) )
        {
          return ( (bool)( PropertyTable[ ElementRenderer.UseDefaultHeightPropertyKey ] ) );
        }
        else
        {
          return (this.Element.UseDefaultHeight );
        }
      }
      set
      {
        PropertyTable[ ElementRenderer.UseDefaultHeightPropertyKey ] = value;
      }
    }
    #endregion

    #region UseDefaultSize
    /// <summary>
    /// Write-only shortcut that sets both UseDefault flags to the same value.
    /// </summary>
    [BindToElementExpression("UseDefaultSizeExpression", "UseDefaultSizeExpressionSchedule")]
    public bool UseDefaultSize
    {
      set
      {
        this.UseDefaultWidth = value;
        this.UseDefaultHeight = value;
      }
    }
    #endregion

    #region HorizontalStepRules
    [BindToElementExpression("HorizontalStepRulesExpression", "HorizontalStepRulesExpressionSchedule")]
    public StepRuleCollection HorizontalStepRules
    {
      get
      {
        if ( PropertyTable.Contains( ElementRenderer.HorizontalStepRulesPropertyKey ) )
        {
          return ((StepRuleCollection)( PropertyTable[ ElementRenderer.HorizontalStepRulesPropertyKey ] ) );
        }
        else
        {
          return (this.Element.HorizontalStepRules );
        }
      }
      set
      {
        PropertyTable[ ElementRenderer.HorizontalStepRulesPropertyKey ] = value;
      }
    }
    #endregion

    #region VerticalStepRules
    [BindToElementExpression("VerticalStepRulesExpression", "VerticalStepRulesExpressionSchedule")]
    public StepRuleCollection VerticalStepRules
    {
      get
      {
        if ( PropertyTable.Contains( ElementRenderer.VerticalStepRulesPropertyKey ) )
        {
          return ((StepRuleCollection)( PropertyTable[ ElementRenderer.VerticalStepRulesPropertyKey ] ) );
        }
        else
        {
          return (this.Element.VerticalStepRules );
        }
      }
      set
      {
        PropertyTable[ ElementRenderer.VerticalStepRulesPropertyKey ] = value;
      }
    }
    #endregion

    #region StepRules
    /// <summary>
    /// Write-only shortcut: the same collection becomes the override for both directions.
    /// </summary>
    [BindToElementExpression("StepRulesExpression", "StepRulesExpressionSchedule")]
    public StepRuleCollection StepRules
    {
      set
      {
        this.HorizontalStepRules = value;
        this.VerticalStepRules = value;
      }
    }
    #endregion

    #region Layouter
    [BindToElementExpression("LayouterExpression", "LayouterExpressionSchedule")]
    public Layouter Layouter
    {
      get
      {
        if ( PropertyTable.Contains( ElementRenderer.LayouterPropertyKey ) )
        {
          return ((Layouter)( PropertyTable[ ElementRenderer.LayouterPropertyKey ] ) );
        }
        else
        {
          return (this.Element.Layouter );
        }
      }
      set
      {
        PropertyTable[ ElementRenderer.LayouterPropertyKey ] = value;
      }
    }
    #endregion

    #region RepeatWithElement
    /// <summary>
    /// Element to repeat with. The override comes from RepeatWithExpression, and the default is
    /// Element.RepeatWith. SetupRender reads it to link the RepeatWith renderer.
    /// </summary>
    [BindToElementExpression("RepeatWithExpression", "RepeatWithExpressionSchedule")]
    public Element RepeatWithElement
    {
      get
      {
        if ( PropertyTable.Contains( ElementRenderer.RepeatWithElementPropertyKey ) )
        {
          return ((Element)( PropertyTable[ ElementRenderer.RepeatWithElementPropertyKey ] ) );
        }
        else
        {
          return (this.Element.RepeatWith );
        }
      }
      set
      {
        PropertyTable[ ElementRenderer.RepeatWithElementPropertyKey ] = value;
      }
    }
    #endregion

    #region Borders
    /// <summary>
    /// Overridden border set. BorderElementRenderers sizes its list from the current value on first
    /// access.
    /// </summary>
    [BindToElementExpression("BordersExpression", "BordersExpressionSchedule")]
    public BorderCollection Borders
    {
      get
      {
        if ( PropertyTable.Contains( ElementRenderer.BordersPropertyKey ) )
        {
          return ((BorderCollection)( PropertyTable[ ElementRenderer.BordersPropertyKey ] ) );
        }
        else
        {
          return (this.Element.Borders);
        }
      }
      set
      {
        PropertyTable[ ElementRenderer.BordersPropertyKey ] = value;
      }
    }
    #endregion

    /// <summary>
    /// No override slot exists, so the element's value is always returned.
    /// </summary>
    public bool FavorPhysicalWidth
    {
      get
      {
        return this.Element.FavorPhysicalWidth;
      }
    }

    public bool FavorPhysicalHeight
    {
      get
      {
        return this.Element.FavorPhysicalHeight;
      }
    }

    /// <summary>
    /// Arbitrary caller data kept in PropertyTable with no fallback to the element.
    /// </summary>
    public object Tag
    {
      get
      {
        object tag = PropertyTable[ ElementRenderer.TagPropertyKey ];
        return tag;
      }
      set
      {
        PropertyTable[ ElementRenderer.TagPropertyKey ] = value;
      }
    }
    #endregion

    #endregion
  }
}
