/*
 * Builds localized validation messages for required fields and duplicate names. Each property
 * fills the field-required template with a hint-wrapped field label and is recomputed on every
 * read, so it follows the current localization.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Design.Helpers
{
    public static class StiFieldChecker
    {
        public static string AddressRequire => string.Format(
            StiLocalization.Get("Errors", "FieldRequire"),
            StiHint.CreateHint(StiLocalization.Get("Report", "Address")));

        public static string NameRequire => string.Format(
            StiLocalization.Get("Errors", "FieldRequire"),
            StiHint.CreateHint(StiLocalization.Get("Report", "LabelName")));

        public static string AliasRequire => string.Format(
            StiLocalization.Get("Errors", "FieldRequire"),
            StiHint.CreateHint(StiLocalization.Get("PropertyMain", "Alias")));

        public static string NameExists(string name) =>
            string.Format(StiLocalization.Get("Errors", "NameExists"), name);
    }
}
