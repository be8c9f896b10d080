/*
 * A borderless, transparent WPF window whose ribbon border supplies the visible frame, with a
 * Win32 message hook that provides resizing, dragging and maximize bounds.
 * UpdateWindowBorderMargin sets the border thickness and shows either the maximize or the restore
 * button for the current state. It runs when the ribbon border is assigned, when the content
 * changes, when the window state changes and once on load. OnSourceInitialized attaches WndProc to
 * the window's HwndSource. For WM_NCHITTEST, WndProc returns resize edge and corner codes when the
 * window is not maximized, and the caption code over empty parts of the title and tab header rows,
 * so the system performs the drag or resize. For WM_GETMINMAXINFO, it fits the maximized window to
 * the nearest monitor's work area and enforces a minimum tracking size derived from MinWidth and
 * MinHeight.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using Stimulsoft.Base;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public class StiRibbonWindowV2 : Window
    {
        private StiRibbonAppWindowBorder ribbonBorder = null;
        /// <summary>
        /// The setter refreshes the frame at once, so assigning the border applies the current
        /// window state immediately.
        /// </summary>
        internal StiRibbonAppWindowBorder RibbonBorder
        {
            get
            {
                return this.ribbonBorder;
            }
            set
            {
                this.ribbonBorder = value;
                UpdateWindowBorderMargin();
            }
        }

        private void UpdateWindowBorderMargin()
        {
            if (RibbonBorder != null)
            {
                // A maximized window gets no border and shows the restore button instead of the
                // maximize button. Any other state gets a one-unit border and the maximize button.
                if (this.WindowState == WindowState.Maximized)
                {
                    RibbonBorder.BorderThickness = new Thickness(0);
                    RibbonBorder.ShowMinimizeToWindow = Visibility.Visible;
                    RibbonBorder.ShowMaximize = Visibility.Collapsed;
                }
                else
                {
                    ribbonBorder.BorderThickness = StiWpfV3Helper.Thickness1111;
                    ribbonBorder.ShowMinimizeToWindow = Visibility.Collapsed;
                    ribbonBorder.ShowMaximize = Visibility.Visible;
                };

                // The border also receives the state, so it can adjust its own margin.
                RibbonBorder.UpdateWindowBorderMargin(WindowState);
            }
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // The handler detaches itself, so this refresh runs only on the first Loaded event.
            Loaded -= This_Loaded;

            UpdateWindowBorderMargin();
        }

        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);
            UpdateWindowBorderMargin();
        }

        [SecuritySafeCritical]
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            // The hook is added here because the HwndSource exists only once the window's source
            // is initialized.
            HwndSource hsc = PresentationSource.FromVisual(this) as HwndSource;
            hsc.AddHook(new HwndSourceHook(WndProc));
        }

        [SecuritySafeCritical]
        protected virtual IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == 0x84)
            { // WM_NCHITTEST

                // The cursor's screen position comes from Windows Forms and is converted into
                // window coordinates for the comparisons below.
                var cursorPoint = this.PointFromScreen(new Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y));
                double width = this.ActualWidth;

                // A maximized window offers no resize zones, so only the caption tests below
                // apply.
                if (WindowState != WindowState.Maximized)
                {
                    // top-left corner
                    if (cursorPoint.X < StiScaleUI.I4 && cursorPoint.Y < StiScaleUI.I4)
                    {
                        handled = true;
                        // The Win32 hit-test codes returned here and below follow the labels
                        // above: 13 to 17 for corners and the bottom edge, 10 to 12 for the left,
                        // right and top edges.
                        return new IntPtr(13);
                    }

                    // top-right corner
                    if (cursorPoint.X > width - StiScaleUI.I4 && cursorPoint.Y < StiScaleUI.I4)
                    {
                        handled = true;
                        return new IntPtr(14);
                    }

                    double height = this.ActualHeight;

                    // bottom-left corner
                    if (cursorPoint.X < StiScaleUI.I4 && cursorPoint.Y > height - StiScaleUI.I4)
                    {
                        handled = true;
                        return new IntPtr(16);
                    }

                    // bottom-right corner
                    if (cursorPoint.X > width - StiScaleUI.I4 && cursorPoint.Y > height - StiScaleUI.I4)
                    {
                        handled = true;
                        return new IntPtr(17);
                    }

                    // left border
                    if (cursorPoint.X < 4)
                    {
                        handled = true;
                        return new IntPtr(10);
                    }

                    // right border
                    if (cursorPoint.X > width - StiScaleUI.I4)
                    {
                        handled = true;
                        return new IntPtr(11);
                    }

                    // top border
                    if (cursorPoint.Y < 4)
                    {
                        handled = true;
                        return new IntPtr(12);
                    }

                    // bottom border
                    if (cursorPoint.Y > height - StiScaleUI.I4)
                    {
                        handled = true;
                        return new IntPtr(15);
                    }
                }

                // caption bar
                if (RibbonBorder != null)
                {
                    // The top 36 units are treated as the caption row.
                    if (cursorPoint.Y < 36)
                    {
                        int quickAccessMinWidth = 20;

                        if (RibbonBorder.QuickToolBar != null)
                        {
                            // Points over the quick access toolbar, which starts at x 20, return
                            // zero without setting handled. Normal processing then applies, so its
                            // buttons stay clickable.
                            if (cursorPoint.X > quickAccessMinWidth & cursorPoint.X < (quickAccessMinWidth + RibbonBorder.QuickToolBar.ActualWidth))
                                return IntPtr.Zero;
                        }

                        // The caption buttons, plus the account panel when present, are excluded
                        // on the right. Example: width 1000, buttons 140 and account 60 make only
                        // X below 796 draggable.
                        var reservedAreaWidth = RibbonBorder.panelButtons.ActualWidth;
                        if (RibbonBorder.AccountPanel != null)
                            reservedAreaWidth += RibbonBorder.AccountPanel.ActualWidth;

                        if (cursorPoint.X < width - reservedAreaWidth - 4)
                        {
                            handled = true;
                            // Code 2 is the Win32 caption hit, which lets the system move the
                            // window.
                            return new IntPtr(2);
                        }
                    }
                    else if (RibbonBorder.TabControl.ShowHeader == Visibility.Visible && cursorPoint.Y < 30 + StiScaleUI.I23 && RibbonBorder.TabControl.headerPanel != null)
                    {
                        // A region in the top-right corner of the header row, StiScaleUI.I56 wide
                        // and above y 42, is left to normal processing.
                        var isHeaderMenuArea = cursorPoint.Y < 42 && cursorPoint.X > this.ActualWidth - StiScaleUI.I56;
                        if (isHeaderMenuArea)
                        {
                            return new IntPtr();
                        }

                        int actionButttonMinWidth = 0;
                        // The empty strip to the right of the tab headers is draggable. With
                        // actionButttonMinWidth at 0 it reaches the window's right edge.
                        var headerPanelWidth = RibbonBorder.TabControl.headerPanel.ActualWidth + RibbonBorder.TabControl.Padding.Left;
                        if (cursorPoint.X > headerPanelWidth && cursorPoint.X < width - actionButttonMinWidth)
                        {
                            handled = true;
                            return new IntPtr(2);
                        }
                    }
                }
            }
            else if (msg == 0x0024)
            {
                /* WM_GETMINMAXINFO */
                RibbonWinApi.MINMAXINFO minMaxInfo = (RibbonWinApi.MINMAXINFO)Marshal.PtrToStructure(lParam, typeof(RibbonWinApi.MINMAXINFO));

                // This flag makes MonitorFromWindow return the nearest monitor even when the
                // window is off-screen.
                const uint MONITOR_DEFAULTTONEAREST = 0x00000002;

                var currentMonitorHandle = RibbonWinApi.MonitorFromWindow(hwnd, MONITOR_DEFAULTTONEAREST);

                if (currentMonitorHandle != IntPtr.Zero)
                {
                    var monitorInfo = new RibbonWinApi.MONITORINFO();
                    RibbonWinApi.GetMonitorInfo(currentMonitorHandle, monitorInfo);

                    var rcWorkArea = monitorInfo.rcWork;
                    var rcMonitorArea = monitorInfo.rcMonitor;

                    // The maximized position is the work area's offset within the monitor. For
                    // example, a 40-pixel taskbar on the left gives x 40, and the size is the work
                    // area's width and height.
                    minMaxInfo.ptMaxPosition.x = Math.Abs(rcWorkArea.Left - rcMonitorArea.Left);
                    minMaxInfo.ptMaxPosition.y = Math.Abs(rcWorkArea.Top - rcMonitorArea.Top);
                    minMaxInfo.ptMaxSize.x = Math.Abs(rcWorkArea.Right - rcWorkArea.Left);
                    minMaxInfo.ptMaxSize.y = Math.Abs(rcWorkArea.Bottom - rcWorkArea.Top);

                    // The largest tracking size equals the maximized size, so the window cannot be
                    // dragged larger than the work area.
                    minMaxInfo.ptMaxTrackSize.x = minMaxInfo.ptMaxSize.x;
                    minMaxInfo.ptMaxTrackSize.y = minMaxInfo.ptMaxSize.y;
                    // MinWidth and MinHeight are multiplied by StiScaleUI.X and StiScaleUI.Y and
                    // truncated. For example, 500 with a factor of 1.5 gives 750.
                    minMaxInfo.ptMinTrackSize = new RibbonWinApi.POINT(
                        (int)(this.MinWidth * StiScaleUI.X),
                        (int)(this.MinHeight * StiScaleUI.Y));
                }

                // The edited structure is copied back into the buffer the system passed in lParam.
                // Without this, the changes would have no effect.
                Marshal.StructureToPtr(minMaxInfo, lParam, true);

                handled = true;
                return IntPtr.Zero;
            }

            // Any message not handled above leaves handled false, so normal window processing
            // continues.
            return IntPtr.Zero;
        }

        protected override void OnStateChanged(EventArgs e)
        {
            base.OnStateChanged(e);
            // Changing between maximized and normal swaps the border thickness and the visible
            // caption buttons.
            UpdateWindowBorderMargin();
        }

        public StiRibbonWindowV2()
        {
            StiWpfV3ThemeHelper.InitTheme(this);
            MinWidth = 500;
            MinHeight = 500;
            UseLayoutRounding = true;
            // WPF allows transparency only together with WindowStyle.None, and the ribbon border
            // then draws the whole frame.
            AllowsTransparency = true;
            WindowStyle = WindowStyle.None;
            Background = Brushes.Transparent;
            this.Loaded += This_Loaded;
        }
    }
}
