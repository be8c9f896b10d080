/*
 * Shortcuts that build a single-item Delete, Save or SetShareInfo command and run it through the
 * context's command runner, passing the session key along. Nothing is returned, and what happens
 * on failure is left to context.Commands.Run.
 */
using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using static Stimulsoft.Server.Objects.StiItemCommands;

namespace Stimulsoft.Server
{
    public static class StiItemCommandExt
    {
        internal static void Delete(this IStiExecutionContext context, string itemKey, string sessionKey)
        {
            // This shorter form always passes true for AllowMoveToRecycleBin instead of asking for
            // a permanent delete.
            Delete(context, itemKey, true, sessionKey);
        }

        internal static void Delete(this IStiExecutionContext context, string itemKey, bool allowMoveToRecycleBin, string sessionKey)
        {
            context.Commands.Run(new Delete()
            {
                ItemKeys = new List<string>() { itemKey },
                AllowMoveToRecycleBin = allowMoveToRecycleBin,
                SessionKey = sessionKey
            });
        }

        internal static void Save(this IStiExecutionContext context, StiItem item, string sessionKey)
        {
            // item.ToItems() supplies the Items list of the Save command, so a single item goes
            // through the same path as a batch.
            context.Commands.Run(new Save()
            {
                Items = item.ToItems(),
                SessionKey = sessionKey
            });
        }

        internal static void SetShare(this IStiExecutionContext context, StiItem item, StiShareLevel level, string sessionKey)
        {
            context.Commands.Run(new SetShareInfo()
            {
                ItemKeys = new List<string>() { item.Key },
                ShareLevel = level,
                SessionKey = sessionKey
            });
        }
    }
}
