using Stimulsoft.Base.Localization;
using Stimulsoft.Base;

namespace Stimulsoft.Report.WpfDesign.Helpers
{
    /// <summary>
    /// Message text comes from the localization tables on each read, so it follows the current UI
    /// language.
    /// </summary>
    public static class StiFieldChecker
    {
        #region Properties
        /// <summary>
        /// Gets the message about require field "Name".
        /// </summary>
        public static string NameRequire => string.Format(StiLocalization.Get("Errors", "FieldRequire"),
            StiHint.CreateHint(StiLocalization.Get("Report", "LabelName")));

        /// <summary>
        /// Gets the message about require field "Alias".
        /// </summary>
        public static string AliasRequire => string.Format(StiLocalization.Get("Errors", "FieldRequire"),
            StiHint.CreateHint(StiLocalization.Get("PropertyMain", "Alias")));
        #endregion

        #region Methods
        /// <summary>
        /// Formats the localized "name exists" error with the given name. A null or empty name is
        /// inserted as an empty string, so the message still builds.
        /// </summary>
        public static string NameExists(string name)
        {
            return string.Format(StiLocalization.Get("Errors", "NameExists"), name);
        }
        #endregion
    }
}
