using Stimulsoft.Base.Licenses;

namespace Stimulsoft.Form.Helpers
{
    /// <summary>
    /// The licence state of the forms: without a valid key of the forms product the exported forms
    /// carry the trial notice.
    /// </summary>
    public static class StiLicenseHelper
    {
        /// <summary>
        /// Returns true when the product runs as the trial, that is when no accepted licence key
        /// covers the forms.
        /// </summary>
        public static bool LicenseCheck()
        {
            var key = StiLicenseKeyValidator.GetLicenseKey();
            return !StiLicenseKeyValidator.IsValid(StiProductIdent.FormsWin, key)
                && !StiLicenseKeyValidator.IsValid(StiProductIdent.PdfForms, key);
        }

        /// <summary>
        /// The licence key in use (none without a key): the designer shows its products.
        /// </summary>
        public static StiLicenseKey LicenseKey()
        {
            return StiLicenseKeyValidator.GetLicenseKey();
        }

        /// <summary>
        /// The name and version of the forms' assembly, which the designer page shows.
        /// </summary>
        public static string GetAssemblyInfo()
        {
            return typeof(StiLicenseHelper).Assembly.FullName;
        }
    }
}
