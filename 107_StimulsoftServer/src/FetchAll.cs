/*
 * Lists the sessions of one workspace, either as a page or in full, together with the total
 * session count of that workspace. The workspace key comes from the command or from the caller's
 * session, depending on the key and the caller's rights. Validation runs in a fixed order:
 * workspace recognition, workspace access, then the paging bounds. Failures and success are
 * reported with a false flag passed along.
 */
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using StiSessionCommands = Stimulsoft.Server.Objects.StiSessionCommands;

namespace Stimulsoft.Server
{
    internal static partial class StiSessionCommandExecutors
    {
        internal class FetchAll : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiSessionCommands.FetchAll;

                try
                {
                    bool isSupervisor = SessionKey.Do(command).IsSupervisor;
                    string workspaceKey = SessionKey.Do(command).WorkspaceKey;
                    // A key sent in the command is used when it is a real key or when the caller
                    // is a supervisor; otherwise the caller's own workspace key is used. For
                    // example, a non-supervisor who sends an empty key gets their own workspace,
                    // while a supervisor who sends an empty key keeps the empty key.
                    string key = (StiKeyHelper.IsKey(command.WorkspaceKey) || isSupervisor) ? command.WorkspaceKey : workspaceKey;

                    // An empty key yields a null workspace without any table lookup.
                    StiWorkspace workspace = StiKeyHelper.IsEmptyKey(key) ? null : StiWorkspaces.Table.Get(key);

                    // Only a supervisor may continue when no workspace matched the key.
                    if (command.MakeWrong().IsTrue(workspace == null && !isSupervisor).IsNotRecognized("Workspace")) return;
                    if (command.MakeWrong().IsTrue(key != workspaceKey && !isSupervisor && !context.IsCore).AccessDenied("You can fetch sessions only from your workspace!")) return;
                    if (command.MakeWrong().IsTrue(command.Index != null && command.Index < 0).IsNotCorrect("Index less zero")) return;
                    if (command.MakeWrong().IsTrue(command.Count != null && command.Count < 0).IsNotCorrect("Count less zero")) return;

                    // The paged fetch is used when Index or Count is given, and the other value
                    // may still be null there. When both are null, every session of the workspace
                    // is fetched.
                    if (command.Index != null || command.Count != null)
                    {
                        command.ResultSessions = StiSessions.Table.FetchAll(key, command.Index, command.Count);
                        // The total is counted over the whole workspace, not over the returned
                        // page.
                        command.ResultTotalCount = StiSessions.Table.Count(key);
                    }
                    else
                    {
                        command.ResultSessions = StiSessions.Table.FetchAllByWorkspaceKey(key);
                        command.ResultTotalCount = StiSessions.Table.Count(key);
                    }
                }
                catch (System.Exception exception)
                {
                    command.MakeWrong(exception, false);
                    return;
                }

                command.MakeFine(false);
            }
        }
    }
}
