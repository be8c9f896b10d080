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
    /// The ranges of a straight scale: bands beside it.
    /// </summary>
    public class StiLinearRangeList : StiScaleRangeList
    {
        public override StiGaugeElemenType ElementType => StiGaugeElemenType.Linear;

        public override void DrawElement(StiGaugeContextPainter context)
        {
            var linear = Scale as StiLinearScale;
            if (linear == null) return;

            var size = linear.IsVertical ? context.Rect.Width : context.Rect.Height;
            foreach (StiRangeBase range in Ranges)
            {
                var startWidth = range.StartWidth * size;
                var endWidth = range.EndWidth * size;
                var startHalf = linear.GetBandWidth(context, range.StartValue) / 2;
                var endHalf = linear.GetBandWidth(context, range.EndValue) / 2;
                var sign = Placement == StiPlacement.Inside ? -1 : 1;
                var startFrom = Placement == StiPlacement.Overlay ? -startWidth / 2 : sign * (startHalf + Offset * size);
                var endFrom = Placement == StiPlacement.Overlay ? -endWidth / 2 : sign * (endHalf + Offset * size);
                var points = new[]
                {
                    linear.GetPoint(context, range.StartValue, startFrom), linear.GetPoint(context, range.EndValue, endFrom),
                    linear.GetPoint(context, range.EndValue, endFrom + (Placement == StiPlacement.Overlay ? endWidth : sign * endWidth)),
                    linear.GetPoint(context, range.StartValue, startFrom + (Placement == StiPlacement.Overlay ? startWidth : sign * startWidth))
                };
                var path = context.AddGraphicsPathGaugeGeom(context.Rect, points[0], range.Brush, range.BorderBrush, range.BorderWidth);
                path.AddGraphicsPathLinesGaugeGeom(points);
                path.AddGraphicsPathCloseFigureGaugeGeom();
            }
        }
    }
}
