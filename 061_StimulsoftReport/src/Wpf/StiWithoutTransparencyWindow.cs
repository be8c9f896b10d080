/*
 * A borderless WPF window takes over dragging, edge resizing and maximize bounds by hooking its
 * own Win32 message procedure once its HwndSource exists. WndProc turns the cursor position into
 * 4-pixel resize bands when the window is not maximized, and into a 28-pixel top strip that
 * returns 2 except over the right-hand header buttons. For the message that carries MINMAXINFO, it
 * limits the maximized size to the monitor work area and applies a scaled minimum size.
 * UpdateWindowBorderMargin keeps a StiWithoutTransparencyWindowBorder content in step with the
 * window state, and it runs on first load, on content change and on state change.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Shell;
using Stimulsoft.Base;
using Forms = System.Windows.Forms;

namespace Stimulsoft.Report.Wpf
{
    [DesignTimeVisible(false)]
    public class StiWithoutTransparencyWindow : Window
    {
        #region Methods
        /// <summary>
        /// This only acts when Content is a StiWithoutTransparencyWindowBorder. When maximized, the
        /// 1-pixel border is removed and MinimizeToWindow is shown instead of Maximize; in any
        /// other state it is the reverse.
        /// </summary>
        private void UpdateWindowBorderMargin()
        {
            var ctrl = Content as StiWithoutTransparencyWindowBorder;
            if (ctrl != null)
            {
                if (WindowState == WindowState.Maximized)
                {
                    ctrl.BorderThickness = new Thickness(0);
                    ctrl.ShowMinimizeToWindow = Visibility.Visible;
                    ctrl.ShowMaximize = Visibility.Collapsed;
                }
                else
                {
                    ctrl.BorderThickness = new Thickness(1);
                    ctrl.ShowMinimizeToWindow = Visibility.Collapsed;
                    ctrl.ShowMaximize = Visibility.Visible;
                }
            }
        }
        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            // The handler unsubscribes so the one-time sync runs only on the first Loaded event,
            // and later changes arrive through OnContentChanged and OnStateChanged.
            Loaded -= WindowLoaded;
            UpdateWindowBorderMargin();
        }

        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);
            UpdateWindowBorderMargin();
        }


        [SecuritySafeCritical()]
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            // The hook needs the window's HwndSource, which exists only after source
            // initialization, so it is attached here and not in the constructor.
            var source = PresentationSource.FromVisual(this) as HwndSource;
            source.AddHook(WndProc);
        }

        [SecuritySafeCritical()]
        protected virtual IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == 132)
            {
                // The cursor's screen position is converted into window coordinates, and returning
                // a code with handled set replaces the default result.
                var posPt = PointFromScreen(new Point(Forms.Cursor.Position.X, Forms.Cursor.Position.Y));
                var width = ActualWidth;

                // Corners are tested before edges, so in a 600x400 window the point (2, 398)
                // matches bottom-left and returns 16 rather than the left-edge 10.
                if (WindowState != WindowState.Maximized)
                {
                    if (posPt.X < 4 && posPt.Y < 4)
                    {
                        handled = true;
                        return new IntPtr(13);
                    }
                    else if (posPt.X > width - 4 && posPt.Y < 4)
                    {
                        handled = true;
                        return new IntPtr(14);
                    }

                    var height = ActualHeight;
                    if (posPt.X < 4 && posPt.Y > height - 4)
                    {
                        handled = true;
                        return new IntPtr(16);
                    }
                    else if (posPt.X > width - 4 && posPt.Y > height - 4)
                    {
                        handled = true;
                        return new IntPtr(17);
                    }
                    else if (posPt.X < 4)
                    {
                        handled = true;
                        return new IntPtr(10);
                    }
                    else if (posPt.X > width - 4)
                    {
                        handled = true;
                        return new IntPtr(11);
                    }
                    else if (posPt.Y < 4)
                    {
                        handled = true;
                        return new IntPtr(12);
                    }
                    else if (posPt.Y > height - 4)
                    {
                        handled = true;
                        return new IntPtr(15);
                    }
                }

                var windowBorder = Content as StiWithoutTransparencyWindowBorder;
                // Within the top 28 pixels, the area over the header buttons returns zero with
                // handled left false, so default handling applies there, and the rest returns 2
                // except for the 4-pixel right margin.
                if (windowBorder != null && posPt.Y < 28)
                {
                    // The code reserves 138 pixels, plus RightHeaderContent's width (truncated to
                    // int) and its right margin. For example, a width of 1000 with content 60 wide
                    // and a margin of 10 gives 208, so X >= 792 is not claimed.
                    double rightButtons = 138;
                    if (windowBorder.RightHeaderContent != null)
                    {
                        rightButtons += (int)windowBorder.RightHeaderContent.ActualWidth + windowBorder.RightHeaderContent.Margin.Right;
                    }
                    if (posPt.X >= width - rightButtons)
                        return IntPtr.Zero;

                    if (posPt.X < width - 4)
                    {
                        handled = true;
                        return new IntPtr(2);
                    }
                }
            }
            else if (msg == 36)
            {
                // lParam points to a MINMAXINFO structure, which is read here, edited and then
                // written back in place.
                RibbonWinApi.MINMAXINFO mmi = (RibbonWinApi.MINMAXINFO)Marshal.PtrToStructure(lParam, typeof(RibbonWinApi.MINMAXINFO));

                IntPtr hMon = RibbonWinApi.MonitorFromWindow(hwnd, RibbonWinApi.MONITOR_DEFAULTTONEAREST);

                if (hMon != IntPtr.Zero)
                {
                    RibbonWinApi.MONITORINFO mi = new RibbonWinApi.MONITORINFO();
                    RibbonWinApi.GetMonitorInfo(hMon, mi);
                    var rcWorkArea = mi.rcWork;
                    var rcMonitorArea = mi.rcMonitor;

                    // The max position is the work area's offset from the monitor origin, and the
                    // max size and max track size equal the work area's dimensions, so maximizing
                    // fills the work area.
                    mmi.ptMaxPosition.x = Math.Abs(rcWorkArea.Left - rcMonitorArea.Left);
                    mmi.ptMaxPosition.y = Math.Abs(rcWorkArea.Top - rcMonitorArea.Top);

                    mmi.ptMaxSize.x = Math.Abs(rcWorkArea.Right - rcWorkArea.Left);
                    mmi.ptMaxSize.y = Math.Abs(rcWorkArea.Bottom - rcWorkArea.Top);

                    mmi.ptMaxTrackSize.x = mmi.ptMaxSize.x;
                    mmi.ptMaxTrackSize.y = mmi.ptMaxSize.y;

                    // The minimum track size is MinWidth and MinHeight multiplied by StiScale and
                    // cast to int, so MinWidth 500 with StiScale.X 1.5 gives 750.
                    mmi.ptMinTrackSize = new RibbonWinApi.POINT((int)(MinWidth * StiScale.X), (int)(MinHeight * StiScale.Y));
                }

                // The structure is written back and marked handled even when no monitor is found,
                // in which case it goes back unchanged.
                Marshal.StructureToPtr(mmi, lParam, true);
                handled = true;
                return IntPtr.Zero;
            }

            return IntPtr.Zero;
        }

        protected override void OnStateChanged(EventArgs e)
        {
            base.OnStateChanged(e);
            UpdateWindowBorderMargin();
        }
        #endregion

        public StiWithoutTransparencyWindow()
        {
            // In design mode the constructor returns early, so no theme, size limits or chrome are
            // applied.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiCloudThemeHelper.LoadTheme(Application.Current);

            MinWidth = 500;
            MinHeight = 500;
            UseLayoutRounding = true;

            // WindowStyle None and a zero-height WindowChrome caption leave no system frame, which
            // is why WndProc supplies dragging and resizing.
            WindowStyle = WindowStyle.None;
            Background = Brushes.White;

            Loaded += WindowLoaded;

            var chrome = new WindowChrome { CaptionHeight = 0 };
            WindowChrome.SetWindowChrome(this, chrome);
        }
    }
}
