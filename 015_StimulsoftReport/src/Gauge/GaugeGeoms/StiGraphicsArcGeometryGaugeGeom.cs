using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Gauge.GaugeGeoms
{
    /// <summary>
    /// A band along the arc of the circle in the rectangle, as wide as the share of the radius given at its start and at its end.
    /// </summary>
    public class StiGraphicsArcGeometryGaugeGeom : StiGaugeGeom
    {
        public override StiGaugeGeomType Type => StiGaugeGeomType.GraphicsArc;

        public RectangleF Rect { get; set; }

        public StiBrush Background { get; set; }

        public StiBrush BorderBrush { get; set; }

        public float BorderWidth { get; set; }

        public float StartAngle { get; set; }

        public float SweepAngle { get; set; }

        public float StartWidth { get; set; }

        public float EndWidth { get; set; }

        public StiGraphicsArcGeometryGaugeGeom(RectangleF rect, StiBrush background, StiBrush borderBrush, float borderWidth, float startAngle, float sweepAngle, float startWidth, float endWidth)
        {
            this.Rect = rect;
            this.Background = background;
            this.BorderBrush = borderBrush;
            this.BorderWidth = borderWidth;
            this.StartAngle = startAngle;
            this.SweepAngle = sweepAngle;
            this.StartWidth = startWidth;
            this.EndWidth = endWidth;
        }
    }
}
