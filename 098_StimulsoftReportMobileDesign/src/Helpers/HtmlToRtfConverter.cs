using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace Stimulsoft.Report.MobileDesign
{
    /// <summary>
    /// Converts the HTML of the mobile designer's rich text editor to RTF: paragraphs and line breaks, bold, italic and
    /// underline; other tags are dropped and their text kept, entities decoded, characters outside ASCII written as
    /// RTF unicode escapes.
    /// </summary>
    internal class HtmlToRtfConverter
    {
        private static readonly Regex TagRegex = new Regex(@"<(/?)([a-zA-Z0-9]+)[^>]*?(/?)>|([^<]+)", RegexOptions.Compiled);

        public string ConvertHtmlToRtf(string html)
        {
            var rtf = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\f0\fs20 ");
            if (!string.IsNullOrEmpty(html))
            {
                var atStart = true;
                foreach (Match match in TagRegex.Matches(html))
                {
                    if (match.Groups[4].Success)
                    {
                        WriteText(rtf, WebUtility.HtmlDecode(match.Groups[4].Value));
                        atStart = false;
                        continue;
                    }

                    var closing = match.Groups[1].Value == "/";
                    switch (match.Groups[2].Value.ToLowerInvariant())
                    {
                        case "b":
                        case "strong":
                            rtf.Append(closing ? @"\b0 " : @"\b ");
                            break;
                        case "i":
                        case "em":
                            rtf.Append(closing ? @"\i0 " : @"\i ");
                            break;
                        case "u":
                            rtf.Append(closing ? @"\ulnone " : @"\ul ");
                            break;
                        case "br":
                            rtf.Append(@"\line ");
                            break;
                        case "p":
                        case "div":
                            if (closing || !atStart) rtf.Append(@"\par ");
                            atStart = true;
                            break;
                    }
                }
            }
            rtf.Append("}");
            return rtf.ToString();
        }

        private static void WriteText(StringBuilder rtf, string text)
        {
            foreach (var c in text)
            {
                if (c == '\\' || c == '{' || c == '}') rtf.Append('\\').Append(c);
                else if (c == '\r') continue;
                else if (c == '\n') rtf.Append(@"\line ");
                else if (c > 127) rtf.Append(@"\u").Append((int)(short)c).Append('?');
                else rtf.Append(c);
            }
        }
    }
}
