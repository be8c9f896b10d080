using System;
using System.IO;
using Stimulsoft.Base.Licenses;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Holds the licence key of the program. No key ships and no key text is read (StiLicenseKey.Get
    /// answers null), so a key that is set is rejected and the program runs as the trial.
    /// </summary>
    public static class StiLicense
    {
        #region Properties.Static
        /// <summary>
        /// The accepted key; null while the program runs as the trial.
        /// </summary>
        public static StiLicenseKey LicenseKey { get; private set; }

        private static string key;
        /// <summary>
        /// The text of the accepted key. Setting it throws on a key that is rejected.
        /// </summary>
        public static string Key
        {
            get { return key; }
            set { SetNewLicenseKey(value, true); }
        }

        /// <summary>
        /// Why the last key that was set has been rejected; None when no key was set.
        /// </summary>
        public static StiTrialReason KeyRejectionReason { get; private set; }
        #endregion

        #region Methods
        /// <summary>
        /// A null, empty or whitespace value removes the current key.
        /// </summary>
        public static void SetNewLicenseKey(string value, bool throwException)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                Clear();
                KeyRejectionReason = StiTrialReason.None;
                return;
            }

            var licenseKey = StiLicenseKey.Get(value);
            if (licenseKey == null || !IsValidLicenseKey(licenseKey))
            {
                Clear();
                KeyRejectionReason = licenseKey == null ? StiTrialReason.KeyCannotBeRead : StiTrialReason.KeySignatureIsInvalid;
                if (throwException) throw new Exception("The license key is not valid!");
                return;
            }

            LicenseKey = licenseKey;
            StiLicense.key = value;
            KeyRejectionReason = StiTrialReason.None;
        }

        public static void LoadFromFile(string path)
        {
            SetNewLicenseKey(File.ReadAllText(path), true);
        }

        /// <summary>
        /// A key is valid only when its signature is verified; no verification key ships with the
        /// program, so no key is valid.
        /// </summary>
        public static bool IsValidLicenseKey(StiLicenseKey licenseKey)
        {
            return false;
        }

        private static void Clear()
        {
            StiLicense.key = null;
            StiLicense.LicenseKey = null;
        }
        #endregion
    }
}
