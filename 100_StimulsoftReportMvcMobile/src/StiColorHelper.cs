/*
 * Converts colors between System.Drawing and WPF by copying the alpha, red, green and blue bytes
 * one for one, and lightens or darkens a WPF color by shifting its red, green and blue channels by
 * the same amount, keeping alpha.
 */
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using System.Drawing;
using System.Windows.Media;

namespace Stimulsoft.Report.MvcMobile
{
    public class StiColorHelper
    {
        public static System.Windows.Media.Color ColorToWpfColor(System.Drawing.Color color)
        {
            // Alpha is copied along with the other channels, so transparency survives the
            // conversion.
            System.Windows.Media.Color wpfColor = new System.Windows.Media.Color();
            wpfColor.A = color.A;
            wpfColor.R = color.R;
            wpfColor.G = color.G;
            wpfColor.B = color.B;

            return wpfColor;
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
            // Converts first and then uses the WPF overload, so both overloads give the same
            // result.
            return Light(ColorToWpfColor(baseColor), value);
        }

        public static System.Windows.Media.Color Light(System.Windows.Media.Color baseColor, byte value)
        {
            byte r = baseColor.R;
            byte g = baseColor.G;
            byte b = baseColor.B;

            // The sum is computed as int, so it can exceed 255 without wrapping: R 200 with value
            // 80 gives 280 and is clamped to 255.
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

            // Only red, green and blue change; alpha is passed through unchanged.
            return System.Windows.Media.Color.FromArgb(baseColor.A, r, g, b);
        }

        public static System.Windows.Media.Color Dark(System.Windows.Media.Color baseColor, byte value)
        {
            byte r = baseColor.R;
            byte g = baseColor.G;
            byte b = baseColor.B;

            // The difference is computed as int, so it can go below zero: R 30 with value 50 gives
            // -20 and is clamped to 0.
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

            return System.Windows.Media.Color.FromArgb(baseColor.A, r, g, b);
        }
    }
}
