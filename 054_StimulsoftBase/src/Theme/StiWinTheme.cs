using System.Drawing;

namespace Stimulsoft.Base.Theme
{
    /// <summary>
    /// Reads the accent colour that the user chose in Windows, for the themes that follow the
    /// system's colour.
    /// </summary>
    public static class StiWinTheme
    {
        #region Methods
        /// <summary>
        /// Returns the accent colour of Windows (the DWM AccentColor value, stored as ABGR), or the
        /// actual colour of the program's theme where the system keeps none.
        /// </summary>
        public static Color GetAccentColor()
        {
            try
            {
                using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\DWM"))
                {
                    var value = key?.GetValue("AccentColor");
                    if (value is int abgr)
                        return Color.FromArgb(255, abgr & 0xFF, (abgr >> 8) & 0xFF, (abgr >> 16) & 0xFF);
                }
            }
            catch
            {
            }

            return StiUXTheme.ActualColor;
        }
        #endregion
    }
}
