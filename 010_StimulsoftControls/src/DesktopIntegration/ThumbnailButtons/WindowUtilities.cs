/*
 * Geometry helpers that map client-area origins to screen coordinates and subtract them to measure
 * offsets.
 */
using System;
using System.Drawing;

namespace Stimulsoft.Controls.DesktopIntegration.ThumbnailButtons
{
    internal static class WindowUtilities
    {
        /// <summary>
        /// Both points are client origins, so the offset is relative to the parent's client area,
        /// not its frame; for example, child (130,250) minus parent (100,200) gives (30,50).
        /// </summary>
        public static Point GetParentOffsetOfChild(IntPtr hwnd, IntPtr hwndParent)
        {           
            POINT ptChild = new POINT(0,0); // convert top-left corner of child window to absolute screen coords
            UnsafeNativeMethods.ClientToScreen(hwnd, ref ptChild);
            POINT ptParent = new POINT(0, 0); // convert top-left corner of parent window to absolute screen coords
            UnsafeNativeMethods.ClientToScreen(hwndParent, ref ptParent);
            Point ptOffset = new Point(
                ptChild.X - ptParent.X,
                ptChild.Y - ptParent.Y);
            return ptOffset;
        }
        /// <summary>
        /// Example: window rect at (100,200) and client origin at (108,231) give (8,31), the left
        /// border and the top border plus title bar.
        /// </summary>
        public static Size GetNonClientArea(IntPtr hwnd)
        {
            POINT clientTopLeft = new POINT(0, 0);
            UnsafeNativeMethods.ClientToScreen(hwnd, ref clientTopLeft);
            RECT windowTopLeft = new RECT();
            UnsafeNativeMethods.GetWindowRect(hwnd, ref windowTopLeft);
            return new Size(clientTopLeft.X - windowTopLeft.left, clientTopLeft.Y - windowTopLeft.top);
        }
    }
}
