using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Gauge.GaugeGeoms
{
    /// <summary>
    /// An arc of a path: of the ellipse in the rectangle, from the start angle through the sweep.
    /// </summary>
    public class StiGraphicsPathArcGaugeGeom : StiGaugeGeom
    {
        public override StiGaugeGeomType Type => StiGaugeGeomType.GraphicsPathArc;

        public float X { get; set; }

        public float Y { get; set; }

        public float Width { get; set; }

        public float Height { get; set; }

        public float StartAngle { get; set; }

        public float SweepAngle { get; set; }

        public StiGraphicsPathArcGaugeGeom(float x, float y, float width, float height, float startAngle, float sweepAngle)
        {
            this.X = x;
            this.Y = y;
            this.Width = width;
            this.Height = height;
            this.StartAngle = startAngle;
            this.SweepAngle = sweepAngle;
        }
    }
}
