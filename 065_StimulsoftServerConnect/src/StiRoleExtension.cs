/*
 * Extension methods that run server operations for a role through the connection it is registered
 * with: deleting, restoring, refreshing and saving it, and creating a user in it. Delete and
 * Refresh require the role to be stored first. Save and Restore set IsStored after the server call
 * returns, and Delete clears it. Each async variant runs the matching synchronous method on the
 * thread pool.
 */
using System;
using System.Threading.Tasks;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Connect
{
    public static class StiRoleExtension
    {
        #region Methods.Linking
        /// <summary>
        /// Assigns the role to the specified user.
        /// </summary>
        /// <param name="user">User</param>
        /// <returns>Current role.</returns>
        public static StiRole AssignTo(this StiRole role, StiUser user)
        {
            // Only the user object in memory changes here, and no command is sent. Returning the
            // role lets calls be chained.
            user.RoleKey = role.Key;
            return role;
        }
        #endregion

        #region Methods
        public static StiServerConnection Connection(this StiRole role)
        {
            return StiServerConnection.GetConnection(role);
        }
        public static StiAccountConnection AccountConnection(this StiRole role)
        {
            return StiServerConnection.GetConnection(role).Accounts;
        }
        public static async Task DeleteAsync(this StiRole role)
        {
            await Task.Run(() => { role.Delete(); });
        }
        public static void Delete(this StiRole role)
        {
            role.CheckIsStored();
            role.AccountConnection().Roles.DeleteByKey(role.Key);
            role.IsStored = false;
        }
        /// <summary>
        /// Creates a new user with the specified username and password.
        /// </summary>
        /// <param name="userName">User name.</param>
        /// <param name="password">User password.</param>
        public static StiUser NewUser(this StiRole role, string userName, string password)
        {
            // The role is passed to the users connection's New, and the name and password are then
            // set again on the returned user.
            var user = role.AccountConnection().Users.New(userName, password, role);
            user.UserName = userName;
            user.Password = password;

            return user;
        }
        public static async Task<StiRole> RefreshAsync(this StiRole role)
        {
            var result = await Task.Run(() => { return role.Refresh(); });
            return result;
        }
        public static StiRole Refresh(this StiRole role)
        {
            role.CheckIsStored();

            var con = role.AccountConnection().Roles.GetByKey(role.Key);
            // A missing role surfaces as an exception rather than leaving the local object
            // unchanged and looking refreshed.
            if (con == null) throw new NullReferenceException("This role is not found on the server!");
            
            var roleString = con.SaveToString();
            role.LoadFromString(roleString);

            return role;
        }
        public static async Task RestoreAsync(this StiRole role)
        {
            await Task.Run(() => { role.Restore(); });
        }
        public static void Restore(this StiRole role)
        {
            // Unlike Delete, there is no IsStored check first, so this also runs on a role whose
            // flag Delete has cleared.
            role.AccountConnection().Roles.RestoreByKey(role.Key);
            role.IsStored = true;
        }
        public static async Task<StiRole> SaveAsync(this StiRole role)
        {
            var result = await Task.Run(() => { return role.Save(); });
            return result;
        }
        public static StiRole Save(this StiRole role)
        {
            var commandResult = new Objects.StiRoleCommands.Save
            {
                Role = role
            };

            // The command's result is not read. If RunCommand throws, IsStored keeps its old
            // value.
            role.Connection().RunCommand(commandResult);
            role.IsStored = true;

            return role;
        }
        #endregion
    }
}
