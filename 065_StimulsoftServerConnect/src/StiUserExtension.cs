/*
 * Manages server user accounts: saving, activating, changing passwords, refreshing, deleting and
 * restoring them, plus fluent setters for the root folder and role. Calls reach the server either
 * through the account connection's Users API or by running user commands on the connection looked
 * up for the user. The IsStored flag follows the server: Save, Restore and the info and settings
 * lookups set it, and Delete clears it. Each Async method runs its blocking counterpart on a
 * thread-pool thread.
 */
using Stimulsoft.Server.Objects;
using System.Threading.Tasks;

namespace Stimulsoft.Server.Connect
{
    public static class StiUserExtension
    {
        #region Methods
        public static async Task ActivateAsync(this StiUser user)
        {
            await Task.Run(() => user.Activate());
        }

        public static void Activate(this StiUser user)
        {
            user.CheckIsStored();
            // Activation is done by user name, not by key.
            user.AccountConnection().Users.Activate(user.UserName);
        }

        public static async Task<StiUser> ChangePasswordAsync(this StiUser user, string currentPassword, string newPassword)
        {
            var resultUser = await Task.Run(() => user.ChangePassword(currentPassword, newPassword));
            return resultUser;
        }

        public static StiUser ChangePassword(this StiUser user, string currentPassword, string newPassword)
        {
            user.CheckIsStored();
            user.AccountConnection().Users.ChangePassword(user.UserName, currentPassword, newPassword);
            return user;
        }

        public static StiServerConnection Connection(this StiUser user)
        {
            // The connection is found from the user object itself, and AccountConnection below
            // goes through the same lookup.
            return StiServerConnection.GetConnection(user);
        }

        public static StiAccountConnection AccountConnection(this StiUser user)
        {
            return StiServerConnection.GetConnection(user).Accounts;
        }

        public static async Task DeleteAsync(this StiUser user)
        {
            await Task.Run(() => user.Delete());
        }

        public static void Delete(this StiUser user)
        {
            user.CheckIsStored();
            // IsStored is cleared only after the server delete returns, so a delete that throws
            // leaves it set.
            user.AccountConnection().Users.DeleteByKey(user.Key, true);
            user.IsStored = false;
        }

        internal static async Task<string> GetInfoAsync(this StiUser user)
        {
            var resultInfo = await Task.Run(() => user.GetInfo());
            return resultInfo;
        }

        internal static string GetInfo(this StiUser user)
        {
            var command = new StiUserCommands.GetInfo { Key = user.Key };

            command = user.Connection().RunCommand(command) as StiUserCommands.GetInfo;
            // The server answered for this key, so the user is marked as stored.
            user.IsStored = true;
            return command.ResultInfo;
        }

        internal static async Task<StiUserSettings> GetSettingsAsync(this StiUser user)
        {
            var resultSettings = await Task.Run(() => user.GetSettings());
            return resultSettings;
        }


        internal static StiUserSettings GetSettings(this StiUser user)
        {
            var command = new StiUserCommands.GetSettings { Key = user.Key };

            command = user.Connection().RunCommand(command) as StiUserCommands.GetSettings;
            user.IsStored = true;
            // Settings returned by the server are handed to the connection's Keep before the
            // caller receives them.
            user.Connection().Keep(command.ResultSettings);
            return command.ResultSettings;
        }

        public static async Task<StiUser> RefreshAsync(this StiUser user)
        {
            var resultUser = await Task.Run(() => user.Refresh());
            return resultUser;
        }

        public static StiUser Refresh(this StiUser user)
        {
            user.CheckIsStored();

            var refreshUser = user.AccountConnection().Users.GetByKey(user.Key, false);
            // A missing user throws instead of returning, so a failed refresh can't pass for an
            // unchanged user.
            if (refreshUser == null)
                throw new System.NullReferenceException("This user is not found on the server!");

            // Copying through a JSON string updates this same instance in place, so references
            // already held to it see the server values.
            var json = refreshUser.SaveToString();
            user.LoadFromString(json);
            return user;
        }

        public static async Task RestoreAsync(this StiUser user)
        {
            await Task.Run(() => user.Restore());
        }

        public static void Restore(this StiUser user)
        {
            // No stored check here: Delete clears IsStored, so a check would reject a user that
            // was just deleted.
            user.AccountConnection().Users.RestoreByKey(user.Key);
            user.IsStored = true;
        }

        public static async Task<StiUser> SaveAsync(this StiUser user)
        {
            var resultUser = await Task.Run(() => user.Save());
            return resultUser;
        }

        public static StiUser Save(this StiUser user)
        {
            var command = new StiUserCommands.Save { User = user };

            user.Connection().RunCommand(command);
            user.IsStored = true;
            // The password is cleared after saving, so the local object no longer holds it, and a
            // later Save carries no password unless one is set again.
            user.Password = null;
            return user;
        }

        internal static async Task<StiUser> SaveAsync(this StiUser user, string currentPassword, string newPassword)
        {
            var resultUser = await Task.Run(() => user.Save(currentPassword, newPassword));
            return resultUser;
        }

        internal static StiUser Save(this StiUser user, string currentPassword, string newPassword)
        {
            // The new password travels on the user object for this one command and is cleared
            // again once the save returns.
            user.Password = newPassword;
            var command = new StiUserCommands.Save { User = user, CurrentPassword = currentPassword };

            user.Connection().RunCommand(command);
            user.IsStored = true;
            user.Password = null;
            return user;
        }

        public static StiUser SetRootFolder(this StiUser user, StiFolderItem folderItem)
        {
            if (folderItem != null)
                folderItem.CheckIsStored();
            // A null folder clears RootFolderKey, while a non-null folder must already be stored.
            user.RootFolderKey = folderItem?.Key;
            return user;
        }

        public static StiUser SwitchRoleToSupervisor(this StiUser user)
        {
            // Only the local RoleKey changes here, and no server call is made.
            user.RoleKey = "Supervisor";
            return user;
        }

        public static StiUser SwitchRoleToAdministrator(this StiUser user)
        {
            user.RoleKey = "Administrator";
            return user;
        }

        public static StiUser SwitchRoleToManager(this StiUser user)
        {
            user.RoleKey = "Manager";
            return user;
        }

        public static StiUser SwitchRoleToUser(this StiUser user)
        {
            user.RoleKey = "User";
            return user;
        }
        #endregion
    }
}
