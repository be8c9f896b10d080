/*
 * Switches the current process's DPI awareness mode through Windows APIs, trying the newest call
 * first and falling back to older ones. Each public method walks a chain:
 * SetProcessDpiAwarenessContext (user32), then SetProcessDpiAwareness (shcore), then
 * SetProcessDPIAware where an aware mode is wanted. The first step that succeeds ends the chain.
 */
using System;
using System.Runtime.InteropServices;

namespace Stimulsoft.Report.Win
{
    public static class StiDpiAwarenessHelper
    {
        private enum ProcessDpiAwareness
        {
            DpiUnaware = 0,
            SystemDpiAware = 1,
            PerMonitorDpiAware = 2
        }

        /// <summary>
        /// These negative handles are the predefined DPI_AWARENESS_CONTEXT values that
        /// SetProcessDpiAwarenessContext accepts; -4 (per-monitor v2) is the most capable of them.
        /// </summary>
        private static readonly IntPtr dpiAwarenessContextUnaware = new IntPtr(-1);
        private static readonly IntPtr dpiAwarenessContextSystemAware = new IntPtr(-2);
        private static readonly IntPtr dpiAwarenessContextPerMonitorAware = new IntPtr(-3);
        private static readonly IntPtr dpiAwarenessContextPerMonitorAwareV2 = new IntPtr(-4);


        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool SetProcessDpiAwarenessContext(IntPtr value);

        [DllImport("shcore.dll")]
        private static extern int SetProcessDpiAwareness(ProcessDpiAwareness value);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool SetProcessDPIAware();


        public static void SetDpiUnaware()
        {
            if (TrySetProcessDpiAwarenessContext(dpiAwarenessContextUnaware))
                return;

            // There is no SetProcessDPIAware fallback here, because that call can only make the
            // process aware, never unaware.
            TrySetProcessDpiAwareness(ProcessDpiAwareness.DpiUnaware);
        }

        public static void SetSystemDpiAware()
        {
            if (TrySetProcessDpiAwarenessContext(dpiAwarenessContextSystemAware))
                return;

            if (TrySetProcessDpiAwareness(ProcessDpiAwareness.SystemDpiAware))
                return;

            SetProcessDPIAware();
        }

        public static void SetPerMonitorDpiAware()
        {
            // This uses the same chain as the v2 method, so per-monitor v2 is tried before plain
            // per-monitor.
            SetPerMonitorDpiAwareV2();
        }

        public static void SetPerMonitorDpiAwareV2()
        {
            if (TrySetProcessDpiAwarenessContext(dpiAwarenessContextPerMonitorAwareV2))
                return;

            if (TrySetProcessDpiAwarenessContext(dpiAwarenessContextPerMonitorAware))
                return;

            if (TrySetProcessDpiAwareness(ProcessDpiAwareness.PerMonitorDpiAware))
                return;

            // For previous version of Windows
            SetProcessDPIAware();
        }

        private static bool TrySetProcessDpiAwareness(ProcessDpiAwareness value)
        {
            try
            {
                // The shcore call returns an HRESULT, and only 0 (S_OK) counts as success.
                return SetProcessDpiAwareness(value) == 0;
            }
            catch
            {
                return false;
            }
        }

        private static bool TrySetProcessDpiAwarenessContext(IntPtr value)
        {
            try
            {
                return SetProcessDpiAwarenessContext(value);
            }
            catch
            {
                // On an older Windows without this DLL or export the call throws. Returning false
                // lets the caller drop to its next fallback.
                return false;
            }
        }
    }
}
