using System.Linq;
using Stimulsoft.Base.Design;

namespace Stimulsoft.Base.Licenses
{
    /// <summary>
    /// Answers whether a licence key covers a product. Only the key StiLicense has accepted counts,
    /// and StiLicense accepts none, so every check answers "no licence".
    /// </summary>
    public static class StiLicenseKeyValidator
    {
        #region Methods
        public static StiLicenseKey GetLicenseKey()
        {
            return StiLicense.LicenseKey;
        }

        public static bool IsValid(StiProductIdent ident, StiLicenseKey key)
        {
            return IsAccepted(key) && key.Products.Any(p => (p.Ident == ident || p.Ident == StiProductIdent.All) && p.ExpirationDate > StiVersion.Created);
        }

        public static bool IsValidOnAnyPlatform(StiLicenseKey key)
        {
            return IsAccepted(key) && key.Products.Any(p => p.ExpirationDate > StiVersion.Created);
        }

        /// <summary>
        /// In the reports designer application any product of the key counts.
        /// </summary>
        public static bool IsValidInReportsDesignerOrOnPlatform(StiProductIdent ident, StiLicenseKey key)
        {
            return StiDesignerAppStatus.IsRunning ? IsValidOnAnyPlatform(key) : IsValid(ident, key);
        }

        /// <summary>
        /// In the designer application any product of the key counts.
        /// </summary>
        public static bool IsValidInDashboardsDesignerOrOnPlatform(StiProductIdent ident, StiLicenseKey key)
        {
            return StiDesignerAppStatus.IsRunning ? IsValidOnAnyPlatform(key) : IsValid(ident, key);
        }

        public static bool IsTrial(StiLicenseKey key)
        {
            return !IsValidOnAnyPlatform(key);
        }

        private static bool IsAccepted(StiLicenseKey key)
        {
            return key != null && key == StiLicense.LicenseKey && key.Products != null;
        }
        #endregion
    }
}
