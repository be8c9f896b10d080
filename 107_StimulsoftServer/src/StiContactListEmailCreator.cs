/*
 * Builds an item email addressed to a contact list. It checks the contact list item, its list info
 * and the attachment item in turn, and throws StiServerException at the first failure. It then
 * hands the split address string to StiItemEmailCreator, with the product name as subject and an
 * empty message.
 */
using System;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    public class StiContactListEmailCreator
    {
        #region Methods
        /// <summary>
        /// The checks run in a fixed order, so the exception names the first missing piece. The
        /// attachment item must exist and must not be a destination item.
        /// </summary>
        public static StiEmail CreateEmail(
            string contactListItemKey, 
            string attachmentKey, 
            string userKey,
            StiMessageAttachmentDelivery delivery)
        {
            if (StiKeyHelper.IsEmptyKey(contactListItemKey))
                throw new StiServerException(StiNotice.IsNotSpecified("ContactListItemKey"));

            var contactListItem = StiItems.Table.Get(contactListItemKey) as StiContactListItem;
            if (contactListItem == null)
                throw new StiServerException(StiNotice.IsNotSpecified("ContactListItem"));

            if (contactListItem.ContactListInfo == null)
                throw new StiServerException(StiNotice.IsNotSpecified("ContactListItem.ContactListInfo"));

            if (StiKeyHelper.IsEmptyKey(attachmentKey))
                throw new StiServerException(StiNotice.IsNotSpecified("AttachmentKey"));

            StiItem attachmentItem = StiItems.Table.Get(attachmentKey);
            if (attachmentItem == null)
                throw new StiServerException(StiNotice.IsNotSpecified("AttachmentItem"));

            if (attachmentItem is IStiDestinationItem)
                throw new StiServerException(StiNotice.IsNotCorrect("AttachmentItem"));

            // Only email lists are accepted; any other ContactListInfo type is reported as not
            // specified, the same as a null one.
            var emailListInfo = contactListItem.ContactListInfo as StiEmailListInfo;
            if (emailListInfo == null)
                throw new StiServerException(StiNotice.IsNotSpecified("ContactListItem.ContactListInfo"));

            if (string.IsNullOrEmpty(emailListInfo.Emails))
                throw new StiServerException(StiNotice.IsNotSpecified("ContactListItem.ContactListInfo.Emails"));

            return StiItemEmailCreator.CreateEmail(
                StiEmailSplitter.Split(emailListInfo.Emails), 
                StiServerLicenseKey.GetProductName(),
                string.Empty, 
                attachmentItem, 
                userKey,
                delivery);
        }
        #endregion
    }
}
