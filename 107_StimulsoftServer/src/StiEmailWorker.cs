using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    /// <summary>
    /// Sends the e-mails that the commands and tasks make. Nothing is sent when SMTP is not configured: the result says so.
    /// An e-mail of the server's creators goes through the e-mail hub (sent on a pool thread, or queued for the e-mail
    /// processor); a system e-mail to the server's own addresses, which may carry a file, is sent at once.
    /// </summary>
    internal static class StiEmailWorker
    {
        #region Methods
        internal static StiTaskResult SendEmail(StiEmail email, string sessionKey, bool isCore, IStiPermissionAccess permissions, StiTask task = null)
        {
            if (!StiEmailAgent.IsValidConfigured())
                return StiTaskResult.MakeWrong("SMTP is not configured!");

            StiEmailAgentHub.SendEmail(email, task);
            return StiTaskResult.MakeFine();
        }

        /// <summary>
        /// Sends the e-mail at once through the configured SMTP server (the controller's test of its SMTP settings); a
        /// failure throws.
        /// </summary>
        internal static void SendEmail(StiEmail email)
        {
            StiEmailAgent.SendEmail(email, null, null);
        }

        internal static StiTaskResult SendSystemEmail(string to, string subject, string body, byte[] attachment, string attachmentName)
        {
            return SendSystemEmail(new[] { to }, subject, body, attachment, attachmentName);
        }

        internal static StiTaskResult SendSystemEmail(string[] to, string subject, string body, byte[] attachment = null, string attachmentName = null)
        {
            if (!StiEmailAgent.IsValidConfigured())
                return StiTaskResult.MakeWrong("SMTP is not configured!");

            try
            {
                StiEmailAgent.SendEmail(new StiEmail(StiEmailSender.GetSystem(false), to, subject, body), attachment, attachmentName);
            }
            catch (System.Exception exception)
            {
                return StiTaskResult.MakeWrong(exception);
            }

            return StiTaskResult.MakeFine();
        }
        #endregion
    }
}
