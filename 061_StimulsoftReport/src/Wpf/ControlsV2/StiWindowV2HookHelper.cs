using System;
using System.Runtime.InteropServices;
using System.Windows;
using Stimulsoft.Base;
using RibbonWinApi = Stimulsoft.Controls.Wpf.ControlsV3.RibbonWinApi;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// The window procedure hook of the borderless V2 windows (RibbonWindow, StiRibbonWindowV2, StiWindowV2, StiWithoutTransparencyWindow):
    /// a maximized window fills the work area of its monitor instead of covering the taskbar (WM_GETMINMAXINFO), and
    /// keeps its minimum size; the borders of the windows move and size them themselves.
    /// </summary>
    internal static class StiWindowV2HookHelper
    {
        private const int WM_GETMINMAXINFO = 0x24;

        [System.Security.SecuritySafeCritical]
        internal static IntPtr WndProc(Window window, IntPtr hwnd, int msg, IntPtr lParam, ref bool handled)
        {
            if (msg != WM_GETMINMAXINFO) return IntPtr.Zero;

            var mmi = (RibbonWinApi.MINMAXINFO)Marshal.PtrToStructure(lParam, typeof(RibbonWinApi.MINMAXINFO));
            var monitor = RibbonWinApi.MonitorFromWindow(hwnd, RibbonWinApi.MONITOR_DEFAULTTONEAREST);
            if (monitor != IntPtr.Zero)
            {
                var info = new RibbonWinApi.MONITORINFO();
                RibbonWinApi.GetMonitorInfo(monitor, info);
                var rcWorkArea = info.rcWork;
                var rcMonitorArea = info.rcMonitor;

                mmi.ptMaxPosition.x = Math.Abs(rcWorkArea.Left - rcMonitorArea.Left);
                mmi.ptMaxPosition.y = Math.Abs(rcWorkArea.Top - rcMonitorArea.Top);
                mmi.ptMaxSize.x = Math.Abs(rcWorkArea.Right - rcWorkArea.Left);
                mmi.ptMaxSize.y = Math.Abs(rcWorkArea.Bottom - rcWorkArea.Top);
                mmi.ptMaxTrackSize.x = mmi.ptMaxSize.x;
                mmi.ptMaxTrackSize.y = mmi.ptMaxSize.y;
                mmi.ptMinTrackSize = new RibbonWinApi.POINT((int)(window.MinWidth * StiScale.X), (int)(window.MinHeight * StiScale.Y));
            }

            Marshal.StructureToPtr(mmi, lParam, true);
            handled = true;
            return IntPtr.Zero;
        }
    }
}
