/*
 * Reports whether the current localization culture name begins with "ru", "be" or "uk", using a
 * case-sensitive prefix test.
 */
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Wizard.Wpf.Helpers
{
    internal static class StiLocaleHelper
    {
        public static bool IsRu
        {
            get
            {
                var name = StiLocalization.CultureName;
                return name.StartsWith("ru") || name.StartsWith("be") || name.StartsWith("uk");
            }
        }
    }
}
