using System.Drawing;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Makes copies of fonts with another name, size or style.
    /// </summary>
    public static class StiFontUtils
    {
        #region Methods
        /// <summary>
        /// Returns the style if the font family supports it; otherwise the first of regular, bold,
        /// italic and bold italic which the family supports.
        /// </summary>
        public static FontStyle CorrectStyle(string fontName, FontStyle style)
        {
            using (var family = new FontFamily(fontName))
            {
                if (family.IsStyleAvailable(style))
                    return style;

                foreach (var candidate in new[] { FontStyle.Regular, FontStyle.Bold, FontStyle.Italic, FontStyle.Bold | FontStyle.Italic })
                {
                    if (family.IsStyleAvailable(candidate | (style & (FontStyle.Underline | FontStyle.Strikeout))))
                        return candidate | (style & (FontStyle.Underline | FontStyle.Strikeout));
                }
            }

            return style;
        }

        /// <summary>
        /// A copy of the font under the name that it was made with: where the system draws another family in
        /// its place (Mono's substitutes), Font.Clone gives the substitute's name and forgets the given one.
        /// </summary>
        public static Font CloneFont(Font font)
        {
            return font == null ? null : new Font(GetFontName(font), font.Size, font.Style, font.Unit, font.GdiCharSet, font.GdiVerticalFont);
        }

        /// <summary>
        /// The name the font was made with (not that of a family drawn in its place).
        /// </summary>
        public static string GetFontName(Font font)
        {
            return string.IsNullOrEmpty(font.OriginalFontName) ? font.Name : font.OriginalFontName;
        }

        public static Font ChangeFontName(Font font, string fontName)
        {
            return new Font(fontName, font.Size, font.Style, font.Unit, font.GdiCharSet, font.GdiVerticalFont);
        }

        /// <summary>
        /// Returns the font with the size; sizes below 1 are drawn as 1.
        /// </summary>
        public static Font ChangeFontSize(this Font font, float fontSize)
        {
            if (fontSize < 1)
                fontSize = 1;

            return new Font(GetFontName(font), fontSize, font.Style, font.Unit, font.GdiCharSet, font.GdiVerticalFont);
        }

        public static Font ChangeFontStyleBold(Font font, bool bold)
        {
            return ChangeFontStyle(font, FontStyle.Bold, bold);
        }

        public static Font ChangeFontStyleItalic(Font font, bool italic)
        {
            return ChangeFontStyle(font, FontStyle.Italic, italic);
        }

        public static Font ChangeFontStyleUnderline(Font font, bool underline)
        {
            return ChangeFontStyle(font, FontStyle.Underline, underline);
        }

        private static Font ChangeFontStyle(Font font, FontStyle flag, bool value)
        {
            var style = value ? font.Style | flag : font.Style & ~flag;
            return new Font(GetFontName(font), font.Size, style, font.Unit, font.GdiCharSet, font.GdiVerticalFont);
        }
        #endregion
    }
}
