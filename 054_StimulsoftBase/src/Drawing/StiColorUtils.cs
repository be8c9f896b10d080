using System;
using System.Drawing;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Helper methods which make colors lighter, darker or mix them.
    /// </summary>
    public static class StiColorUtils
    {
        #region Methods
        /// <summary>
        /// Returns the color made darker by subtracting the value from each channel.
        /// </summary>
        public static Color Dark(Color baseColor, byte value)
        {
            var r = Math.Max(0, baseColor.R - value);
            var g = Math.Max(0, baseColor.G - value);
            var b = Math.Max(0, baseColor.B - value);

            return Color.FromArgb(baseColor.A, r, g, b);
        }

        /// <summary>
        /// Returns the color made lighter by adding the value to each channel.
        /// </summary>
        public static Color Light(Color baseColor, byte value)
        {
            var r = Math.Min(255, baseColor.R + value);
            var g = Math.Min(255, baseColor.G + value);
            var b = Math.Min(255, baseColor.B + value);

            return Color.FromArgb(baseColor.A, r, g, b);
        }

        /// <summary>
        /// Moves each channel towards white by the factor: 0 keeps the color, 1 gives white.
        /// </summary>
        public static Color ChangeLightness(Color color, float correctionFactor)
        {
            correctionFactor = Math.Max(0f, Math.Min(1f, correctionFactor));

            var r = color.R + (255 - color.R) * correctionFactor;
            var g = color.G + (255 - color.G) * correctionFactor;
            var b = color.B + (255 - color.B) * correctionFactor;

            return Color.FromArgb(color.A, (int)r, (int)g, (int)b);
        }

        /// <summary>
        /// Moves each channel towards black by the factor: 0 keeps the color, 1 gives black.
        /// </summary>
        public static Color ChangeDarkness(Color color, float correctionFactor)
        {
            correctionFactor = Math.Max(0f, Math.Min(1f, correctionFactor));

            var r = color.R * (1 - correctionFactor);
            var g = color.G * (1 - correctionFactor);
            var b = color.B * (1 - correctionFactor);

            return Color.FromArgb(color.A, (int)r, (int)g, (int)b);
        }

        /// <summary>
        /// Returns the color with its alpha set to the fraction (0 to 1) of full opacity.
        /// </summary>
        public static Color ChangeAlpha(float alpha, Color color)
        {
            alpha = Math.Max(0f, Math.Min(1f, alpha));
            return Color.FromArgb((int)(alpha * 255), color);
        }

        /// <summary>
        /// Lays the second color over the first with the alpha (0 to 255): 0 gives the first color,
        /// 255 the second one.
        /// </summary>
        public static Color MixingColors(Color color1, Color color2, int alpha)
        {
            alpha = Math.Max(0, Math.Min(255, alpha));

            var r = (color1.R * (255 - alpha) + color2.R * alpha) / 255;
            var g = (color1.G * (255 - alpha) + color2.G * alpha) / 255;
            var b = (color1.B * (255 - alpha) + color2.B * alpha) / 255;
            var a = color1.A + (255 - color1.A) * alpha / 255;

            return Color.FromArgb(a, r, g, b);
        }

        /// <summary>
        /// Returns true if the perceived brightness of the color is high.
        /// </summary>
        public static bool IsItTooLight(Color color)
        {
            return GetBrightness(color) > 200;
        }

        /// <summary>
        /// Returns true if the perceived brightness of the color is low.
        /// </summary>
        public static bool IsItTooDark(Color color)
        {
            return GetBrightness(color) < 60;
        }

        private static double GetBrightness(Color color)
        {
            return 0.299 * color.R + 0.587 * color.G + 0.114 * color.B;
        }
        #endregion
    }
}
