/*
 * Makes a borderless, transparent WPF window behave like a normal resizable, draggable window by
 * hooking its Win32 message procedure once the native handle exists. WndProc answers hit tests so
 * that edges, corners and parts of the ribbon header act as resize borders or caption. It also
 * turns non-client clicks over ribbon tab groups into group selection, and fits the maximized size
 * to the monitor's work area. The RibbonBorder object is shared by these paths, and it is restyled
 * on load, on content change and on state change so that maximized and normal layouts get
 * different borders and buttons.
 */
namespace Stimulsoft.Report.Wpf
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Windows;
    using System.Windows.Interop;
    using System.Windows.Media;

    #region StiCustomWindow

    [DesignTimeVisible(false)]
    public class CloudV2Window : Window
    {
        #region Properties
        /// <summary>
        /// Set from outside this class; while it is null, the state styling and the ribbon-specific
        /// hit tests are skipped.
        /// </summary>
        internal RibbonWindowBorderV2 RibbonBorder { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Maximized drops the 1-unit border, makes ShowMinimizeToWindow visible instead of
        /// ShowMaximize, and lifts the button panel by 3 units; normal state restores the 1-unit
        /// border, zero margin and the maximize button.
        /// </summary>
        private void UpdateWindowBorderMargin()
        {
            if (this.RibbonBorder != null)
            {
                if (this.WindowState == WindowState.Maximized)
                {
                    this.RibbonBorder.BorderThickness = new Thickness(0);
                    
                    this.RibbonBorder.ShowMinimizeToWindow = Visibility.Visible;
                    this.RibbonBorder.ShowMaximize = Visibility.Collapsed;

                    this.RibbonBorder.PanelButtonsMargin = new Thickness(0, -3, 0, 0);
                }
                else
                {
                    this.RibbonBorder.BorderThickness = new Thickness(1);

                    this.RibbonBorder.ShowMinimizeToWindow = Visibility.Collapsed;
                    this.RibbonBorder.ShowMaximize = Visibility.Visible;

                    this.RibbonBorder.PanelButtonsMargin = new Thickness(0);
                }
            }
        }

        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes first so the styling runs only for the first Loaded event, covering a
            // window that starts maximized before any state change fires.
            this.Loaded -= this.WindowLoaded;

            this.UpdateWindowBorderMargin();
        }

        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);

            // Reapplies the state-dependent styling after every content replacement, as well as on
            // load and state change.
            this.UpdateWindowBorderMargin();
        }

        [SecuritySafeCritical]
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            // The hook is added here because the HwndSource exists only after the native window
            // has been created.
            var wnd = PresentationSource.FromVisual(this) as HwndSource;
            wnd.AddHook(this.WndProc);
        }

        [SecuritySafeCritical]
        protected virtual IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // A non-client click whose X falls within a visible, enabled tab group's span selects
            // that group and is marked handled, so default non-client processing is skipped.
            if (msg == 161 /*WM_NCLBUTTONDOWN*/)
            {
                if (this.RibbonBorder == null) return IntPtr.Zero;

                var tabControl = this.RibbonBorder.TabControl;
                if (tabControl != null)
                {
                    // The low word of lParam is the screen X as a signed 16-bit value, and the
                    // cast keeps negative coordinates on monitors left of the primary one.
                    // Mapping from screen pixels gives X within the window; Y is not checked.
                    int x = (int)this.PointFromScreen(new Point((short)(lParam.ToInt64() & 0xFFFF), (short)((lParam.ToInt64() >> 16) & 0xFFFF))).X;
                    for (int i = 0; i < tabControl.Items.Count; i++)
                    {
                        if (tabControl.Items[i] is CloudRibbonTabItemGroup group &&
                            group.Visibility == Visibility.Visible && group.IsEnabled)
                        {
                            // Gives the group's left edge in window coordinates; the width is
                            // truncated, so a group at X 120 with ActualWidth 80.6 matches X from
                            // 120 to 200.
                            Point pt = group.TransformToAncestor(this).Transform(new Point(0, 0));
                            if (x >= pt.X && x <= pt.X + (int)group.ActualWidth)
                            {
                                group.SelectGroup();

                                handled = true;
                                return IntPtr.Zero;
                            }
                        }
                    }
                }
            }
            else if (msg == 132 /*WM_NCHITTEST*/)
            {

                // The cursor is read from Cursor.Position rather than lParam and mapped into
                // window coordinates. The resize bands are tested only when the window is not
                // maximized, so a maximized window has no resize edges.
                var cursorPosition = this.PointFromScreen(new Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y));
                var width = this.ActualWidth;
                if (this.WindowState != WindowState.Maximized)
                {
                    // Top-left Corner
                    if (cursorPosition.X < 4 && cursorPosition.Y < 4)
                    {
                        handled = true;
                        return new IntPtr(13); //HTTOPLEFT
                    }
                    // Top-right Corner
                    if (cursorPosition.X > width - 4 && cursorPosition.Y < 4)
                    {
                        handled = true;
                        return new IntPtr(14); //HTTOPRIGHT
                    }
                    var height = this.ActualHeight;
                    // Bottom-left Corner
                    if (cursorPosition.X < 4 && cursorPosition.Y > height - 4)
                    {
                        handled = true;
                        return new IntPtr(16); //HTBOTTOMLEFT
                    }
                    // Bottom-right Corner
                    if (cursorPosition.X > width - 4 && cursorPosition.Y > height - 4)
                    {
                        handled = true;
                        return new IntPtr(17); //HTBOTTOMRIGHT
                    }
                    // Left border
                    if (cursorPosition.X < 4)
                    {
                        handled = true;
                        return new IntPtr(10); //HTLEFT
                    }
                    // Right border
                    if (cursorPosition.X > width - 4)
                    {
                        handled = true;
                        return new IntPtr(11); //HTRIGHT
                    }
                    // Top border
                    if (cursorPosition.Y < 4)
                    {
                        handled = true;
                        return new IntPtr(12); //HTTOP
                    }
                    // Bottom border
                    if (cursorPosition.Y > height - 4)
                    {
                        handled = true;
                        return new IntPtr(15); //HTBOTTOM
                    }
                }
                // Returning zero without setting handled leaves a point to WPF, so controls under
                // it still receive input.
                if (this.RibbonBorder != null)
                {
                    // In the top 28 units, everything left of the button panel minus 4 is caption
                    // except the quick toolbar span starting at X 20. For example, with width 1000
                    // and a 120-wide panel, caption covers X below 876 outside that span.
                    if (cursorPosition.Y < 28)
                    {
                        var margin = 20;
                        var quickToolBarActualWidth = 0.0;
                        if (this.RibbonBorder.QuickToolBar != null)
                        {
                            quickToolBarActualWidth = this.RibbonBorder.QuickToolBar.ActualWidth;
                        }

                        if (cursorPosition.X > margin && cursorPosition.X < margin + quickToolBarActualWidth)
                        {
                            return IntPtr.Zero;
                        }
                        if (cursorPosition.X < width - this.RibbonBorder.panelButtons.ActualWidth - 4)
                        {
                            handled = true;
                            return new IntPtr(2); //HTCAPTION
                        }
                    }
                    else if (cursorPosition.Y < 53)
                    {
                        // Between 28 and 53 units, the strip right of the tab headers acts as
                        // caption; for example, a 300-wide header panel with left padding 10 gives
                        // caption for X above 310. Points within RightPanelWidth of the right edge
                        // at Y 30 or more are left to WPF.
                        if (this.RibbonBorder.TabControl.headerPanel != null)
                        {
                            if (cursorPosition.Y >= 30 && cursorPosition.Y < 58)
                            {
                                if (cursorPosition.X > this.ActualWidth - this.RibbonBorder.RightPanelWidth)
                                {
                                    return IntPtr.Zero;
                                }
                            }

                            var pageSetupActualWidth = 0.0;
                            var headerPanellActualWidth = this.RibbonBorder.TabControl.headerPanel.ActualWidth + this.RibbonBorder.TabControl.Padding.Left;
                            if (cursorPosition.X > headerPanellActualWidth && cursorPosition.X < width - pageSetupActualWidth)
                            {
                                handled = true;
                                return new IntPtr(2); //HTCAPTION
                            }
                        }
                    }
                }
            }
            else if (msg == 0x0024) // WM_GETMINMAXINFO
            {
                // The structure is copied out, edited and written back at the end, so the
                // maximized position and size match the monitor's work area. For example, a
                // 1920×1080 monitor whose work area ends at 1040 gives position (0,0) and size
                // 1920×1040.
                RibbonWinApi.MINMAXINFO mmi = (RibbonWinApi.MINMAXINFO)Marshal.PtrToStructure(lParam, typeof(RibbonWinApi.MINMAXINFO));
                IntPtr monitor = RibbonWinApi.MonitorFromWindow(hwnd, 0x00000002);
                if (monitor != IntPtr.Zero)
                {
                    RibbonWinApi.MONITORINFO monitorInfo = new RibbonWinApi.MONITORINFO();
                    RibbonWinApi.GetMonitorInfo(monitor, monitorInfo);
                    RibbonWinApi.RECT rcWorkArea = monitorInfo.rcWork;
                    RibbonWinApi.RECT rcMonitorArea = monitorInfo.rcMonitor;
                    mmi.ptMaxPosition.x = Math.Abs(rcWorkArea.Left - rcMonitorArea.Left);
                    mmi.ptMaxPosition.y = Math.Abs(rcWorkArea.Top - rcMonitorArea.Top);
                    mmi.ptMaxSize.x = Math.Abs(rcWorkArea.Right - rcWorkArea.Left);
                    mmi.ptMaxSize.y = Math.Abs(rcWorkArea.Bottom - rcWorkArea.Top);
                    mmi.ptMaxTrackSize.x = mmi.ptMaxSize.x;
                    mmi.ptMaxTrackSize.y = mmi.ptMaxSize.y;
                    // The minimum track size is MinWidth and MinHeight scaled by the StiScale
                    // factors, so 500 at a scale of 1.5 becomes 750 pixels.
                    mmi.ptMinTrackSize = new RibbonWinApi.POINT((int)(this.MinWidth * Stimulsoft.Base.StiScale.X), (int)(this.MinHeight * Stimulsoft.Base.StiScale.Y));
                }
                // Written back even when no monitor was found, in which case the values are
                // unchanged.
                Marshal.StructureToPtr(mmi, lParam, true);
                handled = true;
                return IntPtr.Zero;
            }
            return IntPtr.Zero;
        }

        protected override void OnStateChanged(EventArgs e)
        {
            base.OnStateChanged(e);

            // Restyles the ribbon border after each maximize or restore.
            this.UpdateWindowBorderMargin();
        }
        #endregion

        #region Constructor
        public CloudV2Window() : base()
        {
            // In the designer the window keeps its defaults, so no theme, size limits or hook
            // subscription are applied.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiThemesHelper.SmartLoadOffice2013Theme(this);

            this.MinWidth = 500;
            this.MinHeight = 500;

            this.UseLayoutRounding = true;

            // WPF accepts AllowsTransparency only together with WindowStyle.None, so the window
            // has no system frame; WndProc supplies the resize and drag behavior instead.
            this.AllowsTransparency = true;
            this.WindowStyle = WindowStyle.None;
            this.Background = Brushes.White;

            this.Loaded += this.WindowLoaded;
        }
        #endregion
    }

    #endregion
}
