using System.Drawing;
using System.Drawing.Text;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Helpers
{
    /// <summary>
    /// Gives the font family of the icon font and the text which shows an icon in it.
    /// </summary>
    public static class StiFontIconsHelper
    {
        #region Fields
        /// <summary>
        /// Each icon has its own character in the private use area of Unicode, in the order of
        /// StiFontIcons, so the text of an icon turns back into the icon.
        /// </summary>
        private const int FirstSymbol = 0xE000;
        #endregion

        #region Methods
        /// <summary>
        /// Returns a new family of the icon font, which the caller disposes. The icon font does not
        /// ship with the program, so the generic sans serif family stands in for it.
        /// </summary>
        public static FontFamily GetFontFamilyIcons()
        {
            return new FontFamily(GenericFontFamilies.SansSerif);
        }

        /// <summary>
        /// Returns the font that the icons are drawn with (see GetFontFamilyIcons).
        /// </summary>
        public static StiFont GetFont()
        {
            using (var family = GetFontFamilyIcons())
                return new StiFont(family.Name, 8f, System.Drawing.FontStyle.Regular);
        }

        /// <summary>
        /// Returns the text of the icon: its symbol in the icon font.
        /// </summary>
        public static string GetContent(StiFontIcons icon)
        {
            return ((char)(FirstSymbol + (int)icon)).ToString();
        }

        /// <summary>
        /// The glyph of the icon, null where no icon is set.
        /// </summary>
        public static string GetContent(StiFontIcons? icon)
        {
            return icon == null ? null : GetContent(icon.Value);
        }
        #endregion
    }
}
