using System.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The labels stand left of the points.
    /// </summary>
    public class StiLeftAxisLabels : StiAxisSeriesLabels
    {
        public override PointF? GetLabelPoint(RectangleF rect, SizeF size, bool horizontal, bool negative)
        {
            return new PointF(rect.Left - size.Width / 2 - 2, rect.Y + rect.Height / 2);
        }
    }
}
