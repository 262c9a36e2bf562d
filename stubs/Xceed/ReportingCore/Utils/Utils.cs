/*
 * Stand-in for the pieces of Xceed.Utils that Xceed.Grid.Reporting uses: LightHashtable, InsertionSort and
 * FloatingPoint (Collections) and the XML-serialisable wrappers of colour, font and image
 * (XmlSerialization).
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;

namespace Xceed.Utils.Collections
{
	/// <summary>A hash table; the copy constructor takes the template's entries.</summary>
	internal class LightHashtable : Hashtable
	{
		public LightHashtable() { }
		public LightHashtable( IDictionary template ) : base( template ?? new Hashtable() ) { }
	}

	/// <summary>A stable sort in place, for the short lists the layouters sort.</summary>
	internal static class InsertionSort
	{
		public static void Sort( IList list, IComparer comparer )
		{
			for( int i = 1; i < list.Count; i++ )
			{
				object item = list[ i ];
				int j = i - 1;
				while( j >= 0 && comparer.Compare( list[ j ], item ) > 0 )
				{
					list[ j + 1 ] = list[ j ];
					j--;
				}
				list[ j + 1 ] = item;
			}
		}
	}

	/// <summary>Compares doubles, taking values closer than a small tolerance as equal.</summary>
	internal static class FloatingPoint
	{
		public const double Tolerance = 1e-6;

		public static int Compare( double a, double b )
		{
			if( System.Math.Abs( a - b ) <= Tolerance || ( double.IsInfinity( a ) && a == b ) )
				return 0;
			return a < b ? -1 : 1;
		}
	}
}

namespace Xceed.Utils.Math { }

namespace Xceed.Utils.XmlSerialization
{
	/// <summary>A colour as a serialisable string (its HTML form).</summary>
	public class XmlColor
	{
		public string Value;
		public XmlColor() { }
		public XmlColor( Color color ) { this.Value = ColorTranslator.ToHtml( color ); }
		public Color ToColor() { return string.IsNullOrEmpty( this.Value ) ? Color.Empty : ColorTranslator.FromHtml( this.Value ); }
	}

	/// <summary>A font as a serialisable string.</summary>
	public class XmlFont
	{
		public string Value;
		public XmlFont() { }
		public XmlFont( Font font ) { this.Value = font == null ? null : new FontConverter().ConvertToInvariantString( font ); }
		public Font ToFont() { return string.IsNullOrEmpty( this.Value ) ? null : ( Font )new FontConverter().ConvertFromInvariantString( this.Value ); }
	}

	/// <summary>An image as serialisable PNG bytes.</summary>
	public class XmlImage
	{
		public byte[] Value;
		public XmlImage() { }
		public XmlImage( Image image )
		{
			if( image == null ) return;
			using( MemoryStream stream = new MemoryStream() ) { image.Save( stream, System.Drawing.Imaging.ImageFormat.Png ); this.Value = stream.ToArray(); }
		}
		public Image ToImage() { return this.Value == null ? null : Image.FromStream( new MemoryStream( this.Value ) ); }
	}
}
