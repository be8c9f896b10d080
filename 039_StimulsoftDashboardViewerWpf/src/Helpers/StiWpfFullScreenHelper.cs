/*
 * Shows a dashboard viewer full screen by detaching it from its host and placing it in a
 * borderless, maximized modal window. Run records the original parent, margin and panel index in
 * fields. Run blocks in ShowDialog until the window closes, either on Escape or through Close. It
 * then calls HideFullScreen, which uses those stored fields to put the viewer back where it was.
 * The owner window is made transparent while full screen is shown and is made opaque again
 * afterwards.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Helpers {
    internal sealed class StiWpfFullScreenHelper {

        #region Fields

        private Window windowFullScreen;

        private Window storedOwnerWindow;
        private StiWpfDashboardViewerControl storedViewer;
        private DependencyObject storedParent;
        private Thickness storedMargin;
        private int storedParentIndex;

        #endregion

        #region Methods

        public void Run(StiWpfDashboardViewerControl viewer) {
            // A viewer that is already full screen is left alone, so a second call does not detach
            // it again.
            if (viewer.IsViewerFullScreenMode) return;

            // LockResize stays set for the whole full-screen session and is cleared in
            // HideFullScreen.
            viewer.LockResize = true;

            this.storedViewer = viewer;
            this.storedOwnerWindow= Window.GetWindow(viewer);
            this.storedOwnerWindow.Opacity = 0;
            // The viewer must leave its current parent before it becomes the new window's Content,
            // because a WPF element can have only one logical parent.
            this.RemoveViewer(viewer);


            this.windowFullScreen = new Window {
                ResizeMode = ResizeMode.NoResize,
                WindowState = WindowState.Maximized,
                ShowInTaskbar = false,                
                Background = Brushes.White,
                WindowStyle = WindowStyle.None,                
                Icon = storedOwnerWindow.Icon,
                Owner = this.storedOwnerWindow,                
                Content = viewer
            };
            viewer.IsViewerFullScreenMode = true;
            viewer.RefreshViewerButtons(viewer.Report);
            this.windowFullScreen.PreviewKeyDown += WindowFullScreen_PreviewKeyDown;
            // ShowDialog blocks until the window closes, so the restore steps below run only after
            // full screen ends.
            this.windowFullScreen.ShowDialog();
            
            this.storedOwnerWindow.Opacity = 1;

            viewer.IsViewerFullScreenMode = false;
            viewer.RefreshViewerButtons(viewer.Report);
            this.HideFullScreen();
        }

        /// <summary>
        /// Closing the window from outside ends ShowDialog in Run, which then restores the viewer.
        /// Nothing happens if full screen was never shown.
        /// </summary>
        public void Close() {
            this.windowFullScreen?.Close();
        }

        /// <summary>
        /// The handling depends on the parent type. For a content host the Content is cleared. For
        /// a panel the child index is recorded, so a viewer at index 2 goes back to index 2. Any
        /// other parent type throws.
        /// </summary>
        private void RemoveViewer(StiWpfDashboardViewerControl viewer) {
            this.windowFullScreen = null;
            storedParent = viewer.Parent;
            storedMargin = viewer.Margin;

            if (storedParent is ContentControl) {
                var parent = (ContentControl)storedParent;
                parent.Content = null;
            }
            else if (storedParent is ContentPresenter) {
                var parent = (ContentPresenter)storedParent;
                parent.Content = null;
            }
            else if (storedParent is Panel) {
                var parent = (Panel)storedParent;
                storedParentIndex = parent.Children.IndexOf(viewer);
                parent.Children.RemoveAt(storedParentIndex);
            }
            else {
                throw new Exception("not supported");
            }
            // The margin is zeroed so the viewer fills the full-screen window; the original margin
            // is restored in HideFullScreen.
            viewer.Margin = new Thickness(0);
        }

        private void HideFullScreen() {
            this.storedViewer.LockResize = false;
            this.storedViewer.Margin = this.storedMargin;

            // The viewer is detached from the full-screen window before it is reinserted, since it
            // cannot have two parents at once.
            if (storedViewer.Parent is Window)
                ((Window)this.storedViewer.Parent).Content = null;

            if (this.storedParent is ContentControl) {
                var parent = (ContentControl)this.storedParent;
                parent.Content = this.storedViewer;
            }
            else if (storedParent is ContentPresenter) {
                var parent = (ContentPresenter)storedParent;
                parent.Content = this.storedViewer;
            }
            else if (storedParent is Panel) {
                var parent = (Panel)this.storedParent;
                parent.Children.Insert(storedParentIndex, storedViewer);
            }
            else {
                throw new Exception("not supported");
            }
            // The owner window is activated to bring it back to the front. The stored references
            // are then cleared so the next Run starts fresh.
            this.storedOwnerWindow.Activate();
            this.storedOwnerWindow = null;
            this.storedViewer = null;
            this.storedParent = null;
        }

        private void WindowFullScreen_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Escape) {
                // Marking the key as handled keeps Escape from reaching the viewer's own controls.
                e.Handled = true;
                ((Window)sender).Close();
            }
        }

        #endregion

    }
}
