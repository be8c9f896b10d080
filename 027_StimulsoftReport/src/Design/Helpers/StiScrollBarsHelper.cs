/*
 * Reports which scroll bars a WinForms control currently shows by reading the native window style
 * bits instead of control properties.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;


namespace Stimulsoft.Report.Design.Helpers
{
    public sealed class StiScrollBarsHelper
    {
        public const int GWL_STYLE = (-16);
        public const int WS_VSCROLL = 0x00200000;
        public const int WS_HSCROLL = 0x00100000;


        #region Methods
        [DllImport("user32.dll", EntryPoint = "GetWindowLong", SetLastError = true)]
        public static extern int GetWindowLong(IntPtr hWnd, int nIndex);


        public static ScrollBars GetVisibleScrollbars(Control ctl)
        {
            // Reading Handle creates the window handle if it does not exist yet; GWL_STYLE selects
            // the style word, whose WS_HSCROLL and WS_VSCROLL bits mark the visible bars.
            int wnd = GetWindowLong(ctl.Handle, GWL_STYLE);

            bool horzVisible = (wnd & WS_HSCROLL) != 0;
            bool vertVisible = (wnd & WS_VSCROLL) != 0;

            if (horzVisible)
                return vertVisible ? ScrollBars.Both : ScrollBars.Horizontal;
            else
                return vertVisible ? ScrollBars.Vertical : ScrollBars.None;
        }
        #endregion
    }
}
