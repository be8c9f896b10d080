using System;
using System.IO;
using Newtonsoft.Json;

namespace Stimulsoft.Base.TaskScheduler
{
    /// <summary>
    /// The SMTP settings the scheduler sends its e-mails with. They are kept as JSON in the
    /// scheduler folder of the local application data.
    /// </summary>
    public sealed class StiSmtpConfig
    {
        #region Properties
        public string SenderEmail { get; set; }

        public string Host { get; set; }

        public int Port { get; set; } = 25;

        public string UserName { get; set; }

        public string Password { get; set; }

        public bool EnableSsl { get; set; }

        /// <summary>
        /// In milliseconds, as SmtpClient.Timeout.
        /// </summary>
        public int Timeout { get; set; } = 100000;
        #endregion

        #region Methods
        /// <summary>
        /// A sender, a host and a port are needed to send anything.
        /// </summary>
        public bool IsValid()
        {
            return !string.IsNullOrWhiteSpace(SenderEmail) && !string.IsNullOrWhiteSpace(Host) && Port > 0;
        }

        /// <summary>
        /// Errors are swallowed; callers cannot tell whether the file was written.
        /// </summary>
        public void TrySave()
        {
            try
            {
                var path = GetPath();
                var folderPath = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(folderPath) && !Directory.Exists(folderPath))
                    Directory.CreateDirectory(folderPath);

                File.WriteAllText(path, JsonConvert.SerializeObject(this, Formatting.Indented));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the stored settings, or new empty settings when none are stored or they cannot be read.
        /// </summary>
        public static StiSmtpConfig Get()
        {
            try
            {
                var path = GetPath();
                if (File.Exists(path))
                    return JsonConvert.DeserializeObject<StiSmtpConfig>(File.ReadAllText(path)) ?? new StiSmtpConfig();
            }
            catch
            {
            }
            return new StiSmtpConfig();
        }

        private static string GetPath()
        {
            var path = Path.Combine("Stimulsoft", "Scheduler", "SmtpConfig.json");

            var folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            return folder.Length != 0 ? Path.Combine(folder, path) : path;
        }
        #endregion
    }
}
