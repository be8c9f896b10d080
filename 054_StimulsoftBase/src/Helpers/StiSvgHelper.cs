using System;
using System.Text;

namespace Stimulsoft.Base.Helpers
{
    /// <summary>
    /// Helps with SVG images held as bytes.
    /// </summary>
    public static class StiSvgHelper
    {
        #region Fields
        /// <summary>
        /// The version of the Stimulsoft.Svg library that the NuGet window downloads.
        /// </summary>
        public const string AssemblyVersion = "2026.4.1";
        #endregion

        #region Properties
        /// <summary>
        /// True while a load of the SVG library was tried; the NuGet window clears it after a download so that the next use loads it.
        /// </summary>
        public static bool TryToLoadAssembly { get; set; }
        #endregion

        #region Events
        /// <summary>
        /// Raised when the NuGet window has finished a download of the SVG library (also after a failed one).
        /// </summary>
        public static event EventHandler SvgLoaded;

        public static void InvokeSvgLoaded()
        {
            SvgLoaded?.Invoke(null, EventArgs.Empty);
        }
        #endregion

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

        /// <summary>
        /// An SVG document drawn as a bitmap of the given size. The SVG library that would draw it is not
        /// part of this program, so the bitmap is a blank (transparent) placeholder of that size.
        /// </summary>
        public static System.Drawing.Image ConvertSvgToImage(byte[] bytes, int width, int height, bool keepAspectRatio, bool alignCenter, bool scaleToFit)
        {
            return new System.Drawing.Bitmap(Math.Max(1, width), Math.Max(1, height));
        }
        #endregion
    }
}
