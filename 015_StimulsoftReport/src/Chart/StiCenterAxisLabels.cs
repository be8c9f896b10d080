using System.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The labels stand in the middle of the columns (or at the points).
    /// </summary>
    public class StiCenterAxisLabels : StiAxisSeriesLabels
    {
        public override PointF? GetLabelPoint(RectangleF rect, SizeF size, bool horizontal, bool negative)
        {
            return base.GetLabelPoint(rect, size, horizontal, negative);
        }
    }
}
