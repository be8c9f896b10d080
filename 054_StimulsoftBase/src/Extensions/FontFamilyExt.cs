/*
 * Resolves font family names under a configurable culture setting. GetLCIDByCultureSetting turns
 * the FontName mode and FontCulture into a locale id, and GetNameByCultureSetting asks the family
 * for its name under that id. ContainsName matches a given name against the family's default name,
 * its name under the configured id, its name under id 0, and its name under every specific
 * culture. The two static settings are shared by the whole process and read again on every call.
 */
using System.Drawing;
using System.Globalization;

namespace Stimulsoft.Base.Extensions
{
    public static class FontFamilyExt
    {
        #region Fields

        /// <summary>
        /// Selects which culture GetLCIDByCultureSetting uses; the default System mode takes
        /// FontCulture.
        /// </summary>
        internal static StiFontName FontName { get; set; } = StiFontName.System;

        /// <summary>
        /// Read only in System mode, where its name is first turned into a specific culture before
        /// the LCID is taken.
        /// </summary>
        internal static CultureInfo FontCulture { get; set; } = new CultureInfo("en-us");

        #endregion

        #region Methods

        internal static int GetLCIDByCultureSetting()
        {
            // Stays 0 when FontName matches none of the three cases or when creating a culture
            // throws, because the empty catch swallows the error.
            var culture = 0;

            try
            {
                switch (FontName)
                {
                    case StiFontName.System:
                        culture = CultureInfo.CreateSpecificCulture(FontCulture.Name).LCID;
                        break;

                    case StiFontName.Localization:
                        // A null CultureName falls back to "en"; if the created culture's name
                        // differs from its IETF tag, the culture is rebuilt from the tag before
                        // its LCID is read.
                        var localizationCulture = CultureInfo.CreateSpecificCulture(Localization.StiLocalization.CultureName ?? "en");
                        if (localizationCulture.Name != localizationCulture.IetfLanguageTag)
                            localizationCulture = CultureInfo.CreateSpecificCulture(localizationCulture.IetfLanguageTag);

                        culture = localizationCulture.LCID;
                        break;

                    case StiFontName.English:
                        culture = CultureInfo.CreateSpecificCulture("en").LCID;
                        break;
                }
            }
            catch
            {
            }

            return culture;
        }

        /// <summary>
        /// Unlike ContainsName, this calls GetName directly, so any exception from it reaches the
        /// caller.
        /// </summary>
        public static string GetNameByCultureSetting(this FontFamily fontFamily)
        {
            var lcid = GetLCIDByCultureSetting();
            return fontFamily.GetName(lcid);
        }



        /// <summary>
        /// FontFamily.Name and FontFamily.GetName(); subfont inside e.g. "Arial.ttf"
        /// what you pass in fontName could be either family name or specific culture overload.
        /// Arabic Transparent.ttf; could have family name "Arabic Transparent"
        /// but specific culture name "العربية الشفافة"(ar-sa).
        /// </summary>
        /// <param name="fontFamily"></param>
        /// <param name="fontName"></param>
        /// <returns></returns>
        public static bool ContainsName(this FontFamily fontFamily, string fontName)
        {
            // Checks run from cheapest to costliest and return on the first match; the final loop
            // may call GetName once for each specific culture the runtime knows.
            if (fontFamily.Name == fontName)
                return true;

            if (GetFontFamilyName(fontFamily, GetLCIDByCultureSetting()) == fontName)
                return true;

            if (GetFontFamilyName(fontFamily, 0) == fontName)
                return true;

            foreach (var specificCulture in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
            {
                if (GetFontFamilyName(fontFamily, specificCulture.LCID) == fontName)
                    return true;
            }

            return false;
        }

        private static string GetFontFamilyName(FontFamily fontFamily, int lcid)
        {
            try
            {
                return fontFamily.GetName(lcid);
            }
            catch
            {
                // some fonts, especially symbol fonts, do throw exceptions
                return null;
            }
        }
        #endregion
    }
}
