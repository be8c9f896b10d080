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
    /// The ranges of a round scale: arcs around the center.
    /// </summary>
    public class StiRadialRangeList : StiScaleRangeList
    {
        public override StiGaugeElemenType ElementType => StiGaugeElemenType.Radial;

        public override void DrawElement(StiGaugeContextPainter context)
        {
            var radial = Scale as StiRadialScale;
            if (radial == null) return;

            var center = radial.GetCenter(context);
            var radius = radial.GetRadius(context);
            foreach (StiRangeBase range in Ranges)
            {
                var startWidth = range.StartWidth * radius;
                var endWidth = range.EndWidth * radius;
                float startInner, endInner;
                if (Placement == StiPlacement.Outside)
                {
                    startInner = endInner = radius + Offset * radius;
                }
                else if (Placement == StiPlacement.Inside)
                {
                    startInner = radius - radial.GetBandWidth(context, range.StartValue) - startWidth - Offset * radius;
                    endInner = radius - radial.GetBandWidth(context, range.EndValue) - endWidth - Offset * radius;
                }
                else
                {
                    startInner = radius - startWidth - Offset * radius;
                    endInner = radius - endWidth - Offset * radius;
                }
                var from = radial.GetAngle(range.StartValue);
                var to = radial.GetAngle(range.EndValue);
                context.AddRadialRangeGaugeGeom(new RectangleF(center.X - radius, center.Y - radius, radius * 2, radius * 2), range.Brush, range.BorderBrush, range.BorderWidth,
                    center, from, to - from, startInner, startInner + startWidth, endInner, endInner + endWidth);
            }
        }
    }
}
