using System.Collections.Generic;
using System.Text;

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Text helpers that the exports and the system text editors share.
    /// </summary>
    public static class StiExportUtils
    {
        #region Methods
        /// <summary>
        /// Splits a text at the separator where it stands outside brackets and quotes, so that the arguments of a
        /// call keep their own calls and strings: "DataBand1,Max(a,b)" gives "DataBand1" and "Max(a,b)".
        /// </summary>
        public static string[] SplitString(string text, char separator)
        {
            var parts = new List<string>();
            if (text == null) return parts.ToArray();

            var part = new StringBuilder();
            var depth = 0;
            char quote = '\0';
            foreach (var ch in text)
            {
                if (quote != '\0')
                {
                    if (ch == quote) quote = '\0';
                }
                else if (ch == '"' || ch == '\'') quote = ch;
                else if (ch == '(' || ch == '[' || ch == '{') depth++;
                else if (ch == ')' || ch == ']' || ch == '}') depth--;
                else if (ch == separator && depth <= 0)
                {
                    parts.Add(part.ToString());
                    part.Clear();
                    continue;
                }
                part.Append(ch);
            }
            parts.Add(part.ToString());
            return parts.ToArray();
        }
        #endregion
    }
}
