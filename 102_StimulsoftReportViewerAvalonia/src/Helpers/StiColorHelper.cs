/*
 * Small color utilities. They darken or lighten a color by a fixed amount per channel, with
 * clamping, and parse color strings into brushes. They also format Avalonia colors as hex and
 * convert System.Drawing colors into Avalonia colors and solid brushes.
 */
using Avalonia.Media;
using System.Drawing;
using Color = Avalonia.Media.Color;

namespace Stimulsoft.Report.Viewer.Avalonia.Helpers
{
    internal static class StiColorHelper
    {
        #region Methods
        /// <summary>
        /// Subtracts value from each RGB channel and clamps at 0, so R 30 minus 50 gives 0. The
        /// byte arithmetic is done as int, so it cannot wrap around. FromRgb returns an opaque
        /// color, so the source alpha is dropped.
        /// </summary>
        public static Color Dark(Color baseColor, byte value)
        {
            var r = baseColor.R;
            var g = baseColor.G;
            var b = baseColor.B;

            if (r - value < 0)
                r = 0;
            else
                r -= value;

            if (g - value < 0)
                g = 0;
            else
                g -= value;

            if (b - value < 0)
                b = 0;
            else
                b -= value;

            return Color.FromRgb(r, g, b);
        }

        /// <summary>
        /// Adds value to each RGB channel and clamps at 255, so 200 plus 100 gives 255. Unlike
        /// Dark, this keeps the source alpha.
        /// </summary>
        public static Color Light(Color baseColor, byte value)
        {
            var r = baseColor.R;
            var g = baseColor.G;
            var b = baseColor.B;

            if (r + value > 255)
                r = 255;
            else
                r += value;

            if (g + value > 255)
                g = 255;
            else
                g += value;

            if (b + value > 255)
                b = 255;
            else
                b += value;

            return Color.FromArgb(baseColor.A, r, g, b);
        }

        /// <summary>
        /// Strings starting with '#' are parsed as HTML colors and anything else as a known color
        /// name. Null, empty, or any string that throws gives null.
        /// </summary>
        public static IBrush ParseHexColor(string color)
        {
            try
            {
                if (!string.IsNullOrEmpty(color))
                {
                    if (color.StartsWith("#"))
                        return global::System.Drawing.ColorTranslator.FromHtml(color).ToBrush();
                    else
                        return global::System.Drawing.Color.FromName(color).ToBrush();
                }
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// The alpha byte is written first only when the color is not opaque. So opaque red gives
        /// "#FF0000", while the same red at alpha 128 gives "#80FF0000".
        /// </summary>
        public static string ToHex(this Color color, bool addHashtag = true)
        {
            try
            {
                if (addHashtag)
                    return color.A != 255 ? $"#{color.A:X2}{color.R:X2}{color.G:X2}{color.B:X2}" : $"#{color.R:X2}{color.G:X2}{color.B:X2}";

                return color.A != 255 ? $"{color.A:X2}{color.R:X2}{color.G:X2}{color.B:X2}" : $"{color.R:X2}{color.G:X2}{color.B:X2}";
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Keeps all four channels, alpha included, and sets the brush opacity to 1.0.
        /// </summary>
        public static SolidColorBrush ToBrush(this global::System.Drawing.Color color)
        {
            return new SolidColorBrush(new Color(color.A, color.R, color.G, color.B), 1.0);
        }

        public static Color ToColor(this global::System.Drawing.Color color)
        {
            return new Color(color.A, color.R, color.G, color.B);
        }
        #endregion
    }
}
