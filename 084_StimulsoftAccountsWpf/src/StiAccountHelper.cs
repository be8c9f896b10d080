using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Stimulsoft.Base;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Base.Server;
using System.Windows;
using System.Threading.Tasks;
using System.Windows.Interop;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Accounts.Wpf
{
    /// <summary>
    /// The account's files: the licence key file (the one StiUserInfo loads into StiLicense), the signed-in
    /// user's file (encrypted, as StiUserInfo reads it) and the temp files that hand a key and a user over
    /// to the next start once. A file that is missing or cannot be read gives null.
    /// </summary>
    internal static class StiAccountHelper
    {
        #region Sign-in
        /// <summary>
        /// True when a user is signed in; otherwise the account's checker asks for sign-in over the owner.
        /// Without an account (none was made) nobody is signed in.
        /// </summary>
        internal static bool CheckIsLogin(IntPtr owner)
        {
            return StiAccountSettings.CurrentAccount?.AccountChecker?.CheckIsLogin(owner) == true;
        }

        internal static bool CheckIsLogin(Window owner)
        {
            return CheckIsLogin(owner != null ? new WindowInteropHelper(owner).Handle : IntPtr.Zero);
        }

        /// <summary>
        /// Brings the signed-in user up to date with the server's copy (names, mail, picture, activation) and
        /// gives the server's copy back to be shown and edited.
        /// </summary>
        internal static Task<StiUser> JoinUserAsync(IStiAccountUser accountUser, StiUser user)
        {
            if (accountUser != null && user != null)
            {
                accountUser.FirstName = user.FirstName;
                accountUser.LastName = user.LastName;
                accountUser.UserName = user.UserName;
                accountUser.Picture = user.Picture;
                accountUser.Activated = user.Activated;
                accountUser.Expired = user.Expired;
            }

            return Task.FromResult(user);
        }

        /// <summary>
        /// After a sign-in: asks the server for the user's products, notices and the new builds, and shows what
        /// they call for (the message helper's check, which runs on its own).
        /// </summary>
        internal static void CheckInfoFromServer()
        {
            StiAccountMessageHelper.CheckNotifications();
        }
        #endregion

        #region Paths
        internal static string GetAccountInfoPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Stimulsoft", "Account.dat");
        }

        private static string GetNotificationsPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Stimulsoft", "Notifications.json");
        }

        private static string GetLicenseKeyTempPath()
        {
            return Path.Combine(Path.GetTempPath(), "Stimulsoft.LicenseKey.tmp");
        }

        private static string GetUserTempPath()
        {
            return Path.Combine(Path.GetTempPath(), "Stimulsoft.AccountUser.tmp");
        }
        #endregion

        #region Licence key
        internal static StiLicenseKey LoadLicenseKeyFromFile()
        {
            return LoadLicenseKey(StiLicensePath.GetStimulsoftLicenseKeyPath());
        }

        internal static StiLicenseKey LoadLicenseKeyFromTempFile()
        {
            return LoadLicenseKey(GetLicenseKeyTempPath());
        }

        private static StiLicenseKey LoadLicenseKey(string path)
        {
            try
            {
                return File.Exists(path) ? StiLicenseKey.Get(File.ReadAllText(path)) : null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Keeps the text of the key that the program has set (StiLicense.Key) for the next start.
        /// </summary>
        internal static void SaveLicenseKeyToFile(string licenseKey)
        {
            var path = StiLicensePath.GetStimulsoftLicenseKeyPath();
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, licenseKey);
        }

        /// <summary>
        /// Hands the key to the next start once (read back and deleted by it).
        /// </summary>
        internal static void SaveLicenseKeyToTempFile(string licenseKey)
        {
            File.WriteAllText(GetLicenseKeyTempPath(), licenseKey);
        }

        internal static void DeleteLicenseKeyFile()
        {
            DeleteFile(StiLicensePath.GetStimulsoftLicenseKeyPath());
        }

        internal static void DeleteLicenseKeyTempFile()
        {
            DeleteFile(GetLicenseKeyTempPath());
        }
        #endregion

        #region User
        internal static StiAccountUser LoadAccountUserFromFile()
        {
            return LoadUser(GetAccountInfoPath());
        }

        internal static StiAccountUser LoadUserFromTempFile()
        {
            return LoadUser(GetUserTempPath());
        }

        private static StiAccountUser LoadUser(string path)
        {
            try
            {
                if (!File.Exists(path)) return null;

                var text = File.ReadAllText(path);
                if (string.IsNullOrEmpty(text)) return null;

                return JsonConvert.DeserializeObject<StiAccountUser>(StiEncryption.Decrypt(text, ""));
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Hands the user to the next start once, encrypted as the account file is.
        /// </summary>
        internal static void SaveUserToTempFile(StiAccountUser user)
        {
            File.WriteAllText(GetUserTempPath(), StiEncryption.Encrypt(JsonConvert.SerializeObject(user), ""));
        }

        internal static void DeleteAccountUserFile()
        {
            DeleteFile(GetAccountInfoPath());
        }

        internal static void DeleteUserTempFile()
        {
            DeleteFile(GetUserTempPath());
        }
        #endregion

        #region Notifications
        /// <summary>
        /// The notices kept for the users of this machine (each notice names its user); null when none are kept.
        /// </summary>
        internal static List<StiAccountNotification> LoadNotificationsFromFile()
        {
            try
            {
                var path = GetNotificationsPath();
                return File.Exists(path) ? JsonConvert.DeserializeObject<List<StiAccountNotification>>(File.ReadAllText(path)) : null;
            }
            catch
            {
                return null;
            }
        }

        internal static void SaveNotificationsToFile(List<StiAccountNotification> notifications)
        {
            var path = GetNotificationsPath();
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonConvert.SerializeObject(notifications));
        }
        #endregion

        private static void DeleteFile(string path)
        {
            try
            {
                if (File.Exists(path))
                    File.Delete(path);
            }
            catch
            {
            }
        }
    }
}
