/*
 * Extension methods that mark a command as failed and return that same instance; the string
 * overload wraps the message in a notice first.
 */
using Stimulsoft.Server.Objects;
using Stimulsoft.Base;

namespace Stimulsoft.Client.Web
{
    internal static class StiCommandExt
    {
        internal static StiCommand MakeWrongResult(this StiCommand command, string message)
        {
            return MakeWrongResult(command, StiNotice.Create(message));
        }

        internal static StiCommand MakeWrongResult(this StiCommand command, StiNotice notice)
        {
            // Arguments are cleared first, so no earlier data travels back with the failure.
            command.ClearArguments();
            command.ResultSuccess = false;
            command.ResultNotice = notice;
            return command;
        }
    }
}
