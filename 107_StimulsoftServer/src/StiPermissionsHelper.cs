/*
 * Decides whether a command, or a command acting on one item, may run for the caller. Shared-item
 * shortcuts are tried first, then the command's required level is checked against the session's
 * user. For any requirement that is not one of the fixed levels, the user's role permissions are
 * matched bit by bit. Item checks first turn the item's type into a permissions object with only
 * that item's category set, then reuse the same level and role checks. The bool overloads record
 * the failure notice on the command, while the result-returning overloads leave that to the
 * caller.
 */
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal static class StiPermissionsHelper
    {
        #region Methods

        /// <summary>
        /// A guest session calling a public shared command passes without any permission check. On
        /// failure the command's arguments are cleared before the notice is recorded.
        /// </summary>
        internal static bool Check(bool isCore, StiCommand command)
        {
            if (StiCommandWorker.IsPublicShared(command) && SessionKey.Do(command).IsGuest)
                return true;

            var result = Check(isCore, command.Permissions, command.SessionKey);

            if (result.ResultSuccess)
                return true;

            command.ClearArguments();
            command.MakeWrong(result.ResultNotice, true);

            return false;
        }

        /// <summary>
        /// Returns the result only; nothing is written to a command.
        /// </summary>
        internal static StiPermissionsResult Check(bool isCore, StiItem item, StiPermissions permissions, string sessionKey)
        {
            var perm = ConvertItemToRolePermissions(item, permissions);
            return Check(isCore, perm, sessionKey);
        }

        /// <summary>
        /// Order matters. A null item passes, and public sharing lets guests through. Team sharing
        /// passes when the item's workspace equals the session's. A registered-shared item rejects
        /// guests unless isCore is set. Only after all of these is the role check run.
        /// </summary>
        internal static bool Check(bool isCore, StiItem item, StiPermissions permissions, StiCommand command)
        {
            if (item == null)
                return true;

            if (StiCommandWorker.IsPublicShared(command) && SessionKey.Do(command).IsGuest)
                return true;

            if (StiCommandWorker.IsTeamShared(command) && item.WorkspaceKey == SessionKey.Do(command).WorkspaceKey)
                return true;

            if (item.IsRegisteredShared() && !isCore && SessionKey.Do(command).IsGuest)
            {
                command.MakeWrong(StiNotice.AccessDenied("Guest cannot access this item!"), true);
                return false;
            }

            var perm = ConvertItemToRolePermissions(item, permissions);
            var result = Check(isCore, perm, command.SessionKey);

            if (result.ResultSuccess)
                return true;

            command.MakeWrong(result.ResultNotice, true);

            return false;
        }

        internal static StiPermissionsResult Check(bool isCore, StiCommandPermissions permissions, StiCommand command)
        {
            return Check(isCore, permissions, command.SessionKey);
        }

        /// <summary>
        /// Checks run in order. No requirement or a core caller passes, and SystemOnly rejects
        /// every non-core caller. The session must then resolve to a user. CommandProcessing
        /// accepts any such user, the three fixed levels test the matching user flag, and any other
        /// value falls through to the role bit check.
        /// </summary>
        internal static StiPermissionsResult Check(bool isCore, StiCommandPermissions permissions, string sessionKey)
        {
            if (permissions == null)
                return StiPermissionsResult.MakeFine();

            if (isCore)
                return StiPermissionsResult.MakeFine();

            if (permissions == StiCommandPermissions.SystemOnly)
                return StiPermissionsResult.MakeWrong(StiNotice.AccessDenied("Only server core can call this command!"));

            if (sessionKey.IsEmptyKey())
                return StiPermissionsResult.MakeWrong(StiNotice.IsNotRecognized("SessionKey"));

            var user = SessionKey.Do(sessionKey).User;

            if (user == null)
                return StiPermissionsResult.MakeWrong(StiNotice.IsNotRecognized("User"));

            if (permissions == StiCommandPermissions.CommandProcessing)
                return StiPermissionsResult.MakeFine();

            if (permissions == StiCommandPermissions.AdministratorOnly)
            {
                if (user.IsAdministrator)
                    return StiPermissionsResult.MakeFine();

                return StiPermissionsResult.MakeWrong(StiNotice.AccessDenied("Only administrator can call this command!"));
            }

            if (permissions == StiCommandPermissions.UserOrHigher)
            {
                if (user.IsUserOrHigher)
                    return StiPermissionsResult.MakeFine();

                return StiPermissionsResult.MakeWrong(StiNotice.AccessDenied("You need at least the user permissions to run this command!"));
            }

            if (permissions == StiCommandPermissions.SupervisorOnly)
            {
                if (user.IsSupervisor)
                    return StiPermissionsResult.MakeFine();

                return StiPermissionsResult.MakeWrong(StiNotice.AccessDenied("Only supervisor can call this command!"));
            }

            return Check(permissions, user);
        }

        /// <summary>
        /// Grants access when any one of the ten categories shares at least one bit with the user's
        /// role. For example, role ItemFiles 0b0011 against a required 0b0010 gives 0b0010, which
        /// is greater than 0, so access is granted whatever the other categories hold. A
        /// requirement with every category at zero is denied.
        /// </summary>
        internal static StiPermissionsResult Check(StiCommandPermissions permissions, StiUser user)
        {
            if (user == null)
                return StiPermissionsResult.MakeWrong(StiNotice.IsNotFound("User"));

            if (user.RoleKey.IsEmptyKey())
                return StiPermissionsResult.MakeWrong(StiNotice.IsNotRecognized("User.RoleKey"));

            var role = StiRoles.Table.Get(user.RoleKey);

            if (role == null)
                return StiPermissionsResult.MakeWrong(StiNotice.IsNotFound("Role"));

            if ((role.Permissions.ItemCalendars & permissions.ItemCalendars) > 0)
                return StiPermissionsResult.MakeFine();

            if ((role.Permissions.ItemCloudStorages & permissions.ItemCloudStorages) > 0)
                return StiPermissionsResult.MakeFine();

             if ((role.Permissions.ItemContactLists & permissions.ItemContactLists) > 0)
                return StiPermissionsResult.MakeFine();

            if ((role.Permissions.ItemDashboards & permissions.ItemDashboards) > 0)
                return StiPermissionsResult.MakeFine();

            if ((role.Permissions.ItemDataSources & permissions.ItemDataSources) > 0)
                return StiPermissionsResult.MakeFine();

            if ((role.Permissions.ItemFiles & permissions.ItemFiles) > 0)
                return StiPermissionsResult.MakeFine();

            if ((role.Permissions.ItemFolders & permissions.ItemFolders) > 0)
                return StiPermissionsResult.MakeFine();

            if ((role.Permissions.ItemReportSnapshots & permissions.ItemReportSnapshots) > 0)
                return StiPermissionsResult.MakeFine();

            if ((role.Permissions.ItemReportTemplates & permissions.ItemReportTemplates) > 0)
                return StiPermissionsResult.MakeFine();

            if ((role.Permissions.ItemSchedulers & permissions.ItemSchedulers) > 0)
                return StiPermissionsResult.MakeFine();

            return StiPermissionsResult.MakeWrong(StiNotice.AccessDenied("You do not have permissions!"));
        }

        /// <summary>
        /// Sets just one category, chosen by the first type test that matches, so order decides for
        /// types that satisfy more than one test. Data snapshots, data sources and data elements
        /// share ItemDataSources, file storages and files share ItemFiles, and mailings use
        /// ItemReportTemplates. Any other type throws StiNotRecognizedException with the item's
        /// Ident.
        /// </summary>
        private static StiCommandPermissions ConvertItemToRolePermissions(StiItem item, StiPermissions permissions)
        {
            if (item is StiCalendarItem)
                return new StiCommandPermissions { ItemCalendars = permissions };

            if (item is StiCloudStorageItem)
                return new StiCommandPermissions { ItemCloudStorages = permissions };

            if (item is StiFileStorageItem)
                return new StiCommandPermissions { ItemFiles = permissions };
            if (item is StiContactListItem)
                return new StiCommandPermissions { ItemContactLists = permissions };

            if (item is StiDashboardItem)
                return new StiCommandPermissions { ItemDashboards = permissions };

            if (item is StiDataSnapshotItem)
                return new StiCommandPermissions { ItemDataSources = permissions };

            if (item is StiDataSourceItem)
                return new StiCommandPermissions { ItemDataSources = permissions };

            if (item is StiDataElementItem)
                return new StiCommandPermissions { ItemDataSources = permissions };

            if (item is StiFileItem)
                return new StiCommandPermissions { ItemFiles = permissions };

            if (item is StiFolderItem)
                return new StiCommandPermissions { ItemFolders = permissions };

            if (item is StiReportSnapshotItem)
                return new StiCommandPermissions { ItemReportSnapshots = permissions };

            if (item is StiReportTemplateItem)
                return new StiCommandPermissions { ItemReportTemplates = permissions };

            if (item is StiSchedulerItem)
                return new StiCommandPermissions { ItemSchedulers = permissions };

            if (item is StiMailingItem)
                return new StiCommandPermissions { ItemReportTemplates = permissions };

            throw StiNotRecognizedException.Get(item.Ident);
        }

        #endregion
    }
}
