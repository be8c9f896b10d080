using System;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    public partial class StiWithoutTransparencyWindow
    {
        /// <summary>
        /// The hook that OnSourceInitialized adds: keeps the maximized window within its monitor's work area.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            return StiWindowV2HookHelper.WndProc(this, hwnd, msg, lParam, ref handled);
        }
    }
}
