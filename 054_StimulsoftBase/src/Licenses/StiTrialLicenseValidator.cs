using System;

namespace Stimulsoft.Base.Licenses
{
    /// <summary>
    /// Checks a trial licence key before StiTrialLicense takes it.
    /// </summary>
    internal static class StiTrialLicenseValidator
    {
        #region Methods
        /// <summary>
        /// A trial key is valid until the end of its end date.
        /// </summary>
        public static bool IsValid(StiTrialLicenseKey key)
        {
            return key != null && key.EndDate.Date >= DateTime.Today;
        }
        #endregion
    }
}
