/*
 * Lists the roles of one workspace, filtered by which system roles may appear. The workspace key
 * comes from the command when it is a real key, otherwise from the caller's session, and that
 * workspace must exist. Fetching from another workspace requires supervisor rights or the core
 * context. Whether the Supervisor system role is offered depends both on the workspace's users and
 * on the caller.
 */
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using StiRoleCommands = Stimulsoft.Server.Objects.StiRoleCommands;

namespace Stimulsoft.Server
{
    internal static partial class StiRoleCommandExecutors
    {
        internal class FetchAll : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiRoleCommands.FetchAll;

                try
                {
                    // A malformed workspace key is rejected here, before any fallback to the
                    // caller's workspace.
                    if (command.MakeWrong().IsNotCorrectKey(command.WorkspaceKey).IsNotCorrect("WorkspaceKey")) return;

                    bool isSupervisor = SessionKey.Do(command).IsSupervisor;
                    string workspaceKey = SessionKey.Do(command).WorkspaceKey;
                    string key = StiKeyHelper.IsKey(command.WorkspaceKey) ? command.WorkspaceKey : workspaceKey;

                    StiWorkspace workspace = StiKeyHelper.IsEmptyKey(key) ? null : StiWorkspaces.Table.Get(key);

                    // Unlike the session listing, even a supervisor needs an existing workspace.
                    if (command.MakeWrong().IsNull(workspace).IsNotRecognized("Workspace")) return;
                    if (command.MakeWrong().IsTrue(key != workspaceKey && !isSupervisor && !context.IsCore).AccessDenied("You can fetch roles only from your workspace!")) return;

                    // The Supervisor flag is included only when the workspace has at least one
                    // supervisor user, and the next step removes it for a non-supervisor caller.
                    // For example, a workspace with a supervisor, viewed by a non-supervisor,
                    // yields Administrator | Manager | User.
                    StiSystemRoles systemRoles = StiUsers.Table.FetchAllSupervisors(key, false).Any() ? StiSystemRoles.Administrator | StiSystemRoles.Manager | StiSystemRoles.User | StiSystemRoles.Supervisor : StiSystemRoles.Administrator | StiSystemRoles.Manager | StiSystemRoles.User;
                    // The bit test confirms the flag is set, so subtracting it clears exactly that
                    // one flag.
                    if (!isSupervisor && (systemRoles & StiSystemRoles.Supervisor) > 0) systemRoles -= StiSystemRoles.Supervisor;

                    command.ResultRoles = StiRoles.Table.FetchAll(key, systemRoles, false);
                }
                catch (System.Exception exception)
                {
                    command.MakeWrong(exception);
                    return;
                }

                command.MakeFine();
            }
        }
    }
}
