/*
 * A ribbon-style top-level window whose fixed flags select one ribbon variant. The constructor
 * chooses between a glass frame and a transparent window with WindowStyle.None.
 * OnSourceInitialized then hooks WndProc into the native message loop and, when glass is on,
 * changes the native window style and extends the frame. Whenever the content or the window state
 * changes, UpdateWindowBorderMargin recomputes the margin of a RibbonWindowBorder content.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Effects;
using Point = System.Windows.Point;
using RibbonWinApi = Stimulsoft.Controls.Wpf.ControlsV3.RibbonWinApi;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]    
    public partial class RibbonWindow : Window
    {
        #region Properties
        /// <summary>
        /// Fixed flags: the window always reports a ribbon and the 2013 variant, never 2007 or
        /// 2010, and the rest of the class branches on them.
        /// </summary>
        public bool IsRibbonWindowPresent => true;
        public bool IsGlassEnabled => isGlassEnabled;
        public bool IsRibbon2007Present => false;
        public bool IsRibbon2010Present => false;
        public bool IsRibbon2013Present => true;
        #endregion
		
        #region Private Fields
        /// <summary>
        /// Set once in the constructor and read through IsGlassEnabled, including by
        /// RibbonWindowBorder when it decides its buttons and margins.
        /// </summary>
        private bool isGlassEnabled;
        #endregion

        #region Private Methods
        /// <summary>
        /// Shrinks a rect by the system border width on the left, right and bottom and leaves the
        /// top as it is. With BorderWidth 1, the rect 0,0,800,600 becomes 1,0,798,599.
        /// </summary>
        private Rect GetClientRect(Rect rect)
        {
            //adjust the rect's x-pos
            rect.X += SystemParameters.BorderWidth;
            //adjust the rect's width
            rect.Width -= SystemParameters.BorderWidth * 2;
            //adjust the rect's height
            rect.Height -= SystemParameters.BorderWidth;

            return rect;
        }

        private void UpdateWindowBorderMargin()
        {
            // Only content that is a RibbonWindowBorder is adjusted; other content is left
            // untouched.
            var windowBorder = this.Content as RibbonWindowBorder;
            
            if (windowBorder != null)
            {
                // The negative side margins, equal to the resize frame width, apply only when
                // glass is off, the window is maximized and the OS major version is below 6. Every
                // other case resets the margin to zero, so an earlier negative margin does not
                // remain.
                if (!this.IsGlassEnabled && this.WindowState == WindowState.Maximized && Environment.OSVersion.Version.Major < 6)
                {
                    windowBorder.Margin = new Thickness(-SystemParameters.ResizeFrameVerticalBorderWidth, 0, -SystemParameters.ResizeFrameVerticalBorderWidth, 0);
                }
                else
                {
                    windowBorder.Margin = new Thickness(0);
                }
            }
        } 

        #endregion
		
        #region Protected Methods

        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);
            // The new content may be a RibbonWindowBorder that needs the margin for the current
            // state.
            UpdateWindowBorderMargin();
        }

        /// <summary>
        /// Called when the SourceInitialized event occurs.
        /// </summary>
        /// <param name="e">A System.EventArgs that contains the event data.</param>
        [System.Security.SecuritySafeCritical]
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            // With the fixed flags above this condition holds, so the hook is installed for every
            // window that gets a native source.
            if (this.IsRibbon2013Present || this.IsRibbon2010Present || this.IsRibbon2007Present)
            {
                HwndSource source = (HwndSource)PresentationSource.FromVisual(this);
                source.AddHook(new HwndSourceHook(WndProc));

                // The style change and SetWindowPos need the handle, which exists only from this
                // point on. SetWindowPos with the frame-changed flag makes Windows apply the new
                // extended style at once.
                if (this.IsGlassEnabled)
                {
                    IntPtr m_windowHandle = new WindowInteropHelper(this).Handle;

                    uint val = RibbonWinApi.GetWindowLong(m_windowHandle, -20);
                    RibbonWinApi.SetWindowLong(m_windowHandle, -20, val | 1);

                    // SWP_NOSIZE | SWP_NOMOVE | SWP_NOZORDER | SWP_FRAMECHANGED
                    RibbonWinApi.SetWindowPos(m_windowHandle, IntPtr.Zero, 0, 0, 0, 0, 0x27);
                }

                if (this.IsGlassEnabled)
                {
                    GlassHelper.ExtendGlassFrame(this, new Thickness(-1));
                }
            }
        }

        /// <summary>
        /// Called when the WindowState property changes.
        /// </summary>
        /// <param name="e">Event data for the event.</param>
        protected override void OnStateChanged(EventArgs e)
        {
            base.OnStateChanged(e);
            // Maximizing or restoring changes which margin UpdateWindowBorderMargin chooses.
            UpdateWindowBorderMargin();
        }
        #endregion

        #region Constructors
        public RibbonWindow()
            :base()
        {
            // The minimum size is set before the design-mode check, so it applies in the designer
            // as well.
            this.MinWidth = 300;
            this.MinHeight = 100;

            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            StiWpfV2ThemeHelper.InitTheme(this);

            this.UseLayoutRounding = true;

            // Glass requires both that GlassHelper reports it available and that the 2013 ribbon
            // is not present.
            this.isGlassEnabled = GlassHelper.IsGlassEnabled && !IsRibbon2013Present;

            if (this.IsRibbonWindowPresent)
            {
                // Without glass the native frame is dropped and the window becomes transparent, so
                // the drawn border takes the place of the system chrome. This must happen before
                // the window is shown.
                if (!this.IsGlassEnabled)
                {
                    this.AllowsTransparency = true;
                    this.WindowStyle = WindowStyle.None;
                }

                Background = System.Windows.Media.Brushes.Transparent;
            }
        }
        #endregion
    }
}
