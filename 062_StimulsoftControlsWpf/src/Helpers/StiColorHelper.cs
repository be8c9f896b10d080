using System.Windows.Media;

namespace Stimulsoft.Controls.Wpf.Helpers
{
    /// <summary>
    /// Conversions of WPF colours: to hex text, to brushes, and from "#RRGGBB", "#AARRGGBB" or a
    /// colour name.
    /// </summary>
    public static class StiColorHelper
    {
        #region Methods
        /// <summary>
        /// Returns "RRGGBB" for an opaque colour and "AARRGGBB" otherwise, with a leading '#' when
        /// asked.
        /// </summary>
        public static string ToHex(Color color, bool addHashtag = true)
        {
            var hex = color.A != 255
                ? $"{color.A:X2}{color.R:X2}{color.G:X2}{color.B:X2}"
                : $"{color.R:X2}{color.G:X2}{color.B:X2}";

            return addHashtag ? "#" + hex : hex;
        }

        public static SolidColorBrush ToWpfSolidColorBrush(this Color color)
        {
            return new SolidColorBrush(color);
        }

        public static SolidColorBrush ToWpfSolidColorBrush(this System.Drawing.Color color)
        {
            return new SolidColorBrush(Color.FromArgb(color.A, color.R, color.G, color.B));
        }

        /// <summary>
        /// Returns the brush of a hex colour or a colour name; transparent for text that is neither.
        /// </summary>
        public static SolidColorBrush ParseHexColor(string color)
        {
            try
            {
                if (!string.IsNullOrEmpty(color))
                    return new SolidColorBrush((Color)ColorConverter.ConvertFromString(color));
            }
            catch
            {
            }

            return new SolidColorBrush(Colors.Transparent);
        }

        public static Color ColorToWpfColor(System.Drawing.Color color)
        {
            return Color.FromArgb(color.A, color.R, color.G, color.B);
        }

        public static System.Drawing.Color WpfColorToColor(this Color color)
        {
            return System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
        }

        /// <summary>
        /// Returns the colour lighter by the value added to each of R, G and B (at most 255), with its alpha.
        /// </summary>
        public static Color Light(this Color color, byte value)
        {
            return Color.FromArgb(color.A,
                (byte)System.Math.Min(255, color.R + value),
                (byte)System.Math.Min(255, color.G + value),
                (byte)System.Math.Min(255, color.B + value));
        }

        /// <summary>
        /// Returns the colour darker by the value taken from each of R, G and B (at least 0), with its alpha.
        /// </summary>
        public static Color Dark(this Color color, byte value)
        {
            return Color.FromArgb(color.A,
                (byte)System.Math.Max(0, color.R - value),
                (byte)System.Math.Max(0, color.G - value),
                (byte)System.Math.Max(0, color.B - value));
        }
        #endregion
    }
}
