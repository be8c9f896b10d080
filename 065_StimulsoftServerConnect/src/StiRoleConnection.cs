/*
 * Manages roles through the shared StiServerConnection. Deletes, restores and lookups are sent as
 * StiRoleCommands, and the roles that come back are kept on the connection and marked IsStored.
 * Four built-in roles are created from StiRoleHelper and kept as soon as the object is built. New
 * builds roles for the current workspace, starting from the helper's user permissions unless other
 * permissions are given. Each async method runs its synchronous twin on the thread pool.
 */
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using System.Collections.Generic;
using System.Threading.Tasks;

using static Stimulsoft.Server.Objects.StiRoleCommands;

namespace Stimulsoft.Server.Connect
{
    public class StiRoleConnection
    {
        private StiServerConnection connection;

        /// <summary>
        /// The setter is internal, so only code in this assembly can assign it. Nothing in this
        /// class does.
        /// </summary>
        public StiRole Current { get; internal set; }

        public StiRole SupervisorRole { get; }

        public StiRole AdministratorRole { get; }

        public StiRole ManagerRole { get; }

        public StiRole UserRole { get; }

        /// <summary>
        /// The four built-in roles are created once for each connection object and kept right away,
        /// so they are registered before any method here runs.
        /// </summary>
        internal StiRoleConnection(StiServerConnection connection)
        {
            this.connection = connection;
            SupervisorRole = StiRoleHelper.GetSupervisorRole();
            AdministratorRole = StiRoleHelper.GetAdministratorRole();
            ManagerRole = StiRoleHelper.GetManagerRole();
            UserRole = StiRoleHelper.GetUserRole();
            
            connection.Keep(SupervisorRole);
            connection.Keep(AdministratorRole);
            connection.Keep(ManagerRole);
            connection.Keep(UserRole);
        }

        public async Task DeleteByKeyAsync(string roleKey)
        {
            await Task.Run(() => DeleteByKey(roleKey));
        }

        public void DeleteByKey(string roleKey)
        {
            connection.RunCommand(new Delete { RoleKey = roleKey });
        }

        public async Task<List<StiRole>> FetchAllAsync(string workspaceKey = null)
        {
            var f = await Task.Run(() => FetchAll(workspaceKey));
            return f;
        }

        public List<StiRole> FetchAll(string workspaceKey = null)
        {            
            var c = new FetchAll { WorkspaceKey = workspaceKey };
            c = connection.RunCommand(c) as FetchAll;

            if (c.ResultRoles != null)
            {
                // Works in two passes: every role is kept first, then every role is flagged as
                // stored. A null list is returned as null.
                c.ResultRoles.ForEach(role => connection.Keep(role));
                c.ResultRoles.ForEach(role => role.IsStored = true);
            }

            return c.ResultRoles;
        }

        public async Task<StiRole> GetByKeyAsync(string roleKey)
        {
            var f = await Task.Run(() => GetByKey(roleKey));
            return f;
        }

        public StiRole GetByKey(string roleKey)
        {
            var c = new Get { RoleKey = roleKey };
            c = connection.RunCommand(c) as Get;

            if (c.ResultRole != null)
            {
                connection.Keep(c.ResultRole);
                c.ResultRole.IsStored = true;
            }

            return c.ResultRole;
        }

        public async Task<StiRole> GetByNameAsync(string roleName)
        {
            var f = await Task.Run(() => GetByName(roleName));
            return f;
        }

        public StiRole GetByName(string roleName)
        {
            // Uses the same Get command as GetByKey, but fills RoleName instead of RoleKey.
            var c = new Get { RoleName = roleName };
            c = connection.RunCommand(c) as Get;

            if (c.ResultRole != null)
            {
                connection.Keep(c.ResultRole);
                c.ResultRole.IsStored = true;
            }

            return c.ResultRole;
        }

        public StiRole New(string name, StiCommandPermissions permissions = null, string description = null)
        {
            // The role is seeded with StiRoleHelper.UserPermissions. The current workspace's key
            // is read here, so a current workspace must exist.
            var r = new StiRole(StiRoleHelper.UserPermissions)
            {
                Name = name,                
                Description = description,
                WorkspaceKey = connection.Accounts.Workspaces.Current.Key
            };
            // A null argument keeps the seeded user permissions, and any other value replaces them
            // outright. Example: New("Editors") gets the user permissions, while New("Editors", p)
            // gets p itself.
            if (permissions != null)
            {
                r.Permissions = permissions;
            }
            // The role is only kept on the connection. No command is run here and IsStored is not
            // set.
            connection.Keep(r);
            return r;
        }

        /// <summary>
        /// Gives the new role a copy of the base role's permissions; baseRole must not be null or
        /// this throws.
        /// </summary>
        public StiRole New(string name, StiRole baseRole, string description = null)
        {
            // The permissions are cloned, so editing the new role leaves the base role as it is.
            return New(name, baseRole.Permissions.Clone() as StiCommandPermissions, description);
        }

        public async Task RestoreByKeyAsync(string roleKey)
        {
            await Task.Run(() => RestoreByKey(roleKey));
        }

        public void RestoreByKey(string roleKey)
        {
            // Sends a Restore command for the key. Unlike the getters, it reads no result back.
            connection.RunCommand(new Restore { RoleKey = roleKey });
        }
    }
}
