/*
 * Builds localized validation messages for required fields and duplicate names from resource
 * strings.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Helper
{
    public static class StiFieldChecker
    {
        /// <summary>
        /// Each property rebuilds its text on every read, inserting the field label, wrapped by
        /// StiHint.CreateHint, into the FieldRequire template.
        /// </summary>
        public static string AddressRequire => string.Format(
            StiLocalization.Get("Errors", "FieldRequire"),
            StiHint.CreateHint(StiLocalization.Get("Report", "Address")));

        public static string NameRequire => string.Format(
            StiLocalization.Get("Errors", "FieldRequire"),
            StiHint.CreateHint(StiLocalization.Get("Report", "LabelName")));

        public static string AliasRequire => string.Format(
            StiLocalization.Get("Errors", "FieldRequire"),
            StiHint.CreateHint(StiLocalization.Get("PropertyMain", "Alias")));

        /// <summary>
        /// Fills the NameExists template with the given name as it is.
        /// </summary>
        public static string NameExists(string name)
        {
            return string.Format(
                StiLocalization.Get("Errors", "NameExists"),
                name);
        }
    }
}
