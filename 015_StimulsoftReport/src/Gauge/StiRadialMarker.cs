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
    /// The marker of a round scale, at the angle of its value.
    /// </summary>
    public class StiRadialMarker : StiMarkerBase
    {
        public override StiGaugeElemenType ElementType => StiGaugeElemenType.Radial;

        public override void DrawElement(StiGaugeContextPainter context)
        {
            var radial = Scale as StiRadialScale;
            if (radial == null) return;

            var center = radial.GetCenter(context);
            var radius = radial.GetRadius(context);
            var length = RelativeWidth * radius;
            var width = RelativeHeight * radius;
            var distance = Placement == StiPlacement.Outside ? radius + Offset * radius : radius - radial.GetBandWidth(context, ValueObj) - length - Offset * radius;
            context.AddPushMatrixGaugeGeom(radial.GetAngle(ValueObj), center);
            DrawSkin(context, new RectangleF(center.X + distance, center.Y - width / 2, length, width));
            context.AddPopTransformGaugeGeom();
        }
    }
}
