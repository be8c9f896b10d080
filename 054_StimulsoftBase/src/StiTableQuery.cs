using System.Collections.Generic;
using System.Text;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Helpers for table names in SQL queries.
    /// </summary>
    public static class StiTableQuery
    {
        #region Methods
        /// <summary>
        /// Splits a dotted table name into its parts and takes the quotes off each part. Dots inside
        /// "double quotes", [brackets] or `back quotes` do not split, and a doubled closing quote
        /// inside quotes stands for one quote: "my.schema".[my]]table] gives my.schema and my]table.
        /// </summary>
        public static string[] SplitName(string name)
        {
            var parts = new List<string>();
            if (string.IsNullOrEmpty(name))
                return parts.ToArray();

            var part = new StringBuilder();
            var closeQuote = '\0';

            for (var index = 0; index < name.Length; index++)
            {
                var ch = name[index];

                if (closeQuote != '\0')
                {
                    if (ch == closeQuote)
                    {
                        if (index + 1 < name.Length && name[index + 1] == closeQuote)
                        {
                            part.Append(ch);
                            index++;
                        }
                        else
                        {
                            closeQuote = '\0';
                        }
                    }
                    else
                    {
                        part.Append(ch);
                    }
                }
                else if (ch == '"' || ch == '`')
                {
                    closeQuote = ch;
                }
                else if (ch == '[')
                {
                    closeQuote = ']';
                }
                else if (ch == '.')
                {
                    parts.Add(part.ToString());
                    part.Clear();
                }
                else
                {
                    part.Append(ch);
                }
            }

            parts.Add(part.ToString());
            return parts.ToArray();
        }
        #endregion
    }
}
