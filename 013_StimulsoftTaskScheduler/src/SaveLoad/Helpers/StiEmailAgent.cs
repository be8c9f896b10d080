/*
 * Sends one UTF-8 HTML e-mail over SMTP, built from a send-e-mail action and an SMTP
 * configuration. SendEmail builds the client first and the message second. Either builder returns
 * null when a required setting is missing, and SendEmail then returns without sending. The
 * attachments, the message and the client are disposed in every case, including these early
 * returns.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Mail;
using System.Text;
using Stimulsoft.Base;
using Stimulsoft.Base.TaskScheduler;
using Stimulsoft.TaskScheduler.SaveLoad.Actions;

namespace Stimulsoft.TaskScheduler.SaveLoad.Helpers
{
    internal static class StiEmailAgent
    {
        #region Methods
        /// <summary>
        /// Takes ownership of the attachments: the finally block disposes them whether sending
        /// succeeds, throws or is skipped, so callers must not reuse them afterwards.
        /// </summary>
        public static void SendEmail(StiSendEmailActionItem email, StiSmtpConfig config, List<Attachment> attachments)
        {
            SmtpClient smtp = null;
            MailMessage mail = null;

            try
            {
                smtp = GetSmtpClient(config);
                if (smtp == null) return;

                mail = GetMailMessage(email, config);
                if (mail == null) return;

                attachments?.ForEach(mail.Attachments.Add);
                smtp.Send(mail);
            }
            finally
            {
                attachments?.ForEach(a => a.Dispose());
                mail?.Dispose();
                smtp?.Dispose();
            }
        }

        /// <summary>
        /// Returns null when the sender is blank or no recipient survives, so SendEmail skips the
        /// send.
        /// </summary>
        private static MailMessage GetMailMessage(StiSendEmailActionItem email, StiSmtpConfig config)
        {
            var mail = new MailMessage { BodyEncoding = Encoding.UTF8, IsBodyHtml = true };

            if (string.IsNullOrWhiteSpace(config.SenderEmail))
                return null;

            mail.From = new MailAddress(config.SenderEmail);

            foreach (var to in email.To)
            {
                // A recipient that MailAddress cannot parse is dropped silently, so one bad
                // address does not stop the others. If every recipient fails, the count check
                // below returns null.
                try
                {
                    if (!string.IsNullOrWhiteSpace(to))
                        mail.To.Add(new MailAddress(to));
                }
                catch { }
            }

            if (mail.To.Count == 0)
                return null;

            mail.Priority = MailPriority.Low;
            mail.BodyEncoding = Encoding.UTF8;

            if (!string.IsNullOrEmpty(email.Body))
            {
                // A body that starts with '<' and ends with '>' is wrapped, e.g. "<b>Hi</b>"
                // becomes "<html><body><b>Hi</b></body></html>". Other text is sent as is, still
                // flagged as HTML.
                if (email.Body.StartsWith("<") && email.Body.EndsWith(">"))
                    mail.Body = "<html><body>" + email.Body + "</body></html>";
                else
                    mail.Body = email.Body;
            }

            mail.SubjectEncoding = Encoding.UTF8;
            mail.Subject = email.Subject;

            return mail;
        }

        private static SmtpClient GetSmtpClient(StiSmtpConfig config)
        {
            if (string.IsNullOrWhiteSpace(config.Host)) return null;
            if (config.Port == 0) return null;

            var smtp = new SmtpClient
            {
                Host = config.Host,
                Port = config.Port,
                Timeout = config.Timeout,
                UseDefaultCredentials = false,
                EnableSsl = config.EnableSsl
            };

            var login = config.UserName;
            var password = config.Password;

            // A blank login uses the process's default network credentials, whatever the password
            // is. Explicit credentials are sent only when the login is not blank.
            if (string.IsNullOrWhiteSpace(login) && string.IsNullOrWhiteSpace(password))
                smtp.Credentials = CredentialCache.DefaultNetworkCredentials;
            else if (string.IsNullOrWhiteSpace(login))
                smtp.Credentials = CredentialCache.DefaultNetworkCredentials;
            else
                smtp.Credentials = new NetworkCredential(login, password);

            return smtp;
        }
        #endregion
    }
}
