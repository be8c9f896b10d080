/*
 * Switches the server between a licensed plan and the trial plan. Refresh loads the stored key
 * through the validator and either applies it or falls back to trial. Deactivate deletes the
 * stored keys before forcing trial.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Plans;

namespace Stimulsoft.Server
{
    internal static class StiLicenseKeyExt
    {
        public static void Deactivate()
        {
            StiLicenseKeys.Table.Delete();
            ActivateTrial();
        }

        public static void Refresh()
        {
            var licenseKey = StiServerLicenseKeyValidator.GetLicenseKey();
            if (licenseKey != null)
            {
                Activate(licenseKey);
            }
            else
            {
                ActivateTrial();
            }
        }

        private static void ActivateTrial()
        {
            StiLicenseWorker.PlanIdent = StiPlanIdent.Trial;
        }

        public static void Activate(Stimulsoft.Base.Licenses.StiLicenseKey licenseKey)
        {
            // A key without a plan id still counts as trial, but its product branding below is
            // applied anyway.
            StiLicenseWorker.PlanIdent = licenseKey.PlanId ?? StiPlanIdent.Trial;
            Server.Objects.StiProductInfo.ProductLogo = licenseKey.ProductLogo;
            Server.Objects.StiProductInfo.ProductFavIcon = licenseKey.ProductFavIcon;
            Server.Objects.StiProductInfo.ProductName = licenseKey.ProductName;
        }
    }
}
