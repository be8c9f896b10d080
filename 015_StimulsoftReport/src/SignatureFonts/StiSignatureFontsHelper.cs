using System;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using Stimulsoft.Base.SignatureFonts;

namespace Stimulsoft.Report.SignatureFonts
{
    /// <summary>
    /// Gives the font family of each signature style. The handwriting fonts of the styles do not ship with this tree:
    /// a style takes the family of its name where the machine has it installed, else the generic serif family.
    /// </summary>
    public static class StiSignatureFontsHelper
    {
        #region Methods
        /// <summary>
        /// Returns the family name of a signature style ("MADE Likes Script", "Teddy Bear", "Astoria"…).
        /// </summary>
        public static string GetFontName(StiSignatureStyle style)
        {
            switch (style)
            {
                case StiSignatureStyle.MADELikesScript:
                    return "MADE Likes Script";

                case StiSignatureStyle.TeddyBear:
                    return "Teddy Bear";

                default:
                    return style.ToString();
            }
        }

        public static FontFamily GetFont(StiSignatureStyle style)
        {
            return GetFont(GetFontName(style));
        }

        /// <summary>
        /// Returns the family of a signature font given by its family name or by the name of its style.
        /// </summary>
        public static FontFamily GetFont(string name)
        {
            if (Enum.TryParse(name, out StiSignatureStyle style) && Enum.IsDefined(typeof(StiSignatureStyle), style))
                name = GetFontName(style);

            using (var fonts = new InstalledFontCollection())
            {
                return fonts.Families.FirstOrDefault(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase)) ?? FontFamily.GenericSerif;
            }
        }

        /// <summary>
        /// Returns true when the name is the family name of a signature style.
        /// </summary>
        public static bool IsSignatureFont(string name)
        {
            return Enum.GetValues(typeof(StiSignatureStyle)).Cast<StiSignatureStyle>().Any(s => GetFontName(s) == name);
        }
        #endregion
    }
}
