/*
 * Stand-in for the Xceed reporting core's MinMax (Xceed.Reporting.Paper): a minimum, maximum and
 * default size, with the copy, merge, fit and mask operations that Xceed.Grid.Reporting's layouters call.
 */
using System;

namespace Xceed.Reporting.Paper
{
	internal class MinMax : ICloneable
	{
		public SizeD MinSize;
		public SizeD MaxSize;
		public SizeD DefaultSize;

		[Flags]
		public enum Components
		{
			None = 0,
			MinWidth = 1, MaxWidth = 2, DefaultWidth = 4,
			MinHeight = 8, MaxHeight = 16, DefaultHeight = 32,
			AllWidth = MinWidth | MaxWidth | DefaultWidth,
			AllHeight = MinHeight | MaxHeight | DefaultHeight,
			All = AllWidth | AllHeight,
		}

		/// <summary>The same three sizes as a value.</summary>
		public struct Struct
		{
			public SizeD MinSize;
			public SizeD MaxSize;
			public SizeD DefaultSize;

			public Struct( SizeD size ) { this.MinSize = size; this.MaxSize = size; this.DefaultSize = size; }
			public Struct( double size ) : this( new SizeD( size, size ) ) { }
			public Struct( double minSize, double maxSize, double defaultSize )
			{
				this.MinSize = new SizeD( minSize, minSize );
				this.MaxSize = new SizeD( maxSize, maxSize );
				this.DefaultSize = new SizeD( defaultSize, defaultSize );
			}
			public Struct( SizeD minSize, SizeD maxSize, SizeD defaultSize ) { this.MinSize = minSize; this.MaxSize = maxSize; this.DefaultSize = defaultSize; }
		}

		public MinMax() { this.CopyFrom( Limits.InvalidMinMax ); }

		public static implicit operator MinMax( Struct minmax ) { MinMax m = new MinMax(); m.CopyFrom( minmax ); return m; }

		public bool IsWidthFixed() { return this.MinSize.Width == this.MaxSize.Width; }
		public bool IsHeightFixed() { return this.MinSize.Height == this.MaxSize.Height; }
		public bool IsFixed() { return this.IsWidthFixed() && this.IsHeightFixed(); }

		public double FixedWidth
		{
			get { return this.DefaultSize.Width; }
			set { this.MinSize.Width = value; this.MaxSize.Width = value; this.DefaultSize.Width = value; }
		}

		public double FixedHeight
		{
			get { return this.DefaultSize.Height; }
			set { this.MinSize.Height = value; this.MaxSize.Height = value; this.DefaultSize.Height = value; }
		}

		public SizeD FixedSizeD
		{
			get { return this.DefaultSize; }
			set { this.FixedWidth = value.Width; this.FixedHeight = value.Height; }
		}

		/// <summary>Zero sizes, which a layoutable's GetMinMax adds its own to (no limits: Limits.InvalidMinMax).</summary>
		public void Clear()
		{
			this.MinSize = Limits.EmptySize;
			this.MaxSize = Limits.EmptySize;
			this.DefaultSize = Limits.EmptySize;
		}

		public void CopyFrom( MinMax source ) { this.CopyFrom( source.MinSize, source.MaxSize, source.DefaultSize ); }
		public void CopyFrom( Struct source ) { this.CopyFrom( source.MinSize, source.MaxSize, source.DefaultSize ); }
		public void CopyFrom( SizeD size ) { this.CopyFrom( size, size, size ); }
		public void CopyFrom( SizeD minSize, SizeD maxSize, SizeD defaultSize )
		{
			this.MinSize = minSize;
			this.MaxSize = maxSize;
			this.DefaultSize = defaultSize;
		}
		public void CopyFrom( double minSize, double maxSize, double defaultSize )
		{
			this.CopyFrom( new SizeD( minSize, minSize ), new SizeD( maxSize, maxSize ), new SizeD( defaultSize, defaultSize ) );
		}
		public void CopyFrom( double minWidth, double minHeight, double maxWidth, double maxHeight, double defaultWidth, double defaultHeight )
		{
			this.CopyFrom( new SizeD( minWidth, minHeight ), new SizeD( maxWidth, maxHeight ), new SizeD( defaultWidth, defaultHeight ) );
		}

		public virtual object Clone() { MinMax m = ( MinMax )this.MemberwiseClone(); return m; }

		/// <summary>Adds the sizes of another set, component by component.</summary>
		public void Add( MinMax other ) { this.Add( other.MinSize.Width, other.MinSize.Height, other.MaxSize.Width, other.MaxSize.Height, other.DefaultSize.Width, other.DefaultSize.Height ); }
		public void Add( SizeD size ) { this.Add( size.Width, size.Height ); }
		public void Add( double width, double height ) { this.Add( width, height, width, height, width, height ); }
		public void Add( double minSize, double maxSize, double defaultSize ) { this.Add( minSize, minSize, maxSize, maxSize, defaultSize, defaultSize ); }
		public void Add( double minWidth, double minHeight, double maxWidth, double maxHeight, double defaultWidth, double defaultHeight )
		{
			this.MinSize.Width += minWidth; this.MinSize.Height += minHeight;
			this.MaxSize.Width += maxWidth; this.MaxSize.Height += maxHeight;
			this.DefaultSize.Width += defaultWidth; this.DefaultSize.Height += defaultHeight;
		}

		/// <summary>Keeps only the given components, the others become invalid.</summary>
		public void Mask( Components keep )
		{
			if( ( keep & Components.MinWidth ) == 0 ) this.MinSize.Width = Limits.InvalidWidth;
			if( ( keep & Components.MaxWidth ) == 0 ) this.MaxSize.Width = Limits.InvalidWidth;
			if( ( keep & Components.DefaultWidth ) == 0 ) this.DefaultSize.Width = Limits.InvalidWidth;
			if( ( keep & Components.MinHeight ) == 0 ) this.MinSize.Height = Limits.InvalidHeight;
			if( ( keep & Components.MaxHeight ) == 0 ) this.MaxSize.Height = Limits.InvalidHeight;
			if( ( keep & Components.DefaultHeight ) == 0 ) this.DefaultSize.Height = Limits.InvalidHeight;
		}

		/// <summary>Fills invalid components from another set.</summary>
		public void ReplaceInvalidData( MinMax source )
		{
			if( Limits.IsSizeInvalid( this.MinSize.Width ) ) this.MinSize.Width = source.MinSize.Width;
			if( Limits.IsSizeInvalid( this.MinSize.Height ) ) this.MinSize.Height = source.MinSize.Height;
			if( Limits.IsSizeInvalid( this.MaxSize.Width ) ) this.MaxSize.Width = source.MaxSize.Width;
			if( Limits.IsSizeInvalid( this.MaxSize.Height ) ) this.MaxSize.Height = source.MaxSize.Height;
			if( Limits.IsSizeInvalid( this.DefaultSize.Width ) ) this.DefaultSize.Width = source.DefaultSize.Width;
			if( Limits.IsSizeInvalid( this.DefaultSize.Height ) ) this.DefaultSize.Height = source.DefaultSize.Height;
		}

		/// <summary>Puts min &lt;= default &lt;= max back in order.</summary>
		public void ValidateIntegrity()
		{
			this.MaxSize.Width = Math.Max( this.MaxSize.Width, this.MinSize.Width );
			this.MaxSize.Height = Math.Max( this.MaxSize.Height, this.MinSize.Height );
			this.DefaultSize.Width = Math.Min( Math.Max( this.DefaultSize.Width, this.MinSize.Width ), this.MaxSize.Width );
			this.DefaultSize.Height = Math.Min( Math.Max( this.DefaultSize.Height, this.MinSize.Height ), this.MaxSize.Height );
		}

		/// <summary>Whether the minimum size fits the constraints' maximum.</summary>
		public bool DoesFit( MinMax constraints )
		{
			SizeD needed;
			return this.DoesFit( constraints, out needed );
		}

		public bool DoesFit( MinMax constraints, out SizeD neededSpace )
		{
			neededSpace = new SizeD( Math.Max( 0, this.MinSize.Width - constraints.MaxSize.Width ), Math.Max( 0, this.MinSize.Height - constraints.MaxSize.Height ) );
			return !( neededSpace.Width > 0 ) && !( neededSpace.Height > 0 );
		}

		/// <summary>Shrinks the sizes on the given axes to the constraints' maximum.</summary>
		public void ForceFit( MinMax constraints, Axis axes )
		{
			if( ( axes & Axis.Horizontal ) != 0 )
			{
				this.MinSize.Width = Math.Min( this.MinSize.Width, constraints.MaxSize.Width );
				this.DefaultSize.Width = Math.Min( this.DefaultSize.Width, constraints.MaxSize.Width );
			}
			if( ( axes & Axis.Vertical ) != 0 )
			{
				this.MinSize.Height = Math.Min( this.MinSize.Height, constraints.MaxSize.Height );
				this.DefaultSize.Height = Math.Min( this.DefaultSize.Height, constraints.MaxSize.Height );
			}
		}
	}
}
