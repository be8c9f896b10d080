/*
 * Builds notification commands and runs them under the caller's session key: Save persists the
 * notification object, while Send copies its display fields into a send command addressed to a
 * single user or to a whole workspace.
 */
namespace Stimulsoft.Server
{
    using Objects;


    internal static class StiNotificationCommandExt
    {
        internal static StiNotification Save(this string sessionKey, StiNotification notification)
        {
            var command = new StiNotificationCommands.Save { Notification = notification };
            command.SessionKey = sessionKey;
            command.Run();

            // Returns the same instance that was passed in, after the save command has run.
            return notification;
        }

        internal static void SendToUser(StiNotification notification, string userKey, string sessionKey)
        {
            Send(notification, userKey, null, sessionKey);
        }

        internal static void SendToWorkspace(StiNotification notification, string workspaceKey, string sessionKey)
        {
            Send(notification, null, workspaceKey, sessionKey);
        }

        /// <summary>
        /// The public wrappers set exactly one of userKey or workspaceKey, leaving the other null.
        /// Only the listed fields are copied, not the notification object itself.
        /// </summary>
        private static void Send(StiNotification notification, string userKey, string workspaceKey, string sessionKey)
        {
            var command = new StiNotificationCommands.Send
            {
                Locked = notification.Locked,
                Message = notification.Message,
                Progress = notification.Progress,
                Title = notification.Title,
                Type = notification.Type,
                UserKey = userKey,
                WorkspaceKey = workspaceKey
            };
			command.SessionKey = sessionKey;
            command.Run();
        }
    }
}
