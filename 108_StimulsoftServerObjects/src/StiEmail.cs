/*
 * An email message with sender, recipients, subject, body, priority and the keys of attached
 * items.
 */
#region Usings
using System.ComponentModel;
#endregion

namespace Stimulsoft.Server.Objects
{
    #region StiEmail
    public class StiEmail
    {
        #region Properties
        public string Body { get; set; }

        public string From { get; set; }

        /// <summary>
        /// The attribute assigns nothing, and neither constructor sets Priority, so a new message
        /// has the enum's zero value.
        /// </summary>
        [DefaultValue(StiMessagePriority.Low)]
        public StiMessagePriority Priority { get; set; }

        public string Subject { get; set; }

        public string[] To { get; set; }

        public string[] AttachmentItemKeys { get; set; }
        #endregion

        public StiEmail()
        {
        }

        /// <summary>
        /// When attachment keys are omitted they are null, not an empty array.
        /// </summary>
        public StiEmail(string from, string[] to, string subject, string body, string[] attachmentItemKeys = null)
        {
            From = from;
            To = to;
            Subject = subject;
            Body = body;
            AttachmentItemKeys = attachmentItemKeys;
        }
    }
    #endregion
}
