using System.Windows;

namespace Stimulsoft.Report.Wpf
{
    /// <summary>
    /// The viewer's name for Controls.Wpf's window helper (Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper),
    /// which names the windows and panels and keeps their place and size between sessions; the viewer's
    /// files and the designer's window settings call it under this name.
    /// </summary>
    public static class StiWindowHelper
    {
        #region Methods
        public static string GetName(FrameworkElement element)
        {
            return Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.GetName(element);
        }

        public static Window FindWindow(FrameworkElement element)
        {
            return Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.FindWindow(element);
        }

        public static void LoadStateWindow(Window window, System.Drawing.Size defaultSize, bool loadLocation)
        {
            Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.LoadStateWindow(window, defaultSize, loadLocation);
        }

        public static void LoadStateWindow(Window window)
        {
            Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.LoadStateWindow(window);
        }

        public static void SaveStateWindow(Window window, System.Drawing.Size defaultSize)
        {
            Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.SaveStateWindow(window, defaultSize);
        }

        public static void SaveStateWindow(Window window)
        {
            Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.SaveStateWindow(window);
        }

        public static Size LoadSize(Window window)
        {
            return Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.LoadSize(window);
        }
        #endregion
    }
}
