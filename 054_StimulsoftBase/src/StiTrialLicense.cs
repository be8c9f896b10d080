/*
 * Holds the current trial license as both raw text and a parsed key, and keeps the two set
 * together or both cleared. SetKey parses and validates the text and clears both on any failure.
 * The Key setter throws on failure, while internal callers may pass false to fail silently.
 */
using System;
using Stimulsoft.Base.Licenses;

namespace Stimulsoft.Base
{
    public static class StiTrialLicense
    {
        #region Constants
        public const string Prefix = "STIT1:";
        #endregion

        #region Properties.Static
        public static StiTrialLicenseKey LicenseKey { get; private set; }

        private static string key;
        public static string Key
        {
            get { return key; }
            set { SetKey(value, true); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Blank or whitespace input clears the key without error, even when throwException is
        /// true.
        /// </summary>
        internal static void SetKey(string value, bool throwException)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                Clear();
                return;
            }

            StiTrialLicenseKey licenseKey = null;
            try
            {
                licenseKey = StiTrialLicenseKey.Parse(value);
            }
            catch (Exception)
            {
                // With throwException false, the parse error is dropped and the code goes on to
                // the invalid-key path below.
                if (throwException)
                    throw;
            }

            if (licenseKey == null || !StiTrialLicenseValidator.IsValid(licenseKey))
            {
                Clear();
                if (throwException) throw new Exception("The trial license key is not valid!");
                return;
            }

            // Both fields are assigned only after validation succeeds, so the pair never mixes new
            // and old values.
            LicenseKey = licenseKey;
            StiTrialLicense.key = value;
        }

        private static void Clear()
        {
            StiTrialLicense.key = null;
            StiTrialLicense.LicenseKey = null;
        }
        #endregion
    }
}
