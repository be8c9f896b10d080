/*
 * Holds account state shared by the application: one server connection to the cloud address,
 * helpers for the signed-in user, and two ways of ending a session. CheckRememberMeLogout and
 * Logout clear the same connection, account, file and license state; the first does so only when
 * the stored account did not ask to be remembered. InvokeUserInfoChanged reloads any license file
 * from disk and then notifies account, event and recent-menu listeners.
 */
using System;
using System.IO;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Base.Server;
using Stimulsoft.Controls.Wpf.Ribbon22;
using Stimulsoft.Server.Connect;

namespace Stimulsoft.Accounts.Wpf
{
    public static class StiUserInfo
    {
        internal const string StimulsoftCloudAddress = "https://reports.stimulsoft.com";

        /// <summary>
        /// Takes the first letter of the first and last name, for example Ann Lee gives AL. A
        /// missing name is skipped, so the result can be one letter or empty. It expects
        /// CurrentAccount.User to be set.
        /// </summary>
        public static string GetInitials()
        {
            string result = string.Empty;

            if (!string.IsNullOrEmpty(StiAccountSettings.CurrentAccount.User.FirstName))
            {
                result += StiAccountSettings.CurrentAccount.User.FirstName[0];
            }
            if (!string.IsNullOrEmpty(StiAccountSettings.CurrentAccount.User.LastName))
            {
                result += StiAccountSettings.CurrentAccount.User.LastName[0];
            }

            return result;
        }

        internal static void CheckRememberMeLogout()
        {
            StiAccountUser user = null;
            string path = StiAccountHelper.GetAccountInfoPath();
            // A missing, empty, unreadable or undecryptable file leaves user null, because the
            // empty catch swallows every failure, and then nothing is cleared.
            try
            {
                if (File.Exists(path))
                {
                    var readText = File.ReadAllText(path);
                    if (!string.IsNullOrEmpty(readText))
                    {
                        var decryptionText = StiEncryption.Decrypt(readText, "");
                        user = JsonConvert.DeserializeObject<StiAccountUser>(decryptionText);
                    }
                }
            }
            catch
            {
            }

            // Only a stored account that exists and has RememberMe off is logged out locally;
            // unlike Logout, no server call is made here.
            if (user != null && !user.RememberMe)
            {
                Connection.SessionKey = null;
                Connection.Accounts.Roles.Current = null;
                Connection.Accounts.Workspaces.Current = null;

                StiAccountSettings.CurrentAccount.User = null;

                StiAccountHelper.DeleteAccountUserFile();
                StiAccountHelper.DeleteLicenseKeyFile();
                CloudDrive.Google.StiGoogleCloudHelper.DeleteTokensFile();

                StiLicense.SetNewLicenseKey(null, false);
            }
        }

        /// <summary>
        /// Being async void, it returns to the caller at the first await, so local state is cleared
        /// and listeners notified only after the server logout completes; callers cannot await it.
        /// </summary>
        internal static async void Logout()
        {
            await Connection.LogoutAsync();

            Connection.SessionKey = null;
            Connection.Accounts.Roles.Current = null;
            Connection.Accounts.Workspaces.Current = null;

            StiAccountSettings.CurrentAccount.User = null;

            StiAccountHelper.DeleteAccountUserFile();
            StiAccountHelper.DeleteLicenseKeyFile();
            CloudDrive.Google.StiGoogleCloudHelper.DeleteTokensFile();

            StiLicense.SetNewLicenseKey(null, false);

            // Raised last so listeners see the cleared user and the reset license.
            InvokeUserInfoChanged();
        }

        /// <summary>
        /// Static event raised with a null sender and null arguments, so handlers must not rely on
        /// either.
        /// </summary>
        public static event EventHandler UserInfoChanged;

        private static void CheckExistLicenseKey()
        {
            // Failures while locating or loading the license file are swallowed, so a bad file
            // never stops the notifications that follow.
            try
            {
                string licensePath = StiLicensePath.GetStimulsoftLicenseKeyPath();
                if (File.Exists(licensePath))
                {
                    StiLicense.LoadFromFile(licensePath);
                }

            }
            catch
            {
            }
        }

        internal static void InvokeUserInfoChanged()
        {
            // The license file is reloaded before any listener runs, so they all see the license
            // that is on disk.
            CheckExistLicenseKey();

            StiAccountSettings.CurrentAccount?.InvokeUserInfoChanged();
            UserInfoChanged?.Invoke(null, null);
            StiRecentMenuHelper.InvokeAccountChanged();
        }

        /// <summary>
        /// Created once when the class is first used and shared by every caller; the logout paths
        /// clear its session key, current role and workspace rather than replacing it.
        /// </summary>
        public static StiServerConnection Connection { get; } = new StiServerConnection(StimulsoftCloudAddress);
    }
}
