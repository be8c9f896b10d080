/*
 * Replaces {NAME} placeholders in an e-mail's HTML with token contents, starting at the "<body"
 * tag. Text before that tag, such as CSS in the head, is left unchanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Stimulsoft.Server.Objects;


namespace Stimulsoft.Server
{
    internal static class StiEmailTokenHelper
    {
        #region Methods
        internal static string ApplyToMessage(string text, List<StiEmailToken> tokens)
        {
            if (tokens == null || tokens.Count == 0)
            {
                return text;
            }

            var hash = new Hashtable();
            // Token names are matched ignoring case and spaces; when two tokens share a name, the
            // last one wins.
            tokens.ForEach(token => hash[token.Name.ToLowerInvariant().Replace(" ", "")] = token.Content);

            var builder = new StringBuilder();
            // Text before "<body" is copied unchanged; without that tag, the whole text is
            // scanned.
            var startIndex = text.IndexOf("<body", StringComparison.InvariantCulture);

            if (startIndex < 0)
            {
                startIndex = 0;
            }
            else
            {
                builder.Append(text.Substring(0, startIndex));
            }

            for (var i = startIndex; i < text.Length; i++)
            {
                i = text.IndexOf("{", i, StringComparison.InvariantCulture);

                if (i == -1)
                {
                    break;
                }

                var endIndex = text.IndexOf("}", i + 1, StringComparison.InvariantCulture);

                if (endIndex == -1)
                {
                    break;
                }

                var key = text.Substring(i + 1, endIndex - i - 1).Replace(" ", "");
                // Only braces whose content, with spaces removed, is letters, digits and hyphens
                // count as placeholders. Other braces are kept, and the scan resumes just after
                // the "{". In "{a{b}" the first brace holds "a{b" and is skipped, and then "{b}"
                // is replaced.
                if (key.All(e => char.IsLetterOrDigit(e) || e == '-'))
                {
                    builder.Append(text.Substring(startIndex, i - startIndex));
                    var k = key.ToLowerInvariant();
                    if (hash.ContainsKey(k))
                    {
                        builder.Append((string)hash[k]);
                    }
                    else
                    {
                        // A placeholder with no matching token becomes a single space.
                        builder.Append(" ");
                    }
                    // Moves past the closing brace; the loop's i++ then resumes the search after
                    // it, and startIndex marks the start of text not yet written.
                    startIndex = endIndex + 1;
                    i = endIndex;
                }
            }

            if (startIndex < text.Length)
            {
                builder.Append(text.Substring(startIndex));
            }

            return builder.ToString();
        }
        #endregion
    }
}
