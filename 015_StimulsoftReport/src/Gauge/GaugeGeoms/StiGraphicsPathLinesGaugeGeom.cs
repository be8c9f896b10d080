using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Gauge.GaugeGeoms
{
    /// <summary>
    /// Lines of a path through the points.
    /// </summary>
    public class StiGraphicsPathLinesGaugeGeom : StiGaugeGeom
    {
        public override StiGaugeGeomType Type => StiGaugeGeomType.GraphicsPathLines;

        public PointF[] Points { get; set; }

        public StiGraphicsPathLinesGaugeGeom(PointF[] points)
        {
            this.Points = points;
        }
    }
}
