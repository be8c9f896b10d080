/*
 * Declares saving a notification and sending one to a user, each call carrying a session key.
 */
namespace Stimulsoft.Server.Objects {
    public interface IStiNotificationAccess {

        #region Methods

        void SaveByCommand(StiNotification notification, string sessionKey);

        void SendToUserByCommand(StiNotification notification, string userKey, string sessionKey);

        #endregion
    }
}
