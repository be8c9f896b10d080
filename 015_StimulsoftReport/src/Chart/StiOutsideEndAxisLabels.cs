using System.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The labels stand beyond the end of the columns (above the points).
    /// </summary>
    public class StiOutsideEndAxisLabels : StiAxisSeriesLabels
    {
        public override PointF? GetLabelPoint(RectangleF rect, SizeF size, bool horizontal, bool negative)
        {
            if (horizontal)
                return new PointF(negative ? rect.Left - size.Width / 2 - 2 : rect.Right + size.Width / 2 + 2, rect.Y + rect.Height / 2);
            return new PointF(rect.X + rect.Width / 2, negative ? rect.Bottom + size.Height / 2 + 2 : rect.Top - size.Height / 2 - 2);
        }
    }
}
