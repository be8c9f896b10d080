using System.Drawing;
using System.Net;
using System.Text.RegularExpressions;

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Reads the text of a rich (HTML-tagged) text.
    /// </summary>
    public class StiHtmlTextHelper
    {
        #region Methods
        /// <summary>
        /// The text without its tags, its line breaks kept and its entities decoded; the color is the one the text is
        /// drawn in where its tags set none (plain text has no colors).
        /// </summary>
        public string GetSimpleText(string text, Color foreColor)
        {
            if (string.IsNullOrEmpty(text))
                return text;

            text = Regex.Replace(text, @"<br\s*/?>|</p>|</div>", "\n", RegexOptions.IgnoreCase);
            return WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", string.Empty));
        }
        #endregion
    }
}
