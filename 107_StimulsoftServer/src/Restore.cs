/*
 * Takes a role out of the recycle bin by clearing its Deleted timestamp and saving it. The lookup
 * passes true to Get. The role must exist, must carry a Deleted value and must not be a system
 * role. It must also belong to the caller's workspace, unless the caller is a supervisor or the
 * call comes from the core context.
 */
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using StiRoleCommands = Stimulsoft.Server.Objects.StiRoleCommands;

namespace Stimulsoft.Server
{
    internal static partial class StiRoleCommandExecutors
    {
        internal class Restore : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiRoleCommands.Restore;

                string userName = null;

                try
                {
                    // The role-specific key check runs before the emptiness check, so a malformed
                    // key is reported as incorrect rather than as missing.
                    if (command.MakeWrong().IsFalse(StiRoleKeyHelper.IsCorrectRoleKey(command.RoleKey)).IsNotCorrect("RoleKey")) return;
                    if (command.MakeWrong().IsEmptyKey(command.RoleKey).IsNotSpecified("RoleKey")) return;

                    StiRole role = StiRoles.Table.Get(command.RoleKey, true);
                    if (command.MakeWrong().IsNull(role).WithSpecifiedKeyIsNotFound("Role")) return;
                    // A null Deleted means the role is live, so there is nothing to restore.
                    if (command.MakeWrong().IsNull(role.Deleted).Get("This role is not deleted!")) return;
                    // System roles are refused before the workspace check, so even a supervisor
                    // cannot restore one.
                    if (command.MakeWrong().IsTrue(role.IsSystem).Get(StiNotice.Create("You cannot restore system role!"))) return;

                    // The role name is handed to MakeFine once the restore succeeds.
                    userName = role.Name;

                    if (command.MakeWrong().IsTrue(SessionKey.Do(command).WorkspaceKey != role.WorkspaceKey && !SessionKey.Do(command).IsSupervisor && !context.IsCore).AccessDenied("You can restore a role only from your workspace!")) return;

                    // Clearing Deleted reverses the mark set by the role delete command when it
                    // moves a role to the recycle bin.
                    role.Deleted = null;
                    StiRoles.Table.Save(role);

                    command.ResultRole = role;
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
