using System;
using System.Drawing;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Draws the values of a cell as columns from the zero line: positive ones up in the positive color, negative ones down
    /// in the negative color, each column taking its share of the width less a gap.
    /// </summary>
    public static class StiColumnSparklinesCellPainter
    {
        public static void Draw(StiContext context, RectangleD rect, System.Collections.IEnumerable values, Color positiveColor, Color negativeColor)
        {
            var numbers = StiSparklinesCellPainterHelper.ToDecimals(values);
            if (numbers.Length == 0 || rect.Width <= 0 || rect.Height <= 0) return;

            var max = Math.Max(0, (double)Max(numbers));
            var min = Math.Min(0, (double)Min(numbers));
            var range = max - min;
            if (range == 0) return;

            var step = rect.Width / numbers.Length;
            var gap = step * 0.2;
            var zeroY = rect.Top + rect.Height * max / range;

            for (var index = 0; index < numbers.Length; index++)
            {
                var value = (double)numbers[index];
                if (value == 0) continue;

                var height = rect.Height * Math.Abs(value) / range;
                var top = value > 0 ? zeroY - height : zeroY;
                var column = new RectangleF((float)(rect.Left + index * step + gap / 2), (float)top, (float)(step - gap), (float)height);
                context.FillRectangle(value > 0 ? positiveColor : negativeColor, column);
            }
        }

        internal static decimal Max(decimal[] values)
        {
            var max = values[0];
            foreach (var value in values) if (value > max) max = value;
            return max;
        }

        internal static decimal Min(decimal[] values)
        {
            var min = values[0];
            foreach (var value in values) if (value < min) min = value;
            return min;
        }
    }
}
