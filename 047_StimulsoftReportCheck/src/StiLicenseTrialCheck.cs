#region Using
using Stimulsoft.Base;
using Stimulsoft.Report.Helper;
#endregion Using

namespace Stimulsoft.Report.Check
{
    /// <summary>
    /// The check that the program runs as the trial: found while no valid licence key is set (no key ships and none is made
    /// here, so it is always found). The checker's settings keep it on.
    /// </summary>
    public class StiLicenseTrialCheck : StiCheck
    {
        #region Properties.Override
        public override string ShortMessage => StiLocalizationExt.Get("CheckReport", "StiLicenseTrialCheckShort");

        public override string LongMessage => StiLocalizationExt.Get("CheckReport", "StiLicenseTrialCheckLong");

        public override StiCheckStatus Status => StiCheckStatus.Warning;

        public override StiCheckObjectType ObjectType => StiCheckObjectType.Report;
        #endregion

        #region Methods.Override
        public override object ProcessCheck(StiReport report, object obj)
        {
            var key = StiLicense.LicenseKey;
            if (key != null && StiLicense.IsValidLicenseKey(key)) return null;

            return new StiLicenseTrialCheck { Element = obj };
        }
        #endregion
    }
}
