/*
 * Declares P/Invoke entry points into the Windows DWM, GDI and kernel libraries, plus the margins
 * struct that the DWM frame call takes by reference.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows;

namespace Stimulsoft.Controls.Wpf
{
    [SecuritySafeCritical]
    public static class Win32
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct Margins
        {
            /// <summary>
            /// The casts truncate toward zero, so a Thickness side of 4.7 gives 4.
            /// </summary>
            public Margins(Thickness thickness)
            {
                Left = (int) thickness.Left;
                Right = (int) thickness.Right;
                Top = (int) thickness.Top;
                Bottom = (int) thickness.Bottom;
            }

            public int Left;
            public int Right;
            public int Top;
            public int Bottom;
        }

        [DllImport("dwmapi.dll")]
        public static extern int DwmExtendFrameIntoClientArea(IntPtr hwnd, ref Margins margins);

        /// <summary>
        /// With PreserveSig off, a failing HRESULT is thrown as an exception and the native out
        /// flag becomes the return value.
        /// </summary>
        [DllImport("dwmapi.dll", PreserveSig = false)]
        public static extern bool DwmIsCompositionEnabled();

        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        [DllImport("kernel32.dll")]
        public static extern bool Beep(int freq, int duration);
    }
}
