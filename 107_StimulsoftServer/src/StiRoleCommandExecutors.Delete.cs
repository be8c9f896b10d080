/*
 * Deletes a role after a fixed series of checks: a well-formed, non-empty key, an existing
 * non-system role, workspace access, and no users counted for the role. Workspace access is not
 * required for a supervisor or a core-context call. Both paths stamp Deleted with the current UTC
 * time and save the role. The row is also removed through Delete only when moving to the recycle
 * bin is not allowed. The role name is passed to MakeFine on success.
 */
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using StiRoleCommands = Stimulsoft.Server.Objects.StiRoleCommands;

namespace Stimulsoft.Server
{
    internal static partial class StiRoleCommandExecutors
    {
        internal class Delete : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiRoleCommands.Delete;

                string userName = null;

                try
                {
                    if (command.MakeWrong().IsFalse(StiRoleKeyHelper.IsCorrectRoleKey(command.RoleKey)).IsNotCorrect("RoleKey")) return;
                    if (command.MakeWrong().IsEmptyKey(command.RoleKey).IsNotSpecified("RoleKey")) return;

                    StiRole role = StiRoles.Table.Get(command.RoleKey);
                    if (command.MakeWrong().IsNull(role).WithSpecifiedKeyIsNotFound("Role")) return;
                    // System roles are refused before the workspace check, so nobody can delete
                    // them, supervisors included.
                    if (command.MakeWrong().IsTrue(role.IsSystem).Get(StiNotice.AuthCantDeleteSystemRole())) return;

                    userName = role.Name;

                    if (command.MakeWrong().IsTrue(SessionKey.Do(command).WorkspaceKey != role.WorkspaceKey && !SessionKey.Do(command).IsSupervisor && !context.IsCore).AccessDenied("You can delete a role only from your workspace!")) return;
                    // Users are counted in the role's own workspace rather than the caller's, and
                    // any count above zero blocks deletion in both modes.
                    if (command.MakeWrong().IsTrue(StiUsers.Table.CountByRole(role.Key, role.WorkspaceKey, false, false) > 0).Get(StiNotice.AuthRoleCantBeDeletedBecauseUsedByUsers())) return;

                    // With the recycle bin allowed the role is only marked, and the restore
                    // command can undo that by clearing Deleted.
                    if (command.AllowMoveToRecycleBin)
                    {
                        role.Deleted = System.DateTime.UtcNow;
                        StiRoles.Table.Save(role);
                    }
                    else
                    {
                        // The role is stamped and saved before Delete runs, so the deletion time
                        // is written before the row is removed.
                        role.Deleted = System.DateTime.UtcNow;
                        StiRoles.Table.Save(role);

                        StiRoles.Table.Delete(role);
                    }
                }
                catch (System.Exception exception)
                {
                    command.MakeWrong(exception);
                    return;
                }

                command.MakeFine(userName);
            }
        }
    }
}
