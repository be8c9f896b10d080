using System;
using System.Text;

namespace Stimulsoft.Base.Helpers
{
    /// <summary>
    /// Helps with SVG images held as bytes.
    /// </summary>
    public static class StiSvgHelper
    {
        #region Methods
        /// <summary>
        /// True when the bytes hold an SVG document: the text start (after a byte order mark, blanks, an XML
        /// declaration, comments or a DOCTYPE) is an &lt;svg element.
        /// </summary>
        public static bool IsSvg(byte[] bytes)
        {
            if (bytes == null || bytes.Length < 4) return false;

            var text = Encoding.UTF8.GetString(bytes, 0, Math.Min(bytes.Length, 4096)).TrimStart('\uFEFF', ' ', '\t', '\r', '\n');
            while (text.StartsWith("<?", StringComparison.Ordinal) || text.StartsWith("<!", StringComparison.Ordinal))
            {
                var end = text.StartsWith("<!--", StringComparison.Ordinal) ? text.IndexOf("-->", StringComparison.Ordinal) : text.IndexOf('>');
                if (end < 0) return false;

                text = text.Substring(end + 1).TrimStart(' ', '\t', '\r', '\n');
            }

            return text.StartsWith("<svg", StringComparison.OrdinalIgnoreCase);
        }
        #endregion
    }
}
