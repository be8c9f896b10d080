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

        public static SolidColorBrush ToWpfSolidColorBrush(Color color)
        {
            return new SolidColorBrush(color);
        }

        public static SolidColorBrush ToWpfSolidColorBrush(System.Drawing.Color color)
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
        #endregion
    }
}
