using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using Stimulsoft.Base;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public class RibbonWindow : Window
    {
        #region Methods
        /// <summary>
        /// Applies the edge margin only when the window content is a RibbonWindowBorder; any other
        /// content is left untouched.
        /// </summary>
        private void UpdateWindowBorderMargin()
        {
            var ribbonBorder = this.Content as RibbonWindowBorder;

            if (ribbonBorder != null)
            {
                // When maximized on an OS whose major version is below 6, the border is pulled
                // outward on the left and right by the resize frame width. In every other case the
                // margin goes back to zero, so restoring the window undoes the offset.
                if (this.WindowState == WindowState.Maximized && Environment.OSVersion.Version.Major < 6)
                {
                    ribbonBorder.Margin = new Thickness(-SystemParameters.ResizeFrameVerticalBorderWidth, 0, -SystemParameters.ResizeFrameVerticalBorderWidth, 0);
                }
                else
                {
                    ribbonBorder.Margin = new Thickness(0);
                }
            }
        }
        #endregion

        #region Handlers

        /// <summary>
        /// Re-evaluates the margin whenever new content is assigned, so a border set after
        /// maximizing still gets the offset.
        /// </summary>
        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);
            UpdateWindowBorderMargin();
        }

        [System.Security.SecuritySafeCritical]
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            // The hook needs the native window handle, which exists only once the source is
            // initialized.
            var source = PresentationSource.FromVisual(this) as HwndSource;
            source.AddHook(WndProc);
        }

        [System.Security.SecuritySafeCritical]
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == 0x84) // WM_NCHITTEST
            {
                #region Determines the mouse position to Form

                // Cursor.Position is in screen pixels; PointFromScreen turns it into window
                // coordinates that can be compared with ActualWidth and ActualHeight.
                var point = this.PointFromScreen(
                    new Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y));

                #endregion

                // Width of the invisible resize band along each edge, scaled through
                // StiScaleUI.XXI.
                double sfw = StiScaleUI.XXI(3);

                #region Edges of the Form (for Resize)

                // Corners are tested before edges so a point lying in two bands gets a diagonal
                // resize. For example, with width 800 and sfw 3, the point (799, 1) matches the
                // top-right test before the right-edge test.
                if ((point.X < sfw) && (point.Y < sfw))
                {
                    // Setting handled makes WPF return this hit-test code to Windows instead of
                    // default processing.
                    handled = true;
                    return new IntPtr(13);
                }

                if ((point.X > (this.ActualWidth - sfw)) && (point.Y < sfw))
                {
                    handled = true;
                    return new IntPtr(14);
                }

                if ((point.X < sfw) && (point.Y > (this.ActualHeight - sfw)))
                {
                    handled = true;
                    return new IntPtr(16);
                }

                if ((point.X > (this.ActualWidth - sfw)) && (point.Y > (this.ActualHeight - sfw)))
                {
                    handled = true;
                    return new IntPtr(17);
                }

                if (point.X < sfw)
                {
                    handled = true;
                    return new IntPtr(10);
                }

                if (point.X > (this.ActualWidth - sfw))
                {
                    handled = true;
                    return new IntPtr(11);
                }

                if (point.Y < sfw)
                {
                    handled = true;
                    return new IntPtr(12);
                }

                if (point.Y > (this.ActualHeight - sfw))
                {
                    handled = true;
                    return new IntPtr(15);
                }

                #endregion

                #region TitleBar (Move)

                // Only a strip of the top band acts as a draggable caption: it excludes the
                // leftmost 150 units and the rightmost 135 units of the window, and its height is
                // sfw plus the system caption height.
                int rWidth = 135;

                var ribbonBorder = this.Content as Stimulsoft.Controls.Wpf.ControlsV3.RibbonWindowBorder;

                if ((point.Y < (sfw + SystemParameters.WindowCaptionHeight))
                    && ((point.X > 150) && (point.X < (this.ActualWidth - rWidth))))
                {
                    handled = true;
                    return new IntPtr(0x2);
                }

                #endregion
            }
            else if (msg == 0x24)
            {
                // lParam points to the native MINMAXINFO, which is copied into a managed struct
                // here and written back after editing.
                var minMaxInfo = (RibbonWinApi.MINMAXINFO)Marshal.PtrToStructure(lParam, typeof(RibbonWinApi.MINMAXINFO));
                IntPtr monitor = RibbonWinApi.MonitorFromWindow(hwnd, RibbonWinApi.MONITOR_DEFAULTTONEAREST);
                if (monitor != IntPtr.Zero)
                {
                    var monitorInfo = new RibbonWinApi.MONITORINFO();
                    RibbonWinApi.GetMonitorInfo(monitor, monitorInfo);
                    RibbonWinApi.RECT rcWorkArea = monitorInfo.rcWork;
                    RibbonWinApi.RECT rcMonitorArea = monitorInfo.rcMonitor;
                    // Places the maximized window at the work area's offset from the monitor
                    // corner. Its size becomes the work area, so areas outside the work area are
                    // not covered.
                    minMaxInfo.ptMaxPosition.x = Math.Abs(rcWorkArea.Left - rcMonitorArea.Left);
                    minMaxInfo.ptMaxPosition.y = Math.Abs(rcWorkArea.Top - rcMonitorArea.Top);
                    minMaxInfo.ptMaxSize.x = Math.Abs(rcWorkArea.Right - rcWorkArea.Left);
                    minMaxInfo.ptMaxSize.y = Math.Abs(rcWorkArea.Bottom - rcWorkArea.Top);
                    minMaxInfo.ptMaxTrackSize.x = minMaxInfo.ptMaxSize.x;
                    minMaxInfo.ptMaxTrackSize.y = minMaxInfo.ptMaxSize.y;
                    // Converts MinWidth and MinHeight into device pixels. For example, 300 at a
                    // scale of 1.5 gives 450.
                    minMaxInfo.ptMinTrackSize = new RibbonWinApi.POINT((int)(this.MinWidth * StiScaleUI.X), (int)(this.MinHeight * StiScaleUI.Y));
                }
                // The struct is written back even when no monitor is found, leaving the values
                // Windows supplied.
                Marshal.StructureToPtr(minMaxInfo, lParam, true);
                handled = true;
                return IntPtr.Zero;
            }
            // Other messages keep handled false, so WPF processes them normally.
            return IntPtr.Zero;
        }

        protected override void OnStateChanged(EventArgs e)
        {
            base.OnStateChanged(e);
            UpdateWindowBorderMargin();
        }
        #endregion

        #region Constructor
        public RibbonWindow()
            : base()
        {
            this.MinWidth = 300;
            this.MinHeight = 100;
            StiWpfV3ThemeHelper.InitTheme(this);
            this.UseLayoutRounding = true;
            // WPF permits AllowsTransparency only together with WindowStyle.None. Both are set
            // here, before the window is shown, so the custom border draws the whole frame.
            this.AllowsTransparency = true;
            this.WindowStyle = WindowStyle.None;
            this.Background = Brushes.Transparent;
        }
        #endregion
    }
}
