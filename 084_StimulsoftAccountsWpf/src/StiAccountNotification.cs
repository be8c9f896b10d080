/*
 * Holds one account notification for a user: title and message notices, shown and local flags, a
 * renewal link and a build version. The constructor binds it to the given user key, gives it a new
 * GUID key and stamps the local creation time.
 */
namespace Stimulsoft.Accounts.Wpf
{
    #region using

    using System;
    using Stimulsoft.Base;

    #endregion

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
            this.UserKey = userKey;
            this.Key = StiGuidUtils.NewGuid();
            this.Created = DateTime.Now;
        }
    }
}
