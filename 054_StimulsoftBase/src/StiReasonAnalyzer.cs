/*
 * Works out why the library would run in trial mode and turns that reason into a sentence for the
 * user. GetReason checks conditions in a fixed order and returns the first that applies, so an
 * earlier check hides any later one. GetMessage first tries a trial-period wording based on
 * StiTrialState and falls back to a per-reason text. WriteToConsole wraps GetMessage and prints
 * only when the text differs from the last one it saw, which it keeps in a static field. The same
 * platform filter over key products drives both the reason check and the expiration date shown in
 * messages.
 */
using System;
using System.Linq;
using System.Globalization;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Licenses;

namespace Stimulsoft.Base
{
    public static class StiReasonAnalyzer
    {
        #region Constants
        /// <summary>
        /// Every date in the messages uses this pattern with the invariant culture, so dates read
        /// the same under any current culture.
        /// </summary>
        private const string DateFormat = "yyyy-MM-dd";
        private const string TrialPeriodIsOverMessage = "Your trial period is over.";
        private const string TrialPeriodEndsMessage = "You are using a trial version and your trial period ends in {0} days.";
        private const string KeyIsNotSetMessage = "You are using a trial version, the license key is not set.";
        private const string KeyIsNotSetAndTrialIsOverMessage = "Your trial period is over and the license key is not set.";
        private const string KeyIsNotSetAndTrialEndsMessage = "The license key is not set, your trial period ends in {0} days.";
        private const string KeyCannotBeReadMessage = "You are using a trial version, the license key cannot be read, it is damaged or incomplete.";
        private const string KeyIsBlockedMessage = "You are using a trial version, the license key is blocked or its user name is not valid.";
        private const string KeySignatureIsInvalidMessage = "You are using a trial version, the license key is not signed by Stimulsoft.";
        private const string TrialKeyIsRejectedMessage = "You are using a trial version, the trial license key is not valid.";
        private const string KeyHasNoProductsMessage = "You are using a trial version, the license key contains no products.";
        private const string ProductIsNotAvailableMessage = "You are using a trial version, the license key is not for the {0} platform.";
        /// <summary>
        /// {0} is the latest expiration date among the key's products for the platform, and {1} is
        /// the build creation date.
        /// </summary>
        private const string BuildIsNewerThanKeyMessage = "You are using a trial version, the license key covers builds released up to {0}, and this build is from {1}.";
        private const string TrialKeyIsActiveMessage = "You are using a trial version, the trial license key is active until {0}, {1} days left.";
        private const string AssembliesAreNotOriginalMessage = "The assemblies are not the original ones, the license key cannot be checked.";
        #endregion

        #region Methods
        /// <summary>
        /// Returns None only when every check passes. The order matters: assembly identity comes
        /// first, then an active trial key (which wins even when a full key is also present), then
        /// a missing key, no products, no product for the platform, and date coverage. For example,
        /// a key whose only .NET product expires before StiVersion.Created yields
        /// BuildIsNewerThanKey.
        /// </summary>
        public static StiTrialReason GetReason(StiLicensePlatform platform = StiLicensePlatform.Net)
        {
            var typeName = typeof(StiLicense).AssemblyQualifiedName;
            // If the type's assembly-qualified name lacks this public key token, no other check
            // runs.
            if (!typeName.Contains("PublicKeyToken=73df5cf8c5255bdd"))
                return StiTrialReason.AssembliesAreNotOriginal;

            var key = StiLicenseKeyValidator.GetLicenseKey();

            if (StiTrialLicense.LicenseKey != null)
                return StiTrialReason.TrialLicenseKeyIsUsed;

            // With no usable key, a rejection reason recorded by StiLicense takes precedence;
            // KeyIsNotSet is reported only when that reason is None.
            if (key == null)
                return StiLicense.KeyRejectionReason == StiTrialReason.None ? StiTrialReason.KeyIsNotSet : StiLicense.KeyRejectionReason;

            if (key.Products == null || !key.Products.Any())
                return StiTrialReason.KeyHasNoProducts;

            var products = GetPlatformProducts(key, platform);
            if (!products.Any())
                return StiTrialReason.ProductIsNotAvailable;

            // One product expiring strictly after the build date is enough; an expiration equal to
            // StiVersion.Created does not count.
            var exp = products.Any(p => p.ExpirationDate > StiVersion.Created);
            if (!exp)
                return StiTrialReason.BuildIsNewerThanKey;

            return StiTrialReason.None;
        }

        /// <summary>
        /// Returns null when there is nothing to report.
        /// </summary>
        public static string GetMessage(StiLicensePlatform platform = StiLicensePlatform.Net)
        {
            var reason = GetReason(platform);
            if (reason == StiTrialReason.None)
                return null;

            // The trial-period text applies only to KeyIsNotSet and TrialLicenseKeyIsUsed in the
            // Reminder or Expired phases; in every other case it is null and the plain reason text
            // is used.
            return GetTrialPeriodMessage(reason) ?? GetReasonMessage(reason, platform);
        }

        /// <summary>
        /// Holds the last text passed through WriteToConsole, including null, so repeated calls
        /// with an unchanged reason print only once.
        /// </summary>
        private static string lastConsoleMessage;

        public static string WriteToConsole(StiLicensePlatform platform = StiLicensePlatform.Net)
        {
            var message = GetMessage(platform);
            // A repeat of the last message, even null, returns without printing. A change to null
            // still updates the field, so a later non-null message prints again.
            if (message == lastConsoleMessage)
                return message;

            lastConsoleMessage = message;
            if (message == null)
                return null;
            
            Console.WriteLine(message);
            return message;
        }

        private static string GetReasonMessage(StiTrialReason reason, StiLicensePlatform platform)
        {
            switch (reason)
            {
                case StiTrialReason.KeyIsNotSet:
                    return KeyIsNotSetMessage;

                case StiTrialReason.KeyCannotBeRead:
                    return KeyCannotBeReadMessage;

                case StiTrialReason.KeyIsBlocked:
                    return KeyIsBlockedMessage;

                case StiTrialReason.KeySignatureIsInvalid:
                    return KeySignatureIsInvalidMessage;

                case StiTrialReason.TrialKeyIsRejected:
                    return TrialKeyIsRejectedMessage;

                case StiTrialReason.KeyHasNoProducts:
                    return KeyHasNoProductsMessage;

                case StiTrialReason.ProductIsNotAvailable:
                    return string.Format(ProductIsNotAvailableMessage, GetPlatformName(platform));

                case StiTrialReason.BuildIsNewerThanKey:
                    return string.Format(BuildIsNewerThanKeyMessage, GetExpirationDate(platform), GetBuildDate());

                case StiTrialReason.TrialLicenseKeyIsUsed:
                    return GetTrialKeyIsActiveMessage();

                case StiTrialReason.AssembliesAreNotOriginal:
                    return AssembliesAreNotOriginalMessage;
            }

            // Any reason without a case above yields an empty string, not null.
            return string.Empty;
        }

        private static string GetTrialKeyIsActiveMessage()
        {
            // Only reached for TrialLicenseKeyIsUsed, which GetReason returns only when this key
            // is non-null.
            var key = StiTrialLicense.LicenseKey;

            var endDate = key.EndDate.ToString(DateFormat, CultureInfo.InvariantCulture);

            return string.Format(TrialKeyIsActiveMessage, endDate, StiTrialState.GetDaysLeft());
        }

        /// <summary>
        /// Returns null for other reasons and for any trial phase other than Reminder and Expired,
        /// which lets the caller fall back to GetReasonMessage.
        /// </summary>
        private static string GetTrialPeriodMessage(StiTrialReason reason)
        {
            switch (reason)
            {
                case StiTrialReason.KeyIsNotSet:
                case StiTrialReason.TrialLicenseKeyIsUsed:
                    {
                        var isKeyNotSet = reason == StiTrialReason.KeyIsNotSet;
                        // For example, KeyIsNotSet in the Reminder phase with 5 days left gives
                        // "The license key is not set, your trial period ends in 5 days."
                        switch (StiTrialState.GetPhase())
                        {
                            case StiTrialPhase.Reminder:
                                var format = isKeyNotSet
                                    ? KeyIsNotSetAndTrialEndsMessage
                                    : TrialPeriodEndsMessage;

                                return string.Format(format, StiTrialState.GetDaysLeft());

                            case StiTrialPhase.Expired:
                                return isKeyNotSet
                                    ? KeyIsNotSetAndTrialIsOverMessage
                                    : TrialPeriodIsOverMessage;

                        }
                        break;
                    }
            }

            return null;
        }

        private static string GetBuildDate()
        {
            return StiVersion.Created.ToString(DateFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads the key again rather than receiving it. Returns an empty string when there is no
        /// key or no product for the platform; otherwise it returns the latest expiration among the
        /// matching products.
        /// </summary>
        private static string GetExpirationDate(StiLicensePlatform platform)
        {
            var key = StiLicenseKeyValidator.GetLicenseKey();
            if (key == null)
                return string.Empty;

            var products = GetPlatformProducts(key, platform);
            return products.Any()
                ? products.Max(p => p.ExpirationDate).ToString(DateFormat, CultureInfo.InvariantCulture)
                : string.Empty;
        }

        /// <summary>
        /// A null product list gives an empty array, so callers can test Any without a null check.
        /// </summary>
        private static StiLicenseProduct[] GetPlatformProducts(StiLicenseKey key, StiLicensePlatform platform)
        {
            if (key.Products == null)
                return Array.Empty<StiLicenseProduct>();

            return key.Products.Where(p => IsAvailable(p, platform)).ToArray();
        }

        private static bool IsAvailable(StiLicenseProduct product, StiLicensePlatform platform)
        {
            // While the designer app is running, every product counts for any platform.
            if (StiDesignerAppStatus.IsRunning)
                return true;

            // Any platform value other than Web is treated as .NET.
            return platform == StiLicensePlatform.Web
                ? product.IsWebFrameworkAvailable()
                : product.IsNetFrameworkAvailable();
        }

        private static string GetPlatformName(StiLicensePlatform platform)
        {
            return platform == StiLicensePlatform.Web ? "Web" : ".NET";
        }
        #endregion
    }
}
