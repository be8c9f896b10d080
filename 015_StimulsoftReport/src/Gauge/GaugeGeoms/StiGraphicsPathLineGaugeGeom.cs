using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Gauge.GaugeGeoms
{
    /// <summary>
    /// A line of a path.
    /// </summary>
    public class StiGraphicsPathLineGaugeGeom : StiGaugeGeom
    {
        public override StiGaugeGeomType Type => StiGaugeGeomType.GraphicsPathLine;

        public PointF P1 { get; set; }

        public PointF P2 { get; set; }

        public StiGraphicsPathLineGaugeGeom(PointF p1, PointF p2)
        {
            this.P1 = p1;
            this.P2 = p2;
        }
    }
}
