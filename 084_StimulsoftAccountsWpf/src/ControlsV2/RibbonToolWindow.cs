/*
 * A borderless, transparent WPF window with a drop shadow that provides its own dragging and
 * resizing by answering the Win32 WM_NCHITTEST message. Once the native window exists,
 * OnSourceInitialized hooks WndProc, which maps the cursor into window coordinates and returns
 * edge, corner or caption hit-test codes so the system performs the move or resize. Assigning
 * RibbonWindowContent passes the current WindowState to that content so it can adjust its border
 * margin. Closing the window dismisses all error-provider messages.
 */
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class RibbonToolWindow : System.Windows.Window
    {
        #region Properties
        /// <summary>
        /// Extra width added to the right-hand no-drag strip when the window's ResizeMode is
        /// NoResize, so derived windows can reserve room for more caption buttons.
        /// </summary>
        protected int AdditionalWindowCaptionButtonWidth { get; set; }

        private RibbonWindowContent ribbonWindowContent;
        internal RibbonWindowContent RibbonWindowContent
        {
            get
            {
                return this.ribbonWindowContent;
            }
            set
            {
                this.ribbonWindowContent = value;
                // This runs on every assignment, so the new content's border margin matches the
                // window state at once.
                this.UpdateWindowBorderMargin();
            }
        }

        private void UpdateWindowBorderMargin()
        {
            // The null-conditional call makes this a no-op until content has been assigned.
            this.ribbonWindowContent?.UpdateWindowBorderMargin(this.WindowState);
        }

        #endregion

        #region Methods
        private const int WM_NCHITTEST = 0x84;

        [System.Security.SecuritySafeCritical]
        protected override void OnSourceInitialized(System.EventArgs e)
        {
            base.OnSourceInitialized(e);

            // The HwndSource only exists once the source is initialized, which is why the hook is
            // attached here and not in the constructor.
            System.Windows.Interop.HwndSource source = System.Windows.PresentationSource.FromVisual(this) as System.Windows.Interop.HwndSource;
            source.AddHook(new System.Windows.Interop.HwndSourceHook(WndProc));
        }

        [System.Security.SecuritySafeCritical]
        private System.IntPtr WndProc(System.IntPtr hwnd, int msg, System.IntPtr wParam, System.IntPtr lParam, ref bool handled)
        {
            if (msg == WM_NCHITTEST)
            {
                // Cursor.Position is in screen coordinates, and PointFromScreen converts it so it
                // can be compared with ActualWidth and ActualHeight.
                var mousePosition = this.PointFromScreen(new System.Windows.Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y));
                System.Windows.Window windowWpf = StiWindowHelper.FindWindow(this);
                // This is the width at the right edge, where the caption buttons sit, that is kept
                // free of dragging. For a NoResize window, if the system caption button width were
                // 36 and AdditionalWindowCaptionButtonWidth were 0, this gives 46. Every other
                // case, including when no window is found, uses a fixed 94.
                var dxButton = (windowWpf != null && windowWpf.ResizeMode == System.Windows.ResizeMode.NoResize) ? (int)System.Windows.SystemParameters.WindowCaptionButtonWidth + this.AdditionalWindowCaptionButtonWidth + 10 : 94;

                // Resize zones are offered only for CanResize. Other modes, and a missing window,
                // fall through to the caption test alone. Each zone is 10 pixels plus the system
                // resize border thickness.
                if (windowWpf != null && windowWpf.ResizeMode == System.Windows.ResizeMode.CanResize)
                {
                    // Corners are tested before the plain edges because a corner point also
                    // satisfies an edge test. Reordering the tests would turn diagonal resizing
                    // into one-directional resizing.
                    if (mousePosition.X < 10.0 + System.Windows.SystemParameters.ResizeFrameVerticalBorderWidth && mousePosition.Y < 10.0 + System.Windows.SystemParameters.ResizeFrameHorizontalBorderHeight)
                    {
                        // TopLeft
                        handled = true;
                        return new System.IntPtr(13);
                    }

                    else if (mousePosition.X > this.ActualWidth - System.Windows.SystemParameters.ResizeFrameVerticalBorderWidth - 10.0 && mousePosition.Y < 10.0 + System.Windows.SystemParameters.ResizeFrameHorizontalBorderHeight)
                    {
                        //TopRight
                        handled = true;
                        return new System.IntPtr(14);
                    }
                    else if (mousePosition.X < 10.0 + System.Windows.SystemParameters.ResizeFrameVerticalBorderWidth && mousePosition.Y > this.ActualHeight - System.Windows.SystemParameters.ResizeFrameHorizontalBorderHeight - 10.0)
                    {
                        //BottomLeft
                        handled = true;
                        return new System.IntPtr(16);
                    }
                    else if (mousePosition.X > this.ActualWidth - System.Windows.SystemParameters.ResizeFrameVerticalBorderWidth - 10.0 && mousePosition.Y > this.ActualHeight - System.Windows.SystemParameters.ResizeFrameHorizontalBorderHeight - 10.0)
                    {
                        //BottomRight
                        handled = true;
                        return new System.IntPtr(17);
                    }
                    else if (mousePosition.X < 10.0 + System.Windows.SystemParameters.ResizeFrameVerticalBorderWidth)
                    {
                        //Left
                        handled = true;
                        return new System.IntPtr(10);
                    }
                    else if (mousePosition.X > this.ActualWidth - System.Windows.SystemParameters.ResizeFrameVerticalBorderWidth - 10.0)
                    {
                        //Right
                        handled = true;
                        return new System.IntPtr(11);
                    }
                    else if (mousePosition.Y < 10.0 + System.Windows.SystemParameters.ResizeFrameHorizontalBorderHeight)
                    {
                        //Top
                        handled = true;
                        return new System.IntPtr(12);
                    }
                    else if (mousePosition.Y > this.ActualHeight - System.Windows.SystemParameters.ResizeFrameHorizontalBorderHeight - 10.0)
                    {
                        //Bottom
                        handled = true;
                        return new System.IntPtr(15);
                    }
                }

                // The caption drag region starts below a 10-pixel top strip and reaches down by
                // the caption height plus the resize border. It leaves out 10 pixels on the left
                // and dxButton on the right. For example, with a width of 400 and dxButton of 94,
                // X must lie between 10 and 306.
                if (mousePosition.Y >= 10 && mousePosition.Y < System.Windows.SystemParameters.ResizeFrameHorizontalBorderHeight + System.Windows.SystemParameters.WindowCaptionHeight + 10.0 && (mousePosition.X > 10.0 && mousePosition.X < this.ActualWidth - dxButton))
                {
                    handled = true;
                    // 2 is the caption hit-test code, so the system moves the window when the user
                    // drags here.
                    return new System.IntPtr(2);
                }
            }

            // Returning zero with handled left false lets the default window procedure handle the
            // message.
            return System.IntPtr.Zero;
        }

        protected override void OnClosed(System.EventArgs e)
        {
            // Dismisses any error messages still shown through ErrorProviderHelper before the base
            // logic raises Closed.
            ErrorProviderHelper.CloseAllMessages();
            base.OnClosed(e);
        }

        #endregion

        #region Constructors
        public RibbonToolWindow()
        {
            // In the designer the window keeps its default appearance and skips the theme and
            // custom chrome.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            StiAccountV2ThemeHelper.InitTheme(this);

            this.UseLayoutRounding = true;
            // WPF only allows AllowsTransparency together with WindowStyle None, so the style is
            // set first. With the transparent background, this removes the system frame and lets
            // the drop shadow show around the content.
            this.WindowStyle = System.Windows.WindowStyle.None;
            this.AllowsTransparency = true;
            this.Background = System.Windows.Media.Brushes.Transparent;
            this.Effect = new System.Windows.Media.Effects.DropShadowEffect { Color = System.Windows.Media.Color.FromRgb(150, 150, 150), Direction = 320, BlurRadius = 10, ShadowDepth = 0, Opacity = 0.7 };

        }
        #endregion
    }
}
