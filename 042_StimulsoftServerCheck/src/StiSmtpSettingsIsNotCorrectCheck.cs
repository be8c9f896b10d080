/*
 * Flags SMTP settings as wrong when the configured host is null or empty, when the port is zero or
 * negative, or when reading the settings throws. In any of those cases ProcessCheck returns a new
 * instance carrying the SMTP edit action; otherwise it returns null.
 */
namespace Stimulsoft.Server.Check
{
    public class StiSmtpSettingsIsNotCorrectCheck : StiServerCheck
    {
        public override string ShortMessage
        {
            get
            {
                return "Wrong settings for SMTP server.";
            }
        }

        public override string LongMessage
        {
            get
            {
                return "Settings for SMTP server is empty or have incorrect data!";
            }
        }

        public override StiCheckServerStatus ServerStatus
        {
            get
            {
                return StiCheckServerStatus.Error;
            }
        }

        private bool IsNotValidSmtpSettings()
        {
            try
            {
                // Example: a host of "" returns true here before the port is read; a set host with
                // port 0 returns true on the next line instead.
                if (string.IsNullOrEmpty(StiServerConfig.Smtp.Host)) return true;
                if (StiServerConfig.Smtp.Port <= 0) return true;

                return false;
            }
            catch
            {
                // An exception while reading the configuration is treated as invalid settings, so
                // it is reported rather than silently passed.
                return true;
            }
        }

        public override object ProcessCheck(object obj)
        {
            this.Element = obj;
            var check = this.IsNotValidSmtpSettings();

            if (check)
            {
                return new StiSmtpSettingsIsNotCorrectCheck
                {
                    Element = obj,
                    Actions =
                    {
                        new StiEditSmtpSettingsAction()
                    }
                };
            }

            return null;
        }
    }
}
