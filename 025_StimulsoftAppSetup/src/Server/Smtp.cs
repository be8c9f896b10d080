/*
 * Mail settings held in static members that start blank: empty host, user, password and sender,
 * port 0, and SSL off. SmtpServer forwards to these members, so renaming one of them breaks it.
 */
using System.ComponentModel;

namespace Stimulsoft.App.Setup.Server
{
    public static partial class StiServerConfig
    {
        /// <summary>
        /// Contains options for Smtp Servers.
        /// </summary>
        public partial class Smtp
        {
            [DefaultValue("")]
            public static string Host = "";

            [DefaultValue(0)]
            public static int Port = 0;

            [DefaultValue("")]
            public static string UserName = "";

            [DefaultValue("")]
            public static string Password = "";

            [DefaultValue("")]
            public static string SenderEmail = "";

            /// <summary>
            /// EnableSsl and AllowAutoSharing are properties while the rest are fields; of all
            /// these members, only AllowAutoSharing has no SmtpServer alias.
            /// </summary>
            [DefaultValue(false)]
            public static bool EnableSsl { get; set; } = false;

            [DefaultValue(100000)]
            public static int Timeout = 100000;

            /// <summary>
            /// 5000000 is 5 × 1,000,000 bytes, not 5 × 1,048,576.
            /// </summary>
            [DefaultValue(5000000L)]
            public static long MaxAttachmentSize = 5000000L; //5Mb

            [DefaultValue(false)]
            public static bool AllowAutoSharing { get; set; } = false;
        }
    }
}
