/*
 * Stand-in for the Xceed reporting core's Element (Xceed.Reporting.Paper): the base of every
 * report element. It keeps the element's packed Flags, borders, layouter, size-limit overrides,
 * weight, bounds and the expression/schedule pairs that Xceed.Grid.Reporting's renderers read (ElementRenderer
 * evaluates them), and raises the renderer-creation events the way Xceed.Grid.Reporting's Page raises its own.
 */
using System;
using System.ComponentModel;
using Xceed.Reporting.Paper.Render;
using Environment = Xceed.Reporting.Paper.Render.Environment;

namespace Xceed.Reporting.Paper
{
	internal class Element : IDisposable
	{
		/// <summary>Bits 0-8 are the element's own; subclasses pack theirs from bit 9.</summary>
		public int Flags;

		protected BorderCollection BordersInternal;
		protected Layouter LayouterInternal;
		protected SizeLimits SizeLimitOverridesInternal = new SizeLimits( Limits.InvalidMinMax );

		public Element() { }
		public Element( params Border[] borders ) { if( borders != null ) foreach( Border border in borders ) this.Borders.Add( border ); }
		public Element( BorderCollection borders ) { this.BordersInternal = borders; }
		public Element( Layouter layouter, BorderCollection borders ) : this( borders ) { this.LayouterInternal = layouter; }

		#region Values

		public string Name;
		public object Tag;
		/// <summary>The renderer to build for this element; null takes the DefaultRenderer attribute.</summary>
		public Type RendererType;
		public bool Visible = true;
		public RectangleD FixedBounds = Limits.InvalidBounds;
		public RectangleFlags RelativeBounds;
		public double Weight = Limits.DefaultWeight;
		public bool UseDefaultWidth;
		public bool UseDefaultHeight;
		public bool FavorPhysicalWidth;
		public bool FavorPhysicalHeight;
		public StepRuleCollection HorizontalStepRules = new StepRuleCollection();
		public StepRuleCollection VerticalStepRules = new StepRuleCollection();
		public Element RepeatWith;

		public BorderCollection Borders
		{
			get { if( this.BordersInternal == null ) this.BordersInternal = new BorderCollection(); return this.BordersInternal; }
			set { this.BordersInternal = value; }
		}

		public Layouter Layouter
		{
			get { return this.LayouterInternal ?? Layouters.AreaLayouter; }
			set { this.LayouterInternal = value; }
		}

		public SizeLimits SizeLimitOverrides
		{
			get { return this.SizeLimitOverridesInternal; }
			set { this.SizeLimitOverridesInternal = value ?? new SizeLimits( Limits.InvalidMinMax ); }
		}

		/// <summary>A fixed width, kept in the size-limit overrides.</summary>
		public double Width
		{
			get { return this.SizeLimitOverridesInternal.DefaultSize.Width; }
			set { this.SizeLimitOverridesInternal.FixedWidth = value; }
		}

		public double MinWidth
		{
			get { return this.SizeLimitOverridesInternal.MinSize.Width; }
			set { this.SizeLimitOverridesInternal.MinSize.Width = value; }
		}

		#endregion

		#region Expressions

		public BooleanExpression VisibleExpression;
		public ExpressionSchedule VisibleExpressionSchedule = ExpressionSchedule.DontCare;
		public DoubleExpression XExpression;
		public ExpressionSchedule XExpressionSchedule = ExpressionSchedule.DontCare;
		public DoubleExpression YExpression;
		public ExpressionSchedule YExpressionSchedule = ExpressionSchedule.DontCare;
		public PointDExpression LocationExpression;
		public ExpressionSchedule LocationExpressionSchedule = ExpressionSchedule.DontCare;
		public RectangleDExpression FixedBoundsExpression;
		public ExpressionSchedule FixedBoundsExpressionSchedule = ExpressionSchedule.DontCare;
		public DoubleExpression MinWidthExpression;
		public ExpressionSchedule MinWidthExpressionSchedule = ExpressionSchedule.DontCare;
		public DoubleExpression MinHeightExpression;
		public ExpressionSchedule MinHeightExpressionSchedule = ExpressionSchedule.DontCare;
		public DoubleExpression MaxWidthExpression;
		public ExpressionSchedule MaxWidthExpressionSchedule = ExpressionSchedule.DontCare;
		public DoubleExpression MaxHeightExpression;
		public ExpressionSchedule MaxHeightExpressionSchedule = ExpressionSchedule.DontCare;
		public DoubleExpression DefaultWidthExpression;
		public ExpressionSchedule DefaultWidthExpressionSchedule = ExpressionSchedule.DontCare;
		public DoubleExpression DefaultHeightExpression;
		public ExpressionSchedule DefaultHeightExpressionSchedule = ExpressionSchedule.DontCare;
		public DoubleExpression WidthExpression;
		public ExpressionSchedule WidthExpressionSchedule = ExpressionSchedule.DontCare;
		public DoubleExpression HeightExpression;
		public ExpressionSchedule HeightExpressionSchedule = ExpressionSchedule.DontCare;
		public SizeDExpression SizeExpression;
		public ExpressionSchedule SizeExpressionSchedule = ExpressionSchedule.DontCare;
		public SizeLimitsExpression SizeLimitOverridesExpression;
		public ExpressionSchedule SizeLimitOverridesExpressionSchedule = ExpressionSchedule.DontCare;
		public DoubleExpression WeightExpression;
		public ExpressionSchedule WeightExpressionSchedule = ExpressionSchedule.DontCare;
		public BooleanExpression UseDefaultWidthExpression;
		public ExpressionSchedule UseDefaultWidthExpressionSchedule = ExpressionSchedule.DontCare;
		public BooleanExpression UseDefaultHeightExpression;
		public ExpressionSchedule UseDefaultHeightExpressionSchedule = ExpressionSchedule.DontCare;
		public BooleanExpression UseDefaultSizeExpression;
		public ExpressionSchedule UseDefaultSizeExpressionSchedule = ExpressionSchedule.DontCare;
		public StepRuleCollectionExpression HorizontalStepRulesExpression;
		public ExpressionSchedule HorizontalStepRulesExpressionSchedule = ExpressionSchedule.DontCare;
		public StepRuleCollectionExpression VerticalStepRulesExpression;
		public ExpressionSchedule VerticalStepRulesExpressionSchedule = ExpressionSchedule.DontCare;
		public StepRuleCollectionExpression StepRulesExpression;
		public ExpressionSchedule StepRulesExpressionSchedule = ExpressionSchedule.DontCare;
		public LayouterExpression LayouterExpression;
		public ExpressionSchedule LayouterExpressionSchedule = ExpressionSchedule.DontCare;
		public ElementExpression RepeatWithExpression;
		public ExpressionSchedule RepeatWithExpressionSchedule = ExpressionSchedule.DontCare;
		public BorderCollectionExpression BordersExpression;
		public ExpressionSchedule BordersExpressionSchedule = ExpressionSchedule.DontCare;

		#endregion

		#region Renderer creation events

		public event ElementRendererEventHandler CreatingElementRenderer;
		public event ElementRendererEventHandler ElementRendererCreated;
		public event BorderRenderersEventHandler CreatingBorderRenderers;
		public event BorderRenderersEventHandler BorderRenderersCreated;

		/// <summary>Lets a handler supply the renderer; null when none does.</summary>
		public ElementRenderer TriggerCreatingElementRenderer( Environment environment )
		{
			ElementRendererEventArgs eventArgs = new ElementRendererEventArgs( environment );
			if( this.CreatingElementRenderer != null )
				this.CreatingElementRenderer( this, eventArgs );
			return eventArgs.ElementRenderer;
		}

		public ElementRenderer TriggerElementRendererCreated( ElementRenderer renderer, Environment environment )
		{
			ElementRendererEventArgs eventArgs = new ElementRendererEventArgs( renderer, environment );
			if( this.ElementRendererCreated != null )
				this.ElementRendererCreated( this, eventArgs );
			return eventArgs.ElementRenderer;
		}

		public BorderCollection TriggerCreatingBorderRenderers( ElementRenderer renderer, Environment environment )
		{
			BorderRenderersEventArgs eventArgs = new BorderRenderersEventArgs( renderer, environment );
			if( this.CreatingBorderRenderers != null )
				this.CreatingBorderRenderers( this, eventArgs );
			return eventArgs.Borders;
		}

		public ILayoutableRenderer TriggerBorderRenderersCreated( ElementRenderer renderer, ILayoutableRenderer rootRenderer, Environment environment )
		{
			BorderRenderersEventArgs eventArgs = new BorderRenderersEventArgs( renderer, rootRenderer, environment );
			if( this.BorderRenderersCreated != null )
				this.BorderRenderersCreated( this, eventArgs );
			return eventArgs.RootRenderer;
		}

		#endregion

		public void Dispose() { this.Dispose( true ); GC.SuppressFinalize( this ); }
		protected virtual void Dispose( bool disposeManagedResources ) { }
	}
}
