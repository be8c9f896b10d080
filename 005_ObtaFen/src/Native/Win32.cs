/*
 * Declares two user32 functions through P/Invoke. ClientToScreen rewrites the ref POINT in place
 * from client coordinates to screen coordinates, and MoveWindow sets a window's position and size.
 * POINT matches the native layout of two ints.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;

namespace ObtaFen.Native
{
    static class Win32
    {
        #region struct POINT
        public struct POINT
        {
            #region Fields
            public int X;
            public int Y;
            #endregion

            #region Ctor
            public POINT(int x, int y)
            {
                X = x;
                Y = y;
            }

            public POINT(Point pt)
            {
                // Convert.ToInt32 rounds a double to the nearest integer, with midpoints going to
                // even, so 2.5 becomes 2 and 3.5 becomes 4.
                X = Convert.ToInt32(pt.X);
                Y = Convert.ToInt32(pt.Y);
            }
            #endregion
        }
        #endregion

        #region Methods PInvoke
        [DllImport("user32.dll")]
        internal static extern bool ClientToScreen(IntPtr hWnd, ref Win32.POINT lpPoint);

        [DllImport("user32.dll")]
        internal static extern bool MoveWindow(IntPtr hWnd, int X, int Y, int nWidth, int nHeight, bool bRepaint);
        #endregion
    }
}
