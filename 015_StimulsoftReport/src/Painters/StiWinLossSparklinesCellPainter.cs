using System.Drawing;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Draws the values of a cell as wins and losses: a positive value as a block over the middle line in the positive
    /// color, a negative one under it in the negative color, zero as nothing.
    /// </summary>
    public static class StiWinLossSparklinesCellPainter
    {
        public static void Draw(StiContext context, RectangleD rect, System.Collections.IEnumerable values, Color positiveColor, Color negativeColor)
        {
            var numbers = StiSparklinesCellPainterHelper.ToDecimals(values);
            if (numbers.Length == 0 || rect.Width <= 0 || rect.Height <= 0) return;

            var step = rect.Width / numbers.Length;
            var gap = step * 0.2;
            var middle = rect.Top + rect.Height / 2;
            var height = rect.Height / 2 * 0.9;

            for (var index = 0; index < numbers.Length; index++)
            {
                if (numbers[index] == 0) continue;

                var isWin = numbers[index] > 0;
                var block = new RectangleF((float)(rect.Left + index * step + gap / 2), (float)(isWin ? middle - height : middle),
                    (float)(step - gap), (float)height);
                context.FillRectangle(isWin ? positiveColor : negativeColor, block);
            }
        }
    }
}
