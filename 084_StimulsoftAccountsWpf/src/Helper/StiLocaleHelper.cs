/*
 * Maps the current localization culture to language choices.
 */
using Stimulsoft.Base.Localization;
using System;

namespace Stimulsoft.Accounts.Wpf.Helper
{
    internal static class StiLocaleHelper
    {
        public static bool IsRu
        {
            get
            {
                var cultureName = StiLocalization.CultureName;

                // Russian, Belarusian and Ukrainian cultures all count as true here.
                return cultureName.StartsWith("ru") || cultureName.StartsWith("be") || cultureName.StartsWith("uk");
            }
		}
        /// <summary>
        /// Russian is checked before German, and any other language gives "en".
        /// </summary>
        public static string GetCurrentLocalization()
        {
            if (StiLocalization.IsRussian)
                return "ru";

            if (StiLocalization.IsDe)
                return "de";

            return "en";
        }
    }
}
