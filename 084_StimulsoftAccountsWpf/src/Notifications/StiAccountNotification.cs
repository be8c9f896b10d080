/*
 * Holds one account notification record. The constructor binds it to a user key, gives it a new
 * GUID-based Key and stamps Created with local time. Title, message, flags and the renew link are
 * set later by callers.
 */
using Stimulsoft.Base;
using System;

namespace Stimulsoft.Accounts.Wpf.Notifications
{
    public class StiAccountNotification
    {
        #region Properties
        public string Key { get; set; }

        public DateTime Created { get; set; }

        public StiNotice Title { get; set; }

        public StiNotice Message { get; set; }

        public bool IsShown { get; set; }

        public bool IsLocal { get; set; }

        public string ActionRenewUrl { get; set; }

        public string BuildVersion { get; set; }

        public string UserKey { get; set; }
        #endregion

        public StiAccountNotification(string userKey)
        {
            UserKey = userKey;
            Key = StiGuidUtils.NewGuid();
            Created = DateTime.Now;
        }
    }
}
