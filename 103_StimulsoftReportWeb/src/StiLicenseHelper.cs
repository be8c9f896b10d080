using Stimulsoft.Base.Licenses;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// The licence as the web components tell it to their client scripts. No key ships: without a valid key the
    /// client runs as the trial that it already handles.
    /// </summary>
    public static class StiLicenseHelper
    {
        /// <summary>
        /// True when the key is valid for any platform.
        /// </summary>
        public static bool CheckAnyLicense()
        {
            return StiLicenseKeyValidator.IsValidOnAnyPlatform(StiLicenseKeyValidator.GetLicenseKey());
        }

        public static string GetUserName()
        {
            return StiLicenseKeyValidator.GetLicenseKey()?.UserName;
        }

        /// <summary>
        /// True when the key is valid for the web components (reports or dashboards).
        /// </summary>
        public static bool IsValidOnWeb()
        {
            var key = StiLicenseKeyValidator.GetLicenseKey();
            return StiLicenseKeyValidator.IsValid(StiProductIdent.Web, key) || StiLicenseKeyValidator.IsValid(StiProductIdent.DashboardsWeb, key);
        }

        /// <summary>
        /// The viewer shows its own marks unless a valid key says otherwise: no white label.
        /// </summary>
        public static bool GetWhiteLabel()
        {
            return false;
        }

        /// <summary>
        /// The key of the web components is bound to no host here: valid on a host where it is valid on the web.
        /// </summary>
        public static bool IsValidOnHost(string host)
        {
            return IsValidOnWeb();
        }
    }
}
