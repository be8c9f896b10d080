/*
 * Checks the signed-in account, licence and subscription state, and produces the warnings, dialogs
 * and renewal links the accounts UI shows when something is missing or expired. The check methods
 * read the shared StiAccountSettings.CurrentAccount and return true when work may continue; some
 * show a modal window and others raise notifications through InvokeShowNewNotifications. The
 * ProductsExpired and GetProductExpiresInfo methods fetch developer products from
 * StiUserInfo.Connection, compare ExpiredDate with the local clock, and return localized text or
 * null. Server and other failures in those methods are caught and reported as "no message" or
 * false rather than thrown.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using Stimulsoft.Base;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Server.Connect;
using Stimulsoft.Server.Objects;
using Stimulsoft.Accounts.Wpf.Authorization;
using Stimulsoft.Accounts.Wpf.Helper;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Accounts.Wpf.Notifications
{
    public class StiAccountChecker : IStiAccountChecker
    {
        #region IStiAccountChecker.Methods

        public bool CheckIsLogin(IntPtr? intPtr = null)
        {
            // A user counts as logged in only when a User object exists and has a non-empty
            // session key.
            if (StiAccountSettings.CurrentAccount.User == null ||
               ((StiAccountSettings.CurrentAccount.User != null) && string.IsNullOrEmpty(StiAccountSettings.CurrentAccount.User.SessionKey)))
            {
                var window = new StiAuthorizationWindow();
                // Setting the Win32 owner keeps the WPF dialog tied to a native host window when a
                // handle is given.
                var helper = new WindowInteropHelper(window);
                if (intPtr.HasValue)
                    helper.Owner = intPtr.Value;
                // ShowDialog returns a nullable bool; a window closed without a result is treated
                // as a failed login.
                return window.ShowDialog() ?? false;
            }
            return true;
        }

        public bool CheckSessionNotice(StiNotice notice)
        {
            // Only these notices force a new login; DeniedAccess qualifies only when its first
            // argument is "User", and a null Arguments list leaves it unmatched.
            if (notice != null &&
                (notice.Ident == StiNoticeIdent.WrongPassword ||
                notice.Ident == StiNoticeIdent.FailedRedeemExtraMonthsFromKey ||
                notice.Ident == StiNoticeIdent.FailedRedeemTrialFromKey ||
                (notice.Ident == StiNoticeIdent.DeniedAccess && notice.Arguments?.FirstOrDefault() == "User")))
            {
                if (StiAccountSettings.CurrentAccount.User != null)
                {
                    // Clearing and saving the session key makes the next CheckIsLogin call open
                    // the authorization window again.
                    StiAccountSettings.CurrentAccount.User.SessionKey = null;
                    StiAccountSettings.CurrentAccount.User.SaveToFile();
                }

                // Only a wrong password goes further and logs the account out completely.
                if (notice.Ident == StiNoticeIdent.WrongPassword)
                    StiAccountSettings.CurrentAccount.Logout();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks if the current user account is activated.
        /// </summary>
        /// <param name="handler">The pointer to the owner window.</param>
        /// <returns>True if the user is activated, false otherwise.</returns>
        public bool CheckUserActivated(IntPtr handler)
        {
            // A product licence key skips the activation check entirely.
            if (StiLicense.LicenseKey != null && StiLicense.LicenseKey.IsProductLicense)
                return true;

            // With no user there is nothing to activate, so the caller may continue.
            if (StiAccountSettings.CurrentAccount?.User == null)
                return true;

            if (!StiAccountSettings.CurrentAccount.User.Activated)
            {
                var window = new StiResendEmailWindow();
                StiWindowHelper.SetOwner(window, handler);

                return window.ShowDialog() ?? false;
            }

            return true;
        }

        /// <summary>
        /// Checks if the trial period of the current user has expired.
        /// </summary>
        /// <returns>True if the trial period has not expired, false otherwise.</returns>
        public bool CheckTrialExpired()
        {
            if (StiAccountSettings.CurrentAccount?.User == null) return true;
            if (StiAccountSettings.CurrentAccount.User.Expired)
            {
                var message = new StiAccountNotificationEventArgs
                {
                    Title = StiNotice.ActivationTrialExpired(),
                    Message = StiNotice.ActivationTrialExpired(),
                    Icon = StiAccountMessageIcon.Warning,
                    Button = StiAccountMessageButton.Ok
                };
                // The expiry notice is raised as an event for the UI to display; this method
                // itself shows no window.
                StiAccountSettings.CurrentAccount.InvokeShowNewNotifications(
                    new StiAccountNotificationCollectionEventArgs
                    {
                        Messages = new List<StiAccountNotificationEventArgs> { message }
                    });
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks if the user's current product is expired.
        /// </summary>
        /// <returns>
        /// True if the product is not expired; otherwise, false.
        /// </returns>
        public bool CheckProductExpired()
        {
            var license = StiLicenseKeyValidator.GetLicenseKey();

            if (license == null || license.Products == null || license.Products.Count == 0)
                return true;

            // Products are compared with the build's creation date, not today: if even one product
            // expires after the build was created, the check passes.
            if (license.Products.All(p => p.ExpirationDate < StiVersion.Created))
            {
                var message = new StiAccountNotificationEventArgs
                {
                    Title = StiNotice.Warning(),
                    Message = StiNotice.SubscriptionExpired(),
                    Icon = StiAccountMessageIcon.Error,
                    Button = StiAccountMessageButton.Ok,
                    ActionRenewUrl = GetRenewUrl(license.Products[0])
                };

                StiAccountSettings.CurrentAccount.InvokeShowNewNotifications(
                    new StiAccountNotificationCollectionEventArgs
                    {
                        Messages = new List<StiAccountNotificationEventArgs> { message }
                    });
                return false;
            }
            return true;
        }

        private string GetRenewUrl(StiLicenseProduct product)
        {
            // Without a product the link falls back to the "ultimate" purchase page.
            var prod = "ultimate";

            if (product != null)
            {
                prod = (product.Ident == StiProductIdent.Cloud) ? "cloud" : product.Ident.ToString().ToLower();
            }

            var type = string.Empty;
            // The renewal type is added only while the product is still within its grace period.
            if (product != null && !StiProductHelper.IsGracePeriodOver(product.ExpirationDate))
            {
                type = "?type=renewal";
            }

            var lang = StiLocalization.IsRussian ? "ru" : "en";

            // The session key needs "?" when it is the first query parameter and "&" after
            // "?type=renewal". For example, a Cloud product inside its grace period with Russian
            // UI gives ru/online-store/purchase/cloud?type=renewal&sessionKey=...
            var sessionKey = type == string.Empty
                ? $"?sessionKey={StiAccountSettings.CurrentAccount.User.SessionKey}"
                : $"&sessionKey={StiAccountSettings.CurrentAccount.User.SessionKey}";

            return $"https://www.vendor.example/{lang}/online-store/purchase/{prod}{type}{sessionKey}";
        }

        public string ProductsExpired()
        {
            return ProductsExpired(false);
        }

        /// <summary>
        /// Checks if all products are expired.
        /// </summary>
        /// <param name="shotMessage">Whether to return the short message.</param>
        /// <returns>The expiration message if all products are expired; otherwise, null.</returns>
        public string ProductsExpired(bool shotMessage)
        {
            try
            {
                // Queries the server on every call; any exception, including one thrown here, is
                // turned into a null result.
                var dp = StiUserInfo.Connection.Developers.Products.FetchAll();

                if (dp.Count < 1)
                {
                    return null;
                }

                var nowDate = DateTime.Now;

                foreach (var product in dp)
                {
                    // A single product with a future expiry date means no message; the message is
                    // returned only when every product has expired.
                    if (product.ExpiredDate > nowDate)
                    {
                        return null;
                    }
                }

                return shotMessage ? Loc.Get("Notices", "SubscriptionExpiredShort") : StiNotice.SubscriptionExpired().ToString();
            }
            catch
            {
                return null;
            }
        }

        public string ProductsExpired(int outDays)
        {
            return ProductsExpired(outDays, false);

        }
        /// <summary>
        /// Checks if the products expire earlier than the specified number of days.
        /// </summary>
        /// <param name="outDays">The number of days to check before the products expire.</param>
        /// <param name="shotMessage">Whether to return the short message.</param>
        /// <returns>The expiration message if the products expire earlier than the specified number of days; otherwise, null.</returns>
        public string ProductsExpired(int outDays, bool shotMessage)
        {
            var dp = StiUserInfo.Connection.Developers.Products.FetchAll();

            return ProductsExpired(outDays, shotMessage, dp);
        }

        private string ProductsExpired(int outDays, bool shotMessage, List<StiDeveloperProduct> products)
        {
            try
            {
                // An empty list returns null without messages.
                if (products.Count < 1) { return null; }

                var nowDate = DateTime.Now;
                var isExpired = true;
                var expiredDate = string.Empty;
                var expiredDays = 0;

                foreach (var product in products)
                {
                    expiredDate = product.ExpiredDate.ToLongDateString();
                    // TimeSpan.Days truncates toward zero, so 29 days and 23 hours counts as 29,
                    // and a date half a day in the past counts as 0.
                    expiredDays = (product.ExpiredDate - nowDate).Days;
                    // The loop stops at the first product with at least outDays remaining. With
                    // outDays 30 and products at 10 and 45 days, the first continues, the second
                    // sets isExpired false, and expiredDays ends at 45.
                    if (expiredDays >= outDays)
                    {
                        isExpired = false;
                        break;
                    }

                }

                // The short form is always formatted with expiredDays from the last product
                // examined; the long form is returned only when no product reached outDays, using
                // that product's long date.
                return shotMessage ? string.Format(Loc.Get("Notices", "SubscriptionExpiredDays"), expiredDays) : isExpired ? string.Format(StiNotice.SubscriptionExpiredDate().ToString(), expiredDate) : null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// An empty product list leaves isExpired true, while a failed fetch returns false.
        /// </summary>
        private bool IsProductsExpired(int outDays)
        {
            try
            {
                var products = StiUserInfo.Connection.Developers.Products.FetchAll();
                var nowDate = DateTime.Now;
                var isExpired = true;
                foreach (var product in products)
                {
                    if ((product.ExpiredDate - nowDate).Days >= outDays)
                    {
                        isExpired = false;
                        break;
                    }

                }
                return isExpired;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Same test as above on an already fetched list, with no exception handling; true when no
        /// product has outDays or more left.
        /// </summary>
        private bool IsProductsExpired(int outDays, List<StiDeveloperProduct> products)
        {
            var nowDate = DateTime.Now;
            var isExpired = true;
            foreach (var product in products)
            {
                if ((product.ExpiredDate - nowDate).Days >= outDays)
                {
                    isExpired = false;
                    break;
                }

            }
            return isExpired;
        }

        private StiDeveloperProduct GetProductsExpired(int outDays, List<StiDeveloperProduct> products)
        {
            if (!IsProductsExpired(outDays, products))
            {
                return null;
            }

            // When all products fall short of the limit, the first one in the list stands for the
            // whole set.
            return products.FirstOrDefault();
        }

        public bool GetProductExpiresInfo(out string longMessage, out string shotMessage, out string renewalUrl)
        {
            longMessage = string.Empty;
            shotMessage = string.Empty;
            renewalUrl =string.Empty;

            try
            {
                // Without a session key the server is not queried and no expiry info is reported.
                if (string.IsNullOrWhiteSpace(StiUserInfo.Connection.SessionKey))
                {
                    return false;
                }

                var products = StiUserInfo.Connection.Developers.Products.FetchAll();

                if (products.Count < 1)
                {
                    return false;
                }

                var nowDate = DateTime.Now;

                foreach (var product in products)
                {
                    // Any product still valid today means no expiry info; the outputs stay empty
                    // strings.
                    if (product.ExpiredDate > nowDate)
                    {
                        return false;
                    }
                }

                shotMessage = Loc.Get("Notices", "SubscriptionExpiredShort");
                longMessage = StiNotice.SubscriptionExpired().ToString();

                // FirstOrDefault cannot be null here because an empty list returned earlier.
                renewalUrl = GetRenewalUrl(products.FirstOrDefault());

                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool GetProductExpiresInfo(int outDaysLimit, out string longMessage, out string shotMessage, out string renewalUrl)
        {
            longMessage = string.Empty;
            shotMessage = string.Empty;
            renewalUrl = string.Empty;

            try
            {
                if (string.IsNullOrWhiteSpace(StiUserInfo.Connection.SessionKey))
                {
                    return false;
                }

                var products = StiUserInfo.Connection.Developers.Products.FetchAll();

                if (products.Count < 1)
                {
                    return false;
                }

                // Fetching once and passing the list on keeps both messages and the link
                // consistent with a single server response.
                var product = GetProductsExpired(outDaysLimit, products);

                if (product != null)
                {
                    // The long message may be null here if the same list yields a product with
                    // enough days left.
                    longMessage = ProductsExpired(outDaysLimit, false, products);
                    shotMessage = ProductsExpired(outDaysLimit, true, products);
                    renewalUrl = GetRenewalUrl(product);
                    return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        private string GetRenewalUrl(StiDeveloperProduct product)
        {
            var prod = "ultimate";

            if (product != null)
            {
                // CloudAll maps to the "cloud" page; other idents use their lower-cased enum name.
                prod = product.Ident == StiDeveloperProductIdent.CloudAll ? "cloud" : product.Ident.ToString().ToLower();
            }

            var type = string.Empty;
            // Unlike GetRenewUrl, there is no grace-period test: any product makes this a renewal
            // link.
            if (product != null)
            {
                type = "?type=renewal";
            }

            var lang = StiLocalization.CultureName;

            // Only Russian keeps its culture name; every other culture falls back to the English
            // store.
            if (lang != "ru")
            {
                lang = "en";
            }

            // The separator follows whether "?type=renewal" was added, so the query string always
            // starts with "?".
            var sessionKey = product != null ? $"&sessionKey={StiAccountSettings.CurrentAccount.User.SessionKey}" : $"?sessionKey={StiAccountSettings.CurrentAccount.User.SessionKey}";

            return $"https://www.vendor.example/{lang}/online-store/purchase/{prod}{type}{sessionKey}";
        }

        #endregion
    }
}
