/*
 * Tells from the current culture name whether to use Russian text (ru, be or uk prefixes) or
 * German text (de); the setup windows check German first.
 */
using System.Globalization;

namespace Stimulsoft.App.Setup
{
    internal static class Locale
    {
        #region Methods
        public static bool IsRu
        {
            get
            {
                var culture = CultureInfo.CurrentCulture;
                // Matching is a case-sensitive prefix test on the name, so "uk-UA" counts while an
                // invariant culture with an empty name does not.
                return culture.Name.StartsWith("ru") || culture.Name.StartsWith("be") || culture.Name.StartsWith("uk");
            }
        }

        public static bool IsDe
        {
            get
            {
                var culture = CultureInfo.CurrentCulture;
                return culture.Name.StartsWith("de");
            }
        }
        #endregion
    }
}
