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
    /// The marker of a straight scale, at the place of its value.
    /// </summary>
    public class StiLinearMarker : StiMarkerBase
    {
        public override StiGaugeElemenType ElementType => StiGaugeElemenType.Linear;

        public override void DrawElement(StiGaugeContextPainter context)
        {
            var linear = Scale as StiLinearScale;
            if (linear == null) return;

            var size = linear.IsVertical ? context.Rect.Width : context.Rect.Height;
            var length = RelativeWidth * size;
            var width = RelativeHeight * size;
            var half = linear.GetBandWidth(context, ValueObj) / 2;
            var point = linear.GetPoint(context, ValueObj, Placement == StiPlacement.Inside ? -half - length - Offset * size : half + Offset * size);
            var center = linear.IsVertical ? new PointF(point.X + length / 2, point.Y) : new PointF(point.X, point.Y + length / 2);
            context.AddPushMatrixGaugeGeom(linear.IsVertical ? 0 : 90, center);
            DrawSkin(context, new RectangleF(center.X - length / 2, center.Y - width / 2, length, width));
            context.AddPopTransformGaugeGeom();
        }
    }
}
