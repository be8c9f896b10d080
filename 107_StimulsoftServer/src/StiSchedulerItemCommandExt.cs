/*
 * Extension that builds a SetStatus scheduler command from the item's key, the status and the
 * session key, and runs it immediately.
 */
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal static class StiSchedulerItemCommandExt
    {
        internal static void SetStatus(this StiSchedulerItem item, StiSchedulerStatus status, string sessionKey)
        {
            new StiSchedulerCommands.SetStatus
            {
                SchedulerItemKey = item.Key,
                Status = status,
                SessionKey = sessionKey
            }.Run();
        }
    }
}
