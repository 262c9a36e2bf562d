/*
 * Stand-in for the Xceed reporting core's GroupLayouter (Xceed.Reporting.Paper), the base that
 * Xceed.Grid.Reporting's vertical and horizontal layouters share, with its Control and LayoutableEnumerator,
 * and for the layered layouter and the border compilers. The base asks the group's children
 * for their size limits and lays them out through the subclass's overrides, in one plain pass:
 * it triages the children, gives each its default size along the primary axis, hands the rest
 * of the space out by weight, and lets the subclass assign bounds. A dynamic list (a repeat
 * element's rows) is read as the size limits are asked, so its rows are made until the page is
 * full; the children from the cut-off one on leave the group's list before bounds are assigned
 * and stay with their renderer set for the next page.
 */
using System;
using System.Collections;
using Xceed.Utils.Math;

namespace Xceed.Reporting.Paper
{
	internal abstract class GroupLayouter : Layouter
	{
		/// <summary>Below this, a remaining amount of space counts as none.</summary>
		public const double Zero = 0.001;

		public static readonly IComparer RemainderDeltaAscendingOrder = new RemainderDeltaComparer( true );
		public static readonly IComparer RemainderDeltaDescendingOrder = new RemainderDeltaComparer( false );

		private class RemainderDeltaComparer : IComparer
		{
			private readonly bool ascending;
			public RemainderDeltaComparer( bool ascending ) { this.ascending = ascending; }
			public int Compare( object x, object y )
			{
				double a = ( ( ILayoutable )x ).Results.PositiveDelta - ( ( ILayoutable )x ).Results.NegativeDelta;
				double b = ( ( ILayoutable )y ).Results.PositiveDelta - ( ( ILayoutable )y ).Results.NegativeDelta;
				return this.ascending ? a.CompareTo( b ) : b.CompareTo( a );
			}
		}

		/// <summary>The working values of one layout pass over a group.</summary>
		public class Control
		{
			public RectangleD Rectangle;
			public MarginFrame Margins = new MarginFrame();
			public SizeLimits LayoutSizeLimits = new SizeLimits();
			public GroupArea GroupArea;
			public GroupAreaResults GroupResults;
			public IList Layoutables;
			public ILayoutable Header;
			public ILayoutable Footer;
			public SizeD NeededSpace;
			public double DistributableSpace;
			public double HorizontalDistributableSpace;
			public double VerticalDistributableSpace;
			public double DefaultDistributableSpace;
			public double DefaultMinWeight = double.MaxValue;
			public double DefaultMaxWeight;
			public double DefaultTotalWeight;
			public double DefaultTotalMin;
			public double MinWeight = double.MaxValue;
			public double MaxWeight;
			public double TotalWeight;
			public double TotalMin;
			public LayoutableCollection DefaultsToDistribute = new LayoutableCollection();
			public LayoutableCollection LayoutablesToDistribute = new LayoutableCollection();
		}

		/// <summary>
		/// Enumerates the header, the other children, then the footer; a dynamic list through its
		/// own enumerable, which adds the next child when asked for it.
		/// </summary>
		public class LayoutableEnumerator : IEnumerator
		{
			private readonly ArrayList items = new ArrayList();
			private int index = -1;
			private readonly IEnumerable dynamicItems;
			private IEnumerator dynamicEnumerator;
			private object dynamicCurrent;
			public ILayoutable Header;
			public ILayoutable Footer;
			public ILayoutable SuppliedHeader;
			public ILayoutable SuppliedFooter;

			public LayoutableEnumerator( IEnumerable layoutables, ILayoutable header, ILayoutable footer )
			{
				this.SuppliedHeader = header;
				this.SuppliedFooter = footer;
				IDynamicList dynamicList = layoutables as IDynamicList;
				if( dynamicList != null && header == null && footer == null )
				{
					this.dynamicItems = dynamicList.GetEnumerable();
					return;
				}
				ArrayList body = new ArrayList();
				if( layoutables != null )
					foreach( object item in layoutables )
						if( item != header && item != footer )
							body.Add( item );
				this.Header = ( header != null && IsListed( layoutables, header ) ) ? header : null;
				this.Footer = ( footer != null && IsListed( layoutables, footer ) ) ? footer : null;
				if( this.Header != null ) this.items.Add( this.Header );
				this.items.AddRange( body );
				if( this.Footer != null ) this.items.Add( this.Footer );
			}

			/// <summary>The group's children as they are now (an inspection makes no new ones).</summary>
			public LayoutableEnumerator( GroupArea groupArea, GroupAreaResults groupAreaResults )
				: this( new ArrayList( groupArea.Layoutables ), groupArea.Header, groupArea.Footer ) { }

			private static bool IsListed( IEnumerable layoutables, object item )
			{
				if( layoutables != null )
					foreach( object listed in layoutables )
						if( listed == item ) return true;
				return false;
			}

			/// <summary>Whether the current child is the header or the footer.</summary>
			public bool HeaderFooter { get { object current = this.Current; return current != null && ( current == this.Header || current == this.Footer ); } }
			public object Current
			{
				get
				{
					if( this.dynamicItems != null ) return this.dynamicCurrent;
					return ( this.index >= 0 && this.index < this.items.Count ) ? this.items[ this.index ] : null;
				}
			}

			public bool MoveNext()
			{
				if( this.dynamicItems == null )
					return ++this.index < this.items.Count;
				if( this.dynamicEnumerator == null )
					this.dynamicEnumerator = this.dynamicItems.GetEnumerator();
				bool moved = this.dynamicEnumerator.MoveNext();
				this.dynamicCurrent = moved ? this.dynamicEnumerator.Current : null;
				return moved;
			}

			public void Reset() { this.index = -1; this.dynamicEnumerator = null; this.dynamicCurrent = null; }
		}

		#region Steps the layouters supply

		protected abstract void ApplyAspect( object context, Axis axis, ILayoutable groupLayoutable, GroupArea groupArea, GroupAreaResults groupAreaResults, SizeLimits constraints, LayoutableCollection parentList );
		protected abstract ILayoutable AskChildrenSizeLimits( object context, ILayoutable groupLayoutable, GroupArea groupArea, IEnumerable layoutables, GroupAreaResults groupAreaResults, SizeLimits childrenSizeLimits, SizeLimits constraints, IPositionedEnumerator maxItemsEnumerator, LayoutableCollection parentList, ref Axis aspectAxis, out int count, out SizeD spaceNeeded );
		protected abstract void ApplySizeLimitsOnConstraints( SizeLimits constraints, MinMax minmax );
		protected abstract void MergeSizeLimits( MinMax target, MinMax source );
		protected abstract IPositionedEnumerator GetPositionedSpacing( GroupArea groupArea, GroupAreaResults groupAreaResults );
		protected abstract IPositionedEnumerator GetPositionedSpacing( SpacingList spacing, IListPosition position );
		protected abstract float GetHeaderSpacingValue( GroupArea groupArea );
		protected abstract float GetFooterSpacingValue( GroupArea groupArea );
		protected abstract float GetDefaultSpacingValue();
		protected abstract bool LayoutAreas( object context, ILayoutable groupLayoutable, GroupArea groupArea, GroupAreaResults groupAreaResults, LayoutableCollection parentList, RectangleD physicalBounds, RectangleD bounds, out SizeD neededSpace );
		protected abstract void InitializeLayoutControlVariables( Control control );
		protected abstract bool LayoutTriageCore( ILayoutable layoutable, float spacing, bool useMin, ref SizeD remainingSpace, Control c, ref SizeD neededSpace, LayoutableCollection parentList, object context );
		protected abstract double LayoutDistributeDefaultSpace( LayoutableCollection layoutables, double space, double spaceToClip, double minWeight, double maxWeight, out double unassignedSpace );
		protected abstract bool LayoutDistributeWeightedSpace( LayoutableCollection layoutables, double space, double weight, bool distributeAllSpace, out double unassignedSpace );
		protected abstract double LayoutDistributeRemainingSpace( LayoutableCollection layoutables, double space, bool distributeAllSpace );

		#endregion

		#region Layouter

		protected override bool AskMinMax( object context, ILayoutable layoutable, SizeLimits areaSizeLimits, SizeLimits constraints, LayoutableCollection parentList, out SizeD neededSpace )
		{
			GroupArea groupArea = ( GroupArea )layoutable.Area;
			GroupAreaResults results = ( GroupAreaResults )layoutable.Results;
			SizeLimits childrenSizeLimits = new SizeLimits( 0d );
			SizeLimits innerConstraints = new SizeLimits( constraints );
			if( Limits.IsSizeInvalid( innerConstraints.MaxSize.Width ) ) innerConstraints.MaxSize.Width = Limits.InfiniteWidth;
			if( Limits.IsSizeInvalid( innerConstraints.MaxSize.Height ) ) innerConstraints.MaxSize.Height = Limits.InfiniteHeight;
			if( Limits.IsSizeInvalid( innerConstraints.MinSize.Width ) ) innerConstraints.MinSize.Width = 0d;
			if( Limits.IsSizeInvalid( innerConstraints.MinSize.Height ) ) innerConstraints.MinSize.Height = 0d;
			results.Constraints.CopyFrom( innerConstraints );
			SizeLimits groupConstraints = new SizeLimits( innerConstraints );

			Axis aspectAxis = groupArea.AspectAxis;
			int count;
			// The nearest parent first, as the engine reads the list.
			results.Layoutables = groupArea.Layoutables;
			parentList.Insert( 0, layoutable );
			ILayoutable cutoff = this.AskChildrenSizeLimits( context, layoutable, groupArea, groupArea.Layoutables, results, childrenSizeLimits,
				innerConstraints, null, parentList, ref aspectAxis, out count, out neededSpace );
			parentList.RemoveAt( 0 );

			childrenSizeLimits.ValidateIntegrity();
			if( areaSizeLimits != null && !object.ReferenceEquals( areaSizeLimits, results.SizeLimits ) )
				childrenSizeLimits &= areaSizeLimits;
			results.SizeLimits.CopyFrom( childrenSizeLimits );
			results.MinMax.CopyFrom( childrenSizeLimits );
			results.AspectAxis = aspectAxis;
			results.NeededSpace = neededSpace;
			results.CutoffLayoutable = cutoff;
			// A group cut off after its first child fits with the children before the cut; the rest
			// goes on a further page (unless the group is to be kept together).
			if( cutoff != null && !groupArea.KeepTogether && groupArea.Layoutables.IndexOf( cutoff ) > 0 )
			{
				neededSpace = Limits.EmptySize;
				results.NeededSpace = neededSpace;
				return true;
			}
			// The children's sizes must also fit the group's constraints (a row of cells that each
			// asked for more height than is left does not fit, though none of them was cut off).
			SizeD ownNeed;
			if( !childrenSizeLimits.DoesFit( groupConstraints, out ownNeed ) )
			{
				neededSpace = new SizeD( Math.Max( neededSpace.Width, ownNeed.Width ), Math.Max( neededSpace.Height, ownNeed.Height ) );
				results.NeededSpace = neededSpace;
			}
			return cutoff == null && !( neededSpace.Width > 0d ) && !( neededSpace.Height > 0d );
		}

		public override bool Layout( object context, ILayoutable layoutable, Area area, MinMax minmax, LayoutableCollection parentList, RectangleD physicalBounds, out RectangleD bounds )
		{
			GroupArea groupArea = ( GroupArea )area;
			GroupAreaResults results = ( GroupAreaResults )layoutable.Results;
			bounds = physicalBounds;
			SizeD size = minmax.DefaultSize;
			if( Limits.IsSizeInvalid( size.Width ) || size.Width > physicalBounds.Width ) size.Width = physicalBounds.Width;
			if( Limits.IsSizeInvalid( size.Height ) || size.Height > physicalBounds.Height ) size.Height = physicalBounds.Height;
			if( ( this.ToAxis() & Axis.Horizontal ) == 0 || groupArea.FavorPhysicalWidth ) size.Width = physicalBounds.Width;
			bounds.Size = size;
			results.Bounds = bounds;

			// The children from the cut-off one on leave this page's list; their renderer set keeps
			// them active, so they come first on the next page.
			int cut = results.CutoffLayoutable == null ? -1 : groupArea.Layoutables.IndexOf( results.CutoffLayoutable );
			if( cut >= 0 )
			{
				ArrayList removed = new ArrayList();
				while( groupArea.Layoutables.Count > cut )
				{
					removed.Add( groupArea.Layoutables[ cut ] );
					groupArea.Layoutables.RemoveAt( cut );
				}
				foreach( ILayoutable child in removed )
					child.Results.TriggerCutOff( child, LayoutPhase.Layout, parentList, context );
			}
			results.CutoffLayoutable = null;

			SizeD neededSpace;
			results.Layoutables = groupArea.Layoutables;
			parentList.Insert( 0, layoutable );
			bool layedOut = this.LayoutAreas( context, layoutable, groupArea, results, parentList, physicalBounds, bounds, out neededSpace );
			parentList.RemoveAt( 0 );
			results.NeededSpace = neededSpace;
			return layedOut;
		}

		#endregion

		#region Shared steps

		/// <summary>
		/// Goes over the children once: starts the control values, then lets the subclass sort each
		/// child into the default-size or the weighted list.
		/// </summary>
		protected bool LayoutTriage( Control control, ILayoutable groupLayoutable, RectangleD bounds, bool useMin, bool secondPass, ref SizeD neededSpace, LayoutableCollection parentList, object context )
		{
			GroupArea groupArea = ( GroupArea )groupLayoutable.Area;
			control.GroupArea = groupArea;
			control.GroupResults = ( GroupAreaResults )groupLayoutable.Results;
			control.Rectangle = bounds;
			// A copy: laying out reads the children made while the size limits were asked, no new ones.
			control.Layoutables = new ArrayList( groupArea.Layoutables );
			control.Header = groupArea.Header;
			control.Footer = groupArea.Footer;
			control.HorizontalDistributableSpace = bounds.Width - ( control.Margins.Left + control.Margins.Right );
			control.VerticalDistributableSpace = bounds.Height - ( control.Margins.Top + control.Margins.Bottom );
			this.InitializeLayoutControlVariables( control );

			SizeD remainingSpace = new SizeD( control.HorizontalDistributableSpace, control.VerticalDistributableSpace );
			IPositionedEnumerator positionedSpacing = null;
			float initialSpacing = 0f;
			LayoutableEnumerator enumerator = new LayoutableEnumerator( control.Layoutables, control.Header, control.Footer );
			enumerator.Reset();
			while( enumerator.MoveNext() )
			{
				ILayoutable layoutable = ( ILayoutable )enumerator.Current;
				if( !AreaLayouter.IsAutoLayout( layoutable.Area ) )
					continue;
				float spacing = this.GetSpacingValue( ref positionedSpacing, ref initialSpacing, groupArea, control.GroupResults, enumerator.HeaderFooter, layoutable, enumerator.Header, enumerator.Footer );
				if( !this.LayoutTriageCore( layoutable, spacing, useMin, ref remainingSpace, control, ref neededSpace, parentList, context ) )
					break;
			}
			return true;
		}

		/// <summary>Gives the default-size children their share, then the weighted ones, then the rest.</summary>
		protected bool LayoutDistributeSpace( Control control, ILayoutable groupLayoutable, GroupArea groupArea, GroupAreaResults groupAreaResults )
		{
			double unassigned;
			double space = control.DistributableSpace;
			if( control.DefaultsToDistribute.Count > 0 )
				space = this.LayoutDistributeDefaultSpace( control.DefaultsToDistribute, space, control.DefaultDistributableSpace,
					control.DefaultMinWeight, control.DefaultMaxWeight, out unassigned );
			if( control.LayoutablesToDistribute.Count > 0 )
			{
				this.LayoutDistributeWeightedSpace( control.LayoutablesToDistribute, space, control.TotalWeight, true, out unassigned );
				space = unassigned;
				if( Math.Abs( space ) >= Zero )
					this.LayoutDistributeRemainingSpace( control.LayoutablesToDistribute, space, true );
			}
			return true;
		}

		/// <summary>The spacing before a child: the header's or footer's own, else the next of the group's list.</summary>
		protected float GetSpacingValue( ref IPositionedEnumerator positionedSpacing, ref float lastSpacing, GroupArea groupArea, GroupAreaResults groupAreaResults,
			bool headerFooter, ILayoutable layoutable, ILayoutable header, ILayoutable footer )
		{
			if( positionedSpacing == null )
			{
				positionedSpacing = this.GetPositionedSpacing( groupArea, groupAreaResults );
				// The first child sits at the start of the group, with no spacing before it.
				if( positionedSpacing != null && positionedSpacing.MoveNext() )
					lastSpacing = Convert.ToSingle( positionedSpacing.Current );
				return 0f;
			}
			if( layoutable == footer && footer != null )
				return this.GetFooterSpacingValue( groupArea );
			if( header != null && lastSpacing == 0f && layoutable != header )
			{
				lastSpacing = this.GetHeaderSpacingValue( groupArea );
				float headerSpacing = lastSpacing;
				if( positionedSpacing.MoveNext() ) lastSpacing = Convert.ToSingle( positionedSpacing.Current );
				return headerSpacing;
			}
			float spacing = lastSpacing;
			if( positionedSpacing.MoveNext() )
				lastSpacing = Convert.ToSingle( positionedSpacing.Current );
			else
				lastSpacing = this.GetDefaultSpacingValue();
			return spacing;
		}

		/// <summary>
		/// Takes the children from the cut-off one on out of the group's current page and reports
		/// whether the group still holds something (or may be pushed whole to the next page).
		/// </summary>
		protected bool RemoveLayoutablesFromGroup( ILayoutable groupLayoutable, ILayoutable cutoff, int count, bool keepTogether, bool areaUsedAsConstraints,
			ref SizeD neededSpace, GroupArea groupArea, GroupAreaResults groupAreaResults, ref ILayoutable header, ref ILayoutable footer, MinMax minmax,
			LayoutPhase phase, LayoutableCollection parentList, object context )
		{
			groupAreaResults.CutoffLayoutable = cutoff;
			if( keepTogether )
				return false;
			if( cutoff == header ) header = null;
			if( cutoff == footer ) footer = null;
			return groupArea.Layoutables.Count > 0 && groupArea.Layoutables[ 0 ] != ( object )cutoff;
		}

		protected static double MergeMin( double target, double source ) { return MergeMax( target, source ); }

		protected static double MergeMax( double target, double source )
		{
			if( Limits.IsSizeInvalid( target ) ) return source;
			if( Limits.IsSizeInvalid( source ) ) return target;
			return Math.Max( target, source );
		}

		protected static double MergeDefault( double target, double source ) { return MergeMax( target, source ); }

		/// <summary>The part of space that weight earns out of totalWeight.</summary>
		protected double ApplyWeightOnSpace( double weight, double totalWeight, double space )
		{
			if( totalWeight <= 0d ) return 0d;
			return space * weight / totalWeight;
		}

		#endregion
	}

	/// <summary>Lays every child over the whole of the group's bounds, one on top of another.</summary>
	internal class LayeredLayouter : Layouter, ILayeredLayouter
	{
		public override Axis ToAxis() { return Axis.None; }

		protected override bool AskMinMax( object context, ILayoutable layoutable, SizeLimits areaSizeLimits, SizeLimits constraints, LayoutableCollection parentList, out SizeD neededSpace )
		{
			GroupArea groupArea = ( GroupArea )layoutable.Area;
			SizeLimits limits = new SizeLimits( 0d );
			neededSpace = Limits.EmptySize;
			bool fit = true;
			foreach( ILayoutable child in groupArea.Layoutables )
			{
				SizeD childNeeded;
				fit &= child.Area.Layouter.AskMinMax( context, child, constraints, parentList, out childNeeded );
				MinMax childMinMax = child.Results.MinMax;
				limits.MinSize.Width = Math.Max( limits.MinSize.Width, childMinMax.MinSize.Width );
				limits.MinSize.Height = Math.Max( limits.MinSize.Height, childMinMax.MinSize.Height );
				limits.MaxSize.Width = Math.Max( limits.MaxSize.Width, childMinMax.MaxSize.Width );
				limits.MaxSize.Height = Math.Max( limits.MaxSize.Height, childMinMax.MaxSize.Height );
				limits.DefaultSize.Width = Math.Max( limits.DefaultSize.Width, childMinMax.DefaultSize.Width );
				limits.DefaultSize.Height = Math.Max( limits.DefaultSize.Height, childMinMax.DefaultSize.Height );
				neededSpace.Width = Math.Max( neededSpace.Width, childNeeded.Width );
				neededSpace.Height = Math.Max( neededSpace.Height, childNeeded.Height );
			}
			layoutable.Results.SizeLimits.CopyFrom( limits );
			layoutable.Results.MinMax.CopyFrom( limits );
			return fit;
		}

		public override bool Layout( object context, ILayoutable layoutable, Area area, MinMax minmax, LayoutableCollection parentList, RectangleD physicalBounds, out RectangleD bounds )
		{
			bounds = physicalBounds;
			layoutable.Results.Bounds = bounds;
			bool layedOut = true;
			foreach( ILayoutable child in ( ( GroupArea )area ).Layoutables )
			{
				RectangleD childBounds;
				layedOut &= child.Area.Layouter.Layout( context, child, child.Area, child.Results.MinMax, parentList, physicalBounds, out childBounds );
			}
			return layedOut;
		}
	}
}
