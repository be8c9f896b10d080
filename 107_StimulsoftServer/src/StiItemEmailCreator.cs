/*
 * Turns one or more stored items into an outgoing email. The overloads normalise delivery, pick a
 * user to stand as sender, may change item sharing or switch to attachment delivery, fill the
 * tokens, and let StiEmailCreator render one of two templates. Whether the caller is a signed-in,
 * non-guest user is fixed before any fallback user is chosen, and that later controls the sender
 * lookup and the subject.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    public class StiItemEmailCreator
    {
        #region Methods
        public static StiEmail CreateEmail(string[] to, string subject, string message,
            StiItem attachmentItem, string userKey, StiMessageAttachmentDelivery? delivery = StiMessageAttachmentDelivery.Link)
        {
            return CreateEmail(to, subject, message, attachmentItem.ToItems(), userKey, delivery);
        }

        public static StiEmail CreateEmail(string[] to, string subject, string message,
            List<StiItem> attachmentItems, string userKey, StiMessageAttachmentDelivery? delivery = StiMessageAttachmentDelivery.Link)
        {
            return CreateEmail(null, to, subject, message, attachmentItems, userKey, delivery);
        }

        public static StiEmail CreateEmail(string from, string[] to, string subject, string message,
            List<StiItem> attachmentItems, string userKey, StiMessageAttachmentDelivery? delivery = StiMessageAttachmentDelivery.Link)
        {
            delivery = StiEmailAttachmentHelper.CheckRestrictionsForAttachmentDelivery(delivery ?? StiMessageAttachmentDelivery.Link, attachmentItems);

            var user = UserKey.Do(userKey).User;
            // Taken before GetUserForEmail may swap in another user, so it describes the caller
            // and not the fallback.
            var isAuthorizedUser = user != null && !user.IsGuest;
            user = GetUserForEmail(user, attachmentItems);

            var workspaceKey = user != null && user.WorkspaceKey != null ? user.WorkspaceKey : null;
            // Without a user workspace, the first item's workspace key is used, even when that key
            // is null.
            if (StiKeyHelper.IsEmptyKey(workspaceKey) && attachmentItems != null)
                workspaceKey = attachmentItems.Select(item => item.WorkspaceKey).FirstOrDefault();

            var localization = user != null ? StiUserSettingsStorages.Table.GetLocalization(user.Key) : "En";
            // The file name uses the delivery in force now, before the Link branch below may
            // switch it to Attachment.
            var separateFileName = StiEmailFileHelper.GetFileName(attachmentItems, delivery ?? StiMessageAttachmentDelivery.Link);

            if (delivery == StiMessageAttachmentDelivery.Link)
            {
                // With auto sharing on, each item that is not publicly shared and supports sharing
                // is raised to Registered and saved at once, so the link works. Without auto
                // sharing, any private item forces attachment delivery instead.
                if (StiServerConfig.Smtp.AllowAutoSharing)
                {
                    foreach (var attachmentItem in attachmentItems.Where(i => !i.IsPublicShared()))
                    {
                        var sharedItem = attachmentItem as IStiSharedItem;
                        if (sharedItem != null)
                        {
                            sharedItem.ShareLevel = StiShareLevel.Registered;
                            StiItems.Table.Save(attachmentItem);
                        }
                    }
                }
                else if (attachmentItems.Any(i => !i.IsPublicShared()))
                {
                    delivery = StiMessageAttachmentDelivery.Attachment;
                }
            }

            var emailTokens = StiEmailUserTokenHelper.GetTokens(user).ToList();
            emailTokens.Add(new StiEmailToken("SUBJECT", subject));
            // The message is HTML-encoded and its line breaks become tags, e.g. "a<b\nc" becomes
            // "a&lt;b<br />c".
            emailTokens.Add(new StiEmailToken("MESSAGE", message != null ? WebUtility.HtmlEncode(message).Replace("\n", "<br />") : null));
            emailTokens.Add(new StiEmailToken("FILE-NAME", separateFileName));

            if (delivery == StiMessageAttachmentDelivery.Link)
                emailTokens.Add(new StiEmailToken("FILE-URL", StiEmailFileHelper.GetFileUrl(attachmentItems)));
            
            // Attachment delivery uses the EmailSendLinkToAnonymous template; any other delivery
            // uses ItemSendEmailLink.
            var email = StiEmailCreator.CreateEmail(delivery == StiMessageAttachmentDelivery.Attachment
                    ? StiEmailTemplateType.EmailSendLinkToAnonymous
                    : StiEmailTemplateType.ItemSendEmailLink,
                user, to, workspaceKey, localization, emailTokens, isAuthorizedUser);

            if (delivery == StiMessageAttachmentDelivery.Attachment)
                email.AttachmentItemKeys = attachmentItems.Select(e => e.Key).ToArray();

            if (string.IsNullOrWhiteSpace(email.From))
                email.From = StiEmailSender.GetByUserKey(userKey, isAuthorizedUser, localization);

            // Callers who are not signed-in users get the file name as subject instead of the
            // template title.
            if (!isAuthorizedUser)
                email.Subject = separateFileName;

            return email;
        }

        /// <summary>
        /// Keeps a signed-in user. Otherwise, when items are given, it uses the last user logged on
        /// the first non-null item, and if there is none, the primary admin of the first item with
        /// a workspace. A guest is dropped once a non-null item exists, so the result can be null.
        /// </summary>
        private static StiUser GetUserForEmail(StiUser user, List<StiItem> attachmentItems)
        {
            if (user != null && !user.IsGuest)
                return user;

            if (attachmentItems == null)
                return user;

            var item = attachmentItems.FirstOrDefault(i => i != null);
            if (item != null)
                user = StiItemLogs.Table.GetLastUser(item.Key);

            if (user != null)
                return user;

            item = attachmentItems.FirstOrDefault(i => i != null && i.WorkspaceKey != null);
            if (item != null)
                user = WorkspaceKey.Do(item.WorkspaceKey).PrimaryAdmin;

            return user;
        }
        #endregion
    }
}
