/*
 * Defines the five built-in role names, their default permission sets and name-based role tests,
 * plus a validator for role keys. Each permission property builds a new StiCommandPermissions on
 * every read, so a caller can change the result without affecting other callers. GetRole builds an
 * in-memory StiRole whose Key and Name are both the role name, with permissions taken from
 * GetPermissions. Built-in roles are therefore identified by name, and StiRoleKeyHelper accepts
 * those names as valid keys alongside ordinary keys.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    public static class StiRoleHelper
    {
        #region Constants
        /// <summary>
        /// These role names also serve as the keys of the built-in roles that GetRole creates.
        /// </summary>
        public const string Supervisor = "Supervisor";
        public const string Administrator = "Administrator";
        public const string Manager = "Manager";
        public const string User = "User";
        public const string Guest = "Guest";
        #endregion

        #region Properties
        /// <summary>
        /// The new() expression runs on every read, so each access returns a separate object.
        /// Permission kinds not listed here keep whatever StiCommandPermissions starts with.
        /// </summary>
        public static StiCommandPermissions SupervisorPermissions => new()
        {
            ItemCalendars = StiPermissions.CreateDeleteModifyView,
            ItemContactLists = StiPermissions.CreateDeleteModifyView,
            ItemDataConnections = StiPermissions.All,
            ItemDataSources = StiPermissions.All,
            ItemFiles = StiPermissions.CreateDeleteModifyView,
            ItemFolders = StiPermissions.CreateDeleteModifyView,
            ItemReportSnapshots = StiPermissions.All,
            ItemReportTemplates = StiPermissions.All,
            ItemSchedulers = StiPermissions.All,
        };

        /// <summary>
        /// Grants the same rights as SupervisorPermissions, but as a separate object.
        /// </summary>
        public static StiCommandPermissions AdministratorPermissions => new()
        {
            ItemCalendars = StiPermissions.CreateDeleteModifyView,
            ItemContactLists = StiPermissions.CreateDeleteModifyView,
            ItemDataConnections = StiPermissions.All,
            ItemDataSources = StiPermissions.All,
            ItemFiles = StiPermissions.CreateDeleteModifyView,
            ItemFolders = StiPermissions.CreateDeleteModifyView,
            ItemReportSnapshots = StiPermissions.All,
            ItemReportTemplates = StiPermissions.All,
            ItemSchedulers = StiPermissions.All,
        };

        /// <summary>
        /// Same as AdministratorPermissions except for schedulers, which are limited to View.
        /// </summary>
        public static StiCommandPermissions ManagerPermissions => new()
        {
            ItemCalendars = StiPermissions.CreateDeleteModifyView,
            ItemContactLists = StiPermissions.CreateDeleteModifyView,
            ItemDataConnections = StiPermissions.All,
            ItemDataSources = StiPermissions.All,
            ItemFiles = StiPermissions.CreateDeleteModifyView,
            ItemFolders = StiPermissions.CreateDeleteModifyView,
            ItemReportSnapshots = StiPermissions.All,
            ItemReportTemplates = StiPermissions.All,
            ItemSchedulers = StiPermissions.View,
        };

        /// <summary>
        /// Gives View on most item kinds and RunView on report snapshots and templates. Schedulers
        /// are not set.
        /// </summary>
        public static StiCommandPermissions UserPermissions => new()
        {
            ItemCalendars = StiPermissions.View,
            ItemContactLists = StiPermissions.View,
            ItemDataConnections = StiPermissions.View,
            ItemDataSources = StiPermissions.View,
            ItemFiles = StiPermissions.View,
            ItemFolders = StiPermissions.View,
            ItemReportSnapshots = StiPermissions.RunView,
            ItemReportTemplates = StiPermissions.RunView,
        };

        /// <summary>
        /// Covers only files, folders and reports. Calendars, contact lists, data connections, data
        /// sources and schedulers are not set.
        /// </summary>
        public static StiCommandPermissions GuestPermissions => new()
        {
            ItemFiles = StiPermissions.View,
            ItemFolders = StiPermissions.View,
            ItemReportSnapshots = StiPermissions.RunView,
            ItemReportTemplates = StiPermissions.RunView
        };

        /// <summary>
        /// Yields three names. Supervisor and Guest are left out, although IsSystem and
        /// GetPermissions accept them.
        /// </summary>
        public static IEnumerable<string> Roles
        {
            get
            {
                yield return Administrator;
                yield return Manager;
                yield return User;
            }
        }
        #endregion

        #region Methods
        internal static bool IsSystem(string roleName)
        {
            // Uses C# string equality, which is ordinal and case-sensitive, so "manager" or null
            // returns false.
            return roleName == Supervisor || roleName == Administrator || roleName == Manager || roleName == User || roleName == Guest;
        }

        internal static bool IsSystem(StiRole role)
        {
            if (role == null) return false;
            return IsSystem(role.Name);
        }

        internal static bool IsSupervisor(string roleName)
        {
            return roleName == Supervisor;
        }

        internal static bool IsSupervisor(StiRole role)
        {
            if (role == null) return false;

            return IsSupervisor(role.Name);
        }

        internal static bool IsAdministrator(string roleName)
        {
            // Supervisor also counts as an administrator, so this returns true for both names.
            return roleName == Administrator || roleName == Supervisor;
        }

        internal static bool IsAdministrator(StiRole role)
        {
            if (role == null) return false;
            return IsAdministrator(role.Name);
        }

        internal static bool IsBIUser(string roleKey)
        {
            // The argument is a role key compared with role names, which matches because built-in
            // roles use their name as key. User and Guest are BI users, and null gives false.
            return roleKey != null && (roleKey == User || roleKey == Guest);
        }

        internal static bool IsManager(string roleName)
        {
            return roleName == Manager;
        }

        internal static bool IsGuest(string roleName)
        {
            return roleName == Guest;
        }

        public static StiRole GetSupervisorRole()
        {
            return GetRole(Supervisor);
        }

        public static StiRole GetAdministratorRole()
        {
            return GetRole(Administrator);
        }

        public static StiRole GetManagerRole()
        {
            return GetRole(Manager);
        }

        public static StiRole GetUserRole()
        {
            return GetRole(User);
        }

        public static StiRole GetGuestRole()
        {
            return GetRole(Guest);
        }

        /// <summary>
        /// Each call builds a new, unsaved role with Key equal to Name; for example,
        /// GetRole("Manager") gives Key and Name "Manager". An unknown name still returns a role,
        /// but its Permissions is null.
        /// </summary>
        public static StiRole GetRole(string roleName)
        {
            return new StiRole
            {
                Key = roleName,
                Name = roleName,
                Permissions = GetPermissions(roleName)
            };
        }

        /// <summary>
        /// Returns null for any name outside the five, including null and differently cased names
        /// such as "admin".
        /// </summary>
        public static StiCommandPermissions GetPermissions(string name)
        {
            if (name == StiRoleHelper.Supervisor) return StiRoleHelper.SupervisorPermissions;
            if (name == StiRoleHelper.Administrator) return StiRoleHelper.AdministratorPermissions;
            if (name == StiRoleHelper.Manager) return StiRoleHelper.ManagerPermissions;
            if (name == StiRoleHelper.User) return StiRoleHelper.UserPermissions;
            if (name == StiRoleHelper.Guest) return StiRoleHelper.GuestPermissions;

            return null;
        }
        #endregion
    }

    public static class StiRoleKeyHelper
    {
        #region Methods.static
        /// <summary>
        /// Built-in role names are accepted first. Any other value is decided by
        /// Base.StiKeyHelper.IsCorrectKey.
        /// </summary>
        public static bool IsCorrectRoleKey(string key)
        {
            if (StiRoleHelper.IsSystem(key))
                return true;

            return Base.StiKeyHelper.IsCorrectKey(key);
        }
        #endregion
    }
}
