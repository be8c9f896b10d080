using System;
using System.ComponentModel;

namespace Stimulsoft.Base
{
    /// <summary>
    /// The licence provider that classes name in their LicenseProvider attribute. It grants no licence:
    /// it never reads, accepts or makes a key, and the license it hands out has an empty LicenseKey,
    /// which is the unlicensed (trial) state.
    /// LicenseManager.Validate passes with it, so the classes work as the trial.
    /// </summary>
    public class StiLicenseProvider : System.ComponentModel.LicenseProvider
    {
        #region class StiTrialLicense
        private sealed class StiTrialLicense : License
        {
            public override string LicenseKey => string.Empty;

            public override void Dispose()
            {
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns a license with an empty key (no licence, trial) for any type and context.
        /// </summary>
        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            return new StiTrialLicense();
        }
        #endregion
    }
}
