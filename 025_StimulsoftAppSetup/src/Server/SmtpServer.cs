/*
 * Obsolete aliases that read and write the matching Smtp members and hold no state of their own.
 * Setting SmtpServer.Port to 25, for example, stores 25 in Smtp.Port, which then reads 25, so old
 * and new callers share one value. Each use raises a compiler warning and not an error, because
 * Obsolete is given only a message. AllowAutoSharing has no alias here.
 */
using System;

namespace Stimulsoft.App.Setup.Server
{
    public static partial class StiServerConfig
    {
        /// <summary>
        /// Contains options for Smtp Servers.
        /// </summary>
        public partial class SmtpServer
        {
            /// <summary>
            /// Getters and setters pass values straight through without checks, so null or empty
            /// strings reach Smtp unchanged.
            /// </summary>
            [Obsolete("Please use StiServerConfig.Smtp.Host instead StiServerConfig.SmtpServer.Host!")]
            public static string Host { get => Smtp.Host; set => Smtp.Host = value; }

            [Obsolete("Please use StiServerConfig.Smtp.Port instead StiServerConfig.SmtpServer.Port!")]
            public static int Port { get => Smtp.Port; set => Smtp.Port = value; }

            [Obsolete("Please use StiServerConfig.Smtp.UserName instead StiServerConfig.SmtpServer.UserName!")]
            public static string UserName { get => Smtp.UserName; set => Smtp.UserName = value; }

            [Obsolete("Please use StiServerConfig.Smtp.Password instead StiServerConfig.SmtpServer.Password!")]
            public static string Password { get => Smtp.Password; set => Smtp.Password = value; }

            [Obsolete("Please use StiServerConfig.Smtp.SenderEmail instead StiServerConfig.SmtpServer.SenderEmail!")]
            public static string SenderEmail { get => Smtp.SenderEmail; set => Smtp.SenderEmail = value; }

            [Obsolete("Please use StiServerConfig.Smtp.EnableSsl instead StiServerConfig.SmtpServer.EnableSsl!")]
            public static bool EnableSsl { get => Smtp.EnableSsl; set => Smtp.EnableSsl = value; }

            [Obsolete("Please use StiServerConfig.Smtp.Timeout instead StiServerConfig.SmtpServer.Timeout!")]
            public static int Timeout { get => Smtp.Timeout; set => Smtp.Timeout = value; }

            [Obsolete("Please use StiServerConfig.Smtp.MaxAttachmentSize instead StiServerConfig.SmtpServer.MaxAttachmentSize!")]
            public static long MaxAttachmentSize { get => Smtp.MaxAttachmentSize; set => Smtp.MaxAttachmentSize = value; }
        }
    }
}
