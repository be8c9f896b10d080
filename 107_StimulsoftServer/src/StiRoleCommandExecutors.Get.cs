/*
 * Returns one role, looked up by name within the caller's workspace or, when no name is given, by
 * key. The name wins when both are sent. A caller who is not a supervisor cannot request the
 * literal name or key Supervisor. A key lookup blocks non-system roles of other workspaces for
 * non-supervisors outside core. Non-administrators outside core may read only the role they
 * currently hold.
 */
using System;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using StiRoleCommands = Stimulsoft.Server.Objects.StiRoleCommands;

namespace Stimulsoft.Server
{
    internal static partial class StiRoleCommandExecutors
    {
        internal class Get : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiRoleCommands.Get;

                string userName = null;

                try
                {
                    // The key is validated with StiRoleKeyHelper, and the next check only requires
                    // that either a name or a key is given.
                    if (command.MakeWrong().IsFalse(StiRoleKeyHelper.IsCorrectRoleKey(command.RoleKey)).IsNotCorrect("RoleKey")) return;
                    if (command.MakeWrong().IsTrue(string.IsNullOrWhiteSpace(command.RoleName) && StiKeyHelper.IsEmptyKey(command.RoleKey)).IsNotSpecified("RoleName or RoleKey")) return;

                    StiRole role = null;
                    string workspaceKey = SessionKey.Do(command).WorkspaceKey;

                    if (!string.IsNullOrWhiteSpace(command.RoleName))
                    {
                        // This compares the literal name Supervisor and checks the session's User,
                        // not the session-level IsSupervisor used in the later checks.
                        if (command.MakeWrong().IsTrue(command.RoleName == "Supervisor" && !SessionKey.Do(command).User.IsSupervisor).Get(StiNotice.AccessDenied("You cannot get a supervisor role if you not a supervisor!"))) return;

                        // The name lookup is limited to the caller's workspace, so this branch
                        // needs no cross-workspace check.
                        role = StiRoles.Table.GetByName(command.RoleName, workspaceKey);
                    }
                    else if (!StiKeyHelper.IsEmptyKey(command.RoleKey))
                    {
                        if (command.MakeWrong().IsTrue(command.RoleKey == "Supervisor" && !SessionKey.Do(command).User.IsSupervisor).Get(StiNotice.AccessDenied("You cannot get a supervisor role if you not a supervisor!"))) return;

                        role = StiRoles.Table.Get(command.RoleKey);

                        // System roles pass this check whatever their workspace key, and a null
                        // role passes as well.
                        if (command.MakeWrong().IsTrue(role != null && !role.IsSystem && role.WorkspaceKey != workspaceKey && !SessionKey.Do(command).IsSupervisor && !context.IsCore).AccessDenied("You cannot return the role from another workspace because your are not a supervisor!")) return;
                    }

                    bool isAdministrator = SessionKey.Do(command).IsAdministrator;
                    string currentRoleKey = SessionKey.Do(command).RoleKey;

                    // For example, a user holding role R who asks for role S is denied unless they
                    // are an administrator or the call is core, while asking for R itself
                    // succeeds.
                    if (command.MakeWrong().IsTrue(role != null && role.Key != currentRoleKey && !isAdministrator && !context.IsCore).AccessDenied("You cannot access this role!")) return;

                    // When nothing matched, ResultRole is null and the not-found notice text goes
                    // to MakeFine in place of a name, so the command still succeeds.
                    userName = role == null ? StiNotice.WithSpecifiedKeyIsNotFound("Role").ToString() : role.Name;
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
