namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// The e-mail with which the Flash viewer sends a report: the addresses, the subject and the body, and the SMTP server.
    /// </summary>
    public class StiEmailOptions
    {
        public string AddressFrom { get; set; }

        public string AddressTo { get; set; }

        public string Subject { get; set; }

        public string Body { get; set; }

        public string Host { get; set; }

        public int Port { get; set; } = 25;

        public string UserName { get; set; }

        public string Password { get; set; }
    }
}
