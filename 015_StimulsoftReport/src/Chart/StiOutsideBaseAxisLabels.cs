using System.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The labels stand before the base of the columns.
    /// </summary>
    public class StiOutsideBaseAxisLabels : StiAxisSeriesLabels
    {
        public override PointF? GetLabelPoint(RectangleF rect, SizeF size, bool horizontal, bool negative)
        {
            if (horizontal)
                return new PointF(negative ? rect.Right + size.Width / 2 + 2 : rect.Left - size.Width / 2 - 2, rect.Y + rect.Height / 2);
            return new PointF(rect.X + rect.Width / 2, negative ? rect.Top - size.Height / 2 - 2 : rect.Bottom + size.Height / 2 + 2);
        }
    }
}
