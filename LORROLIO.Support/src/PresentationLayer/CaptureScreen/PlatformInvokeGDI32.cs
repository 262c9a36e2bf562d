/*
 * Declares gdi32 functions for copying screen pixels into a bitmap: create a compatible memory DC
 * and bitmap, select the bitmap into the DC, BitBlt from the source DC, then free the handles with
 * DeleteObject and DeleteDC.
 */
using System;
using System.Runtime.InteropServices;

namespace LORROLIO.Support.PresentationLayer.CaptureScreen
{
  public class PlatformInvokeGDI32
  {

    /// <summary>
    /// Raster operation that copies source pixels to the destination unchanged.
    /// </summary>
    public const int SRCCOPY = 0xCC0020;

    [DllImport("gdi32.dll")]
    public static extern IntPtr DeleteDC(IntPtr hDc);

    [DllImport("gdi32.dll")]
    public static extern IntPtr DeleteObject(IntPtr hDc);

    [DllImport("gdi32.dll")]
    public static extern bool BitBlt(IntPtr hdcDest, int xDest, int yDest, int wDest, int hDest, IntPtr hdcSource,
          int xSrc, int ySrc, int RasterOp);

    [DllImport("gdi32.dll")]
    public static extern IntPtr CreateCompatibleBitmap(IntPtr hdc, int nWidth, int nHeight);

    [DllImport("gdi32.dll")]
    public static extern IntPtr CreateCompatibleDC(IntPtr hdc);

    [DllImport("gdi32.dll")]
    public static extern IntPtr SelectObject(IntPtr hdc, IntPtr bmp);
  }
}
