using System.Drawing;
using Stimulsoft.Base.Context;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The root cell of a chart: it draws nothing itself and holds the title, legend and area cells.
    /// </summary>
    public class StiChartGeom : StiCellGeom
    {
        public override void Draw(StiContext context)
        {
        }

        public StiChartGeom(RectangleF clientRectangle) : base(clientRectangle)
        {
        }
    }
}
