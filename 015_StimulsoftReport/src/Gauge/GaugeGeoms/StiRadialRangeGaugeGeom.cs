using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Gauge.GaugeGeoms
{
    /// <summary>
    /// A band around the center from the start angle through the sweep: from the radii 1 (inner) and 2 (outer) at its start to the radii 3 (inner) and 4 (outer) at its end.
    /// </summary>
    public class StiRadialRangeGaugeGeom : StiGaugeGeom
    {
        public override StiGaugeGeomType Type => StiGaugeGeomType.RadialRange;

        public RectangleF Rect { get; set; }

        public StiBrush Background { get; set; }

        public StiBrush BorderBrush { get; set; }

        public float BorderWidth { get; set; }

        public PointF CenterPoint { get; set; }

        public float StartAngle { get; set; }

        public float SweepAngle { get; set; }

        public float Radius1 { get; set; }

        public float Radius2 { get; set; }

        public float Radius3 { get; set; }

        public float Radius4 { get; set; }

        public StiRadialRangeGaugeGeom(RectangleF rect, StiBrush background, StiBrush borderBrush, float borderWidth, PointF centerPoint, float startAngle, float sweepAngle, float radius1, float radius2, float radius3, float radius4)
        {
            this.Rect = rect;
            this.Background = background;
            this.BorderBrush = borderBrush;
            this.BorderWidth = borderWidth;
            this.CenterPoint = centerPoint;
            this.StartAngle = startAngle;
            this.SweepAngle = sweepAngle;
            this.Radius1 = radius1;
            this.Radius2 = radius2;
            this.Radius3 = radius3;
            this.Radius4 = radius4;
        }
    }
}
