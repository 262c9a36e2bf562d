/*
 * Prints each page into an in-memory metafile and, when the page ends, draws that metafile into a
 * bitmap saved as a numbered JPEG file. OnStartPage creates the metafile and returns its Graphics
 * for the page to draw on. OnEndPage disposes that Graphics, rasterizes the metafile and writes
 * the file. OnStartPrint releases any metafile or Graphics left from an earlier run. The
 * resolution factor scales both the pixel size and the DPI of every saved image.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;

namespace Xceed.Grid.Reporting
{
	internal class JpegPrintController : PrintController
	{
		public JpegPrintController( string fileName, int resolution )
		{
			if( fileName == null )
				throw new ArgumentNullException( "fileName" );

			if( fileName.Length == 0 )
				throw new ArgumentException( "The file name cannot be empty.", "fileName" );

			// The resolution is a whole-number multiplier, and only 1, 2 or 3 are accepted.
			if( resolution < 1 || resolution > 3 )
				throw new ArgumentException( "The resolution must be between 1 and 3.", "resolution" );

			// Splits the name so a page number can be inserted before the extension: "out.jpg"
			// keeps "out" as the base and ".jpg" as the extension.
			m_fileNameWithoutExtension = Path.Combine( Path.GetDirectoryName( fileName ), Path.GetFileNameWithoutExtension( fileName ) );
			m_fileExtension = Path.GetExtension( fileName );

			// Prepends the character with code point 46 when the extension does not begin with it;
			// an empty extension is left empty.
			if( m_fileExtension.Length > 0 && ! m_fileExtension.StartsWith( Char.ConvertFromUtf32( 46 ) ) )
				m_fileExtension = Char.ConvertFromUtf32( 46 ) + m_fileExtension;

			m_resolution = resolution;
		}

        #region PrintController Implementation

		public override void OnStartPrint( PrintDocument document, PrintEventArgs e )
        {
            // Releases anything left open by an earlier print run before this run begins.
            if( m_currentGraphics != null )
            {
                m_currentGraphics.Dispose();
                m_currentGraphics = null;
            }

            if( m_currentMetafile != null )
            {
                m_currentMetafile.Dispose();
                m_currentMetafile = null;
            }

            base.OnStartPrint( document, e );
        }

        public override Graphics OnStartPage( PrintDocument document, PrintPageEventArgs e )
		{
			using( Bitmap tempBitmap = new Bitmap( 1, 1 ) )
			{
				using( Graphics g = Graphics.FromImage( tempBitmap ) )
				{
					// The metafile needs a reference device context, taken from a throwaway 1x1
					// bitmap; the finally block releases the handle even if creating the metafile
					// fails.
					IntPtr hDC = g.GetHdc();

					try
					{
						m_currentMetafile = new Metafile(hDC, e.PageBounds, MetafileFrameUnit.Pixel, EmfType.EmfPlusOnly);
						m_currentGraphics = Graphics.FromImage( m_currentMetafile );
						// Paints the whole page white first, so the saved page has a white
						// background.
						m_currentGraphics.FillRectangle( Brushes.White, e.PageBounds );
					}
					finally
					{
						g.ReleaseHdc( hDC );					
					}
				}
			}

			return m_currentGraphics;
		}

		public override void OnEndPage( PrintDocument document, PrintPageEventArgs e )
		{
			// The recording Graphics is disposed before the metafile is drawn, so the page's
			// drawing is complete first.
			if( m_currentGraphics != null )
			{
				m_currentGraphics.Dispose();
				m_currentGraphics = null;
			}

			if( m_currentMetafile != null )
			{
                Bitmap bitmap;
                Graphics graphics;
                string fileName;
			    Rectangle pageBounds = e.PageBounds;
					
                // PageBounds is in hundredths of an inch, so setting the DPI to 100 times the
                // factor keeps the physical size: an 850 x 1100 page at resolution 2 becomes a
                // 1700 x 2200 bitmap at 200 DPI.
                bitmap = new Bitmap( pageBounds.Width * m_resolution, e.PageBounds.Height * m_resolution );
                bitmap.SetResolution( 100 * m_resolution, 100 * m_resolution );

                graphics = Graphics.FromImage( bitmap );

                try
                {
                    graphics.DrawImage( m_currentMetafile, new Rectangle( Point.Empty, bitmap.Size ) );
                }
                finally
                {
                    if( graphics != null )
                        graphics.Dispose();
                }

                m_currentMetafile.Dispose();
                m_currentMetafile = null;

                // The counter is incremented before formatting, so pages are numbered from 001
                // with three digits: "out_001.jpg", "out_002.jpg", and so on.
                fileName = String.Format( "{0}_{1:000}{2}", m_fileNameWithoutExtension, ++m_currentPage, m_fileExtension );

                try
                {
                    bitmap.Save( fileName, ImageFormat.Jpeg );
                }
                finally
                {
                    bitmap.Dispose();
                }
			}

			base.OnEndPage( document, e );
		}

		#endregion

		private Image   m_currentMetafile;
		private Graphics m_currentGraphics;
		private string m_fileNameWithoutExtension;
		private string m_fileExtension;
		private int m_resolution;
		/// <summary>
		/// Counts the pages saved by this controller.
		/// </summary>
		private int m_currentPage;
	} // class JpegPrintController : PrintController
}
