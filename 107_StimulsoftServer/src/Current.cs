/*
 * Fills a role command with the role of the caller's own session, as resolved by SessionKey.Do
 * from the command. Any exception during that lookup is recorded on the command and skips the
 * success step.
 */
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using StiRoleCommands = Stimulsoft.Server.Objects.StiRoleCommands;

namespace Stimulsoft.Server
{
    internal static partial class StiRoleCommandExecutors
    {
        internal class Current : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiRoleCommands.Current;

                try
                {
                    command.ResultRole = SessionKey.Do(command).Role;
                }
                catch (System.Exception exception)
                {
                    command.MakeWrong(exception);
                    return;
                }

                // Reached only when the lookup did not throw; no role name is handed to MakeFine
                // here.
                command.MakeFine(null);
            }
        }
    }
}
