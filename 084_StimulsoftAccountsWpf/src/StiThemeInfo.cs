using Stimulsoft.Base.Wpf;

namespace Stimulsoft.Accounts.Wpf
{
    /// <summary>
    /// Joins the profile's themes page to the program that shows it: the program allows the page (AllowTheme), answers
    /// its current theme (GetThemeInfo) and applies the theme chosen there (ThemeUpdate).
    /// </summary>
    public static class StiThemeInfo
    {
        #region Properties
        /// <summary>
        /// Whether the profile window shows its themes page; off until the program allows it.
        /// </summary>
        public static bool AllowTheme { get; set; }
        #endregion

        #region Events
        public static event StiThemeInfoHandler ThemeUpdate;

        public static event StiThemeInfoHandler GetThemeInfo;
        #endregion

        #region Methods
        public static void InvokeThemeUpdate(StiSkinBackground background, StiSkinForeground foreground)
        {
            ThemeUpdate?.Invoke(new StiThemeInfoEventArgs(background, foreground));
        }

        /// <summary>
        /// The program's current theme: the current skin's, unless the program answers another.
        /// </summary>
        public static StiThemeInfoEventArgs InvokeGetThemeInfo()
        {
            var e = new StiThemeInfoEventArgs(StiWpfSkinHelper.CurrentBackground, StiWpfSkinHelper.CurrentForeground);
            GetThemeInfo?.Invoke(e);
            return e;
        }
        #endregion
    }
}
