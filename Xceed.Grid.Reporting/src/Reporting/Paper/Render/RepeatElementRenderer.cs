/*
 * Renders a container that repeats one element under a For expression, building the repeated
 * renderers lazily while the layout enumerates them. A DynamicList is the backing list of an
 * ElementSet, and its Enumerator first walks the renderers already built. At the end of the list
 * it checks the For condition, counts a repetition, adds the repeated element through the set and
 * runs the iterator. SetupRender links list, set and owner, and ResetRender runs the For
 * initializer and zeroes the total count. PrepareRender zeroes the per-page count and gives the
 * list its environment, and CleanupRender unlinks everything. The repetition limits and the
 * repeated element can be overridden by values kept in the property table.
 */
using System;
using System.Collections;

namespace Xceed.Reporting.Paper.Render
{
  internal class RepeatElementRenderer : ElementContainerRenderer
  {
    /// <summary>
    /// Repetitions counted since the last successful PrepareRender, compared with
    /// MaxRepetitionsPerPage.
    /// </summary>
    protected int m_local;
    /// <summary>
    /// Repetitions counted since the last ResetRender, compared with MaxRepetitions and exposed as
    /// RepetitionCount.
    /// </summary>
    protected int m_total;

    /// <summary>
    /// Built over m_list, which stores the renderers the set adds.
    /// </summary>
    protected ElementSet m_set;
    protected DynamicList m_list;

    #region class DynamicList definition
    /// <summary>
    /// A specialized RendererList used with DynamicCount.
    /// </summary>
    protected class DynamicList : RendererCollection, IDynamicList
    {
      /// <summary>
      /// Null from the parameterless constructor until SetupRender fills it. MoveNext dereferences
      /// it, so enumerating past the end before SetupRender throws.
      /// </summary>
      public RepeatElementRenderer RepeatElementRenderer;
      public ElementSet Set;
      /// <summary>
      /// Set by PrepareRender before anything else; the enumerator passes it to the For expression.
      /// </summary>
      public Environment Environment;

      protected Enumerable ListEnumerable;

      #region class constructor
      /// <summary>
      /// Empty constructor.
      /// </summary>
      public DynamicList()
      {
        this.Initialize( null, null, null );
      }

      /// <summary>
      /// Class constructor.
      /// </summary>
      public DynamicList( RepeatElementRenderer repeatElementRenderer, ElementSet set ) :
        base()
      {
        this.Initialize( repeatElementRenderer, set, null );
      }

      /// <summary>
      /// Class constructor.
      /// </summary>
      public DynamicList( RepeatElementRenderer repeatElementRenderer, ElementSet set, Environment environment )
        : base()
      {
        this.Initialize( repeatElementRenderer, set, environment );
      }
      #endregion

      private void Initialize( RepeatElementRenderer repeatElementRenderer, ElementSet elementSet, Environment environment )
      {
        this.RepeatElementRenderer = repeatElementRenderer;
        this.Set = elementSet;
        this.Environment = environment;

        // One Enumerable per list, and each GetEnumerator call on it starts a new Enumerator at
        // the beginning.
        this.ListEnumerable = new Enumerable( this );
      }

      System.Collections.IEnumerable IDynamicList.GetEnumerable()
      {
        return this.ListEnumerable;
      }

      #region class Enumerable definition
      /// <summary>
      /// Enumerates one DynamicList.
      /// </summary>
      protected class Enumerable : System.Collections.IEnumerable
      {
        public DynamicList List;

        public Enumerable( DynamicList list )
        {
          this.List = list;
        }

        public IEnumerator GetEnumerator()
        {
          return ( new Enumerator( this.List ) );
        }
      }
      #endregion

      #region class Enumerator definition
      /// <summary>
      /// An overloaded IEnumerator, enumerator of DynamicRendererList.
      /// </summary>
      protected class Enumerator : System.Collections.IEnumerator
      {
        protected int Index;
        public DynamicList List;

        public Enumerator( DynamicList list )
        {
          this.List = list;

          this.Reset();
        }

        #region IEnumerator Members
        public void Reset()
        {
          this.Index = -1;
        }

        public object Current
        {
          get
          {
            return ( this.List[ this.Index ] );
          }
        }

        /// <summary>
        /// Steps through renderers already in the list first, and only past the end tries to grow
        /// it. Example: with 2 renderers built, the first two calls move to index 0 and 1, and the
        /// third evaluates the For condition.
        /// </summary>
        public bool MoveNext()
        {
          bool next;

          int lastIndex = this.List.Count;

          if ( this.Index < lastIndex - 1 )
          {
            this.Index++;
            return true;
          }

          // Check the end of the list :
          RepeatElementRenderer repeatRenderer = this.List.RepeatElementRenderer;

          ForExpression forExpression = repeatRenderer.For;
          Environment environment = this.List.Environment;

          // Limits are checked once per call, before the loop; a negative limit means none.
          if ( repeatRenderer.MaxRepetitionsForPageReached ||
            repeatRenderer.MaxRepetitionsReached )
          {
            return false;
          }
          // Both counters grow before the add, so a repetition that adds nothing still counts
          // toward the limits.
          while ( forExpression.EvaluateCondition( repeatRenderer, environment ) )
          {
            repeatRenderer.IncrementRepetitionCountForPage();
            repeatRenderer.IncrementRepetitionCount();

            // Element expressions scheduled EveryPage are evaluated here, once per repetition,
            // which is why EvaluateExpressions skips that schedule.
            repeatRenderer.EvaluateRepeatedElementExpression(
              ExpressionSchedule.EveryPage, environment );

            Element element = repeatRenderer.RepeatedElement;

            // The set was built over this list, so a successful add makes the next index valid.
            // After a failed add, Index stays put and the loop tries the next iteration.
            next = this.List.Set.AddUpToRenderStage( element, environment );

            if ( next )
            {
              this.Index++;
            }

            // Runs after every attempt, successful or not, so the For state advances before the
            // next condition check.
            forExpression.EvaluateIterator( repeatRenderer, environment );

            if ( next )
              return true;
          }

          return false;
        }
        #endregion
      }
      #endregion
    }
    #endregion

    #region class constructor
    /// <summary>
    /// The list starts unlinked; SetupRender supplies its renderer and set, and PrepareRender its
    /// environment.
    /// </summary>
    public RepeatElementRenderer( RepeatElement repeatElement ) : base( repeatElement )
    {
      this.m_list = new DynamicList( );
      this.m_set = new ElementSet( this.m_list );
    }
    #endregion

    #region implementation of abstract members of class ElementRenderer
    public override Area CreateArea( Xceed.Reporting.Paper.Render.Environment environment )
    {
      return new GroupArea();
    }

    public override AreaResults CreateAreaResults( Area area, Environment environment )
    {
      GroupAreaResults results = new GroupAreaResultsNonCopying();

      return results;
    }

    /// <summary>
    /// MainSetOfRenderers is assigned before base.SetupRender runs. The set, list and owner are
    /// linked only when that base setup succeeds.
    /// </summary>
    public override bool SetupRender( Environment environment )
    {
      this.MainSetOfRenderers = this.m_set;
      bool success;
      if ( success = base.SetupRender( environment ) )
      {
        this.m_set.Owner = this;

        this.m_list.RepeatElementRenderer = this;
        this.m_list.Set = this.m_set;
        this.m_set.SetupRender( environment );
      }
      return success;
    }

    /// <summary>
    /// Starts a new run: copies spacing onto the group area, runs the For initializer and resets
    /// the set. It then zeroes the total, so MaxRepetitions counts from here.
    /// </summary>
    public override void ResetRender( Environment environment )
    {
      base.ResetRender( environment );
      GroupArea thisArea = this.GroupArea;

      thisArea.HorizontalSpacing = this.HorizontalSpacing;
      thisArea.VerticalSpacing = this.VerticalSpacing;

      this.For.EvaluateInitializer( this, environment );

      this.m_set.ResetRender( environment );

      this.m_total = 0;
    }

    public override bool PrepareRender( Environment environment )
    {
      this.m_list.Environment = environment;

      bool success;
      if ( success = base.PrepareRender( environment ) )
      {
        GroupArea thisArea = this.GroupArea;

        SetBase effectiveSet = this.EffectiveSetOfRenderers;

        // The per-page counter restarts on every successful PrepareRender.
        this.m_local = 0;
        effectiveSet.PrepareRender( environment );
        success = true;

        // Setup the Area Properties from this.RepeatElement
        thisArea.HorizontalSizeLimitsInterpretation = this.HorizontalSizeLimitsInterpretation;
        thisArea.VerticalSizeLimitsInterpretation = this.VerticalSizeLimitsInterpretation;
        thisArea.KeepTogether = this.KeepTogether;
        thisArea.MinMaxIsBox = this.MinMaxIsBox;
        thisArea.ZeroMinMaxIsBox = this.ZeroMinMaxIsBox;
        thisArea.RightToLeft = this.RightToLeft;
        thisArea.BottomToTop = this.BottomToTop;

        thisArea.Layoutables = this.m_set.RenderingRendererList;
      }
      return success;
    }

    /// <summary>
    /// Base rendering runs first; the returned cut flag is the effective set's.
    /// </summary>
    public override bool Render( Environment environment )
    {
      bool cutMade = base.Render( environment );

      SetBase effectiveSet = this.EffectiveSetOfRenderers;
      cutMade = effectiveSet.Render( environment );

      return cutMade;
    }

    public override bool Export( Exporter exporter, Environment environment )
    {
      bool cutMade = base.Export( exporter, environment );

      SetBase effectiveSet = this.EffectiveSetOfRenderers;
      cutMade = effectiveSet.Export( exporter, environment );

      return cutMade;
    }

    /// <summary>
    /// When the set made no cut, a cut is still reported while the loop can go on: the total limit
    /// isn't reached and the For condition still holds. Example: MaxRepetitions 10, four done and
    /// the condition true gives true.
    /// </summary>
    public override bool EndRender( Environment environment, ref bool inconclusive )
    {
      bool cutMade = base.EndRender( environment, ref inconclusive );

      SetBase effectiveSet = this.EffectiveSetOfRenderers;
      cutMade = effectiveSet.EndRender( environment, ref inconclusive );

      if ( !cutMade )
      {
        ForExpression forExpression = this.For;
        cutMade = !this.MaxRepetitionsReached && forExpression.EvaluateCondition( this, environment );
      }

      this.GroupArea.MaxPrimaryAxisItemsPosition = this.GroupAreaResults.MaxPrimaryAxisItemsPosition;
      return cutMade;
    }

    /// <summary>
    /// Reverses SetupRender: the set is cleaned and unlinked and MainSetOfRenderers cleared before
    /// base cleanup runs.
    /// </summary>
    public override void CleanupRender( Environment environment )
    {
      this.m_set.CleanupRender( environment );
      this.m_set.Owner = null;

      this.MainSetOfRenderers = null;

      base.CleanupRender( environment );
    }
    #endregion

    #region implementation of abstract members of class ElementContainerRenderer
    public override IList Items
    {
      get
      {
        return this.m_set.SourceList;
      }
    }
    #endregion

    /// <summary>
    /// After base handling, the same arguments are re-aimed at each rendering child in turn by
    /// overwriting Layoutable, then raised on that child's results. Afterwards eventArgs.Layoutable
    /// holds the last child, if there was one.
    /// </summary>
    protected override void OnCutOff( AreaResults sender, LayoutEventArgs eventArgs )
    {
      base.OnCutOff( sender, eventArgs );

      // Trigger the CutOff event of the non-container renderers
      foreach ( ILayoutableRenderer renderer in this.m_set.RenderingRendererList )
      {
        AreaResults results = renderer.Results;

        eventArgs.Layoutable = renderer;
        results.TriggerCutOff( eventArgs );
      }
    }

    /// <summary>
    /// For each of the three expressions, a schedule set on the expression wins, and Default falls
    /// back to the schedule stored on the RepeatElement. The value is applied only when that
    /// schedule equals currentTime, and the element expression never for EveryPage.
    /// </summary>
    public override void EvaluateExpressions( ExpressionSchedule currentTime,
      Environment environment )
    {
      RepeatElement repeatElement = this.RepeatElement;

      base.EvaluateExpressions( currentTime, environment );

      Int32Expression int32Expression;

      int32Expression = repeatElement.MaxRepetitionsPerPageExpression;
      if ( int32Expression != null )
      {
        ExpressionSchedule schedule = int32Expression.EvaluationSchedule;
        if ( schedule == ExpressionSchedule.Default )
          schedule = repeatElement.MaxRepetitionsPerPageExpressionSchedule;

        if ( schedule == currentTime )
        {
          int value = int32Expression.EvaluateInt32( this, environment );
          this.MaxRepetitionsPerPage = value;
        }
      }

      int32Expression = repeatElement.MaxRepetitionsExpression;
      if ( int32Expression != null )
      {
        ExpressionSchedule schedule = int32Expression.EvaluationSchedule;
        if ( schedule == ExpressionSchedule.Default )
          schedule = repeatElement.MaxRepetitionsExpressionSchedule;

        if ( schedule == currentTime )
        {
          int value = int32Expression.EvaluateInt32( this, environment );
          this.MaxRepetitions = value;
        }
      }

      ElementExpression elementExpression = repeatElement.ElementExpression;
      if ( elementExpression != null )
      {
        ExpressionSchedule schedule = elementExpression.EvaluationSchedule;
        if ( schedule == ExpressionSchedule.Default )
          schedule = repeatElement.ElementExpressionSchedule;

        if ( schedule != ExpressionSchedule.EveryPage && schedule == currentTime )
        {
          Element element = elementExpression.EvaluateElement( this, environment );
          this.RepeatedElement = element;
        }
      }
    }

    /// <summary>
    /// Same schedule resolution as EvaluateExpressions, but for the element expression only and
    /// without the EveryPage exclusion; MoveNext calls it with EveryPage.
    /// </summary>
    protected void EvaluateRepeatedElementExpression( ExpressionSchedule currentTime,
      Environment environment )
    {
      RepeatElement repeatElement = this.RepeatElement;

      ElementExpression elementExpression = repeatElement.ElementExpression;
      if ( elementExpression != null )
      {
        ExpressionSchedule schedule = elementExpression.EvaluationSchedule;

        if ( schedule == ExpressionSchedule.Default )
          schedule = repeatElement.ElementExpressionSchedule;

        if ( schedule == currentTime )
        {
          Element element =
            elementExpression.EvaluateElement( this, environment );
          this.RepeatedElement = element;
        }
      }
    }

    public ForExpression For
    {
      get
      {
        ForExpression forExpression = this.RepeatElement.For;
        return forExpression;
      }
    }

    public int RepetitionCount
    {
      get
      {
        return this.m_total;
      }
    }

    public void IncrementRepetitionCountForPage()
    {
      this.m_local++;
    }

    /// <summary>
    /// With a limit of 3, this turns true once three repetitions are counted since PrepareRender. A
    /// limit of 0 is reached at once.
    /// </summary>
    public bool MaxRepetitionsForPageReached
    {
      get
      {
        int max = this.MaxRepetitionsPerPage;
        return ( max >= 0 && this.m_local >= max );
      }
    }

    public void IncrementRepetitionCount()
    {
      this.m_total++;
    }

    /// <summary>
    /// Same rule for the total: negative means unlimited, otherwise true once m_total reaches the
    /// limit.
    /// </summary>
    public bool MaxRepetitionsReached
    {
      get
      {
        int max = this.MaxRepetitions;
        return ( max >= 0 && this.m_total >= max );
      }
    }

    /// <summary>
    /// An entry under this key, written by the setter or an expression, overrides the
    /// RepeatElement's own value.
    /// </summary>
    private static readonly object MaxRepetitionsPerPagePropertyKey = new object();
    [BindToElementExpression( "MaxRepetitionsPerPageExpression",
       "MaxRepetitionsPerPageExpressionSchedule" )]
    public int MaxRepetitionsPerPage
    {
      get
      {
        if ( this.PropertyTable.Contains( MaxRepetitionsPerPagePropertyKey ) )
        {
          int maximum = ( int )this.PropertyTable[ MaxRepetitionsPerPagePropertyKey ];
          return maximum;
        }

        int value = this.RepeatElement.MaxRepetitionsPerPage;
        return value;
      }
      set
      {
        this.PropertyTable[ MaxRepetitionsPerPagePropertyKey ] = value;
      }
    }

    private static readonly object MaxRepetitionsPropertyKey = new object();
    [BindToElementExpression( "MaxRepetitionsExpression",
       "MaxRepetitionsExpressionSchedule" )]
    public int MaxRepetitions
    {
      get
      {
        if ( this.PropertyTable.Contains( MaxRepetitionsPropertyKey ) )
        {
          int maximum = ( int )this.PropertyTable[ MaxRepetitionsPropertyKey ];
          return maximum;
        }

        int value = this.RepeatElement.MaxRepetitions;
        return value;
      }
      set
      {
        this.PropertyTable[ MaxRepetitionsPropertyKey ] = value;
      }
    }

    /// <summary>
    /// An entry under this key replaces RepeatElement.Element as the element that gets repeated.
    /// </summary>
    private static readonly object RepeatedElementPropertyKey = new object();
    [BindToElementExpression( "ElementExpression",
       "ElementExpressionSchedule" )]
    public Element RepeatedElement
    {
      get
      {
        if ( this.PropertyTable.Contains( RepeatedElementPropertyKey ) )
        {
          Element rowLayout =
            ( Element )this.PropertyTable[ RepeatedElementPropertyKey ];

          return rowLayout;
        }

        return this.RepeatElement.Element;
      }
      set
      {
        this.PropertyTable[ RepeatedElementPropertyKey ] = value;
      }
    }

    public RepeatElement RepeatElement
    {
      get
      {
        return ( RepeatElement )this.ElementInternal;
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
}
