/*
 * Provides a borderless, transparent WPF window with a soft drop shadow that does its own
 * non-client hit testing, so it can be dragged by a top strip and, when resizable, resized from
 * its edges and corners. The constructor sets up the transparent styling. OnSourceInitialized
 * attaches WndProc to the window's message loop once the native handle exists. WndProc then turns
 * each WM_NCHITTEST into a resize or caption code. Assigning RibbonWindowContent immediately
 * passes the current WindowState to that content, and closing the window also calls
 * ErrorProviderHelper.CloseAllMessages.
 */
#region Using directives
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using System;
using System.ComponentModel;
using System.Security;
using System.Security.Permissions;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Interop;
using System.Windows.Forms;
using System.Windows.Controls;
#endregion

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
	[DesignTimeVisible(false)]
	public class RibbonToolWindow : Window
	{
        private RibbonWindowContent ribbonWindowContent;
        /// <summary>
        /// Extra width reserved at the right end of the caption strip. It is only added when the
        /// owning window has ResizeMode.NoResize.
        /// </summary>
        protected int AdditionalWindowCaptionButtonWidth { get; set; } = 0;

        /// <summary>
        /// Setting the content applies the border margin for the current WindowState at once. A
        /// null value is accepted and simply skipped by the null-conditional call.
        /// </summary>
        internal RibbonWindowContent RibbonWindowContent
        {
            get => ribbonWindowContent;
            set
            {
                ribbonWindowContent = value;
                UpdateWindowBorderMargin();
            }
        }
        
        private void UpdateWindowBorderMargin()
        {
            ribbonWindowContent?.UpdateWindowBorderMargin(WindowState);
        }        

        #region Methods
        [SecuritySafeCritical]
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            // The HwndSource exists only after the source is initialized, which is why the hook is
            // added here and not in the constructor.
            var source = (HwndSource)PresentationSource.FromVisual(this);
            source.AddHook(WndProc);
        }

        [SecuritySafeCritical]
        nint WndProc(nint hwnd, int msg, nint wParam, nint lParam, ref bool handled)
        {
            // Returning a hit-test code with handled set tells Windows which part of the frame is
            // under the cursor. The areas are tested in order and the first match wins.
            if (msg == 0x84) //WM_NCHITTEST
            {
                // Cursor.Position gives screen pixels, and PointFromScreen turns them into
                // coordinates relative to this window.
                var p = PointFromScreen(new Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y));
                var w = StiWindowHelper.FindWindow(this);

                // panelLeft is the width at the right that is kept out of the drag strip. For
                // example, a caption button width of 36 with no additional width gives 46, and any
                // other resize mode, or no window found, gives a fixed 94.
                int panelLeft = w != null && w.ResizeMode == ResizeMode.NoResize
                    ? (int)SystemParameters.WindowCaptionButtonWidth + AdditionalWindowCaptionButtonWidth + 10
                    : 94;
                     
                // Edge and corner resizing is offered only for ResizeMode.CanResize. Every other
                // mode, or a null window, goes straight to the caption test.
                if (w != null && w.ResizeMode == ResizeMode.CanResize)
                {
                    // k widens the system resize border, so the grab zone is k plus
                    // ResizeFrameVerticalBorderWidth or ResizeFrameHorizontalBorderHeight thick.
                    int k = StiScale.XXI(4);

                    // Corners are tested before the plain edges so they win where two edge zones
                    // overlap. With a border of 4 and k of 4, the point (2, 2) returns HTTOPLEFT
                    // rather than HTLEFT.
                    if (p.X < k + SystemParameters.ResizeFrameVerticalBorderWidth && p.Y < k + SystemParameters.ResizeFrameHorizontalBorderHeight)
                    {
                        handled = true;
                        return (IntPtr)13; //HTTOPLEFT
                    }
                    else if (p.X > ActualWidth - SystemParameters.ResizeFrameVerticalBorderWidth - k && p.Y < k + SystemParameters.ResizeFrameHorizontalBorderHeight)
                    {
                        handled = true;
                        return (IntPtr)14; //HTTOPRIGHT
                    }
                    else if (p.X < k + SystemParameters.ResizeFrameVerticalBorderWidth && p.Y > ActualHeight - SystemParameters.ResizeFrameHorizontalBorderHeight - k)
                    {
                        handled = true;
                        return (IntPtr)16; //HTBOTTOMLEFT
                    }
                    else if (p.X > ActualWidth - SystemParameters.ResizeFrameVerticalBorderWidth - k && p.Y > ActualHeight - SystemParameters.ResizeFrameHorizontalBorderHeight - k)
                    {
                        handled = true;
                        return (IntPtr)17; //HTBOTTOMRIGHT
                    }
                    else if (p.X < k + SystemParameters.ResizeFrameVerticalBorderWidth)
                    {
                        handled = true;
                        return (IntPtr)10; //HTLEFT
                    }
                    else if (p.X > ActualWidth - SystemParameters.ResizeFrameVerticalBorderWidth - k)
                    {
                        handled = true;
                        return (IntPtr)11; //HTRIGHT
                    }
                    else if (p.Y < k + SystemParameters.ResizeFrameHorizontalBorderHeight)
                    {
                        handled = true;
                        return (IntPtr)12; //HTTOP
                    }
                    else if (p.Y > ActualHeight - SystemParameters.ResizeFrameHorizontalBorderHeight - k)
                    {
                        handled = true;
                        return (IntPtr)15; //HTBOTTOM
                    }
                }

                // The drag strip starts 10 units in from the top and left and ends panelLeft
                // before the right edge. For example, with ActualWidth 800 and panelLeft 94, x
                // must lie between 10 and 706.
                if (p.Y >= 10 && p.Y < SystemParameters.ResizeFrameHorizontalBorderHeight + SystemParameters.WindowCaptionHeight + 10 &&
                    p.X > 10 && p.X < ActualWidth - panelLeft)
                {
                    handled = true;
                    return (IntPtr)2; //HTCAPTION
                }
            }

            // Other messages, and points outside every zone, return zero with handled left false,
            // so default processing continues.
            return IntPtr.Zero;
        }
        #endregion

        #region Handlers
        protected override void OnClosed(EventArgs e)
        {
            ErrorProviderHelper.CloseAllMessages();
            base.OnClosed(e);
        }
        #endregion        

        /// <summary>
        /// WindowStyle.None is set together with AllowsTransparency, because WPF refuses a
        /// transparent window that has a standard frame.
        /// </summary>
        public RibbonToolWindow()
		{
            StiWpfV3ThemeHelper.InitTheme(this);
            UseLayoutRounding = true;
            FocusVisualStyle = null;
            WindowStyle = WindowStyle.None;
            AllowsTransparency = true;
            Background = Brushes.Transparent;

            // A ShadowDepth of 0 gives no offset, so the blur spreads evenly on all sides whatever
            // the Direction.
            Effect = new DropShadowEffect()
            {
                Color = Color.FromRgb(150, 150, 150),
                Direction = 320,
                BlurRadius = 10,
                ShadowDepth = 0,
                Opacity = 0.7
            };
        }
	}
}
