using System;
using System.Windows;

namespace Stimulsoft.Report.Wpf
{
    /// <summary>
    /// Names the windows and panels of the viewer and keeps their place and size between sessions
    /// (in StiSettings, under the name of the window).
    /// </summary>
    public static class StiWindowHelper
    {
        #region Methods
        /// <summary>
        /// Returns the name of the element's type, which the settings of the element are kept under.
        /// </summary>
        public static string GetName(FrameworkElement element)
        {
            return element.GetType().Name;
        }

        public static Window FindWindow(FrameworkElement element)
        {
            return Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.FindWindow(element);
        }

        /// <summary>
        /// Puts the window where it was when SaveStateWindow last saved it. A window that was never
        /// saved keeps its place and gets the default size, when one is given.
        /// </summary>
        public static void LoadStateWindow(Window window, System.Drawing.Size defaultSize, bool loadLocation)
        {
            var name = GetName(window);
            var width = StiSettings.GetDouble(name, "Width", defaultSize.IsEmpty ? double.NaN : defaultSize.Width);
            var height = StiSettings.GetDouble(name, "Height", defaultSize.IsEmpty ? double.NaN : defaultSize.Height);

            if (!double.IsNaN(width) && width > 0) window.Width = width;
            if (!double.IsNaN(height) && height > 0) window.Height = height;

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

        public static void LoadStateWindow(Window window)
        {
            LoadStateWindow(window, System.Drawing.Size.Empty, true);
        }

        /// <summary>
        /// Keeps the place, size and maximized state of the window (its normal bounds when it is
        /// maximized).
        /// </summary>
        public static void SaveStateWindow(Window window, System.Drawing.Size defaultSize)
        {
            var name = GetName(window);
            var bounds = window.WindowState == WindowState.Normal
                ? new Rect(window.Left, window.Top, window.ActualWidth, window.ActualHeight)
                : window.RestoreBounds;

            StiSettings.Set(name, "Left", bounds.Left);
            StiSettings.Set(name, "Top", bounds.Top);
            StiSettings.Set(name, "Width", bounds.Width);
            StiSettings.Set(name, "Height", bounds.Height);
            StiSettings.Set(name, "Maximized", window.WindowState == WindowState.Maximized);
            StiSettings.Save();
        }

        public static void SaveStateWindow(Window window)
        {
            SaveStateWindow(window, System.Drawing.Size.Empty);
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
