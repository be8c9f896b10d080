using System;
using Stimulsoft.Base.Server;

namespace Stimulsoft.Base
{
    /// <summary>
    /// The signed-in account: its user, the account services and the notification events. The
    /// accounts assembly implements it; without it StiAccountSettings.CurrentAccount stays null.
    /// </summary>
    public interface IStiAccount
    {
        #region Properties
        IStiAccountUser User { get; set; }

        IStiAccountActions Actions { get; set; }

        IStiAccountGoogleDriveActions GoogleDriveActions { get; set; }

        IStiAccountChecker AccountChecker { get; set; }

        IStiAccountCreator AccountCreater { get; set; }
        #endregion

        #region Methods
        void CheckLicense();

        void Logout();

        void InvokeUserInfoChanged();

        void InvokeShowNewNotifications(EventArgs arg);

        void InvokeShowNewMessage(EventArgs arg);

        void InvokeNotificationsLoaded();

        void InvokeNotificationsRequest();

        void InvokeNotificationsChanged();

        void InvokeDesignerSpecificationChanged();
        #endregion

        #region Events
        event EventHandler UserInfoChanged;

        event EventHandler<EventArgs> ShowNewNotifications;

        event EventHandler<EventArgs> ShowNewMessage;

        event EventHandler NotificationsLoaded;

        event EventHandler NotificationsRequest;

        event EventHandler NotificationsChanged;

        event EventHandler DesignerSpecificationChanged;
        #endregion
    }
}
