/*
 * Returns one session by key. It first checks that the key is well formed and present. A caller
 * who is not a supervisor, outside the core context, may read only sessions of their own
 * workspace.
 */
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using StiSessionCommands = Stimulsoft.Server.Objects.StiSessionCommands;

namespace Stimulsoft.Server
{
    internal static partial class StiSessionCommandExecutors
    {
        internal class Get : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiSessionCommands.Get;

                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.Key).IsNotCorrect("Key")) return;
                    if (command.MakeWrong().IsEmptyKey(command.Key).IsNotSpecified("Key")) return;

                    // A missing session is not treated as an error.
                    StiSession session = StiSessions.Table.Get(command.Key);

                    // The session != null guard skips the access check for a missing session, so
                    // ResultSession becomes null and the command still ends as fine.
                    if (command.MakeWrong().IsTrue(session != null && SessionKey.Do(command).WorkspaceKey != session.WorkspaceKey && !SessionKey.Do(command).IsSupervisor && !context.IsCore).AccessDenied("You can get a session only from your workspace!")) return;

                    command.ResultSession = session;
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
