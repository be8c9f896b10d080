/*
 * Converts colors between System.Drawing and WPF forms and shifts the RGB channels up or down by a
 * fixed amount, clamping each channel to 0–255 and keeping alpha. The System.Drawing overload of
 * Light converts first, then uses the WPF overload.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;

namespace Stimulsoft.Report.MobileDesign
{
    public class StiColorHelper
    {
        public static System.Windows.Media.Color ColorToWpfColor(System.Drawing.Color color)
        {
            // Each channel is copied unchanged.
            return new System.Windows.Media.Color
            {
                A = (byte)color.A,
                R = (byte)color.R,
                G = (byte)color.G,
                B = (byte)color.B,
            };
        }

        public static System.Drawing.Color WpfColorToColor(System.Windows.Media.Color wpfColor)
        {
            return System.Drawing.Color.FromArgb(
                wpfColor.A,
                wpfColor.R,
                wpfColor.G,
                wpfColor.B);
        }

        public static System.Windows.Media.Color Light(System.Drawing.Color baseColor, byte value)
        {
            return Light(ColorToWpfColor(baseColor), value);
        }

        public static System.Windows.Media.Color Light(System.Windows.Media.Color baseColor, byte value)
        {
            byte r = baseColor.R;
            byte g = baseColor.G;
            byte b = baseColor.B;
            // Byte addition is done as int, so overflow is caught before the cast. For example,
            // R=200 with value=100 gives 300, which becomes 255 instead of wrapping to 44.
            if (r + value > 255)
                r = 255;
            else
                r = (byte)(r + value);

            if (g + value > 255)
                g = 255;
            else
                g = (byte)(g + value);

            if (b + value > 255)
                b = 255;
            else
                b = (byte)(b + value);

            // Alpha passes through unchanged, so only brightness shifts.
            return System.Windows.Media.Color.FromArgb(baseColor.A, r, g, b);
        }

        public static System.Windows.Media.Color Dark(System.Windows.Media.Color baseColor, byte value)
        {
            byte r = baseColor.R;
            byte g = baseColor.G;
            byte b = baseColor.B;
            // R=30 with value=50 gives -20, which clamps to 0 instead of wrapping to 236.
            if (r - value < 0)
                r = 0;
            else
                r = (byte)(r - value);

            if (g - value < 0)
                g = 0;
            else
                g = (byte)(g - value);

            if (b - value < 0)
                b = 0;
            else
                b = (byte)(b - value);

            return System.Windows.Media.Color.FromArgb(baseColor.A, r, g, b);
        }
    }
}
