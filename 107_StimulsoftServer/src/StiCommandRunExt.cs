/*
 * Runs a command on the core worker and turns a failed result into an exception, so the caller
 * gets either the successful command back or a StiServerException carrying the result's notice.
 */
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal static class StiCommandRunExt
    {
        internal static StiCommand Run(this StiCommand command)
        {
            var result = StiCommandWorker.Core.RunOnCore(command);

            if (!result.ResultSuccess)
                throw new StiServerException(result.ResultNotice, null);

            return result;
        }
    }
}
