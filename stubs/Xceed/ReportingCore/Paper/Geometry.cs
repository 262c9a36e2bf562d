/*
 * Stand-in for the Xceed reporting core's geometry (Xceed.Reporting.Paper SizeD, PointD and
 * RectangleD): double-precision size, point and rectangle, with the conversions to and from
 * System.Drawing that Xceed.Grid.Reporting uses.
 */
using System;
using System.Drawing;

namespace Xceed.Reporting.Paper
{
	internal struct SizeD
	{
		public double Width;
		public double Height;

		public static readonly SizeD Empty = new SizeD();

		public SizeD( double width, double height ) { this.Width = width; this.Height = height; }

		public SizeD( SizeF size ) : this( size.Width, size.Height ) { }

		public bool IsEmpty() { return this.Width == 0 && this.Height == 0; }

		public SizeF ToSizeF() { return new SizeF( ( float )this.Width, ( float )this.Height ); }

		public static implicit operator SizeD( SizeF size ) { return new SizeD( size ); }
		public static implicit operator SizeD( Size size ) { return new SizeD( size.Width, size.Height ); }
		public static explicit operator SizeF( SizeD size ) { return size.ToSizeF(); }
		public static explicit operator Size( SizeD size ) { return new Size( ( int )size.Width, ( int )size.Height ); }
		public static SizeD operator +( SizeD a, SizeD b ) { return new SizeD( a.Width + b.Width, a.Height + b.Height ); }
		public static SizeD operator -( SizeD a, SizeD b ) { return new SizeD( a.Width - b.Width, a.Height - b.Height ); }
		public static bool operator ==( SizeD a, SizeD b ) { return a.Width.Equals( b.Width ) && a.Height.Equals( b.Height ); }
		public static bool operator !=( SizeD a, SizeD b ) { return !( a == b ); }
		public override bool Equals( object obj ) { return obj is SizeD && this == ( SizeD )obj; }
		public override int GetHashCode() { return this.Width.GetHashCode() ^ this.Height.GetHashCode(); }
		public override string ToString() { return "{Width=" + this.Width + ", Height=" + this.Height + "}"; }
	}

	internal struct PointD
	{
		public double X;
		public double Y;

		public static readonly PointD Empty = new PointD();

		public PointD( double x, double y ) { this.X = x; this.Y = y; }

		public static implicit operator PointD( PointF point ) { return new PointD( point.X, point.Y ); }
		public static explicit operator PointF( PointD point ) { return new PointF( ( float )point.X, ( float )point.Y ); }
		public static bool operator ==( PointD a, PointD b ) { return a.X.Equals( b.X ) && a.Y.Equals( b.Y ); }
		public static bool operator !=( PointD a, PointD b ) { return !( a == b ); }
		public override bool Equals( object obj ) { return obj is PointD && this == ( PointD )obj; }
		public override int GetHashCode() { return this.X.GetHashCode() ^ this.Y.GetHashCode(); }
		public override string ToString() { return "{X=" + this.X + ", Y=" + this.Y + "}"; }
	}

	internal struct RectangleD
	{
		public double X;
		public double Y;
		public double Width;
		public double Height;

		public static readonly RectangleD Empty = new RectangleD();

		public RectangleD( double x, double y, double width, double height ) { this.X = x; this.Y = y; this.Width = width; this.Height = height; }
		public RectangleD( PointD location, SizeD size ) : this( location.X, location.Y, size.Width, size.Height ) { }
		public RectangleD( PointD start, PointD end ) : this( start.X, start.Y, end.X - start.X, end.Y - start.Y ) { }
		public RectangleD( RectangleF rect ) : this( rect.X, rect.Y, rect.Width, rect.Height ) { }

		public PointD Location { get { return new PointD( this.X, this.Y ); } set { this.X = value.X; this.Y = value.Y; } }
		public SizeD Size { get { return new SizeD( this.Width, this.Height ); } set { this.Width = value.Width; this.Height = value.Height; } }
		public double Left { get { return this.X; } }
		public double Top { get { return this.Y; } }
		public double Right { get { return this.X + this.Width; } }
		public double Bottom { get { return this.Y + this.Height; } }

		public void Offset( double x, double y ) { this.X += x; this.Y += y; }
		public void Offset( PointD offset ) { this.Offset( offset.X, offset.Y ); }

		public RectangleF ToRectangleF() { return new RectangleF( ( float )this.X, ( float )this.Y, ( float )this.Width, ( float )this.Height ); }

		public static implicit operator RectangleD( RectangleF rect ) { return new RectangleD( rect ); }
		public static implicit operator RectangleD( Rectangle rect ) { return new RectangleD( rect.X, rect.Y, rect.Width, rect.Height ); }
		public static implicit operator RectangleF( RectangleD rect ) { return rect.ToRectangleF(); }
		public static explicit operator Rectangle( RectangleD rect ) { return Rectangle.Round( rect.ToRectangleF() ); }
		public static bool operator ==( RectangleD a, RectangleD b ) { return a.Location == b.Location && a.Size == b.Size; }
		public static bool operator !=( RectangleD a, RectangleD b ) { return !( a == b ); }
		public override bool Equals( object obj ) { return obj is RectangleD && this == ( RectangleD )obj; }
		public override int GetHashCode() { return this.Location.GetHashCode() ^ this.Size.GetHashCode(); }
		public override string ToString() { return "{X=" + this.X + ", Y=" + this.Y + ", Width=" + this.Width + ", Height=" + this.Height + "}"; }
	}
}
