/*
 * Stores a session sent in the command and returns it as the result. A supervisor's session is
 * saved exactly as sent. For other callers the workspace key is forced to the caller's own, unless
 * a core-context call supplies a real key. Outside core, an existing session belonging to another
 * workspace cannot be overwritten.
 */
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using StiSessionCommands = Stimulsoft.Server.Objects.StiSessionCommands;

namespace Stimulsoft.Server
{
    internal static partial class StiSessionCommandExecutors
    {
        internal class Save : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiSessionCommands.Save;

                try
                {
                    // Session is checked for null before its Key is read, so a missing session is
                    // reported rather than throwing.
                    if (command.MakeWrong().IsNull(command.Session).IsNotSpecified("Session")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.Session.Key).IsNotCorrect("Session.Key")) return;

                    if (SessionKey.Do(command).IsSupervisor)
                    {
                        StiSessions.Table.Save(command.Session);
                    }
                    else
                    {
                        // For example, a non-core caller in workspace A who sends a session
                        // stamped B has it saved under A. A core call that sends B keeps B. A core
                        // call whose key is empty falls back to A.
                        command.Session.WorkspaceKey = (StiKeyHelper.IsKey(command.Session.WorkspaceKey) && context.IsCore) ? command.Session.WorkspaceKey : SessionKey.Do(command).WorkspaceKey;

                        // An empty Session.Key skips the lookup, so the session is treated as new
                        // and no ownership check applies.
                        StiSession itSession = StiKeyHelper.IsEmptyKey(command.Session.Key) ? null : StiSessions.Table.Get(command.Session.Key);
                        // The workspace was just forced, so this rejects only saving over an
                        // existing session that another workspace holds; core calls bypass it.
                        if (command.MakeWrong().IsTrue(itSession != null && itSession.WorkspaceKey != command.Session.WorkspaceKey && !context.IsCore).AccessDenied("You can save a session only in your workspace!")) return;

                        StiSessions.Table.Save(command.Session);
                    }

                    command.ResultSession = command.Session;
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
