/*
 * Defines the abstract base of the paper layout strategies and the entry points for a two-pass
 * layout: AskMinMax measures a layoutable, and Layout then places it inside physical bounds. The
 * many public overloads only fill in defaults before reaching the two abstract methods that each
 * concrete layouter implements. Those defaults are an empty parent list, no constraints or a
 * maximum-only constraint, and Limits.MaxBounds as the bounds. AutoLayout chains both passes for a
 * root and reads the root's Results only after measuring succeeds. IComparable orders instances by
 * equality and then by hash code.
 */
using System;
using System.Drawing;

namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// A layouter is reached through a layoutable's Area (root.Area.Layouter), so the area, not the
	/// caller, picks the strategy that arranges its content.
	/// </summary>
	internal abstract class Layouter : IComparable
	{
		/// <summary>
		/// Places the layoutable within physicalBounds using the measured min/max sizes and returns
		/// the rectangle it took through bounds; parentList carries the enclosing layoutables, and
		/// false means the layout failed.
		/// </summary>
		public abstract bool Layout( object context,
								  ILayoutable layoutable,
								  Area area,
								  MinMax minmax,
								  LayoutableCollection parentList,
								  RectangleD physicalBounds,
								  out RectangleD bounds );

		public abstract Axis ToAxis();

		/// <summary>
		/// Measuring pass: merges the layoutable's own size limits with the caller's constraints
		/// and returns the needed space; a false result stops AutoLayout before any placing
		/// happens.
		/// </summary>
		protected abstract bool AskMinMax( object context,
										   ILayoutable layoutable,
										   SizeLimits areaSizeLimits,
										   SizeLimits constraints,
										   LayoutableCollection parentList,
										   out SizeD neededSpace );

		#region Static Helpers for layouting layoutables                                                                

		public static bool AutoLayout( object context, ILayoutable root )
		{
			return ( AutoLayout( context, root, PointD.Empty ) );
		}

		public static bool AutoLayout( object context, ILayoutable root, PointD location )
		{
			bool success;

			Layouter layouter = root.Area.Layouter;
			// Measures without any maximum, so the default size read below is whatever the
			// layoutable asks for.
			success = layouter.AskMinMax( context, root );
			if( success )
			{
				// The placed rectangle is exactly the default size anchored at location, e.g.
				// location (10, 20) and a default size of 100x50 give bounds (10, 20, 100, 50).
				SizeD size = root.Results.MinMax.DefaultSize;
				RectangleD bounds = new RectangleD( location, size );
				success = layouter.Layout( context, root, bounds );
			}

			return ( success );
		}

		public static bool AutoLayout( object context, ILayoutable root, float physicalWidth, float physicalHeight )
		{
			// The cast turns the float rectangle into a RectangleD so the RectangleD overload does
			// the work; the rectangle starts at the origin.
			RectangleF bounds = new RectangleF( 0.0F, 0.0F, physicalWidth, physicalHeight );
			return ( AutoLayout( context, root, ( RectangleD )bounds ) );
		}

		public static bool AutoLayout( object context, ILayoutable root, SizeD physicalSize )
		{
			RectangleD bounds = new RectangleD( PointD.Empty, physicalSize );
			return ( AutoLayout( context, root, bounds ) );
		}

		public static bool AutoLayout( object context, ILayoutable root, RectangleD physicalBounds )
		{
			bool success;

			Layouter layouter = root.Area.Layouter;
			// The page size becomes the maximum constraint, so the measuring pass already knows
			// the room available before the same bounds are passed to Layout.
			success = layouter.AskMinMax( context, root, physicalBounds.Size );
			if( success )
				success = layouter.Layout( context, root, physicalBounds );

			return ( success );
		}
		#endregion

		public bool AskMinMax( object context,
							ILayoutable layoutable )
		{
			SizeD neededSpace;
			// Every convenience overload starts with a fresh empty parent list, so the layoutable
			// is handled as a root with no enclosing parents.
			LayoutableCollection parentList = new LayoutableCollection();
			return ( this.AskMinMax( context,
								  layoutable,
								  Limits.InvalidMinMax,
								  parentList,
								  out neededSpace ) );
		}

		public bool AskMinMax( object context,
							ILayoutable layoutable,
							SizeLimits constraints )
		{
			SizeD neededSpace;
			LayoutableCollection parentList = new LayoutableCollection();
			return ( this.AskMinMax( context,
								  layoutable,
								  constraints,
								  parentList,
								  out neededSpace ) );
		}

		public bool AskMinMax( ILayoutable layoutable )
		{
			SizeD neededSpace;
			LayoutableCollection parentList = new LayoutableCollection();
			// Without a context argument, null is passed on to the concrete layouter.
			return ( this.AskMinMax( null,
								  layoutable,
								  Limits.NoConstraints,
								  parentList,
								  out neededSpace ) );
		}

		public bool AskMinMax( ILayoutable layoutable,
							SizeLimits constraints )
		{
			SizeD neededSpace;
			LayoutableCollection parentList = new LayoutableCollection();
			return ( this.AskMinMax( null,
								  layoutable,
								  constraints,
								  parentList,
								  out neededSpace ) );
		}

		public bool AskMinMax( object context,
							ILayoutable layoutable,
							SizeLimits constraints,
							out SizeD neededSpace )
		{
			LayoutableCollection parentList = new LayoutableCollection();
			return ( this.AskMinMax( context,
								  layoutable,
								  constraints,
								  parentList,
								  out neededSpace ) );
		}

		public bool AskMinMax( object context,
							ILayoutable layoutable,
							SizeD maxSizeConstraint )
		{
			SizeD neededSpace;
			// Only the middle (maximum) argument is set; the other two stay InvalidSize, whose NaN
			// components mark them as unset.
			SizeLimits constraints = new SizeLimits( Limits.InvalidSize, maxSizeConstraint, Limits.InvalidSize );
			LayoutableCollection parentList = new LayoutableCollection();
			return ( this.AskMinMax( context,
								  layoutable,
								  constraints,
								  parentList,
								  out neededSpace ) );
		}

		public bool AskMinMax( object context,
							ILayoutable layoutable,
							SizeD maxSizeConstraint,
							out SizeD neededSpace )
		{
			SizeLimits constraints = new SizeLimits( Limits.InvalidSize, maxSizeConstraint, Limits.InvalidSize );
			LayoutableCollection parentList = new LayoutableCollection();
			return ( this.AskMinMax( context,
								  layoutable,
								  constraints,
								  parentList,
								  out neededSpace ) );
		}


		public bool AskMinMax( object context,
							ILayoutable layoutable,
							SizeLimits constraints,
							LayoutableCollection parentList,
							out SizeD neededSpace )
		{
			// ( area overhead + layoutable desired min max) + constraints ( padding, border and other overheads  )
			SizeLimits areaSizeLimits = layoutable.Results.SizeLimits;

			return ( this.AskMinMax( context,
								  layoutable,
								  areaSizeLimits,
								  constraints,
								  parentList,
								  out neededSpace ) );
		}

		public bool AskAspectSizeLimits( object context,
									  ILayoutable layoutable,
									  SizeD physicalSize,
									  out SizeD neededSpace )
		{
			SizeLimits constraints;
			LayoutableCollection parentList = new LayoutableCollection();
			SizeLimits areaSizeLimits;

			// The single physical size becomes the constraints, while the layoutable's own limits
			// come from its Results as in the general overload.
			constraints = new SizeLimits( physicalSize );
			areaSizeLimits = layoutable.Results.SizeLimits;

			return ( this.AskMinMax( context, layoutable, areaSizeLimits, constraints, parentList, out neededSpace ) );
		}

		public bool Layout( object context,
						 ILayoutable layoutable,
						 SizeD physicalSize )
		{
			LayoutableCollection parentList = new LayoutableCollection();
			RectangleD bounds = new RectangleD( PointD.Empty, physicalSize );
			return ( this.Layout( context, layoutable, parentList, bounds ) );
		}
    
		public bool Layout( object context,
						 ILayoutable layoutable,
						 RectangleD physicalBounds )
		{
			LayoutableCollection parentList = new LayoutableCollection();
			return ( this.Layout( context, layoutable, parentList, physicalBounds ) );
		}

		public bool Layout( object context,
						 ILayoutable layoutable )
		{
			LayoutableCollection parentList = new LayoutableCollection();
			// With no bounds given, Limits.MaxBounds supplies an origin-based rectangle built from
			// Limits.MaxSize, so the only limit is that maximum size.
			RectangleD physicalBounds = Limits.MaxBounds;
			return ( this.Layout( context, layoutable, parentList, physicalBounds ) );
		}

		public bool Layout( object context,
						 ILayoutable layoutable,
						 PointD location )
		{
			LayoutableCollection parentList = new LayoutableCollection();
			RectangleD physicalBounds = Limits.MaxBounds;
			// Moves that rectangle so its top-left corner sits at location; its size stays the
			// same.
			physicalBounds.Offset( location );

			return ( this.Layout( context, layoutable, parentList, physicalBounds ) );
		}

		public bool Layout( ILayoutable layoutable,
						 RectangleD physicalBounds )
		{
			LayoutableCollection parentList = new LayoutableCollection();
			return ( this.Layout( null, layoutable, parentList, physicalBounds ) );
		}

		public bool Layout( object context,
							ILayoutable layoutable,
							LayoutableCollection parentList,
							RectangleD physicalBounds )
		{
			Area area = layoutable.Area;
			// The MinMax is read from the layoutable's Results; AutoLayout always measures before
			// reaching this call. The resulting bounds are discarded and only success is returned.
			MinMax minmax = layoutable.Results.MinMax;
			
			RectangleD bounds;

			return ( this.Layout( context, layoutable, area, minmax, parentList, physicalBounds, out bounds ) );
		}

		/// <summary>
		/// Swaps Horizontal and Vertical; Both, Undefined and any other value come back unchanged.
		/// </summary>
		public static Axis InvertAxis( Axis axis )
		{
			if( axis == Axis.Horizontal )
				axis = Axis.Vertical;
			else if( axis == Axis.Vertical )
				axis = Axis.Horizontal;

			return ( axis );
		}

		#region IComparable interface

		/// <summary>
		/// Equal layouters compare as 0, and a null argument gives -1, so null sorts after this
		/// instance. Other pairs are ordered by hash code, which is stable for given instances but
		/// carries no layout meaning; two distinct layouters with equal hash codes also compare as
		/// 0.
		/// </summary>
		public virtual int CompareTo( Layouter layouter )
		{
			if( this.Equals( layouter ) )
				return ( 0 );
			else if( layouter == null )
				return ( -1 );
			else
				return ( this.GetHashCode().CompareTo( layouter.GetHashCode() ) );
		}

		int IComparable.CompareTo( object obj )
		{
			// The cast throws InvalidCastException for an argument that is not a Layouter; null
			// passes through to the typed overload.
			return ( this.CompareTo( ( Layouter )obj ) );
		}
		#endregion
	}
}
