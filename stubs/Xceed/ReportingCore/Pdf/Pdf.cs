/*
 * Stand-in for Xceed.Pdf (Xceed's PDF writer): the document, page graphics, text and style
 * members that Xceed.Grid.Reporting's PdfExporter calls. It writes a plain PDF 1.4 file: lines, filled rectangles,
 * clipping and text in the Helvetica base font. Images are drawn as a grey frame of their size,
 * not embedded. Coordinates are points from the page's top-left corner.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;

namespace Xceed.Pdf
{
	internal class Document
	{
		public readonly PageCollection Pages = new PageCollection();

		/// <summary>Writes the document to a file.</summary>
		public void Generate( string fileName )
		{
			using( FileStream stream = File.Create( fileName ) )
				this.Generate( stream );
		}

		public void Generate( Stream output )
		{
			List<long> offsets = new List<long>();
			MemoryStream buffer = new MemoryStream();
			Encoding latin = Encoding.GetEncoding( 1252 );
			Action<string> write = text => { byte[] bytes = latin.GetBytes( text ); buffer.Write( bytes, 0, bytes.Length ); };
			Action<int, string> obj = ( number, body ) => { offsets.Add( buffer.Position ); write( number + " 0 obj\n" + body + "\nendobj\n" ); };

			write( "%PDF-1.4\n" );
			int pageCount = this.Pages.Count;
			StringBuilder kids = new StringBuilder();
			for( int i = 0; i < pageCount; i++ )
				kids.Append( ( 4 + 2 * i ) + " 0 R " );
			obj( 1, "<< /Type /Catalog /Pages 2 0 R >>" );
			obj( 2, "<< /Type /Pages /Kids [" + kids + "] /Count " + pageCount + " >>" );
			obj( 3, "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>" );
			for( int i = 0; i < pageCount; i++ )
			{
				Page page = this.Pages[ i ];
				string content = page.Graphics.Content;
				obj( 4 + 2 * i, "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + Num( page.Width ) + " " + Num( page.Height ) + "] "
					+ "/Resources << /Font << /F1 3 0 R >> >> /Contents " + ( 5 + 2 * i ) + " 0 R >>" );
				obj( 5 + 2 * i, "<< /Length " + latin.GetByteCount( content ) + " >>\nstream\n" + content + "\nendstream" );
			}
			long xref = buffer.Position;
			StringBuilder table = new StringBuilder( "xref\n0 " + ( offsets.Count + 1 ) + "\n0000000000 65535 f \n" );
			foreach( long offset in offsets )
				table.Append( offset.ToString( "0000000000" ) + " 00000 n \n" );
			write( table + "trailer\n<< /Size " + ( offsets.Count + 1 ) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n" );
			buffer.WriteTo( output );
		}

		internal static string Num( double value ) { return value.ToString( "0.##", CultureInfo.InvariantCulture ); }
	}

	internal class PageCollection : IEnumerable
	{
		private readonly List<Page> pages = new List<Page>();

		public Page AddPage( float width, float height ) { Page page = new Page( width, height ); this.pages.Add( page ); return page; }
		public int Count { get { return this.pages.Count; } }
		public Page this[ int index ] { get { return this.pages[ index ]; } }
		public IEnumerator GetEnumerator() { return this.pages.GetEnumerator(); }
	}

	internal class Page
	{
		public readonly float Width;
		public readonly float Height;
		public readonly PageGraphics Graphics;

		public Page( float width, float height ) { this.Width = width; this.Height = height; this.Graphics = new PageGraphics( height ); }
	}

	/// <summary>Collects a page's drawing operators.</summary>
	internal class PageGraphics
	{
		private readonly float pageHeight;
		private readonly StringBuilder content = new StringBuilder();
		private int savedClips;

		public Pen Pen;
		public Brush Brush;

		public PageGraphics( float pageHeight ) { this.pageHeight = pageHeight; }

		public string Content { get { return this.content.ToString(); } }

		private string Y( double y ) { return Document.Num( this.pageHeight - y ); }
		private static string Rgb( Color color ) { return Document.Num( color.R / 255.0 ) + " " + Document.Num( color.G / 255.0 ) + " " + Document.Num( color.B / 255.0 ); }
		private static Color ColorOf( Brush brush ) { SolidBrush solid = brush as SolidBrush; return solid != null ? solid.Color : Color.Black; }

		public void DrawLine( float x1, float y1, float x2, float y2 )
		{
			Color color = this.Pen != null ? this.Pen.Color : Color.Black;
			float width = this.Pen != null ? this.Pen.Width * 0.72f : 0.72f;
			this.content.Append( Rgb( color ) + " RG " + Document.Num( width ) + " w " + Document.Num( x1 ) + " " + Y( y1 ) + " m " + Document.Num( x2 ) + " " + Y( y2 ) + " l S\n" );
		}

		public void FillRectangle( float x, float y, float width, float height )
		{
			this.content.Append( Rgb( ColorOf( this.Brush ) ) + " rg " + Document.Num( x ) + " " + Y( y + height ) + " " + Document.Num( width ) + " " + Document.Num( height ) + " re f\n" );
		}

		public void DrawImage( System.Drawing.Image image, float x, float y, float width, float height )
		{
			this.content.Append( "0.6 0.6 0.6 RG 0.5 w " + Document.Num( x ) + " " + Y( y + height ) + " " + Document.Num( width ) + " " + Document.Num( height ) + " re S\n" );
		}

		public void SaveClip( float x, float y, float width, float height )
		{
			this.savedClips++;
			this.content.Append( "q " + Document.Num( x ) + " " + Y( y + height ) + " " + Document.Num( width ) + " " + Document.Num( height ) + " re W n\n" );
		}

		public void RestoreClip()
		{
			if( this.savedClips > 0 ) { this.savedClips--; this.content.Append( "Q\n" ); }
		}

		/// <summary>Writes the text's lines from the top of the box, aligned in its width.</summary>
		public void DrawText( float x, float y, float width, Layout.Text.Text text )
		{
			foreach( Layout.Text.Text.Run run in text.Runs )
			{
				float size = run.Style.Font != null ? run.Style.Font.SizeInPoints : 10f;
				string[] lines = text.MultiLine ? run.Content.Replace( "\r", "" ).Split( '\n' ) : new string[] { run.Content.Replace( "\r", " " ).Replace( "\n", " " ) };
				float lineY = y + size;
				if( text.VerticalAlignment == Layout.VerticalAlignment.Center ) lineY = y + ( text.Height - lines.Length * size * 1.2f ) / 2f + size;
				else if( text.VerticalAlignment == Layout.VerticalAlignment.Far ) lineY = y + text.Height - lines.Length * size * 1.2f + size;
				this.content.Append( "q " + Document.Num( x ) + " " + Y( y + text.Height ) + " " + Document.Num( width ) + " " + Document.Num( text.Height ) + " re W n\n" );
				foreach( string line in lines )
				{
					double textWidth = line.Length * size * 0.5;
					double lineX = x;
					if( text.Alignment == Layout.TextAlignment.Center ) lineX = x + ( width - textWidth ) / 2;
					else if( text.Alignment == Layout.TextAlignment.Far ) lineX = x + width - textWidth;
					string escaped = line.Replace( "\\", "\\\\" ).Replace( "(", "\\(" ).Replace( ")", "\\)" );
					this.content.Append( "BT " + Rgb( ColorOf( run.Style.Brush ) ) + " rg /F1 " + Document.Num( size ) + " Tf " + Document.Num( lineX ) + " " + Y( lineY ) + " Td (" + escaped + ") Tj ET\n" );
					lineY += size * 1.2f;
				}
				this.content.Append( "Q\n" );
			}
		}

		public void Flush() { while( this.savedClips > 0 ) this.RestoreClip(); }
	}

	internal class Style
	{
		public readonly Font Font;
		public readonly Brush Brush;
		public readonly Pen Pen;

		public Style( Font font, Brush brush, Pen pen ) { this.Font = font; this.Brush = brush; this.Pen = pen; }
	}
}

namespace Xceed.Pdf.IO { }

namespace Xceed.Pdf.Layout
{
	internal enum TextAlignment { Near, Center, Far }
	internal enum VerticalAlignment { Near, Center, Far }
}

namespace Xceed.Pdf.Layout.Text
{
	/// <summary>A block of text: its runs, alignment and layout settings.</summary>
	internal class Text
	{
		public class Run
		{
			public readonly string Content;
			public readonly Style Style;
			public Run( string content, Style style ) { this.Content = content ?? string.Empty; this.Style = style; }
		}

		public readonly List<Run> Runs = new List<Run>();
		public TextAlignment Alignment;
		public Xceed.Pdf.Layout.VerticalAlignment VerticalAlignment;
		public float Height;
		public bool HeightIsFixed;
		public bool MultiLine;
		public System.Drawing.StringTrimming Trimming;
		public bool ClipPartialLines;

		public void AddContent( string content, Style style ) { this.Runs.Add( new Run( content, style ) ); }
	}
}
