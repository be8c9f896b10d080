/*
 * Checks an account's license and subscription state against the server and turns the results into
 * user notifications. CheckNotificationsAsync drives the whole flow. It reads the products in the
 * current license key and the notifications stored on disk. It then re-activates to get a
 * refreshed key and fetches products and builds in one batched command. A set of private
 * predicates then decides which warnings apply, and each warning is throttled by the age of the
 * newest stored notification of the same kind. The new notifications are saved together with the
 * old ones. Events on the current account are raised, and IsDesignerShouldBeClosed tells callers
 * whether the account must stop working.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Server.Objects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Stimulsoft.Accounts.Wpf
{
    public static class StiAccountMessageHelper
    {
        #region Fields
        /// <summary>
        /// Static for the whole process, so only the first completed check raises
        /// NotificationsLoaded from the main body; later checks raise NotificationsChanged instead.
        /// </summary>
        private static bool notificationLoaded = false;
        #endregion

        #region Properties
        /// <summary>
        /// Reset to false at the start of every check. It is set to true when activations are
        /// exhausted, the trial has expired or the account is locked.
        /// </summary>
        internal static bool IsDesignerShouldBeClosed
        {
            get; set;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns true when the given build is newer than the running version, comparing year,
        /// then month, then build number.
        /// </summary>
        private static bool AllowBuild(StiDeveloperBuild developerBuild)
        {
            // If either version string cannot be decoded, the build is treated as not newer.
            if (!StiBuildHelper.DecodeVersion(StiVersion.Version, out int Local_Year, out int Local_Month, out int Local_Build) ||
                !StiBuildHelper.DecodeVersion(developerBuild.Version, out int Build_Year, out int Build_Month, out int Build_Build))
                return false;

            // Example: local (Y, 2, 5) against build (Y, 3, 1) gives equal years and months 2 < 3,
            // so the result is true. Local (Y, 3, 7) against build (Y, 3, 7) falls through to 7 <
            // 7, which is false.
            return (Local_Year != Build_Year) ? Local_Year < Build_Year :
                ((Local_Month != Build_Month) ? Local_Month < Build_Month : Local_Build < Build_Build);
        }

        private static bool IsNewBuildVersion(StiDeveloperBuilds builds)
        {
            // A null builds object, a null list or an empty list all yield false; otherwise any
            // single newer build is enough.
            return builds != null && builds.All != null && builds.All.Count > 0 && builds.All.Any(AllowBuild);
        }

        /// <summary>
        /// Finds the build entry whose version string matches the running version. Returns null
        /// when the list is missing or nothing matches.
        /// </summary>
        private static StiDeveloperBuild GetCurrentBuild(StiDeveloperBuilds builds)
        {
            var vers = StiVersion.Version.EndsWith(".0") ? StiVersion.Version.Substring(0, StiVersion.Version.Length - 2) : StiVersion.Version;
            if (builds.All == null)
                return null;

            return builds.All.FirstOrDefault(v => v.Version == vers);
        }

        /// <summary>
        /// Returns true as soon as one product in the new key expires later than the same product
        /// in the old key. An empty new list gives false.
        /// </summary>
        private static bool IsSuccessfullyRenewed(List<StiLicenseProduct> productsNew, List<StiLicenseProduct> productsOld)
        {
            foreach (var productNew in productsNew)
            {
                var products = productsOld.Where(p => p.Ident == productNew.Ident);
                // Products whose Ident appears zero times, or more than once, in the old list are
                // skipped rather than compared.
                if (products.Count() == 1)
                {
                    var productOld = products.ElementAt(0);
                    if (productNew.Ident.Equals(productOld.Ident))
                    {
                        if (productNew.ExpirationDate.Ticks > productOld.ExpirationDate.Ticks)
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// True if any product's ExpiredDate is already in the past, using local time.
        /// </summary>
        private static bool IsSubscriptionExpired(List<StiDeveloperProduct> productsNew)
        {
            var now = DateTime.Now;
            foreach (var product in productsNew)
            {
                if (product.ExpiredDate < now)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Same test as IsSubscriptionExpired, but it returns the first expired product so its
        /// renewal link can be built, or null.
        /// </summary>
        private static StiDeveloperProduct GetProductExpired(List<StiDeveloperProduct> productsNew)
        {
            var now = DateTime.Now;
            foreach (var product in productsNew)
            {
                if (product.ExpiredDate < now)
                    return product;
            }
            return null;
        }

        /// <summary>
        /// Builds the store link for a product. With a product, it uses the lowercased Ident plus a
        /// renewal type parameter. Without one, it falls back to "ultimate" and no renewal
        /// parameter.
        /// </summary>
        private static string GetRenewUrl(StiDeveloperProduct product)
        {
            var productName = "ultimate";

            if (product != null)
                productName = product.Ident.ToString().ToLower();

            var renewal = string.Empty;
            if (product != null)
                renewal = "?type=renewal";

            var lang = StiLocalization.IsRussian ? "ru" : "en";
            // The session key must start the query with "?" when no renewal parameter was added,
            // and continue it with "&" when one was.
            var sessionKey = product != null ? "&sessionKey=" + StiAccountSettings.CurrentAccount.User.SessionKey : "?sessionKey=" + StiAccountSettings.CurrentAccount.User.SessionKey;
            return $"https://www.stimulsoft.com/{lang}/online-store/purchase/{productName}{renewal}{sessionKey}";
        }

        /// <summary>
        /// TimeSpan.Days truncates, so this matches only products with between 10 and 11 whole days
        /// left. For example, 10 days 23 hours gives 10 and matches, while 11 days 1 hour gives 11
        /// and does not.
        /// </summary>
        private static bool IsSubscriptionsOut10(List<StiDeveloperProduct> productsNew)
        {
            var now = DateTime.Now;
            foreach (var product in productsNew)
            {
                if (product.ExpiredDate > now)
                {
                    if ((product.ExpiredDate - now).Days == 10)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first product that passes the same 10-day window as IsSubscriptionsOut10, or
        /// null.
        /// </summary>
        private static StiDeveloperProduct GetProductOut10(List<StiDeveloperProduct> productsNew)
        {
            var now = DateTime.Now;
            foreach (var product in productsNew)
            {
                if (product.ExpiredDate > now)
                {
                    if ((product.ExpiredDate - now).Days == 10)
                        return product;
                }
            }
            return null;
        }

        /// <summary>
        /// Same truncating whole-day test as the 10-day check, but for exactly 20 days remaining.
        /// </summary>
        private static bool IsSubscriptionsOut20(List<StiDeveloperProduct> productsNew)
        {
            var now = DateTime.Now;
            foreach (var product in productsNew)
            {
                if (product.ExpiredDate > now)
                {
                    if ((product.ExpiredDate - now).Days == 20)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first product inside the 20-day window, or null.
        /// </summary>
        private static StiDeveloperProduct GetProductOut20(List<StiDeveloperProduct> productsNew)
        {
            var now = DateTime.Now;
            foreach (var product in productsNew)
            {
                if (product.ExpiredDate > now)
                {
                    if ((product.ExpiredDate - now).Days == 20)
                        return product;
                }
            }
            return null;
        }

        /// <summary>
        /// Detects products added to the license. When there is no license key at all, nothing
        /// counts as new.
        /// </summary>
        private static bool IsNewProducts(List<StiLicenseProduct> productsNew, List<StiLicenseProduct> productsOld)
        {
            if (StiLicense.Key == null)
                return false;

            // A null new list makes the lifted comparison false. An empty old list also gives
            // false, so a first activation is not reported as new products. For example, old 2 and
            // new 3 gives true.
            return productsNew?.Count > productsOld.Count && productsOld.Count > 0;
        }

        /// <summary>
        /// Checks run in order: a missing or disabled workspace means locked, a missing user means
        /// not locked, and a disabled user means locked.
        /// </summary>
        private static bool IsAccountLocked(List<StiDeveloperProduct> productsNew)
        {
            if (StiUserInfo.Connection.Accounts.Workspaces.Current == null)
                return true;

            if (!StiUserInfo.Connection.Accounts.Workspaces.Current.Enabled)
                return true;

            if (StiUserInfo.Connection.Accounts.Users.Current == null)
                return false;

            if (!StiUserInfo.Connection.Accounts.Users.Current.Enabled)
                return true;

            // In the last step, a null or empty product list counts as not locked. A non-empty
            // list is locked only when none of its products is Enabled.
            var enabled = true;
            if (productsNew != null && productsNew.Count > 0)
            {
                foreach (var product in productsNew)
                {
                    if (product.Enabled)
                    {
                        enabled = false;
                        break;
                    }
                }
            }
            else
                enabled = false;

            return enabled;
        }

        /// <summary>
        /// A missing workspace counts as an expired trial; otherwise the current user's Expired
        /// flag decides. Callers need Users.Current to be set here.
        /// </summary>
        private static bool IsTrialExpired()
        {
            if (StiUserInfo.Connection.Accounts.Workspaces.Current == null)
                return true;

            if (StiUserInfo.Connection.Accounts.Users.Current.Expired)
                return true;

            return false;
        }

        /// <summary>
        /// Fire-and-forget entry point for callers that cannot await. CheckNotificationsAsync
        /// catches its own exceptions.
        /// </summary>
        internal static async void CheckNotifications()
        {
            await CheckNotificationsAsync();
        }

        /// <summary>
        /// Reports that the activation limit is reached, then removes the stored license key and
        /// logs the user out. The message is raised before logout, while CurrentAccount is still in
        /// use.
        /// </summary>
        private static void ProcessLoginMaxActivations()
        {
            var title = StiNotice.ActivationMaxActivationsReached();
            var message = StiNotice.ActivationMaxActivationsReached();
            var messages = new List<StiAccountNotificationEventArgs>
                {
                    new StiAccountNotificationEventArgs
                    {
                        Title = title,
                        Message = message,
                        Icon = StiAccountMessageIcon.Error,
                        Button = StiAccountMessageButton.ChangeAccount
                    }
                };

            StiAccountSettings.CurrentAccount.InvokeShowNewNotifications(new StiAccountNotificationCollectionEventArgs { Messages = messages });
            StiAccountHelper.DeleteLicenseKeyFile();
            StiUserInfo.Logout();
        }

        /// <summary>
        /// Every exit path, including early returns and swallowed exceptions, reaches the finally
        /// block that raises NotificationsLoaded.
        /// </summary>
        internal static async Task CheckNotificationsAsync()
        {
            try
            {
                IsDesignerShouldBeClosed = false;
                // Lets listeners know a check has started, before any server call is made.
                StiAccountSettings.CurrentAccount.InvokeNotificationsRequest();

                // The products of the license that was active before this check. The renewal and
                // new-product comparisons below measure against this list.
                var productsOld = new List<StiLicenseProduct>();
                if (!string.IsNullOrEmpty(StiLicense.Key))
                {
                    var licenseKey = StiLicenseKey.Get(StiLicense.Key);
                    productsOld = licenseKey.Products;
                }

                var userKey = StiAccountSettings.CurrentAccount?.User?.UserKey;
                // Previously stored notifications are used both to throttle repeats and to be
                // saved again after the new ones.
                var userOldNotification = StiAccountHelper.LoadNotificationsFromFile();

                var newLocalNotifications = new List<StiAccountNotification>();
                var newLocalMessages = new List<StiAccountNotificationEventArgs>();

                List<StiDeveloperProduct> products = null;
                StiDeveloperBuilds builds = null;

                var licenseKeyDataUpdated = string.Empty;
                StiLicenseKey licenseKeyUpdated = null;

                try
                {
                    // Activation failures are handled separately, so the products and builds fetch
                    // below still runs when activation fails for any reason other than the
                    // activation limit.
                    try
                    {
                        var activateCommand = new StiLicenseCommands.Activate
                        {
                            Type = StiActivationType.Standart,
                            ResultSvr = false,
                            Format = StiLicenseResultFormat.Text,
                            UserName = StiUserInfo.Connection.Accounts.Users.Current.UserName,
                            MachineName = StiCID.GetDefault(),
                            Version = StiVersion.Version,
                        };

                        // The refreshed key is kept only when the server reports success.
                        // Otherwise licenseKeyUpdated stays null, and the renewal, new-product and
                        // license-update steps are skipped.
                        if (await StiUserInfo.Connection.RunCommandAsync(activateCommand) is StiLicenseCommands.Activate activateCommandResult && activateCommandResult.ResultSuccess)
                        {
                            licenseKeyDataUpdated = activateCommandResult.ResultLicenseKeyData;
                            licenseKeyUpdated = StiLicenseKey.Get(licenseKeyDataUpdated);
                        }
                    }
                    catch (StiServerException ex)
                    {
                        // Reaching the activation limit ends the check at once: the designer is
                        // flagged to close and the user is logged out.
                        if (ex.Notice != null && ex.Notice.Ident == StiNoticeIdent.ActivationMaxActivationsReached)
                        {
                            IsDesignerShouldBeClosed = true;
                            ProcessLoginMaxActivations();
                            return;
                        }
                    }
                    catch
                    {
                    }

                    // The three commands are sent as one batch. Their results are read back by
                    // position, so this order must match the indexes used below.
                    var commands = new List<StiCommand>
                        {
                            new StiDeveloperProductCommands.FetchAll(),
                            new StiNotificationCommands.FetchAll { UserKey = userKey },
                            new StiDeveloperBuildCommands.Get()
                        };

                    var runCommand = new StiCommandListCommands.Run { Commands = commands };
                    runCommand = await StiUserInfo.Connection.RunCommandAsync(runCommand) as StiCommandListCommands.Run;

                    // The results are used only when exactly three come back; otherwise products
                    // and builds stay null.
                    commands = runCommand.ResultCommands != null && runCommand.ResultCommands.Count == 3 ? runCommand.ResultCommands : null;
                    if (commands != null)
                    {
                        var cmdProducts = commands[0] as StiDeveloperProductCommands.FetchAll;
                        products = cmdProducts?.ResultProducts;

                        var cmdBuilds = commands[2] as StiDeveloperBuildCommands.Get;
                        builds = cmdBuilds?.ResultBuilds;
                    }
                }
                catch
                {
                    // Any failure of the batch aborts the check without saving or showing
                    // notifications.
                    return;
                }

                // Each warning below adds two entries: a message to show now, and a local
                // notification to store. A warning is repeated only when the newest stored
                // notification of the same Ident is older than that warning's interval.
                if (IsSubscriptionExpired(products))
                {
                    var url = GetRenewUrl(GetProductExpired(products));

                    var userOldNotificationSubscriptionExpired = userOldNotification?.Where(n => n.Message.Ident == StiNoticeIdent.SubscriptionExpired)?.
                        OrderByDescending(n => n.Created);
                    // The subscription-expired warning repeats at most once per 365 days. For
                    // example, a stored one created 400 days ago lets it show again, while one
                    // created 30 days ago suppresses it.
                    if (userOldNotificationSubscriptionExpired == null || !userOldNotificationSubscriptionExpired.Any()
                        || (DateTime.Now - userOldNotificationSubscriptionExpired.ElementAt(0).Created).Days > 365)
                    {
                        var title = StiNotice.Warning();
                        var message = StiNotice.SubscriptionExpired();

                        newLocalMessages.Add(new StiAccountNotificationEventArgs
                        {
                            Title = title,
                            Message = message,
                            Icon = StiAccountMessageIcon.Warning,
                            Button = StiAccountMessageButton.Ok,
                            ActionRenewUrl = url
                        });

                        newLocalNotifications.Add(new StiAccountNotification(userKey)
                        {
                            Title = title,
                            Message = message,
                            IsLocal = true,
                            ActionRenewUrl = url
                        });
                    }
                }

                if (IsNewBuildVersion(builds))
                {
                    var userOldNotificationBuildExpired = userOldNotification?.Where(n => n.Message.Ident == StiNoticeIdent.NewVersionsAvailable)?.
                        OrderByDescending(n => n.Created);
                    // New-version notices are throttled to once per 31 days.
                    if (userOldNotificationBuildExpired == null || !userOldNotificationBuildExpired.Any()
                        || (DateTime.Now - userOldNotificationBuildExpired.ElementAt(0).Created).Days > 31)
                    {
                        var title = StiNotice.NewVersionsAvailable();
                        var message = StiNotice.NewVersionsAvailable();
                        // The download message carries builds.Current, and the stored notification
                        // records its version.
                        var build = builds.Current;

                        newLocalMessages.Add(new StiAccountNotificationEventArgs
                        {
                            Title = title,
                            Message = message,
                            Icon = StiAccountMessageIcon.Download,
                            Button = StiAccountMessageButton.CancelDownload,
                            Build = build
                        });

                        newLocalNotifications.Add(new StiAccountNotification(userKey)
                        {
                            Title = title,
                            Message = message,
                            IsLocal = true,
                            BuildVersion = build.Version
                        });
                    }
                }

                if (IsSubscriptionsOut10(products))
                {
                    var url = GetRenewUrl(GetProductOut10(products));

                    var userOldNotificationBuildExpired = userOldNotification?.Where(n => n.Message.Ident == StiNoticeIdent.SubscriptionsOut10)?.
                        OrderByDescending(n => n.Created);
                    // The 10-day warning is suppressed if one was stored within the last 10 days.
                    if (userOldNotificationBuildExpired == null || !userOldNotificationBuildExpired.Any()
                        || (DateTime.Now - userOldNotificationBuildExpired.ElementAt(0).Created).Days > 10)
                    {
                        var title = StiNotice.Warning();
                        var message = StiNotice.SubscriptionsOut10();

                        newLocalMessages.Add(new StiAccountNotificationEventArgs
                        {
                            Title = title,
                            Message = message,
                            Icon = StiAccountMessageIcon.Warning1,
                            Button = StiAccountMessageButton.Ok
                        });

                        newLocalNotifications.Add(new StiAccountNotification(userKey)
                        {
                            Title = title,
                            Message = message,
                            IsLocal = true,
                            ActionRenewUrl = url
                        });
                    }
                }

                if (IsSubscriptionsOut20(products))
                {
                    var url = GetRenewUrl(GetProductOut20(products));

                    var userOldNotificationBuildExpired = userOldNotification?.Where(n => n.Message.Ident == StiNoticeIdent.SubscriptionsOut20)?.
                        OrderByDescending(n => n.Created);
                    // The 20-day warning is suppressed if one was stored within the last 20 days.
                    if (userOldNotificationBuildExpired == null || !userOldNotificationBuildExpired.Any()
                        || (DateTime.Now - userOldNotificationBuildExpired.ElementAt(0).Created).Days > 20)
                    {
                        var title = StiNotice.Warning();
                        var message = StiNotice.SubscriptionsOut20();

                        newLocalMessages.Add(new StiAccountNotificationEventArgs
                        {
                            Title = title,
                            Message = message,
                            Icon = StiAccountMessageIcon.Warning2,
                            Button = StiAccountMessageButton.Ok
                        });

                        newLocalNotifications.Add(new StiAccountNotification(userKey)
                        {
                            Title = title,
                            Message = message,
                            IsLocal = true,
                            ActionRenewUrl = url
                        });
                    }
                }

                // Compares the refreshed key with the old one. This runs before UpdateLicense
                // replaces StiLicense.Key, which IsNewProducts checks for null.
                if (IsNewProducts(licenseKeyUpdated?.Products, productsOld))
                {
                    var title = StiNotice.Congratulations();
                    var message = StiNotice.NewProduct();

                    newLocalMessages.Add(new StiAccountNotificationEventArgs
                    {
                        Title = title,
                        Message = message,
                        Icon = StiAccountMessageIcon.NewProduct,
                        Button = StiAccountMessageButton.ChangeAccount
                    });

                    newLocalNotifications.Add(new StiAccountNotification(userKey)
                    {
                        Title = title,
                        Message = message,
                        IsLocal = true,
                    });
                }

                // A renewal is reported only when a refreshed key exists and some product's
                // expiration moved later.
                if (licenseKeyUpdated != null && IsSuccessfullyRenewed(licenseKeyUpdated.Products, productsOld))
                {
                    var title = StiNotice.Congratulations();
                    var message = StiNotice.SuccessfullyRenewed();

                    newLocalMessages.Add(new StiAccountNotificationEventArgs
                    {
                        Title = title,
                        Message = message,
                        Icon = StiAccountMessageIcon.Renew,
                        Button = StiAccountMessageButton.ChangeAccount
                    });

                    newLocalNotifications.Add(new StiAccountNotification(userKey)
                    {
                        Title = title,
                        Message = message,
                        IsLocal = true,
                    });
                }

                // Installs and saves the refreshed key only after both comparisons above are done.
                if (licenseKeyUpdated != null)
                {
                    UpdateLicense(licenseKeyDataUpdated);
                }

                // An expired trial removes the stored key and flags the designer to close. It also
                // skips the locked-account check, so at most one of the two messages appears.
                var trialExpired = IsTrialExpired();
                if (trialExpired)
                {
                    var title = StiNotice.ActivationTrialExpired();
                    var message = StiNotice.ActivationTrialExpired();

                    newLocalMessages.Add(new StiAccountNotificationEventArgs
                    {
                        Title = title,
                        Message = message,
                        Icon = StiAccountMessageIcon.Expired,
                        Button = StiAccountMessageButton.Buy
                    });

                    newLocalNotifications.Add(new StiAccountNotification(userKey)
                    {
                        Title = title,
                        Message = message,
                        IsLocal = true
                    });

                    StiAccountHelper.DeleteLicenseKeyFile();
                    IsDesignerShouldBeClosed = true;
                }
                // A locked account is handled like an expired trial: the key file is deleted and
                // the designer is flagged to close.
                if (!trialExpired && IsAccountLocked(products))
                {
                    var title = StiNotice.Alert();
                    var message = StiNotice.ActivationLockedAccount();

                    newLocalMessages.Add(new StiAccountNotificationEventArgs
                    {
                        Title = title,
                        Message = message,
                        Icon = StiAccountMessageIcon.Locked,
                        Button = StiAccountMessageButton.ChangeAccount
                    });

                    newLocalNotifications.Add(new StiAccountNotification(userKey)
                    {
                        Title = title,
                        Message = message,
                        IsLocal = true
                    });

                    StiAccountHelper.DeleteLicenseKeyFile();
                    IsDesignerShouldBeClosed = true;
                }

                // New notifications stay first in the saved list, followed by the previously
                // stored ones.
                if (userOldNotification != null)
                {
                    newLocalNotifications.AddRange(userOldNotification);
                }
                StiAccountHelper.SaveNotificationsToFile(newLocalNotifications);

                // The first completed check in the process raises NotificationsLoaded. Later
                // checks raise NotificationsChanged only when the list is non-empty, and because
                // it includes the old notifications, that happens whenever any are stored.
                if (!notificationLoaded)
                {
                    StiAccountSettings.CurrentAccount.InvokeNotificationsLoaded();
                    notificationLoaded = true;
                }
                else if (newLocalNotifications.Count > 0)
                {
                    StiAccountSettings.CurrentAccount.InvokeNotificationsChanged();
                }

                // Pop-up messages are raised only for notices produced by this run.
                if (newLocalMessages.Count > 0)
                {
                    StiAccountSettings.CurrentAccount.InvokeShowNewNotifications(new StiAccountNotificationCollectionEventArgs { Messages = newLocalMessages });
                }
            }
            catch
            {
                return;
            }
            finally
            {
                // Raised on every exit, so listeners waiting for loading to finish are released
                // even after early returns or errors.
                StiAccountSettings.CurrentAccount.InvokeNotificationsLoaded();
            }
        }


        /// <summary>
        /// Returns false when there is no user name or when any exception occurs, such as a name
        /// without '@'.
        /// </summary>
        internal static bool ShowTicket1865()
        {
            try
            {
                if (string.IsNullOrEmpty(StiAccountSettings.CurrentAccount?.User?.UserName))
                    return false;

                // The domain test runs only for a random roll below 46 out of 100, about 46% of
                // calls. It checks whether the segment after the first '@' contains the decrypted
                // value; the other calls return false.
                if (new Random().Next(100) < 46)
                    return StiAccountSettings.CurrentAccount.User.UserName.Split('@')[1].Contains(StiEncryption.Decrypt("byMiO+8DNhMcoHj9kA==", "8pAP5T29MuKEDcRw7"));
            }
            catch { }
            return false;
        }


        /// <summary>
        /// Applies a new license key in memory and on disk, then announces the change to listeners.
        /// </summary>
        private static void UpdateLicense(string licenseKey)
        {
            // The key is set before the event is raised, so handlers of UserInfoChanged already
            // see the new key.
            StiLicense.Key = licenseKey;
            StiAccountHelper.SaveLicenseKeyToFile(licenseKey);
            StiAccountSettings.CurrentAccount.InvokeUserInfoChanged();
        }
        #endregion
    }
}
