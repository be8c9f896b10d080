using System;
using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// The bar of a round scale: the arc from the start value to the value.
    /// </summary>
    public class StiRadialBar : StiBarBase
    {
        public override StiGaugeElemenType ElementType => StiGaugeElemenType.Radial;

        public override void DrawElement(StiGaugeContextPainter context)
        {
            var radial = Scale as StiRadialScale;
            if (radial == null) return;

            var center = radial.GetCenter(context);
            var radius = radial.GetRadius(context);
            var distance = Placement == StiPlacement.Outside ? radius + (StartWidth + Offset) * radius
                : Placement == StiPlacement.Inside ? radius - radial.GetBandWidth(context, Scale.Minimum) - Offset * radius : radius - Offset * radius;
            var rect = new RectangleF(center.X - distance, center.Y - distance, distance * 2, distance * 2);
            var widthScale = radius / distance;

            if (!(EmptyBrush is StiEmptyBrush))
                context.AddGraphicsArcGeometryGaugeGeom(rect, EmptyBrush, null, 0, radial.StartAngle, radial.SweepAngle, StartWidth * widthScale, EndWidth * widthScale);

            var from = radial.GetAngle(GetStartValue());
            var to = radial.GetAngle(ValueObj);
            if (Math.Abs(to - from) > 0.01f)
                context.AddGraphicsArcGeometryGaugeGeom(rect, Brush, BorderBrush, BorderWidth, Math.Min(from, to), Math.Abs(to - from), StartWidth * widthScale, EndWidth * widthScale);
        }
    }
}
