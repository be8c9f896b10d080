using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// The fonts of the FontAwesome symbols drawn on buttons. The fonts are kept for the life of the
    /// program, one a size, and must not be disposed by callers. The FontAwesome font does not ship
    /// with the program: the installed FontAwesome family is used where there is one, else the
    /// generic sans serif family.
    /// </summary>
    public static class StiFontAwesome
    {
        #region Fields
        private const float DefaultSize = 10f;

        private static readonly Dictionary<float, Font> fonts = new Dictionary<float, Font>();

        private static FontFamily family;
        #endregion

        #region Properties
        /// <summary>
        /// The font of the symbols at the default size.
        /// </summary>
        public static Font Font => Get(DefaultSize);

        private static FontFamily Family
        {
            get
            {
                return family ?? (family = FontFamily.Families.FirstOrDefault(f => string.Equals(f.Name, "FontAwesome", StringComparison.OrdinalIgnoreCase)) 
                    ?? FontFamily.GenericSansSerif);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the font of the symbols at the size, in points.
        /// </summary>
        public static Font Get(float size)
        {
            lock (fonts)
            {
                if (!fonts.TryGetValue(size, out var font))
                {
                    font = new Font(Family, size);
                    fonts[size] = font;
                }

                return font;
            }
        }
        #endregion
    }
}
