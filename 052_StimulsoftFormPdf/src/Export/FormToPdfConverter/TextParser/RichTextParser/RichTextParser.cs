using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using RtfPipe;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Form.Pdf.Export.FormToPdfConverter.TextParser.RichTextParser
{
    /// <summary>
    /// Reads the rich texts (RTF) of the form's text elements: their HTML for the PDF's text
    /// renderer, and the fonts and sizes they name.
    /// </summary>
    internal static class RichTextParser
    {
        #region Fields
        private static readonly Regex fontTableRegex = new Regex(@"\{\\f\d+[^{}]*?(?:\{[^{}]*\}[^{}]*?)*\s([^;{}\\]+);", RegexOptions.Compiled);
        private static readonly Regex fontSizeRegex = new Regex(@"\\fs(\d+)", RegexOptions.Compiled);
        #endregion

        #region Methods
        /// <summary>
        /// The HTML of the rich text, and its plain text into the list; null when the text is no
        /// rich text.
        /// </summary>
        internal static string ParseRichTextFormat(string rtf, List<TextFromRtf> texts)
        {
            if (string.IsNullOrEmpty(rtf) || !rtf.TrimStart().StartsWith("{\\rtf"))
                return null;

            var html = Rtf.ToHtml(rtf);
            var plainText = StiTextRenderer.GetPlainTextFromHtmlTags(html);
            if (!string.IsNullOrWhiteSpace(plainText))
                texts.Add(new TextFromRtf { Text = plainText });

            return html;
        }

        /// <summary>
        /// The names of the fonts of the rich text's font table.
        /// </summary>
        internal static List<string> FindFontFamiliesInRTF(string rtf)
        {
            if (string.IsNullOrEmpty(rtf) || !rtf.Contains("\\fonttbl"))
                return new List<string>();

            return fontTableRegex.Matches(rtf).Cast<Match>()
                .Select(match => match.Groups[1].Value.Trim())
                .Where(name => name.Length > 0)
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// The font sizes (in points) that the rich text sets.
        /// </summary>
        internal static List<float> FindFontSizesInRTF(string rtf)
        {
            if (string.IsNullOrEmpty(rtf))
                return new List<float>();

            return fontSizeRegex.Matches(rtf).Cast<Match>()
                .Select(match => float.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture) / 2)
                .Distinct()
                .ToList();
        }
        #endregion
    }
}
