namespace Stimulsoft.Base.Localization
{
    /// <summary>
    /// Short forms of the StiLocalization look-ups for the categories that code reads most.
    /// </summary>
    public static class Loc
    {
        #region Properties
        public static bool IsRussian => StiLocalization.IsRussian;

        public static bool IsBeRu => StiLocalization.IsBeRu;

        public static bool IsEn => string.IsNullOrEmpty(StiLocalization.CultureName) || StiLocalization.CultureName == "en" || StiLocalization.CultureName.StartsWith("en-");

        /// <summary>
        /// True when the loaded language is written in Cyrillic letters.
        /// </summary>
        public static bool IsCyrillic
        {
            get
            {
                var culture = StiLocalization.CultureName;
                if (string.IsNullOrEmpty(culture)) return false;

                var name = culture.Split('-')[0].ToLowerInvariant();
                return name == "ru" || name == "be" || name == "uk" || name == "bg" || name == "kk" || name == "mk";
            }
        }
        #endregion

        #region Methods
        public static string Get(string category, string key)
        {
            return StiLocalization.Get(category, key);
        }

        public static string GetCleaned(string category, string key)
        {
            return StiLocalization.GetCleaned(category, key);
        }

        public static string GetMain(string key)
        {
            return StiLocalization.Get("PropertyMain", key);
        }

        public static string GetEnum(string key)
        {
            return StiLocalization.Get("PropertyEnum", key);
        }

        public static string GetReport(string key)
        {
            return StiLocalization.Get("Report", key);
        }

        public static string GetNotice(string key)
        {
            return StiLocalization.Get("Notices", key);
        }

        public static string GetColor(string key)
        {
            return StiLocalization.Get("PropertyColor", key);
        }
        #endregion
    }
}
