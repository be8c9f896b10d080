/*
 * Implements a borderless, transparent window that supplies its own resize and drag hit testing
 * and its own maximize geometry. OnSourceInitialized attaches the virtual WndProc, which
 * subclasses can override. WndProc answers WM_NCHITTEST with edge and corner codes when the window
 * is not maximized, and with a caption code in the top band outside the close-button rectangle. It
 * answers WM_GETMINMAXINFO by fitting the maximized window to the nearest monitor's work area and
 * by scaling MinWidth and MinHeight into the minimum tracking size. Every StateChanged event
 * copies RestoreBounds into RestoreBoundsInternal, which is exposed through
 * IStiRestoreBoundsWindow.
 */
#region Using directives
using System;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using Stimulsoft.Base;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Controls.Wpf;
using System.Security;
using System.Security.Permissions;
#endregion

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public class StiWindowV2 : Window, IStiRestoreBoundsWindow
    {
        #region Properties
        internal StiWindowBorderV2 WindowBorder
        {
            get;
            set;
        }
        #endregion

        #region Methods
        [SecuritySafeCritical]
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            var source = (HwndSource)PresentationSource.FromVisual(this);
            source.AddHook(WndProc);
        }

        /// <summary>
        /// Virtual so derived windows can add their own handling. It returns zero with handled left
        /// false for any message it does not take.
        /// </summary>
        [SecuritySafeCritical]
        protected virtual nint WndProc(nint hwnd, int msg, nint wParam, nint lParam, ref bool handled)
        {
            if (msg == 0x84) //WM_NCHITTEST
            {   
                var p = PointFromScreen(new Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y));
                var width = this.ActualWidth;

                // A maximized window offers no resize zones, so edge points fall through to the
                // caption test.
                if (this.WindowState != WindowState.Maximized)
                {
                    // Corners come first, using StiScaleUI.I4 as the zone thickness, so the corner
                    // codes win over the side codes.
                    if (p.X < StiScaleUI.I4 && p.Y < StiScaleUI.I4)
                    {
                        handled = true;
                        return (IntPtr)13;
                    }
                    else if (p.X > width - StiScaleUI.I4 && p.Y < StiScaleUI.I4)
                    {
                        handled = true;
                        return (IntPtr)14;
                    }
                    else
                    {
                        var height = this.ActualHeight;

                        if (p.X < StiScaleUI.I4 && p.Y > height - StiScaleUI.I4)
                        {
                            handled = true;
                            return (IntPtr)16;
                        }
                        else if (p.X > width - StiScaleUI.I4 && p.Y > height - StiScaleUI.I4)
                        {
                            handled = true;
                            return (IntPtr)17;
                        }
                        else if (p.X < 4)
                        {
                            handled = true;
                            return (IntPtr)10;
                        }
                        else if (p.X > width - StiScaleUI.I4)
                        {
                            handled = true;
                            return (IntPtr)11;
                        }
                        else if (p.Y < 4)
                        {
                            handled = true;
                            return (IntPtr)12;
                        }
                        else if (p.Y > height - StiScaleUI.I4)
                        {
                            handled = true;
                            return (IntPtr)15;
                        }
                    }
                }

                // Any point in the top 65 units that has not matched a resize zone becomes
                // caption. This includes points near the edges of a maximized window.
                if (p.Y < 65)
                {
                    // Uses ActualWidth so the rectangle follows the rendered right edge in every
                    // window state.
                    Rect closeButtonRect = new Rect(width - 46, 1, 45, 30);

                    // With ActualWidth 800 the excluded rectangle spans x 754 to 799 and y 1 to
                    // 31. A point at (770, 10) is therefore left unhandled, so the close button
                    // still receives the click.
                    if (!closeButtonRect.Contains(p))
                    {
                        handled = true;
                        return (IntPtr)2;
                    }
                }
            }
            else if (msg == 0x0024) //WM_GETMINMAXINFO
            {
                // lParam points to the MINMAXINFO structure Windows supplies. It is read here,
                // edited, and written back at the end.
                RibbonWinApi.MINMAXINFO mmi = (RibbonWinApi.MINMAXINFO)Marshal.PtrToStructure(lParam, typeof(RibbonWinApi.MINMAXINFO));
                // MONITOR_DEFAULTTONEAREST picks the monitor the window mostly covers, so
                // maximizing fits whichever screen it is on.
                IntPtr monitor = RibbonWinApi.MonitorFromWindow(hwnd, RibbonWinApi.MONITOR_DEFAULTTONEAREST);

                if (monitor != IntPtr.Zero)
                {
                    RibbonWinApi.MONITORINFO monitorInfo = new RibbonWinApi.MONITORINFO();
                    RibbonWinApi.GetMonitorInfo(monitor, monitorInfo);
                    RibbonWinApi.RECT rcWorkArea = monitorInfo.rcWork;
                    RibbonWinApi.RECT rcMonitorArea = monitorInfo.rcMonitor;

                    // ptMaxPosition is relative to the monitor, so it is the work area's offset
                    // from the monitor edge. On a 1920x1080 monitor with a 40-pixel taskbar at the
                    // bottom, the position is (0, 0) and the size is 1920x1040, keeping the
                    // taskbar visible.
                    mmi.ptMaxPosition.x = Math.Abs(rcWorkArea.Left - rcMonitorArea.Left);
                    mmi.ptMaxPosition.y = Math.Abs(rcWorkArea.Top - rcMonitorArea.Top);
                    mmi.ptMaxSize.x = Math.Abs(rcWorkArea.Right - rcWorkArea.Left);
                    mmi.ptMaxSize.y = Math.Abs(rcWorkArea.Bottom - rcWorkArea.Top);
                    mmi.ptMaxTrackSize.x = mmi.ptMaxSize.x;
                    mmi.ptMaxTrackSize.y = mmi.ptMaxSize.y;
                    // Converts the minimum size into device pixels. For example, MinWidth 200 at a
                    // scale of 1.5 gives 300.
                    mmi.ptMinTrackSize = new RibbonWinApi.POINT((int)(this.MinWidth * +StiScaleUI.X), (int)(this.MinHeight * StiScaleUI.Y));
                }

                // The structure is written back even when no monitor was found, in which case it
                // is unchanged, and the message is marked handled.
                Marshal.StructureToPtr(mmi, lParam, true);
                handled = true;
                return IntPtr.Zero;
            }

            return IntPtr.Zero;
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Captures RestoreBounds on every state change, so the last normal-state bounds remain
        /// available through the interface.
        /// </summary>
        private void This_StateChanged(object sender, EventArgs e)
        {
            RestoreBoundsInternal = this.RestoreBounds;
        }
        #endregion

        #region IStiWindow
        /// <summary>
        /// Stays Rect.Empty until the first StateChanged event.
        /// </summary>
        public Rect RestoreBoundsInternal { get; private set; } = Rect.Empty;
        #endregion

        #region Methods
        public StiWindowV2()
        {
            StiWpfV3ThemeHelper.InitTheme(this);

            // These minimums also feed the minimum tracking size reported under WM_GETMINMAXINFO.
            this.MinWidth = 200;
            this.MinHeight = 200;

            this.UseLayoutRounding = true;
            this.AllowsTransparency = true;
            this.WindowStyle = WindowStyle.None;
            this.Background = System.Windows.Media.Brushes.Transparent;
            this.StateChanged += This_StateChanged;
        }
        #endregion
    }
}
