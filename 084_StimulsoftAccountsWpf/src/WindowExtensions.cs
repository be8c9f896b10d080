using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace Stimulsoft.Accounts.Wpf
{
    /// <summary>
    /// Window helpers of the accounts' windows.
    /// </summary>
    public static class WindowExtensions
    {
        #region Consts
        private const int GWL_STYLE = -16;
        private const int WS_MAXIMIZEBOX = 0x10000;
        private const int WS_MINIMIZEBOX = 0x20000;
        #endregion

        #region Methods.Native
        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hwnd, int index);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hwnd, int index, int value);
        #endregion

        #region Methods
        /// <summary>
        /// Takes the minimize and maximize buttons from the window's caption; the window must have its handle
        /// (callers run it on SourceInitialized).
        /// </summary>
        public static void HideMinimizeAndMaximizeButtons(this Window window)
        {
            var hwnd = new WindowInteropHelper(window).Handle;
            var style = GetWindowLong(hwnd, GWL_STYLE);

            SetWindowLong(hwnd, GWL_STYLE, style & ~WS_MAXIMIZEBOX & ~WS_MINIMIZEBOX);
        }
        #endregion
    }
}
