using System;
using System.Security;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using Win32Api = Stimulsoft.Controls.Wpf.Win32;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// Contains helper functions to extend glass-frame on WPF window.
    /// </summary>
    [SecuritySafeCritical]
    public static class GlassHelper
    {
        #region Public static methods

        /// <summary>
        /// Extends the glass frame into client area.
        /// </summary>
        /// <param name="window">The Window should be inherited from System.Windows.Window class.</param>
        /// <param name="margin">Margins of the glass frame in device units.</param>
        /// <returns><c>true</c> on success.</returns>
        public static bool ExtendGlassFrame(Window window, Thickness margin)
        {
            // The handle is zero until the window has been shown, so calling this earlier throws.
            var hwnd = new WindowInteropHelper(window).Handle;

            if (hwnd == IntPtr.Zero)
            {
                throw new InvalidOperationException("The Window must be shown before extending glass.");
            }

            var hwndSource = HwndSource.FromHwnd(hwnd);

            // A transparent background lets the extended glass show through the area WPF draws.
            if (hwndSource != null && hwndSource.CompositionTarget != null)
            {
                hwndSource.CompositionTarget.BackgroundColor = Colors.Transparent;
            }

            var margins = new Win32Api.Margins(margin);

            // The call returns an HRESULT, where a negative value means failure, and this method
            // then returns false.
            if (Win32Api.DwmExtendFrameIntoClientArea(hwnd, ref margins) < 0)
            {
                return false;
            }

            return true;
        }

        #endregion Public static methods

        #region Public static properties

        /// <summary>
        /// Gets a value indicating whether the OS version does not support the glass frame.
        /// </summary>
        public static bool IsWindowsXPOrLess
        {
            get
            {
                return (Environment.OSVersion.Version.Major < 6 || (Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor >= 2));
            }
        }

        /// <summary>
        /// Applies to the whole process, because it is static.
        /// </summary>
        private static bool disableGlassEffect;
        /// <summary>
        /// Gets or sets a value indicating whether the glass effect is disabled.
        /// </summary>
        public static bool DisableGlassEffect
        {
            get { return disableGlassEffect; }
            set { disableGlassEffect = value; }
        }

        /// <summary>
        /// Gets a value indicating whether the glass composition is enabled.
        /// </summary>
        public static bool IsGlassEnabled
        {
            get
            {
                // The disable flag and OS version are checked first, so DWM is queried only when
                // both allow glass.
                return !disableGlassEffect && !IsWindowsXPOrLess && Win32Api.DwmIsCompositionEnabled();
            }
        }

        #endregion Public static properties
    }
}
