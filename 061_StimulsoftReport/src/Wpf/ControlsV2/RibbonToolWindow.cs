/*
 * Turns a WPF window into a borderless, transparent, shadowed tool window and keeps mouse resizing
 * and dragging by answering the Win32 non-client hit test itself. The constructor removes the
 * native chrome, applies the theme and adds the shadow. Once the native handle exists,
 * OnSourceInitialized hooks WndProc into the window's message loop. WndProc maps the cursor to a
 * resize edge, a corner or the caption strip, and lets every other message fall through to default
 * handling. Closing the window also closes messages opened through ErrorProviderHelper.
 */
using System.ComponentModel;
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using System.Windows.Media;
using System.Windows.Forms;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class RibbonToolWindow : Window
    {
        #region Protected Properties.
        /// <summary>
        /// Extra width, added to the system caption-button width, that WndProc keeps out of the
        /// draggable caption when the window cannot be resized. It is protected so that subclasses
        /// can widen the reserved area.
        /// </summary>
        protected int AdditionalWindowCaptionButtonWidth { get; set; }
        #endregion
		
        #region Protected Methods.
        /// <summary>
        /// Called when the SourceInitialized event occurs.
        /// </summary>
        /// <param name="e">A System.EventArgs that contains the event data.</param>
        [System.Security.SecuritySafeCritical]
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            // The HwndSource exists only once SourceInitialized has fired, so the hook is added
            // here and not in the constructor; the cast expects a Win32-hosted window.
            HwndSource source = (HwndSource) PresentationSource.FromVisual(this);
            source.AddHook(new HwndSourceHook(WndProc));
        }

        [System.Security.SecuritySafeCritical]
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            switch (msg)
            {
                case 0x84:	// WM_NCHITTEST
                    {
                        // The cursor is read in screen pixels and converted to window coordinates,
                        // so p is measured from the window's top-left corner and can be compared
                        // with ActualWidth and ActualHeight.
                        Point screenPoint = new Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y);
                        Point p = PointFromScreen(screenPoint);

                        // Width kept free of dragging at the right end of the caption. For a
                        // NoResize window it is the caption button width plus
                        // AdditionalWindowCaptionButtonWidth plus 10; otherwise, including when no
                        // window is found, it is a fixed 94. For example, with a 36 px button
                        // width and no extra width, the last 46 px stay clickable.
                        var wnd = StiWindowHelper.FindWindow(this);
                        int width = (wnd != null && wnd.ResizeMode == ResizeMode.NoResize) ?
                            (int) SystemParameters.WindowCaptionButtonWidth + AdditionalWindowCaptionButtonWidth + 10 : 94;

                        // Resize zones apply only to CanResize, and each band is the system
                        // resize-frame size plus 4 px. Corners are tested before sides, so a point
                        // inside both a side band and the top or bottom band resolves to the
                        // corner. CanMinimize and CanResizeWithGrip windows skip this block.
                        if (wnd != null && wnd.ResizeMode == ResizeMode.CanResize)
                        {
                            if (p.X < 4 + SystemParameters.ResizeFrameVerticalBorderWidth && 
                                p.Y < 4 + SystemParameters.ResizeFrameHorizontalBorderHeight)
                            {
                                handled = true;
                                return new IntPtr((int) HitTest.HTTOPLEFT);
                            }
                            else if (p.X > ActualWidth - SystemParameters.ResizeFrameVerticalBorderWidth - 4 &&
                                     p.Y < 4 + SystemParameters.ResizeFrameHorizontalBorderHeight)
                            {
                                handled = true;
                                return new IntPtr((int) HitTest.HTTOPRIGHT);
                            }
                            else if (p.X < 4 + SystemParameters.ResizeFrameVerticalBorderWidth &&
                                     p.Y > ActualHeight - SystemParameters.ResizeFrameHorizontalBorderHeight - 4)
                            {
                                handled = true;
                                return new IntPtr((int) HitTest.HTBOTTOMLEFT);
                            }
                            else if (p.X > ActualWidth - SystemParameters.ResizeFrameVerticalBorderWidth - 4 &&
                                     p.Y > ActualHeight - SystemParameters.ResizeFrameHorizontalBorderHeight - 4)
                            {
                                handled = true;
                                return new IntPtr((int)HitTest.HTBOTTOMRIGHT);
                            }
                            else if (p.X < 4 + SystemParameters.ResizeFrameVerticalBorderWidth)
                            {
                                handled = true;
                                return new IntPtr((int) HitTest.HTLEFT);
                            }
                            else if (p.X > ActualWidth - SystemParameters.ResizeFrameVerticalBorderWidth - 4)
                            {
                                handled = true;
                                return new IntPtr((int) HitTest.HTRIGHT);
                            }
                            else if (p.Y < 4 + SystemParameters.ResizeFrameHorizontalBorderHeight)
                            {
                                handled = true;
                                return new IntPtr((int) HitTest.HTTOP);
                            }
                            else if (p.Y > ActualHeight - SystemParameters.ResizeFrameHorizontalBorderHeight - 4)
                            {
                                handled = true;
                                return new IntPtr((int)HitTest.HTBOTTOM);
                            }
                        }

                        // The caption strip starts 4 px below the top and ends at the resize-frame
                        // height plus the caption height plus 4. It leaves out 4 px at the left
                        // and the reserved width at the right. Returning HTCAPTION lets Windows
                        // drag the window from there.
                        if (p.Y >= 4 && 
                            p.Y < SystemParameters.ResizeFrameHorizontalBorderHeight + SystemParameters.WindowCaptionHeight + 4 &&
                            p.X > 4 && p.X < ActualWidth - width)
                        {
                            handled = true;
                            return new IntPtr((int) HitTest.HTCAPTION);
                        }
                    }
                    break;
            }

            // Returning zero while handled is still false leaves the message to the default window
            // procedure, so unmatched points keep their normal hit-test result.
            return IntPtr.Zero;
        }

        /// <summary>
        /// Called whenever the window is closed for any reason.
        /// </summary>
        /// <param name="e">Event data for the event.</param>
        protected override void OnClosed(EventArgs e)
        {
            // Runs before base.OnClosed, so these messages are closed before the Closed event is
            // raised.
            ErrorProviderHelper.CloseAllMessages();

            base.OnClosed(e);
        }
        #endregion

        #region Constructors.
        public RibbonToolWindow()
        {
            // In the designer the window keeps its default chrome, and no theme or shadow is
            // applied.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.InitTheme(this);           
            // WPF only allows AllowsTransparency with WindowStyle.None, and both must be set
            // before the window is shown, or WPF throws.
            WindowStyle = WindowStyle.None;
            AllowsTransparency = true;
            Background = System.Windows.Media.Brushes.Transparent;
            
            // A grey shadow with zero depth spreads evenly around all sides, so Direction gives no
            // visible offset.
            Effect = new DropShadowEffect
            {
                Color = System.Windows.Media.Color.FromRgb(150, 150, 150),
                Direction = 320,
                BlurRadius = 10,
                ShadowDepth = 0,
                Opacity = 0.7
            };            
        }
        #endregion
    }
}
