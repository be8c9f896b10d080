using System;

namespace Stimulsoft.Base.Licenses
{
    /// <summary>
    /// The state of the trial period given by the active trial licence key. Without such a key the
    /// trial is silent: the program shows its usual trial marks and no period message.
    /// </summary>
    public static class StiTrialState
    {
        #region Methods
        public static int GetDaysLeft()
        {
            var key = StiTrialLicense.LicenseKey;
            if (key == null)
                return 0;

            return Math.Max(0, (key.EndDate.Date - DateTime.Today).Days);
        }

        public static StiTrialPhase GetPhase()
        {
            var key = StiTrialLicense.LicenseKey;
            if (key == null)
                return StiTrialPhase.Silent;

            return key.EndDate.Date < DateTime.Today ? StiTrialPhase.Expired : StiTrialPhase.Reminder;
        }
        #endregion
    }
}
