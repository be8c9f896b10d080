/*
 * Manages workspaces on the server: saving, refreshing and deleting them, fetching their items,
 * logs and users, and creating new users bound to them. Connections are looked up from the
 * workspace object, and account-level calls go through its Accounts part. Delete, Refresh and the
 * fetch methods check that the workspace is stored first. Save sets the stored flag and Delete
 * clears it. Each Async method wraps its blocking counterpart in Task.Run.
 */
using Stimulsoft.Server.Objects;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Stimulsoft.Server.Connect
{
    public static class StiWorkspaceExtension
    {
        #region Methods
        public static StiServerConnection Connection(this StiWorkspace workspace)
        {
            return StiServerConnection.GetConnection(workspace);
        }

        public static StiAccountConnection AccountConnection(this StiWorkspace workspace)
        {
            return StiServerConnection.GetConnection(workspace).Accounts;
        }

        public static async Task DeleteAsync(this StiWorkspace workspace, bool allowMoveToRecycleBin = true)
        {
            await Task.Run(() => workspace.Delete(allowMoveToRecycleBin));
        }

        public static void Delete(this StiWorkspace workspace, bool allowMoveToRecycleBin = true)
        {
            workspace.CheckIsStored();
            // allowMoveToRecycleBin is passed through unchanged, and its default of true applies
            // to both Delete and DeleteAsync.
            workspace.AccountConnection().Workspaces.DeleteByKey(workspace.Key, allowMoveToRecycleBin);
            // The flag is cleared only once the server delete has returned, so a delete that
            // throws leaves it set.
            workspace.IsStored = false;
        }

        /// <summary>
        /// Returns the list of items for the storage.
        /// </summary>
        public static List<StiItem> FetchAllItems(this StiWorkspace workspace)
        {
            workspace.CheckIsStored();
            // Items are fetched by the workspace key, so the workspace has to be saved first.
            return workspace.Connection().Items.FetchAll(workspace.Key);
        }

        /// <summary>
        /// Returns the list of logs for the Workspace.
        /// </summary>
        public static List<StiWorkspaceLog> FetchAllLogs(this StiWorkspace workspace)
        {
            workspace.CheckIsStored();
            return workspace.Connection().Accounts.Logs.FetchAll(workspace.Key);
        }

        /// <summary>
        /// Returns the list of users for the Workspace.
        /// </summary>
        public static List<StiUser> FetchAllUsers(this StiWorkspace workspace)
        {
            workspace.CheckIsStored();
            return workspace.Connection().Accounts.Users.FetchAll(workspace.Key, false, false);
        }

        /// <summary>
        /// Returns the new user with a Supervisor role.
        /// </summary>
        public static StiUser NewSupervisor(this StiWorkspace workspace, string userName, string password)
        {
            // The role comes from the account connection. NewUser does the creation and binds the
            // user to the workspace.
            var user = workspace.NewUser(userName, password, workspace.AccountConnection().Roles.SupervisorRole);
            user.WorkspaceKey = workspace.Key;
            return user;
        }

        /// <summary>
        /// Returns the new user with an Administrator role.
        /// </summary>
        public static StiUser NewAdministrator(this StiWorkspace workspace, string userName, string password)
        {
            var user = workspace.NewUser(userName, password, workspace.AccountConnection().Roles.AdministratorRole);
            user.WorkspaceKey = workspace.Key;
            return user;
        }

        /// <summary>
        /// Returns the new user with a Manager role.
        /// </summary>
        public static StiUser NewManager(this StiWorkspace workspace, string userName, string password)
        {
            var user = workspace.NewUser(userName, password, workspace.AccountConnection().Roles.ManagerRole);
            user.WorkspaceKey = workspace.Key;
            return user;
        }

        /// <summary>
        /// Returns the new user with a User role.
        /// </summary>
        public static StiUser NewUser(this StiWorkspace workspace, string userName, string password, StiRole role = null)
        {
            // A null role falls back to the account's User role, so NewUser(name, password) gives
            // a plain user.
            if (role == null)
                role = workspace.AccountConnection().Roles.UserRole;
            var user = role.NewUser(userName, password);
            // Binds the new user to this workspace by its key.
            user.WorkspaceKey = workspace.Key;
            return user;
        }

        public static async Task RefreshAsync(this StiWorkspace workspace)
        {
            await Task.Run(() => workspace.Refresh());
        }

        public static void Refresh(this StiWorkspace workspace)
        {
            workspace.CheckIsStored();

            var refreshWorkspace = workspace.AccountConnection().Workspaces.GetByKey(workspace.Key, false);
            // A missing workspace throws instead of leaving the local copy silently out of date.
            if (refreshWorkspace == null)
                throw new System.NullReferenceException("This workspace is not found on the server!");

            // The server copy is serialized and loaded into this instance, which updates it in
            // place for every reference already held.
            var json = refreshWorkspace.SaveToString();
            workspace.LoadFromString(json);
        }

        public static async Task<StiWorkspace> SaveAsync(this StiWorkspace workspace)
        {
            var resultWorkspace = await Task.Run(() => workspace.Save());
            return resultWorkspace;
        }

        public static StiWorkspace Save(this StiWorkspace workspace)
        {
            // The whole workspace is sent in a workspace save command, with no empty-resources
            // flag as item saves use.
            var command = new StiWorkspaceCommands.Save { Workspace = workspace };
            workspace.Connection().RunCommand(command);
            // The stored flag is set only if RunCommand returns without throwing.
            workspace.IsStored = true;
            return workspace;
        }
        #endregion
    }
}
