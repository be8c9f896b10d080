using System;
using System.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The color of a heatmap cell: its value's place between the least and the greatest value, over the colors of the scale.
    /// </summary>
    public static class StiHeatmapHelper
    {
        public static Color GetColorFromRange(Color[] colors, double min, double max, float value)
        {
            if (colors == null || colors.Length == 0) return Color.Transparent;
            if (colors.Length == 1 || max <= min) return colors[0];

            var share = Math.Max(0, Math.Min(1, (value - min) / (max - min))) * (colors.Length - 1);
            var index = Math.Min((int)share, colors.Length - 2);
            var part = share - index;
            var from = colors[index];
            var to = colors[index + 1];

            return Color.FromArgb(
                (int)Math.Round(from.A + (to.A - from.A) * part),
                (int)Math.Round(from.R + (to.R - from.R) * part),
                (int)Math.Round(from.G + (to.G - from.G) * part),
                (int)Math.Round(from.B + (to.B - from.B) * part));
        }
    }
}
