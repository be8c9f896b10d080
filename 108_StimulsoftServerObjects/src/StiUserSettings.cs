/*
 * Holds a user's chosen localization, a second AutoLocalization value and a theme that starts as
 * the Office 2022 white theme.
 */
namespace Stimulsoft.Server.Objects
{
    public class StiUserSettings : Base.StiKeyObject
    {
        #region Properties
        public string? AutoLocalization { get; set; }

        public string Localization { get; set; }

        public StiTheme Theme { get; set; } = new StiOffice2022Themes.White();
        #endregion

        #region Methods.static
        /// <summary>
        /// Returns Localization first, then AutoLocalization, then "En". Null settings and empty
        /// strings fall through; for example, Localization "" with AutoLocalization "De" returns
        /// "De".
        /// </summary>
        public static string GetLocalization(StiUserSettings settings)
        {
            if (settings != null)
            {
                if (!string.IsNullOrEmpty(settings.Localization))
                    return settings.Localization;

                if (!string.IsNullOrEmpty(settings.AutoLocalization))
                    return settings.AutoLocalization;
            }
            return "En"; // Default English
        }
        #endregion
    }
}
