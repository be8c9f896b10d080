using System.Windows;
using System.Windows.Media;
using Stimulsoft.Report;

namespace Stimulsoft.Controls.Wpf.Helpers
{
    /// <summary>
    /// Finds the window that holds an element, names the windows and keeps their place and size
    /// between sessions (in StiSettings, under the name of the window).
    /// </summary>
    public static class StiWindowHelper
    {
        #region Methods
        /// <summary>
        /// Makes the window (of WPF) owned by the native window of the handle (a WinForms window of
        /// the program that opens it), so that it stays above it; a zero handle leaves it without owner.
        /// </summary>
        public static void SetOwner(this Window window, System.IntPtr owner)
        {
            if (window == null || owner == System.IntPtr.Zero)
                return;

            new System.Windows.Interop.WindowInteropHelper(window).Owner = owner;
        }

        /// <summary>
        /// Makes the window owned by its owner as the callers hand it: a WPF window (a dialog opened from a
        /// dialog) or a native window's handle.
        /// </summary>
        public static void SetOwner(this Window window, object owner)
        {
            if (owner is Window ownerWindow)
            {
                if (window != null) window.Owner = ownerWindow;
            }
            else if (owner is System.IntPtr handle)
                SetOwner(window, handle);
        }

        /// <summary>
        /// Returns the element itself when it is a window, else the window found up its logical
        /// (then visual) parents, else the window WPF reports for it; null when there is none.
        /// </summary>
        public static Window FindWindow(this DependencyObject element)
        {
            if (element == null)
                return null;

            if (element is Window window)
                return window;

            DependencyObject obj = element;
            while (obj != null)
            {
                if (obj is Window found)
                    return found;

                obj = LogicalTreeHelper.GetParent(obj) ?? (obj is Visual ? VisualTreeHelper.GetParent(obj) : null);
            }

            return Window.GetWindow(element);
        }

        /// <summary>
        /// Returns the native handle of the window that holds the element (for WinForms dialogs owned by it); zero when
        /// there is none.
        /// </summary>
        public static System.IntPtr FindWindowHandler(this DependencyObject element)
        {
            var window = FindWindow(element);
            return window == null ? System.IntPtr.Zero : new System.Windows.Interop.WindowInteropHelper(window).Handle;
        }

        /// <summary>
        /// Returns the name of the element's type, which the settings of the element are kept under.
        /// </summary>
        public static string GetName(FrameworkElement element)
        {
            return element?.GetType().Name;
        }

        /// <summary>
        /// Puts the window where it was when SaveStateWindow last saved it: its size (with loadSize;
        /// a window that was never saved gets the default size, when one is given), its place (with
        /// loadLocation) and its maximized state.
        /// </summary>
        public static void LoadStateWindow(Window window, System.Drawing.Size defaultSize, bool loadLocation, bool loadSize)
        {
            var name = GetName(window);

            if (loadSize)
            {
                var width = StiSettings.GetDouble(name, "Width", defaultSize.IsEmpty ? double.NaN : defaultSize.Width);
                var height = StiSettings.GetDouble(name, "Height", defaultSize.IsEmpty ? double.NaN : defaultSize.Height);

                if (!double.IsNaN(width) && width > 0) window.Width = width;
                if (!double.IsNaN(height) && height > 0) window.Height = height;
            }

            if (loadLocation)
            {
                var left = StiSettings.GetDouble(name, "Left", double.NaN);
                var top = StiSettings.GetDouble(name, "Top", double.NaN);
                if (!double.IsNaN(left) && !double.IsNaN(top))
                {
                    window.WindowStartupLocation = WindowStartupLocation.Manual;
                    window.Left = left;
                    window.Top = top;
                }
            }

            if (StiSettings.GetBool(name, "Maximized", false))
                window.WindowState = WindowState.Maximized;
        }

        public static void LoadStateWindow(Window window, System.Drawing.Size defaultSize, bool loadLocation)
        {
            LoadStateWindow(window, defaultSize, loadLocation, true);
        }

        public static void LoadStateWindow(Window window, System.Drawing.Size defaultSize)
        {
            LoadStateWindow(window, defaultSize, true, true);
        }

        public static void LoadStateWindow(Window window)
        {
            LoadStateWindow(window, System.Drawing.Size.Empty, true, true);
        }

        /// <summary>
        /// Keeps the size, the place (with saveLocation) and the maximized state of the window (its
        /// normal bounds when it is maximized).
        /// </summary>
        public static void SaveStateWindow(Window window, System.Drawing.Size defaultSize, bool saveLocation)
        {
            var name = GetName(window);
            var bounds = window.WindowState == WindowState.Normal
                ? new Rect(window.Left, window.Top, window.ActualWidth, window.ActualHeight)
                : window.RestoreBounds;

            if (saveLocation)
            {
                StiSettings.Set(name, "Left", bounds.Left);
                StiSettings.Set(name, "Top", bounds.Top);
            }
            StiSettings.Set(name, "Width", bounds.Width);
            StiSettings.Set(name, "Height", bounds.Height);
            StiSettings.Set(name, "Maximized", window.WindowState == WindowState.Maximized);
            StiSettings.Save();
        }

        public static void SaveStateWindow(Window window, System.Drawing.Size defaultSize)
        {
            SaveStateWindow(window, defaultSize, true);
        }

        public static void SaveStateWindow(Window window)
        {
            SaveStateWindow(window, System.Drawing.Size.Empty, true);
        }

        /// <summary>
        /// Returns the size the window was saved with, or Size.Empty when it was never saved.
        /// </summary>
        public static Size LoadSize(Window window)
        {
            var name = GetName(window);
            var width = StiSettings.GetDouble(name, "Width", double.NaN);
            var height = StiSettings.GetDouble(name, "Height", double.NaN);

            return double.IsNaN(width) || double.IsNaN(height) ? Size.Empty : new Size(width, height);
        }
        #endregion
    }
}
