using System;
using System.Windows.Media;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Converts colours between RGB and HSV (hue 0–360, saturation and value 0–1) for the colour
    /// picker.
    /// </summary>
    public static class ColorHelper
    {
        #region Methods
        public static Color ConvertHsvToRgb(double hue, double saturation, double value)
        {
            hue = ((hue % 360) + 360) % 360;

            var chroma = value * saturation;
            var x = chroma * (1 - Math.Abs((hue / 60) % 2 - 1));
            var m = value - chroma;

            double r, g, b;
            if (hue < 60) { r = chroma; g = x; b = 0; }
            else if (hue < 120) { r = x; g = chroma; b = 0; }
            else if (hue < 180) { r = 0; g = chroma; b = x; }
            else if (hue < 240) { r = 0; g = x; b = chroma; }
            else if (hue < 300) { r = x; g = 0; b = chroma; }
            else { r = chroma; g = 0; b = x; }

            return Color.FromRgb(ToByte(r + m), ToByte(g + m), ToByte(b + m));
        }

        public static void ConvertRgbToHsv(Color color, out double hue, out double saturation, out double value)
        {
            var r = color.R / 255d;
            var g = color.G / 255d;
            var b = color.B / 255d;

            var max = Math.Max(r, Math.Max(g, b));
            var min = Math.Min(r, Math.Min(g, b));
            var delta = max - min;

            if (delta == 0)
                hue = 0;
            else if (max == r)
                hue = 60 * (((g - b) / delta + 6) % 6);
            else if (max == g)
                hue = 60 * ((b - r) / delta + 2);
            else
                hue = 60 * ((r - g) / delta + 4);

            saturation = max == 0 ? 0 : delta / max;
            value = max;
        }

        private static byte ToByte(double value)
        {
            return (byte)Math.Round(Math.Max(0, Math.Min(1, value)) * 255);
        }
        #endregion
    }
}
