/*
 * Signal payload classes nested in one static holder; each fixes its StiSignalIdent through an
 * Ident override and carries either notification keys or whole StiNotification objects. Delete and
 * Refresh hold keys, while New and Update hold full notifications.
 */
using System.Collections.Generic;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Accounts.Objects
{
    internal static class StiNotificationSignals
    {
        /// <summary>
        /// Has the same payload shape as Refresh, so a receiver can tell the two apart only by
        /// Ident.
        /// </summary>
        internal class Delete : StiSignal
        {
            public override StiSignalIdent Ident => StiSignalIdent.NotificationsDelete;

            public List<string> NotificationKeys
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Has the same payload shape as Update; only Ident separates them.
        /// </summary>
        internal class New : StiSignal
        {
            public override StiSignalIdent Ident => StiSignalIdent.NotificationsNew;

            public List<StiNotification> Notifications { get; set; }
        }

        internal class Refresh : StiSignal
        {
            public override StiSignalIdent Ident => StiSignalIdent.NotificationsRefresh;

            public List<string> NotificationKeys
            {
                get;
                set;
            }
        }

        internal class Update : StiSignal
        {
            public override StiSignalIdent Ident => StiSignalIdent.NotificationsUpdate;

            public List<StiNotification> Notifications { get; set; }
        }
    }
}
