/*
 * Stand-in for the Xceed reporting core's element groups and simple elements
 * (Xceed.Reporting.Paper Group, HorizontalGroup, Spacer, Fill, BorderElement and the generic
 * layoutables): they hold their children, layouter and settings for Xceed.Grid.Reporting's renderers.
 */
using System;
using System.Drawing;

namespace Xceed.Reporting.Paper
{
	/// <summary>A container whose children are laid out by its layouter.</summary>
	internal class Group : ElementContainer
	{
		protected ElementCollection ElementsInternal;

		public Group( Layouter layouter ) : this( layouter, ( SpacingList )null, ( Element[] )null ) { }
		public Group( Layouter layouter, params Element[] elements ) : this( layouter, null, elements ) { }
		public Group( Layouter layouter, SpacingList spacing, params Element[] elements )
		{
			this.LayouterInternal = layouter;
			this.ElementsInternal = elements == null ? new ElementCollection() : new ElementCollection( elements );
			if( spacing != null )
				this.Spacing = spacing;
		}
		public Group( ElementCollection elements ) { this.ElementsInternal = elements ?? new ElementCollection(); }

		public ElementCollection Elements
		{
			get { return this.ElementsInternal; }
			set { this.ElementsInternal = value ?? new ElementCollection(); }
		}

		/// <summary>When set, the children are rebuilt from this expression at its schedule.</summary>
		public ElementCollectionExpression ElementsExpression;
		public ExpressionSchedule ElementsExpressionSchedule = ExpressionSchedule.OnSetup;
	}

	internal class HorizontalGroup : Group
	{
		public HorizontalGroup() : base( Layouters.HorizontalLayouter ) { }
		public HorizontalGroup( ElementCollection elements ) : base( elements ) { this.LayouterInternal = Layouters.HorizontalLayouter; }
	}

	/// <summary>Empty space of a given size.</summary>
	internal class Spacer : Element
	{
		protected SizeLimits SizeLimitsInternal;

		public Spacer() { this.SizeLimitsInternal = new SizeLimits( 0d ); }
		public Spacer( SizeLimits sizeLimits ) { this.SizeLimitsInternal = sizeLimits ?? new SizeLimits( 0d ); }

		public SizeLimits SizeLimits
		{
			get { return this.SizeLimitsInternal; }
			set { this.SizeLimitsInternal = value ?? new SizeLimits( 0d ); }
		}

		/// <summary>Whether the spacer takes all the room it is given rather than its own size.</summary>
		public bool DemandMaximumSize;

		public new double Width
		{
			get { return this.SizeLimitsInternal.DefaultSize.Width; }
			set { this.SizeLimitsInternal.FixedWidth = value; }
		}
	}

	/// <summary>An area painted with a brush.</summary>
	internal class Fill : Element
	{
		protected Brush BrushInternal;

		public Fill( Color color ) : this( new SolidBrush( color ) ) { }
		public Fill( Brush brush ) { this.BrushInternal = brush; }

		public Brush Brush
		{
			get { return this.BrushInternal; }
			set { this.BrushInternal = value; }
		}

		public BrushExpression BrushExpression;
		public ExpressionSchedule BrushExpressionSchedule = ExpressionSchedule.EveryPage;
	}

	/// <summary>A line drawn along one side of an area.</summary>
	internal class BorderElement : Element
	{
		public bool Vertical;

		public BorderElement( bool vertical ) { this.Vertical = vertical; }

		public BooleanExpression HorizontalExpression;
		public ExpressionSchedule HorizontalExpressionSchedule = ExpressionSchedule.EveryPage;
		public BooleanExpression VerticalExpression;
		public ExpressionSchedule VerticalExpressionSchedule = ExpressionSchedule.EveryPage;
	}

	/// <summary>A layoutable made of an area and its results, not tied to an element.</summary>
	internal class GenericLayoutable : ILayoutable
	{
		protected Area AreaInternal;
		protected AreaResults ResultsInternal;

		public GenericLayoutable() : this( new Area( Layouters.AreaLayouter ), new AreaResults() ) { }
		public GenericLayoutable( AreaResults areaResults ) : this( new Area( Layouters.AreaLayouter ), areaResults ) { }
		public GenericLayoutable( Area area, AreaResults areaResults ) { this.AreaInternal = area; this.ResultsInternal = areaResults; }

		public Area Area { get { return this.AreaInternal; } }
		public AreaResults Results { get { return this.ResultsInternal; } }

		/// <summary>A generic layoutable has no content of its own: any size will do.</summary>
		public virtual void GetMinMax( MinMax minmax, MinMax constraints, LayoutableCollection parentList, object context )
		{
			minmax.CopyFrom( Limits.InfiniteMinMax );
		}
	}

	/// <summary>A layoutable group made of a group area and its results.</summary>
	internal class GenericGroupLayoutable : ILayoutable
	{
		protected GroupArea AreaInternal;
		protected GroupAreaResults ResultsInternal;

		public GenericGroupLayoutable() : this( new GroupArea( Layouters.VerticalLayouter ), new GroupAreaResults() ) { }
		public GenericGroupLayoutable( GroupAreaResults groupAreaResults ) : this( new GroupArea( Layouters.VerticalLayouter ), groupAreaResults ) { }
		public GenericGroupLayoutable( GroupArea groupArea, GroupAreaResults groupAreaResults ) { this.AreaInternal = groupArea; this.ResultsInternal = groupAreaResults; }

		public GroupArea GroupArea { get { return this.AreaInternal; } }
		public Area Area { get { return this.AreaInternal; } }
		public GroupAreaResults Results { get { return this.ResultsInternal; } }
		AreaResults ILayoutable.Results { get { return this.ResultsInternal; } }
		public MinMax MinMax { get { return this.ResultsInternal.MinMax; } }

		/// <summary>A group's own size adds nothing to its children's.</summary>
		public virtual void GetMinMax( MinMax minmax, MinMax constraints, LayoutableCollection parentList, object context )
		{
			minmax.CopyFrom( Limits.EmptyMinMax );
		}
	}
}
