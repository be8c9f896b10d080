/*
 * Provides a borderless window whose content, when it is a StiWithoutTransparencyWindowBorder, is
 * kept in step with the window state. On the first load, on every content change and on every
 * state change, the border's thickness, its maximize and restore button visibilities and its
 * corner radii are recomputed. The constructor applies the theme, sets a 500 by 500 minimum size,
 * removes the system chrome and makes the background transparent. Once the native handle exists,
 * OnSourceInitialized adds WndProc as a hook on the window's HwndSource.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Shell;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public partial class StiWithoutTransparencyWindow : Window
    {
        #region Methods.Set UI
        /// <summary>
        /// Does nothing when Content is not a StiWithoutTransparencyWindowBorder. When maximized
        /// the frame gets zero thickness, the restore button is shown and maximize is hidden;
        /// otherwise it gets a 1-pixel frame and the reverse, so exactly one of the two buttons is
        /// visible.
        /// </summary>
        private void UpdateWindowBorderMargin()
        {
            var border = base.Content as StiWithoutTransparencyWindowBorder;

            if (border != null)
            {
                if (WindowState == WindowState.Maximized)
                {
                    border.BorderThickness = new Thickness(0);
                    border.ShowMinimizeToWindow = Visibility.Visible;
                    border.ShowMaximize = Visibility.Collapsed;
                }
                else
                {
                    border.BorderThickness = new Thickness(1);
                    border.ShowMinimizeToWindow = Visibility.Collapsed;
                    border.ShowMaximize = Visibility.Visible;
                }

                border.UpdateWindowBorderMargin(this.WindowState);
            }
        }
        #endregion

        #region Handlers
        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes itself so this runs only on the first Loaded event; later updates come
            // through OnStateChanged and OnContentChanged.
            this.Loaded -= WindowLoaded;
            UpdateWindowBorderMargin();
        }

        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);

            UpdateWindowBorderMargin();
        }

        [System.Security.SecuritySafeCritical]
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            // Attach WndProc
            var win = PresentationSource.FromVisual(this) as HwndSource;
            win.AddHook(WndProc);
        }

        protected override void OnStateChanged(EventArgs e)
        {
            base.OnStateChanged(e);
            UpdateWindowBorderMargin();
        }
        #endregion

        #region Ctor
        public StiWithoutTransparencyWindow()
        {
            // In the designer the constructor returns before theming, sizing or any chrome
            // changes.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV2ThemeHelper.InitTheme(this);

            this.MinWidth = 500;
            this.MinHeight = 500;

            this.UseLayoutRounding = true;

            this.WindowStyle = WindowStyle.None;
            this.AllowsTransparency = true;
            this.Background = Brushes.Transparent;

            Loaded += WindowLoaded;
        }
        #endregion
    }
}
