/*
 * Holds the application's current account: the signed-in user, helper objects for actions, Google
 * Drive, account checks and UI creation, and a set of events that other code raises through the
 * matching Invoke methods, each with a null sender. The static Init methods set mode flags and
 * then replace StiAccountSettings.CurrentAccount with a fresh instance, discarding any exception;
 * InitDashboard also runs CheckLicense straight away. CheckLicense restores a user from saved
 * license and user files into the current account and announces the change, while Logout and
 * CheckRememberMeLogout hand off to StiUserInfo.
 */
using Stimulsoft.Accounts.Wpf.Authorization;
using Stimulsoft.Accounts.Wpf.CloudDrive.Google;
using Stimulsoft.Accounts.Wpf.Notifications;
using Stimulsoft.Base;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Theme;
using System;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Windows;

namespace Stimulsoft.Accounts.Wpf
{
    /// <summary>
    /// Contains data that are returned from server after authorization.
    /// </summary>
    public sealed class StiAccountData : IStiAccount
    {
        #region Properties

        public event EventHandler UserInfoChanged;

        public void InvokeUserInfoChanged()
        {
            UserInfoChanged?.Invoke(null, null);
        }

        public event EventHandler<EventArgs> ShowNewNotifications;

        public void InvokeShowNewNotifications(EventArgs arg)
        {
            ShowNewNotifications?.Invoke(null, arg);
        }

        public event EventHandler<EventArgs> ShowNewMessage;

        public void InvokeShowNewMessage(EventArgs arg)
        {
            ShowNewMessage?.Invoke(null, arg);
        }

        public event EventHandler NotificationsLoaded;

        public void InvokeNotificationsLoaded()
        {
            NotificationsLoaded?.Invoke(null, null);
        }

        public event EventHandler NotificationsRequest;

        public void InvokeNotificationsRequest()
        {
            NotificationsRequest?.Invoke(null, null);
        }

        public event EventHandler NotificationsChanged;

        public void InvokeNotificationsChanged()
        {
            NotificationsChanged?.Invoke(null, null);
        }

        public event EventHandler DesignerSpecificationChanged;

        public void InvokeDesignerSpecificationChanged()
        {
            DesignerSpecificationChanged?.Invoke(null, null);
        }

        /// <summary>
        /// Gets or sets value that specify StiOptionsRegistration.Designer.IsDemoMode property
        /// </summary>
        public static bool IsDemoMode { get; set; }

        /// <summary>
        /// Gets or sets value that specify StiOptionsRegistration.Designer.WpfV2Mode property
        /// </summary>
        public static bool IsWpfV2Mode { get; set; }

        /// <summary>
        /// Gets and sets user that has passed authorization.
        /// </summary>
        public IStiAccountUser User { get; set; }

        /// <summary>
        /// Contains actions for IStiResourceItem and IStiReportTemplate.
        /// </summary>
        public IStiAccountActions Actions { get; set; }

        /// <summary>
        /// Contains google drive actions for opening and saving IStiResourceItem and IStiReportTemplate.
        /// </summary>
        public IStiAccountGoogleDriveActions GoogleDriveActions { get; set; }

        /// <summary>
        /// Contains methods for check account.
        /// </summary>
        public IStiAccountChecker AccountChecker { get; set; }

        /// <summary>
        /// Contains methods to create custom parts of GalreniaSoft library.
        /// </summary>
        public IStiAccountCreator AccountCreater { get; set; }

        /// <summary>
        /// Contains info about AIChat Enabled
        /// </summary>
        public bool AIChatEnabled { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Every Init variant builds a new StiAccountData, which replaces the current account and
        /// its helpers, and catches and discards any exception; if construction throws, the
        /// previous CurrentAccount stays in place.
        /// </summary>
        public static void Init(Application app)
        {
            try
            {
                StiAccountSettings.CurrentAccount = new StiAccountData();
            }
            catch
            {
            }
        }

        /// <summary>
        /// The static flag is set before construction, so it stays true even if construction fails;
        /// the shown code never sets it back to false.
        /// </summary>
        public static void InitWpfV2(Application app)
        {
            try
            {
                IsWpfV2Mode = true;
                StiAccountSettings.CurrentAccount = new StiAccountData();
            }
            catch
            {
            }
        }

        public static void InitDemo(Application app)
        {
            try
            {
                IsDemoMode = true;
                StiAccountSettings.CurrentAccount = new StiAccountData();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Takes no Application; besides creating the new account, it turns on the WinForms mode of
        /// the UX theme.
        /// </summary>
        public static void InitWinForms()
        {
            try
            {
                StiUXTheme.IsWinFormsMode = true;
                StiAccountSettings.CurrentAccount = new StiAccountData();
            }
            catch
            {
            }
        }

        /// <summary>
        /// CheckLicense runs on the new account, and an exception there is discarded too, leaving
        /// the new account in place possibly without a restored user.
        /// </summary>
        public static void InitDashboard(Application app)
        {
            try
            {
                StiAccountSettings.CurrentAccount = new StiAccountData();
                StiAccountSettings.CurrentAccount.CheckLicense();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Works on StiAccountSettings.CurrentAccount rather than on this instance. The saved
        /// license key and user are read from their files. If no key is saved, a key and a user are
        /// read from temp files, and both temp files are then deleted; a temp user replaces the
        /// saved one and sets isGoogle.
        /// </summary>
        public void CheckLicense()
        {
            StiLicenseKey key = StiAccountHelper.LoadLicenseKeyFromFile();

            StiAccountUser user = StiAccountHelper.LoadAccountUserFromFile();
            bool isGoogle = false;

            if (key == null)
            {
                key = StiAccountHelper.LoadLicenseKeyFromTempFile();
                var user1 = StiAccountHelper.LoadUserFromTempFile();

                StiAccountHelper.DeleteLicenseKeyTempFile();
                StiAccountHelper.DeleteUserTempFile();
                if (user1 != null)
                {
                    user = user1;
                    isGoogle = true;
                }
            }

            bool userHandled = false;

            // && binds tighter than ||, so the test reads: a key, or a user with RememberMe, or
            // isGoogle. For example, no key, a saved user with RememberMe false and no temp user
            // give false, and no user is restored.
            if (key != null || (user != null && user.RememberMe || isGoogle))
            {
                // Update user
                if (StiAccountSettings.CurrentAccount != null && StiAccountSettings.CurrentAccount.User == null)
                {
                    userHandled = true;

                    IStiAccountUser tempUser = null;
                    if (user != null)
                    {
                        tempUser = user;
                    }
                    else if (key != null)
                    {
                        var tempKeyUser = new StiAccountUser
                        {
                            FirstName = key.Owner,
                            UserName = key.UserName,
                            DesignerSpecification = StiDesignerSpecification.Auto,
                        };
                        tempUser = tempKeyUser;
                    }

                    if (tempUser != null)
                    {
                        StiAccountSettings.CurrentAccount.User = tempUser;

                        StiUserInfo.InvokeUserInfoChanged();
                    }
                }
            }

            // When nothing was restored here but the account already has a user, the user-info
            // change is still raised for that existing user.
            if (!userHandled)
            {
                if (StiAccountSettings.CurrentAccount.User != null)
                {
                    StiUserInfo.InvokeUserInfoChanged();
                }
            }

            #region Ticket1865

            // When the message helper's check returns true, the license key file is deleted and
            // the current account logs out, even after a user was restored above.
            if (StiAccountMessageHelper.ShowTicket1865())
            {
                StiAccountHelper.DeleteLicenseKeyFile();
                StiAccountSettings.CurrentAccount?.Logout();
            }

            #endregion
        }

        /// <summary>
        /// Both this method and Logout hand the work entirely to StiUserInfo.
        /// </summary>
        public void CheckRememberMeLogout()
        {
            StiUserInfo.CheckRememberMeLogout();
        }

        public void Logout()
        {
            StiUserInfo.Logout();            
        }
        #endregion

        #region ctor
        /// <summary>
        /// Each account gets its own new action, Google Drive, checker and creator objects, so
        /// replacing CurrentAccount also replaces them, including any parked save request held in
        /// StiAccountActions.
        /// </summary>
        public StiAccountData()
        {
            this.Actions = new StiAccountActions();
            this.GoogleDriveActions = new StiAccountGoogleDriveActions();
            this.AccountChecker = new StiAccountChecker();
            this.AccountCreater = new StiAccountCreator();
        }
        #endregion
    }
}
