/*
 * Borderless ribbon window that keeps its ribbon border in step with the window state. When
 * maximized, the border has no edge and shows a restore-to-window button. Otherwise, it has a
 * one-pixel edge and shows a maximize button. The sync runs when the border is assigned, on first
 * load, on every content change and on every state change, and it does nothing while no border is
 * set. Once the native window exists, a message hook is added so window messages go through
 * WndProc.
 */
using Stimulsoft.Base.Helpers;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;



namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public partial class StiRibbonWindowV2 : Window
    {
        #region Properties
        /// <summary>
        /// Assigned through RibbonBorder so that its setter can apply the current window state
        /// straight away.
        /// </summary>
        private StiRibbonWindowBorderV2 ribbonBorder;
        internal StiRibbonWindowBorderV2 RibbonBorder
        {
            get
            {
                return ribbonBorder;
            }
            set
            {
                ribbonBorder = value;
                // Syncs immediately, so a border assigned after the window is already maximized
                // still gets the maximized layout.
                UpdateWindowBorderMargin();
            }
        }
        #endregion

        #region Methods
        private void UpdateWindowBorderMargin()
        {
            // With no border assigned there is nothing to update, so early calls from the
            // constructor phase or from content changes are no-ops.
            if (ribbonBorder != null)
            {
                if (this.WindowState == WindowState.Maximized)
                {
                    // Example: maximizing gives thickness 0, shows MinimizeToWindow, hides
                    // Maximize, and sets the button-panel margin to (0,-4,-1,0). Restoring gives
                    // thickness 1, the opposite button visibility, and a margin of (0,-1,-1,0).
                    ribbonBorder.BorderThickness = new Thickness(0);
                    ribbonBorder.ShowMinimizeToWindow = Visibility.Visible;
                    ribbonBorder.ShowMaximize = Visibility.Collapsed;
                    ribbonBorder.PanelButtonsMargin = new Thickness(0, -4, -1, 0);
                }
                else
                {
                    ribbonBorder.BorderThickness = new Thickness(1);
                    ribbonBorder.ShowMinimizeToWindow = Visibility.Collapsed;
                    ribbonBorder.ShowMaximize = Visibility.Visible;
                    ribbonBorder.PanelButtonsMargin = new Thickness(0, -1, -1, 0);
                }

                // Passes the state on so the border can adjust its own margins as well, after the
                // properties above are set.
                ribbonBorder.UpdateWindowBorderMargin(this.WindowState);
            }
        }
        #endregion

        #region Handlers
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes first, so this handler runs only on the first Loaded even if the window
            // is loaded again.
            this.Loaded -= this.This_Loaded;
            this.UpdateWindowBorderMargin();
        }
        #endregion

        #region Override
        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);
            // Runs after the base call, so a new content tree is synced with the current state.
            this.UpdateWindowBorderMargin();
        }

        [System.Security.SecuritySafeCritical()]
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            // The HwndSource exists only from OnSourceInitialized onward, so the hook cannot be
            // added in the constructor.
            var source = PresentationSource.FromVisual(this) as HwndSource;
            source.AddHook(this.WndProc);
        }

        protected override void OnStateChanged(EventArgs e)
        {
            base.OnStateChanged(e);
            // Called after the base handler, so WindowState already holds the new state when the
            // border is updated.
            this.UpdateWindowBorderMargin();
        }
        #endregion

        public StiRibbonWindowV2()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.InitTheme(this);

            // A window minimum of 500 by 500 device-independent pixels.
            this.MinWidth = 500;
            this.MinHeight = 500;
            this.UseLayoutRounding = true;
            // WPF accepts AllowsTransparency only with WindowStyle None, and both must be set
            // before the window is shown. The system frame is removed, so the content draws the
            // whole window.
            this.AllowsTransparency = true;
            this.WindowStyle = WindowStyle.None;

            // On Windows 11 the window's own background is transparent, so only its content
            // paints. Elsewhere the window is filled with white.
            if (StiOSVersion.IsWindows11())
                this.Background = Brushes.Transparent;
            else 
                this.Background = Brushes.White;

            // The border is usually assigned while the content is built, so a sync on first load
            // makes sure the initial state is applied.
            this.Loaded += this.This_Loaded;
        }
    }
}
