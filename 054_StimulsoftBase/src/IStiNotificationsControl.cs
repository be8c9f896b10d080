/*
 * Contract for a control that raises ProcessClose, toggles its border on request and builds its
 * notifications.
 */
using System;

namespace Stimulsoft.Base
{
    public interface IStiNotificationsControl
    {
        #region Events
        event EventHandler ProcessClose;
        #endregion

        #region Methods
        void ShowBorder(bool show);

        void BuildNotifications();
        #endregion
    }
}
