/*
 * Copies a window's client area into a new bitmap of the requested size, scaling it with
 * StretchBlt from the whole-window device context. GetClientSize gives how much to copy, and
 * WindowUtilities.GetNonClientArea gives where the client area starts inside that DC. A red text
 * label is then drawn over the copy, and the window DC is released in the finally block even if a
 * step throws.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Stimulsoft.Controls.DesktopIntegration.ThumbnailButtons
{
    public static class ScreenCapture
    {
        public static Bitmap GrabWindowBitmap(IntPtr hwnd, Size bitmapSize)
        {
            IntPtr hDC = IntPtr.Zero;
            try
            {
                Size sourceSizeWithoutBorders; 
                UnsafeNativeMethods.GetClientSize(hwnd, out sourceSizeWithoutBorders); 
                hDC = UnsafeNativeMethods.GetWindowDC(hwnd); 
                Bitmap bmp = new Bitmap(bitmapSize.Width, bitmapSize.Height); 
                using (Graphics bmpGraphic = Graphics.FromImage(bmp)) 
                { 
                    IntPtr graphicHDC = bmpGraphic.GetHdc(); 
                    UInt32 rasterOperationCopy = 0x40CC0020;
                    Size borderSize = WindowUtilities.GetNonClientArea(hwnd); 
                    // The source starts at the client area's first row and uses a positive height,
                    // so the rows are copied in their original order.
                    UnsafeNativeMethods.StretchBlt(graphicHDC, 0, 0, bmp.Width, bmp.Height, hDC, borderSize.Width, borderSize.Height, sourceSizeWithoutBorders.Width, sourceSizeWithoutBorders.Height, rasterOperationCopy); 
                    // The HDC must be released before DrawString, because the Graphics cannot draw
                    // while its HDC is held.
                    bmpGraphic.ReleaseHdc();
                    bmpGraphic.DrawString("Windows 7 Bridge", new Font(System.Drawing.FontFamily.GenericMonospace, 12), new SolidBrush(Color.Red), new PointF(10, 10));
                    return bmp; 
                } 
            } 
            finally 
            { 
                if (hDC != IntPtr.Zero) 
                { 
                    UnsafeNativeMethods.ReleaseDC(hwnd, hDC); 
                } 
            }
        }
    }

}
