/*
 * Holds the address, subject and message text for sending a report by e-mail, as plain get/set
 * properties with no checks.
 */
namespace Stimulsoft.Report.Web
{
	public class StiEmailSettings
    {
        #region Fields
        /// <summary>
        /// The fields start as empty strings, so each getter returns "" until it is set; the
        /// setters also accept null.
        /// </summary>
        private string email = string.Empty;
        private string subject = string.Empty;
        private string message = string.Empty;
        #endregion

        #region Properties
        public string Email
        {
            get
            {
                return email;
            }
            set
            {
                email = value;
            }
        }

        public string Subject
        {
            get
            {
                return subject;
            }
            set
            {
                subject = value;
            }
        }

        public string Message
        {
            get
            {
                return message;
            }
            set
            {
                message = value;
            }
        }
        #endregion
    }
}
