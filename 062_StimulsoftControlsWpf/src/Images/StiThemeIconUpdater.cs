using System;
using System.Windows;
using Stimulsoft.Base.Theme;

namespace Stimulsoft.Controls.Wpf.Images
{
    /// <summary>
    /// Calls an element's image update again when the theme or the icon set changes, while the
    /// element is loaded (it is unhooked when unloaded, so no closed element is kept alive).
    /// </summary>
    public static class StiThemeIconUpdater
    {
        #region Methods
        public static void Init(FrameworkElement element, Action update)
        {
            EventHandler handler = (s, e) => element.Dispatcher.Invoke(update);

            element.Loaded += (s, e) =>
            {
                StiUXTheme.ThemeChanged += handler;
                StiUXTheme.IconSetChanged += handler;
            };

            element.Unloaded += (s, e) =>
            {
                StiUXTheme.ThemeChanged -= handler;
                StiUXTheme.IconSetChanged -= handler;
            };
        }
        #endregion
    }
}
