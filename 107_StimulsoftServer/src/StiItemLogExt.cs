/*
 * Writes an item log entry naming the command and the acting user, found either from the command's
 * session or from a user key. No entry is written when the user is missing or is a guest.
 */
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal static class StiItemLogExt
    {
        internal static void AddLog(this StiItem item, StiCommand command)
        {
            var user = SessionKey.Do(command).User;
            if (user == null || user.IsGuest)
                return;

            StiItemLogs.Table.Create(new StiItemLogElement()
            {
                CommandIdent = command.Ident,
                ItemKey = item.Key,
                UserKey = user.Key,
                UserName = user.GetDisplayName()
            });
        }

        internal static void AddLog(StiItem item, StiCommandIdent commandIdent, string userKey)
        {
            // Used where only a user key is at hand, as in the background logging after a delete
            // and the logging after a restore.
            var user = UserKey.Do(userKey).User;
            if (user == null || user.IsGuest)
                return;

            StiItemLogs.Table.Create(new StiItemLogElement()
            {
                CommandIdent = commandIdent,
                ItemKey = item.Key,
                UserKey = user.Key,
                UserName = user.GetDisplayName()
            });
        }
    }
}
