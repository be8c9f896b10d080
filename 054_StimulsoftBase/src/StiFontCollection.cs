using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;

namespace Stimulsoft.Base
{
    /// <summary>
    /// The custom fonts which the program loads beside the fonts installed in the system. Lookups
    /// by name take a custom font first.
    /// </summary>
    public static class StiFontCollection
    {
        #region Properties
        /// <summary>
        /// Holds the custom fonts.
        /// </summary>
        public static PrivateFontCollection Instance { get; } = new PrivateFontCollection();
        #endregion

        #region Methods
        /// <summary>
        /// Returns the family of the font name: a custom family first (one which has the style, when
        /// several custom families carry the name), then, unless onlyCustomFonts is set, the
        /// installed family of that name or the generic sans serif family. With onlyCustomFonts set,
        /// a name which is no custom font gives null.
        /// </summary>
        public static FontFamily GetFontFamily(string fontName, FontStyle fontStyle, bool onlyCustomFonts)
        {
            var customFamilies = Instance.Families
                .Where(f => string.Equals(f.Name, fontName, StringComparison.OrdinalIgnoreCase))
                .ToList();

            var customFamily = customFamilies.FirstOrDefault(f => f.IsStyleAvailable(fontStyle)) ?? customFamilies.FirstOrDefault();
            if (customFamily != null || onlyCustomFonts)
                return customFamily;

            var installedFamily = FontFamily.Families
                .FirstOrDefault(f => string.Equals(f.Name, fontName, StringComparison.OrdinalIgnoreCase));

            return installedFamily ?? FontFamily.GenericSansSerif;
        }

        /// <summary>
        /// Returns the family of the font name in its regular style (see the overload with a style).
        /// </summary>
        public static FontFamily GetFontFamily(string fontName, bool onlyCustomFonts)
        {
            return GetFontFamily(fontName, FontStyle.Regular, onlyCustomFonts);
        }

        /// <summary>
        /// Creates a font of the name (a custom family first, then the installed one), the size and the style.
        /// </summary>
        public static Font CreateFont(string fontName, float size, FontStyle style)
        {
            return new Font(GetFontFamily(fontName, style, false), size, style);
        }

        /// <summary>
        /// Returns the family of the font name, a custom family first, then the installed one; null for a name that
        /// is neither.
        /// </summary>
        public static FontFamily GetFontFamily(string fontName)
        {
            return GetFontFamily(fontName, FontStyle.Regular, true)
                ?? FontFamily.Families.FirstOrDefault(f => string.Equals(f.Name, fontName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Tells whether the font name is one of the custom families (fonts loaded into the collection, not installed).
        /// </summary>
        public static bool IsCustomFont(string fontName)
        {
            return Instance.Families.Any(f => string.Equals(f.Name, fontName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Returns the installed families and the custom families, by their names.
        /// </summary>
        public static List<FontFamily> GetFontFamilies()
        {
            return GetFontFamiliesFirstCustom().OrderBy(f => f.Name, StringComparer.OrdinalIgnoreCase).ToList();
        }

        /// <summary>
        /// Returns the custom families, then the installed families whose names are no custom font.
        /// </summary>
        public static List<FontFamily> GetFontFamiliesFirstCustom()
        {
            var families = Instance.Families.ToList();
            families.AddRange(FontFamily.Families.Where(f => families.All(c => !string.Equals(c.Name, f.Name, StringComparison.OrdinalIgnoreCase))));
            return families;
        }
        #endregion
    }
}
