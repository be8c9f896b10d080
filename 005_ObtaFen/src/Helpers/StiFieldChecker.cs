/*
 * Builds localized validation messages. The two required-field texts insert a hint-wrapped field
 * label into the shared FieldRequire format, and NameExists inserts the given name into the
 * NameExists format. Each property rebuilds its text on every read, so it follows the current
 * localization.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;

namespace ObtaFen.Helpers
{
    public static class StiFieldChecker
    {
        public static string NameRequire
        {
            get 
            { 
                return string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiHint.CreateHint(StiLocalization.Get("Report", "LabelName"))); 
            }
        }

        public static string AliasRequire
        {
            get
            {
                return string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiHint.CreateHint(StiLocalization.Get("PropertyMain", "Alias")));
            }
        }

        public static string NameExists(string name)
        {
            return string.Format(StiLocalization.Get("Errors", "NameExists"), name);
        }
    }
}
