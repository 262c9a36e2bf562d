/*
 * Renders an element container by running the usual element lifecycle in the base class while
 * choosing which renderer set is the effective one. The main set is effective during setup, reset
 * and prepare; the intermediate set takes over for render, export and end render once it exists.
 * Each layout setting first looks in this renderer's PropertyTable, where scheduled expressions
 * store their results, and otherwise falls back to the element's value. Layout notifications from
 * group area results go through overridable hooks that hand them to Engine. When a new
 * intermediate group is posted, the code builds a renderer for it, copies settings onto it from
 * the next entry of the element container list, and advances it to the render stage inside the
 * intermediate set.
 */
using System.Collections;

namespace Xceed.Reporting.Paper.Render
{
	/// <summary>
	/// Items is left to subclasses. MainSetOfRenderers is null here, so whatever a subclass assigns
	/// to it is what every lifecycle pass makes effective.
	/// </summary>
	internal abstract class ElementContainerRenderer : ElementRenderer, IGroup, GroupAreaResults.IKeepTogetherFailed, GroupAreaResults.IPartialChildrenSizeLimitsPosted, GroupAreaResults.IAllChildrenCutOff, GroupAreaResults.INewIntermediateLayoutablePosted
	{
		// Protected constructor(s)

		protected ElementContainerRenderer( ElementContainer elementContainer ): base( elementContainer )
		{
			// A null position is also what the ElementContainerList setter restores whenever the
			// list is replaced.
			ElementContainerListPositionInternal  = null;
			MainSetOfRenderers                    = null;
			IntermediateSetOfRenderers            = null;
		}


		// Public property(ies)

		public abstract IList Items
		{
			get;
		}

		public override bool SetupRender( Environment environment )
		{
			// Setup always starts from the main set and drops any intermediate set, so a new run
			// begins with no intermediate renderers until layout posts some.
			m_effectiveSetOfRenderers       = MainSetOfRenderers;
			IntermediateSetOfRenderers      = null;
			bool needRender = base.SetupRender( environment );

			return needRender;
		}

		public override void ResetRender( Environment environment )
		{
			// Reset and prepare ignore any intermediate set and always work on the main set.
			m_effectiveSetOfRenderers = MainSetOfRenderers;
			base.ResetRender( environment );
		}

		public override bool PrepareRender( Environment environment )
		{
			m_effectiveSetOfRenderers = MainSetOfRenderers;
			bool needRender = base.PrepareRender( environment );
			return needRender;
		}

		public override bool Render( Environment environment )
		{
			// Once a layout event has created intermediate renderers, rendering goes through that
			// set instead of the main one. Export and end render make the same choice below.
			if( IntermediateSetOfRenderers != null )
				m_effectiveSetOfRenderers = IntermediateSetOfRenderers;
			else
				m_effectiveSetOfRenderers = MainSetOfRenderers;

			bool hasMore = base.Render( environment );

			return hasMore;
		}

		public override bool Export( Exporter exporter, Environment environment )
		{
			if( IntermediateSetOfRenderers != null )
				m_effectiveSetOfRenderers = IntermediateSetOfRenderers;
			else
				m_effectiveSetOfRenderers = MainSetOfRenderers;

			bool hasMore = base.Export( exporter, environment );

			return hasMore;
		}

		public override bool EndRender( Environment environment, ref bool inconclusive )
		{
			if( IntermediateSetOfRenderers != null )
				m_effectiveSetOfRenderers = IntermediateSetOfRenderers;
			else
				m_effectiveSetOfRenderers = MainSetOfRenderers;

			bool hasMore = base.EndRender( environment, ref inconclusive );

			return hasMore;
		}

		public override void CleanupRender( Environment environment )
		{
			// The intermediate set is cleaned up and released before the base cleanup runs, so the
			// next setup cannot see it.
			if( IntermediateSetOfRenderers != null )
			{
				IntermediateSetOfRenderers.CleanupRender( environment );
				IntermediateSetOfRenderers = null;
			}

			base.CleanupRender( environment );
		}



		public override void GetMinMax( MinMax minmax, MinMax constraints, LayoutableCollection parentList, object context )
		{
			// The result comes only from this renderer's own size limits, which are the expression
			// override if one was stored and the element's limits otherwise. The constraints,
			// parentList and context arguments are not consulted.
			SizeLimits limits = this.SizeLimits;

			minmax.Add( limits );

			return;
		}


		// Excess AreaResult events filteting.

		protected override void OnInadequateSizeLimitsPosted( AreaResults sender, SizeLimitsPostedEventArgs eventArgs )
		{
			// Senders that are not group results are dropped entirely. A group that has
			// layoutables and keeps its children together is also dropped. Any other group goes to
			// the base handler. For example, a group with KeepTogether false is forwarded.
			if( ( sender is GroupAreaResults ) == false )
				return;


			GroupAreaResults results = ( GroupAreaResults )sender;
			if( ( results.Layoutables == null ) || ( results.KeepTogether == false ) )
				base.OnInadequateSizeLimitsPosted( sender, eventArgs );

			return;
		}

		/// <summary>
		/// Each explicit interface member only forwards to a protected virtual hook, so subclasses
		/// can change how an event is handled. By default the hook passes the event to Engine with
		/// this renderer as the source.
		/// </summary>
		void GroupAreaResults.IPartialChildrenSizeLimitsPosted.OnPartialChildrenSizeLimitsPosted( GroupAreaResults sender, ChildrenSizeLimitsPostedEventArgs eventArgs )
		{
			OnPartialChildrenSizeLimitsPosted( sender, eventArgs );

			return;
		}

		protected virtual void OnPartialChildrenSizeLimitsPosted( GroupAreaResults sender, ChildrenSizeLimitsPostedEventArgs eventArgs )
		{
			Engine.OnPartialChildrenSizeLimitsPosted( this, sender, eventArgs );
		}


		void GroupAreaResults.IKeepTogetherFailed.OnKeepTogetherFailed( GroupAreaResults sender, KeepTogetherEventArgs eventArgs )
		{
			this.OnKeepTogetherFailed( sender, eventArgs );
			return;
		}

		protected virtual void OnKeepTogetherFailed( GroupAreaResults sender, KeepTogetherEventArgs eventArgs )
		{
			Engine.OnKeepTogetherFailed( this, sender, eventArgs );
		}


		void GroupAreaResults.IAllChildrenCutOff.OnAllChildrenCutOff( GroupAreaResults sender, LayoutEventArgs eventArgs )
		{
			this.OnAllChildrenCutOff( sender, eventArgs );
			return;
		}

		protected virtual void OnAllChildrenCutOff( GroupAreaResults sender, LayoutEventArgs eventArgs )
		{
			Engine.OnAllChildrenCutOff( this, sender, eventArgs );
		}


		void GroupAreaResults.INewIntermediateLayoutablePosted.OnNewIntermediateLayoutablePosted( GroupAreaResults sender, IntermediateLayoutableEventArgs eventArgs )
		{
			this.OnNewIntermediateLayoutablePosted( sender, eventArgs );
			return;
		}

		protected virtual void OnNewIntermediateLayoutablePosted( GroupAreaResults sender, IntermediateLayoutableEventArgs eventArgs )
		{
			// The intermediate set is created lazily on the first posted group. Its rendering list
			// is the event's ContainingList object itself, not a copy.
			if( IntermediateSetOfRenderers == null )
				IntermediateSetOfRenderers = new RendererSet( eventArgs.ContainingList );


			GenericGroupLayoutable groupLayoutable = eventArgs.IntermediateGroupLayoutable;
			// The new renderer renders the group area's own layoutables, and it is told to go
			// ahead even when that child list is empty.
			ILayoutableRenderer intermediateGroupRenderer = new IntermediateGroupRenderer( groupLayoutable, groupLayoutable.GroupArea.Layoutables );
			( ( IntermediateGroupRenderer )intermediateGroupRenderer ).ProceedOnEmptyChildList = true;

			// The event gets the bare renderer now. It is assigned again at the end because adding
			// borders can replace it with a wrapper.
			eventArgs.IntermediateLayoutable = intermediateGroupRenderer;

			// Context is cast directly, so any context that is not an Environment throws an
			// invalid cast exception here.
			Environment environment = ( Environment )eventArgs.Context;

			ElementContainerList list = ElementContainerList;
			if( list != null )
			{
				// The enumerator starts from the saved position, and the new current position is
				// stored after a successful MoveNext. The next posted group therefore continues
				// from where this one stopped. For example, with entries A and B, the first group
				// copies A, the second copies B, and a third keeps its defaults. If there is no
				// list or no next entry, the settings and the position stay unchanged.
				IPositionedEnumerator enumerator = list.GetEnumerator( ElementContainerListPositionInternal );
				if( enumerator.MoveNext() == true )
				{
					ElementContainer containerElement = ( ElementContainer )enumerator.Current;
					intermediateGroupRenderer.Visible = containerElement.Visible;

					GroupArea intermediateGroupArea = ( ( IntermediateGroupRenderer )intermediateGroupRenderer ).GroupArea;
					intermediateGroupArea.Weight                    = containerElement.Weight;
					intermediateGroupArea.SizeLimitOverrides        = containerElement.SizeLimitOverrides;
					intermediateGroupArea.FixedBounds               = containerElement.FixedBounds;
					intermediateGroupArea.RelativeBounds            = containerElement.RelativeBounds;
					intermediateGroupArea.UseDefaultWidth           = containerElement.UseDefaultWidth;
					intermediateGroupArea.UseDefaultHeight          = containerElement.UseDefaultHeight;
					intermediateGroupArea.HorizontalStepRules       = containerElement.HorizontalStepRules;
					intermediateGroupArea.VerticalStepRules         = containerElement.VerticalStepRules;
					// Unlike the other settings, the size limits interpretation is not copied from
					// the element. It is always forced to Content.
					intermediateGroupArea.SizeLimitsInterpretation  = SizeLimitsInterpretation.Content;
					intermediateGroupArea.KeepTogether              = containerElement.KeepTogether;
					intermediateGroupArea.MinMaxIsBox               = containerElement.MinMaxIsBox;
					intermediateGroupArea.ZeroMinMaxIsBox           = containerElement.ZeroMinMaxIsBox;
					intermediateGroupArea.RightToLeft               = containerElement.RightToLeft;
					intermediateGroupArea.BottomToTop               = containerElement.BottomToTop;
					intermediateGroupArea.UseRemovedChildrenSizeLimits
																	= containerElement.UseRemovedChildrenSizeLimits;
					intermediateGroupArea.MaxPrimaryAxisItems       = containerElement.MaxElementsOnPrimaryAxis;
					intermediateGroupArea.MaxSecondaryAxisItems     = containerElement.MaxElementsOnSecondaryAxis;
					intermediateGroupArea.HorizontalSpacing         = containerElement.HorizontalSpacing;
					intermediateGroupArea.VerticalSpacing           = containerElement.VerticalSpacing;

					RendererFactory rendererFactory = environment.RendererFactory;

					BorderCollection containerBorders = containerElement.Borders;
					// With at least one border, the factory's result replaces the renderer. That
					// wrapper, not the bare group renderer, is the one added to the set and
					// reported back through the event.
					if( ( containerBorders != null ) && ( containerBorders.Count > 0 ) )
						intermediateGroupRenderer = rendererFactory.CreateBorderRenderers( containerBorders, ( IntermediateGroupRenderer )intermediateGroupRenderer );

					ElementContainerListPositionInternal = enumerator.GetCurrentPosition();
				}
			}

			// The renderer is set up, reset and prepared in a single step. If setup reports that
			// nothing needs rendering, the later stages are skipped.
			IntermediateSetOfRenderers.AddUpToRenderStage( intermediateGroupRenderer, environment );
			eventArgs.IntermediateLayoutable = intermediateGroupRenderer;

			return;
		}


		/// <summary>
		/// The base expressions are evaluated first. Then every bound expression follows the same
		/// rule: the expression's own schedule is used unless it is Default, in which case the
		/// element's schedule for that property applies. The expression runs only when that
		/// schedule equals currentTime, and its result is stored as this renderer's override. For
		/// example, a KeepTogether expression with a Default schedule, whose element schedule
		/// equals currentTime, is evaluated and written through the KeepTogether setter.
		/// </summary>
		public override void EvaluateExpressions( ExpressionSchedule currentTime, Environment environment )
		{
			ElementContainer containerElement = ElementContainer;

			base.EvaluateExpressions( currentTime, environment );

			{
				SizeLimitsExpression expression = containerElement.SizeLimitsExpression;
				if( expression != null )
				{
					ExpressionSchedule schedule = expression.EvaluationSchedule;
					if( schedule == ExpressionSchedule.Default )
						schedule = containerElement.SizeLimitsExpressionSchedule;

					if( schedule == currentTime )
					{
						SizeLimits limits = expression.EvaluateSizeLimits( this, environment );
						this.SizeLimits = limits;
					}
				}
			}
			{
				SpacingListExpression expression = containerElement.HorizontalSpacingExpression;
				if( expression != null )
				{
					ExpressionSchedule schedule = expression.EvaluationSchedule;
					if( schedule == ExpressionSchedule.Default )
						schedule = containerElement.HorizontalSpacingExpressionSchedule;

					if( schedule == currentTime )
					{
						SpacingList spacing = expression.EvaluateSpacingList( this, environment );
						this.HorizontalSpacing = spacing;
					}
				}
			}
			{
				SpacingListExpression expression = containerElement.VerticalSpacingExpression;
				if( expression != null )
				{
					ExpressionSchedule schedule = expression.EvaluationSchedule;
					if( schedule == ExpressionSchedule.Default )
						schedule = containerElement.VerticalSpacingExpressionSchedule;

					if( schedule == currentTime )
					{
						SpacingList spacing = expression.EvaluateSpacingList( this, environment );
						this.VerticalSpacing = spacing;
					}
				}
			}
			{
				// This block comes after the horizontal and vertical blocks. If all three fire in
				// the same pass, the combined spacing overwrites both axes.
				SpacingListExpression expression = containerElement.SpacingExpression;
				if( expression != null )
				{
					ExpressionSchedule schedule = expression.EvaluationSchedule;
					if( schedule == ExpressionSchedule.Default )
						schedule = containerElement.SpacingExpressionSchedule;

					if( schedule == currentTime )
					{
						SpacingList spacing = expression.EvaluateSpacingList( this, environment );
						this.Spacing = spacing;
					}
				}
			}
			{
				BooleanExpression expression = containerElement.KeepTogetherExpression;
				if( expression != null )
				{
					ExpressionSchedule schedule = expression.EvaluationSchedule;
					if( schedule == ExpressionSchedule.Default )
						schedule = containerElement.KeepTogetherExpressionSchedule;

					if( schedule == currentTime )
					{
						bool keepTogether = expression.EvaluateBoolean( this, environment );
						this.KeepTogether = keepTogether;
					}
				}
			}
			{
				// Storing a newly evaluated list also resets the enumeration position used for
				// intermediate groups, through the property setter.
				ElementContainerListExpression expression = containerElement.ElementContainerListExpression;
				if( expression != null )
				{
					ExpressionSchedule schedule = expression.EvaluationSchedule;
					if( schedule == ExpressionSchedule.Default )
						schedule = containerElement.ElementContainerListExpressionSchedule;

					if( schedule == currentTime )
					{
						ElementContainerList elementList = expression.EvaluateElementContainerList( this, environment );
						this.ElementContainerList = elementList;
					}
				}
			}
			{
				Int32Expression expression = containerElement.MaxElementsOnPrimaryAxisExpression;
				if( expression != null )
				{
					ExpressionSchedule schedule = expression.EvaluationSchedule;
					if( schedule == ExpressionSchedule.Default )
						schedule = containerElement.MaxElementsOnPrimaryAxisExpressionSchedule;

					if( schedule == currentTime )
					{
						int maxOnPrimaryAxis = expression.EvaluateInt32( this, environment );
						this.MaxElementsOnPrimaryAxis = maxOnPrimaryAxis;
					}
				}
			}
			{
				Int32Expression expression = containerElement.MaxElementsOnSecondaryAxisExpression;
				if( expression != null )
				{
					ExpressionSchedule schedule = expression.EvaluationSchedule;
					if( schedule == ExpressionSchedule.Default )
						schedule = containerElement.MaxElementsOnSecondaryAxisExpressionSchedule;

					if( schedule == currentTime )
					{
						int maxOnSecondaryAxis = expression.EvaluateInt32( this, environment );
						this.MaxElementsOnSecondaryAxis = maxOnSecondaryAxis;
					}
				}
			}
		}


		// Public Properties 

		[BindToElementExpression( "SizeLimitsExpression", "SizeLimitsExpressionSchedule" )]
		public SizeLimits SizeLimits
		{
			get
			{
				// An override stored by an expression or a setter wins over the element's value.
				// The same lookup pattern is used by every bound property below.
				if( PropertyTable.Contains( ElementContainerRenderer.SizeLimitsPropertyKey ) )
					return ( SizeLimits )PropertyTable[ ElementContainerRenderer.SizeLimitsPropertyKey ];

				return this.ElementContainer.SizeLimits;
			}
			set
			{
				PropertyTable[ ElementContainerRenderer.SizeLimitsPropertyKey ] = value;
				return;
			}
		}

		[BindToElementExpression( "HorizontalSpacingExpression", "HorizontalSpacingExpressionSchedule" )]
		public SpacingList HorizontalSpacing
		{
			get
			{
				if( PropertyTable.Contains( ElementContainerRenderer.HorizontalSpacingPropertyKey ) )
					return ( SpacingList )this.PropertyTable[ ElementContainerRenderer.HorizontalSpacingPropertyKey ];

				return this.ElementContainer.HorizontalSpacing;
			}
			set
			{
				PropertyTable[ ElementContainerRenderer.HorizontalSpacingPropertyKey ] = value;
				return;
			}
		}

		[BindToElementExpression( "VerticalSpacingExpression", "VerticalSpacingExpressionSchedule" )]
		public SpacingList VerticalSpacing
		{
			get
			{
				if( PropertyTable.Contains( ElementContainerRenderer.VerticalSpacingPropertyKey ) )
					return ( SpacingList )PropertyTable[ ElementContainerRenderer.VerticalSpacingPropertyKey ];

				return this.ElementContainer.VerticalSpacing;
			}
			set
			{
				PropertyTable[ ElementContainerRenderer.VerticalSpacingPropertyKey ] = value;

				return;
			}
		}

		[BindToElementExpression( "SpacingExpression", "SpacingExpressionSchedule" )]
		public SpacingList Spacing
		{
			// This property has no getter. Writing it stores the same spacing list as the override
			// for both axes.
			set
			{
				this.HorizontalSpacing  = value;
				this.VerticalSpacing    = value;
			}
		}

		[BindToElementExpression( "KeepTogetherExpression", "KeepTogetherExpressionSchedule" )]
		public bool KeepTogether
		{
			get
			{
				if( PropertyTable.Contains( ElementContainerRenderer.KeepTogetherPropertyKey ) == true )
					return ( bool )PropertyTable[ ElementContainerRenderer.KeepTogetherPropertyKey ];

				return this.ElementContainer.KeepTogether;
			}
			set
			{
				PropertyTable[ ElementContainerRenderer.KeepTogetherPropertyKey ] = value;
				return;
			}
		}

		public SizeLimitsInterpretation HorizontalSizeLimitsInterpretation
		{
			get
			{
				// These read-only settings have no expression binding and are always read straight
				// from the element.
				return this.ElementContainer.HorizontalSizeLimitsInterpretation;
			}
		}

		public SizeLimitsInterpretation VerticalSizeLimitsInterpretation
		{
			get
			{
				return this.ElementContainer.VerticalSizeLimitsInterpretation;
			}
		}

		public bool MinMaxIsBox
		{
			get
			{
				return this.ElementContainer.MinMaxIsBox;
			}
		}

		public bool ZeroMinMaxIsBox
		{
			get
			{
				return this.ElementContainer.ZeroMinMaxIsBox;
			}
		}

		public bool RightToLeft
		{
			get
			{
				return this.ElementContainer.RightToLeft;
			}
		}

		public bool BottomToTop
		{
			get
			{
				return this.ElementContainer.BottomToTop;
			}
		}

		public bool UseRemovedChildrenSizeLimits
		{
			get
			{
				return this.ElementContainer.UseRemovedChildrenSizeLimits;
			}
		}

		public bool RenderEvenWhenEmpty
		{
			get
			{
				return this.ElementContainer.RenderEvenWhenEmpty;
			}
		}

		[BindToElementExpression( "ElementContainerListExpression", "ElementContainerListExpressionSchedule" )]
		public ElementContainerList ElementContainerList
		{
			get
			{
				// The override is looked up by key presence rather than by a null check. An
				// explicitly stored null list therefore still hides the element's list.
				if( PropertyTable.Contains( ElementContainerRenderer.ElementContainerListPropertyKey ) )
					return ( ElementContainerList )PropertyTable[ ElementContainerRenderer.ElementContainerListPropertyKey ];

				return this.ElementContainer.ElementContainerList;
			}
			set
			{
				PropertyTable[ ElementContainerRenderer.ElementContainerListPropertyKey ] = value;
				// A replaced list invalidates the saved position, so the next intermediate group
				// starts reading from the new list with a null position.
				ElementContainerListPositionInternal = null;
				return;
			}
		}

		[BindToElementExpression( "MaxElementsOnPrimaryAxisExpression", "MaxElementsOnPrimaryAxisExpressionSchedule" )]
		public int MaxElementsOnPrimaryAxis
		{
			get
			{
				if( PropertyTable.Contains( ElementContainerRenderer.MaxElementsOnPrimaryAxisPropertyKey ) )
					return ( int )PropertyTable[ ElementContainerRenderer.MaxElementsOnPrimaryAxisPropertyKey ];

				return this.ElementContainer.MaxElementsOnPrimaryAxis;
			}
			set
			{
				PropertyTable[ ElementContainerRenderer.MaxElementsOnPrimaryAxisPropertyKey ] = value;
				return;
			}
		}

		[BindToElementExpression( "MaxElementsOnSecondaryAxisExpression", "MaxElementsOnSecondaryAxisExpressionSchedule" )]
		public int MaxElementsOnSecondaryAxis
		{
			get
			{
				if( PropertyTable.Contains( ElementContainerRenderer.MaxElementsOnSecondaryAxisPropertyKey ) )
					return ( int )PropertyTable[ ElementContainerRenderer.MaxElementsOnSecondaryAxisPropertyKey ];

				return this.ElementContainer.MaxElementsOnSecondaryAxis;
			}
			set
			{
				PropertyTable[ ElementContainerRenderer.MaxElementsOnSecondaryAxisPropertyKey ] = value;
				return;
			}
		}


		// Non O.M. properties

		public ElementContainer ElementContainer
		{
			get
			{
				// The cast assumes that the element passed to the constructor is an
				// ElementContainer. The constructor's parameter type guarantees this for this
				// class.
				return ( ElementContainer )this.ElementInternal;
			}
		}


		/// <summary>
		/// Holds whichever set the most recent lifecycle call selected. It is null until one of
		/// those calls has run.
		/// </summary>
		protected SetBase EffectiveSetOfRenderers
		{
			get
			{
				return m_effectiveSetOfRenderers;
			}
		}


		// Protected member variable(s)

		protected IListPosition ElementContainerListPositionInternal;
		/// <summary>
		/// The renderers used during setup, reset and prepare, and during the later stages whenever
		/// no intermediate set exists.
		/// </summary>
		protected SetBase       MainSetOfRenderers;
		/// <summary>
		/// Created by the first intermediate group event and released by setup and cleanup.
		/// </summary>
		protected RendererSet   IntermediateSetOfRenderers;


		// Private member variable(s)

		SetBase                 m_effectiveSetOfRenderers;


		// Unique property keys

		private static readonly object SizeLimitsPropertyKey                     = new object();
		/// <summary>
		/// These keys are compared only by object identity. Each one is a distinct instance, so the
		/// overrides in PropertyTable cannot collide with one another.
		/// </summary>
		private static readonly object HorizontalSpacingPropertyKey              = new object();
		private static readonly object VerticalSpacingPropertyKey                = new object();
		private static readonly object KeepTogetherPropertyKey                   = new object();
		private static readonly object ElementContainerListPropertyKey           = new object();
		private static readonly object MaxElementsOnPrimaryAxisPropertyKey       = new object();
		private static readonly object MaxElementsOnSecondaryAxisPropertyKey     = new object();


		/// <summary>
		/// A group renderer for intermediate groups that receives its children only after layout
		/// completes, through the layout-completed callback.
		/// </summary>
		public class IntermediateGroupRenderer : GenericGroupRenderer, AreaResults.ILayoutCompleted
		{
			// Protected Member variables.

			protected bool Sourced;


			// Public Constructors.

			public IntermediateGroupRenderer( ILayoutable layoutable, IList renderingRendererList ):
				base( layoutable, renderingRendererList )
			{
				// Stays false until the first layout completion has copied the children in. This
				// prevents them from being added twice.
				this.Sourced = false;
				return;
			}


			// Public Methods.

			public void OnLayoutCompleted( AreaResults sender, LayoutResultsEventArgs eventArgs )
			{
				//accumulate the completed layout results into the inner set of renderers.
				if( this.Sourced == false )
				{
					// Every renderer in the rendering list is added directly to both the setup
					// list and the active list, with no Engine setup or reset call. This lets the
					// children take part in rendering as soon as the layout is done.
					IList setupRendererList     = this.SetupRendererList;
					IList activeRendererList    = this.ActiveRendererList;

					foreach( ILayoutableRenderer renderer in this.RenderingRendererList )
					{
						setupRendererList.Add( renderer );
						activeRendererList.Add( renderer );
					}

					this.Sourced = true;
				}

				return;
			}

			protected override void OnPartialChildrenSizeLimitsPosted( GroupAreaResults sender, ChildrenSizeLimitsPostedEventArgs eventArgs )
			{
				bool postEventToParent;

				/* Dont layout the children (reserve space for them) if the parent never gets the missing space notification 
				 * and will cut (LayoutResult-CutOffPoint) us off. => we enter a seemingly endless cycle...
				 * we should cancel *our* cutoff and not post the Partial notification to our parent.
				*/

				Axis ourAxis = this.LayoutableInternal.Area.Layouter.ToAxis();
				// The notification is forwarded unless the needed space lies only along this
				// group's own axis. For example, on a horizontal group with a needed width of 20
				// and a height of 0, the width is zeroed, the cut-off results' failure count is
				// reset, and nothing is forwarded. With a width of 20 and a height of 5, the event
				// goes to the base handler unchanged.
				postEventToParent = true;
				//cancel the cutoff that we have just posted.
				if( ourAxis == Axis.Horizontal )
				{
					if( ( eventArgs.NeededSpace.Width > 0 ) && ( eventArgs.NeededSpace.Height <= 0 ) )
					{
						eventArgs.NeededSpace.Width = 0;
						if( eventArgs.CutOffPoint != null )
							eventArgs.CutOffPoint.Results.ResetSizeLimitsFailureCount();
						postEventToParent = false;
					}
				}
				else if( ourAxis == Axis.Vertical )
				{
					if( ( eventArgs.NeededSpace.Height > 0 ) && ( eventArgs.NeededSpace.Width <= 0 ) )
					{
						eventArgs.NeededSpace.Height = 0;
						if( eventArgs.CutOffPoint != null )
							eventArgs.CutOffPoint.Results.ResetSizeLimitsFailureCount();
						postEventToParent = false;
					}
				}
				if( postEventToParent == true )
				{
					base.OnPartialChildrenSizeLimitsPosted( sender, eventArgs );
				}
			}
		}
	}

}
