/*
 * Formats byte counts and turns identifiers into readable captions.
 */
using System;
using System.Text;

namespace Stimulsoft.Report.Dictionary
{
    public static class StiHumanReadableHelper
    {
        public static string GetSize(long size)
        {
            var suffix = new[] { "B", "KB", "MB", "GB" };

            int i = 0;
            // The loop uses integer division and stops at GB, so 1536 gives "1 KB" and 5 TB stays
            // in GB as "5120 GB".
            while (size >= 1024 && i < suffix.Length - 1)
            {
                size /= 1024;
                i++;
            }

            return $"{size:0.##} {suffix[i]}";
        }

        /// <summary>
        /// An extension method that splits an identifier into spaced words through several passes
        /// in a fixed order. For example, "orderID_2x" becomes "orderID 2x", then "order ID 2x",
        /// then "order ID 2 x", and finally "Order ID 2 x".
        /// </summary>
        public static string GetHumanReadableName(this string name)
        {
            if (string.IsNullOrEmpty(name)) return string.Empty;

            var text = new StringBuilder(name.Trim());

            //replace underscore character
            text.Replace('_', ' ');

            //insert space between small and big chars
            for (var i = 1; i < text.Length; i++)
            {
                var prevChar = text[i - 1];
                var currChar = text[i];
                if (char.IsLetter(prevChar) && char.IsLetter(currChar) && char.IsLower(prevChar) && char.IsUpper(currChar))
                {
                    text.Insert(i, ' ');
                    // This skips past the inserted space, so the current character is not compared
                    // again.
                    i++;
                }
            }

            //insert space between char and digit
            for (var i = 1; i < text.Length; i++)
            {
                var prevChar = text[i - 1];
                var currChar = text[i];
                if ((char.IsLetter(prevChar) && char.IsDigit(currChar)) || (char.IsDigit(prevChar) && char.IsLetter(currChar)))
                {
                    text.Insert(i, ' ');
                    i++;
                }
            }

            //remove invalid chars
            for (var i = 0; i < text.Length; i++)
            {
                var symbol = text[i];
                if (!char.IsLetterOrDigit(symbol) && symbol != ' ')
                {
                    text.Remove(i, 1);
                    // After a removal the next character moves into slot i, so stepping back makes
                    // sure it is still checked.
                    i--;
                }
            }

            if (text.Length > 0 && !char.IsUpper(text[0]))
            {
                text[0] = text[0].ToString().ToUpperInvariant()[0];
            }

            return text.ToString();
        }
    }
}
