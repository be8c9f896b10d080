using System.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The labels stand inside the columns, at their base.
    /// </summary>
    public class StiInsideBaseAxisLabels : StiAxisSeriesLabels
    {
        public override PointF? GetLabelPoint(RectangleF rect, SizeF size, bool horizontal, bool negative)
        {
            if (horizontal)
                return new PointF(negative ? rect.Right - size.Width / 2 - 2 : rect.Left + size.Width / 2 + 2, rect.Y + rect.Height / 2);
            return new PointF(rect.X + rect.Width / 2, negative ? rect.Top + size.Height / 2 + 2 : rect.Bottom - size.Height / 2 - 2);
        }
    }
}
