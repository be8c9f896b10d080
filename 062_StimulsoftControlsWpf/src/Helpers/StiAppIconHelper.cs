using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Stimulsoft.Controls.Wpf.Helpers
{
    /// <summary>
    /// Gives the windows of the controls the icon of the running program (taken from its file once).
    /// </summary>
    public static class StiAppIconHelper
    {
        #region Fields
        private static ImageSource icon;
        private static bool isLoaded;
        #endregion

        #region Methods
        /// <summary>
        /// Returns the icon of the program's file, or null when it has none.
        /// </summary>
        public static ImageSource Get()
        {
            if (isLoaded)
                return icon;

            isLoaded = true;
            try
            {
                var fileName = Process.GetCurrentProcess().MainModule.FileName;
                using (var appIcon = System.Drawing.Icon.ExtractAssociatedIcon(fileName))
                {
                    if (appIcon != null)
                    {
                        icon = Imaging.CreateBitmapSourceFromHIcon(appIcon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                        icon.Freeze();
                    }
                }
            }
            catch
            {
                icon = null;
            }

            return icon;
        }
        #endregion
    }
}
