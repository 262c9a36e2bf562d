/*
 * Collects the sentinel values and validity tests that the paper layout code uses for sizes,
 * positions, weights and page numbers. NaN marks a value as unset (InvalidSize, InvalidPosition,
 * InvalidWeight), while positive infinity or the extreme double values mark it as unbounded.
 * Negative page numbers mean no page. Most tests are written as !(x >= 0) rather than x < 0, so
 * that NaN, which fails every comparison, counts as invalid. The static MinMax, size and bounds
 * presets are built from those sentinels.
 */
using System;
using System.Drawing;

namespace Xceed.Reporting.Paper
{
	internal class Limits
	{
		public const float DefaultHorizontalSpacing		= 8.0F;
		public const float DefaultVerticalSpacing		= 4.0F;
		/// <summary>
		/// -1 means no item limit; Limits.DefaultMaxItems wraps it in a MaxItemsList.
		/// </summary>
		public const int UnlimitedItems					= -1;
		public const int InvalidPageNumber				= -1;
		
		public const double DefaultWeight				= 100.0;
		public const double MinWeight					= 0.0;
		public const double MaxWeight					= Double.MaxValue;
		public const double InvalidWeight				= Double.NaN;
		
		public const double InvalidCoordinate			= Double.NaN;

		public const double InvalidX					= Double.NaN;
		public const double InvalidY					= Double.NaN;
		public const double InvalidSizeComponent		= Double.NaN;
		public const double InfiniteValue				= Double.PositiveInfinity;
		public const float InfiniteValueF				= float.PositiveInfinity;
		public const double InfiniteSizeComponent		= Double.PositiveInfinity;
		public const float InfiniteSizeComponentF		= float.PositiveInfinity;
		public const double MinSizeComponent			= Double.MinValue;
		public const double MaxSizeComponent			= Double.MaxValue;

		/// <summary>
		/// The class has only static members, so no instances are made.
		/// </summary>
		private Limits()
		{
		}

		/// <summary>
		/// Negative components become 0 and non-negative ones are kept, e.g. (-3, 5) becomes (0,
		/// 5).
		/// </summary>
		public static SizeD ClampToZero( SizeD size )
		{
			size.Width = Math.Max( 0, size.Width );
			size.Height = Math.Max( 0, size.Height );
			return ( size );
		}

		public const double InvalidWidth				= Double.NaN;
		public const double InfiniteWidth				= Double.PositiveInfinity;
		public const float InfiniteWidthF				= float.PositiveInfinity;
		public const double MinWidth					= Double.MinValue;
		public const double MaxWidth					= Double.MaxValue;
		public const double InvalidHeight				= Double.NaN;
		public const double InfiniteHeight				= Double.PositiveInfinity;
		public const float InfiniteHeightF				= float.PositiveInfinity;
		public const double MinHeight					= Double.MinValue;
		public const double MaxHeight					= Double.MaxValue;
		
		public static readonly SizeD InvalidSize		= new SizeD( InvalidSizeComponent, InvalidSizeComponent );
		public static readonly SizeD InfiniteSize		= new SizeD( InfiniteSizeComponent, InfiniteSizeComponent );
		public static readonly SizeD EmptySize			= SizeD.Empty;
		public static readonly SizeD MinSize			= new SizeD( MinSizeComponent, MinSizeComponent );
		public static readonly SizeD MaxSize			= new SizeD( MaxSizeComponent, MaxSizeComponent );

		public static readonly MinMax.Struct InvalidMinMax = new MinMax.Struct( InvalidSize );
		public static readonly MinMax.Struct InvalidSizeLimits = new MinMax.Struct( InvalidSize );
		public static readonly MinMax.Struct InvalidConstraints = InvalidMinMax;
		/// <summary>
		/// NoConstraints and InvalidConstraints are both set from InvalidMinMax, so "no
		/// constraints" is expressed as all-NaN sizes.
		/// </summary>
		public static readonly MinMax.Struct NoConstraints = InvalidMinMax;
		/// <summary>
		/// The middle (maximum) component is infinite and the other two are 0, so any size is
		/// allowed.
		/// </summary>
		public static readonly MinMax.Struct InfiniteMinMax = new MinMax.Struct( 0, InfiniteSizeComponent, 0 );
		public static readonly MinMax.Struct InfiniteSizeLimits = new MinMax.Struct( 0, InfiniteSizeComponent, 0 );
		public static readonly MinMax.Struct EmptyMinMax = new MinMax.Struct( 0 );
		public static readonly MinMax.Struct EmptySizeLimits = new MinMax.Struct( 0 );

		public static readonly PointD InvalidPosition = new PointD( InvalidSizeComponent, InvalidSizeComponent );
		public static readonly RectangleD EmptyBounds = RectangleD.Empty;
		public static readonly RectangleD InvalidBounds = new RectangleF( ( PointF )InvalidPosition, ( SizeF )InvalidSize );

		public static readonly RectangleD MaxBounds = new RectangleF( PointF.Empty, ( SizeF )MaxSize );
		public static readonly RectangleD InfiniteBounds = new RectangleF( PointF.Empty, ( SizeF )InfiniteSize );
		/// <summary>
		/// Holds -1 in a sequence that repeats without end, so every index of the list reads as
		/// unlimited.
		/// </summary>
		public static readonly MaxItemsList DefaultMaxItems = new MaxItemsList( UnlimitedItems );

		public static bool IsPageNumberValid( int pageNumber )
		{
			// 0 is the first valid page number.
			return ( pageNumber >= 0 );
		}

		public static bool IsPageNumberInvalid( int pageNumber )
		{
			return ( pageNumber < 0 );
		}

		//Validates that weight is not any less than 0.0.
		public static bool IsWeightValid( double weight )
		{
			// NaN (InvalidWeight) also fails this test, because any comparison with NaN is false.
			return ( weight >= MinWeight );
		}

		public static bool IsWeightInvalid( double weight )
		{
			return ( !IsWeightValid( weight ) );
		}

		public static bool IsInfinite( double value )
		{
			// Double.MaxValue and Double.MinValue count as infinite here, so MaxSize and MinSize
			// are unbounded. NaN is not infinite, so IsFinite returns true for it.
			return ( Double.IsInfinity( value ) || value >= Double.MaxValue || value <= Double.MinValue );
		}

		public static bool IsFinite( double value )
		{
			return ( !IsInfinite( value ) );
		}

		public static bool IsSizeValid( double value )
		{
			// Zero and +infinity pass; negative values and NaN fail.
			return ( value >= 0.0 );
		}

		public static bool IsSizeValidAndPositive( double value )
		{
			return ( value > 0.0 );
		}

		public static bool IsSizeInvalid( double value )
		{
			// The negated >= makes NaN count as invalid: -1 and NaN give true, and 0 gives false.
			return ( !( value >= 0.0 ) );
		}

		public static bool IsSizeInvalidOrZero( double value )
		{
			return ( !( value > 0.0 ) );
		}

		public static bool IsInvalidSize( double value )
		{
			// Matches only the NaN sentinel, using Double.Equals, which unlike == treats NaN as
			// equal to NaN. A negative value such as -1 gives false here but true in
			// IsSizeInvalid.
			return ( value.Equals( InvalidSizeComponent ) );
		}

		public static bool IsSizeValid( SizeD size )
		{
			return ( size.Width >= 0.0 && size.Height >= 0.0 );
		}

		public static bool IsSizeInvalid( SizeD size )
		{
			return ( !( size.Width >= 0.0 ) || !( size.Height >= 0.0 ) );
		}

		/// <summary>
		/// True when either dimension is zero, negative or NaN, e.g. a 0 x 10 size gives true.
		/// </summary>
		public static bool IsSizeInvalidOrZero( SizeD size )
		{
			return ( IsSizeInvalidOrZero( size.Width ) || IsSizeInvalidOrZero( size.Height ) );
		}

		public static bool IsSizeFinite( SizeD size )
		{
			return ( IsFinite( size.Width ) && IsFinite( size.Height ) );
		}

		public static bool IsSizeInfinite( SizeD size )
		{
			return ( IsInfinite( size.Width ) || IsInfinite( size.Height ) );
		}

		public static bool IsMinMaxValid( MinMax minmax )
		{
			// All three sizes must be non-negative, and the minimum and default must also be
			// finite. The maximum may be infinite, so InfiniteMinMax passes while the all-NaN
			// InvalidMinMax fails.
			return ( ( IsSizeValid( minmax.MinSize ) &&
					   IsSizeValid( minmax.MaxSize ) &&
					   IsSizeValid( minmax.DefaultSize ) ) &&
					   IsSizeFinite( minmax.MinSize ) &&
					   IsSizeFinite( minmax.DefaultSize ) );
		}

		public static bool IsMinMaxInvalid( MinMax minmax )
		{
			return ( !IsMinMaxValid( minmax ) );
		}

		public static bool SizeLimitsContainValidValues( SizeLimits sizeLimits )
		{
			// One non-negative component among the six is enough; only limits whose every
			// component is negative or NaN give false.
			bool boundsUsed = IsSizeValid( sizeLimits.MinSize.Width ) ||
							  IsSizeValid( sizeLimits.MinSize.Height ) ||
							  IsSizeValid( sizeLimits.MaxSize.Width ) ||
							  IsSizeValid( sizeLimits.MaxSize.Height ) ||
							  IsSizeValid( sizeLimits.DefaultSize.Width ) ||
							  IsSizeValid( sizeLimits.DefaultSize.Height );
			return ( boundsUsed );
		}

		public static bool IsPositionValid( double value )
		{
			// Any number other than NaN, including negatives and infinities, is a valid
			// coordinate; Equals is used because NaN == NaN is false.
			return ( !value.Equals( InvalidSizeComponent ) );
		}

		public static bool IsPositionInvalid( double value )
		{
			return ( value.Equals( InvalidSizeComponent ) );
		}

		public static bool IsPositionValid( PointD position )
		{
			return ( IsPositionValid( position.X ) && IsPositionValid( position.Y ) );
		}

		public static bool IsPositionInvalid( PointD position )
		{
			return ( IsPositionInvalid( position.X ) || IsPositionInvalid( position.Y ) );
		}

		public static bool IsBoundsValid( RectangleD bounds )
		{
			// A rectangle needs both coordinates set and both dimensions non-negative.
			return ( IsPositionValid( bounds.Location ) && IsSizeValid( bounds.Size ) );
		}

		public static bool IsBoundsInvalid( RectangleD bounds )
		{
			return ( IsPositionInvalid( bounds.Location ) || IsSizeInvalid( bounds.Size ) );
		}
	}
}
