/*
 * Deletes one session by key. The checks stop at the first failure: the key must be well formed
 * and not empty, and it must name an existing session. The caller must share that session's
 * workspace unless they are a supervisor or the call comes from the core context.
 */
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using StiSessionCommands = Stimulsoft.Server.Objects.StiSessionCommands;

namespace Stimulsoft.Server
{
    internal static partial class StiSessionCommandExecutors
    {
        internal class Delete : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiSessionCommands.Delete;

                try
                {
                    // Format is checked before emptiness, so a malformed key is reported as
                    // incorrect rather than as missing.
                    if (command.MakeWrong().IsNotCorrectKey(command.SessionKey).IsNotCorrect("Key")) return;
                    if (command.MakeWrong().IsEmptyKey(command.SessionKey).IsNotSpecified("Key")) return;

                    StiSession session = StiSessions.Table.Get(command.SessionKey);
                    if (command.MakeWrong().IsNull(session).WithSpecifiedKeyIsNotFound("Session")) return;
                    // A supervisor caller or a core-context call may remove a session from any
                    // workspace; everyone else may remove only sessions of their own workspace.
                    if (command.MakeWrong().IsTrue(SessionKey.Do(command).WorkspaceKey != session.WorkspaceKey && !SessionKey.Do(command).IsSupervisor && !context.IsCore).AccessDenied("You can delete a session only from your workspace!")) return;

                    StiSessions.Table.Delete(session);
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
