using System.Windows;
using System.Windows.Media;

namespace Stimulsoft.Controls.Wpf.Helpers
{
    /// <summary>
    /// Finds the window that holds an element.
    /// </summary>
    public static class StiWindowHelper
    {
        #region Methods
        /// <summary>
        /// Returns the element itself when it is a window, else the window found up its logical
        /// (then visual) parents, else the window WPF reports for it; null when there is none.
        /// </summary>
        public static Window FindWindow(FrameworkElement element)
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
        /// Returns the name of the window's section in the settings (where it keeps its state): the
        /// name of its type.
        /// </summary>
        public static string GetName(Window window)
        {
            return window?.GetType().Name;
        }
        #endregion
    }
}
