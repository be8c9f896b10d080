using System.Net.Mail;

namespace Stimulsoft.Accounts.Wpf
{
    /// <summary>
    /// Checks of what the user types in the sign-in pages.
    /// </summary>
    public static class StiCheckUserDataHelper
    {
        /// <summary>
        /// True where the text is one e-mail address and nothing else (as the account editor checks it).
        /// </summary>
        public static bool IsValidEmail(string text)
        {
            try
            {
                return new MailAddress(text).Address == text;
            }
            catch
            {
                return false;
            }
        }
    }
}
