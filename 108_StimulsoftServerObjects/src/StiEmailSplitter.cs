/*
 * Splits email lists written as text into single entries.
 */
#region Usings
using System;
using System.Collections.Generic;
using System.Linq;
#endregion

namespace Stimulsoft.Server.Objects
{
    public static class StiEmailSplitter
    {
        public static string[] Split(string emails)
        {
            return emails.Split(new string[] { ",", ";", "\r\n", "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);
        }

        public static string[] Split(string[] emails)
        {
            // A null array returns an empty array; otherwise each element is split and all pieces
            // are joined in order.
            if (emails == null)
                return new string[0];

            var result = new List<string>();
            emails.ToList().ForEach(email =>
            {
                var splittedEmails = Split(email);
                splittedEmails.ToList().ForEach(result.Add);
            });
            
            return result.ToArray();
        }

    }
}
