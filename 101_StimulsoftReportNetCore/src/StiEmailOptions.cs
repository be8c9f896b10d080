using System.Collections;

namespace Stimulsoft.Report.NetCore
{
    /// <summary>
    /// The e-mail with which a report is sent: the addresses (the copies as addresses or MailboxAddress),
    /// the subject, the body, the attachment and the SMTP server.
    /// </summary>
    public class StiEmailOptions
    {
        public string AddressFrom { get; set; }

        public string AddressTo { get; set; }

        public ArrayList CC { get; set; } = new ArrayList();

        public ArrayList BCC { get; set; } = new ArrayList();

        public string Subject { get; set; }

        public string Body { get; set; }

        public byte[] AttachmentData { get; set; }

        public string AttachmentName { get; set; }

        public string AttachmentType { get; set; }

        public string Host { get; set; }

        public int Port { get; set; } = 25;

        public bool EnableSsl { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }
    }
}
