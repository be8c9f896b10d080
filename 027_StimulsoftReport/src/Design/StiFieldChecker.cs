/*
 * Builds localized validation messages: three properties format the FieldRequire template with a
 * hint made from a field label, and NameExists formats its own template with the given name. The
 * properties recompute on each read, so they follow the current localization.
 */
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Design
{
    public static class StiFieldChecker
    {
        public static string AddressRequire => string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiHint.CreateHint(StiLocalization.Get("Report", "Address")));

        public static string NameRequire => string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiHint.CreateHint(StiLocalization.Get("Report", "LabelName")));

        public static string AliasRequire => string.Format(StiLocalization.Get("Errors", "FieldRequire"),
            StiHint.CreateHint(StiLocalization.Get("PropertyMain", "Alias")));

        public static string NameExists(string name) => string.Format(StiLocalization.Get("Errors", "NameExists"), name);
    }
}
