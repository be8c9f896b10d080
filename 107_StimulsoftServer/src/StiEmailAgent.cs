using System.IO;
using System.Net;
using System.Net.Mail;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    /// <summary>
    /// Sends an e-mail through the SMTP server of the configuration (StiServerConfig.Smtp). The body is HTML; the attached
    /// items are sent as files under their attachment names.
    /// </summary>
    internal static class StiEmailAgent
    {
        #region Methods
        internal static bool IsValidConfigured()
        {
            return !string.IsNullOrWhiteSpace(StiServerConfig.Smtp.Host) && !string.IsNullOrWhiteSpace(StiServerConfig.Smtp.SenderEmail);
        }

        internal static void SendEmail(StiEmail email, StiTask task = null)
        {
            SendEmail(email, null, null);
        }

        internal static void SendEmail(StiEmail email, byte[] attachment, string attachmentName)
        {
            using (var message = new MailMessage())
            {
                message.From = new MailAddress(string.IsNullOrWhiteSpace(email.From) ? StiServerConfig.Smtp.SenderEmail : email.From);
                foreach (var to in email.To ?? new string[0])
                {
                    message.To.Add(to);
                }
                message.Subject = email.Subject;
                message.Body = email.Body;
                message.IsBodyHtml = true;
                message.Priority = email.Priority == StiMessagePriority.High ? MailPriority.High
                    : email.Priority == StiMessagePriority.Low ? MailPriority.Low : MailPriority.Normal;

                foreach (var key in email.AttachmentItemKeys ?? new string[0])
                {
                    var item = StiItems.Table.Get(key);
                    var content = item != null ? StiItems.Resource.Get(key) : null;
                    if (content != null)
                        message.Attachments.Add(new Attachment(new MemoryStream(content), StiEmailAttachmentHelper.GetAttachmentName(item)));
                }

                if (attachment != null)
                    message.Attachments.Add(new Attachment(new MemoryStream(attachment), attachmentName));

                using (var client = new SmtpClient(StiServerConfig.Smtp.Host, StiServerConfig.Smtp.Port))
                {
                    client.EnableSsl = StiServerConfig.Smtp.EnableSsl;
                    client.Timeout = StiServerConfig.Smtp.Timeout;
                    if (!string.IsNullOrWhiteSpace(StiServerConfig.Smtp.UserName))
                        client.Credentials = new NetworkCredential(StiServerConfig.Smtp.UserName, StiServerConfig.Smtp.Password);

                    client.Send(message);
                }
            }
        }
        #endregion
    }
}
