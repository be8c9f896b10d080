using System;

namespace Stimulsoft.Base.Licenses
{
    /// <summary>
    /// A trial licence key, which lets the trial run until its end date. No trial key is read from
    /// text, so StiTrialLicense never holds one.
    /// </summary>
    public class StiTrialLicenseKey
    {
        #region Properties
        public DateTime EndDate { get; set; }
        #endregion

        #region Methods.Static
        /// <summary>
        /// The key text is not read: no key is accepted, so parsing always fails.
        /// </summary>
        public static StiTrialLicenseKey Parse(string value)
        {
            throw new FormatException("The trial license key cannot be read.");
        }
        #endregion
    }
}
