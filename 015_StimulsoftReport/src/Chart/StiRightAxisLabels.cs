using System.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The labels stand right of the points.
    /// </summary>
    public class StiRightAxisLabels : StiAxisSeriesLabels
    {
        public override PointF? GetLabelPoint(RectangleF rect, SizeF size, bool horizontal, bool negative)
        {
            return new PointF(rect.Right + size.Width / 2 + 2, rect.Y + rect.Height / 2);
        }
    }
}
