using System.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// A constant line drawn across the plot from top to bottom (the dashboards viewer passes over it when it looks for
    /// the part under the mouse).
    /// </summary>
    public class StiConstantLinesVerticalGeom : StiConstantLinesGeom
    {
        public StiConstantLinesVerticalGeom(StiConstantLines line, PointF[] points, RectangleF clientRectangle)
            : base(line, points, clientRectangle)
        {
        }
    }
}
