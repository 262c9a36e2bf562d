/*
 * Turns a print job into a multi-page TIFF file instead of paper output. Each page is recorded
 * into an EMF+ metafile, and the metafile's Graphics is handed to the printing code. At page end
 * the metafile is rasterized into a bitmap scaled by the resolution factor. The first page's
 * bitmap becomes the master image that creates the file, and later pages are appended to it. The
 * end of the job flushes and closes the file, so the callbacks must run as start, pairs of page
 * start and page end, then end.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;

namespace Xceed.Grid.Reporting
{
    /// <summary>
    /// A custom print controller that creates a multi-frame TIFF during
    /// a print job.
    /// </summary>
    internal class TiffPrintController : System.Drawing.Printing.PrintController
    {
        /// <summary>
        /// Cached TIFF encoder shared by all instances; TiffCodec fills it once and leaves it null
        /// when no encoder has the TIFF MIME type.
        /// </summary>
        private static ImageCodecInfo _tiffCodec;
        private string _fileName;
        /// <summary>
        /// Scale factor from 1 to 3, applied both to the frame's pixel size and to its DPI.
        /// </summary>
        private int _resolution;

        /// <summary>
        /// First page frame; it holds the open output file until OnEndPrint flushes it, so it must
        /// stay alive across all pages.
        /// </summary>
        private Bitmap _masterBitmap;
        /// <summary>
        /// The page metafile and its recording Graphics below exist only between OnStartPage and
        /// OnEndPage of one page.
        /// </summary>
        private Image _currentMetafile;

        private Encoder _encoderSaveFlag;
        private EncoderParameters _encoderParams;
        private Graphics _currentGraphics;

        public TiffPrintController( string fileName, int resolution )
        {
            if (fileName == null) throw new ArgumentNullException("fileName");
            if (fileName.Length == 0) throw new ArgumentException("The file name cannot be empty.", "fileName");
            // The accepted range matches the ImageExportResolution values Standard, Fine and
            // SuperFine.
            if (resolution < 1 || resolution > 3) throw new ArgumentException("The resolution must be between 1 and 3.", "resolution");

            _fileName = fileName;
            _resolution = resolution;
        }

        public override void OnStartPrint( PrintDocument document, PrintEventArgs e )
        {
            _encoderSaveFlag = Encoder.SaveFlag;
            // The parameterless constructor gives a single slot, Param[0], which every later save
            // step overwrites with the current save flag.
            _encoderParams = new EncoderParameters();
            // Drops any Graphics, metafile or bitmap left by an earlier job, so one controller can
            // run several jobs, each writing a new file.
            if (_currentGraphics != null)
            {
                _currentGraphics.Dispose();
                _currentGraphics = null;
            }
            if (_currentMetafile != null)
            {
                _currentMetafile.Dispose();
                _currentMetafile = null;
            }
            if (_masterBitmap != null)
            {
                _masterBitmap.Dispose();
                _masterBitmap = null;
            }

            base.OnStartPrint(document, e);
        }

        public override Graphics OnStartPage( PrintDocument document, PrintPageEventArgs e )
        {
            // The 1x1 bitmap only supplies a reference device context for creating the metafile;
            // the handle is released in finally even if creation fails.
            using (Bitmap tempBitmap = new Bitmap(1, 1))
            {
                using (Graphics tempGraphics = Graphics.FromImage(tempBitmap))
                {
                    IntPtr hdc = tempGraphics.GetHdc();

                    try
                    {
                        // The recording frame is PageBounds taken as pixels, and EmfPlusOnly keeps
                        // only GDI+ records.
                        _currentMetafile = new Metafile(hdc, e.PageBounds, MetafileFrameUnit.Pixel, EmfType.EmfPlusOnly);

                        _currentGraphics = Graphics.FromImage(_currentMetafile);

                        // Paints an opaque white background, so areas the page code leaves
                        // unpainted are not transparent in the raster frame.
                        _currentGraphics.FillRectangle(Brushes.White, e.PageBounds);
                    }
                    finally
                    {
                        tempGraphics.ReleaseHdc(hdc);
                    }
                }
            }

            return _currentGraphics;
        }


        public override void OnEndPage( PrintDocument document, PrintPageEventArgs e )
        {
            // Disposing the recording Graphics first completes the metafile; drawing it before
            // that would miss this page's records.
            if (_currentGraphics != null)
            {
                _currentGraphics.Dispose();
                _currentGraphics = null;
            }

            if (_currentMetafile != null)
            {
                // PageBounds is in hundredths of an inch, so at 100 * resolution DPI the frame
                // keeps the paper's physical size: an 850 x 1100 letter page at resolution 2 gives
                // 1700 x 2200 pixels at 200 DPI.
                Bitmap tiffFrame = new Bitmap(e.PageBounds.Width * _resolution, e.PageBounds.Height * _resolution);
                tiffFrame.SetResolution(100 * _resolution, 100 * _resolution);
                using (Graphics g = Graphics.FromImage(tiffFrame))
                {
                    g.DrawImage(_currentMetafile, new Rectangle(Point.Empty, tiffFrame.Size));
                }

                _currentMetafile.Dispose();
                _currentMetafile = null;

                // The first frame creates the file with the MultiFrame flag and is kept as master.
                // Later frames are appended as new pages and then disposed, since the master holds
                // the file open.
                if (_masterBitmap == null)
                {
                    _masterBitmap = tiffFrame;
                    _encoderParams.Param[0] = new EncoderParameter(_encoderSaveFlag, (long)EncoderValue.MultiFrame);
                    _masterBitmap.Save(_fileName, TiffCodec, _encoderParams);
                }
                else
                {
                    _encoderParams.Param[0] = new EncoderParameter(_encoderSaveFlag, (long)EncoderValue.FrameDimensionPage);
                    _masterBitmap.SaveAdd(tiffFrame, _encoderParams);
                    tiffFrame.Dispose();
                }
            }

            base.OnEndPage(document, e);
        }

        public override void OnEndPrint( PrintDocument document, PrintEventArgs e )
        {
            if (_masterBitmap != null)
            {
                // Flush writes the remaining data and closes the file; only after that can the
                // master be disposed. A job with no pages never creates a file.
                _encoderParams.Param[0] = new EncoderParameter(_encoderSaveFlag, (long)EncoderValue.Flush);
                _masterBitmap.SaveAdd(_encoderParams);
                _masterBitmap.Dispose();
                _masterBitmap = null;
            }

            base.OnEndPrint(document, e);
        }

        /// <summary>
        /// Null when no installed encoder reports image/tiff; in that case the lookup runs again on
        /// each call.
        /// </summary>
        public static ImageCodecInfo TiffCodec
        {
            get
            {
                // if we haven't figured this out yet, we will do so
                if( _tiffCodec == null )
                {
                    // get a list of all current image encoders
                    ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();

                    // find the encoder with the TIFF mime type
                    foreach( ImageCodecInfo codec in encoders )
                    {
                        if( codec.MimeType == "image/tiff" )
                        {
                            _tiffCodec = codec;

                            // break out of the for loop
                            break;
                        }
                    }
                }

                return _tiffCodec;
            }
        }

    }//end: TiffPrintController

}//end: Xceed.Grid.Reporting
