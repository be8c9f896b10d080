/*
 * Validates email addresses and checks their domains against a blocklist. The list is an embedded
 * text resource that is read only on the first IsBlocklisted call and then cached. Validity comes
 * from whether System.Net.Mail.MailAddress can parse the string.
 */
#region Usings
using System;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Collections.Generic;
using System.Reflection;
#endregion

namespace Stimulsoft.Server.Objects
{
    #region StiEmailValidator

    public static class StiEmailValidator
    {
        /// <summary>
        /// Lazy ensures the resource is read and parsed once even when several threads call at the
        /// same time.
        /// </summary>
        private static readonly Lazy<HashSet<string>> emailBlockList = new Lazy<HashSet<string>>(() =>
        {
            using (Stream blockList = Assembly.GetExecutingAssembly().GetManifestResourceStream("Stimulsoft.Server.Objects.Resources.EmailBlocklist.txt"))
            {
                var reader = new StreamReader(blockList);

                var res = reader.ReadToEnd();
                var lines = res.Split(new string[] { ",", ";", "\r\n", "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);

                // Blank entries and entries starting with "//" (after leading whitespace) are
                // skipped; the set ignores case, so "EXAMPLE.com" matches "example.com".
                var filteredLines = lines.Where(line => !string.IsNullOrWhiteSpace(line) && !line.TrimStart().StartsWith("//"));
                var result = new HashSet<string>(filteredLines, System.StringComparer.OrdinalIgnoreCase);

                return result;
            }
        });


        public static bool IsValid(string[] emails)
        {
            // A null array is invalid, while an empty array passes, since All on no elements
            // returns true.
            return emails != null && emails.All(IsValid);
        }

        public static bool IsValid(string email)
        {
            if (string.IsNullOrWhiteSpace(email))
                return false;

            try
            {
                new MailAddress(email);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool IsBlocklisted(string email)
        {
            try
            {
                var mailAddress = new MailAddress(email);
                var domain = mailAddress.Host;

                // Only the exact host is compared, so a subdomain matches only if it is listed
                // itself.
                return emailBlockList.Value.Contains(domain);
            }
            catch
            {
                // Unparsable addresses, and failures while loading the list, both count as not
                // blocklisted.
                return false;
            }
        }

        public static string[] SplitEmails(string emails)
        {
            // Uses the same separators as the blocklist parser; empty entries are dropped and
            // entries are not trimmed.
            return emails.Split(new string[] { ",", ";", "\r\n", "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
    #endregion
}
