using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Gauge.GaugeGeoms
{
    /// <summary>
    /// Turns what follows by the angle about the center point, until the matching PopTransform.
    /// </summary>
    public class StiPushMatrixGaugeGeom : StiGaugeGeom
    {
        public override StiGaugeGeomType Type => StiGaugeGeomType.PushMatrix;

        public float Angle { get; set; }

        public PointF CenterPoint { get; set; }

        public StiPushMatrixGaugeGeom(float angle, PointF centerPoint)
        {
            this.Angle = angle;
            this.CenterPoint = centerPoint;
        }
    }
}
