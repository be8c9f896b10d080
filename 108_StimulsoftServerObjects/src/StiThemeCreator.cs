using System;
using Stimulsoft.Dashboard.Styles;

namespace Stimulsoft.Server.Objects
{
    public static class StiThemeCreator
    {
        #region Methods
        /// <summary>
        /// Returns null for null, empty or unparsable names; parsing ignores case, so
        /// "office2022black" matches Office2022Black.
        /// </summary>
        public static StiTheme New(string identName)
        {
            if (string.IsNullOrEmpty(identName)) return null;

            // Enum.TryParse also accepts numeric strings, and a number outside the listed cases
            // then throws in the overload below.
            if (Enum.TryParse(identName, true, out StiThemeIdent ident) == false) return null;

            return New(ident);
        }

        /// <summary>
        /// Unlike the string overload, an unlisted ident throws instead of returning null.
        /// </summary>
        public static StiTheme New(StiThemeIdent ident)
        {
            switch (ident)
            {
                case StiThemeIdent.Office2013VeryDarkGray:
                    return new StiOffice2013Themes.VeryDarkGray();
                case StiThemeIdent.Office2013White:
                    return new StiOffice2013Themes.White();
                case StiThemeIdent.Office2013LightGray:
                    return new StiOffice2013Themes.LightGray();
                case StiThemeIdent.Office2013DarkGray:
                    return new StiOffice2013Themes.DarkGray();

                case StiThemeIdent.Office2022Black:
                    return new StiOffice2022Themes.Black();
                case StiThemeIdent.Office2022White:
                    return new StiOffice2022Themes.White();
                case StiThemeIdent.Office2022LightGray:
                    return new StiOffice2022Themes.LightGray();
                case StiThemeIdent.Office2022DarkGray:
                    return new StiOffice2022Themes.DarkGray();

                default:
                    throw StiNotRecognizedException.Get(ident);
            }
        }
        #endregion
    }
}
