/*
 * Stores user roles in "User-Roles" with soft deletion, where a row whose Deleted is not null
 * counts as removed. Exists, Get, CountAll, GetByName and FetchAllByName skip such rows, while the
 * includeDeleted flag lets Exists, Get and FetchAll see them. System roles are not read from the
 * table: StiRoleHelper supplies them by key or name, and FetchAll appends them after the stored
 * roles.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal class StiRoles : StiTable<StiRole>
    {
        static StiRoles table;
        public static StiRoles Table
        {
            get
            {
                return table ?? (table = new StiRoles());
            }
        }

        public override string Name {
            get {
                return "User-Roles";
            }
        }

        /// <summary>
        /// Overrides the base lookup so that callers of the single-argument form never see
        /// soft-deleted roles.
        /// </summary>
        public override bool Exists(string key)
        {
            return Exists(key, false);
        }

        public virtual bool Exists(string key, bool includeDeleted)
        {
            if (includeDeleted)
            {
                return base.Exists(key);
            }
            
            return PriviVel.
                SelectQuery(this).
                Where("Key", key).
                Where("Deleted", null).
                Any();
        }
        
        public override StiRole Get(string key)
        {
            return Get(key, false);
        }
        
        /// <summary>
        /// A system role key is answered by StiRoleHelper before any table lookup, so
        /// includeDeleted has no effect on it.
        /// </summary>
        public StiRole Get(string key, bool includeDeleted)
        {
            if (StiRoleHelper.IsSystem(key))
                return StiRoleHelper.GetRole(key);

            var role = base.Get(key);
            
            if (includeDeleted)
            {
                return role;
            }
            
            if (role != null && role.Deleted != null)
            {
                return null;
            }
            
            return role;
        }

        /// <summary>
        /// Counts only stored roles that are not deleted; system roles are not included.
        /// </summary>
        internal int CountAll(string workspaceKey)
        {
            return PriviVel.
                SelectQuery(this).
                Where("WorkspaceKey", workspaceKey).
                Where("Deleted", null).
                Count();
        }

        /// <summary>
        /// A system role name returns the helper's role whatever the workspace.
        /// </summary>
        public StiRole GetByName(string name, string workspaceKey)
        {
            if (StiRoleHelper.IsSystem(name))
                return StiRoleHelper.GetRole(name);

            return PriviVel.
                SelectQuery(this).
                Where("Name", name).
                Where("WorkspaceKey", workspaceKey).
                Where("Deleted", null).
                Get<StiRole>();
        }

        /// <summary>
        /// By default Administrator, Manager and User are appended, while Supervisor and Guest are
        /// not. Each set flag adds its role once, after the stored rows, in the order Supervisor,
        /// Administrator, Manager, User, Guest; for example, Supervisor | Guest returns the stored
        /// roles plus those two.
        /// </summary>
        public List<StiRole> FetchAll(string workspaceKey, StiSystemRoles includeSystemRoles = StiSystemRoles.Administrator | StiSystemRoles.Manager | StiSystemRoles.User, bool includeDeleted = false)
        {
            var query = PriviVel.
                SelectQuery(this).
                Where("WorkspaceKey", workspaceKey);

            if (!includeDeleted)
            {
                query = query.Where("Deleted", null);
            }

            var roles = query.FetchAll<StiRole>();

            if ((includeSystemRoles & StiSystemRoles.Supervisor) > 0)
            {
                roles.Add(StiRoleHelper.GetSupervisorRole());
            }

            if ((includeSystemRoles & StiSystemRoles.Administrator) > 0)
            {
                roles.Add(StiRoleHelper.GetAdministratorRole());
            }

            if ((includeSystemRoles & StiSystemRoles.Manager) > 0)
            {
                roles.Add(StiRoleHelper.GetManagerRole());
            }

            if ((includeSystemRoles & StiSystemRoles.User) > 0)
            {
                roles.Add(StiRoleHelper.GetUserRole());
            }
            
            if ((includeSystemRoles & StiSystemRoles.Guest) > 0)
            {
                roles.Add(StiRoleHelper.GetGuestRole());
            }

            return roles;
        }
        
        public List<StiRole> FetchAllByName(string workspaceKey, string name)
        {
            return PriviVel.
                SelectQuery(this).
                Where("WorkspaceKey", workspaceKey).
                Where("Name", name).
                Where("Deleted", null).
                FetchAll<StiRole>();
        }

        /// <summary>
        /// Physically removes every role row of the workspace, soft-deleted ones included.
        /// </summary>
        public void DeleteAll(string workspaceKey)
        {
            PriviVel.DeleteQuery(this).
                Where("WorkspaceKey", Op.Equal, workspaceKey).
                Execute();
        }
    }
}
